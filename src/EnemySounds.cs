/*
 * Holds arrays of clips for explosions, hits, pickups and shots. Other scripts call the matching
 * Play method, which picks one clip at random from its array and plays it at a fixed point.
 */
using UnityEngine;

public class EnemySounds : MonoBehaviour
{
    public AudioClip[] explosionsSounds;
    public AudioClip[] hitSound;
    public AudioClip[] collectSound;
    public AudioClip[] fireSound;

    public float volumeScale = 1f;
    /// <summary>
    /// Every clip plays at this fixed world point, whatever the position of the object that
    /// triggered it.
    /// </summary>
    public Vector3 soundVector = new Vector3(0f, 5f, 0f);

    private AudioSource enemySource;

    void Start()
    {
        enemySource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayExplosionSound()
    {
        // The integer Random.Range excludes its upper bound, so the index is always valid for a
        // non-empty array. An empty array makes the indexing throw.
        int randClip = Random.Range(0, explosionsSounds.Length);
        AudioSource.PlayClipAtPoint(explosionsSounds[randClip], soundVector, volumeScale);
    }

    public void PlayHitSound()
    {
        int randClip = Random.Range(0, hitSound.Length);
        AudioSource.PlayClipAtPoint(hitSound[randClip], soundVector, volumeScale);
    }
    public void PlayCollectibleSound()
    {
        int randClip = Random.Range(0, collectSound.Length);
        AudioSource.PlayClipAtPoint(collectSound[randClip], soundVector, volumeScale);
    }
    public void PlayFireSound()
    {
        int randClip = Random.Range(0, fireSound.Length);
        AudioSource.PlayClipAtPoint(fireSound[randClip], soundVector, volumeScale);
    }
}
