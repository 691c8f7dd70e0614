using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public float scrollSpeed = 0.1f;
    private Renderer rend;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The offset comes from total elapsed time rather than accumulated deltaTime, so the
        // scroll position depends only on the clock.
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, -offset));

    }
}
