using UnityEngine;

public class EnemiesFire : MonoBehaviour
{
    public GameObject projectile;
    // Start is called before the first frame update
    void Start()
    {
        // Fires every 0.5 s, starting 0.5 s after Start. The string must match the method name
        // exactly.
        InvokeRepeating("LaunchEnemiesProjectile", 0.5f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LaunchEnemiesProjectile()
    {
        Instantiate(projectile, transform.position, transform.rotation);
    }
}
