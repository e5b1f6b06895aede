/*
 * Update starts ServerRoutine when the user is logged in and no animation is running, and stops it
 * otherwise. While running, the routine stores Client's CheckData result in
 * Globals.isDataAvailabel every frame.
 */
using System.Collections;
using UnityEngine;

public class ServerData : MonoBehaviour {

    private bool boolStartCoroutine;
    public static bool boolAnimRunning = false;
    private bool boolRoutineStarted;
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // boolRoutineStarted stops the routine from being restarted each frame. Clearing it on
        // stop lets the routine start again once the conditions hold.
        if (Globals.isLoggedIn && !boolRoutineStarted && !boolAnimRunning)
            boolStartCoroutine = true;
        else if (!Globals.isLoggedIn || boolAnimRunning) {
            boolRoutineStarted = false;
            StopCoroutine("ServerRoutine");
        }

        if (boolStartCoroutine) {
            Debug.Log("loggin");
            boolStartCoroutine = false;
            boolRoutineStarted = true;
            StartCoroutine("ServerRoutine");
        }
    }

    IEnumerator ServerRoutine() {
        while (true) {
            Globals.isDataAvailabel = Client.clientObj.CheckData();
            // Yielding null repeats the check once per frame.
            yield return null;
        }

    }
}
