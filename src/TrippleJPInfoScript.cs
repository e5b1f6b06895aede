/*
 * Info window with history, payout and game-rules tabs, each chosen by a toggle; every toggle
 * change re-runs one handler that shows the panel for each toggle that is on and sets the
 * navigation controls to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrippleJPInfoScript : MonoBehaviour {

	#region PublicVariables
	public Toggle toggleHistory;
	public Toggle togglePayout;
	public Toggle toggleGameRules;

	public GameObject ObjHistory;
	public GameObject objPayout;
	public GameObject objGameRules;

	public Button[] m_navigateButtons;
	public Text m_navText;
	#endregion
	// Use this for initialization
	void Start () {
		// Each listener ignores the new value and re-reads all three toggles, so one handler
		// serves whichever toggle fired.
		toggleHistory.onValueChanged.AddListener ((bool a) => {
			TogglesOnValueChanged ();
		});
			
		togglePayout.onValueChanged.AddListener ((bool a) => {
			TogglesOnValueChanged ();
		});

		toggleGameRules.onValueChanged.AddListener ((bool a) => {
			TogglesOnValueChanged ();
		});
	}

	void TogglesOnValueChanged(){

		ObjHistory.SetActive (toggleHistory.isOn);
		objPayout.SetActive (togglePayout.isOn);
		objGameRules.SetActive (toggleGameRules.isOn);

		// Only the history tab opens history data and shows the navigation buttons and text;
		// payout and rules hide them. If no toggle is on, navigation visibility is left as it was.
		if (toggleHistory.isOn) {

			History.m_history.OpenHistory ();

			foreach (Button btn in m_navigateButtons) {
				btn.gameObject.SetActive (true);
			}

			m_navText.gameObject.SetActive (true);
		} 

		else if (togglePayout.isOn) {

			foreach (Button btn in m_navigateButtons) {
				btn.gameObject.SetActive (false);
			}

			m_navText.gameObject.SetActive (false);
		} 

		else if (toggleGameRules.isOn) {

			foreach (Button btn in m_navigateButtons) {
				btn.gameObject.SetActive (false);
			}

			m_navText.gameObject.SetActive (false);
		}	
	}

	/// <summary>
	/// Destroys the whole window object rather than hiding it.
	/// </summary>
	public void CloseInfoWindow(){
		Destroy (this.gameObject);
	}
}
