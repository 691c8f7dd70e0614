using UnityEngine.UI;
using UnityEngine;

public class VolumeManager : MonoBehaviour
{
    // Start is called before the first frame update
    public Slider volumeBar;
    public bool isVolumeBarActive;
    void Start()
    {
        volumeBar.minValue = 0;
        volumeBar.maxValue = 1;
        volumeBar.value = 0.5f;
        // AudioListener.volume is global, so this sets the level for every sound.
        MusicValumeChange();
        // The flag drives the bar's visibility every frame, so the next Update shows the bar again
        // despite the hide below.
        isVolumeBarActive = true;
        volumeBar.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(isVolumeBarActive == true)
        {
            volumeBar.gameObject.SetActive(true);
        }
        else
        {
            volumeBar.gameObject.SetActive(false);
        }
    }

    public void MusicValumeChange()
    {
        AudioListener.volume = volumeBar.value;
    }

    public void SwitchVolumeBar()
    {
        isVolumeBarActive = !isVolumeBarActive;
    }
}
