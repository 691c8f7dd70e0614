using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDeath : MonoBehaviour
{

    public GameObject player;
    public GameObject uDiedText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removes the player, shows the death text and reloads the active scene 5 s later. The wait
    /// uses scaled time, so a pause delays the reload.
    /// </summary>
    public void Death()
    {
        Destroy(player);
        uDiedText.SetActive(true);
        StartCoroutine(RestartScene(player, 5));
    }

    IEnumerator RestartScene(GameObject player, int restartDelay)
    {
        yield return new WaitForSeconds(restartDelay);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
