using UnityEngine;

/// <summary>
/// Removes the object once it leaves the box of ±distanceDel on z and ±distanceDelX on x. The check
/// runs every frame.
/// </summary>
public class DestroyOutOfBounds : MonoBehaviour
{
    public float distanceDel = 20.0f;
    public float distanceDelX =25f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.z > distanceDel)
        {
            Destroy(gameObject);
        }
        if(transform.position.x > distanceDelX)
        {
            Destroy(gameObject);
        }
        if(transform.position.x < -distanceDelX)
        {
            Destroy(gameObject);
        }
        if(transform.position.z < -distanceDel)
        {
            Destroy(gameObject);
        }
    }
}
