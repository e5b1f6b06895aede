/*
 * Info window with three toggles for history, payout and game rules. On each change, every panel
 * is shown or hidden to match its toggle. The history tab also opens the history list and shows
 * its page navigation, which the other two tabs hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleJPinfoScript : MonoBehaviour
{
    public Toggle toggleHistory, togglePayout, toggleGameRules;
    public GameObject ObjHistory;
    public GameObject objPayout, objGameRules;
    public GameObject[] m_navigateButtons;
    public Text m_navText;

    // Start is called before the first frame update
    void Start()
    {
        // All three toggles share one handler, which ignores the passed value and reads each
        // toggle's isOn.
        toggleHistory.onValueChanged.AddListener((a) => { TogglesOnValueChanged(); });
        togglePayout.onValueChanged.AddListener((a) => { TogglesOnValueChanged(); });
        toggleGameRules.onValueChanged.AddListener((a) => { TogglesOnValueChanged(); });
    }
    void TogglesOnValueChanged()
    {
        ObjHistory.SetActive(toggleHistory.isOn);
        objPayout.SetActive(togglePayout.isOn);
        objGameRules.SetActive(toggleGameRules.isOn);
        // When no toggle is on, the navigation items keep their last state.
        if(toggleHistory.isOn)
        {
            // Called every time any toggle changes while history is on.
            DoubleHistoryClick.m_DoubleHistoryClick.OpenHistory();

            foreach (GameObject navigateButton in m_navigateButtons)
            {
                navigateButton.gameObject.SetActive(true);
            }
            m_navText.gameObject.SetActive(true);
        }
        else if (togglePayout.isOn)
        {
            foreach (GameObject navigateButton in m_navigateButtons)
            {
                navigateButton.gameObject.SetActive(false);
            }
            m_navText.gameObject.SetActive(false);
        }
        else if (toggleGameRules.isOn)
        {
            foreach (GameObject navigateButton in m_navigateButtons)
            {
                navigateButton.gameObject.SetActive(false);
            }
            m_navText.gameObject.SetActive(false);
        }

    }
    public void CloseInfoWindow()
    {
        // Destroys the whole window object, this script included.
        Destroy(gameObject);
    }
}
