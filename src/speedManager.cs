/*
 * Fixes the race outcome at scene start and then drives horse speeds. Start decodes three horse
 * numbers from a three-digit setting and draws random segment times for ten horses. It then finds
 * the three fastest totals, moves those times off the chosen horses, and trades final totals so
 * that each chosen horse ends just under one of the fastest. Each Update turns the time for the
 * segment a horse has entered into a speed for both the horse and its position marker, and it caps
 * the camera speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class SpeedManager : MonoBehaviour
{

    private PathFollowing horse1, horse2, horse3, horse4, horse5, horse6, horse7, horse8, horse9, horse10;
    private CameraFollower cameraFollowerScript;
    public float timer1;
    public GameObject horseJ1, horseJ2, horseJ3, horseJ4, horseJ5, horseJ6, 
        horseJ7, horseJ8, horseJ9, horseJ10, cameraFollow;

    /// <summary>
    /// Lower bound of each segment's random time. speedman reads only the first five, because
    /// column 5 holds the total.
    /// </summary>
    private float[] duru_min = new float[] { 13, 8, 14, 7, 12, 10 };
    public float[] dist = new float[] { 1249, 769, 1326, 721, 1276 };
    /// <summary>
    /// Seconds each horse should take per segment, indexed by horse and then segment. Column 5 is
    /// the sum of columns 0 to 4.
    /// </summary>
    public float[,] arr = new float[10, 6];
    public float[,] arrCpy = new float[10, 6];
    private PathFollowing[] horselist = new PathFollowing[10];
    /// <summary>
    /// Next segment index whose speed has not been applied yet. It stops at 5, so the fixed-length
    /// last segment never sets a speed.
    /// </summary>
    private int[] flag = new int[10];
    public int[] setno = new int[3];

    private PathFollowingPosition horse2Position, horse3Position, horse4Position, horse5Position,
        horse6Position, horse7Position, horse8Position, horse9Position, horse10Position;
    private PathFollowingPosition[] horsePositionPF = new PathFollowingPosition[10];

    public GameObject[] horsePosition;
    public GameObject horseJ2Position, horseJ3Position, horseJ4Position, horseJ5Position,
        horseJ6Position, horseJ7Position, horseJ8Position, horseJ9Position, horseJ10Position;

    private float j = 5;
    private float firstPosSpeed = 118, secondPosSpeed = 113, thirdPosSpeed = 108, minSpeed = 105, maxSpeed = 110, maxSpeedFinal = 115;

    private float arrTemp;
    /// <summary>
    /// maxIndex holds the indexes of the three lowest totals, fastest first. maxIndexCpy keeps them
    /// as found, before shuffle changes maxIndex.
    /// </summary>
    private int[] maxIndex = new int[3];
    private int[] maxIndexCpy = new int[3];
    private float temp, total;
    private float temp1;
    
    public float h1IstStretchSpeed, h1IstTurnSpeed, h1SecStretchSpeed, h1SecTurnSpeed, h1LastStretchSpeed;

    public float h2IstStretchSpeed, h2IstTurnSpeed, h2SecStretchSpeed, h2SecTurnSpeed, h2LastStretchSpeed;
    public float h3IstStretchSpeed, h3IstTurnSpeed, h3SecStretchSpeed, h3SecTurnSpeed, h3LastStretchSpeed;
    public float h4IstStretchSpeed, h4IstTurnSpeed, h4SecStretchSpeed, h4SecTurnSpeed, h4LastStretchSpeed;
    public float h5IstStretchSpeed, h5IstTurnSpeed, h5SecStretchSpeed, h5SecTurnSpeed, h5LastStretchSpeed;
    public float h6IstStretchSpeed, h6IstTurnSpeed, h6SecStretchSpeed, h6SecTurnSpeed, h6LastStretchSpeed;
    public float h7IstStretchSpeed, h7IstTurnSpeed, h7SecStretchSpeed, h7SecTurnSpeed, h7LastStretchSpeed;
    public float h8IstStretchSpeed, h8IstTurnSpeed, h8SecStretchSpeed, h8SecTurnSpeed, h8LastStretchSpeed;
    public float h9IstStretchSpeed, h9IstTurnSpeed, h9SecStretchSpeed, h9SecTurnSpeed, h9LastStretchSpeed;
    public float h10IstStretchSpeed, h10IstTurnSpeed, h10SecStretchSpeed, h10SecTurnSpeed, h10LastStretchSpeed;
    private float h1CurrentSpeed, h1LastSpeed, h2CurrentSpeed, h2LastSpeed, h3CurrentSpeed, h3LastSpeed, h4CurrentSpeed, h4LastSpeed,
        h5CurrentSpeed, h5LastSpeed, h6CurrentSpeed, h6LastSpeed, h7CurrentSpeed, h7LastSpeed, h8CurrentSpeed, h8LastSpeed,
        h9CurrentSpeed, h9LastSpeed, h10CurrentSpeed, h10LastSpeed, time;

    public bool h1SpeedCheck, h2SpeedCheck, h3SpeedCheck, h4SpeedCheck, h5SpeedCheck, h6SpeedCheck, h7SpeedCheck,
        h8SpeedCheck, h9SpeedCheck, h10SpeedCheck;

    public bool h1FinalSpeedCheck, h2FinalSpeedCheck, h3FinalSpeedCheck, h4FinalSpeedCheck, h5FinalSpeedCheck,
        h6FinalSpeedCheck, h7FinalSpeedCheck, h8FinalSpeedCheck, h9FinalSpeedCheck, h10FinalSpeedCheck;

    public ResultManager RMObj;
    private int flag1, flag2, flag3, flag4, flag5, flag6, flag7, flag8, flag9, flag10;
    private int temp2;
    private float max1, max2, max3, min1, min2, min3;

    public string[] args;
    private int foo;
    public GameObject objPosUI;

    private int valSeed = 1459326600;

    int counWin;


    bool boolStartGUI;
    void Awake()
    {
        objPosUI.SetActive(false);
        StartCoroutine(EnablePosUI());

        // Reference time for the 3.3 s and 3 s start delays in the path followers.
        DerbyMainScript.mainScript.lastTime = Time.time;

        // A fixed seed makes speedman draw the same segment times on every run.
        Random.seed = 1;
    }

    IEnumerator EnablePosUI()
    {
        yield return new WaitForSeconds(3.5f);
        objPosUI.SetActive(true);
    }

    void Start()
    {
        /**
         * Call methods in this order only
         * */

        separate(Globals.valDerbyAnimtationRun);
        // setno must be filled before shuffle and win read it. shuffle must come before swapping,
        // which pairs the changed maxIndex with the original maxIndexCpy. f_arrCopy must come
        // after swapping and before win, because win reads pre-trade totals from arrCpy while it
        // edits arr.
        speedman();

        minvalue();

        shuffle();
        swapping();
        f_arrCopy();
        win();
        
        // Must run before the first Update, because hSpeedUpdate and CameraSpeedUpdate read
        // horselist.
        f_getComponent();
        
        RMObj.Top3Positions1(setno[0], setno[1], setno[2]);

        // The three decoded digits must be distinct; otherwise the UI scene is loaded instead of
        // running the race.
        if (setno[0] != setno[1] && setno[1] != setno[2] && setno[0] != setno[2])
        {
            boolStartGUI = true;
        }
        else
            SceneManager.LoadSceneAsync("UI");

    }

    private void Update()
    {
        timer1 = Time.deltaTime;
        hSpeedUpdate();
        CameraSpeedUpdate();
    }


    private void f_getComponent()
    {//function named getComponent

        horselist[0] = horse1 = horseJ1.GetComponent<PathFollowing>();
        horselist[1] = horse2 = horseJ2.GetComponent<PathFollowing>();
        horselist[2] = horse3 = horseJ3.GetComponent<PathFollowing>();
        horselist[3] = horse4 = horseJ4.GetComponent<PathFollowing>();
        horselist[4] = horse5 = horseJ5.GetComponent<PathFollowing>();
        horselist[5] = horse6 = horseJ6.GetComponent<PathFollowing>();
        horselist[6] = horse7 = horseJ7.GetComponent<PathFollowing>();
        horselist[7] = horse8 = horseJ8.GetComponent<PathFollowing>();
        horselist[8] = horse9 = horseJ9.GetComponent<PathFollowing>();
        horselist[9] = horse10 = horseJ10.GetComponent<PathFollowing>();

        // horsePosition needs ten entries, because hSpeedUpdate indexes horsePositionPF from 0 to
        // 9.
        for (int i = 0; i < horsePosition.Length; i++)
        {
            horsePositionPF[i] = horsePosition[i].GetComponent<PathFollowingPosition>();
        }

        horse2Position = horseJ2Position.GetComponent<PathFollowingPosition>();
        horse3Position = horseJ3Position.GetComponent<PathFollowingPosition>();
        horse4Position = horseJ4Position.GetComponent<PathFollowingPosition>();
        horse5Position = horseJ5Position.GetComponent<PathFollowingPosition>();
        horse6Position = horseJ6Position.GetComponent<PathFollowingPosition>();
        horse7Position = horseJ7Position.GetComponent<PathFollowingPosition>();
        horse8Position = horseJ8Position.GetComponent<PathFollowingPosition>();
        horse9Position = horseJ9Position.GetComponent<PathFollowingPosition>();
        horse10Position = horseJ10Position.GetComponent<PathFollowingPosition>();

        cameraFollowerScript = cameraFollow.GetComponent<CameraFollower>();
        // The starting camera speed comes from the horses' preset speeds, because hSpeedUpdate has
        // not run yet.
        cameraFollowerScript.speed = Mathf.Max(horse1.speed, horse2.speed, horse3.speed, horse4.speed, horse5.speed, horse6.speed,
            horse7.speed, horse8.speed, horse9.speed, horse10.speed);
    }

    private void CameraSpeedUpdate()
    {
        float CamSpeedMax = Mathf.Max(horse1.speed, horse2.speed, horse3.speed, horse4.speed, horse5.speed, horse6.speed,
            horse7.speed, horse8.speed, horse9.speed, horse10.speed);
        // Above 113 the camera drops to 110. For example, 118 gives 110, while 112 stays at 112.
        if (CamSpeedMax > 113)
        {
            cameraFollowerScript.speed = 110;
        }
        else
        {
            cameraFollowerScript.speed = CamSpeedMax;
        }
    }

    private float getTrackDistance(int i, int j){//function named getTrackDistance
        return horselist[i].trackDistance[j];
    }
    
    /// <summary>
    /// Cumulative length from segment 0 through segment j, which is where segment j ends. For j =
    /// -1 the loop does not run and it returns 0.
    /// </summary>
    private float part(int i, int j){//function named part
        float temp = 0;
        for(int k=0;k<=j;k++){
            temp = temp + horselist[i].trackDistance[k];
        }
        return temp;
    }
    
    private void hSpeedUpdate(){
        for (int i = 0; i < 10; i++) {
            // flag 0 applies segment 0 at once, and the short-circuit keeps part from being called
            // with -1. For flag k from 1 to 4, the speed for segment k is applied once
            // distanceCovered lies strictly between the end of segment k-1 and the end of segment
            // k.
            if (flag[i] == 0 || (flag[i] < 5 && horselist[i].distanceCovered > part(i, flag[i] - 1) &&
                horselist[i].distanceCovered < part(i, flag[i])))
            {
                // Length divided by time makes the segment take arr seconds. For example, 800
                // units in 8 s gives 100 units per second.
                horselist[i].speed = getTrackDistance(i, flag[i]) / arr[i, flag[i]];
                // The marker uses horse 0's segment lengths with this horse's time.
                horsePositionPF[i].speed = getTrackDistance(0, flag[i]) / arr[i, flag[i]];
                flag[i]++;

            }
        }
    }

    private void speedman()
    {
        for (int i = 0; i < 10; i++)
        {
            total = 0;
            for (int j = 0; j < 6; j++)
            {
                if (j != 5)
                {
                    // Each segment is drawn within half a second of its minimum, so totals fall
                    // between 54 and 56.5.
                    arrTemp = Random.Range(duru_min[j], duru_min[j] + 0.5f);
                    arr[i, j] = arrTemp;
                    total = total + arrTemp;
                }
                else
                    arr[i, j] = total;
            }
        }

    }

    void separate(int input) // separate while displaying the UI in the animation scene display
    {
        // Takes the hundreds, tens and ones digits. For example, 472 gives 4, 7 and 2. Higher
        // digits are dropped, so 1472 gives the same result.
        int a = (input / 100);
        int b = (a % 10);
        setno[0] = b; //first position(top 3)

        int c = (input / 10);
        int d = (c % 10);
        setno[1] = d; //second position(top 3)

        int e = (input % 10);
        setno[2] = e; //third position(top 3)

    }

    void minvalue() //function for min value
    {
        // 100 is above any possible total of 56.5, so the first horse always enters the list.
        min1 = 100;
        min2 = 100;
        min3 = 100;
        for (int i = 0; i < 10; i++)
        {
            // A new minimum pushes the earlier entries down. Because the comparisons are strict, a
            // total equal to a stored one is not inserted.
            if (arr[i, 5] < min1)
            {
                min3 = min2;
                min2 = min1;
                min1 = arr[i, 5];

                maxIndex[2] = maxIndex[1];
                maxIndex[1] = maxIndex[0];
                maxIndex[0] = i;
            }
            else if (arr[i, 5] > min1 && arr[i, 5] < min2)
            {
                min3 = min2;
                min2 = arr[i, 5];
                maxIndex[2] = maxIndex[1];
                maxIndex[1] = i;
            }
            else if (arr[i, 5] > min1 && arr[i, 5] > min2 && arr[i, 5] < min3)
            {
                min3 = arr[i, 5];
                maxIndex[2] = i;
            }
            System.Array.Copy(maxIndex, maxIndexCpy, maxIndex.Length);
        }
    }

    void maxvalue()
    {
        max1 = 0;
        max2 = 0;
        max3 = 0;
        for (int i = 0; i < 10; i++)
        {
            if (arr[i, 5] > max1)
            {
                max3 = max2;
                max2 = max1;
                max1 = arr[i, 5];
                maxIndex[2] = maxIndex[1];
                maxIndex[1] = maxIndex[0];
                maxIndex[0] = i;
            }
            else if (arr[i, 5] < max1 && arr[i, 5] > max2)
            {
                max3 = max2;
                max2 = arr[i, 5];
                maxIndex[2] = maxIndex[1];
                maxIndex[1] = i;
            }
            else if (arr[i, 5] < max1 && arr[i, 5] < max2 && arr[i, 5] > max3)
            {
                max3 = arr[i, 5];
                maxIndex[2] = i;
            }
            System.Array.Copy(maxIndex, maxIndexCpy, maxIndex.Length);
        }

    }

    void shuffle()
    {
        for (int i = 0; i < 3; i++)
        {
            if (maxIndex[i] == setno[0] || maxIndex[i] == setno[1] || maxIndex[i] == setno[2])
            {
                // foo starts at setno[i], which is always in setno, so the loop draws at least
                // once.
                foo = setno[i];
                while (foo == setno[0] || foo == setno[1] || foo == setno[2] || foo == maxIndex[0] || foo == maxIndex[1] || foo == maxIndex[2]){
                    // The integer Random.Range excludes its maximum, so only indexes 0 to 8 can be
                    // picked.
                    foo = Random.Range(0, 9);
                }
                maxIndex[i] = foo;
            }

        }

    }

    void swapping()
    {
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 6; i++)
            {
                // This swaps whole rows. Where shuffle left maxIndex[j] unchanged, it equals
                // maxIndexCpy[j] and the swap does nothing.
                temp = arr[maxIndex[j], i];
                arr[maxIndex[j], i] = arr[maxIndexCpy[j], i];
                arr[maxIndexCpy[j], i] = temp;
            }
        }
    }

    void win()
    {
        // Offsets of -0.09, -0.07 and -0.04 for places one to three leave each chosen horse
        // slightly under the total it takes over.
        j = -0.09f;
        for (int i = 0; i < 3; i++){
            
            // For example, a fast total of 54.2 against a chosen total of 55.8 gives -1.6. The
            // fast horse then ends at 55.8 and the chosen horse at 55.8 - 1.6 - 0.09 = 54.11.
            temp1 = arrCpy[maxIndex[i], 5] - arrCpy[setno[i], 5];
            // Only the last timed segment and the total change. Segment 4 starts at 12 or more and
            // shifts by at most about 2.6, so it stays positive.
            arr[maxIndex[i], 4] = arr[maxIndex[i], 4] - temp1;
            arr[maxIndex[i], 5] = arr[maxIndex[i], 5] - temp1;
            arr[setno[i], 4] = arr[setno[i], 4] + temp1 + j;
            arr[setno[i], 5] = arr[setno[i], 5] + temp1 + j;
            // counWin counts the passes, so the offset grows by 0.02 after the first pass and by
            // 0.03 after the second.
            if (counWin == 0)
                j = j + 0.02f;
            else if (counWin == 1)
                j = j + 0.03f;
            counWin++;
        }
    }

    void f_arrCopy(){
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                arrCpy[i, j] = arr[i, j];
            }
        }

    }

}
