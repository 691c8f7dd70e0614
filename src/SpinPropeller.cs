using UnityEngine;

public class SpinPropeller : MonoBehaviour
{
    public float speed = 120f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns around the local Z axis at speed degrees per second, whatever the frame rate.
        transform.Rotate(0f, 0f, speed * Time.deltaTime);
    }
}
