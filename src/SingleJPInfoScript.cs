/*
 * Info window whose three toggles switch between the history, payout and rules panels; every
 * toggle change re-syncs all three panels with their toggles. History also calls OpenHistory and
 * shows the page navigation buttons and text, which payout and rules hide. CloseInfoWindow
 * destroys the whole window.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleJPInfoScript : MonoBehaviour {
    public Toggle toggleHistory;
	public Toggle togglePayout;
	public Toggle toggleGameRules;
    public GameObject ObjHistory;
    public GameObject objPayout;
    public GameObject objGameRules;
    public Button[] m_navigateButtons;
    public Text m_navText;
	// Use this for initialization
	void Start () {
        // Listeners fire on both on and off, so a switch that turns one toggle off and another on
        // runs the handler twice.
        toggleHistory.onValueChanged.AddListener(a => { TogglesOnValueChanged(); });
		togglePayout.onValueChanged.AddListener(a => { TogglesOnValueChanged(); });
		toggleGameRules.onValueChanged.AddListener(a => { TogglesOnValueChanged(); });

	}

	void TogglesOnValueChanged()
	{
		ObjHistory.SetActive(toggleHistory.isOn);
		objPayout.SetActive(togglePayout.isOn);
		objGameRules.SetActive(toggleGameRules.isOn);
		if (toggleHistory.isOn) {

			History.m_history.OpenHistory();
			foreach (var item in m_navigateButtons) {
				item.gameObject.SetActive (true);
			}
			m_navText.gameObject.SetActive (true);
		} else if (togglePayout.isOn) {
			foreach (var item in m_navigateButtons) {
				item.gameObject.SetActive (false);
			}
			m_navText.gameObject.SetActive (false);
		} else if (toggleGameRules.isOn) {
			foreach (var item in m_navigateButtons) {
				item.gameObject.SetActive (false);
			}
			m_navText.gameObject.SetActive (false);
		}

	}



	public void CloseInfoWindow()
	{
		Destroy(gameObject);
	}
}
