/*
 * Shows one of three info sections (history, payout, game rules) according to three toggles. Any
 * toggle change re-applies all three sections' visibility from the toggles' current states. When
 * history is on, it asks the shared History instance to open and shows the navigation buttons and
 * text; payout or rules hide them. Closing destroys the whole window.
 */
using UnityEngine;
using UnityEngine.UI;

public class STInfoScript : MonoBehaviour
{
    public Toggle toggleHistory, togglePayout, toggleGameRules;

    public GameObject ObjHistory, objPayout, objGameRules;

    public Button[] m_navigateButtons;

    public Text m_navText;

    void Start()
    {
        // Each listener ignores the new value and recomputes everything from all toggles' current
        // states.
        toggleHistory.onValueChanged.AddListener((a) => {
            TogglesOnValueChanged();
        });
        togglePayout.onValueChanged.AddListener((a) => {
            TogglesOnValueChanged();
        });

        toggleGameRules.onValueChanged.AddListener((a) => { TogglesOnValueChanged(); });
    }

    void TogglesOnValueChanged()
    {
        ObjHistory.SetActive(toggleHistory.isOn);
        objPayout.SetActive(togglePayout.isOn);
        objGameRules.SetActive(toggleGameRules.isOn);

        // History is checked first, so it decides the navigation state if several toggles are on;
        // with none on, the navigation controls keep their previous state.
        if (toggleHistory.isOn)
        {
            History.m_history.OpenHistory();

            foreach (Button btn in m_navigateButtons)
            {
                btn.gameObject.SetActive(true);
            }

            m_navText.gameObject.SetActive(true);
        }
        else if (togglePayout.isOn)
        {
            foreach (Button btn in m_navigateButtons)
            {
                btn.gameObject.SetActive(false);
            }

            m_navText.gameObject.SetActive(false);
        }
        else if (toggleGameRules.isOn)
        {
            foreach (Button btn in m_navigateButtons)
            {
                btn.gameObject.SetActive(false);
            }

            m_navText.gameObject.SetActive(false);
        }
    }

    public void CloseInfoWindow()
    {
        Destroy(gameObject);
    }
}
