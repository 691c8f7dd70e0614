/*
 * Hides the cursor and confines it to the window. Each Escape release shows or hides it again,
 * depending on whether the game is currently paused.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    public bool isPaused;
    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Confined;
    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            ToggleCursor();
        }
    }

    public void ToggleCursor()
    {
        isPaused = !isPaused;

        // Cursor state follows Time.timeScale rather than isPaused. It relies on the key-down
        // handler in PauseGame having already changed the time scale, which happens on an earlier
        // frame than this key-up.
        if(Time.timeScale == 0f)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Confined;
        }
    }
}
