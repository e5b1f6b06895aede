/*
 * Result panel buttons: one destroys this GameObject, the other quits the application.
 */
using UnityEngine;


public class KenoResultScript : MonoBehaviour {
	
    public void CloseButtonClick()
    {
        Destroy(this.gameObject);
    }

    public void CloseAndQuit()
    {
        Application.Quit();
    }
}
