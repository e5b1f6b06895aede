/*
 * Toggles its Light on and off forever, keeping each state for roughly time seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{
    public float time = 0.05f;
    float timer;

    void Start()
    {
        timer = time;
        StartCoroutine("Flicker");
    }

    IEnumerator Flicker()
    {
        while (true)
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;

            do
            {
                // The timer counts down with frame time and resets to time instead of carrying
                // over the overshoot, so each state lasts at least one frame; at 30 fps a time of
                // 0.05 gives two frames per state.
                timer -= Time.deltaTime;
                yield return null;
            }
            while (timer > 0);

            timer = time;
        }
    }
}
