/*
 * Button handler that quits the application. Application.Quit has no effect inside the editor.
 */
using UnityEngine;

public class ExitGameManager : MonoBehaviour
{
    public void OnButtonCLick()
    {
        ExitGame();
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
