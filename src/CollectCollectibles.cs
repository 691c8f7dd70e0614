/*
 * Handles the player picking up a collectible. The pickup's own tag decides the effect. Both kinds
 * add 50 points, spawn a particle burst and play a random pickup sound. An untagged pickup also
 * heals the player by 20. A "SafeCollectible" instead sets JohnBossTime.inSafe, which the boss
 * capture coroutine checks every frame.
 */
using UnityEngine;

public class CollectCollectibles : MonoBehaviour
{

    public ScoreManager scoreManager;
    public PlayerDamage PlayerDamage;
    /// <summary>
    /// The field is static, so all instances share one prefab reference, and every instance's Start
    /// loads it again.
    /// </summary>
    private static GameObject collectionPrefab;
    private EnemySounds collectibleAudio;
    private JohnBossTime johnBossTimeScript;

    void Start()
    {
        johnBossTimeScript = GameObject.Find("GameManager").GetComponent<JohnBossTime>();
        collectibleAudio = FindObjectOfType<EnemySounds>();
        collectionPrefab = Resources.Load<GameObject>("CollectibleCollect");
        if (scoreManager == null)
        {
            scoreManager = FindObjectOfType<ScoreManager>();
        }
        if (PlayerDamage == null)
        {
            PlayerDamage = FindAnyObjectByType<PlayerDamage>();
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        
        // Tags are compared by string. A pickup with any tag other than these two does nothing
        // when touched.
        if (other.gameObject.tag == "Player" && gameObject.tag == "Untagged")
        {
            // Destroy takes effect at the end of the frame, so the score, sound and effect calls
            // after it still run and can still read transform.position.
            Destroy(gameObject);
            scoreManager.UpdateScore(50);
            PlayerDamage.HPchange(20);
            CollectibleEffect();
            collectibleAudio.PlayCollectibleSound();
        }
        else if (other.gameObject.tag == "Player" && gameObject.tag == "SafeCollectible")
        {
            Destroy(gameObject);
            scoreManager.UpdateScore(50);
            CollectibleEffect();
            collectibleAudio.PlayCollectibleSound();
            johnBossTimeScript.inSafe = true;
            
        }
        
    }



    private void CollectibleEffect()
    {
        GameObject collectible = Instantiate(collectionPrefab, transform.position, Quaternion.identity);
        // The lifetime is read from the prefab asset, not the instance, which gives the same value
        // unless the instance is changed.
        float collectionDuration = collectionPrefab.GetComponent<ParticleSystem>().main.duration;
        Destroy(collectible, collectionDuration);
    }
}
