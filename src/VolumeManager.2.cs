using UnityEngine;
using UnityEngine.UI;

public class VolumeManager : MonoBehaviour
{
    public Slider volumeBar;
    public Slider volumeSFX;
    public bool isVolumeBarActive;
    public AudioSource volumeSource;
    private EnemySounds enemySoundsScript;
    // Start is called before the first frame update
    void Start()
    {
        // Saved values are restored only when present. Otherwise the sliders keep their scene
        // values.
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            volumeBar.value = PlayerPrefs.GetFloat("MusicVolume");
        }
        if (PlayerPrefs.HasKey("SFXVolume"))
        {
            volumeSFX.value = PlayerPrefs.GetFloat("SFXVolume");
        }
        enemySoundsScript = GetComponent<EnemySounds>();
        volumeSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Slider visibility is reapplied every frame, so toggling isVolumeBarActive takes effect
        // on the next frame.
        if (isVolumeBarActive)
        {
            volumeBar.gameObject.SetActive(true);
            volumeSFX.gameObject.SetActive(true);
        } 
        else
        {
            volumeBar.gameObject.SetActive(false);
            volumeSFX.gameObject.SetActive(false);   
        }
        VolumeControl();
    }

    public void SwitchVolumeBar()
    {
        isVolumeBarActive = !isVolumeBarActive;
    }

    /// <summary>
    /// Runs every frame. It applies both slider values to the music source and enemy sounds, and
    /// writes them to PlayerPrefs so they persist between sessions.
    /// </summary>
    public void VolumeControl()
    {
        volumeSource.volume = volumeBar.value;
        enemySoundsScript.volumeScale = volumeSFX.value;
        PlayerPrefs.SetFloat("MusicVolume", volumeBar.value);
        PlayerPrefs.SetFloat("SFXVolume", volumeSFX.value);
        PlayerPrefs.Save();
    }
}
