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
        Vector3 objectPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Instantiate(projectile, objectPosition, transform.rotation);
    }
}
