/*
 * Sets up the music volume slider with a range of 0 to 1 and a default of 0.5, restoring saved
 * values from PlayerPrefs when they exist. It applies the slider value to AudioListener.volume. It
 * also keeps a visibility flag that PauseGame and OptionsButtonMenu toggle.
 */
using UnityEngine.UI;
using UnityEngine;

public partial class VolumeManager : MonoBehaviour
{
    // Start is called before the first frame update
    public Slider volumeBar;
    public bool isVolumeBarActive;
    void Start()
    {
        volumeBar.minValue = 0;
        volumeBar.maxValue = 1;
        volumeBar.value = 0.5f;
        // The HasKey checks keep the 0.5 default when nothing has been saved yet.
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            volumeBar.value = PlayerPrefs.GetFloat("MusicVolume");
        }
        if (PlayerPrefs.HasKey("SFXVolume"))
        {
            volumeSFX.value = PlayerPrefs.GetFloat("SFXVolume");
        }
        MusicValumeChange();
        enemySoundsScript = GetComponent<EnemySounds>();
        volumeSource = GetComponent<AudioSource>();
    }

    public void MusicValumeChange()
    {
        // AudioListener.volume scales all audio in the scene, not only music.
        AudioListener.volume = volumeBar.value;
    }

    public void SwitchVolumeBar()
    {
        isVolumeBarActive = !isVolumeBarActive;
    }
}
