/*
 * Shows result markers in order for the first three colliders that enter the trigger, each with a
 * brief pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplayResultScript : MonoBehaviour
{
    int countHorse;
    public GameObject[] objPosition;

    void OnTriggerEnter(Collider other)
    {
        if (countHorse < 3)
        {
            ReplayScript.boolTimeSlow = false;
            StartCoroutine(ReplayResultPause());
            objPosition[countHorse].SetActive(true);
            countHorse++;
        }
    }

    IEnumerator ReplayResultPause()
    {
        // WaitForSeconds counts scaled time. At a scale of 0.00001, the 0.00002 s wait lasts about
        // two real seconds, and then the replay resumes at a tenth of normal speed.
        Time.timeScale = 0.00001f;
        yield return new WaitForSeconds(0.00002f);
        Time.timeScale = 0.1f;
    }

}
