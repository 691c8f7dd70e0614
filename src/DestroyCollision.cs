/*
 * Gives an enemy health and a world-space HP slider. A trigger hit from an object with targetTag
 * destroys that object and subtracts damage from health. Update then notices health at or below
 * zero. It plays an explosion sound and effect, awards scoreForKill and destroys the enemy.
 */
using UnityEngine.UI;
using UnityEngine;

public class DestroyCollision : MonoBehaviour
{
    public ScoreManager scoreManager;
    public string targetTag = "ProjectilePlayer";
    /// <summary>
    /// With the defaults (100 health, 100 damage), one projectile kills the enemy.
    /// </summary>
    private int health = 100;
    public int damage = 100;
    public int scoreForKill = 10;
    public Slider hpBar;
    private EnemySounds soundsManager;
    /// <summary>
    /// The field is static and shared by every enemy, so each Start reloads the same resource into
    /// it.
    /// </summary>
    private static GameObject explosionPrefab;

    // Start is called before the first frame update
    void Start()
    {
        hpBar.interactable = false;
        explosionPrefab = Resources.Load<GameObject>("Explosion");
        if (scoreManager == null)
        {
            scoreManager = FindObjectOfType<ScoreManager>();
        }

        hpBar.maxValue = health;
        hpBar.value = hpBar.maxValue;

        soundsManager = FindObjectOfType<EnemySounds>();
    }

    // Update is called once per frame
    void Update()
    {
        // Death is detected here instead of in DamageDeal, so it happens on the first Update after
        // the killing hit.
        if (health <= 0)
        {
            Die();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(targetTag))
        {
            DamageDeal();
            // The projectile is destroyed even when health is already 0 and no damage is applied.
            Destroy(other.gameObject);
        }
    }

    private void Die()
    {
        soundsManager.PlayExplosionSound();
        // Destroy is deferred to the end of the frame. PlayExplosionEffect below can therefore
        // still use this object's position.
        Destroy(gameObject);
        scoreManager.UpdateScore(scoreForKill);
        PlayExplosionEffect();
    }

    private void DamageDeal()
    {
        if (health > 0)
        {
            health -= damage;
            hpBar.value = health;
            soundsManager.PlayHitSound();
        }
    }

    public void PlayExplosionEffect()
    {
        GameObject explosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        float explosionDuration = explosion.GetComponent<ParticleSystem>().main.duration;
        Destroy(explosion, explosionDuration);
        Debug.Log("Взрыв создан");
    }

}
