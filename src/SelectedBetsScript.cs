/*
 * Start copies the ten Text fields into a static array so the static update can reach them; the
 * update sorts KenoMainScript.Bet, shows each bet plus one, and blanks unused slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedBetsScript : MonoBehaviour
{
    public Text[] selectedBets = new Text[10];
    private static Text[] selectedBetsCopy;

    void Start()
    {
        selectedBetsCopy = selectedBets.Clone() as Text[];
    }

    public static void SelectedBetsUIUpadate()
    {
        KenoMainScript.Bet.Sort();
        for (int i = 0; i < 10; i++)
        {
            if (KenoMainScript.Bet != null && i < KenoMainScript.Bet.Count)
            {
                selectedBetsCopy[i].text = (KenoMainScript.Bet[i] + 1).ToString();
            }
            else
            {
                selectedBetsCopy[i].text = string.Empty;
            }
        }
    }
}
