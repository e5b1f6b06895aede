using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chip row of the Matka table: shows the chips switched on in the play scheme.
/// </summary>
public class MatkaChipScript : MonoBehaviour
{
    /// <summary>
    /// Chip values in the order of Globals.matka_chipON_OFF and of the toggles Toggle0, Toggle1, ...
    /// </summary>
    public static readonly int[] chipValues = { 1, 2, 5, 10, 20, 30, 40, 50, 75, 100 };
    public Toggle[] chips;
    public static MatkaChipScript objMatkaChipScript;

    private void Awake()
    {
        objMatkaChipScript = this;
    }

    /// <summary>
    /// Shows each chip whose flag is on. A chip that goes off stops being the stake; on the first
    /// call the smallest shown chip is selected.
    /// </summary>
    public IEnumerator updatePanel(bool isFirstTimeStarted)
    {
        for (int i = 0; i < chips.Length; i++)
        {
            // On first start, chips above the level's first maximum are switched off; the level is
            // 1-based, hence the minus one.
            if (isFirstTimeStarted && chipValues[i] > Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0].Trim()))
            {
                Globals.matka_chipON_OFF[i] = false;
            }
            chips[i].gameObject.SetActive(Globals.matka_chipON_OFF[i]);
            if (!Globals.matka_chipON_OFF[i] && MatkaMainScript.ChipSelected == chipValues[i])
            {
                chips[i].isOn = false;
                MatkaMainScript.ChipSelected = 0;
            }
            else if (Globals.matka_chipON_OFF[i] && isFirstTimeStarted && MatkaMainScript.ChipSelected == 0)
            {
                chips[i].isOn = true;
                MatkaMainScript.ChipSelected = chipValues[i];
            }
        }
        yield return null;
    }
}
