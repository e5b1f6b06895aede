/*
 * Finishes a result animation on desktop: betting reopens, the result panel is hidden and wins are
 * shown, with a sound if any win objects exist. It then reads the newest draw record. When that
 * number differs from the stored winner, it updates both the stored winner and the wheel display.
 */
using System;
using System.Text;
using UnityEngine;


public class TripleResultAnimScript : MonoBehaviour
{

    private void TripleResultAnimEnd()
    {
        // On mobile the method does nothing.
        if (!Globals.isMobile)
        {
            TripleMainScript.boolAnimover = true;
            Globals.boolInteractable = true;
            print("boolAnimover= true");
            TripleMainScript.mainScript.ShowTripleResult(false);
            TripleMainScript.mainScript.ShoWin();
            if (Globals.m_winObj.Count > 0)
            {
                TripleMainScript.mainScript.GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.win);
            }

            // The slno bytes of the last draw record are read as ASCII text. The list must hold at
            // least one entry, and Convert.ToInt32 throws if the text is not a number.
            string num = Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno);

            // The wheel is only rebuilt when the drawn number differs from the stored one.
            if (TripleMainScript.GetWinningNumber() != Convert.ToInt32(num))
            {
                TripleMainScript.SetWinningNumber(Convert.ToInt32(num));
                WheelRotationScript.wheelRotationScript.SeparateNumbers(TripleMainScript.GetWinningNumber());
                WheelRotationScript.wheelRotationScript.SetWheelNumbers(WheelRotationScript.winners);
            }
        }
    }
}
