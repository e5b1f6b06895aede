/*
 * Closes the history panel by destroying its object, or quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
public class BaccaratHistoryScript : MonoBehaviour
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
