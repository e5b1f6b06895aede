/*
 * Turns a press, drag and release on the board into a bet on this object's board position. Update
 * clears the drag while an info or history popup, a running autospin or any image mask is active.
 * A press records the start point and arms a one-shot counter, and a release asks
 * IsWithinSelectionBounds whether this object lies inside the dragged rectangle before betting
 * through the sibling ButtonMouseEvent. OnGUI draws that rectangle while isSelecting holds, so
 * Update and OnGUI share the start point, the cached touch and that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LineRendering : MonoBehaviour
{
    public bool isSelecting = false;
    private Vector3 mousePosition1;
    public Camera m_cam;
    private Rect m_rect;
    public bool m_bounded = false;
    /// <summary>
    /// Each instance assigns itself here in Start, so this holds whichever instance's Start ran
    /// last.
    /// </summary>
    public static LineRendering m_rendering;
    private Bounds viewportBounds;
    /// <summary>
    /// Set to 1 by a press and back to 0 once a release is accepted, so one press handles at most
    /// one bet.
    /// </summary>
    public int m_callCount;
    private bool m_mouseOver;
    private Touch touch;
    void Start()
    {
        m_rendering = this;
    }

    private void OnEnable()
    {
        isSelecting = false;
    }

    void Update()
    {       
        //if GO Popup is active
        if (TopLeftCamera.topLeftCameraObject.infoWindow.activeSelf)
        {
            isSelecting = false;
        }
        else if (TopLeftCamera.topLeftCameraObject.m_historyBox.activeSelf)//if History popup is active
        {
            isSelecting = false;
        }

        if (AutoSpinControler.thisObj != null)
            if (AutoSpinControler.thisObj.spin != 0)
            {
                //For Stopping Autospin managing with board
                isSelecting = false;
            }

        if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
        {
            foreach (GameObject a in RouletteMainScript.m_roulMainScript.m_imageMasks)
            {
                if (a.activeSelf)
                    isSelecting = false;
            }
        }

        if (GetComponent<LineRendering>().enabled)
        {
            // The first touch is kept in a field so OnGUI can read its position; with no finger
            // down it keeps the last touch and the mouse checks below decide.
            if (Input.touchCount > 0)
            {
                touch = Input.GetTouch(0);
            }

            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && touch.phase == TouchPhase.Began))
            {
                isSelecting = true;
                if (Input.touchCount > 0)
                {
                    mousePosition1 = touch.position;
                }
                else
                    mousePosition1 = Input.mousePosition;
                m_callCount = 1;              
            }
            if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && touch.phase == TouchPhase.Ended))
            {
                // Both checks must pass; IsWithinSelectionBounds returns false once a popup,
                // autospin or mask has cleared isSelecting, so such a release places nothing.
                if (IsWithinSelectionBounds() && m_callCount == 1)
                {
                    m_callCount = 0;
                    print("iam calling");
                    if (RouletteMainScript.ChipSelected > 0)
                    {
                        // The amount CheckBetLimit returns is added to Globals.TotalBet in the
                        // balance check and passed to PlaceBet.
                        int xvalue = GetComponent<ButtonMouseEvent>().CheckBetLimit();
                        Globals.TotalWin = 0;

                        //save previous bet                      
                        GetComponent<ButtonMouseEvent>().PreviousBetIndex = RouletteManager.roulette_index(GetComponent<ButtonMouseEvent>().tupple, GetComponent<ButtonMouseEvent>().gameObjectArray);
                        Debug.Log(GetComponent<ButtonMouseEvent>().PreviousBetIndex);
                        GetComponent<ButtonMouseEvent>().PreviousBet = RouletteManager.RouletteBets[GetComponent<ButtonMouseEvent>().PreviousBetIndex];

                        // The balance must cover bets already placed plus this one: with Balance
                        // 100, TotalBet 90 and xvalue 20, 100 < 110, so the low-points message is
                        // shown.
                        if (RouletteMainScript.Balance >= (Globals.TotalBet + xvalue))
                        {
                            print(GetComponent<ButtonMouseEvent>().lowerlimit + "  " + gameObject.name);
                            GetComponent<ButtonMouseEvent>().PlaceBet(GetComponent<ButtonMouseEvent>().lowerlimit, GetComponent<ButtonMouseEvent>().upperlimit, xvalue, true);
                            // Play, undo, reset and delete-bet controls are enabled only when some
                            // bet exists and the autospin controller is present.
                            if (Globals.TotalBet > 0 && AutoSpinControler.thisObj!=null)
                            {
                                RouletteMainScript.m_roulMainScript.objPlay.GetComponent<Button>().interactable = true;
                                RouletteMainScript.m_roulMainScript.m_undo.interactable = true;
                                RouletteMainScript.m_roulMainScript.m_reset.interactable = true;
                                RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = true;
                            }
                        }
                        else
                        {
                            Globals.Server_Error = "Low Points";
                            MessageBox.Show(Globals.Server_Error);
                        }
                    }
                    else
                    {
                        Globals.Server_Error = "Please Select Chip";
                        MessageBox.Show(Globals.Server_Error);
                    }
                }
                // Cleared on every release, bet or not, so OnGUI stops drawing the rectangle.
                isSelecting = false;
            }
        }
    }
    /// <summary>
    /// Repeats the popup and mask checks, then draws a 2-pixel border from the press point to the
    /// current touch or mouse position.
    /// </summary>
    void OnGUI()
    {

        if (TopLeftCamera.topLeftCameraObject.infoWindow.activeSelf)
        {
            isSelecting = false;
        }
        else if (TopLeftCamera.topLeftCameraObject.m_historyBox.activeSelf)
        {
            isSelecting = false;
        }

        if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
        {
            foreach (GameObject a in RouletteMainScript.m_roulMainScript.m_imageMasks)
            {
                if (a.activeSelf)
                    isSelecting = false;
            }
        }
        if (GetComponent<LineRendering>().enabled)
        {
            if (isSelecting)
            {
                if (Input.touchCount > 0)
                {
                    m_rect = Utils.GetScreenRect(mousePosition1, touch.position);
                }
                else
                    m_rect = Utils.GetScreenRect(mousePosition1, Input.mousePosition);
                Utils.DrawScreenRectBorder(m_rect, 2, new Color(0.8f, 0.8f, 0.95f));
            }
        }
    }
    /// <summary>
    /// Builds viewport bounds from the press point to the mouse position and tests whether this
    /// object's position, projected through m_cam, falls inside; on a hit it also switches off the
    /// delete-bet toggle, so calling it changes state.
    /// </summary>
    public bool IsWithinSelectionBounds()
    {
        if (!isSelecting)
            return false;
        var camera = m_cam;
        viewportBounds = Utils.GetViewportBounds(camera, mousePosition1, Input.mousePosition);

        if (viewportBounds.Contains(camera.WorldToViewportPoint(gameObject.transform.position)))
        {

            if (RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn)
            {
                RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
            }
            return true;
        }
        else
        {
            return false;
        }
    }
}
