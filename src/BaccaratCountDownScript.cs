/*
 * Drives the betting countdown. Countdown shows the remaining time from Globals and, at fixed
 * thresholds, starts tick sounds, closes history popups, locks betting and starts the round. Two
 * one-shot flags stop each threshold from firing twice, and each flag is re-armed when the
 * following stage begins. The tick coroutines are started and stopped by name, because
 * StopCoroutine(string) only finds coroutines that were started with a string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BaccaratCountDownScript : MonoBehaviour
{
    public Text countDownText;
    private int minutes = 0;
    private int seconds = 0;
    private System.DateTime dateTimeObject;
    public static int counter = 1000;
    public AudioClip clipUnder15;
    private int countUner15 = 0;
    public AudioClip clipNoMoreBets;
    public AudioClip clipUnder5;
    private int countUner5 = 0;

    bool boolclipUnder15 = true;
    bool boolclipUnder5 = true;


    public void Countdown()
    {

        countDownText.text = Globals.GetRemainingTime();
        // Total remaining time in whole seconds, built from minutes and seconds; hours are not
        // counted.
        counter = Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;

        // Between 15 and 6 seconds, the 15-second ticking starts once per countdown.
        if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
        {
            boolclipUnder15 = false;
            StartCoroutine("PlayClipUnder15");
        }
        // Once, between 5 seconds and 1 second: the history popups close, the 15-second ticking
        // stops, betting is locked, and the round is played if any bet was placed. Then the
        // 5-second ticking begins.
        if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5)
        {
            if (GameObject.Find("HistoryDetail(Clone)") != null)
            {
                Destroy(GameObject.Find("HistoryDetail(Clone)"));

            }

            if (GameObject.Find("History(Clone)") != null)
            {
                Destroy(GameObject.Find("History(Clone)"));
            }

            StopCoroutine("PlayClipUnder15");
            boolclipUnder15 = true;
            PlayNoMoreBets();
            countUner15 = 0;
            BaccaratMainScript.mainScript.deleteBetToggle.isOn = false;
            Globals.boolInteractable = false;
            if (Globals.TotalBet > 0)
                GetComponent<BaccaratMainScript>().Play();
            else
                Globals.timerBetPlaced = false;
            boolclipUnder5 = false;
            StartCoroutine("PlayClipUnder5");
        }
        // At 0:00 the 5-second ticking stops, and its flag and count are reset for the next
        // countdown.
        if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
        {
            StopCoroutine("PlayClipUnder5");
            boolclipUnder5 = true;
            countUner5 = 0;
        }

        // The text turns red for the last 5 seconds, yellow up to 15 seconds and white otherwise.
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

    /// <summary>
    /// Plays up to ten ticks one second apart, then the no-more-bets clip once all ten have run.
    /// Sound plays only while the game is started.
    /// </summary>
    IEnumerator PlayClipUnder15()
    {
        while (countUner15 < 10)
        {
            if (Globals.BaccaratStarted)
                GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            countUner15++;
            yield return new WaitForSeconds(1);
        }
        if (countUner15 == 10 && Globals.BaccaratStarted)
            GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }


    IEnumerator PlayClipUnder5()
    {
        while (countUner5 < 5)
        {
            if (Globals.BaccaratStarted)
                GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            countUner5++;
            yield return new WaitForSeconds(1);
        }
    }

    public void PlayNoMoreBets()
    {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }

}
