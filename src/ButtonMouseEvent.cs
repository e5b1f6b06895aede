/*
 * Holds the betting logic for one spot on the roulette table. Start reads the object's tag to pick
 * how many numbers the bet covers and its stake limits, and parses the object's dash-separated
 * name into those numbers. A left click adds the selected chip through CheckBetLimit and PlaceBet,
 * or removes the whole stake when delete mode is on. A right click takes chips off through
 * MinusBet. Every change to a stake is kept in step with shared static state: RouletteMainScript's
 * chip, balance and coin lists, the three undo stacks and the bet total in Globals, and the
 * loose/win animation lists. Spots tagged "TiersGroup" pass each change on to the spots they are
 * built from, which they find by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One component sits on each clickable bet area. Its GameObject name must be a dash-separated list
/// of integers, because Start parses it and the tier logic finds other spots with GameObject.Find
/// using those same names.
/// </summary>
public class ButtonMouseEvent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// The numbers covered by this spot, parsed from the object name in Start. They index
    /// MouseOverImages and TierMouseOverImages in updateToolTip and are the key passed to
    /// RouletteManager.roulette_index.
    /// </summary>
    public int[] gameObjectArray;
    /// <summary>
    /// Stake currently on this spot. When a change is recorded on the undo stacks, the same amount
    /// is added to or taken from Globals.TotalBet, so the two stay consistent.
    /// </summary>
    public int CurrentBet;
    /// <summary>
    /// Count of numbers the bet covers, set from the tag in Start: 1, 2, 3, 4, 5, 6, 12 or 18, with
    /// TiersGroup spots using 1. It selects the payout branch in updateToolTip and is passed to
    /// roulette_index. An untagged or unknown tag leaves it at 0.
    /// </summary>
    public int tupple;
    public GameObject mainGameObject;
    /// <summary>
    /// Chip object shown on the table for the current stake, or null when nothing is staked. While
    /// it exists it is normally also listed in RouletteMainScript.CoinInstances and in
    /// Globals.m_looseObj, and every removal path takes it out of those lists before destroying it.
    /// </summary>
    public GameObject instance;
    public GameObject m_WinbetObj;
    public AudioClip clip;
    /// <summary>
    /// Reassigned by every instance's Start, so it refers to whichever spot ran Start last.
    /// </summary>
    public static ButtonMouseEvent m_buttonEvent;
    /// <summary>
    /// Index and stake that RouletteManager.RouletteBets already holds for this spot's numbers.
    /// They are refreshed before each placement, and PreviousBet is counted toward the upper limit
    /// in PlaceBet.
    /// </summary>
    public int PreviousBetIndex;
    public int PreviousBet;
    /// <summary>
    /// Speed copied into the Globals.LooseObjs entry made whenever a chip object is created.
    /// </summary>
    public float m_looseSpeed = 500;
    /// <summary>
    /// Speed copied into the Globals.WinObjs entry that WinInsatnce creates.
    /// </summary>
    public float m_winspeed = 500;
    /// <summary>
    /// Largest stake allowed on this spot, set from the tag in Start and checked in PlaceBet.
    /// </summary>
    public float upperlimit;
    float temp;
    private bool updatetoolbool = true;

    /// <summary>
    /// Smallest stake allowed on this spot. It is stored in temp, and CheckBetLimit and the
    /// right-click path read it.
    /// </summary>
    public float lowerlimit
    {
        get
        {
            return temp;
        }
        set
        {
            temp = value;
        }
    }

    /// <summary>
    /// Maps the tag to a bet size and its min/max limits. For example, a "Split" spot gets tupple 2
    /// and the Double limits. "Five line" reuses the Quadruple limits, and "TiersGroup" uses the
    /// single-number limits. It then parses the name and finds the canvas.
    /// </summary>
    void Start()
    {
        if (this.gameObject.tag == "Straight-up")
        {
            tupple = 1;
            lowerlimit = Globals.MinSingleValue;
            upperlimit = Globals.MaxSingleValue;
        }
        else if (this.gameObject.tag == "Split")
        {
            tupple = 2;
            lowerlimit = Globals.MinDoubleValue;
            upperlimit = Globals.MaxDoubleValue;
        }
        else if (this.gameObject.tag == "Street")
        {
            tupple = 3;
            lowerlimit = Globals.MinTripleValue;
            upperlimit = Globals.MaxTripleValue;
        }
        else if (this.gameObject.tag == "Corner")
        {
            tupple = 4;
            lowerlimit = Globals.MinQuadrupleValue;
            upperlimit = Globals.MaxQuadrupleValue;
        }
        else if (this.gameObject.tag == "Five line")
        {
            tupple = 5;
            lowerlimit = Globals.MinQuadrupleValue;
            upperlimit = Globals.MaxQuadrupleValue;
        }
        else if (this.gameObject.tag == "Six line")
        {
            tupple = 6;
            lowerlimit = Globals.MinHextupleValue;
            upperlimit = Globals.MaxHextupleValue;
        }
        else if (this.gameObject.tag == "Dozen")
        {
            tupple = 12;
            lowerlimit = Globals.MinDuoDecupleValue;
            upperlimit = Globals.MaxDuoDecupleValue;
        }
        else if (this.gameObject.tag == "Outer")
        {
            //Outer section it has 18 numbers
            tupple = 18;
            lowerlimit = Globals.MinOctoDecupleValue;
            upperlimit = Globals.MaxOctoDecupleValue;
        }
        else if (this.gameObject.tag == "TiersGroup")
        {
            tupple = 1;
            lowerlimit = Globals.MinSingleValue;
            upperlimit = Globals.MaxSingleValue;
        }
        // A new spot starts with no chip shown, so the first PlaceBet creates one.
        instance = null;
        // Int32.Parse throws on any name segment that is not an integer, so every object carrying
        // this component needs a purely numeric dash-separated name.
        gameObjectArray = GameObjectNameToArray(this.gameObject);
        // The mobile layout of the European table uses CanvasMainUI. Every other layout, desktop
        // or American, uses CanvasTableUI.
        if (Globals.isMobile && !Globals.isAmericanRoullete)
            mainGameObject = GameObject.Find("CanvasMainUI");
        else
            mainGameObject = GameObject.Find("CanvasTableUI");
        // Static back-reference shared by all spots; the last Start to run wins.
        m_buttonEvent = this;
    }

    /// <summary>
    /// Fills RouletteMainScript's static tooltip fields from the current stake and the payout
    /// constant for this bet size. The payout is stake times the multiplier, and the ratio text is
    /// "10:" followed by (multiplier − 1) × 10. For example, a multiplier of 18 with a stake of 10
    /// gives pays 180 and "10:170". The loop also turns on the hover highlight for each covered
    /// number; the tooltip values are the same on every pass.
    /// </summary>
    public void updateToolTip()
    {
        for (int j = 0; j < gameObjectArray.Length; j++)
        {
            RouletteMainScript.toolTipBet = CurrentBet;
            switch (tupple)
            {
                // Straight-up bets and TiersGroup spots both take this branch, because Start gives
                // both a tupple of 1.
                case 1:
                    if (this.gameObject.tag == "TiersGroup")
                    {
                        // The tier stake is split into fifths. With integer arithmetic worked left
                        // to right, a stake of 25 gives 5 parts, and pays = 25 × RSinglePay × 5 /
                        // 25 = 5 × RSinglePay.
                        int tierSectionChips = CurrentBet / 5;
                        RouletteMainScript.toolTipPays = CurrentBet * Globals.RSinglePay * tierSectionChips / CurrentBet;

                        if (CurrentBet == 0)
                        {
                            RouletteMainScript.toolTipPays = 0;
                        }

                        RouletteMainScript.toolTipMinBet = Globals.MinSingleValue;
                        RouletteMainScript.toolTipMaxBet = Globals.MaxSingleValue;
                        RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RSinglePay - 1) * 10;
                    }
                    else
                    {
                        RouletteMainScript.toolTipPays = CurrentBet * Globals.RSinglePay;
                        RouletteMainScript.toolTipMinBet = Globals.MinSingleValue;
                        RouletteMainScript.toolTipMaxBet = Globals.MaxSingleValue;
                        RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RSinglePay - 1) * 10;
                    }
                    break;

                case 2:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.RDoublePay;
                    RouletteMainScript.toolTipMinBet = Globals.MinDoubleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxDoubleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RDoublePay - 1) * 10;
                    break;

                case 3:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.RTriplePay;
                    RouletteMainScript.toolTipMinBet = Globals.MinTripleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxTripleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RTriplePay - 1) * 10;
                    break;

                case 4:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.RQuadruplePay;
                    RouletteMainScript.toolTipMinBet = Globals.MinQuadrupleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxQuadrupleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RQuadruplePay - 1) * 10;
                    break;

                case 5:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.RQuintuple;
                    RouletteMainScript.toolTipMinBet = Globals.MinQuadrupleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxQuadrupleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RQuintuple - 1) * 10;
                    break;

                case 6:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.RHextuplePay;
                    RouletteMainScript.toolTipMinBet = Globals.MinHextupleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxHextupleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RHextuplePay - 1) * 10;
                    break;

                case 12:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.RDuoDecuplePay;
                    RouletteMainScript.toolTipMinBet = Globals.MinDuoDecupleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxDuoDecupleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.RDuoDecuplePay - 1) * 10;
                    break;

                case 18:
                    RouletteMainScript.toolTipPays = CurrentBet * Globals.ROctoDecuplePay;
                    RouletteMainScript.toolTipMinBet = Globals.MinOctoDecupleValue;
                    RouletteMainScript.toolTipMaxBet = Globals.MaxOctoDecupleValue;
                    RouletteMainScript.toolTipPayoutsRatio = "10:" + (Globals.ROctoDecuplePay - 1) * 10;
                    break;
            }

            // The mobile European layout draws no hover highlight. Only the desktop or American
            // layouts light up the images.
            if (Globals.isMobile && !Globals.isAmericanRoullete)
            {
            }
            else
            {
                // gameObjectArray values serve directly as indices, so MouseOverImages must have
                // an entry for every table number used in a name.
                RouletteMainScript.MouseOverImages[gameObjectArray[j]].GetComponent<Image>().enabled = true;

                if (this.gameObject.tag == "TiersGroup")
                {
                    // Tier spots also light up the matching images in the tier view for each
                    // covered number.
                    RouletteMainScript.TierMouseOverImages[gameObjectArray[j]].GetComponent<Image>().enabled = true;
                }
            }

            if (name == "5-8-10-11-13-16-23-24-27-30-33-36" && name == "6-9-14-17-17-20-31-34-1" && name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name == "0-3-12-15-32-35-26")
            {
                RouletteMainScript.m_roulMainScript.showTooltip = false;
            }
            else
            {
                RouletteMainScript.m_roulMainScript.showTooltip = true;
            }
        }
    }

    /// <summary>
    /// Hovering shows the tooltip for every spot except the four large tier groups named here,
    /// which never refresh it on enter.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26")
        {
            updateToolTip();
        }
    }

    /// <summary>
    /// Leaving a spot clears every highlight and hides the tooltip. On the desktop or American
    /// layouts the tooltip text is blanked as well.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
        }
        else
        {
            RouletteMainScript.DisableMouseOverImages();
        }
        RouletteMainScript.m_roulMainScript.showTooltip = false;
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
        }
        else
        {
            RouletteMainScript.m_roulMainScript.m_ShowToolTipText.text = string.Empty;
        }
    }

    /// <summary>
    /// A left click either places a chip or, in delete mode, removes the whole stake. A right click
    /// removes one chip's worth. Both do nothing while an auto-spin is running or while
    /// Globals.boolInteractable is false. After any left-click path the tooltip is refreshed for
    /// spots other than the four big tier groups.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        updatetoolbool = true;
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // On the mobile European layout a click closes the side menu. Outside the tier zoom
            // view it also turns the line renderers back on for all 157 bet buttons, and
            // BetButtonsChilds needs at least that many entries.
            if (Globals.isMobile && !Globals.isAmericanRoullete)
            {
                if (RouletteMainScript.m_roulMainScript.m_sideMenu.activeSelf)
                {
                    RouletteMainScript.m_roulMainScript.m_sideMenu.SetActive(false);
                }
                if (!RouletteMainScript.m_roulMainScript.TierZoomBoolVal)
                {
                    for (int i = 0; i < 157; i++)
                    {
                        RouletteMainScript.m_roulMainScript.BetButtonsChilds[i].GetComponent<LineRendering>().enabled = true;
                    }
                }
            }

            // An auto-spin in progress locks the table. Bets can change only when its state is
            // NONE.
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin != eAutoSpin.NONE)
            {
                return;
            }

            if (Globals.boolInteractable)
            {
                // Any trophy left from the previous result is hidden as soon as the table is
                // touched.
                if (StopBall.tempObjTrophy != null)
                {
                    StopBall.tempObjTrophy.SetActive(false);
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        StopBall.m_stopBall.M_canvasTrophy.SetActive(false);
                    }
                }
                
                // DeleteBetFlag off means add a chip; on means clear this spot's stake entirely.
                if (!RouletteMainScript.DeleteBetFlag)
                {
                    if (Globals.RouletteStarted)
                    {
                        GetComponent<AudioSource>().PlayOneShot(clip);
                    }

                    // Nothing can be placed until a chip value above zero has been picked.
                    if (RouletteMainScript.ChipSelected > 0)
                    {
                        // CheckBetLimit raises a first chip up to the minimum. For example, with
                        // lowerlimit 10, CurrentBet 0 and a 5 chip selected, n becomes 10.
                        int n = CheckBetLimit();

                        // A tier group stakes one selected chip per sub-bet, so n is the chip
                        // times the group's sub-bet count: 6, 9 or 4 for the three named groups
                        // and 5 for any other tier spot. This replaces the CheckBetLimit result.
                        if (this.gameObject.tag == "TiersGroup")
                        {
                            if (this.name == "5-8-10-11-13-16-23-24-27-30-33-36")
                            {
                                n = RouletteMainScript.ChipSelected * 6;
                            }
                            else if (this.name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
                            {
                                n = RouletteMainScript.ChipSelected * 9;
                            }
                            else if(this.name == "0-3-12-15-32-35-26")
                            {
                                n = RouletteMainScript.ChipSelected * 4;
                            }
                            else
                            {
                                n = RouletteMainScript.ChipSelected * 5;
                            }
                        }

                        // Placing a new bet clears the last win amount.
                        Globals.TotalWin = 0;
                        // Reads the stake RouletteManager already holds for this number set, and
                        // PlaceBet adds it into the upper-limit check.
                        PreviousBetIndex = RouletteManager.roulette_index(tupple, gameObjectArray);
                        PreviousBet = RouletteManager.RouletteBets[PreviousBetIndex];



                        // The balance must cover the full amount n, which for a tier group
                        // includes the multiplier.
                        if (RouletteMainScript.Balance >= n)
                        {
                            // Only user type 0 actually places the bet. Other types still pass
                            // through to the button-state update below.
                            if (Globals.UserType == 0)
                            {
                                PlaceBet(lowerlimit, upperlimit, n);
                            }

                            // Once any stake exists and no auto-spin is active, undo, reset and
                            // delete become available. Play is enabled only outside the tier zoom
                            // view and while the auto-spin window is hidden.
                            if (Globals.TotalBet > 0 && AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == eAutoSpin.NONE)
                            {
                                if (!RouletteMainScript.m_roulMainScript.TierZoomBoolVal && !AutoSpinControler.thisObj.window.activeSelf)
                                {
                                    RouletteMainScript.m_roulMainScript.objPlay.GetComponent<Button>().interactable = true;
                                }

                                RouletteMainScript.m_roulMainScript.m_undo.interactable = true;
                                RouletteMainScript.m_roulMainScript.m_reset.interactable = true;
                                RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = true;        
                            }
                        }
                        else
                        {
                            // Not enough balance for n: the error is stored in Globals and shown
                            // in a message box, and nothing changes.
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
                else
                {
                    // Delete mode. The whole stake is removed as one undoable step.
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
                    }
                    if (CurrentBet > 0)
                    {
                        // The three undo stacks are always pushed together, with the amount stored
                        // as a negative. Undo reads the tag, spot and amount from matching
                        // positions.
                        Globals.StackTag.Push(this.gameObject.tag);
                        Globals.stackUndo.Push(this);
                        Globals.stackUndoVal.Push(-CurrentBet);
                        Globals.TotalBet -= CurrentBet;
                        // The removed stake is kept in len so it can be split across sub-bets if
                        // this is a tier spot.
                        int len = CurrentBet;
                        CurrentBet = 0;

                        // Drops this chip's entries from the animation lists before the object is
                        // destroyed, so no list holds a destroyed object.
                        for (int i = 0; i < Globals.m_looseObj.Count; i++)
                        {
                            if (Globals.m_looseObj[i].LooseObj == instance)
                            {
                                Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
                            }
                        }

                        for (int i = 0; i < Globals.m_winObj.Count; i++)
                        {
                            if (Globals.m_winObj[i].WinObj == instance)
                            {
                                Globals.m_winObj.Remove(Globals.m_winObj[i]);
                            }
                        }

                        // The chip must also leave CoinInstances, the list RouletteMainScript
                        // keeps of all chips on the table.
                        RouletteMainScript.CoinInstances.Remove(instance);
                        Destroy(instance);

                        // Clearing an ordinary spot also clears any tier bet that includes it.
                        // Outside the "ARoulette" scene, each TiersButtons child except the last
                        // four is split on '-', and if any segment equals this name that tier spot
                        // is fully cleared. For example, deleting "14" clears a tier button named
                        // with a "14" segment.
                        if (this.gameObject.tag != "TiersGroup")
                        {
                            if ("ARoulette" != SceneManager.GetActiveScene().name)
                            {
                                var a = GameObject.Find("TiersButtons").GetComponentsInChildren<Button>();

                                for (int i = 0; i < a.Length - 4; i++)
                                {
                                    var names = a[i].name.Split('-');

                                    foreach (var item in names)
                                    {
                                        if (this.gameObject.name == item)
                                        {
                                            DeleteBet(GameObject.Find(a[i].name).GetComponent<ButtonMouseEvent>(), 0, false);
                                        }
                                    }
                                }
                            }

                            // Each list below holds the sub-bet names that make up one of the four
                            // big tier groups. If this spot is one of them, the whole group's chip
                            // is cleared too. The null-conditional lets a scene without that group
                            // pass null, which DeleteBet ignores in this mode.
                            string[] check = new string[] { "5-8", "10-11", "13-16", "23-24", "27-30", "33-36" };
                            foreach (string names in check)
                            {
                                if (this.gameObject.name == names)
                                {
                                    DeleteBet(GameObject.Find("5-8-10-11-13-16-23-24-27-30-33-36")?.GetComponent<ButtonMouseEvent>(), 0, false);
                                    break;
                                }
                            }

                            check = new string[] { "1", "6-9", "17-20", "14-17", "31-34" };
                            foreach (string names in check)
                            {
                                if (this.gameObject.name == names)
                                {
                                    DeleteBet(GameObject.Find("6-9-14-17-17-20-31-34-1")?.GetComponent<ButtonMouseEvent>(), 0, false);
                                    break;
                                }
                            }

                            check = new string[] { "4-7", "12-15", "18-21", "19-22", "32-35", "0-2-3", "0-2-3", "25-26-28-29", "25-26-28-29" };
                            foreach (string names in check)
                            {
                                if (this.gameObject.name == names)
                               {
                                    DeleteBet(GameObject.Find("0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")?.GetComponent<ButtonMouseEvent>(), 0, false);
                                    break;
                                }
                            }


                            check = new string[] { "26", "0-3", "12-15", "32-35" };
                            foreach (string names in check)
                            {
                                if (this.gameObject.name == names)
                                {
                                    DeleteBet(GameObject.Find("0-3-12-15-32-35-26")?.GetComponent<ButtonMouseEvent>(), 0, false);
                                    break;
                                }
                            }
                        }

                        // The reference is cleared after Destroy so later calls see that no chip
                        // is shown.
                        instance = null;

                        // Once no stake remains on the table, the controls go back to their empty
                        // state. Last-bet is shown and enabled only if a previous bet can be
                        // repeated, double-up is hidden, and undo, reset, delete and play are
                        // disabled.
                        if (Globals.TotalBet == 0)
                        {
                            RouletteMainScript.m_roulMainScript.m_lastbeButtont.gameObject.SetActive(true);
                            RouletteMainScript.m_roulMainScript.m_lastbeButtont.interactable = RouletteMainScript.m_roulMainScript.isLastBetAvailable();

                            RouletteMainScript.m_roulMainScript.m_doubleUp.gameObject.SetActive(false);
                            RouletteMainScript.m_roulMainScript.m_doubleUp.interactable = false;
                            RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
                            RouletteMainScript.m_roulMainScript.m_undo.interactable = false;
                            RouletteMainScript.m_roulMainScript.m_reset.interactable = false;
                            RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = false;
                            RouletteMainScript.m_roulMainScript.objPlay.GetComponent<Button>().interactable = false;
                        }

                        // Removing a tier stake also takes each sub-bet's share off that sub-bet.
                        // DeleteBet clears a sub-bet whose stake equals the share and reduces one
                        // that holds more. For example, a "0-2-3-4-…" group placed with chip 10
                        // stored 90, and each sub-bet got 10. Since "0-2-3" and "25-26-28-29"
                        // appear twice they hold 20, and len/9 = 10 is removed from them twice.
                        if (this.gameObject.tag == "TiersGroup")
                        {
                            #region IfAreaElseIf
                            // A tier spot not among the four named groups is built from single
                            // numbers. Its own name is split, and each number's spot gets len / 5.
                            if (name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26")
                            {
                                var names = this.name.Split('-');

                                foreach (var item in names)
                                {
                                    DeleteBet(GameObject.Find(item).GetComponent<ButtonMouseEvent>(), len / 5);
                                }
                            }
                            else if (name == "5-8-10-11-13-16-23-24-27-30-33-36")
                            {
                                string[] names = new string[] { "5-8", "10-11", "13-16", "23-24", "27-30", "33-36" };
                                foreach (var item in names)
                                {
                                    DeleteBet(GameObject.Find(item).GetComponent<ButtonMouseEvent>(), len / names.Length);
                                }
                            }
                            else if (name == "6-9-14-17-17-20-31-34-1")
                            {
                                string[] names = new string[] { "1", "6-9", "17-20", "14-17", "31-34" };
                                foreach (var item in names)
                                {
                                    DeleteBet(GameObject.Find(item).GetComponent<ButtonMouseEvent>(), len / names.Length);
                                }
                            }
                            else if (name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
                            {
                                string[] names = new string[] { "4-7", "12-15", "18-21", "19-22", "32-35", "0-2-3", "0-2-3", "25-26-28-29", "25-26-28-29" };
                                foreach (var item in names)
                                {
                                    DeleteBet(GameObject.Find(item).GetComponent<ButtonMouseEvent>(), len / names.Length);
                                }
                            }
                            else if (name == "0-3-12-15-32-35-26")
                            {
                                string[] names = new string[] { "26", "0-3", "12-15", "32-35" };
                                foreach (var item in names)
                                {
                                    DeleteBet(GameObject.Find(item).GetComponent<ButtonMouseEvent>(), len / names.Length);
                                }
                            }
                            #endregion
                        }
                    }
                } 
                // Refreshes the tooltip after the click so it shows the new stake, except for the
                // four big group spots.
                if (name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26")
                {
                    updateToolTip();
                }
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin != eAutoSpin.NONE)
            {
                return;
            }

            if (Globals.boolInteractable)
            {
                if (StopBall.tempObjTrophy != null)
                {
                    StopBall.tempObjTrophy.SetActive(false);
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        StopBall.m_stopBall.M_canvasTrophy.SetActive(false);
                    }
                }

                if (!RouletteMainScript.DeleteBetFlag)
                {
                    // For a tier group the shared ChipSelected is scaled up by the group size for
                    // the length of this handler, and the matching branch below divides it back.
                    // Because it is a static value, every path here must restore it.
                    if (this.gameObject.tag == "TiersGroup")
                    {
                        #region IfElse
                        if (this.name == "5-8-10-11-13-16-23-24-27-30-33-36")
                        {
                            RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected * 6;
                        }
                        else if (this.name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
                        {
                            RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected * 9;
                        }
                        else if(this.name == "0-3-12-15-32-35-26")
                        {
                            RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected * 4;
                        }
                        else
                        {
                            RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected * 5;
                        }
                        #endregion
                    }

                    // n is the stake that would remain. For example, with CurrentBet 30, chip 10
                    // and lowerlimit 10, successive clicks give n = 20 and then 10, both of which
                    // stay at or above the minimum. The next click gives n = 0 and removes the
                    // remaining 10.
                    int n = CurrentBet - RouletteMainScript.ChipSelected;

                    if (n >= lowerlimit)
                    {
                        // A stake already at the minimum is not reduced here. Only a stake above
                        // lowerlimit loses one chip.
                        if (CurrentBet > lowerlimit)
                        {
                            if (Globals.RouletteStarted)
                            {
                                GetComponent<AudioSource>().PlayOneShot(clip);
                            }
                            // MinusBet records undo and lowers TotalBet for this spot. For a tier
                            // group it also takes ChipSelected divided by the group size off each
                            // sub-bet.
                            MinusBet(RouletteMainScript.ChipSelected);
                            if(name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26")
                            {
                                updateToolTip();
                            }
                        }

                        // Undoes the scaling applied at the start of this handler, so the selected
                        // chip value is correct for the next click. For example, 10 × 6 / 6 gives
                        // 10.
                        if (this.gameObject.tag == "TiersGroup")
                        {
                            #region IfElse
                            if (this.name == "5-8-10-11-13-16-23-24-27-30-33-36")
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 6;
                            }
                            else if (this.name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 9;
                            }
                            else if(this.name == "0-3-12-15-32-35-26")
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 4;
                            }
                            else
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 5;
                            }
                            #endregion
                        }
                    }
                    else if (n <= lowerlimit)
                    {
                        // Falling below the minimum removes everything left on the spot in one
                        // undoable step.
                        if (CurrentBet > 0)
                        {
                            MinusBet(CurrentBet);
                        }
                        if (this.gameObject.tag == "TiersGroup")
                        {
                            #region IfElse
                            if (this.name == "5-8-10-11-13-16-23-24-27-30-33-36")
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 6;
                            }
                            else if (this.name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 9;
                            }
                            else if(this.name == "0-3-12-15-32-35-26")
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 4;
                            }
                            else
                            {
                                RouletteMainScript.ChipSelected = RouletteMainScript.ChipSelected / 5;
                            }
                            #endregion
                        }
                        // A tier group stops here, and only plain spots go on to clear the tier
                        // bets that contain them.
                        if (this.gameObject.tag == "TiersGroup")
                        {
                            return;
                        }
                    }

                    // Outside the American table, taking chips off an ordinary spot also clears
                    // every tier bet built on it. Tier buttons that show no chip are skipped. The
                    // four lists that follow map sub-bet names to their big group spot.
                    if (this.gameObject.tag != "TiersGroup" && !Globals.isAmericanRoullete)
                    {
                        var a = GameObject.Find("TiersButtons").GetComponentsInChildren<Button>();
                        for (int i = 0; i < a.Length - 4; i++)
                        {
                            if (!GameObject.Find(a[i].name).GetComponent<ButtonMouseEvent>().instance)
                            {
                                continue;
                            }
                            var names = a[i].name.Split('-');

                            foreach (var item in names)
                            {
                                if (item == this.gameObject.name)
                                {
                                    DeleteBet(GameObject.Find(a[i].name).GetComponent<ButtonMouseEvent>(), 0, false);
                                }
                            }
                        }

                        string[] check = new string[] { "5-8", "10-11", "13-16", "23-24", "27-30", "33-36" };
                        foreach (string names in check)
                        {
                            if (names == this.gameObject.name)
                            {
                                DeleteBet(GameObject.Find("5-8-10-11-13-16-23-24-27-30-33-36").GetComponent<ButtonMouseEvent>(), 0, false);
                                break;
                            }
                        }

                        check = new string[] { "1", "6-9", "17-20", "14-17", "31-34" };
                        foreach (string names in check)
                        {
                            if (names == this.gameObject.name)
                            {
                                DeleteBet(GameObject.Find("6-9-14-17-17-20-31-34-1").GetComponent<ButtonMouseEvent>(), 0, false);
                                break;
                            }
                        }

                        check = new string[] { "4-7", "12-15", "18-21", "19-22", "32-35", "0-2-3", "0-2-3", "25-26-28-29", "25-26-28-29" };
                        foreach (string names in check)
                        {
                            if (names == this.gameObject.name)
                            {
                                DeleteBet(GameObject.Find("0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35").GetComponent<ButtonMouseEvent>(), 0, false);
                                break;
                            }
                        }


                        check = new string[] { "26", "0-3", "12-15", "32-35"};
                        foreach (string names in check)
                        {
                            if (names == this.gameObject.name)
                            {
                                DeleteBet(GameObject.Find("0-3-12-15-32-35-26").GetComponent<ButtonMouseEvent>(), 0, false);
                                break;
                            }
                        }
                    }
                } 
            }
        }
    }

    /// <summary>
    /// Removes a stake from another spot. With CheckTableOnTier true it takes off a share: a stake
    /// equal to the share is cleared and its chip destroyed, a larger stake is reduced and its chip
    /// redrawn, and a smaller stake is left as it is. With it false the stake is cleared outright,
    /// and a null spot is ignored. This method never touches the undo stacks or Globals.TotalBet,
    /// so the caller is responsible for those.
    /// </summary>
    void DeleteBet(ButtonMouseEvent buttonMouseEvent, int Chipcurrentvalue, bool CheckTableOnTier = true)
    {
        if (CheckTableOnTier)
        {
            if (Chipcurrentvalue == buttonMouseEvent.CurrentBet)
            {
                buttonMouseEvent.CurrentBet = 0;

                for (int i = 0; i < Globals.m_looseObj.Count; i++)
                {
                    if (Globals.m_looseObj[i].LooseObj == buttonMouseEvent.instance)
                    {
                        Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
                    }
                }

                for (int i = 0; i < Globals.m_winObj.Count; i++)
                {
                    if (Globals.m_winObj[i].WinObj == buttonMouseEvent.instance)
                    {
                        Globals.m_winObj.Remove(Globals.m_winObj[i]);
                    }
                }

                RouletteMainScript.CoinInstances.Remove(buttonMouseEvent.instance);
                Destroy(buttonMouseEvent.instance);
                buttonMouseEvent.instance = null;
            }
            else if (buttonMouseEvent.CurrentBet > Chipcurrentvalue)
            {
                buttonMouseEvent.CurrentBet -= Chipcurrentvalue;

                // The chip prefab is chosen from the reduced stake, so the shown chip's sprite
                // matches the new amount.
                GameObject gameObj = buttonMouseEvent.getGameObjectToBeInstantiated();
                #region InstanceChange
                // If the spot already shows a chip, only its sprite and amount text are updated.
                // Otherwise a new chip is created and parented according to tag and layout.
                if (buttonMouseEvent.instance)
                {
                    buttonMouseEvent.instance.transform.Find("ChipImage").GetComponent<Image>().sprite = gameObj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                    buttonMouseEvent.instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(buttonMouseEvent.CurrentBet);
                }
                else
                {
                    buttonMouseEvent.instance = buttonMouseEvent.Instantiation(buttonMouseEvent.getGameObjectToBeInstantiated());

                    if (buttonMouseEvent.instance != null)
                    {
                        if (buttonMouseEvent.tag == "TiersGroup")
                        {
                            if (Globals.isMobile && !Globals.isAmericanRoullete)
                            {
                                buttonMouseEvent.instance.transform.SetParent(GameObject.Find("TierImage").transform, false);
                            }
                        }
                        else if (Globals.isMobile && !Globals.isAmericanRoullete)
                        {
                            buttonMouseEvent.instance.transform.SetParent(RouletteMainScript.coinInstancesContainer.transform, false);
                        }
                        else
                        {
                            buttonMouseEvent.instance.transform.SetParent(RouletteMainScript.coinInstancesContainer.transform);
                        }

                        buttonMouseEvent.instance.transform.Find("ChipImage").GetComponent<Image>().sprite = gameObj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                        buttonMouseEvent.instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(buttonMouseEvent.CurrentBet);

                        // The new chip joins the loose animation list with this spot's loose
                        // speed.
                        Globals.LooseObjs obj;
                        obj.m_sped = buttonMouseEvent.m_looseSpeed;
                        obj.LooseObj = buttonMouseEvent.instance;
                        Globals.m_looseObj.Add(obj);
                    }
                }
                #endregion
            }
        }
        else
        {
            if (buttonMouseEvent != null)
            {
                buttonMouseEvent.CurrentBet = 0;

                for (int i = 0; i < Globals.m_looseObj.Count; i++)
                {
                    if (Globals.m_looseObj[i].LooseObj == buttonMouseEvent.instance)
                    {
                        Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
                    }
                }

                for (int i = 0; i < Globals.m_winObj.Count; i++)
                {
                    if (Globals.m_winObj[i].WinObj == buttonMouseEvent.instance)
                    {
                        Globals.m_winObj.Remove(Globals.m_winObj[i]);
                    }
                }

                RouletteMainScript.CoinInstances.Remove(buttonMouseEvent.instance);
                Destroy(buttonMouseEvent.instance);
                buttonMouseEvent.instance = null;
            }
        }
    }

    /// <summary>
    /// Returns the amount to place for a left click. If the current stake plus the selected chip
    /// stays below the minimum, a message is shown and the minimum itself is returned. Otherwise
    /// the selected chip is returned. For example, with lowerlimit 10, CurrentBet 0 and chip 5, it
    /// returns 10. With CurrentBet 10 it returns 5.
    /// </summary>
    public int CheckBetLimit()
    {
        if ((CurrentBet + RouletteMainScript.ChipSelected) < lowerlimit)
        {
            MessageBox.Show("Lower Limit is " + lowerlimit);
            return (int)lowerlimit;
        }
        else
        {
            return RouletteMainScript.ChipSelected;
        }
    }

    /// <summary>
    /// Takes an amount off this stake, but only when the stake covers it. ChipBool true records the
    /// change on the undo stacks and lowers TotalBet. ChipBool false is used for sub-bets, so only
    /// the visible stake changes and the total is not counted twice. For a tier spot the amount is
    /// then spread over the sub-bets, even when this spot's own stake was too small.
    /// </summary>
    private void MinusBet(int ChipSelectedNew, bool ChipBool = true)
    {
        if (CurrentBet >= ChipSelectedNew)
        {
            if (ChipBool)
            {
                Globals.StackTag.Push(this.gameObject.tag);
                Globals.stackUndo.Push(this);
                Globals.stackUndoVal.Push(-ChipSelectedNew);

                Globals.TotalBet -= ChipSelectedNew;
            }
            CurrentBet -= ChipSelectedNew;

            // Chosen before the zero check, so it is null when the stake reaches 0, and in that
            // case it goes unused.
            GameObject gameObj = getGameObjectToBeInstantiated();

            // An emptied spot loses its chip. It is removed from both animation lists and from
            // CoinInstances, then destroyed.
            if (CurrentBet == 0)
            {
                for (int i = 0; i < Globals.m_looseObj.Count; i++)
                {
                    if (Globals.m_looseObj[i].LooseObj == instance)
                    {
                        Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
                    }
                }

                for (int i = 0; i < Globals.m_winObj.Count; i++)
                {
                    if (Globals.m_winObj[i].WinObj == instance)
                    {

                        Globals.m_winObj.Remove(Globals.m_winObj[i]);
                    }
                }

                RouletteMainScript.CoinInstances.Remove(instance);
                Destroy(instance);
                instance = null;
            }
            #region InstanceChange
            // A remaining stake keeps a chip on the table. One is created if missing, otherwise
            // its sprite and text are refreshed, and undo is enabled.
            if (CurrentBet > 0)
            {
                if (instance == null)
                {
                    instance = Instantiation(gameObj);
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        instance.transform.SetParent(RouletteMainScript.coinInstancesContainer.transform, false);
                    }
                    else
                    {
                        instance.transform.SetParent(RouletteMainScript.coinInstancesContainer.transform);
                    }
                    instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(CurrentBet);

                    Globals.LooseObjs obj;
                    obj.m_sped = m_looseSpeed;
                    obj.LooseObj = instance;
                    Globals.m_looseObj.Add(obj);

                    RouletteMainScript.CoinInstances.Add(instance);
                }
                else
                {
                    instance.transform.Find("ChipImage").GetComponent<Image>().sprite = gameObj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                    instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(CurrentBet);
                }
                RouletteMainScript.m_roulMainScript.m_undo.interactable = true;
            }
            #endregion

            // With the table empty, the controls return to their starting state, the same way the
            // delete path above does.
            if (Globals.TotalBet == 0)
            {
                RouletteMainScript.m_roulMainScript.m_lastbeButtont.gameObject.SetActive(true);
                RouletteMainScript.m_roulMainScript.m_doubleUp.gameObject.SetActive(false);
                RouletteMainScript.m_roulMainScript.m_doubleUp.interactable = false;
                RouletteMainScript.m_roulMainScript.m_lastbeButtont.interactable = RouletteMainScript.m_roulMainScript.isLastBetAvailable();
                RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
                RouletteMainScript.m_roulMainScript.m_reset.interactable = false;
                RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = false;
                RouletteMainScript.m_roulMainScript.objPlay.GetComponent<Button>().interactable = false;
            }
        }

        #region IfAreaElseIf
        // Each sub-bet receives the amount divided by the group's sub-bet count, the reverse of
        // PlaceBet's fan-out. For example, with the 6-part group and 60 removed, each sub-bet
        // loses 10. In the 9-part group, names listed twice lose their share twice.
        if (this.gameObject.tag == "TiersGroup")
        {
            if (name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26")
            {
                var names = this.name.Split('-');

                foreach (var item in names)
                {
                    // The split names of a plain tier spot are single table numbers, each found by
                    // object name.
                    GameObject.Find(item).GetComponent<ButtonMouseEvent>().MinusBet(ChipSelectedNew / 5, false);
                }
            }
            else if (name == "5-8-10-11-13-16-23-24-27-30-33-36")
            {
                string[] names = new string[] { "5-8", "10-11", "13-16", "23-24", "27-30", "33-36" };
                foreach (var item in names)
                {
                    GameObject.Find(item).GetComponent<ButtonMouseEvent>().MinusBet(ChipSelectedNew / 6, false);
                }
            }
            else if (name == "6-9-14-17-17-20-31-34-1")
            {
                string[] names = new string[] { "1", "6-9", "17-20", "14-17", "31-34" };
                foreach (var item in names)
                {
                    GameObject.Find(item).GetComponent<ButtonMouseEvent>().MinusBet(ChipSelectedNew / 5, false);
                }
            }
            else if (name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
            {
                string[] names = new string[] { "4-7", "12-15", "18-21", "19-22", "32-35", "0-2-3", "0-2-3", "25-26-28-29", "25-26-28-29" };
                foreach (var item in names)
                {
                    GameObject.Find(item).GetComponent<ButtonMouseEvent>().MinusBet(ChipSelectedNew / 9, false);
                }
            }
            else if (name == "0-3-12-15-32-35-26")
            {
                string[] names = new string[] { "26", "0-3", "12-15", "32-35" };
                foreach (var item in names)
                {
                    GameObject.Find(item).GetComponent<ButtonMouseEvent>().MinusBet(ChipSelectedNew / 4, false);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds chip to this stake if the stake plus the selected chip plus PreviousBet stays within
    /// upperLimit. StackInsert true records undo and adds to TotalBet. StackInsert false is the
    /// fan-out call for sub-bets, which only changes their visible stake. For example, with
    /// CurrentBet 90, chip 10, PreviousBet 0 and upperLimit 100, the test gives 100 ≤ 100, so the
    /// bet is placed.
    /// </summary>
    public void PlaceBet(float lowerLimit, float upperLimit, int chip, bool StackInsert = true)
    {
        // Fan-out calls skip the click handler, so PreviousBet for this sub-bet's numbers is read
        // here.
        if (!StackInsert)
        {
            PreviousBetIndex = RouletteManager.roulette_index(tupple, gameObjectArray);
            PreviousBet = RouletteManager.RouletteBets[PreviousBetIndex];
        }
        if ((CurrentBet + (RouletteMainScript.ChipSelected + PreviousBet)) <= upperLimit)
        {
            // Stores the last placement in RouletteMainScript.
            RouletteMainScript.recordedChipValue = chip;
            RouletteMainScript.recordedBetButton = this;
            if (StackInsert)
            {
                Globals.StackTag.Push(this.gameObject.tag);
                Globals.stackUndo.Push(this);
                Globals.stackUndoVal.Push(chip);
                Globals.TotalBet += chip;
            }
            CurrentBet += chip;

            if (CurrentBet > 0)
            {
                // The chip prefab is picked from the new total, so a stake of 15 shows the chip
                // from slot 2 of chips.
                GameObject gameObj = getGameObjectToBeInstantiated();
                if (instance == null)
                {
                    instance = Instantiation(gameObj);

                    // Tier chips are always parented under TierImage, keeping local placement, on
                    // every layout.
                    if (this.gameObject.tag == "TiersGroup")
                    {
                        Debug.Log("TiersGroup enter");
                        if (!Globals.isMobile || Globals.isAmericanRoullete)
                        {
                            instance.transform.SetParent(GameObject.Find("TierImage").transform, false);
                        }
                        else if (Globals.isMobile && !Globals.isAmericanRoullete)
                        {
                            instance.transform.SetParent(GameObject.Find("TierImage").transform, false);
                        }
                    }
                    else if (!Globals.isMobile || Globals.isAmericanRoullete)
                    {
                        // SetParent without a second argument keeps the world transform and so
                        // changes local scale. Scale is reset to 1 afterwards so desktop chips
                        // keep their size.
                        instance.transform.SetParent(RouletteMainScript.coinInstancesContainer.transform);
                        instance.transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        instance.transform.SetParent(RouletteMainScript.coinInstancesContainer.transform, false);
                    }
                    instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(CurrentBet);

                    // Each new chip is registered in the loose animation list and in
                    // CoinInstances. The removal paths and DestroyAllAt take it back out of these
                    // lists.
                    Globals.LooseObjs obj;
                    obj.m_sped = m_looseSpeed;
                    obj.LooseObj = instance;
                    Globals.m_looseObj.Add(obj);

                    RouletteMainScript.CoinInstances.Add(instance);
                }
                else
                {
                    instance.transform.Find("ChipImage").GetComponent<Image>().sprite = gameObj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                    instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(CurrentBet);
                }

                #region IfAreaElseIf
                // A tier spot places one selected chip on every sub-bet it names, passing its own
                // limits. A name listed twice gets two chips, which matches the duplicate removals
                // in MinusBet and in the delete path.
                if (this.gameObject.tag == "TiersGroup")
                {
                    if (name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26")
                    {
                        Debug.Log(RouletteMainScript.ChipSelected);
                        var names = this.name.Split('-');
                        foreach (var item in names)
                        {
                            GameObject.Find(item).GetComponent<ButtonMouseEvent>().PlaceBet(lowerlimit, upperlimit, RouletteMainScript.ChipSelected, false);
                        }
                    }
                    else if (name == "5-8-10-11-13-16-23-24-27-30-33-36")
                    {
                        string[] names = new string[] { "5-8", "10-11", "13-16", "23-24", "27-30", "33-36" };
                        foreach (var item in names)
                        {
                            GameObject.Find(item).GetComponent<ButtonMouseEvent>().PlaceBet(lowerlimit, upperlimit, RouletteMainScript.ChipSelected, false);
                        }
                    }
                    else if (name == "6-9-14-17-17-20-31-34-1")
                    {
                        string[] names = new string[] { "1", "6-9", "17-20", "14-17", "31-34" };
                        foreach (var item in names)
                        {
                            GameObject.Find(item).GetComponent<ButtonMouseEvent>().PlaceBet(lowerlimit, upperlimit, RouletteMainScript.ChipSelected, false);
                        }
                    }
                    else if (name == "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
                    {
                        string[] names = new string[] { "4-7", "12-15", "18-21", "19-22", "32-35", "0-2-3", "0-2-3", "25-26-28-29", "25-26-28-29" };
                        foreach (var item in names)
                        {
                            GameObject.Find(item).GetComponent<ButtonMouseEvent>().PlaceBet(lowerlimit, upperlimit, RouletteMainScript.ChipSelected, false);
                        }
                    }
                    else if (name == "0-3-12-15-32-35-26")
                    {
                        string[] names = new string[] { "26", "0-3", "12-15", "32-35" };
                        foreach (var item in names)
                        {
                            GameObject.Find(item).GetComponent<ButtonMouseEvent>().PlaceBet(lowerlimit, upperlimit, RouletteMainScript.ChipSelected, false);
                        }
                    }
                }
                #endregion
            }
        }
        else
        {
            // Over the upper limit: nothing changes, and the error is shown in a message box.
            Globals.Server_Error = "Your Upper Limt is " + upperLimit;
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// Turns a name such as "0-3" into {0, 3} and a single number such as "26" into {26}. An empty
    /// name gives an empty array.
    /// </summary>
    public int[] GameObjectNameToArray(GameObject currentGameObject)
    {
        int[] m;

        List<int> list = new List<int>();
        string a = currentGameObject.name;
        if (a != string.Empty)
        {
            list = a.Split('-').Select(Int32.Parse).ToList();
        }

        m = new int[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            m[i] = (int)list[i];
        }
        return m;
    }

    /// <summary>
    /// Picks the chip prefab for the current stake by testing the largest denomination divisor
    /// first: 5000, 2000, 1000, 500, 100, 50, 10, 5, 2 and then 1. For example, 1500 is not a
    /// multiple of 5000, 2000 or 1000 but is one of 500, so it uses chips[6]. 7 falls through to
    /// chips[0]. It returns null for a stake of 0 or less.
    /// </summary>
    public GameObject getGameObjectToBeInstantiated()
    {
        if (CurrentBet > 0)
        {
            if (CurrentBet % 5000 == 0)
            {
                // Before returning a prefab, the image on its second child is set to
                // CoinYellowImg, so every chip created from it shows that sprite.
                RouletteMainScript.chips[9].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[9];
            }
            else if (CurrentBet % 2000 == 0)
            {
                RouletteMainScript.chips[8].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[8];
            }
            else if (CurrentBet % 1000 == 0)
            {
                RouletteMainScript.chips[7].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[7];
            }
            else if (CurrentBet % 500 == 0)
            {
                RouletteMainScript.chips[6].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[6];
            }
            else if (CurrentBet % 100 == 0)
            {
                RouletteMainScript.chips[5].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[5];
            }
            else if (CurrentBet % 50 == 0)
            {
                RouletteMainScript.chips[4].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[4];
            }
            else if (CurrentBet % 10 == 0)
            {
                RouletteMainScript.chips[3].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[3];
            }
            else if (CurrentBet % 5 == 0)
            {
                RouletteMainScript.chips[2].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[2];
            }
            else if (CurrentBet % 2 == 0)
            {
                RouletteMainScript.chips[1].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[1];
            }
            else if (CurrentBet % 1 == 0)
            {
                RouletteMainScript.chips[0].transform.GetChild(1).GetComponent<Image>().sprite = RouletteMainScript.m_roulMainScript.CoinYellowImg;
                return RouletteMainScript.chips[0];
            }
        }
        return null;
    }

    /// <summary>
    /// Creates the chip object for this spot from the given prefab. First, DestroyAllAt removes the
    /// current chip from all lists and destroys it, so only one chip exists per spot. A null prefab
    /// returns null after that cleanup.
    /// </summary>
    public GameObject Instantiation(GameObject toBeInstanciated)
    {
        DestroyAllAt();
        GameObject instance2;

        if (toBeInstanciated != null)
        {
            if (Globals.isMobile && !Globals.isAmericanRoullete)
            {
                // The mobile European layout positions by this spot's local position. Other
                // layouts use the world position.
                instance2 = Instantiate(toBeInstanciated, this.gameObject.transform.localPosition, Quaternion.identity);
            }
            else
            {
                instance2 = Instantiate(toBeInstanciated, this.gameObject.transform.position, Quaternion.identity);
            }

            // Tier chips are shrunk to 0.5 on mobile, kept at full size in the desktop zoom view,
            // and set to 0.35 × 0.29 otherwise. The clone is tagged "TiersGroup", so WinInsatnce
            // can choose its parent.
            if (this.gameObject.tag == "TiersGroup")
            {
                if (Globals.isMobile && !Globals.isAmericanRoullete)
                {
                    instance2.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
                }
                else
                {
                    if (RouletteMainScript.m_roulMainScript.TierZoomBoolVal)
                    {
                        instance2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        instance2.GetComponent<RectTransform>().localScale = new Vector3(0.35f, 0.29f, 0.35f);
                    }
                }
                instance2.tag = "TiersGroup";
            }
            else
            {
                instance2.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            }
            return instance2;
        }
        return null;
    }

    /// <summary>
    /// Turns this spot's chip into a winning chip. On desktop or American layouts it is moved under
    /// the tier or win container, with z set to 1. Its first child image is switched on, and the
    /// chip moves from the loose animation list to the win list with this spot's win speed. It
    /// needs instance to be non-null.
    /// </summary>
    public GameObject WinInsatnce()
    {
        if (!Globals.isMobile || Globals.isAmericanRoullete)
        {
            if (instance.tag == "TiersGroup")
            {
                instance.transform.SetParent(GameObject.Find("TierImageDesktop").transform);
            }
            else
            {
                instance.transform.SetParent(RouletteMainScript.m_roulMainScript.WinCoinInstancesContainer.transform);
            }
        }
        if (!Globals.isMobile || Globals.isAmericanRoullete)
        {
            if (Globals.isMobile && !Globals.isAmericanRoullete)
            {
                instance.transform.position = new Vector3(instance.transform.position.x, instance.transform.position.y, instance.transform.position.z);
            }
            else
            {
                instance.transform.position = new Vector3(instance.transform.position.x, instance.transform.position.y, 1f);
            }
        }
        Image image = instance.transform.GetChild(0).GetComponent<Image>();
        image.gameObject.SetActive(true);

        Globals.WinObjs obj;
        obj.m_sped = m_winspeed;
        obj.WinObj = instance;
        Globals.m_winObj.Add(obj);

        for (int i = 0; i < Globals.m_looseObj.Count; i++)
        {
            if (Globals.m_looseObj[i].LooseObj == instance)
            {
                Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
                break;
            }
        }
        return instance;
    }

    /// <summary>
    /// Removes the current chip from each animation list and from CoinInstances, then destroys it.
    /// Only the first matching entry in each animation list is removed.
    /// </summary>
    public void DestroyAllAt()
    {
        for (int i = 0; i < Globals.m_looseObj.Count; i++)
        {
            if (Globals.m_looseObj[i].LooseObj == instance)
            {
                Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
                break;
            }
        }

        for (int i = 0; i < Globals.m_winObj.Count; i++)
        {
            if (Globals.m_winObj[i].WinObj == instance)
            {
                Globals.m_winObj.Remove(Globals.m_winObj[i]);
                break;
            }
        }

        RouletteMainScript.CoinInstances.Remove(instance);
        Destroy(instance);
    }

    /// <summary>
    /// Reverse of the tag mapping in Start. It returns null for sizes with no tag, and a size of 1
    /// always maps to "Straight-up", because TiersGroup shares that size.
    /// </summary>
    public static string getTag(int tupple)
    {
        switch (tupple)
        {
            case 1:
                return "Straight-up";
            case 2:
                return "Split";
            case 3:
                return "Street";
            case 4:
                return "Corner";
            case 5:
                return "Five line";
            case 6:
                return "Six line";
            case 12:
                return "Dozen";
            case 18:
                return "Outer";
        }
        return null;
    }

    /// <summary>
    /// Releasing the pointer hides the tooltip on the mobile European layout and clears its text on
    /// the other layouts.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            RouletteMainScript.m_roulMainScript.showTooltip = false;
        }
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
        }
        else
        {
            RouletteMainScript.m_roulMainScript.m_ShowToolTipText.text = string.Empty;
        }
    }

    /// <summary>
    /// Only on the mobile European layout, pressing shows the tooltip, and only for tier spots
    /// other than the four big groups. Every other spot hides it.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            #region IfAreaElseIf
            if (name != "5-8-10-11-13-16-23-24-27-30-33-36" && name != "6-9-14-17-17-20-31-34-1" && name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" && name != "0-3-12-15-32-35-26" && this.gameObject.tag == "TiersGroup")
            {
                RouletteMainScript.m_roulMainScript.showTooltip = true;
            }
            else
            {
                RouletteMainScript.m_roulMainScript.showTooltip = false;
            }
            #endregion
        }
    }
}
