/*
 * Plays the object's AudioSource whenever another 2D collider enters its trigger.
 */
using UnityEngine;

public class STWheelAudioScript : MonoBehaviour {

    // Use this for initialization

    AudioSource audio;
    void Start ()
    {
        audio = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        audio.Play();
    }
}
