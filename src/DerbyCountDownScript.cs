/*
 * Runs a countdown coroutine that each frame writes Globals.GetRemainingTime to a Text field and
 * reacts to thresholds in Globals.timeRemaining. With 6 to 15 seconds left, it starts a repeating
 * warning clip. With 1 to 5 seconds left, it locks betting, closes the history and scheme windows,
 * plays any pending bet and starts the final clip. At zero it stops the clip and exits. The two
 * bool flags make each stage fire once per round and are re-armed when the next stage is reached.
 * The script expects an AudioSource and a DerbyMainScript on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DerbyCountDownScript : MonoBehaviour
{

    public Text countDownText;
    public AudioClip clipUnder15;
    public AudioClip clipUnder5;
    public AudioClip clipNoMoreBets;
    /// <summary>
    /// Arm flags: true means that stage's actions have not yet run in this round.
    /// </summary>
    bool boolclipUnder15 = true;
    bool boolclipUnder5 = true;

    public IEnumerator Countdown()
    {
        while (true)
        {
            // Read before the wait, so the time left is fresh for the main script's first Update.
            countDownText.text = Globals.GetRemainingTime();
            yield return new WaitForEndOfFrame();
            // Fires on the first frame that shows 6 to 15 seconds. For example, at 0:12 the beep
            // loop starts and the cleared flag blocks any further starts.
            if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
            {
                boolclipUnder15 = false;
                StartCoroutine("PlayClipUnder15");
            }
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5)
            {
                // Cuts the 15-second beeps short and re-arms that stage for the next round.
                StopCoroutine("PlayClipUnder15");
                boolclipUnder15 = true;
                Globals.boolInteractable = false;
                History.m_history.CloseButtonClick();
                if (GameObject.Find("HistoryDetail(Clone)") != null)
                {
                    Destroy(GameObject.Find("HistoryDetail(Clone)"));
                }
                DerbyMainScript.mainScript.schemeWindow.SetActive(false);
                // Bets placed but not yet played are played automatically before betting closes.
                if (Globals.TotalBet > 0)
                {
                    gameObject.GetComponent<DerbyMainScript>().Play();
                }
                boolclipUnder5 = false;
                StartCoroutine("PlayClipUnder5");
            }
            // The break ends the coroutine, so Countdown must be started again for the next round;
            // the 5-second stage is re-armed just before that.
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
            {
                StopCoroutine("PlayClipUnder5");
                boolclipUnder5 = true;
                break;
            }

            // Colour bands: red at 5 seconds or less, yellow at 6 to 15, black otherwise. For
            // example, 0:09 shows in yellow.
            if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0)
            {
                countDownText.color = Color.red;
            }
            else if (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0)
            {
                countDownText.color = Color.yellow;
            }
            else
            {
                countDownText.color = Color.black;
            }
        }
    }

    /// <summary>
    /// Plays the clip ten times, one second apart, unless the 5-second stage stops it first.
    /// </summary>
    IEnumerator PlayClipUnder15()
    {
        int countUner15 = 0;
        while(countUner15 < 10)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            countUner15++;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Plays the no-more-bets clip once, then five beeps one second apart.
    /// </summary>
    IEnumerator PlayClipUnder5()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
        int countUner5 = 0;
        while (countUner5 < 5)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            countUner5++;
            yield return new WaitForSeconds(1);
        }
    }

    public void PlayNoMoreBets()
    {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }
}
