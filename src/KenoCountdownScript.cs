/*
 * Runs the countdown for timed draw types (containing "F"). A coroutine updates the timer text and
 * colour at the end of every frame. Between 15 and 6 seconds it starts one tick clip per second.
 * At 5 seconds it closes open windows, locks the UI, plays any pending bet and starts a five-tick
 * clip. At 0:00 it re-arms. The boolean latches make each phase fire once per round, and the
 * counters are reset so the next round plays its full sequence again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KenoCountDownScript : MonoBehaviour
{
    public Text countDownText;
    int minutes;
    int seconds;
    System.DateTime dateTimeObject;
    public AudioClip clipUnder15;
    int countUner15;
    public AudioClip clipNoMoreBets;
    public AudioClip clipUnder5;
    int countUner5;
    bool boolclipUnder15 = true, boolclipUnder5 = true;

    // Use this for initialization
    void Start()
    {
        if (KenoMainScript.drtype.Contains("F"))
        {
            StartCoroutine(Countdown());
        }
    }

    IEnumerator Countdown()
    {
        bool start = true;
        string remaningTime = string.Empty;
        // start is never cleared, so the loop ends only when the coroutine is stopped or the
        // object is destroyed.
        while (start)
        {
            yield return new WaitForEndOfFrame();
            // While Exit is set, the text, colours and sounds are left as they are.
            if (!KenoMainScript.Exit)
            {
                remaningTime = Globals.GetRemainingTime();
                if (countDownText.text != null)
                {
                    countDownText.text = remaningTime;

                    // Covers 0:15 down to 0:06. The latch stops the clip coroutine from being
                    // restarted every frame.
                    if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5)
                    {
                        if (boolclipUnder15)
                        {
                            boolclipUnder15 = false;
                            // Started by name so that StopCoroutine with the same name can stop it
                            // at five seconds.
                            StartCoroutine("PlayClipUnder15");
                        }
                    }

                    // Entered once per round because boolclipUnder5 is cleared below and only
                    // restored at 0:00.
                    if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5)
                    {
                        StopCoroutine("PlayClipUnder15");
                        boolclipUnder15 = true;
                        // Resetting the counter lets the next round play all 10 ticks again.
                        countUner15 = 0;
                        if (KenoMainScript.mainScript.cartWindow.activeSelf)
                        {
                            KenoMainScript.mainScript.cartWindow.gameObject.SetActive(false);
                        }
                        if (KenoMainScript.mainScript.schemeWindow.activeSelf)
                        {
                            KenoMainScript.mainScript.schemeWindow.gameObject.SetActive(false);
                        }
                        if (GameObject.Find("HistoryDetail(Clone)") != null)
                        {
                            Destroy(GameObject.Find("HistoryDetail(Clone)"));
                        }
                        History.m_history.CloseButtonClick();
                        KenoMainScript.mainScript.EnableDisableAll(false);
                        KenoMainScript.mainScript.m_lastBet.interactable = false;
                        if (Globals.TotalBet > 0)
                        {
                            // Calls Play on the KenoMainScript attached to this same GameObject.
                            // This happens only when some bet is pending.
                            this.gameObject.GetComponent<KenoMainScript>().Play();
                        }
                        boolclipUnder5 = false;
                        StartCoroutine("PlayClipUnder5");
                    }

                    // Restores the five-second phase for the next round.
                    if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
                    {
                        StopCoroutine("PlayClipUnder5");
                        boolclipUnder5 = true;
                        countUner5 = 0;
                    }

                    // For example, 0:04 shows red, 0:12 yellow and 1:03 green.
                    if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0)
                    {
                        this.countDownText.color = Color.red;
                    }
                    else if (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0)
                    {
                        this.countDownText.color = Color.yellow;
                    }
                    else
                    {
                        this.countDownText.color = Color.green;
                    }
                }
            }
        }

    }

    IEnumerator PlayClipUnder15()
    {
        // Ten ticks one second apart roughly span 0:15 to 0:06. The "no more bets" clip follows
        // unless the coroutine was stopped first.
        while (countUner15 < 10)
        {
            this.GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            countUner15++;
            yield return new WaitForSeconds(1f);
        }
        if (countUner15 == 10)
        {
            this.GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
        }
    }

    IEnumerator PlayClipUnder5()
    {
        // Five ticks one second apart cover the final five seconds.
        while (countUner5 < 5)
        {
            this.GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            countUner5++;
            yield return new WaitForSeconds(1f);
        }
    }

    public void PlayNoMoreBets()
    {
        this.GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }
}
