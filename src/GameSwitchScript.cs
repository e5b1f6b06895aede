/*
 * Shows one of four tab canvases according to which toggle in the group is on. Start saves the
 * instance in a static field and hooks each toggle's value-changed event to a shared handler,
 * passing the canvas paired with that toggle. When a toggle turns on, the handler records the play
 * scheme in MatkaMainScript.playScheme, enables the canvas and paints the label black. When a
 * toggle turns off, the label colour is how the handler knows whether that tab was the one shown.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ToggleGroup))]
public class GameSwitchScript : MonoBehaviour
{
    public Toggle toggleAkda;
    public Toggle toggleSP;
    public Toggle toggleDP;
    public Toggle toggleTriple;
    public Canvas objAkda;
    public Canvas objSP;
    public Canvas objDP;
    public Canvas objTriple;

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static GameSwitchScript obj;

    private void Start()
    {
        obj = this;
        toggleAkda.onValueChanged.AddListener(a =>
        {
            TogglesOnValueChanged(objAkda, toggleAkda);
        });
        toggleSP.onValueChanged.AddListener(a =>
        {
            TogglesOnValueChanged(objSP, toggleSP);
        });
        toggleDP.onValueChanged.AddListener(a =>
        {
            TogglesOnValueChanged(objDP, toggleDP);
        });
        toggleTriple.onValueChanged.AddListener(a =>
        {
            TogglesOnValueChanged(objTriple, toggleTriple);
        });
    }

    /// <summary>
    /// Turning off hides the canvas only if the label is still black, meaning this tab was the
    /// active one, and then greys the label. A toggle that was already grey keeps its canvas state.
    /// </summary>
    private void TogglesOnValueChanged(Canvas tabContent, Toggle toggle)
    {
        if (toggle.isOn)
        {
            MatkaMainScript.playScheme = GetPlayScheme(toggle.name);
            tabContent.enabled = true;
            // Desktop layouts colour the child Text. Mobile layouts colour the Image on a child
            // named "Label".
            if (!Globals.isMobile)
            {
                toggle.transform.GetComponentInChildren<Text>().color = Color.black;
            }
            else
            {
                toggle.transform.Find("Label").GetComponent<Image>().color = Color.black;
            }
        }
        else
        {
            if (!Globals.isMobile)
            {
                if (toggle.transform.GetComponentInChildren<Text>().color == Color.black)
                {
                    tabContent.enabled = false;
                }

                toggle.transform.GetComponentInChildren<Text>().color = Color.gray;
            }
            else
            {
                if (toggle.transform.Find("Label").GetComponent<Image>().color == Color.black)
                {
                    tabContent.enabled = false;
                }

                toggle.transform.Find("Label").GetComponent<Image>().color = Color.gray;
            }

        }
    }

    /// <summary>
    /// The toggle's GameObject name picks the scheme, so renaming a toggle changes the result.
    /// Unknown names return the current scheme, which leaves it unchanged.
    /// </summary>
    private static PlayScheme GetPlayScheme(string tabName)
    {
        switch (tabName)
        {
            case "AkdaToggle":
                return PlayScheme.Akda;

            case "SPToggle":
                return PlayScheme.SP;

            case "DPToggle":
                return PlayScheme.DP;

            case "TripleToggle":
                return PlayScheme.Triple;

            default:
                return MatkaMainScript.playScheme;
        }
    }
}
