/*
 * Plays UI and animation sounds on the AudioSource attached to the same object, in response to the
 * global sound events. Those events are subscribed only while this component is enabled. Separate
 * events start and stop the animation sound, while button and bet-button sounds play as one-shots.
 */
using UnityEngine;
using UnityEngine.UI;
public class SOUND_CONTROLLER : MonoBehaviour
{

    private AudioSource audioSource;
    [SerializeField]
    private AudioClip AnimationClip;
    [SerializeField]
    private AudioClip ButtonsClips;
    [SerializeField]
    private AudioClip BetButtonClips;

    // Use this for initialization
    private void Awake()
    {
        // Needs an AudioSource on this object. playOnAwake is turned off so nothing plays until an
        // event arrives.
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
    }

    private void OnEnable()
    {
        Globals.ACTION_ANIMATION_SOUNDON += AnimationSoundOn;
        Globals.ACTION_ANIMATION_SOUNDOFF += AnimationSoundOff;
        Globals.ACTION_BET_BUTTON_SOUNDON += BetButtonsSoundOn;
        Globals.ACTION_BUTTON_SOUNDON += ButtonsSoundOn;
    }
    private void OnDisable()
    {
        Globals.ACTION_ANIMATION_SOUNDON -= AnimationSoundOn;
        Globals.ACTION_ANIMATION_SOUNDOFF -= AnimationSoundOff;
        Globals.ACTION_BET_BUTTON_SOUNDON -= BetButtonsSoundOn;
        Globals.ACTION_BUTTON_SOUNDON -= ButtonsSoundOn;
    }
    private void AnimationSoundOn()
    {
        audioSource.loop = true;
        audioSource.PlayOneShot(AnimationClip);
    }
    private void AnimationSoundOff()
    {
        audioSource.loop = false;
        audioSource.Stop();
    }
    private void ButtonsSoundOn()
    {
        audioSource.PlayOneShot(ButtonsClips);
    }
    private void BetButtonsSoundOn()
    {
        audioSource.PlayOneShot(BetButtonClips);
    }
}
