using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public GameObject textPause;
    public GameObject closeGameButton;
    public GameObject menuGameButton;
    private bool isPaused;
    public VolumeManager volumeManager;

    // Start is called before the first frame update
    void Start()
    {
        // The game starts unpaused, also after a pause that left the scene for the menu.
        Time.timeScale = 1;
        // Found by object name, so renaming the GameManager object breaks this lookup.
        volumeManager = GameObject.Find("GameManager").GetComponent<VolumeManager>();
        textPause.SetActive(false);
        closeGameButton.SetActive(false);
        menuGameButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ChangePause();
        }

    }

    /// <summary>
    /// Pausing sets timeScale to 0, which halts deltaTime movement and WaitForSeconds. The volume
    /// bar is toggled rather than set, so what it shows depends on its previous state.
    /// </summary>
    public void ChangePause()
    {
        isPaused = !isPaused;

        if (isPaused)
        {
            Time.timeScale = 0;
            Debug.Log("Игра приостановлена");
            textPause.SetActive(true);
            closeGameButton.SetActive(true);

            menuGameButton.SetActive(true);

            volumeManager.SwitchVolumeBar();
        }
        else
        {
            Time.timeScale = 1;
            Debug.Log("Игра возобновлена");
            textPause.SetActive(false);
            closeGameButton.SetActive(false);

            volumeManager.SwitchVolumeBar();
            menuGameButton.SetActive(false);
        }
    }
}
