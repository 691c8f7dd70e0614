/*
 * Each frame shows or hides both sliders together by isVolumeBarActive, then applies their values
 * to the music source and enemy sound scale and stores them in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class VolumeManager : MonoBehaviour
{
    public Slider volumeSFX;
    public AudioSource volumeSource;
    private EnemySounds enemySoundsScript;
    // Update is called once per frame
    void Update()
    {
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

    public void VolumeControl()
    {
        volumeSource.volume = volumeBar.value;
        enemySoundsScript.volumeScale = volumeSFX.value;
        PlayerPrefs.SetFloat("MusicVolume", volumeBar.value);
        PlayerPrefs.SetFloat("SFXVolume", volumeSFX.value);
        // Called from Update, so both values are written out every frame.
        PlayerPrefs.Save();
    }
}
