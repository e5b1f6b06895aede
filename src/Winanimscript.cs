/*
 * Pauses a win animation while the static win amount counts up on Wintxtcount, then resumes it.
 * Pause starts WinCount and sets the animator speed to 0. WinCount advances one step per frame and
 * finally shows the exact amount, waits 2 seconds, and calls AnimStart to restore the speed and
 * clear the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Winanimscript : MonoBehaviour {
    public Animator winanimator;
    public Text Wintxtcount;
    public static Winanimscript winanimobj;
    public static float win;
	// Use this for initialization
	void Start () {
        winanimobj = this;
	}

    public void Pause()
    {

        StartCoroutine(WinCount(win));
        print(win);
        winanimator.SetFloat("speed", 0);
    }

    public IEnumerator AnimStart1()
    {
        // Waits TotalWin × 5 frames before resuming; a win of 10 waits 50 frames.
        int i = 0;
        while (i < Globals.TotalWin * 5)
        {
            yield return new WaitForEndOfFrame();
            i++;
        }
        winanimator.SetFloat("speed", 1);

    }
    public void AnimStart()
    {
        winanimator.SetFloat("speed", 1);
        Wintxtcount.text = string.Empty;
        print(" ++++++++++++++++++++++++++++++++++++++++++++ ");
    }
    public IEnumerator WinCount(float win)
    {
        float i = 0;
        float fixcount = 50f;
        print(win+"Win");
        while (i < win)
        {
            yield return new WaitForEndOfFrame();
            // Steps by 1 near both ends and by 50 in between. For a win of 200 it shows 1…51, then
            // 101 and 151, then 152…200.
            if (i > fixcount && i < win - fixcount)
            {
                i += fixcount;
            }
            else
            {
                i++;
            }
            Wintxtcount.text = i.ToString();
        }
        Wintxtcount.text = win.ToString();
        yield return new WaitForSeconds(2);
        AnimStart();
    }
}
