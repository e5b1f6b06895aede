/*
 * Each time the object is enabled, copies the draw date and time held in Globals into its two
 * texts.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class ResultMenu : MonoBehaviour {

  public  GameObject speedManager;


	public Text date; 
	public Text time;

	string timeofday;


	void OnEnable()
	{
		setDateAndTime ();
	}


	void setDateAndTime()
	{

		date.text = Globals.DerbyDrawDate;
		time.text = Globals.DerbyDrawTime;
	}
}
