/*
 * Slides three bet panels (single, double, triple) between paired points, with a start and end
 * point for each panel. Each frame it turns time since startTime into a fraction of the journey
 * and, depending on which toggle is on, lerps each panel toward its start or end point, stopping
 * once it is within 2 units. ButtonClick restarts the clock only while every panel rests at an
 * endpoint, and it also raises gameFlag, which enables the double, triple and none branches. Other
 * scripts reach the instance through the static leftPanelScript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LeftPanelScript : MonoBehaviour {
    public Transform singleTransfom;
    public Transform doubleTransfom;
    public Transform trippleTransfom;
    public Toggle singleToggle;
    public Toggle doubleToggle;
    public Toggle trippleToggle;
    public Text singleText;
    public Text doubleText;
    public Text trippleText;


    /// <summary>
    /// Three pairs: indices 0/1 belong to single, 2/3 to double, 4/5 to triple; Start parks each
    /// panel on the even point of its pair.
    /// </summary>
    public Transform[] interpolationPoints = new Transform[6];


    public static bool gameFlag;

    public static LeftPanelScript leftPanelScript;

    /// <summary>
    /// World units per second. If the 0 to 1 distance is 300, then after 0.1 s the distance covered
    /// is 150 and the fraction is 0.5; after 0.2 s it reaches 1, and Vector3.Lerp clamps anything
    /// higher to 1.
    /// </summary>
    static float speed = 1500.0f;
    static float startTime;
    /// <summary>
    /// Only the single pair's length is measured, so all three panels share one fraction and arrive
    /// together even if their own pairs are longer or shorter.
    /// </summary>
    static float singlejourneyLength;

    // Use this for initialization
    void Start()
    {
        singleTransfom.position = interpolationPoints[0].position;
        doubleTransfom.position = interpolationPoints[2].position;
        trippleTransfom.position = interpolationPoints[4].position;
        startTime = Time.time;
        singlejourneyLength = Vector3.Distance(interpolationPoints[0].position, interpolationPoints[1].position);
        leftPanelScript = this;
    }

    // Update is called once per frame
    void Update()
    {
        // The return value is ignored here; the call makes the toggles non-interactable while any
        // panel is between its points.
        GetPositions();
        float distaceCovered = (Time.time - startTime) * speed;
        float fracJourney = distaceCovered / singlejourneyLength;
        if (singleToggle.isOn)
        {
            // The 2-unit check stops writing a panel once it is close to its target, so a finished
            // panel is no longer moved each frame.
            if (Vector3.Distance(singleTransfom.position,interpolationPoints[1].position)  > 2.0f)
            {
                singleTransfom.position = Vector3.Lerp(interpolationPoints[0].position, interpolationPoints[1].position, fracJourney);
                
            }
            if (Vector3.Distance(doubleTransfom.position,interpolationPoints[3].position)  > 2.0f)
            {
                doubleTransfom.position = Vector3.Lerp(interpolationPoints[2].position, interpolationPoints[3].position, fracJourney);
            }
            if (Vector3.Distance(trippleTransfom.position,interpolationPoints[5].position)  > 2.0f)
            {
                trippleTransfom.position = Vector3.Lerp(interpolationPoints[4].position, interpolationPoints[5].position, fracJourney);
            }
        }
        else if (gameFlag)
        {

            // Double on: single returns to 0 and double moves to 3; triple is moved toward 5 only
            // inside double's block, so only while double is still travelling.
            if (doubleToggle.isOn)
            {
                if (Vector3.Distance(singleTransfom.position,interpolationPoints[0].position)  > 2.0f)
                {
                    singleTransfom.position = Vector3.Lerp(interpolationPoints[1].position, interpolationPoints[0].position, fracJourney);
                    
                }
                if (Vector3.Distance(doubleTransfom.position,interpolationPoints[3].position)  > 2.0f)
                {
                    doubleTransfom.position = Vector3.Lerp(interpolationPoints[2].position, interpolationPoints[3].position, fracJourney);
                    if (Vector3.Distance(trippleTransfom.position,interpolationPoints[5].position)  > 2.0f)
                    {
                        trippleTransfom.position = Vector3.Lerp(interpolationPoints[4].position, interpolationPoints[5].position , fracJourney);
                    }

                }
            }
            else if (trippleToggle.isOn)
            {
                if (Vector3.Distance(singleTransfom.position,interpolationPoints[0].position)  > 2.0f)
                {
                    singleTransfom.position = Vector3.Lerp(interpolationPoints[1].position, interpolationPoints[0].position, fracJourney);
                }
                if (Vector3.Distance(doubleTransfom.position,interpolationPoints[2].position)  > 2.0f)
                {
                    doubleTransfom.position = Vector3.Lerp(interpolationPoints[3].position, interpolationPoints[2].position, fracJourney);
                }
                if (Vector3.Distance(trippleTransfom.position,interpolationPoints[5].position)  > 2.0f)
                {
                    trippleTransfom.position = Vector3.Lerp(interpolationPoints[4].position, interpolationPoints[5].position, fracJourney);
                }
            }
            else 
            {
                if (Vector3.Distance(singleTransfom.position,interpolationPoints[0].position)  > 2.0f)
                {
                    singleTransfom.position = Vector3.Lerp(interpolationPoints[1].position, interpolationPoints[0].position, fracJourney);
                }
                if (Vector3.Distance(doubleTransfom.position,interpolationPoints[2].position)  > 2.0f)
                {
                    doubleTransfom.position = Vector3.Lerp(interpolationPoints[3].position, interpolationPoints[2].position, fracJourney);
                }
                if (Vector3.Distance(trippleTransfom.position,interpolationPoints[4].position)  > 2.0f)
                {
                    trippleTransfom.position = Vector3.Lerp(interpolationPoints[5].position, interpolationPoints[4].position, fracJourney);
                }
            }

        }


        // Runs on every frame after the movement step.
        BetPannelPositionReset();

    }


    /// <summary>
    /// The clock restarts only when GetPositions reports all panels at rest. A click during a slide
    /// changes nothing, so a running lerp is never restarted partway through.
    /// </summary>
    public void ButtonClick()
    {
        if (GetPositions())
        {
            gameFlag = true;
            startTime = Time.time;
        }
    }

    /// <summary>
    /// True only when each panel is within 2 units of either point of its own pair. All three
    /// toggles are set interactable to match, and a NullReferenceException raised while setting
    /// them is ignored so the result is still returned.
    /// </summary>
    bool GetPositions()
    {
        if (Vector3.Distance(singleTransfom.position, interpolationPoints[0].position) < 2.0f || Vector3.Distance(singleTransfom.position, interpolationPoints[1].position) < 2.0f)
        {
            if (Vector3.Distance(doubleTransfom.position, interpolationPoints[2].position) < 2.0f || Vector3.Distance(doubleTransfom.position, interpolationPoints[3].position) < 2.0f)
            {
                if (Vector3.Distance(trippleTransfom.position, interpolationPoints[4].position) < 2.0f || Vector3.Distance(trippleTransfom.position, interpolationPoints[5].position) < 2.0f)
                {
                    try
                    {
                        trippleToggle.interactable = doubleToggle.interactable = singleToggle.interactable = true;
                    }
                    catch (System.NullReferenceException)
                    {
                    }
                    return true;
                }
            }
        }
        try
        {
            trippleToggle.interactable = doubleToggle.interactable = singleToggle.interactable = false;
        }
        catch (System.NullReferenceException)
        {
        }
        return false;

    }


    bool BetPannelPositionResetFlag = true;

    void BetPannelPositionReset()
    {
        // Runs when the flag is set and TripleMainScript.counter is 5 or less, or when the wheel's
        // exit button is not interactable. Only the first toggle found on is cleared per call,
        // checked in the order single, double, triple.
        if ((BetPannelPositionResetFlag && TripleMainScript.counter <= 5) || !WheelRotationScript.wheelRotationScript.m_exitButton.interactable)
        {
            ButtonClick();
            if (singleToggle.isOn)
            {
                singleToggle.isOn = false;
            }
            else if (doubleToggle.isOn)
            {
                doubleToggle.isOn = false;
            }
            else if (trippleToggle.isOn)
            {
                trippleToggle.isOn = false;
            }
        }
        // Each call starts, by name string, a coroutine that sets the flag back to true two
        // seconds later.
        StartCoroutine("resetBetPannelPositionResetFlag");
    }
    IEnumerator resetBetPannelPositionResetFlag()
    {
        yield return new WaitForSeconds(2.0f);

        BetPannelPositionResetFlag = true;
    }

    /// <summary>
    /// Selected toggles get white labels and unselected ones black.
    /// </summary>
    void betPannelTextColor()
    {
        singleText.color = singleToggle.isOn ? Color.white : Color.black;
        doubleText.color = doubleToggle.isOn ? Color.white : Color.black;
        trippleText.color = trippleToggle.isOn ? Color.white : Color.black;
    }


}
