/*
 * Ends a spin when the ball reaches the drawn number's pocket and walks the table back to betting.
 * OnTriggerEnter on each pocket checks the drawn value, pins the temporary ball there and starts
 * BacktoBetsDelay. That coroutine publishes the result, places the trophy, marks winning bet
 * buttons and starts Move. Move slides lose objects and then win objects to their targets before
 * starting stopMove. stopMove waits for the result list to close, then ReloadBalance resets the
 * per-spin state in Globals so the next animation can start.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
#pragma warning disable
public class StopBall : MonoBehaviour
{
    public Transform m_ballTransform;
    public int valBallStop;
    public GameObject objAnimatedBall;
    public GameObject objBall;
    GameObject objTopMiddleCamera;
    public GameObject objCanvasMain;
    public static bool boolHideToolTip;
    public GameObject M_canvasTrophy;
    public GameObject objTrophy;
    /// <summary>
    /// Shared and cleared in Start; BacktoBetsDelay creates the trophy once and reuses it for later
    /// results.
    /// </summary>
    public static GameObject tempObjTrophy;

    private bool m_deActive;
    private float m_wheelAnimLength;
    private Animation anim;
    private int m_lastState;
    private bool m_move = false;
    public bool m_youWin;
    /// <summary>
    /// Static handle to the latest instance, assigned in Start.
    /// </summary>
    public static StopBall m_stopBall;
    // Use this for initialization
    void Start()
    {
        StopBall.m_stopBall = this;
        StopBall.tempObjTrophy = null;
        if (Globals.isMobile)
        {
            this.M_canvasTrophy.SetActive(false);
        }
        objAnimatedBall = GameObject.Find("ball_animation");
        objTopMiddleCamera = GameObject.Find("TopMiddleCamera");
    }

    void OnTriggerEnter(Collider other)
    {
    
        if (RouletteMainScript.drtype.Contains("F"))
        {
            valBallStop = Globals.valStopRTimer;
        }
        else if (RouletteMainScript.drtype.Contains("T"))
        {
            valBallStop = Globals.valStopRTable;
        }
        else if (RouletteMainScript.drtype.Contains("O"))
        {
            valBallStop = Globals.valStopRSpin;
        }
        if (this.gameObject.transform.GetChild(0).name == "Number" + valBallStop)
        {
            // The temporary ball moves onto this pocket and is parented to the pocket's parent, so
            // it follows that parent's later movement.
            CameraScript.cameraScriptObj.objTempBall.transform.position = this.transform.position;
            CameraScript.cameraScriptObj.objTempBall.transform.SetParent(this.transform.parent);
            if (Globals.isMobile)
            {
                CameraScript.cameraScriptObj.objTempBall.GetComponent<MeshRenderer>().enabled = true;
            }
            boolAnimOver = true;
            // Stops the ball Animator on the colliding object's parents and hides the colliding
            // object itself.
            other.GetComponentInParent<Animator>().SetBool("AnimateBall", false);
            other.gameObject.SetActive(false);
            Text m_text = RouletteMainScript.m_roulMainScript.winamouttext;
            m_text.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
            // The rest of the round runs as coroutines on this component, and Unity stops them if
            // this object is deactivated.
            StartCoroutine(this.BacktoBetsDelay());
            if (Globals.isMobile == false)
            {
                RouletteZoomScript.m_rouletteZoomScript.ZoomOutAnimationNEW();
            }
        }

    }

    /// <summary>
    /// Stops the inner wheel, then polls every 0.05 s (scaled by WaitMultipler) while
    /// TopRightCamera.boolShowList stays true, and waits 0.5 s more before resetting the round.
    /// </summary>
    IEnumerator stopMove()
    {


        BallAnimScript.thisObj.InnerWheelAnimator.SetBool("InnerWhellBool", false);

        if (Globals.isMobile == false)
        {
            RouletteZoomScript.m_rouletteZoomScript.EnableUi();
        }



        while (TopRightCamera.boolShowList)
        {
            yield return new WaitForSeconds(0.05f*Globals.WaitMultipler);
        }

        yield return new WaitForSeconds(0.5f * Globals.WaitMultipler);

        // ReloadBalance runs before interaction is re-enabled and the main script is reset.
        this.ReloadBalance();
        Globals.boolInteractable = true;
        RouletteMainScript.m_roulMainScript.txttranid.text = string.Empty;
        RouletteMainScript.m_roulMainScript.Reset();
        if (!Globals.isMobile)
        {
            TopLeftCamera.topLeftCameraObject.objResult.SetActive(false);
        }
        Globals.GetLastDraw();
    }



    /// <summary>
    /// Locks interaction, then goes straight to stopMove when there is nothing to animate or ecount
    /// is nonzero; otherwise it moves lose objects towards m_upObj and, once they have all arrived,
    /// win objects towards m_downObj.
    /// </summary>
    IEnumerator Move()
    {
        Globals.boolInteractable = false;
        if ((Globals.m_looseObj.Count == 0 && Globals.m_winObj.Count == 0) || Globals.ecount != 0)
        {
            if (Globals.isMobile)
            {
                TopLeftCamera.topLeftCameraObject.objResult.SetActive(false);
            }
            StartCoroutine("stopMove");
        }
        else
        {
            if (Globals.isMobile)
            {
                TopLeftCamera.topLeftCameraObject.objResult.SetActive(false);


            }

            if (Globals.m_winObj.Count > 0)
            {
                TopLeftCamera.boolPlayWinSound = true;
            }



            // Each pass waits 0.01 s scaled by WaitMultipler; the targets are read again on every
            // pass and take the canvas Z.
            while (Globals.m_looseObj.Count != 0 || Globals.m_winObj.Count != 0)
            {

                yield return new WaitForSeconds(0.01f*Globals.WaitMultipler);
                float FracLastJourney = 0, FracFirstJourney = 0, enddistance = 0, Firstdistance = 0;
                int i = 0, j = 0;
                float canFistYVal = RouletteMainScript.m_roulMainScript.m_upObj.transform.position.y;
                float canEndYVal = RouletteMainScript.m_roulMainScript.m_downObj.transform.position.y;
                float canFirstXval = RouletteMainScript.m_roulMainScript.m_upObj.transform.position.x;
                float canEndXVAl = RouletteMainScript.m_roulMainScript.m_downObj.transform.position.x;

                float valZ = RouletteMainScript.m_roulMainScript.m_canvas.transform.position.z;
                Vector3 canEnd = new Vector3(canEndXVAl, canEndYVal, valZ);
                Vector3 canFirst = new Vector3(canFirstXval, canFistYVal, valZ);
                int loos_last = 0, win_last = 0;
                int m_s1 = 0;
                int m_s2 = 0;
                // Step speeds per second depend on the platform: 1200 and 2400 on desktop, 10 and
                // 20 on mobile.
                if (!Globals.isMobile)
                {
                    m_s1 = 1200;
                    m_s2 = 2400;
                }
                else
                {
                    m_s1 = 10;
                    m_s2 = 20;
                }

                if (Globals.m_looseObj.Count > 0)
                {
                    loos_last = 0;
                    for (j = 0; j < Globals.m_looseObj.Count; j++)
                    {
                        if (Globals.m_looseObj[j].LooseObj != null)
                        {
                            Firstdistance = Vector3.Distance(Globals.m_looseObj[j].LooseObj.transform.position, canFirst);
                            // Dividing the step by the distance makes Lerp move a fixed amount per
                            // pass: at 1200 and a deltaTime of 0.02, an object 100 units away gets
                            // t = 0.24 and moves 24 units. Lerp clamps t to 1, so a nearer object
                            // lands on the target, and a distance of 0 gives infinity, which also
                            // clamps.
                            FracFirstJourney = m_s1 * Time.deltaTime/Firstdistance;
                            Globals.m_looseObj[j].LooseObj.transform.position = Vector3.Lerp(Globals.m_looseObj[j].LooseObj.transform.position, canFirst, FracFirstJourney);


                            // A lose object counts as arrived once it is within 1 unit below the
                            // target height, and null entries always count.
                            if (Globals.m_looseObj[j].LooseObj.transform.position.y > canFistYVal - 1f)
                            {
                                loos_last++;
                            }
                        }
                        else
                        {
                            loos_last++;
                        }
                        // The count can reach the list size only at the last entry; the list is
                        // then cleared, and the next pass moves win objects or stopMove takes
                        // over.
                        if (loos_last == Globals.m_looseObj.Count)
                        {
                            Globals.m_looseObj.Clear();
                            if (Globals.m_winObj.Count == 0)
                            {
                                StartCoroutine("stopMove");
                            }
                            break;
                        }
                    }
                }
                else if (Globals.m_winObj.Count > 0)
                {
                    // Win objects move only after the lose list is empty, because this is the else
                    // branch.
                    for (i = 0; i < Globals.m_winObj.Count; i++)
                    {
                        if (Globals.m_winObj[i].WinObj != null)
                        {
                            enddistance = Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position, canEnd);
                            FracLastJourney = m_s2 * Time.deltaTime / enddistance;
                            Globals.m_winObj[i].WinObj.transform.position = Vector3.Lerp(Globals.m_winObj[i].WinObj.transform.position, canEnd, FracLastJourney);
                            // Desktop counts a win object as arrived within 2 units, while mobile
                            // needs the exact position, which it reaches once Lerp's t clamps to
                            // 1.
                            if (Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position, canEnd) <= 2f && !Globals.isMobile)
                            {
                                win_last++;
                            }
                            else if (Globals.m_winObj[i].WinObj.transform.position == canEnd)
                            {
                                win_last++;
                            }
                        }
                        else
                        {
                            win_last++;
                        }
                        if (win_last == Globals.m_winObj.Count)
                        {
                            StartCoroutine("stopMove");

                            // Clearing the list ends the outer while loop after this pass.
                            Globals.m_winObj.Clear();
                            break;
                        }
                    }
                }
            }
        }

      
        // Also reached right after stopMove starts in the first branch; the tier button is
        // re-enabled unless the auto-spin window is open and spin is not 1.
        if (!AutoSpinControler.thisObj.window.activeSelf  || AutoSpinControler.thisObj.spin == 1)

        {

            RouletteMainScript.m_roulMainScript.m_TierImage.transform.GetComponent<Button>().enabled = true;
            RouletteMainScript.m_roulMainScript.m_TierImage.transform.GetComponent<Image>().raycastTarget = true;

        }
    }
    public static bool boolAnimOver = false;
    /// <summary>
    /// Waits 4 s on desktop or 3 s on mobile (scaled), records the drawn value, shows the trophy
    /// and result, marks the winning rows of the last bet, waits again and starts Move.
    /// </summary>
    public IEnumerator BacktoBetsDelay()
    {
        Debug.Log("HIT TRIGGER FOR TROPHY");

        string drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        if (!Globals.isMobile)
        {
            yield return new WaitForSeconds(4 * Globals.WaitMultipler);
        }
        if (Globals.isMobile)
        {
            yield return new WaitForSeconds(3 * Globals.WaitMultipler);
            CameraScript.cameraScriptObj.objTempBall.GetComponent<MeshRenderer>().enabled = false;
        }

        if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
            foreach (GameObject o in RouletteMainScript.m_roulMainScript.m_imageMasks)
            {
                o.SetActive(false);
            }

        // The drawn value is copied to FinalResult and its global is set to -1, so later pockets
        // and start triggers this round compare against "Number-1".
        if (RouletteMainScript.drtype.Contains("F"))
        {
            TopLeftCamera.FinalResult = Globals.valStopRTimer;
            Globals.valStopRTimer = -1;
        }
        else if (RouletteMainScript.drtype.Contains("T"))
        {
            TopLeftCamera.FinalResult = Globals.valStopRTable;
            Globals.valStopRTable = -1;
        }
        else if (RouletteMainScript.drtype.Contains("O"))
        {
            TopLeftCamera.FinalResult = Globals.valStopRSpin;
            Globals.valStopRSpin = -1;
        }
        if (Globals.isMobile)
        {
            this.M_canvasTrophy.SetActive(true);
        }
        // Created once and then only re-parented; with worldPositionStays false it keeps its local
        // offset under the new parent, so a result of 17 places it under the object named
        // Trophy17.
        if (tempObjTrophy == null)
        {
            StopBall.tempObjTrophy = (GameObject)Instantiate(objTrophy);
        }
        StopBall.tempObjTrophy.transform.SetParent(GameObject.Find("Trophy" + TopLeftCamera.FinalResult).transform, false);
        StopBall.tempObjTrophy.SetActive(true);

        MonoBehaviour.print("Animation Over = " + DateTime.Now + " " + DateTime.Now.Millisecond);

        TopLeftCamera.PlaySound = true;
        TopLeftCamera.boolShowResulTopLeft = true;
        if (!Globals.isMobile)
        {
            // Camera animation value 2 is used for the result view and is set back to 0 after the
            // final wait.
            int valAnimationNumber = 2;
            objTopMiddleCamera.GetComponent<Animator>().SetInteger("CameraAnimationValue", valAnimationNumber);
        }

        RouletteMainScript.m_roulMainScript.m_Drtime.text = String.Empty;
        RouletteMainScript.m_roulMainScript.m_Drdate.text = String.Empty;
        RouletteMainScript.m_roulMainScript.m_DrOltid.text = String.Empty;

        if (!Globals.isMobile)
        {
            yield return new WaitForSeconds(1 * Globals.WaitMultipler);
        }
        else
        {
            yield return new WaitForSeconds(1 * Globals.WaitMultipler);
        }
            // Wins are marked only for a timer bet with ecount 0; each of the objLastBet.total
            // rows of nballs holds one bet's numbers, and -1 entries are skipped.
            if (Globals.timerBetPlaced == true && Globals.ecount == 0)
            {
                if (Globals.objLastBet.nballs != null)
                {
                    int valK = 0;
                    bool valFound = false;
                    for (valK = 0; valK < Globals.objLastBet.total; valK++)
                    {
                        string valStr = String.Empty;
                        valFound = false;
                        for (int j = 0; j < Globals.objLastBet.nballs.GetLength(1); j++)
                        {
                            if (Globals.objLastBet.nballs[valK, j] != -1)
                            {

                                valStr += Globals.objLastBet.nballs[valK, j].ToString();
                                if (TopLeftCamera.FinalResult == Globals.objLastBet.nballs[valK, j])
                                {
                                    valFound = true;
                                }
                            }

                            // A dash is added only when the next entry is not -1, so the row {5,
                            // 8, -1, -1} gives "5-8", the child name searched for below.
                            if (j < Globals.objLastBet.nballs.GetLength(1) - 1)
                            {

                                if (Globals.objLastBet.nballs[valK, j + 1] != -1)
                                {
                                    valStr += "-";
                                }
                            }
                        }
                        if (valFound)
                        {
                            ButtonMouseEvent CurrentObject;
                            try
                            {
                                // Transform.Find returns null when no child has this name, so
                                // GetComponent then throws and the catch retries the search under
                                // m_betsTierschild.
                                CurrentObject = RouletteMainScript.m_roulMainScript.BetButtons.transform.Find(valStr).GetComponent<ButtonMouseEvent>();
                            }
                            catch
                            {
                                CurrentObject = RouletteMainScript.m_roulMainScript.m_betsTierschild.transform.Find(valStr).GetComponent<ButtonMouseEvent>();
                            }
                            // The row's stake from nbet is given to the button before WinInsatnce
                            // runs.
                            CurrentObject.CurrentBet = Globals.objLastBet.nbet[valK];

                            CurrentObject.WinInsatnce();
                        }


                        if (!Globals.isMobile)
                        {
                            RouletteMainScript.m_roulMainScript.WinCoinInstancesContainer.transform.SetParent(RouletteMainScript.m_roulMainScript.m_swapObject.transform.parent);
                        }
                    }

                    if (!Globals.isMobile)
                    {
                        RouletteMainScript.m_roulMainScript.CopyTransform(RouletteMainScript.m_roulMainScript.WinCoinInstancesContainer.transform, RouletteMainScript.m_roulMainScript.m_swapObject.transform);



                    }

                }
            }


            if (!Globals.isMobile)
            {
                yield return new WaitForSeconds(4 * Globals.WaitMultipler);
            }
            else
            {
                yield return new WaitForSeconds(1 * Globals.WaitMultipler);
            }

        // Move starts only after the result and payout waits, so objects begin moving once the
        // winning buttons are marked.
        StartCoroutine("Move");


        if (!Globals.isMobile)
        {
            m_lastState = 0;
            objTopMiddleCamera.GetComponent<Animator>().SetInteger("CameraAnimationValue", m_lastState);
        }
        else
        {

            // Mobile switches back from the wheel view: table cameras on, wheel cameras off, the
            // two wheel meshes hidden and every other listed object deactivated.
            objCanvasMain.SetActive(true);
            foreach (GameObject essap in TopLeftCamera.topLeftCameraObject.m_canvasTableObjects)
            {
                essap.GetComponent<Camera>().enabled = true;

            }
            foreach (GameObject essap in TopLeftCamera.topLeftCameraObject.m_rouletteScreenObects)
            {
                // Unity's object-to-bool conversion is true only when a Camera component exists.
                if ((bool)essap.GetComponent<Camera>())
                {
                    essap.GetComponent<Camera>().enabled = false;
                }
                else if (essap.gameObject.name == "inner_wheel2")
                {
                    essap.transform.Find("polySurface8766").GetComponent<MeshRenderer>().enabled = false;
                }
                else if (essap.gameObject.name == "outer_wheel2")
                {
                    essap.transform.Find("polySurface8840").GetComponent<MeshRenderer>().enabled = false;

                }
                else
                {
                    essap.gameObject.SetActive(false);
                }

            }

        }
    }

    /// <summary>
    /// Resets the per-spin state. Setting AnimationStartCounter to 0 lets the next start call or
    /// trigger animate again, the temporary ball returns to fixPos and boolAnimOver clears. Regular
    /// users then refresh sales, and every RouletteBets entry is zeroed.
    /// </summary>
    public void ReloadBalance()
    {
        Globals.RestartBroadcastReseiver();
        Globals.AnimationStartCounter = 0;
        Globals.boolAnimRunnig = false;
        CameraScript.cameraScriptObj.objTempBall.transform.position = CameraScript.cameraScriptObj.fixPos.position;
        boolAnimOver = false;

        if (!Globals.isMobile)
        {
            objCanvasMain.SetActive(true);
        }

      
            if (Globals.UserType == 0)
            {
                KRDB.objKrdb.Get_Sale();
            }


            for (int i = 0; i < RouletteManager.RouletteBets.Length; i++)
            {
                RouletteManager.RouletteBets[i] = 0;
            }


            Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver();
    }
}
