/*
 * Handles clicks on one number of the single-digit grid backed by DoubleMainSCript.FsingleNumber,
 * keyed by the object's name. It follows the double-grid button: a left click adds a stake when
 * Globals.isbetplace is set and removes one otherwise. Each change updates TotalBet,
 * doublebetCount and the undo list, and GUIUpdate then redraws the stake badge. Instances register
 * themselves in a static array of ten so other code can reach them by index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Kimaya;
using UnityEngine.EventSystems;

public class DoubleJPFsingleBetbuttonScript : MonoBehaviour, IPointerDownHandler
{
  
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    // Start is called before the first frame update
    void Start()
    {
        currentButton = Int32.Parse(this.gameObject.name);
        ButtonImageTransform = this.transform.Find("BetInsterImage");
        m_win = transform.Find("WinImage");
        GUIUpdate();
        m_DoubleJPFsingleBetbuttonScript[currentButton] = this;
    }
    public void GUIUpdate()
    {
        currentButton = Int32.Parse(this.gameObject.name);
        // Object names must parse to 0 through 9, the size of the registry array.
        m_DoubleJPFsingleBetbuttonScript[currentButton] = this;
        // The badge shows only while the number holds a stake, and the win marker, when found, is
        // hidden on every refresh.
        ButtonImageTransform.gameObject.SetActive(DoubleMainSCript.FsingleNumber[currentButton] == 0 ? false : true);
        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = DoubleMainSCript.FsingleNumber[currentButton].ToString();
        ButtonImageTransform.Find("BetNumber").GetComponent<Text>().text = this.gameObject.name;
        if (m_DoubleJPFsingleBetbuttonScript[Int32.Parse(this.gameObject.name)] != null && m_DoubleJPFsingleBetbuttonScript[Int32.Parse(this.gameObject.name)].m_win != null && m_DoubleJPFsingleBetbuttonScript[Int32.Parse(this.gameObject.name)].m_win.gameObject != null)
        {
            m_DoubleJPFsingleBetbuttonScript[Int32.Parse(this.gameObject.name)].m_win.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Shared by all instances; slot i holds the button named i.
    /// </summary>
    public static DoubleJPFsingleBetbuttonScript[] m_DoubleJPFsingleBetbuttonScript = new DoubleJPFsingleBetbuttonScript[10];
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Globals.boolInteractable)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        // Checked before both branches, so with no chip selected a left click neither adds nor
        // removes.
        if (DoubleMainSCript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        else if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace)
        {
            // The amount is either the chip or the raised minimum m_doubleFSingleMinLimit, and the
            // balance must cover it.
            int tempcunit = CheckBetLimit();
            if (DoubleMainSCript.Balance >= tempcunit)
            {
                // The maximum test adds chipSelected, not tempcunit.
                if ((DoubleMainSCript.FsingleNumber[currentButton] + DoubleMainSCript.chipSelected) > Globals.m_doubleFSingleMaxLimit)
                {
                    Globals.Server_Error = "You Reached to " + Globals.m_doubleFSingleMaxLimit;
                    MessageBox.Show(Globals.Server_Error);
                }
                else
                {
                    // A first stake on an empty number takes a doublebetCount slot. At the limit
                    // the click returns before GUIUpdate.
                    if (DoubleMainSCript.FsingleNumber[currentButton] == 0)
                    {
                        if (Globals.doublebetCount == Globals.doublebetCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached";
                            MessageBox.Show(Globals.Server_Error);
                            return;
                        }
                        else
                        {
                            Globals.doublebetCount++;
                        }
                    }
                    DoubleMainSCript.FsingleNumber[currentButton] += tempcunit;
                    DoubleMainSCript.TotalBet += tempcunit;
                    DoubleChanceSound.objDoubleChanceSound.BetClick();
                    // The undo entry stores this object's tag, the index and the amount added.
                    DoubleMainSCript.AddToDoubleUndo(new string[] { this.tag }, new[] { currentButton }, new[] { tempcunit });
                }
            }
            else
            {
                Globals.Server_Error = "Low Points";
                MessageBox.Show(Globals.Server_Error);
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
            // Remove mode compares with m_doubleDoubleMinLimit. One chip comes off when at least
            // that much remains; otherwise the whole stake does. With a minimum of 5 and a chip of
            // 10, a stake of 12 is cleared.
            int Checkbetvalue = DoubleMainSCript.FsingleNumber[currentButton] - DoubleMainSCript.chipSelected;
            if (Checkbetvalue >= Globals.m_doubleDoubleMinLimit)
            {
                MinusBet(DoubleMainSCript.chipSelected);
            }
            else if(Checkbetvalue <= Globals.m_doubleDoubleMaxLimit)
            {
                if (DoubleMainSCript.FsingleNumber[currentButton] <= 0)
                    return;
                MinusBet(DoubleMainSCript.FsingleNumber[currentButton]);

            }
        }
        GUIUpdate();
    }
    /// <summary>
    /// Skipped when bet exceeds the stake. Records the negative amount before changing the stake,
    /// and frees a doublebetCount slot whenever the stake ends at zero.
    /// </summary>
    void MinusBet(int bet)
    {
        if (DoubleMainSCript.FsingleNumber[currentButton] >= bet)
        {
            DoubleMainSCript.AddToDoubleUndo(new string[] { this.tag }, new[] { currentButton }, new int[] { -(bet) });
            DoubleMainSCript.FsingleNumber[currentButton] -= bet;
            DoubleMainSCript.TotalBet -= bet;
            if (DoubleMainSCript.FsingleNumber[currentButton] == 0)
            {
                Globals.doublebetCount--;
            }
        }
    }
    /// <summary>
    /// Example: with a minimum of 10, a stake of 0 and a chip of 5, the sum 5 is below 10, so 10 is
    /// returned after the message.
    /// </summary>
    private int CheckBetLimit()
    {
        if (DoubleMainSCript.FsingleNumber[currentButton] + DoubleMainSCript.chipSelected < Globals.m_doubleFSingleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_doubleFSingleMinLimit);
            return (int)Globals.m_doubleFSingleMinLimit;
        }
        return DoubleMainSCript.chipSelected;

    }
}
