/*
 * Tracks player HP on a slider. A trigger hit from an "Enemy" or "ProjectileEnemy" destroys the
 * other object, plays a smoke effect and subtracts damage. Pickups call HPchange to heal. Update
 * spots HP at or below zero once and hands off to PlayerDeath.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDamage : MonoBehaviour
{
    public Slider hpBar;
    private int playerHP = 100;
    public int damage = 20;
    private int maxHP = 100;
    public GameObject uDied;
    public GameObject player;
    /// <summary>
    /// The flag makes the death call run only once, even though HP can stay at 0 for many frames.
    /// </summary>
    private bool isDead = false;
    public PlayerDeath playerDeath;
    /// <summary>
    /// The field is static and shared by all instances, and each Start reloads it.
    /// </summary>
    private static GameObject explosionPrefab;

    void Start()
    {
        hpBar.interactable = false;
        explosionPrefab = Resources.Load<GameObject>("SmokeHit");

        hpBar.maxValue = maxHP;
        hpBar.value = maxHP;
        uDied.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerHP <= 0 && !isDead)
        {
            isDead = true;
            Debug.Log("Вы погибли");
            if(playerDeath != null)
            {
                playerDeath.Death();
            }  
        }
        // The clamp runs after the death check, so negative HP is still caught. Healing past the
        // maximum (100 + 20 = 120) is cut back to 100 on the next frame.
        playerHP = Mathf.Clamp(playerHP, 0, maxHP);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy") || other.CompareTag("ProjectileEnemy"))
        {
            // The attacker is destroyed and the effect plays even if the player is already at 0
            // HP.
            Destroy(other.gameObject);
            PlayExplosion();
            if (playerHP > 0)
            {
                // With 100 HP and 20 damage, the fifth hit brings HP to 0.
                playerHP = playerHP - damage;
                hpBar.value = playerHP;
                Debug.Log("Вы получили: " + damage.ToString() + "Урона");
            }
        }
    }

    public void HPchange(int value)
    {
        playerHP += value;
        hpBar.value = playerHP;
    }

    private void PlayExplosion()
    {
        GameObject explosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        float explosionDuration = explosion.GetComponent<ParticleSystem>().main.duration;
        Destroy(explosion, explosionDuration);
        Debug.Log("Взрыв создан");
    }

}
