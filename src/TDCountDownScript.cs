/*
 * Runs a once-per-frame countdown for draws whose type contains "F", reading Globals.timeRemaining
 * and showing it as a plain count of seconds. The text is coloured white, turns yellow at 15
 * seconds or less and red at 5 or less. Once per round, inside the last five seconds, it closes
 * the history and info windows, locks every betting control, plays the no-more-bets sound and
 * submits a spin if chips are on the table. Two flags keep the 15-second and 5-second branches
 * from repeating each frame, and a static counter exposes the latest seconds value to other
 * scripts.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class TDCountDownScript : MonoBehaviour {

    public Text countDownText;
    /// <summary>
    /// Total seconds left as computed on the last frame, readable without a reference to this
    /// component.
    /// </summary>
    public static Int32 counter;
    public AudioClip clipUnder15;
    public AudioClip clipNoMoreBets;
    public AudioClip clipUnder5;

    /// <summary>
    /// Lets the 15-second branch start PlayClipUnder15 only once; the 5-second branch sets it back
    /// to true for the next round.
    /// </summary>
    bool boolclipUnder15 = true;
    /// <summary>
    /// Lets the 5-second lock-out run once per round; it is set back to true when the seconds reach
    /// zero.
    /// </summary>
    bool boolclipUnder5 = true;

    void Start()
    {
        // For any other draw type the coroutine is never started, and the text is never updated.
        if (ThreeDiceMainScript.drtype.Contains("F"))
        {
            StartCoroutine(Countdown());
        }
        
    }
    
    IEnumerator Countdown()
    {
        bool start = true;
        while (start)
        {
            // Waiting for the end of each frame makes the loop body run at most once per frame.
            yield return new WaitForEndOfFrame();
            // While Exit is true the loop keeps waiting but updates nothing.
            if (ThreeDiceMainScript.Exit == false)
            {

                countDownText.text = Globals.GetRemainingTime();

                // Example: 0 h 1 min 7 s gives 0*3600 + 1*60 + 7 = 67, which becomes the displayed
                // text.
                counter = (Globals.timeRemaining.Hours * 3600) + (Globals.timeRemaining.Minutes * 60) + Globals.timeRemaining.Seconds;
                countDownText.text = counter.ToString();
                
                if (countDownText.text == null)
                {
                    start = false;
                }
                else
                {
                    // The sound and lock-out thresholds apply only in the final minute with zero
                    // hours, while the colour rule further down checks minutes and seconds only.
                    if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0)
                    {
                        // The window is 6 to 15 seconds; at 12 seconds the timer coroutine starts
                        // once, and later frames skip it because the flag is now false.
                        if (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5)
                        {
                            if ( boolclipUnder15)
                            {
                                boolclipUnder15 = false;
                                // It is started by name so that StopCoroutine with the same string
                                // can stop it.
                                StartCoroutine("PlayClipUnder15");
                            }
                        }

                        // The window is 1 to 5 seconds; this branch locks betting for the rest of
                        // the round.
                        if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0)
                        {
                            if ( boolclipUnder5)
                            {
                                // An open history window is closed through
                                // History.m_history.CloseButtonClick and then deactivated.
                                GameObject HistoryWindow = GameObject.Find("HistoryWindow");
                                if (HistoryWindow)
                                {
                                    if (HistoryWindow.activeSelf)
                                    {
                                        History.m_history.CloseButtonClick();
                                        HistoryWindow.SetActive(false);
                                    }
                                }
                                GameObject ClearBets = GameObject.Find("HistoryDetail(Clone)");
                               if (ClearBets != null)
                                {
                                    Destroy(GameObject.Find("HistoryDetail(Clone)"));
                                }

                                GameObject infoWindow = GameObject.Find("InfoWindow");
                                if(infoWindow)
                                {
                                    if(infoWindow.activeSelf)
                                    {
                                        infoWindow.SetActive(false);
                                    }
                                }
                                StopCoroutine("PlayClipUnder15");
                                // ThreeDiceButtonMouseEvent returns early from clicks while
                                // boolInteractable is false, so bets on the table can no longer
                                // change.
                                Globals.boolInteractable = false;
                                PlayNoMoreBets();
                                // This sets the 15-second flag back to true so the next round's
                                // yellow phase can start its timer again.
                                boolclipUnder15 = true;

                                ThreeDiceMainScript.mainScript.EnableDisableControls(false);
                                ThreeDiceMainScript.mainScript.lastBetButton.interactable = false;
                                ThreeDiceMainScript.mainScript.spinButton.interactable = false;
                                ThreeDiceMainScript.mainScript.m_doubleUp.interactable = false;
                                ThreeDiceMainScript.mainScript.deleteBetToggle.isOn = false;
                                ThreeDiceMainScript.mainScript.deleteBetToggle.interactable = false;
                                ThreeDiceMainScript.mainScript.clearButton.interactable = false;
                                ThreeDiceMainScript.mainScript.historyButton.interactable = false;
                                ThreeDiceMainScript.mainScript.infoButton.interactable = false;
                                ThreeDiceMainScript.mainScript.homeButton.interactable = false;
                                ThreeDiceMainScript.mainScript.undoButton.interactable = false;
                                ThreeDiceMainScript.mainScript.autoButton.interactable = false;
                                // When chips are on the table, the spin is triggered automatically
                                // and timerBetPlaced records that. With no bet, timerBetPlaced is
                                // set to false.
                                if (Globals.TotalBet > 0)
                                {
                                    gameObject.GetComponent<ThreeDiceMainScript>().SpinButtonOnclickHandler();
                                    Globals.timerBetPlaced = true;
                                }
                                else
                                {
                                    Globals.timerBetPlaced = false;
                                }

                                boolclipUnder5 = false;
                                StartCoroutine("PlayClipUnder5");
                            }
                        }

                        // At zero seconds the 5-second timer stops and the lock-out can run again
                        // in the next round.
                        if(Globals.timeRemaining.Seconds==0)
                        {
                            StopCoroutine("PlayClipUnder5");
                            boolclipUnder5 = true;
                        }


                    }

                    // Example: 0:04 is red, 0:12 is yellow and 0:20 is white.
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
                        countDownText.color = Color.white;
                    }
                }
            }
        }
    }

   /// <summary>
   /// Waits ten seconds in one-second steps and then ends. Countdown starts and stops it by name.
   /// </summary>
   IEnumerator PlayClipUnder15()
    {
        int countUner15 = 0;
        while (countUner15 < 10)
        {
            countUner15++;
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Waits five seconds in one-second steps and then ends. Countdown starts and stops it by name.
    /// </summary>
    IEnumerator PlayClipUnder5()
    {
        int countUner5 = 0;
        while (countUner5 < 5)
        {
            countUner5++;
            yield return new WaitForSeconds(1f);
        }
    }

    public void PlayNoMoreBets()
    {
        // PlayOneShot on this object's AudioSource lets the clip overlap any sound already
        // playing.
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }

}
