/*
 * Holds four audio sources and assigns their clips in Start. Other scripts ask for sounds by
 * setting a play flag, as CameraFollower does for the gate. LateUpdate resets each flag it finds
 * set, and for the horse, audience and clap flags it also plays the matching source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource soundGate;
    public AudioSource soundHorse;
    public AudioSource soundAudience;
    public AudioSource soundClap;

    public AudioClip clipGate;
    public AudioClip clipHorse;
    public AudioClip clipAudience;
    public AudioClip clipClap;

    public bool playGateSound;
    public bool playHorseSound;
    public bool playAudienceSound;
    public bool playClapSound;

    void Start ()
    {
        soundGate.clip = clipGate;
        soundHorse.clip = clipHorse;
        soundAudience.clip = clipAudience;
        soundClap.clip = clipClap;

        playGateSound = false;
        playHorseSound = false;
        playAudienceSound = false;
        playClapSound = false;
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so a flag set in Update is handled in the same
    /// frame.
    /// </summary>
    void LateUpdate ()
    {
        if (playGateSound)
        {
            playGateSound = false;
        }

        if (playHorseSound)
        {
            soundHorse.Play();
            playHorseSound = false;
        }

        if (playAudienceSound)
        {
            soundAudience.Play();
            playAudienceSound = false;
        }

        if (playClapSound)
        {
            soundClap.Play();
            playClapSound = false;
        }
    }
}
