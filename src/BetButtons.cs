/*
 * A bet box that adds or removes the current chip value on left or right click, with each change
 * checked through the inherited InsertBet and MinusBet. The box's stake lives in SelfBetAmount.
 * Every accepted change is mirrored into JACKPOT_GAMECONTROLLER.TotalBet and reported through
 * Globals.ButtonDataPush. While enabled, the box listens to global events that clear its stake,
 * apply per-tag limits and store its bet into the shared Globals lists. StoreBet and
 * ButtonClickedActions both dispatch on Globals.buttonClikedAction, so that value must be set
 * before either runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetButtons : BET_CONTROLLER, IPointerClickHandler, IButtonData
{

    #region properity

    /// <summary>
    /// The setter always rewrites amountText, so every change to the stake, accepted or reassigned
    /// after a rejected bet, updates the label.
    /// </summary>
    public int SelfBetAmount
    {
        get
        {
            return _selfBetAmount;
        }
        set
        {
            _selfBetAmount = value;
            amountText.text = value.ToString();
        }
    }

    #endregion

    int _selfBetAmount;

    [SerializeField] Text amountText;
    string tag;
    void Awake()
    {
        amountText.text = "0";
        // SelfIndex is the box's position among its siblings, so reordering boxes in the hierarchy
        // changes which ones the odd and even actions pick.
        SelfIndex = transform.GetSiblingIndex();
        tag = transform.tag;
    }

    /// <summary>
    /// Each subscription here is removed in OnDisable, so inactive boxes ignore the global clear,
    /// limit and store events.
    /// </summary>
    void OnEnable()
    {
        Globals.ACTION_CEARBET += ClearBet;
        Globals.ACTION_SET_LIMIT += GetLimits;
        Globals.ACTION_STORE_BET += StoreBet;
    }
    void OnDisable()
    {
        Globals.ACTION_CEARBET -= ClearBet;
        Globals.ACTION_SET_LIMIT -= GetLimits;
        Globals.ACTION_STORE_BET -= StoreBet;
    }
    /// <summary>
    /// Only boxes whose tag equals setlimit.Index take the limits, so one broadcast configures each
    /// tagged group separately.
    /// </summary>
    void GetLimits(SetLimit setlimit)
    {
        if (transform.CompareTag(setlimit.Index))
        {
            LowerLimit = setlimit.LowerLimit;
            UpperLimit = setlimit.UpperLimit;
        }
    }
    public void ClearBet()
    {
        SelfBetAmount = 0;
    }
    public void OnPointerClick(PointerEventData eventData)
    {

        
        // Left click adds one chip; TotalBet and the reported delta change only when insertBet
        // accepts it, while the sound plays either way.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.ACTION_BET_BUTTON_SOUNDON();
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
                DataCollect(Globals.CURRENT_CHIP_VALUE);
            }
        }

        // Right click removes one chip; when that would fall below LowerLimit, minusBet empties
        // the box itself and returns false, so nothing is subtracted a second time here.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            Globals.ACTION_BET_BUTTON_SOUNDON();
            if (minusBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= Globals.CURRENT_CHIP_VALUE;
                DataCollect(-Globals.CURRENT_CHIP_VALUE);
            }
        }
    }
    #region  BET  LIB


    /// <summary>
    /// SelfBetAmount is set before the error check because on failure InsertBet returns the stake
    /// it was given, and the label keeps showing that amount while the message box appears.
    /// </summary>
    private bool insertBet(int _curentBoxBet, int _chipValue)
    {
        GetBetBoxData Data = InsertBet(_curentBoxBet, _chipValue);
        SelfBetAmount = Data.Amount;
        if (Data.IsEroor)
        {
            print(" {this.name}  having   {Data.Error}");
            MessageBox.Show(Data.Error);
            return false;
        }
        return true;
    }
    bool minusBet(int _curentBoxBet, int _chipValue)
    {
        GetBetBoxData Data = MinusBet(_curentBoxBet, _chipValue);
        // MinusBet returns 0 when removal would fall below LowerLimit. Example: LowerLimit 10,
        // stake 12, chip 5 gives 0, so all 12 is taken off TotalBet, reported as -12, and the box
        // is emptied.
        if (Data.Amount <= 0)
        {
            if (SelfBetAmount > 0)
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= SelfBetAmount;
                DataCollect(-SelfBetAmount);
                SelfBetAmount = Data.Amount;
            }
            return false;
        }

        SelfBetAmount = Data.Amount;
        if (Data.IsEroor)
        {
            print(" data amount " + Data.Amount);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reports this box and a signed amount as one-element arrays; negative amounts mean chips
    /// removed.
    /// </summary>
    void DataCollect(int _data)
    {
        Globals.ButtonDataPush(new IButtonData[] { this }, new int[] { _data });
    }
    #endregion

    #region Button



    /// <summary>
    /// Runs on every enabled box through ACTION_STORE_BET, and each box decides for itself whether
    /// it takes part.
    /// </summary>
    public void StoreBet()
    {
        switch (Globals.buttonClikedAction)
        {
            case Globals.BetButtonAction.LastBet:
                StoreLastBet();
                break;
            case Globals.BetButtonAction.Undo:
                break;
            case Globals.BetButtonAction.DoubleUp:
                StoreDoubleUpBet();
                break;
            case Globals.BetButtonAction.Even:
                StoreEvenBets();
                break;
            case Globals.BetButtonAction.Odd:
                StoreOddBets();
                break;
            default:
                break;
        }
    }

    public void ButtonClickedActions(int bet)
    {
        switch (Globals.buttonClikedAction)
        {
            case Globals.BetButtonAction.LastBet:
                LastBet(bet);
                break;
            case Globals.BetButtonAction.Undo:
                Undo(bet);
                break;
            case Globals.BetButtonAction.DoubleUp:
                DoubleUp(bet);
                break;
            case Globals.BetButtonAction.Even:
                Even(bet);
                break;
            case Globals.BetButtonAction.Odd:
                Odd(bet);
                break;
            default:
                break;
        }
    }

    void Odd(int bet)
    { }
    void Even(int bet)
    { }
    public void Undo(int bet)
    {
        print("undo {bet}");
        // Takes the given amount straight off the box and TotalBet, without running the limit
        // checks.
        SelfBetAmount -= bet;
        JACKPOT_GAMECONTROLLER.TotalBet -= bet;
    }
    public void LastBet(int bet)
    {
        // Starting from 0 sets the box to bet instead of adding to it, and TotalBet then grows by
        // that new stake. If the checks fail, InsertBet returns 0, so the box is left at 0.
        if (!insertBet(0, bet))
            return;
        JACKPOT_GAMECONTROLLER.TotalBet += SelfBetAmount;
    }
    public void DoubleUp(int bet)
    {

    }
    void StoreLastBet()
    {
        // Only boxes with a stake are recorded. The box and its amount are appended to the three
        // lists together, and the amount is also written into WriteDataDictionry under the
        // object's name.
        if (SelfBetAmount > 0)
        {
            Globals.lastBetbuttons.Add(this);
            Globals.lastBetAmount.Add(SelfBetAmount);
            Globals.doubleBetAmount.Add(SelfBetAmount);

            Globals.WriteDataDictionry.Add(gameObject.name, SelfBetAmount.ToString());
        }
    }
    /// <summary>
    /// Doubling uses the stake as the chip value. Example: stake 20 becomes 40 if within limits,
    /// then 20 is stored back at the same index and added to TotalBet. On failure, the entry is
    /// removed from both lists so their indices stay aligned.
    /// </summary>
    void StoreDoubleUpBet()
    {
        if (Globals.doubleBetButtons.Contains(this))
        {
            int index = Globals.doubleBetButtons.IndexOf(this);
            if (insertBet(SelfBetAmount, SelfBetAmount))
            {
                Globals.doubleBetAmount[index] = SelfBetAmount / 2;
                JACKPOT_GAMECONTROLLER.TotalBet += SelfBetAmount / 2;
            }
            else
            {
                Globals.doubleBetButtons.RemoveAt(index);
                Globals.doubleBetAmount.RemoveAt(index);

            }
            print("C  {GLOBAL.lastBetbuttons.Count} and index is {index}");
        }
    }
    void StoreEvenBets()
    {
        // Only boxes at even sibling indices join; each accepted box adds one chip and is appended
        // to both odd/even lists.
        if (SelfIndex % 2 == 0)
        {
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                Globals.OddEvenBetButtons.Add(this);
                Globals.OddEvenBetAmounts.Add(Globals.CURRENT_CHIP_VALUE);
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
            }
        }
    }
    void StoreOddBets()
    {
        if (SelfIndex % 2 == 1)
        {
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                Globals.OddEvenBetButtons.Add(this);
                Globals.OddEvenBetAmounts.Add(Globals.CURRENT_CHIP_VALUE);
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
            }
        }
    }
    #endregion
}
