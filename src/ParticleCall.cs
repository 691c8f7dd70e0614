using UnityEngine;

public class ParticleCall : MonoBehaviour
{
    // Start is called before the first frame update
    public ParticleSystem particleFire;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the muzzle effect only for "Fire"; any other string does nothing.
    /// </summary>
    public void ParticleStartFire(string effectName)
    {
        if (effectName == "Fire")
        {
            particleFire.Play();
        }
    }
}
