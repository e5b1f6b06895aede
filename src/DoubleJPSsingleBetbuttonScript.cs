/*
 * Lets a player stake on one of ten single numbers by tapping its button, with the stake for each
 * number kept in the shared DoubleMainSCript.SsingleNumber array. A button's GameObject name is
 * its number, and that number indexes both this array and the static registry of instances. A left
 * tap adds the selected chip when Globals.isbetplace is true and removes it when false. TotalBet,
 * Globals.doublebetCount and the undo history change along with the stake. Paths that do not
 * return early end in GUIUpdate, which redraws the stake badge and hides the win marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DoubleJPSsingleBetbuttonScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// The registry has ten slots indexed by button number, so every button name must parse to 0
    /// through 9 or the store throws IndexOutOfRangeException.
    /// </summary>
    public static DoubleJPSsingleBetbuttonScript[] m_DoubleJPSsingleBetbuttonScript = new DoubleJPSsingleBetbuttonScript[10];
    public int currentButton;

    public Transform ButtonImageTransform;
    public Transform m_win;

    private void Start()
    {
        // int.Parse throws FormatException for a non-numeric name, so the GameObject must be named
        // by its number.
        currentButton = int.Parse(gameObject.name);
        ButtonImageTransform = transform.Find("BetInsterImage");
        m_win = transform.Find("WinImage");
        GUIUpdate();
        m_DoubleJPSsingleBetbuttonScript[currentButton] = this;
    }

    public void GUIUpdate()
    {
        // The name is parsed again on each redraw, so the index always follows the current
        // GameObject name.
        currentButton = int.Parse(gameObject.name);
        m_DoubleJPSsingleBetbuttonScript[currentButton] = this;
        // The badge is shown only when the number carries a stake and is hidden at zero.
        ButtonImageTransform.gameObject.SetActive(DoubleMainSCript.SsingleNumber[currentButton] == 0 ? false : true);
        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = DoubleMainSCript.SsingleNumber[currentButton].ToString();
        ButtonImageTransform.Find("BetNumber").GetComponent<Text>().text = gameObject.name;
        // The slot checked here is this instance's own, set just above, so these checks only guard
        // against a missing WinImage child; each redraw clears the win marker.
        if (m_DoubleJPSsingleBetbuttonScript[int.Parse(gameObject.name)] != null)
        {
            if (m_DoubleJPSsingleBetbuttonScript[int.Parse(gameObject.name)].m_win != null)
            {
                if (m_DoubleJPSsingleBetbuttonScript[int.Parse(gameObject.name)].m_win.gameObject != null)
                {
                    m_DoubleJPSsingleBetbuttonScript[int.Parse(gameObject.name)].m_win.gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // While bets are closed nothing changes, and the method returns before the redraw.
        if (!Globals.boolInteractable)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        // Only left clicks need a chip; other buttons skip both branches below and only redraw.
        if (DoubleMainSCript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show(Globals.Server_Error);
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace == true)
        {
            // bet can be larger than the chip, because it is raised to the minimum when the new
            // total would fall below it.
            int bet = CheckBetLimit();
            // Balance is only compared here and is not reduced; the stake is added to TotalBet
            // instead.
            if (DoubleMainSCript.Balance >= bet)
            {
                // Above the per-number maximum the stake is left unchanged, but the redraw still
                // runs.
                if (DoubleMainSCript.SsingleNumber[currentButton] + DoubleMainSCript.chipSelected > Globals.m_doubleSSingleMaxLimit)
                {
                    Globals.Server_Error = "You Reached to " + Globals.m_doubleSSingleMaxLimit;
                    MessageBox.Show(Globals.Server_Error);
                }
                else
                {
                    // Only a first stake on an empty number takes a slot of the doublebetCount
                    // limit, and topping up uses none; a full count returns before the redraw.
                    if (DoubleMainSCript.SsingleNumber[currentButton] == 0)
                    {
                        if (Globals.doublebetCount == Globals.doublebetCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached";
                            MessageBox.Show(Globals.Server_Error);
                            return;
                        }
                        Globals.doublebetCount++;
                    }
                    DoubleChanceSound.objDoubleChanceSound.BetClick();
                    DoubleMainSCript.SsingleNumber[currentButton] += bet;
                    DoubleMainSCript.TotalBet += bet;
                    // The undo entry records this GameObject's tag, the button number and the
                    // amount added.
                    DoubleMainSCript.AddToDoubleUndo(new string[] { tag }, new int[] { currentButton }, new int[] { bet });
                }
            }
            else
            {
                Globals.Server_Error = "Low Points";
                MessageBox.Show(Globals.Server_Error);
            }
        }
        else
        if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace == false)
        {
            Debug.Log("BET MINUS");
            // While the stake stays at or above the minimum, one chip comes off; otherwise the
            // whole stake is removed. Example: with min 10, chip 10 and stake 15, 5 < 10, so
            // MinusBet(15) leaves 0.
            if (DoubleMainSCript.SsingleNumber[currentButton] - DoubleMainSCript.chipSelected >= Globals.m_doubleSSingleMinLimit)
            {
                MinusBet(DoubleMainSCript.chipSelected);
            }
            else
            {
                if(DoubleMainSCript.SsingleNumber[currentButton] - DoubleMainSCript.chipSelected <= Globals.m_doubleSSingleMaxLimit)
                {
                    // An empty number returns here without a redraw.
                    if (DoubleMainSCript.SsingleNumber[currentButton] <= 0)
                        return;
                    MinusBet(DoubleMainSCript.SsingleNumber[currentButton]);
                }
            }
        }
        GUIUpdate();
    }

    private void MinusBet(int bet)
    {
        // Amounts larger than the stake are ignored, so it never goes negative; when it reaches
        // zero the number gives back its doublebetCount slot, mirroring the increment on a first
        // stake.
        if (DoubleMainSCript.SsingleNumber[currentButton] >= bet)
        {
            DoubleMainSCript.AddToDoubleUndo(new string[] { tag }, new int[] { currentButton }, new int[] { -bet });
            DoubleMainSCript.SsingleNumber[currentButton] -= bet;
            DoubleMainSCript.TotalBet -= bet;
            if (DoubleMainSCript.SsingleNumber[currentButton] == 0)
                Globals.doublebetCount--;
        }
    }

    private int CheckBetLimit()
    {
        // Example: with min 10 and chip 5 on an empty number, 0+5 < 10, so the bet becomes 10 and
        // a message is shown; at stake 10 the total 15 passes and the chip 5 is used.
        if (DoubleMainSCript.SsingleNumber[currentButton] + DoubleMainSCript.chipSelected < Globals.m_doubleSSingleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_doubleSSingleMinLimit);
            return (int)Globals.m_doubleSSingleMinLimit;
        }
        else
            return DoubleMainSCript.chipSelected;
    }
}
