/*
 * Handles clicks on one number of the double bet grid, whose object name is its index into
 * DoubleMainSCript.DoubleNumber. A left click adds a stake or takes one off, depending on
 * Globals.isbetplace. Each change updates TotalBet, the shared Globals.doublebetCount and the undo
 * list kept by DoubleMainSCript. GUIUpdate then redraws the stake badge and registers this button
 * in DoubleMainSCript.m_DoubleJPBetbuttonScript, so other scripts can refresh it by index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Kimaya;
using UnityEngine.EventSystems;

public class DoubleJPBetbuttonScript : MonoBehaviour, IPointerDownHandler
{
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    // Start is called before the first frame update
    void Start()
    {
        // The name must parse as an integer or Int32.Parse throws, and GUIUpdate needs both child
        // lookups to be done first.
        currentButton = Int32.Parse(this.gameObject.name);
        ButtonImageTransform = this.transform.Find("BetInsterImage");
        m_win = transform.Find("WinImage");
        GUIUpdate();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // While betting is closed, every click is refused with a message.
        if (!Globals.boolInteractable)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace)
        {
            Debug.Log("BET PLUS");
            // This is usually the selected chip, but it is raised to the minimum limit when the
            // number would otherwise stay below that limit.
            int tempcunit = CheckBetLimit();
            if (DoubleMainSCript.Balance >= tempcunit)
            {
                // The maximum is tested with chipSelected, so a raise to the minimum from
                // CheckBetLimit is not part of this sum.
                if ((DoubleMainSCript.DoubleNumber[currentButton] + DoubleMainSCript.chipSelected) > Globals.m_doubleDoubleMaxLimit)
                {
                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.m_doubleDoubleMaxLimit);
                }

                else
                {
                    // doublebetCount counts numbers that hold a stake, so only a first stake on an
                    // empty number uses a slot. At the limit the click returns without GUIUpdate.
                    if (DoubleMainSCript.DoubleNumber[currentButton] == 0)
                    {
                        if (Globals.doublebetCount == Globals.doublebetCountLimit)
                        {
                            MessageBox.Show(Globals.Server_Error = "Bet Limit reached");
                            return;
                        }
                        else
                        {
                            Globals.doublebetCount++;
                        }
                    }
                    DoubleChanceSound.objDoubleChanceSound.BetClick();

                    DoubleMainSCript.DoubleNumber[currentButton] += tempcunit;
                    DoubleMainSCript.TotalBet += tempcunit;
                    // The undo entry records this object's tag, the number's index and the amount
                    // added.
                    DoubleMainSCript.AddToDoubleUndo(new string[] { this.tag }, new[] { currentButton }, new int[] { tempcunit });
                }
            }
            else
            {
                MessageBox.Show(Globals.Server_Error = "Low Points");
            }
        }

        else if (eventData.button == PointerEventData.InputButton.Left && !Globals.isbetplace)
        {
            Debug.Log("BET MINUS");
            if (DoubleMainSCript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Right)
            {
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show(Globals.Server_Error);
                return;
            }
            // Remove mode takes off one chip when at least m_doubleDoubleMinLimit would remain.
            // Otherwise, if the difference is not above the maximum, it takes off the whole stake.
            // With a minimum of 5 and a chip of 5, a stake of 12 drops to 7, while a stake of 7 is
            // cleared.
            int Checkbetvalue = DoubleMainSCript.DoubleNumber[currentButton] - DoubleMainSCript.chipSelected;
            if (Checkbetvalue >= Globals.m_doubleDoubleMinLimit)
            {
                MinusBet(DoubleMainSCript.chipSelected);

            }
            else if (Checkbetvalue <= Globals.m_doubleDoubleMaxLimit)
            {
                if (DoubleMainSCript.DoubleNumber[currentButton] <= 0)
                    return;

                MinusBet(DoubleMainSCript.DoubleNumber[currentButton]);
            }
        }
        // Runs after both adding and removing, so the badge matches the new stake.
        GUIUpdate();
    }

    /// <summary>
    /// Does nothing when bet exceeds the stake. The undo entry holds the negative amount, and the
    /// number frees its doublebetCount slot when its stake reaches zero.
    /// </summary>
    void MinusBet(int bet)
    {
        if (DoubleMainSCript.DoubleNumber[currentButton] >= bet)
        {
            DoubleMainSCript.AddToDoubleUndo(new string[] { this.tag }, new[] { currentButton }, new int[] { -bet });
            DoubleMainSCript.DoubleNumber[currentButton] -= bet;
            DoubleMainSCript.TotalBet -= bet;
            if (bet > 0 && DoubleMainSCript.DoubleNumber[currentButton] == 0)
            {
                Globals.doublebetCount--;
            }
        }
    }
    /// <summary>
    /// Example: with a minimum of 5, a chip of 1 on an empty number returns 5 and shows the
    /// lower-limit message.
    /// </summary>
    private int CheckBetLimit()
    {
        if (DoubleMainSCript.DoubleNumber[currentButton] + DoubleMainSCript.chipSelected < Globals.m_doubleDoubleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_doubleDoubleMinLimit);
            return (int)Globals.m_doubleDoubleMinLimit;
        }
        return DoubleMainSCript.chipSelected;

    }
    public void GUIUpdate()
    {
        // Re-parses the name and re-registers, so a call from another script works on this
        // button's own index.
        currentButton = Int32.Parse(this.gameObject.name);
        DoubleMainSCript.m_DoubleJPBetbuttonScript[currentButton] = this;
        // The badge is hidden when the stake is 0, and the win marker, when found, is hidden on
        // every refresh.
        ButtonImageTransform.gameObject.SetActive(DoubleMainSCript.DoubleNumber[currentButton] == 0 ? false : true);
        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = DoubleMainSCript.DoubleNumber[currentButton].ToString();
        ButtonImageTransform.Find("BetNumber").GetComponent<Text>().text = this.gameObject.name;
        if (DoubleMainSCript.m_DoubleJPBetbuttonScript[Int32.Parse(this.gameObject.name)] != null && DoubleMainSCript.m_DoubleJPBetbuttonScript[Int32.Parse(this.gameObject.name)].m_win != null && DoubleMainSCript.m_DoubleJPBetbuttonScript[Int32.Parse(this.gameObject.name)].m_win.gameObject != null)
        {
            DoubleMainSCript.m_DoubleJPBetbuttonScript[Int32.Parse(this.gameObject.name)].m_win.gameObject.SetActive(false);
        }
    }
}
