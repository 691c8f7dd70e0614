/*
 * Turns its object about the vertical axis at spinSpeed degrees per second.
 */
using UnityEngine;

public class SpinCollectible : MonoBehaviour
{
    public float spinSpeed = 20.0f;

    void Start()
    {
    }

    void Update()
    {
        gameObject.transform.Rotate(0.0f, spinSpeed * Time.deltaTime, 0.0f);
    }
}
