using UnityEngine;

public class MoveForward : MonoBehaviour
{
    public float acceleration;
    public float speed = 20f;
    public float maxSpeed = 30f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speed grows by acceleration per second, capped at maxSpeed. Starting at 20 with
        // acceleration 5, it reaches 30 after 2 s.
        speed = Mathf.Min(speed + acceleration * Time.deltaTime, maxSpeed);
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
}
