/*
 * Start seeds Random from the server clock, keeps the screen awake, caps the frame rate at 30 and
 * turns off logging. It then waits for login and runs two independent loops that send keep-alive
 * null requests through Client and KRDB.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
#pragma warning disable 618

public class NullRequest : MonoBehaviour {

    private bool startCoroutine = true;
    public static int krdbTimeOut;
    public static int counterTime = 0;
    // Use this for initialization
    void Start() {

        // Second is 0–59, so only sixty distinct seeds are possible.
        UnityEngine.Random.seed = Globals.GetServerTime().Second;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 30;
        StartCoroutine("startNullRequest");
        Debug.unityLogger.logEnabled = false;
    }

    IEnumerator startNullRequest() {
        // Login is polled once per second, and neither keep-alive starts before it.
        while (!Globals.isLoggedIn) {
            yield return new WaitForSeconds(1);
        }

        StartCoroutine("serverNullRequestRoutine");
        StartCoroutine("krdbNullRequestRoutine");
    }

    IEnumerator serverNullRequestRoutine() {
        while (true) {
            yield return new WaitForSeconds(1);
            counterTime++;
            // Each tick adds one second, so at 55 a request is sent and the count restarts, giving
            // one request roughly every 55 seconds.
            if (counterTime >= 55) {
                Client.clientObj.Send_Null_Request();
                counterTime = 0;
            }
        }
    }


    IEnumerator krdbNullRequestRoutine() {
        int i = 0;
        while (true) {
            yield return new WaitForSeconds(1);
            krdbTimeOut++;
            // This works like the server loop but uses its own counter, krdbTimeOut.
            if (krdbTimeOut >= 55) {
                KRDB.objKrdb.Send_Null_Request();
                krdbTimeOut = 0;
                i++;
            }
        }
    }
}
