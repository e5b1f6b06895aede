/*
 * Fills the paged round history and builds per-round bet breakdown panels. AssignData, called by
 * the base pager, creates one row per record in Globals.listHistory, fills its columns and tints
 * it. It also wires the row's bet and win cells to BetPoints and WinPoints with that record's
 * index. A result string is read as side letter, suit letter and rank character, and each series
 * entry is read as a bet code whose first character selects the bet kind. BetPoints lists every
 * bet of a round with its payout, while WinPoints lists only the winning bets.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FunABGameHistory : GAME_HISTORY
{
    /// <summary>
    /// Indexed by getResult, which yields 0 to 51: suits in the order clubs, diamonds, hearts,
    /// spades, each as a block of 13 ranks.
    /// </summary>
    [SerializeField] CardsScriptableData cards;
    /// <summary>
    /// Index 0 is used for results on side 'A', and index 1 for any other first character, as
    /// chosen by getAB.
    /// </summary>
    [SerializeField] Sprite[] AorB;

    /// <summary>
    /// Holds the row most recently created by AssignData; CheckExceptionCase tints this row, so it
    /// has to run before the next row replaces it.
    /// </summary>
    GameObject _element;

    void Start()
    {
        // dr_type is held as bytes and decoded as UTF-8; any 'O' in it selects the spin title,
        // otherwise the timer title is used.
        string gameType = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (gameType.Contains("O"))
        {
            GameNameText.text = SpinGameName;
        }
        else
        {
            GameNameText.text = TimerGameName;
        }
    }

    public override void AssignData(int startPoint, int EndPoint)
    {
        // The page label shows current page over total pages. Example: 5 records at 2 per page
        // with PageCount 2 shows 3/3, since (5-1)/2+1 is 3.
        PagesCountText.text = (PageCount + 1).ToString() + "/" + (((Globals.listHistory.Count - 1) / NumberOfhistoryElementPerPage) + 1).ToString();

        // Rows cover record indices from startPoint up to but not including EndPoint.
        for (int i = startPoint; i < EndPoint; i++)
        {
            _element = null;
           // The button lambdas below capture this per-iteration copy; capturing i itself would
           // give every button the loop's final value.
           int ListIndex = i;
            // The last page can be partial, so reaching the end of the list stops filling early.
            if (i == Globals.listHistory.Count)
            {
                return;
            }
            _element = Instantiate(histroyPrefab);
            _element.transform.SetParent(historyElementParent.transform, false);
            // Each new row is inserted right after child 0, so within a page later records appear
            // above earlier ones.
            _element.transform.SetSiblingIndex(1);
            _element.gameObject.SetActive(true);
            _element.gameObject.name = i.ToString();

            // Children 0 to 7 are text columns in a fixed order, so the prefab's child layout must
            // match these indices.
            _element.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].play_draw;
            _element.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].trans_id;
            _element.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].date;
            _element.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].open_bal;
            _element.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].total_bet;
            // The total bet cell opens the full bet breakdown for this record.
            _element.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => BetPoints(ListIndex));
            _element.transform.GetChild(5).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].total_win;
            print("total win " + Globals.listHistory[i].total_win);

            // The total win cell opens the list of winning bets only.
            _element.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(() => WinPoints(ListIndex));
            _element.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].bal_cr_dr;
            _element.transform.GetChild(7).GetChild(0).GetComponent<Text>().text = Globals.listHistory[i].close_bal;
            // Child 8 shows the result card sprite and the side sprite, both derived from the
            // result string.
            _element.transform.GetChild(8).GetChild(0).GetComponent<Image>().sprite = cards.Cards[getResult(Globals.listHistory[i].result)];
            _element.transform.GetChild(8).GetChild(1).GetComponent<Image>().sprite = AorB[getAB(Globals.listHistory[i].result)];


            // These totals come from Globals rather than from the rows, so they are the same on
            // every page and are rewritten on each iteration.
            TotalWinText.text = (Globals.GAME_MRP * Globals.grandwin).ToString();
            TotalBetText.text = Globals.grandbet.ToString();
            CheckExceptionCase(ListIndex);
        }

    }

    /// <summary>
    /// Tints the current row red when the result's rank character is '7'. It tints the row green
    /// when an A or B bet sits on the winning side and passes the same multiple-of-13 test that
    /// BetPoints uses to pick AB_ABPay1stCard. A record with no series entries leaves the row
    /// unchanged.
    /// </summary>
    void CheckExceptionCase(int _index)
    {
        int index = _index;
        for (int i = 0; i < Globals.listHistory[index].nooftupple; i++)
        {
            string temp = Globals.listHistory[index].series[i];
            char[] Bet = temp.ToCharArray();
            char[] ResultChar = Globals.listHistory[index].result.ToCharArray();
            // This is checked inside the per-bet loop, so the red tint applies even if the switch
            // below matches nothing, and a later green match overrides it.
            if (ResultChar[2] == '7')
            {
                _element.GetComponent<Image>().enabled = true;
                _element.GetComponent<Image>().color = Color.red;
            }
            switch (Bet[0])
            {
                case 'A':
                    temp = "Andar";
                    if (ResultChar[0] == 'A')
                    {
                        // The C# remainder keeps the sign of the left operand, but any multiple of
                        // 13, negative or positive, still gives 0.
                        if ((Globals.listHistory[index].resultArray[0] - Globals.listHistory[index].resultArray[2]) % 13 == 0)
                        {
                            _element.GetComponent<Image>().enabled = true;
                            _element.GetComponent<Image>().color = Color.green;
                        }
                    }
                    break;
                case 'B':
                    temp = "Bahar";
                    if (ResultChar[0] == 'B')
                    {
                        if ((Globals.listHistory[index].resultArray[0] - Globals.listHistory[index].resultArray[1]) % 13 == 0)
                        {
                            _element.GetComponent<Image>().enabled = true;
                            _element.GetComponent<Image>().color = Color.green;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Maps a result string to a card index: the suit at position 1 picks a block of 13, and the
    /// rank at position 2 adds an offset. Example: "BH5" gives 26 plus 4 for 30, and "AST" gives 39
    /// plus 9 for 48.
    /// </summary>
    int getResult(String stringname)
    {
        int result = 0;
        switch (stringname[1])
        {
            case 'C':
                result = 0;
                break;
            case 'D':
                result = 13;
                break;
            case 'H':
                result = 26;
                break;
            case 'S':
                result = 39;
                break;
            default:
                break;
        }
        switch (stringname[2])
        {
            case 'T':
                result += 9;
                break;
            case 'J':
                result += 10;
                break;
            case 'Q':
                result += 11;
                break;
            case 'K':
                result += 12;
                break;
            default:
                // Digits map by character code: '1' becomes 0 and '9' becomes 8, so T at 9 follows
                // on directly. An unknown suit letter leaves the block at 0.
                result = result + (int)stringname[2] - 49;
                break;
        }
        return result;
    }

    /// <summary>
    /// Any first character other than 'A' maps to the second side sprite.
    /// </summary>
    int getAB(String stringname)
    {
        if (stringname[0] == 'A')
            return 0;
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Opens the breakdown panel for one record and lists every bet of that round. Winners are
    /// coloured red and shown as stake : stake times payout, and losers are shown with payout 0.
    /// Example: a winning colour bet of 10 with AB_ColorPay at 2 shows "10 : 20".
    /// </summary>
    public void BetPoints(int _index)
    {
        winBetPanel.SetActive(true);
        // Child 0 of the parent is kept, since DestroyChildrens starts at index 1.
        DestroyChildrens(winElementParent.transform);
        WinBetTranID.text = Globals.listHistory[_index].trans_id;
        bool isDestroy = false;

        int index = _index;
        // nooftupple is the number of bets in the record; series[i] holds bet i's code and nbet[i]
        // its stake.
        for (int i = 0; i < Globals.listHistory[index].nooftupple; i++)
        {
            float PayValue = 0;
            string temp = Globals.listHistory[index].series[i];
            char[] Bet = temp.ToCharArray();
            char Result1 = ' ';
            char[] ResultChar = Globals.listHistory[index].result.ToCharArray();

            // For the result's colour, diamonds and hearts count as red and any other suit as
            // black.
            char Result2 = ResultChar[1] == 'D' || ResultChar[1] == 'H' ? 'R' : 'B';

            // For the result's range, T, J, Q, K, 8 and 9 mark 'B', and other ranks except 7 mark
            // 'S'. A 7 leaves a space, so neither range bet wins.
            if (ResultChar[2] == 'T' || ResultChar[2] == 'J' || ResultChar[2] == 'Q' || ResultChar[2] == 'K' || ResultChar[2] == '8' || ResultChar[2] == '9')
            {
                Result1 = 'B';
            }
            else if (ResultChar[2] != '7')
            {
                Result1 = 'S';
            }

            bool number = false;
            bool cardType = false;

            // The first bet character picks the kind. A and B are side bets. 0 is a rank bet read
            // from position 2, and 1 is a suit bet read from position 1. 2 is colour, where only C
            // at position 1 means black. 3 is range, where 1 at position 2 means A to 6. Any other
            // character leaves temp as the raw series string and PayValue at 0.
            switch (Bet[0])
            {
                case 'A':
                    temp = "Andar";
                    PayValue = Globals.AB_ABPay;
                    if (ResultChar[0] == 'A')
                    {
                        // The AB_ABPay1stCard rate replaces AB_ABPay only when the bet's side won
                        // and resultArray[0] and resultArray[2] differ by a multiple of 13; for B
                        // the comparison uses resultArray[1] instead.
                        if ((Globals.listHistory[index].resultArray[0] - Globals.listHistory[index].resultArray[2]) % 13 == 0)
                        {
                            PayValue = Globals.AB_ABPay1stCard;
                        }
                    }
                    break;
                case 'B':
                    temp = "Bahar";
                    PayValue = Globals.AB_ABPay;
                    if (ResultChar[0] == 'B')
                    {
                        if ((Globals.listHistory[index].resultArray[0] - Globals.listHistory[index].resultArray[1]) % 13 == 0)
                        {
                            PayValue = Globals.AB_ABPay1stCard;
                        }
                    }
                    break;
                case '0':
                    temp = string.Empty;
                    number = true;
                    PayValue = Globals.AB_PCardPay;
                    break;
                case '1':
                    cardType = true;
                    PayValue = Globals.AB_CardTypePay;
                    temp = string.Empty;
                    break;
                case '2':
                    if (Bet[1].ToString().Contains("C") == true)
                    {
                        temp = "Black";
                    }
                    else
                    {
                        temp = "Red";
                    }
                    PayValue = Globals.AB_ColorPay;
                    break;
                case '3':
                    if (Bet[2].ToString().Contains("1") == true)
                    {
                        temp = "A to 6";
                    }
                    else
                    {
                        temp = "8 to K";
                    }
                    PayValue = Globals.AB_SixCardPay;
                    break;

            }

            // Suit and rank bets build their label here from an empty temp, so the win tests below
            // compare against the full names.
            if (cardType == true)
            {
                switch (Bet[1])
                {
                    case 'C':
                        temp += "Clubs";
                        break;
                    case 'D':
                        temp += "Diamonds";
                        break;
                    case 'H':
                        temp += "Hearts";
                        break;
                    case 'S':
                        temp += "Spades";
                        break;
                    default:
                        break;
                }
            }

            if (number == true)
            {
                switch (Bet[2])
                {
                    case 'T':
                        temp += "10";
                        break;
                    case 'J':
                        temp += "Jack";
                        break;
                    case 'Q':
                        temp += "Queen";
                        break;
                    case 'K':
                        temp += "King";
                        break;
                    default:
                        temp += Bet[2].ToString();
                        break;
                }
            }
            // The label is matched against the result, and the first test that matches marks the
            // bet as won. Only label text is compared, so these strings must stay in step with the
            // labels set above.
            if (ResultChar[0] == 'A' && temp == "Andar")
            {
                isDestroy = true;
            }
            else if (ResultChar[0] == 'B' && temp == "Bahar")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'H' && temp == "Hearts")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'S' && temp == "Spades")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'D' && temp == "Diamonds")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'C' && temp == "Clubs")
            {
                isDestroy = true;
            }
            else if (Result2 == 'R' && temp == "Red")
            {
                isDestroy = true;
            }
            else if (Result2 == 'B' && temp == "Black")
            {
                isDestroy = true;
            }
            else if (Result1 == 'S' && temp == "A to 6")
            {
                isDestroy = true;
            }
            else if (Result1 == 'B' && temp == "8 to K")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == '1' && temp == "1")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'T' && temp == "10")
            {
                isDestroy = true;
            }
            else if (temp != "10" && temp == ResultChar[2].ToString())
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'J' && temp == "Jack")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'Q' && temp == "Queen")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'K' && temp == "King")
            {
                isDestroy = true;
            }

            GameObject _element = Instantiate(winPrefab);
            _element.transform.SetParent(winElementParent.transform, false);
            _element.gameObject.SetActive(true);
            if (isDestroy == true)
            {
                _element.GetComponent<Image>().enabled = true;
                _element.GetComponent<Image>().color = Color.red;
            }
            else
            {
                // Losing bets still get a row, but their payout is forced to 0.
                PayValue = 0;
            }
            _element.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = temp;
            _element.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Globals.listHistory[index].nbet[i].ToString() + " : " + (Globals.listHistory[index].nbet[i] * PayValue).ToString();
            // isDestroy is declared outside the loop, so it is reset here before the next bet.
            isDestroy = false;
        }

    }

    /// <summary>
    /// Uses the same decoding and win tests as BetPoints, but creates a row only for winning bets,
    /// so a round without a win leaves the panel empty apart from child 0.
    /// </summary>
    public void WinPoints(int _index)
    {
        winBetPanel.SetActive(true);
        DestroyChildrens(winElementParent.transform);
        WinBetTranID.text = Globals.listHistory[_index].trans_id;
        bool isDestroy = false;


        int index = _index;
        for (int i = 0; i < Globals.listHistory[index].nooftupple; i++)
        {
            float PayValue = 0;
            string temp = Globals.listHistory[index].series[i];
            char[] Bet = temp.ToCharArray();
            char Result1 = ' ';
            char[] ResultChar = Globals.listHistory[index].result.ToCharArray();

            char Result2 = ResultChar[1] == 'D' || ResultChar[1] == 'H' ? 'R' : 'B';

            if (ResultChar[2] == 'T' || ResultChar[2] == 'J' || ResultChar[2] == 'Q' || ResultChar[2] == 'K' || ResultChar[2] == '8' || ResultChar[2] == '9')
            {
                Result1 = 'B';
            }
            else if (ResultChar[2] != '7')
            {
                Result1 = 'S';
            }

            bool number = false;
            bool cardType = false;

            switch (Bet[0])
            {
                case 'A':
                    temp = "Andar";
                    PayValue = Globals.AB_ABPay;
                    if (ResultChar[0] == 'A')
                    {
                        if ((Globals.listHistory[index].resultArray[0] - Globals.listHistory[index].resultArray[2]) % 13 == 0)
                        {
                            PayValue = Globals.AB_ABPay1stCard;
                        }
                    }
                    break;
                case 'B':
                    temp = "Bahar";
                    PayValue = Globals.AB_ABPay;
                    if (ResultChar[0] == 'B')
                    {
                        if ((Globals.listHistory[index].resultArray[0] - Globals.listHistory[index].resultArray[1]) % 13 == 0)
                        {
                            PayValue = Globals.AB_ABPay1stCard;
                        }
                    }
                    break;
                case '0':
                    temp = string.Empty;
                    number = true;
                    PayValue = Globals.AB_PCardPay;
                    break;
                case '1':
                    cardType = true;
                    PayValue = Globals.AB_CardTypePay;
                    temp = string.Empty;
                    break;
                case '2':
                    if (Bet[1].ToString().Contains("C") == true)
                    {
                        temp = "Black";
                    }
                    else
                    {
                        temp = "Red";
                    }
                    PayValue = Globals.AB_ColorPay;
                    break;
                case '3':
                    if (Bet[2].ToString().Contains("1") == true)
                    {
                        temp = "A to 6";
                    }
                    else
                    {
                        temp = "8 to K";
                    }
                    PayValue = Globals.AB_SixCardPay;
                    break;
                default:
                    break;
            }

            if (cardType == true)
            {
                switch (Bet[1])
                {
                    case 'C':
                        temp += "Clubs";
                        break;
                    case 'D':
                        temp += "Diamonds";
                        break;
                    case 'H':
                        temp += "Hearts";
                        break;
                    case 'S':
                        temp += "Spades";
                        break;
                    default:
                        break;
                }
            }

            if (number == true)
            {
                switch (Bet[2])
                {
                    case 'T':
                        temp += "10";
                        break;
                    case 'J':
                        temp += "Jack";
                        break;
                    case 'Q':
                        temp += "Queen";
                        break;
                    case 'K':
                        temp += "King";
                        break;
                    default:
                        temp += Bet[2].ToString();
                        break;
                }
            }

            if (ResultChar[0] == 'A' && temp == "Andar")
            {
                isDestroy = true;
            }
            else if (ResultChar[0] == 'B' && temp == "Bahar")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'H' && temp == "Hearts")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'S' && temp == "Spades")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'D' && temp == "Diamonds")
            {
                isDestroy = true;
            }
            else if (ResultChar[1] == 'C' && temp == "Clubs")
            {
                isDestroy = true;
            }
            else if (Result2 == 'R' && temp == "Red")
            {
                isDestroy = true;
            }
            else if (Result2 == 'B' && temp == "Black")
            {
                isDestroy = true;
            }
            else if (Result1 == 'S' && temp == "A to 6")
            {
                isDestroy = true;
            }
            else if (Result1 == 'B' && temp == "8 to K")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == '1' && temp == "1")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'T' && temp == "10")
            {
                isDestroy = true;
            }
            else if (temp != "10" && temp == ResultChar[2].ToString())
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'J' && temp == "Jack")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'Q' && temp == "Queen")
            {
                isDestroy = true;
            }
            else if (ResultChar[2] == 'K' && temp == "King")
            {
                isDestroy = true;
            }

            // Losing bets are skipped entirely instead of being shown with a zero payout.
            if (isDestroy == true)
            {
                GameObject _element = Instantiate(winPrefab);
                _element.transform.SetParent(winElementParent.transform, false);
                _element.gameObject.SetActive(true);
                _element.GetComponent<Image>().enabled = true;
                _element.GetComponent<Image>().color = Color.red;
                _element.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = temp;
                _element.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Globals.listHistory[index].nbet[i].ToString() + " : " + (Globals.listHistory[index].nbet[i] * PayValue).ToString();
                // This is reset only after a win, the only case in which it was set.
                isDestroy = false;
            }
        }
    }

}
