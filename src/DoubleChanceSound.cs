/*
 * Plays the game's sound effects as one-shot clips on a shared AudioSource, with one public method
 * per clip so UI events and other scripts can trigger them. Start stores the instance in the
 * static objDoubleChanceSound, so calls through that field need Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleChanceSound : MonoBehaviour {

    public AudioClip btnSound;
    public AudioClip WheelSound;
    public AudioClip BetSound;
    public AudioClip ChipdSound;
    public AudioClip TimerSound;
    public AudioClip NomorebetSound;
    public AudioClip wininng;
    public AudioClip YouWin;
    public AudioClip placeyoubetsound;
    public AudioSource Audio;

    public static DoubleChanceSound objDoubleChanceSound;

    void Start()
    {
        Audio = GetComponent<AudioSource>();
        objDoubleChanceSound = this;
    }
    public void BtnClick()
    {
        // PlayOneShot layers overlapping sounds instead of cutting off a clip already playing.
        Audio.PlayOneShot(btnSound);
    }

    public void BetClick()
    {
        Audio.PlayOneShot(BetSound);
    }

    public void Timer()
    {
        Audio.PlayOneShot(TimerSound);
    }

    public void NoMoreBetSound()
    {
        Audio.PlayOneShot(NomorebetSound);
    }

    public void wininngSound()
    {
        Audio.PlayOneShot(wininng);
    }

    public void YouWinSound()
    {
        Audio.PlayOneShot(YouWin);
    }

    public void Placeyourbet()
    {
        Audio.PlayOneShot(placeyoubetsound);
    }

    public void ChipSound()
    {
        Audio.PlayOneShot(ChipdSound);
    }
}
