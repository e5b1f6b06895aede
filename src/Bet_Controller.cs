/*
 * Checks adding or removing chips on a bet box against the player balance and the box's LowerLimit
 * and UpperLimit. It returns the resulting amount together with an error flag and a message.
 * InsertBet and MinusBet each clear one reused result field first and then fill it from the
 * checks.
 */
using UnityEngine;

public class BET_CONTROLLER : MonoBehaviour
{

    public int SelfIndex;
    public int LowerLimit;
    public int UpperLimit;

    GetBetBoxData getBetBoxData = new GetBetBoxData();

    /// <summary>
    /// Checks run in the order balance, lower limit, upper limit, and the first failure keeps the
    /// current amount. Example: LowerLimit 10 and UpperLimit 500 with stake 0 and chip 5 fails with
    /// "LOWER LIMIT IS 10"; stake 20 with chip 5 gives 25.
    /// </summary>
    public GetBetBoxData InsertBet(int _curentBoxBet, int _chipvalue)
    {
        ResetStruct();
        if (CheckBalenceLimit(_chipvalue))
        {
            if (CheckChipLimit(_chipvalue, _curentBoxBet))
            {
                if (CheckUpperLimit(_chipvalue, _curentBoxBet))
                {
                    getBetBoxData.Amount = _curentBoxBet + _chipvalue;

                }
                else
                {
                    getBetBoxData.Amount = _curentBoxBet;
                    getBetBoxData.Error = "UPPER LIMIT REACH" + UpperLimit;
                    getBetBoxData.IsEroor = true;
                }
            }
            else
            {
                getBetBoxData.Amount = _curentBoxBet;
                getBetBoxData.Error = "LOWER LIMIT IS " + LowerLimit;
                getBetBoxData.IsEroor = true;
            }
        }
        else
        {
            getBetBoxData.Amount = _curentBoxBet;
            getBetBoxData.Error = "LOW BALENCE";
            getBetBoxData.IsEroor = true;
        }
        return getBetBoxData;
    }

    public GetBetBoxData MinusBet(int _curentBoxBet, int _chipvalue)
    {
        ResetStruct();
        // Unlike InsertBet, a failure here returns 0 instead of the current stake, and callers
        // treat that as emptying the box.
        if (CheckLowerLimit(_chipvalue, _curentBoxBet))
        {
            getBetBoxData.Amount = _curentBoxBet - _chipvalue;

        }
        else
        {
            getBetBoxData.Amount = 0;
            getBetBoxData.Error = "LOWER LIMIT REACH ";
            getBetBoxData.IsEroor = true;
        }

        return getBetBoxData;
    }

    void ResetStruct()
    {
        getBetBoxData.Error = string.Empty;
        getBetBoxData.IsEroor = false;
        getBetBoxData.Amount = 0;
    }
    public bool CheckBalenceLimit(int chipamount)
    {
        // The comparison is strict, so a chip equal to the whole balance is refused.
        if (chipamount < JACKPOT_GAMECONTROLLER.Balance)
        {
            return true;
        }
        return false;
    }
    public bool CheckUpperLimit(int chip_value, int currentBet)
    {
        if (currentBet + chip_value <= UpperLimit)
        {

            return true;

        }
        print(" chip " + chip_value + "_curentBoxBet  " + currentBet);
        return false;
    }
    public bool CheckChipLimit(int chip, int currentBet)
    {
        if (chip + currentBet >= LowerLimit)
        {
            return true;
        }
        return false;
    }
    public bool CheckLowerLimit(int chip_value, int currentBet)
    {
        if (currentBet - chip_value >= LowerLimit)
        {
            return true;
        }
        return false;
    }
}
