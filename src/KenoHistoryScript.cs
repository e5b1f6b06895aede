/*
 * Unity component whose handlers destroy its own GameObject or quit the application.
 */
using UnityEngine;

public class KenoHistoryScript : MonoBehaviour
{
    public void CloseButtonClick()
    {
        Destroy(this.gameObject);
    }
    public void CloseAndQuit()
    {
        Application.Quit();
    }
}
