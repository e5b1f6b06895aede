/*
 * Plays its AudioSource's own clip once each time a 2D collider enters this trigger.
 */
using UnityEngine;

public class SingleJPWheelAudioScript : MonoBehaviour {

   AudioSource audio;

	void Start () {
        audio = GetComponent<AudioSource>();
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if(audio != null)
        {
            audio.PlayOneShot(audio.clip);
        }
    }
}
