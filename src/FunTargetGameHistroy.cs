/*
 * Fills a paged history table from Globals.listHistory. Clicking a row's total-bet or total-win
 * cell opens a detail panel that lists that transaction's series with their bet and payout. Start
 * picks the title from the game type. AssignData builds the rows for one index range and wires
 * each clickable cell to BetPoints or WinPoints with that row's list index. Both detail methods
 * empty winElementParent first, so the panel shows only the most recently clicked row.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunTargetGameHistroy : GAME_HISTORY
{
    /// <summary>
    /// A dr_type whose text contains "O" gets SpinGameName; any other type gets TimerGameName.
    /// </summary>
    void Start()
    {
        string DrType = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (DrType.Contains("O"))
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
        // Page count uses integer division: (Count - 1) / NumberOfhistoryElementPerPage + 1. For
        // 25 entries at 10 per page that is 24 / 10 + 1 = 3, shown as "1/3" when PageCount is 0.
        PagesCountText.text = (PageCount + 1).ToString() + "/" + (((Globals.listHistory.Count - 1) / NumberOfhistoryElementPerPage) + 1).ToString();
        for (int j = startPoint; j < EndPoint; j++)
        {
            // The lambdas below capture this per-iteration copy. Capturing j instead would leave
            // every button reading j's final value.
            int ListIndex = j;
            // EndPoint may run past the list; building stops once j reaches Count, so the last
            // page can be short.
            if (j == Globals.listHistory.Count) { return; }
            GameObject historyElement = Instantiate(histroyPrefab);
            // Each new row goes to sibling index 1, just after the parent's first child, so rows
            // added later appear above earlier ones.
            historyElement.transform.SetParent(historyElementParent.transform, false); historyElement.transform.SetSiblingIndex(1);
            historyElement.gameObject.SetActive(true);
            historyElement.gameObject.name = (j).ToString();
            // The prefab's children 0 to 8 must follow this column order, and children 4 and 5
            // also need a Button.
            historyElement.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].play_draw;
            historyElement.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].trans_id;
            historyElement.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].date;
            historyElement.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].open_bal;
            historyElement.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].total_bet;
            historyElement.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => { BetPoints(ListIndex); }); // total bet click 
            historyElement.transform.GetChild(5).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].total_win;
            historyElement.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(() => { WinPoints(ListIndex); }); // total win click 
            historyElement.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].bal_cr_dr;
            historyElement.transform.GetChild(7).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].close_bal;
            historyElement.transform.GetChild(8).GetChild(0).GetComponent<Text>().text = Globals.listHistory[j].result;
            // The grand totals do not depend on j, so they are rewritten with the same value on
            // every iteration. When no row is built they keep their old text.
            TotalWinText.text = (Globals.GAME_MRP * Globals.grandwin).ToString();
            TotalBetText.text = Globals.grandbet.ToString();
        }
    }

    /// <summary>
    /// Lists every series of the transaction. Series whose first character matches the result's
    /// first character are highlighted red and paid SinglePay times the digit at result index 3;
    /// all others show a payout of 0. The result needs at least four characters with a digit at
    /// index 3, or Substring or Convert throws. Example: digit 2 and SinglePay 9 give a matching
    /// series with nbet 10 the text "10 : 180".
    /// </summary>
    public void BetPoints(int _index)
    {
        winBetPanel.SetActive(true);
        DestroyChildrens(winElementParent.transform);
        print("betPoints" + _index + Globals.listHistory[_index].trans_id + " Count " + Globals.listHistory[_index].nooftupple + " " + Globals.listHistory[_index].series.Length);
        int winNumberMultiplyer = 1;
        string win = Globals.listHistory[_index].result.ToString();
        WinBetTranID.text = Globals.listHistory[_index].trans_id;
        winNumberMultiplyer = System.Convert.ToInt32(Globals.listHistory[_index].result.Substring(3, 1));
        // series and nbet must each hold at least nooftupple entries.
        for (int i = 0; i < Globals.listHistory[_index].nooftupple; i++)
        {

            float Bet = 0;
            GameObject historyElement = Instantiate(winPrefab);
            historyElement.transform.SetParent(winElementParent.transform, false);
            historyElement.gameObject.SetActive(true);
            string Serise = string.Empty;


            Serise = Globals.listHistory[_index].series[i];
            if (Serise[0] == win[0])
            {
                Bet = Globals.SinglePay * winNumberMultiplyer;
                historyElement.GetComponent<Image>().enabled = true;
                historyElement.GetComponent<Image>().color = Color.red;
            }

            historyElement.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Globals.listHistory[_index].series[i].Trim();
            historyElement.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = (Globals.listHistory[_index].nbet[i] + " : " + (Globals.listHistory[_index].nbet[i] * Bet));


        }

    }



    /// <summary>
    /// Uses the same matching and payout rule as BetPoints, but creates rows only for winning
    /// series, so the panel stays empty when nothing matched.
    /// </summary>
    public void WinPoints(int _index)
    {
        winBetPanel.SetActive(true);
        DestroyChildrens(winElementParent.transform);
        print("betPoints" + _index + Globals.listHistory[_index].trans_id + " Count " + Globals.listHistory[_index].nooftupple + " " + Globals.listHistory[_index].series.Length);
        int winNumberMultiplyer = 1;
        string win = Globals.listHistory[_index].result.ToString();
        winNumberMultiplyer = System.Convert.ToInt32(Globals.listHistory[_index].result.Substring(3, 1));
        WinBetTranID.text = Globals.listHistory[_index].trans_id;
        for (int i = 0; i < Globals.listHistory[_index].nooftupple; i++)
        {
            string Serise = string.Empty;


            Serise = Globals.listHistory[_index].series[i];
            float Bet = 0;
            if (Serise[0] == win[0])
            {

                GameObject historyElement = Instantiate(winPrefab);
                historyElement.transform.SetParent(winElementParent.transform, false);
                historyElement.gameObject.SetActive(true);
                Bet = Globals.SinglePay * winNumberMultiplyer;
                historyElement.GetComponent<Image>().enabled = true;
                historyElement.GetComponent<Image>().color = Color.red;
                historyElement.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Globals.listHistory[_index].series[i].Trim();
                historyElement.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = (Globals.listHistory[_index].nbet[i] + " : " + (Globals.listHistory[_index].nbet[i] * Bet));
            }

        }

    }
}
