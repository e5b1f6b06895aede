/*
 * Turns the roulette table overlay off and on around the wheel zoom, and drives the zoom
 * animator's speed and zoom state. Awake publishes the instance in a static field so other scripts
 * can call it. Start saves two image colours that EnableUi needs later, so Start must run before
 * EnableUi is used. DisableUi and EnableUi act on the same set of objects in opposite directions.
 * ZoomOutAnimationNEW starts a delayed coroutine, and Update feeds a frame-rate-based speed to the
 * same animator every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class RouletteZoomScript : MonoBehaviour
{
    public GameObject m_LeftCamera;
    public GameObject rightCamera;
    public GameObject MiddleCamera;
    public GameObject CanvasTable;
    public GameObject UiImageMask;
    public GameObject TierImage;
    public GameObject CanvasTableImageMask;
    public GameObject History;
    public GameObject Point;
    public GameObject WinPoints;
    public GameObject BetsPoints;
    public GameObject MinMaxTable;
    public GameObject TranId;
    public GameObject Auto;
    public GameObject AutoFrame;
    /// <summary>
    /// Set in Awake, so if several instances exist, the one that woke last is the one other scripts
    /// reach.
    /// </summary>
    public static RouletteZoomScript m_rouletteZoomScript = null;

    /// <summary>
    /// The mask's colour from Start, which EnableUi restores after DisableUi has made the mask
    /// transparent; before Start runs it holds the default all-zero colour.
    /// </summary>
    private Color Tempcolor;
    private Color Tempcolor1;
    void Awake()
    {
        m_rouletteZoomScript = this;
    }
    // Use this for initialization
    void Start()
    {
        Tempcolor = UiImageMask.transform.GetComponent<Image>().color;
        Tempcolor1 = AutoFrame.transform.GetComponent<Image>().color;
    }
    /// <summary>
    /// Hides the overlay mostly by setting colours to transparent black (alpha 0) instead of
    /// deactivating the objects, so they stay active and keep their layout; only the three cameras,
    /// the tier image and the auto frame are switched off.
    /// </summary>
    public void DisableUi()
    {
        // The auto button is dimmed only while it is active, so a hidden button keeps its colour.
        if (Auto.activeSelf == true)
        {
            Auto.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
            AutoFrame.SetActive(false);
        }

        CanvasTableImageMask.SetActive(true);
        m_LeftCamera.SetActive(false);
        rightCamera.SetActive(false);
        MiddleCamera.SetActive(false);
        UiImageMask.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        History.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);



        // Point, WinPoints and BetsPoints are each expected to carry an Image with Text components
        // on children 0 and 1.
        Point.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        Point.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 0);
        Point.transform.GetChild(1).GetComponent<Text>().color = new Color32(0, 0, 0, 0);

        WinPoints.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        WinPoints.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 0);
        WinPoints.transform.GetChild(1).GetComponent<Text>().color = new Color32(0, 0, 0, 0);

        BetsPoints.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        BetsPoints.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 0);
        BetsPoints.transform.GetChild(1).GetComponent<Text>().color = new Color32(0, 0, 0, 0);

        MinMaxTable.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        // MinMaxTable must have at least four children, each with a Text component.
        for (int i = 0; i < 4; i++)
        {
            MinMaxTable.transform.GetChild(i).GetComponent<Text>().color = new Color32(0, 0, 0, 0);
        }

		TranId.transform.GetComponent<Text>().color = new Color32(0, 0, 0, 0);
        
        TierImage.SetActive(false);

    }

   

    public void ZoomOutAnimation()
    {
    }

    public void ZoomOutAnimationNEW()
    {
        Debug.Log("HI EVERYTHING IS FINE");
        StartCoroutine(WaitZoomOutAnimation1());
    }

    /// <summary>
    /// The dr_type bytes are decoded only for logging. The wait scales with Globals.WaitMultipler,
    /// so a multiplier of 1.5 gives 4.5 seconds. After the wait, the zoom state is set to 2 only
    /// when the European zoom flag is on.
    /// </summary>
    IEnumerator WaitZoomOutAnimation1()
    {
        string drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        Debug.Log(drtype);
        yield return new WaitForSeconds(3 * Globals.WaitMultipler);
        if (Globals.IsZoomEuropeanRoulette)
        {
            RouletteMainScript.m_roulMainScript.m_RouletteGameobjZoom.SetInteger("RouletteZoom", 2);
        }

        Debug.Log("HI EVERYTHING IS FINE AFTER WAIT");
    }


    /// <summary>
    /// Runs in the opposite direction from DisableUi. The auto frame returns only when the
    /// auto-spin flag is set, the mask gets the colour saved in Start, and the value texts on child
    /// 1 and TranId are set to black.
    /// </summary>
    public void EnableUi()
    {
        if (AutoSpinControler.thisObj.flag)
        {
            AutoFrame.SetActive(true);
        }
        Auto.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        m_LeftCamera.SetActive(true);
        rightCamera.SetActive(true);
        MiddleCamera.SetActive(true);
        CanvasTable.SetActive(true);
        TierImage.SetActive(true);
        UiImageMask.transform.GetComponent<Image>().color = Tempcolor;
        History.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);

        Point.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        Point.transform.GetChild(0).GetComponent<Text>().color = new Color(255, 255, 255, 255);
        Point.transform.GetChild(1).GetComponent<Text>().color = Color.black;

        WinPoints.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        WinPoints.transform.GetChild(0).GetComponent<Text>().color = new Color(255, 255, 255, 255);
        WinPoints.transform.GetChild(1).GetComponent<Text>().color = Color.black;

        BetsPoints.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        BetsPoints.transform.GetChild(0).GetComponent<Text>().color = new Color(255, 255, 255, 255);
        BetsPoints.transform.GetChild(1).GetComponent<Text>().color = Color.black;

        MinMaxTable.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        for (int i = 0; i < 4; i++)
        {
            MinMaxTable.transform.GetChild(i).GetComponent<Text>().color = new Color(255, 255, 255, 255);
        }

        TranId.transform.GetComponent<Text>().color = Color.black;
    }

	/// <summary>
	/// Smoothed frame time keeps the multiplier from jumping on single slow frames. At 30 fps,
	/// delta is about 0.0333, so 1/delta/30 gives 1.0; at 60 fps it gives 0.5.
	/// </summary>
	void Update ()
	{
		float delta = Time.smoothDeltaTime;

		RouletteMainScript.m_roulMainScript.m_RouletteGameobjZoom.SetFloat("SpeedMultiplier",1.0f/delta/30.0f);
	}
}
