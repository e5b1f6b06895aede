/*
 * Turns a UI image into a betting spot that holds one bet amount. Left-click adds the current chip
 * value through the inherited InsertBet check, right-click subtracts it through MinusBet, and
 * while delete mode is on a left-click removes the whole bet. Every amount change goes through the
 * SelfBetAmount setter, which creates, relabels or destroys a child chip image and updates a
 * shared chip counter. Deltas are added to JACKPOT_GAMECONTROLLER.TotalBet and pushed through
 * Globals.ButtonDataPush. Global events subscribed in OnEnable drive clearing, limits, replayed
 * stored bets and win highlighting, which compares SelfChar with characters of the win string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class FunABBetButtons : BET_CONTROLLER,IButtonData,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler 
{
    #region Variables
    /// <summary>
    /// Asset searched in Awake for the entry whose Tag equals this GameObject's name, which
    /// supplies SendValue and SelfChar.
    /// </summary>
    [SerializeField] SendScriptableData data;
    [SerializeField] string SendValue;
    [SerializeField] char SelfChar;
    /// <summary>
    /// Serialized copy of the bet, written by the setter so it can be seen in the inspector.
    /// </summary>
    [SerializeField] int betvalue;
    int _selfBetAmount;

    /// <summary>
    /// Null while no bet is placed; the setter instantiates it on the first positive amount and
    /// destroys it when the amount drops to zero or below.
    /// </summary>
    [SerializeField] GameObject chipInstance;
    #region Colors
    [SerializeField] Sprite _heighlightImage;
    [SerializeField] Sprite _winImage;
    [SerializeField] Sprite _normalImage;

    #endregion
    Image btnImage;
    /// <summary>
    /// Set only by WinLightOn, so WinLightOff resets the sprite only on buttons that were lit.
    /// </summary>
    bool isWinImagesOn;
    #endregion

    #region getter setter and varibale
    /// <summary>
    /// Acts as a 0/1 flag so that this button adds at most one to Globals.ChipCount; OnPointerClick
    /// also reads it to tell whether a chip is present in delete mode.
    /// </summary>
    [SerializeField] int TempDeletCount;
    public int SelfBetAmount
    {
        get { return _selfBetAmount; }
        // Both fields are stored before CheckChipSituation runs, because GetChipImage reads
        // SelfBetAmount to choose the chip sprite.
        set
        {
            _selfBetAmount = value; 
            betvalue = value;
          CheckChipSituation(value);

        }
    }

    /// <summary>
    /// A positive amount creates or relabels the chip, and zero or a negative amount removes it.
    /// </summary>
    private void CheckChipSituation(int _betamount)
    {
        if(_betamount>0)
        {
            chipSwapn(_betamount);
            print("Chip swpan   if   " + _betamount);
        }
        else
        {
            print("Chip delete" + _betamount);
            chipDelete();
        }
        print("CHIPP COUNT   " + Globals.ChipCount + "     ===================================");
    }

    private void chipUpdate(int _betamount)
    {
        ChipAnmount(_betamount);
        chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
    }
    /// <summary>
    /// The count is given back only when the flag is 1, so a second delete cannot lower
    /// Globals.ChipCount twice.
    /// </summary>
    private void chipDelete()
    {
        if(chipInstance!=null)
        {
            print("chip delet");
            if(TempDeletCount == 1)
            {
                Globals.ChipCount -= TempDeletCount;
                TempDeletCount--;
                Debug.Log("CHIP DELET "+Globals.ChipCount);
            }
            DestroyChip();
        }
        
    }
   
    /// <summary>
    /// Picks the largest denomination that divides the amount evenly, for example 1500 fails
    /// 100000, 25000, 5000 and 1000 but passes 500, giving index 5. Any positive amount reaches
    /// index 0 at worst, and zero or a negative amount gives -1.
    /// </summary>
    public int GetChipImage()
    {
        if (SelfBetAmount > 0)
        {
            if (SelfBetAmount % 100000 == 0)
                return 9;
            else if (SelfBetAmount % 25000 == 0)
                return 8;
            else if (SelfBetAmount % 5000 == 0)
                return 7;
            else if (SelfBetAmount % 1000 == 0)
                return 6;
            else if (SelfBetAmount % 500 == 0)
                return 5;
            else if (SelfBetAmount % 100 == 0)
                return 4;
            else if (SelfBetAmount % 50 == 0)
                return 3;
            else if (SelfBetAmount % 25 == 0)
                return 2;
            else if (SelfBetAmount % 10 == 0)
                return 1;
            else if (SelfBetAmount % 1 == 0)
                return 0;


            return -1;
        }
        else
            return -1;
    }


    /// <summary>
    /// The negative delta and the TotalBet subtraction must run before ClearBet, because ClearBet
    /// sets SelfBetAmount to zero and they would otherwise use 0.
    /// </summary>
    private void DeletBet()
    {
       

        DataCollect(-SelfBetAmount);
        JACKPOT_GAMECONTROLLER.TotalBet-= SelfBetAmount;
        chipDelete();
        ClearBet();
    }
    /// <summary>
    /// After DestroyImmediate, Unity's overloaded null comparison treats chipInstance as null, so
    /// the next positive amount instantiates a fresh chip.
    /// </summary>
    private void DestroyChip()
    {
        btnImage.sprite = _normalImage;
        DestroyImmediate(chipInstance.gameObject);
        print("CHIP Is  " + chipInstance.gameObject);
    }
    /// <summary>
    /// An existing chip only gets a new label and sprite. A new chip also switches the button to
    /// the highlight sprite and raises the shared chip count once.
    /// </summary>
    private void chipSwapn(int _betamount)
    {
        if (chipInstance != null)
        {
            print("chip update " + _betamount);
            ChipAnmount(_betamount);
            chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
        }
        else
        {
           

            print("chip Swapn"+ _betamount);
            chipInstance = Instantiate(Globals.CHIP_PREFAB);
            // Passing false keeps the prefab's local position and scale relative to the button
            // instead of its world placement.
            chipInstance.transform.SetParent(transform,false);
            ChipAnmount(_betamount);
            chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
            btnImage.sprite = _heighlightImage;
           
            
            if (TempDeletCount == 0)
            {
                TempDeletCount++;
                Globals.ChipCount += TempDeletCount;
            }
        }
    }
    /// <summary>
    /// Expects the chip prefab's first child to carry a Text component that shows the amount.
    /// </summary>
    private void ChipAnmount(int _betamount)
    {
        print("chip update ");
        chipInstance.transform.GetChild(0).GetComponent<Text>().text = _betamount.ToString();
    }
    #endregion
    #region Mono Builtin Methods
    /// <summary>
    /// When several entries match, the last one wins. When none match, SendValue and SelfChar keep
    /// their inspector values.
    /// </summary>
    void Awake()
    {
        btnImage = GetComponent<Image>();
        foreach (Data datass in data.SendValueDictionry)
        {
            if(string.Compare(datass.Tag,transform.name)==0)
            {
                SendValue = datass.SendValue;
                SelfChar = datass.CodeName;
            }
        }
               
    }

   
    /// <summary>
    /// Accepts only the limits whose Index matches this object's tag and stores them in the
    /// inherited LowerLimit and UpperLimit.
    /// </summary>
    void GetLimits(SetLimit setlimit)
    {
        if (this.transform.CompareTag(setlimit.Index))
        {
            LowerLimit = setlimit.LowerLimit;
            UpperLimit = setlimit.UpperLimit;
        }
    }

    /// <summary>
    /// Every subscription here has a matching removal in OnDisable, so a disabled button receives
    /// no global events.
    /// </summary>
    private void OnEnable()
    {
        Globals.ACTION_CEARBET += ClearBet;
        Globals.ACTION_SET_LIMIT += GetLimits;
        Globals.ACTION_STORE_BET += StoreBet;
        Globals.ACTION_DELETBET+= HeighLightDeletBet;
        Globals.ACTION_WINIMAGE_OFF += WinLightOff;
        Globals.ACTION_WINIMAGE_ON += WinLightOn;
    }
   

    private void OnDisable()
    {
        Globals.ACTION_CEARBET -= ClearBet;
        Globals.ACTION_SET_LIMIT -= GetLimits;
        Globals.ACTION_STORE_BET -= StoreBet;
        Globals.ACTION_DELETBET -= HeighLightDeletBet;
        Globals.ACTION_WINIMAGE_OFF -= WinLightOff;
        Globals.ACTION_WINIMAGE_ON -= WinLightOn;
       
    }
    /// <summary>
    /// Tints an existing chip red while delete mode is on and white otherwise; a button without a
    /// chip is left alone.
    /// </summary>
    void HeighLightDeletBet()
    {
       
        if (chipInstance !=null)
        {
            if(Globals.DeletToggle)
            chipInstance.GetComponent<Image>().color = Color.red;
            else
                chipInstance.GetComponent<Image>().color = Color.white;
        }
       
    }
    
    #endregion

    #region Bet related stuff
    /// <summary>
    /// Only resets this button through the setter, which removes the chip; TotalBet is not changed
    /// here.
    /// </summary>
    public void ClearBet()
    {
        print("clear Start ==================" + chipInstance);
        SelfBetAmount = 0;
        print("clear END ==================" + chipInstance);

    }
   

    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            if(Globals.DeletToggle)
            {
                // A nonzero flag means this button holds a counted chip, so there is a bet to
                // remove.
                if(TempDeletCount>0)
                {
                    DeletBet();
                }
                else
                {
                    MessageBox.Show("No Bet for Delete. Please Close The Delete Toggle.");
                }
                return; 
            }

            // TotalBet and the pushed delta change only when insertBet reports success.
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
                DataCollect(Globals.CURRENT_CHIP_VALUE);
                Globals.ACTION_BET_BUTTON_SOUNDON();
            }
            
        }
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            // Subtracting is refused while delete mode is on.
            if (Globals.DeletToggle)
            {
                MessageBox.Show("Delete Toggle is on");
                return;
            }
            if (minusBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= Globals.CURRENT_CHIP_VALUE;
                DataCollect(-Globals.CURRENT_CHIP_VALUE);
                Globals.ACTION_BET_BUTTON_SOUNDON();
            }
        }
    }

   
    /// <summary>
    /// SelfBetAmount takes the returned Amount even when IsEroor is set, so the chip shows whatever
    /// amount InsertBet returned.
    /// </summary>
    bool insertBet(int _curentBoxBet, int _chipValue)
    {
       
       GetBetBoxData data = InsertBet(_curentBoxBet, _chipValue);
      
        print("Get self Bet"+ chipInstance+"   "+data.Amount);
        SelfBetAmount = data.Amount;
        if (data.IsEroor)
        {
            print(" {this.name}  having   {Data.Error}");
            MessageBox.Show(data.Error);
            return false;
        }
        return true;
    }

    /// <summary>
    /// If MinusBet returns zero or less while a bet is placed, the whole remaining bet is taken out
    /// of TotalBet and reported, for example 10 on the box gives -10. The method then returns false
    /// so the caller does not subtract the chip value a second time.
    /// </summary>
    bool minusBet(int _curentBoxBet, int _chipValue)
    {
        GetBetBoxData data = MinusBet(_curentBoxBet, _chipValue); 
        if (data.Amount <= 0)
        {
            if (SelfBetAmount > 0)
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= SelfBetAmount;
                DataCollect(-SelfBetAmount);
                SelfBetAmount = data.Amount;
            }
            return false;
        }
        SelfBetAmount = data.Amount;
        if (data.IsEroor)
        {
            print(" {this.name}  having   {Data.Error}");
            MessageBox.Show(data.Error);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Wraps this button and its delta in one-element arrays, the form Globals.ButtonDataPush
    /// takes.
    /// </summary>
    private  void DataCollect(int _data)
    {
       IButtonData[] iData= new IButtonData[1];
       int[] iintData= new int[1];
        iData[0] = this;
        iintData[0] = _data;
        Globals.ButtonDataPush(iData, iintData);

    }
    /// <summary>
    /// Runs for every button on the ACTION_STORE_BET event and branches on the globally selected
    /// action; Undo stores nothing here.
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
    /// <summary>
    /// Applies the selected action using an amount passed in for this button.
    /// </summary>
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
    {

    }
    void Even(int bet)
    {

    }

    /// <summary>
    /// The setter relabels the chip, or removes it when the result reaches zero; no delta is pushed
    /// through DataCollect here.
    /// </summary>
    public void Undo(int bet)
    {

        SelfBetAmount -= bet;
        JACKPOT_GAMECONTROLLER.TotalBet-= bet;
    }
    /// <summary>
    /// Places the bet from an empty box, then adds the whole resulting SelfBetAmount to TotalBet.
    /// </summary>
    public void LastBet(int bet)
    {
        print("LAST BET ENTER");
        if (!insertBet(0, bet))
        {
            return;
        }
        JACKPOT_GAMECONTROLLER.TotalBet+=SelfBetAmount;
    }
    
    public void DoubleUp(int bet)
    {
        
       
    }

    /// <summary>
    /// Appends to the parallel lists in the same order, so an entry at one index in each list
    /// belongs to the same button.
    /// </summary>
    void StoreLastBet()
    {
        if (SelfBetAmount > 0)
        {
            Globals.lastBetbuttons.Add(this);
            Globals.lastBetAmount.Add(SelfBetAmount);
            Globals.doubleBetAmount.Add(SelfBetAmount);
            Globals.WriteDataDictionry.Add(SendValue, SelfBetAmount.ToString());
        }
    }
    /// <summary>
    /// Acts only on buttons already listed in doubleBetButtons. insertBet(amount, amount) tries to
    /// double the bet, so 50 becomes 100, and then half of the new amount (50) is both stored and
    /// added to TotalBet. On failure the entry is removed from both lists at the same index, which
    /// keeps them aligned.
    /// </summary>
    private void StoreDoubleUpBet()
    {
        if (SelfBetAmount <= 0)
            return;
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
            Debug.Log("C  {GLOBAL.lastBetbuttons.Count} and index is {index}");
        }
    }

    /// <summary>
    /// Uses the parity of the inherited SelfIndex, so only even-indexed buttons take a chip and
    /// record it in the odd/even lists.
    /// </summary>
    void StoreEvenBets()
    {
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
    /// <summary>
    /// Odd-indexed counterpart of StoreEvenBets.
    /// </summary>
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

    #region Win Buttons related Stuff

    /// <summary>
    /// Hover changes the sprite only while no chip is placed, because a placed chip keeps the
    /// highlight sprite.
    /// </summary>
    public  void OnPointerEnter(PointerEventData eventData)
    {
        if(chipInstance==null)
        {
            btnImage.sprite = _heighlightImage;
        }
        
    }

    //Detect when Cursor leaves the GameObject
    public  void OnPointerExit(PointerEventData eventData)
    {
        if (chipInstance == null)
        {
            btnImage.sprite = _normalImage;
        }

    }





    /// <summary>
    /// Reads characters 0, 1 and 2, so WinNumber needs at least three characters. The flag is reset
    /// first so that the previous round's match does not carry over.
    /// </summary>
    public void WinLightOn(string WinNumber)
    {
        isWinImagesOn = false;

        char winColor = ' ';
        char winColorCode = ' ';
        char randomRedBlack = ' ';
        char winOddEven = ' ';
        char randomOddEven = ' ';
        char winZero= ' ';

        char[] winnerdata = WinNumber.ToCharArray();
        winColor = winnerdata[0];
        winColorCode = winnerdata[1];
        // Maps the second character to 'r' when it is 'D' or 'H' and to 'b' otherwise.
        if (winnerdata[1] == 'D' || winnerdata[1] == 'H')
            randomRedBlack = 'r';
        else
            randomRedBlack = 'b';

        winOddEven = winnerdata[2];
        // Digits '1' to '6' give 's', '7' overrides the result to 'o', and any other character
        // gives 'l'.
        if(winnerdata[2]=='1' || winnerdata[2]=='2' || winnerdata[2]=='3' || winnerdata[2]=='4' || winnerdata[2]=='5' || winnerdata[2]=='6')
        {
            randomOddEven = 's';
        }
        else
        {
            randomOddEven = 'l';
        }

        if(winnerdata[2]=='7')
        {
            randomOddEven = 'o';
        }
        // The checks run in order and stop at the first one that equals SelfChar; any match lights
        // the button.
        if (SelfChar == winColor)
        {
            isWinImagesOn = true;

                Debug.Log("WIN NUMBER "+ WinNumber + "  game object name " + SelfChar + "charAndarBahar  " + winColor);
          
        }
        else if (SelfChar == winColorCode)
        {
            isWinImagesOn = true;

            Debug.Log("WIN NUMBER " + WinNumber + "  game object name " + SelfChar + "charAndarBahar  " + winColorCode);
        }
        else if (SelfChar == randomRedBlack)
        {
            isWinImagesOn = true;

            Debug.Log("WIN NUMBER " + WinNumber + "  game object name " + SelfChar + "charAndarBahar  " + randomRedBlack);
        }
        else if (SelfChar == randomOddEven)
        {
            isWinImagesOn = true;
            Debug.Log("WIN NUMBER " + WinNumber + "  game object name " + SelfChar + "charAndarBahar  " + randomOddEven);
        }
        else if (SelfChar == winOddEven)
        {
            isWinImagesOn = true;
            Debug.Log("WIN NUMBER " + WinNumber + "  game object name " + SelfChar + "charAndarBahar  " + winColor);
        }

        if(isWinImagesOn)
        {
            btnImage.sprite = _winImage;
        }
    }


    /// <summary>
    /// The WinNumber argument is not read; only buttons lit by WinLightOn go back to the normal
    /// sprite.
    /// </summary>
    public void WinLightOff(string WinNumber)
    {
        if(isWinImagesOn)
        {
            btnImage.sprite = _normalImage;
        }
       
    }
    #endregion

}
