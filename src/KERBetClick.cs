/*
 * Turns one betting spot on a roulette-style table into a clickable control, with its GameObject
 * name encoded as "count,indices" (for example "2,5-8"). Start reads the count to pick min and max
 * limits from Globals. Left clicks add the selected chip through AddBet and right clicks take it
 * away through MinusBet; lastbet and DoubleUp set the stake directly. Each change updates Amount,
 * mirrors it into KERMainScript.BetButtonDictionary under this object's name, adjusts the total
 * bet, and redraws the spot's single chip visual through ChipInstantiate. Hovering lights up the
 * table cells listed in the name, and updateToolTip copies this spot's stake and payout into
 * KERMainScript's static tooltip fields.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KERBetClick : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    //////////////////FOR BET - LIMIT/////////////////
    public float LowerLimit;
    public float UpperLimit;
    /// <summary>
    /// Current stake on this spot; it is kept equal to this spot's entry in
    /// KERMainScript.BetButtonDictionary whenever that entry exists.
    /// </summary>
    public float Amount = 0;
    /////////////////****** BET CLICK  ******/////////////////
    public GameObject ChipInstace;
    /// <summary>
    /// Prefab used to build ChipInstace, taken from KERMainScript.instantiateChip in Start.
    /// </summary>
    GameObject chip;
    /// <summary>
    /// Value about to be added by AddBet: the selected chip, or LowerLimit when the chip alone
    /// would not reach it.
    /// </summary>
    public float temp;
    /// <summary>
    /// Parent of the per-number highlight images; Start looks it up by name and overwrites any
    /// value set in the inspector.
    /// </summary>
    public GameObject HightLightPanel;

    /// <summary>
    /// Cell indices that OnPointerEnter switched on; updateToolTip runs once per entry, so the
    /// tooltip is not filled before the first hover.
    /// </summary>
    private int[] gameObjectArray;
    private int touple;

    /// <summary>
    /// The object name must contain a comma, or splitArr[1] throws and the limits are never set.
    /// </summary>
    private void Start()
    {
        HightLightPanel = GameObject.Find("HeightlightTableButtons").gameObject;
        chip = GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().instantiateChip;
        ChipInstace = null;
        Amount = 0;

        string[] splitArr = gameObject.name.Split(',');
        string[] value = splitArr[1].Split('-');
        {
            // Example: the name "6,1-2-3-4-5-6" gives the hextuple limits. A count with no branch
            // here, such as 5, leaves the limits at whatever values they already had.
            if (splitArr[0] == "1")
            {
                LowerLimit = Globals.MinSingleValue;
                UpperLimit = Globals.MaxSingleValue;
            }
            else if (splitArr[0] == "2")
            {
                LowerLimit = Globals.MinDoubleValue;
                UpperLimit = Globals.MaxDoubleValue;
            }
            else if (splitArr[0] == "3")
            {
                LowerLimit = Globals.MinTripleValue;
                UpperLimit = Globals.MaxTripleValue;
            }
            else if (splitArr[0] == "4")
            {
                LowerLimit = Globals.MinQuadrupleValue;
                UpperLimit = Globals.MaxQuadrupleValue; ;
            }
            else if (splitArr[0] == "6")
            {
                LowerLimit = Globals.MinHextupleValue;
                UpperLimit = Globals.MaxHextupleValue;
            }
            else if (splitArr[0] == "12")
            {
                LowerLimit = Globals.MinDuoDecupleValue;
                UpperLimit = Globals.MaxDuoDecupleValue;
            }
            else if (splitArr[0] == "18")
            {
                LowerLimit = Globals.MinOctoDecupleValue;
                UpperLimit = Globals.MaxOctoDecupleValue;
            }
        }
    }

    /// <summary>
    /// Left adds and right removes; other buttons do nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {        
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            AddBet();
        }

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            // In delete mode a right click changes nothing and only shows the message; delete mode
            // is handled by left clicks in AddBet.
            if (KERMainScript.DeleteFlagIsOn)
            {
                MessageBox.Show("Delet Toogle is On");
                return;
            }
            MinusBet();
        }
    }

    /// <summary>
    /// Runs its checks in a fixed order: a chip is chosen, the chip fits the balance, the value is
    /// raised to the lower limit if needed, and the upper limit holds. Only after these checks does
    /// delete mode take over, so in delete mode a spot at its upper limit shows the limit message
    /// instead of being cleared.
    /// </summary>
    public void AddBet()
    {
        if (KERMainScript.chipSelected > 0)
        {
            if (CheckBalence() == true)
            {
                // Computed before CheckUpperLimit, which reads temp, so the limit test uses the
                // value that will really be added.
                temp = Chipvalue();
                if (CheckUpperLimit() == true)
                {
                    // In delete mode a left click clears the whole stake on this spot instead of
                    // adding to it.
                    if (KERMainScript.DeleteFlagIsOn)
                    {
                        DeletChip();
                        return;
                    }
                    // temp can be larger than the chip already checked against the balance,
                    // because Chipvalue may raise it to LowerLimit. Example: chip 5, LowerLimit 10
                    // and balance 8 pass CheckBalence but fail this test.
                    if (temp > KERMainScript.Balance)
                    {
                        Globals.Server_Error = "Low Points";
                        MessageBox.Show(Globals.Server_Error);
                        return;
                    }
                    // Amount must be updated before ChipInstantiate, which reads it for the label
                    // and the sprite.
                    Amount = Amount + temp;
                    ChipInstantiate();

                    if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name))
                    {
                        KERMainScript.BetButtonDictionary[gameObject.name] = Amount;
                    }
                    else
                    {
                        KERMainScript.BetButtonDictionary.Add(gameObject.name, Amount);
                    }

                    // The total grows by temp rather than by the chip value, so it moves by
                    // exactly the amount added to Amount.
                    Globals.TotalBet = Globals.TotalBet + temp;
                    GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Betbuttonsoundmethod();
                }
                else
                {
                    UnityEngine.Debug.Log(Amount + "Upper Limit Reached");
                    Globals.Server_Error = " Your selected chip is " + KERMainScript.chipSelected + "Your Upper Limt is " + UpperLimit;
                    MessageBox.Show(Globals.Server_Error);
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

    /// <summary>
    /// Clears the stake and the chip visual, takes the whole Amount off the total bet, and drops
    /// the dictionary entry. If no chip exists it only shows the message.
    /// </summary>
    void DeletChip()
    {
        if(ChipInstace == null)
        {
            MessageBox.Show("Delet Toogle is On");
            return;
        }
        Destroy(ChipInstace);
        Globals.TotalBet = Globals.TotalBet - Amount;
        Amount = 0;
        KERMainScript.BetButtonDictionary.Remove(gameObject.name);
        
    }

    /// <summary>
    /// Takes one selected chip off the stake while the result stays at or above LowerLimit;
    /// otherwise it removes the whole bet. Example: LowerLimit 10 and chip 10 turn a stake of 30
    /// into 20, but a stake of 15 is cleared to 0.
    /// </summary>
    public void MinusBet()
    {
        if (CheckLowerLimit() == true)
        {
            Amount = Amount - KERMainScript.chipSelected;
            Globals.TotalBet = Globals.TotalBet - KERMainScript.chipSelected;
            ChipInstantiate();
            if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name))
            {
                KERMainScript.BetButtonDictionary[gameObject.name] = Amount;
            }
            else
            {
                KERMainScript.BetButtonDictionary.Add(gameObject.name, Amount);
            }
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Betbuttonsoundmethod();
        }
        else
        {
            // Same clean-up as DeletChip, but without the null check on ChipInstace.
            Destroy(ChipInstace);
            Globals.TotalBet = Globals.TotalBet - Amount;
            Amount = 0;
            KERMainScript.BetButtonDictionary.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// Replaces the stake on this spot with LastBetAmount; it does not add to it. The balance check
    /// is made against KERMainScript.LastTotalBet, the whole previous bet, and not against this one
    /// amount. LowerLimit is not checked.
    /// </summary>
    public void lastbet(float LastBetAmount)
    {
        if (CheckBalenceForLastBet() == true)
        {
            if (LastBetAmount <= UpperLimit)
            {
                Amount = LastBetAmount;
                ChipInstantiate();
                if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name))
                {
                    KERMainScript.BetButtonDictionary[gameObject.name] = Amount;
                }
                else
                {
                    KERMainScript.BetButtonDictionary.Add(gameObject.name, Amount);
                }
                // Globals.TotalBet is not adjusted here; the code calls
                // KERMainScript.UpdateTotalBet instead.
                KERMainScript.UpdateTotalBet();
                GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
            }
            else
            {
                UnityEngine.Debug.Log(Amount + "Upper Limit Reached");
                Globals.Server_Error = " Your selected chip is " + KERMainScript.chipSelected + "Your Upper Limt is " + UpperLimit;
                MessageBox.Show(Globals.Server_Error);
            }
        }
        else
        {
            UnityEngine.Debug.Log("Low Balence");
            Globals.Server_Error = "Low Points";
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// Doubles the current stake if the result stays within UpperLimit. Example: with UpperLimit
    /// 500, a stake of 250 becomes 500, but a stake of 300 is refused because 600 is over the
    /// limit.
    /// </summary>
    public void DoubleUp()
    {
        if ((Amount * 2) <= UpperLimit)
        {
            Amount = Amount * 2;
            ChipInstantiate();

            if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name))
            {
                KERMainScript.BetButtonDictionary[gameObject.name] = Amount;
            }
            else
            {
                KERMainScript.BetButtonDictionary.Add(gameObject.name, Amount);
            }

            KERMainScript.UpdateTotalBet();
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
        }
        else
        {
            UnityEngine.Debug.Log(Amount + "Upper Limit Reached");
            Globals.Server_Error = " Your selected chip is " + KERMainScript.chipSelected + "Your Upper Limt is " + UpperLimit;
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// True when the selected chip value is no more than the balance; the stake already on the spot
    /// is not counted.
    /// </summary>
    public bool CheckBalence()
    {
        if (KERMainScript.chipSelected <= KERMainScript.Balance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Compares the whole previous total bet with the balance, for lastbet.
    /// </summary>
    public bool CheckBalenceForLastBet()
    {
        if (KERMainScript.LastTotalBet <= KERMainScript.Balance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses temp, so Chipvalue must run first. Example: Amount 480, temp 50 and UpperLimit 500 give
    /// 530, which is refused.
    /// </summary>
    public bool CheckUpperLimit()
    {
        if (Amount + temp <= UpperLimit)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True when removing one selected chip leaves the stake at or above LowerLimit.
    /// </summary>
    public bool CheckLowerLimit()
    {
        if (Amount - KERMainScript.chipSelected >= LowerLimit)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Raises the first contribution up to the minimum. Example: with LowerLimit 10, Amount 0 and
    /// chip 5, it shows the lower-limit message and returns 10. With Amount 10 it returns 5.
    /// </summary>
    public float Chipvalue()
    {
        if (Amount + KERMainScript.chipSelected < LowerLimit)
        {
            MessageBox.Show("Lower Limit is " + LowerLimit);
            return LowerLimit;
        }
        else
        {
            return KERMainScript.chipSelected;
        }
    }
    /// <summary>
    /// Creates the chip visual on the first call and only re-skins and relabels it afterwards. Its
    /// sprite is copied from child 0 of the chip chosen by ChipObject.
    /// </summary>
    public void ChipInstantiate()
    {
        GameObject chipBlock = ChipObject();
        if (ChipInstace == null)
        {
            // The chip is placed at this spot's localPosition. SetParent with worldPositionStays
            // false keeps that value as the chip's local position inside TableChipContainer.
            ChipInstace = Instantiate(chip, transform.localPosition, Quaternion.identity);
            ChipInstace.transform.SetParent(GameObject.Find("TableChipContainer").transform, false);
            ChipInstace.transform.localScale = Vector3.one * 0.5f;
            ChipInstace.transform.GetComponent<Image>().sprite = chipBlock.transform.GetChild(0).GetComponent<Image>().sprite;
            ChipInstace.transform.GetChild(0).GetComponent<Text>().text = Amount.ToString();
            // Child 1 is the delete highlight, which HeightLightChipForDelete toggles; it starts
            // hidden.
            ChipInstace.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            ChipInstace.transform.GetComponent<Image>().sprite = chipBlock.transform.GetChild(0).GetComponent<Image>().sprite;
            ChipInstace.transform.GetChild(0).GetComponent<Text>().text = Amount.ToString();
        }
    }
    /// <summary>
    /// Shows or hides the delete highlight on this spot's chip; does nothing when no chip exists.
    /// </summary>
    public void HeightLightChipForDelete(bool b)
    {
        if(ChipInstace == null)
        {
            return;
        }
        ChipInstace.transform.GetChild(1).gameObject.SetActive(b);
    }
    /// <summary>
    /// Picks the chip whose image stands for Amount, using the largest denomination that divides it
    /// evenly. The denominations are tested in the order 3000, 1000, 500, 100, 50, 10, 5, 2, 1,
    /// matching Chips[8] down to Chips[0]. Example: 1500 is not a multiple of 3000 or 1000 but is a
    /// multiple of 500, so it gets Chips[6]. 7 falls through to Chips[0].
    /// </summary>
    public GameObject ChipObject()
    {
        if (Amount > 0)
        {
            if (Amount % 3000 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[8];
            }
            else if (Amount % 1000 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[7];
            }
            else if (Amount % 500 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[6];
            }
            else if (Amount % 100 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[5];
            }
            else if (Amount % 50 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[4];
            }
            else if (Amount % 10 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[3];
            }
            else if (Amount % 5 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[2];
            }
            else if (Amount % 2 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[1];
            }
            else if (Amount % 1 == 0)
            {
                return GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[0];
            }
        }
        // Reached when Amount is zero or negative, or has a fractional part such as 2.5.
        return null;
    }

    /// <summary>
    /// Re-parses the name on every hover. The loop runs count times over the index list, so the
    /// name needs at least that many indices. Example: "4,1-2-4-5" enables highlight children 1, 2,
    /// 4 and 5.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        string[] splitArr = gameObject.name.Split(',');
        touple = int.Parse(splitArr[0]);
        string[] value = splitArr[1].Split('-');
        gameObjectArray = new int[value.Length];
        for (int i = 0; i < touple; i++)
        {
            // Only cells not already lit are recorded; slots for cells already lit stay 0.
            if (!HightLightPanel.transform.GetChild(int.Parse(value[i])).GetComponent<Image>().enabled)
            {
                HightLightPanel.transform.GetChild(int.Parse(value[i])).GetComponent<Image>().enabled = true;
                bool h = HightLightPanel.transform.GetChild(int.Parse(value[i])).GetComponent<Image>().enabled;
                gameObjectArray[i] = int.Parse(value[i]);
            }
        }
    }

    /// <summary>
    /// Clears the first 37 highlight children no matter which cells were lit, then hides the
    /// tooltip.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        for (int i = 0; i < 37; i++)
        {
            HightLightPanel.transform.GetChild(i).GetComponent<Image>().enabled = false;
        }
        KERMainScript.showTooltip = false;
    }

    /// <summary>
    /// Every pass through the loop writes the same values, so the result is the same as one pass;
    /// an empty gameObjectArray sets nothing. Unknown counts set only toolTipBet but still show the
    /// tooltip.
    /// </summary>
    public void updateToolTip()
    {
        for (int i = 0; i < gameObjectArray.Length; i++)
        {
            KERMainScript.toolTipBet = Amount;
            switch (touple)
            {
                case 1:
                    KERMainScript.toolTipPays = Amount * Globals.RSinglePay;
                    KERMainScript.toolTipMinBet = Globals.MinSingleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxSingleValue;
                    // Shows the payout as winnings per 10 staked. Example: a pay factor of 36
                    // gives "10:350".
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.RSinglePay - 1) * 10;
                    break;
                case 2:
                    KERMainScript.toolTipPays = Amount * Globals.RDoublePay;
                    KERMainScript.toolTipMinBet = Globals.MinDoubleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxDoubleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.RDoublePay - 1) * 10;
                    break;
                case 3:
                    KERMainScript.toolTipPays = Amount * Globals.RTriplePay;
                    KERMainScript.toolTipMinBet = Globals.MinTripleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxTripleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.RTriplePay - 1) * 10;
                    break;
                case 4:
                    KERMainScript.toolTipPays = Amount * Globals.RQuadruplePay;
                    KERMainScript.toolTipMinBet = Globals.MinQuadrupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxQuadrupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.RQuadruplePay - 1) * 10;
                    break;
                case 6:
                    KERMainScript.toolTipPays = Amount * Globals.RHextuplePay;
                    KERMainScript.toolTipMinBet = Globals.MinHextupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxHextupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.RHextuplePay - 1) * 10;
                    break;
                case 12:
                    KERMainScript.toolTipPays = Amount * Globals.RDuoDecuplePay;
                    KERMainScript.toolTipMinBet = Globals.MinDuoDecupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxDuoDecupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.RDuoDecuplePay - 1) * 10;
                    break;
                case 18:
                    KERMainScript.toolTipPays = Amount * Globals.ROctoDecuplePay;
                    KERMainScript.toolTipMinBet = Globals.MinOctoDecupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxOctoDecupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + (Globals.ROctoDecuplePay - 1) * 10;
                    break;
                default:
                    break;

            }
            KERMainScript.showTooltip = true;
        }
    }

   


}
