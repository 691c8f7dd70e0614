/*
 * Button handler that flips the volume bar's visibility flag on the VolumeManager attached to the
 * same GameObject.
 */
using UnityEngine;

public class OptionsButtonMenu : MonoBehaviour
{
    private VolumeManager volumeManagerScript;
    void Start()
    {
        volumeManagerScript = GetComponent<VolumeManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnButtonClick()
    {
        // This changes the same flag as VolumeManager.SwitchVolumeBar, which PauseGame calls on
        // every pause and unpause, so the two can put it out of step with the pause state.
        volumeManagerScript.isVolumeBarActive = !volumeManagerScript.isVolumeBarActive;
    }
}
