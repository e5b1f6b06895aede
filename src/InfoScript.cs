/*
 * Shows one of three info panels (history, payout, game rules), each driven by its own toggle. Any
 * change to any toggle resyncs all three panels to their toggles' current states. When history is
 * on, it asks History to open and shows the navigation buttons and text; payout or rules hide
 * them. CloseInfoWindow removes the whole window.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoScript : MonoBehaviour {

    public Toggle toggleHistory;
    public Toggle togglePayout;
    public Toggle toggleGameRules;

    public GameObject ObjHistory;
    public GameObject objPayout;
    public GameObject objGameRules;
    public Button[] m_navigateButtons;
    public Text m_navText;

    void Start()
    {
        // The new bool is ignored and every toggle rereads all three, so a switch that turns one
        // toggle off and another on ends in the same state whichever callback runs last.
        toggleHistory.onValueChanged.AddListener((a) => {
                TogglesOnValueChanged();
            });

        togglePayout.onValueChanged.AddListener((a) => {
                TogglesOnValueChanged();
            });

        toggleGameRules.onValueChanged.AddListener((a) => {
                TogglesOnValueChanged();
            });
    }

    void TogglesOnValueChanged()
    {
        ObjHistory.SetActive(toggleHistory.isOn);
        objPayout.SetActive(togglePayout.isOn);
        objGameRules.SetActive(toggleGameRules.isOn);

        // If no toggle is on, all three panels are hidden and the navigation controls keep
        // whatever visibility they had before.
        if (toggleHistory.isOn)
        {
            History.m_history.OpenHistory();
            foreach (Button button in m_navigateButtons)
            {
                button.gameObject.SetActive(true);
            }
            m_navText.gameObject.SetActive(true);
        }
        else if (togglePayout.isOn)
        {
            foreach (Button button in m_navigateButtons)
            {
                button.gameObject.SetActive(false);
            }
            m_navText.gameObject.SetActive(false);
        }
        else if (toggleGameRules.isOn)
        {
            foreach (Button button in m_navigateButtons)
            {
                button.gameObject.SetActive(false);
            }
            m_navText.gameObject.SetActive(false);
        }
    }

    public void CloseInfoWindow()
    {
        // Destroys the GameObject this component sits on, with all its children, rather than just
        // hiding it.
        Destroy(gameObject);
    }
}
