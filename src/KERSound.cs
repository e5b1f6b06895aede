/*
 * Gives named play methods to the AudioSource on this object, which Start must fetch before any
 * call. PlayOneShot sounds overlap: Nomorebetmethod starts two clips together. RoulleteStopmethod
 * calls Stop, which also cuts off sounds playing through PlayOneShot. Resultmethod needs an index
 * within Result.
 */
using UnityEngine;

public class KERSound : MonoBehaviour {

    AudioSource SOUND;

    public AudioClip Betbuttonsound, buttonSound, tensecondleft, Nomorebet, tune, RoulleteStart;
    public AudioClip[] Result;
    public AudioClip Win;

    // Use this for initialization
    void Start () {
        SOUND = GetComponent<AudioSource>();
    }

    public void Betbuttonsoundmethod()
    {
        SOUND.PlayOneShot(Betbuttonsound);
    }

    public void buttonSoundmethod()
    {
        SOUND.PlayOneShot(buttonSound);
    }

    public void tensecondleftmethod()
    {
        SOUND.PlayOneShot(tensecondleft);
    }

    public void Nomorebetmethod()
    {
        SOUND.PlayOneShot(Nomorebet);
        SOUND.PlayOneShot(tune);
    }

    public void tunemethod()
    {
        SOUND.PlayOneShot(tune);
    }
    public void RoulleteStartmethod()
    {
        SOUND.PlayOneShot(RoulleteStart);
    }
    public void RoulleteStopmethod()
    {
        SOUND.Stop();
    }
    public void Resultmethod(int result)
    {
        SOUND.PlayOneShot(Result[result]);
    }
    public void Winmethod()
    {
        SOUND.PlayOneShot(Win);
    }
}
