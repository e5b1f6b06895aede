using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Per-number bet button: left click adds the selected chip, right click removes it, and the
/// running amount is mirrored into the shared bet dictionary under this object's name.
/// </summary>
public class Jackpot_BetClick : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// Stake currently on this button; Clear resets it to 0.
    /// </summary>
    public float Ammount;
    /// <summary>
    /// The amount the last AddBet actually added, which can be LowerLimit rather than the chip
    /// value.
    /// </summary>
    public float temp;
    public Text BetvalueText;

    public float LowerLimit=5;
    public float UpperLimit=100;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    //Bet add & Minus On Click
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            AddBet();
        }
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            MinusBet();
        }
    }
    //Addbet method
    public void AddBet()
    {
        // ChipSelecte of 0 means no chip chosen, so nothing is added.
        if (Jackpot_GameManger.ChipSelecte > 0)
        {
            // The balance check uses the amount ChipValueLimit will add, which can be LowerLimit
            // rather than the chip value, so TotalBet stays within Balance.
            if (CheckBalance())
            {
                if (ChekUpperLimit())
                {
                    // On a first bet below the minimum the stake jumps straight to LowerLimit.
                    // Example: Ammount 0, chip 1, LowerLimit 5 adds 5.
                    temp = ChipValueLimit();
                    Ammount += temp;//Add Chip value in Button
                    //checking Button is Availabe in dictionery
                    if (Jackpot_GameManger.BetButtonDictionery.ContainsKey(this.gameObject.name))
                    {
                        //key is availabe in dictionery then update value
                        Jackpot_GameManger.BetButtonDictionery[this.gameObject.name] = Ammount;
                    }
                    else
                    {
                        //key is not availabe in dictionery then add value
                        Jackpot_GameManger.BetButtonDictionery.Add(this.gameObject.name, Ammount);
                    }
                    // TotalBet grows by the amount actually added, not by the raw chip value.
                    Jackpot_GameManger.TotalBet += temp;
                    TextValueUpdated();
                }
                else
                {
                    print("you Reahed UpperLimit Is--" + UpperLimit);
                }
            }
            else
            {
                print("Low Pointes");
            }
        }
        else
        {
            print("Please Select Chip");
        }
       
    }
    //Bet Minus method
    public void MinusBet()
    {
        if (CheckLowerLimit())
        {
            // Removes one chip value even if the bet was raised to LowerLimit earlier, so stakes
            // step down in chip units.
            Ammount -= Jackpot_GameManger.ChipSelecte;//minus chip value to Button
            Jackpot_GameManger.TotalBet -= Jackpot_GameManger.ChipSelecte;
            //checking Button is Availabe in dictionery
            if (Jackpot_GameManger.BetButtonDictionery.ContainsKey(this.gameObject.name))
            {
                //key is availabe in dictionery then update value
                Jackpot_GameManger.BetButtonDictionery[this.gameObject.name] = Ammount;
            }
            else
            {
                //key is not availabe in dictionery then add value
                Jackpot_GameManger.BetButtonDictionery.Add(this.gameObject.name, Ammount);
            }
            TextValueUpdated();
        }
        else
        {
            print("Lower Limit Is reached");
        }
    }
    //check Lower Limit 
    public bool CheckLowerLimit()
    {
        //Inside Lowerlimit,
        if ((Ammount - Jackpot_GameManger.ChipSelecte) >= LowerLimit)
        {
            return true;
        }
        return false;
    }
    //check Balance
    public bool CheckBalance()
    {
        // Compares against the whole table's TotalBet, not just this button, so the sum of all
        // bets stays within Balance.
        if ((ChipValueLimit() + Jackpot_GameManger.TotalBet) <= Jackpot_GameManger.Balance)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    //Check Upper Limit 
    public bool ChekUpperLimit()
    {
        //BetButton value + ChipValue<=UpperLimit
        if ((Jackpot_GameManger.ChipSelecte + Ammount) <= UpperLimit)
        {
            return true;
        }
        return false;
    }
    public float ChipValueLimit()
    {
        // Returns LowerLimit whenever the result would fall below the minimum. This only differs
        // from the chip value while the stake is under LowerLimit.
        if ((Ammount + Jackpot_GameManger.ChipSelecte) < LowerLimit)
        {
            print("Lower Limit Is- " + LowerLimit);
            return LowerLimit;
        }
        else
        {
            return Jackpot_GameManger.ChipSelecte;
        }
    }
    /////////////////////Only For Last Bet Buttons////////////////
    public void lastbet(float LastBet)
    {
        // Checks the whole previous round's total against Balance, not this single entry.
        if (Jackpot_GameManger.LastTotaBet<= Jackpot_GameManger.Balance)
        {
            if (LastBet <= UpperLimit)
            {
                // Replaces the stake rather than adding to it; LastBet clears the table first.
                Ammount = LastBet;
                TextValueUpdated();
                if (Jackpot_GameManger.BetButtonDictionery.ContainsKey(this.gameObject.name))
                {
                    //key is availabe in dictionery then update value
                    Jackpot_GameManger.BetButtonDictionery[this.gameObject.name] = Ammount;
                }
                else
                {
                    //key is not availabe in dictionery then add value
                    Jackpot_GameManger.BetButtonDictionery.Add(this.gameObject.name, Ammount);
                }
                // Rebuilds TotalBet by summing the dictionary, because Ammount is set directly and
                // was never added to TotalBet here.
                Jackpot_GameManger.jackpot_gamemanger.UpdateTotaBet();
            }
            else
            {
                print("UpperLimitIs Reached");
            }
        }
        else
        {
            print("Low Points");
        }
    }
    ////////////////////////// Only For Double Up Button////////////////////// 
    public void DoubleUp()
    {
        // Doubling is all or nothing: a stake that would exceed UpperLimit stays unchanged.
        // Example: 60 is not doubled when UpperLimit is 100.
        if ((Ammount*2) <= UpperLimit)
        {
            Ammount = Ammount * 2;
            TextValueUpdated();
            if (Jackpot_GameManger.BetButtonDictionery.ContainsKey(this.gameObject.name))
            {
                //key is availabe in dictionery then update value
                Jackpot_GameManger.BetButtonDictionery[this.gameObject.name] = Ammount;
            }
            else
            {
                //key is not availabe in dictionery then add value
                Jackpot_GameManger.BetButtonDictionery.Add(this.gameObject.name, Ammount);
            }
            Jackpot_GameManger.jackpot_gamemanger.UpdateTotaBet();
        }
        else
        {
            print("Upper Limit Is Reached");
        }
       
    }
    //Text Value Updated on screen
    public void TextValueUpdated()
    {
        // A negative stake keeps its old label.
        if (Ammount >= 0)
        {
            BetvalueText.text = Ammount.ToString();
        }
        // TotalBet is recomputed from the dictionary on every text refresh, so it overrides the
        // incremental += and -= done just before.
        Jackpot_GameManger.jackpot_gamemanger.UpdateTotaBet();
    }
    public void Undo()
    {
    }

}
