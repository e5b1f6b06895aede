using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a Matka round on the level the selector chose: bets on cells, rows and columns with undo,
/// clear, repeat and double, the submit, the countdown of timer draws, the result, the win and the
/// history. The MatkaBetButtonScript cells, MatkaHorizontalBet, MatkaVerticalBet and Resultimage
/// work through its statics and fields.
/// </summary>
public class MatkaMainScript : MonoBehaviour
{
    public static MatkaMainScript mainScript;
    public static int ChipSelected;
    public static bool DeleteBetFlag;
    public static bool Exit = false;
    public static Stack<MTKUndo> undoStack = new Stack<MTKUndo>();
    public static PlayScheme playScheme;
    /// <summary>
    /// What each cell bets on, in cell order; Submit_Data puts the bet type before it. Cells 0-9 are
    /// the digits (Akda). Then come 12 rows of single pattis (SP), 9 of double pattis (DP) and one of
    /// triple pattis, ten to a row: cell i stands under digit i % 10, the last digit of its patti's
    /// digit sum. A patti's digits rise, 0 counting as ten, so 190 but no 019.
    /// </summary>
    public static readonly string[] buttons = MakeButtons();
    /// <summary>
    /// Each cell's stake in the last submitted bet, for repeat, undo and the win.
    /// </summary>
    private static int[] previousBet = new int[0];

    public MatkaBetButtonScript[] betButtons;
    public Button undoButton;
    public Button spinButton;
    public Button clearButton;
    public Button doubleUpButton;
    public Button historyButton;
    public Button infoButton;
    public Button lastBetButton;
    public Button homeButton;
    public Toggle deleteToggle;
    public Text balanceText;
    public Text totalBetText;
    public Text totalWinText;
    public Text countDownText;
    public Canvas canvasMain;
    public Canvas canvasInfo;
    public GameObject objResultPanel;
    public GameObject objResultElement;
    // The result reels, played by Resultimage.
    public GameObject m_WinResultCanvas;
    public GameObject element1;
    public GameObject element2;
    public GameObject element3;
    public GameObject toadjustanchorobj1;
    public GameObject toadjustanchorobj2;
    public GameObject toadjustanchorobj3;
    public Text[] text1;
    public Text[] text2;
    public Text[] text3;
    public Text[] text4;
    public Text[] text5;
    public Text[] text6;
    public int num1;
    public int num2;
    public int num3;
    public DoTweenAnimation slot4Anim;
    public DoTweenAnimation slot5Anim;
    public DoTweenAnimation slot6Anim;
    public Animator m_resultanim;
    public AudioClip win1;

    /// <summary>
    /// The game's draw type, read from the game list whenever asked, so the level selector can test
    /// it before this script wakes.
    /// </summary>
    public static string drtype
    {
        get { return Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type); }
    }

    /// <summary>
    /// Setting this drives the buttons through mainScript, as in Three Dice.
    /// </summary>
    public static float TotalBet
    {
        get { return Globals.TotalBet; }
        set
        {
            Globals.TotalBet = value;
            if (Globals.TotalBet <= 0)
            {
                mainScript.deleteToggle.isOn = false;
                mainScript.deleteToggle.interactable = false;
                mainScript.clearButton.interactable = false;
                mainScript.spinButton.interactable = false;
            }
            else
            {
                mainScript.deleteToggle.interactable = !AutoSpinControler.thisObj.loop && AutoSpinControler.thisObj.spin == 0;
                mainScript.clearButton.interactable = !AutoSpinControler.thisObj.loop && AutoSpinControler.thisObj.spin == 0;
                if (!AutoSpinControler.thisObj.flag)
                {
                    mainScript.spinButton.interactable = true;
                }
            }
        }
    }

    private void Awake()
    {
        mainScript = this;
    }

    void Start()
    {
        Globals.balanceText = balanceText;
        Globals.totalBettext = totalBetText;
        Globals.totalWinText = totalWinText;
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        Globals.UserMoney = Globals.UserMoney;
        Globals.boolInteractable = true;
        Exit = false;
        ChipSelected = 0;
        DeleteBetFlag = false;
        undoStack = new Stack<MTKUndo>();
        previousBet = new int[betButtons.Length];
        TotalBet = 0;
        Globals.TotalWin = 0;
        deleteToggle.onValueChanged.AddListener((a) => DeleteBetFlag = deleteToggle.isOn);
        clearButton.onClick.AddListener(() => ClearBets());
        undoButton.onClick.AddListener(() => Undone());
        lastBetButton.onClick.AddListener(() => LastBetButtonOnClickHandler());
        doubleUpButton.onClick.AddListener(() => DoubleUpBetOnClickHandler());
        spinButton.onClick.AddListener(() => SpinButtonOnclickHandler());
        infoButton.onClick.AddListener(() => OpenInfo());
        lastBetButton.interactable = false;
        undoButton.interactable = false;
        doubleUpButton.gameObject.SetActive(false);
        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
        ResultBar(true);
        // Timer draws are submitted by the countdown; the others by the spin button.
        spinButton.gameObject.SetActive(!drtype.Contains("F"));
        countDownText.gameObject.SetActive(drtype.Contains("F"));
        if (drtype.Contains("F"))
        {
            StartCoroutine(Countdown());
        }
        StartCoroutine(MatkaChipScript.objMatkaChipScript.updatePanel(true));
    }

    private static string[] MakeButtons()
    {
        string[] cells = new string[230];
        int[,] rows = new int[3, 10];
        int[] start = { 10, 130, 220 };
        for (int d = 0; d < 10; d++)
        {
            cells[d] = d.ToString();
        }
        for (int a = 1; a <= 10; a++)
        {
            for (int b = a; b <= 10; b++)
            {
                for (int c = b; c <= 10; c++)
                {
                    // 0: three different digits (SP), 1: two alike (DP), 2: all alike (triple).
                    int kind = (a == b ? 1 : 0) + (b == c ? 1 : 0);
                    int column = (a + b + c) % 10;
                    cells[start[kind] + rows[kind, column]++ * 10 + column] = "" + a % 10 + b % 10 + c % 10;
                }
            }
        }
        return cells;
    }

    /// <summary>
    /// On mobile the play-scheme tab is a canvas of its own, hidden while the info canvas shows.
    /// </summary>
    public static void SetPlaymodeCanvas(bool value)
    {
        switch (playScheme)
        {
            case PlayScheme.Akda:
                GameSwitchScript.obj.objAkda.enabled = value;
                break;
            case PlayScheme.SP:
                GameSwitchScript.obj.objSP.enabled = value;
                break;
            case PlayScheme.DP:
                GameSwitchScript.obj.objDP.enabled = value;
                break;
            case PlayScheme.Triple:
                GameSwitchScript.obj.objTriple.enabled = value;
                break;
        }
    }

    void OpenInfo()
    {
        if (Globals.isMobile)
        {
            SetPlaymodeCanvas(false);
        }
        canvasMain.enabled = false;
        canvasInfo.enabled = true;
    }

    void CloseInfo()
    {
        if (canvasInfo.enabled)
        {
            if (Globals.isMobile)
            {
                SetPlaymodeCanvas(true);
            }
            canvasMain.enabled = true;
            canvasInfo.enabled = false;
        }
    }

    private void AddToCell(MatkaBetButtonScript cell, int amount)
    {
        cell.Bet += amount;
        TotalBet += amount;
    }

    /// <summary>
    /// Empties the table. A bet cleared unplayed, or refused by the server, wins nothing.
    /// </summary>
    public void ClearBets()
    {
        Globals.timerBetPlaced = false;
        TotalBet = 0;
        Globals.TotalWin = 0;
        totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        foreach (MatkaBetButtonScript cell in betButtons)
        {
            cell.Bet = 0;
        }
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            undoStack.Clear();
            undoButton.interactable = false;
            lastBetButton.gameObject.SetActive(true);
            doubleUpButton.gameObject.SetActive(false);
            lastBetButton.interactable = isLastBetAvailable();
            if (!AutoSpinControler.thisObj.flag)
            {
                infoButton.interactable = historyButton.interactable = true;
            }
            homeButton.interactable = true;
        }
        // This ends an auto-play round.
        if (AutoSpinControler.thisObj != null)
        {
            AutoSpinControler.thisObj.loop = false;
        }
    }

    public void Undone()
    {
        if (undoStack.Count == 0)
        {
            undoButton.interactable = false;
            return;
        }
        deleteToggle.isOn = false;
        MTKUndo last = undoStack.Pop();
        undoButton.interactable = undoStack.Count > 0;
        switch (last.operation)
        {
            case Operation.Add:
                AddToCell(last.cartItem.Button, -last.cartItem.Qty);
                break;
            case Operation.Remove:
                AddToCell(last.cartItem.Button, last.cartItem.Qty);
                break;
            case Operation.Horizontal:
                // Index is the row's first cell, and the scheme its length on mobile.
                for (int i = last.cartItem.Index; i < last.cartItem.Index + MatkaHorizontalBet.GetRowLenth(last.scheme) * MatkaHorizontalBet.columnLength; i += MatkaHorizontalBet.columnLength)
                {
                    AddToCell(betButtons[i], -last.cartItem.Qty);
                }
                break;
            case Operation.Vertical:
                // Index is the column, which holds cells Index*10 to Index*10+9.
                for (int i = last.cartItem.Index * MatkaVerticalBet.columnLength; i < (last.cartItem.Index + 1) * MatkaVerticalBet.columnLength; i++)
                {
                    AddToCell(betButtons[i], -last.cartItem.Qty);
                }
                break;
            case Operation.LastBet:
                // Qty 1 undoes a repeat, which added the last bet; Qty 2 a double, which added half
                // of each stake.
                for (int i = 0; i < betButtons.Length; i++)
                {
                    AddToCell(betButtons[i], -(last.cartItem.Qty == 1 ? previousBet[i] : betButtons[i].Bet / 2));
                }
                break;
        }
        if (TotalBet == 0)
        {
            lastBetButton.gameObject.SetActive(true);
            lastBetButton.interactable = isLastBetAvailable();
            doubleUpButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Whether adding amounts[i] to each cell keeps it within its maximum and the table within the
    /// balance.
    /// </summary>
    private bool CanAdd(int[] amounts)
    {
        for (int i = 0; i < betButtons.Length; i++)
        {
            if (amounts[i] > 0 && betButtons[i].Bet + amounts[i] > betButtons[i].MTK_MaxValue)
            {
                MessageBox.Show(" Your upper Limit is " + betButtons[i].MTK_MaxValue + " in " + betButtons[i].gameObject.tag);
                return false;
            }
        }
        if (TotalBet + amounts.Sum() > Globals.UserMoney)
        {
            MessageBox.Show("Low Point");
            return false;
        }
        return true;
    }

    void DoubleUpBetOnClickHandler()
    {
        int[] stakes = betButtons.Select(b => b.Bet).ToArray();
        if (CanAdd(stakes))
        {
            for (int i = 0; i < betButtons.Length; i++)
            {
                AddToCell(betButtons[i], stakes[i]);
            }
            undoStack.Push(new MTKUndo { cartItem = new MTKCart(null, 2), operation = Operation.LastBet, scheme = PlayScheme.Else });
            undoButton.interactable = true;
        }
    }

    public bool isLastBetAvailable()
    {
        return previousBet.Any(b => b > 0);
    }

    public void LastBetButtonOnClickHandler()
    {
        if (!isLastBetAvailable())
        {
            lastBetButton.interactable = false;
            return;
        }
        if (AutoSpinControler.thisObj != null && !AutoSpinControler.thisObj.loop)
        {
            ClearBets();
        }
        Globals.TotalWin = 0;
        if (!CanAdd(previousBet))
        {
            return;
        }
        for (int i = 0; i < betButtons.Length; i++)
        {
            AddToCell(betButtons[i], previousBet[i]);
        }
        undoStack.Push(new MTKUndo { cartItem = new MTKCart(null, 1), operation = Operation.LastBet, scheme = PlayScheme.Else });
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            lastBetButton.gameObject.SetActive(false);
            doubleUpButton.gameObject.SetActive(true);
            doubleUpButton.interactable = true;
            undoButton.interactable = true;
        }
        if (drtype.Contains("O") && AutoSpinControler.thisObj != null && !AutoSpinControler.thisObj.window.activeSelf)
        {
            spinButton.interactable = true;
        }
    }

    public void SpinButtonOnclickHandler()
    {
        if (TotalBet <= 0)
        {
            return;
        }
        foreach (MatkaBetButtonScript cell in betButtons)
        {
            // A stake below its cell's minimum cancels the spin and clears the table.
            if (cell.Bet != 0 && cell.Bet < cell.MTK_MinValue)
            {
                MessageBox.Show("Lower Limit for " + cell.gameObject.tag + " is " + cell.MTK_MinValue);
                AutoSpinControler.thisObj.reset();
                ClearBets();
                return;
            }
        }
        PlayButtonPressed();
        Client.clientObj.Submit_Data(gameObject);
        Globals.timerBetPlaced = true;
    }

    /// <summary>
    /// Locks the table until the round ends and keeps the bet for repeat and the win.
    /// </summary>
    private void PlayButtonPressed()
    {
        Globals.boolInteractable = false;
        spinButton.interactable = false;
        lastBetButton.interactable = false;
        doubleUpButton.interactable = false;
        clearButton.interactable = false;
        deleteToggle.isOn = false;
        deleteToggle.interactable = false;
        undoStack.Clear();
        undoButton.interactable = false;
        infoButton.interactable = false;
        if (!drtype.Contains("O"))
        {
            historyButton.interactable = true;
        }
        previousBet = betButtons.Select(b => b.Bet).ToArray();
    }

    /// <summary>
    /// Timer draws: shows the seconds left, and on the first frame with 1 to 5 seconds left closes
    /// the windows, locks the table and submits what is staked.
    /// </summary>
    IEnumerator Countdown()
    {
        bool locked = false;
        while (!Exit)
        {
            yield return new WaitForEndOfFrame();
            countDownText.text = Globals.GetRemainingTime();
            TimeSpan left = Globals.timeRemaining;
            countDownText.text = ((left.Hours * 3600) + (left.Minutes * 60) + left.Seconds).ToString();
            if (left.Minutes == 0 && left.Seconds <= 5 && left.Seconds > 0 && !locked)
            {
                locked = true;
                GameObject historyWindow = GameObject.Find("HistoryWindow");
                if (historyWindow)
                {
                    History.m_history.CloseButtonClick();
                    historyWindow.SetActive(false);
                }
                GameObject historyDetail = GameObject.Find("HistoryDetail(Clone)");
                if (historyDetail != null)
                {
                    Destroy(historyDetail);
                }
                CloseInfo();
                Globals.boolInteractable = false;
                lastBetButton.interactable = false;
                doubleUpButton.interactable = false;
                clearButton.interactable = false;
                historyButton.interactable = false;
                infoButton.interactable = false;
                homeButton.interactable = false;
                undoButton.interactable = false;
                deleteToggle.isOn = false;
                deleteToggle.interactable = false;
                // The spin marks a submitted bet in timerBetPlaced.
                Globals.timerBetPlaced = false;
                if (Globals.TotalBet > 0)
                {
                    SpinButtonOnclickHandler();
                }
            }
            if (left.Minutes == 0 && left.Seconds == 0)
            {
                locked = false;
            }
        }
    }

    /// <summary>
    /// The drawn result is in Globals.valMTKTimer for both draw types.
    /// </summary>
    public void PlayAnimation()
    {
        StartCoroutine(ShowResult());
    }

    IEnumerator ShowResult()
    {
        SetReels(Globals.valMTKTimer);
        CheckWin(Globals.valMTKTimer.ToString("000"));
        CloseInfo();
        homeButton.interactable = false;
        lastBetButton.gameObject.SetActive(true);
        lastBetButton.interactable = false;
        doubleUpButton.gameObject.SetActive(false);
        m_WinResultCanvas.SetActive(true);
        m_resultanim.SetInteger("ResultAnim", 1);
        // The result clip plays Resultimage: the reels stop within 3 s, and a win adds the win image
        // (4 s and 3 s more).
        yield return new WaitForSeconds(Globals.TotalWin > 0 ? 10f : 6f);
        totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        ResultBar(false);
        yield return new WaitForSeconds(2f);
        ClearBets();
        Globals.boolInteractable = true;
        Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver(false);
    }

    /// <summary>
    /// Sets the three result digits and the reel strips, which start at their digit.
    /// </summary>
    private void SetReels(int result)
    {
        num1 = result / 100 % 10;
        num2 = result / 10 % 10;
        num3 = result % 10;
        for (int i = 0; i < text4.Length; i++)
        {
            text1[i].text = text4[i].text = ((i % 10 + num1) % 10).ToString();
            text2[i].text = text5[i].text = ((i % 10 + num2) % 10).ToString();
            text3[i].text = text6[i].text = ((i % 10 + num3) % 10).ToString();
        }
    }

    /// <summary>
    /// The win of the bet just played, each winning cell paying its stake times its scheme's pay: a
    /// digit cell wins on the last digit of the result's digit sum, any other cell on its patti.
    /// </summary>
    private void CheckWin(string result)
    {
        float win = 0;
        if (Globals.timerBetPlaced)
        {
            string akda = ((num1 + num2 + num3) % 10).ToString();
            for (int i = 0; i < betButtons.Length; i++)
            {
                if (previousBet[i] > 0 && buttons[i] == (i < 10 ? akda : result))
                {
                    win += previousBet[i] * (i < 10 ? Globals.MTK_AkdaPay : i < 130 ? Globals.MTK_SPPay : i < 220 ? Globals.MTK_DPPay : Globals.MTK_TriplePay);
                }
            }
        }
        Globals.TotalWin = win;
    }

    /// <summary>
    /// As in Three Dice, the panel keeps one fixed child: the first call lists every result, later
    /// calls add those that came since, newest first. With lastres the reels show the newest result.
    /// </summary>
    public void ResultBar(bool lastres)
    {
        int count = Globals.DrawResultList.Count - (objResultPanel.transform.childCount - 1);
        if (objResultPanel.transform.childCount == 1)
        {
            count = Globals.DrawResultList.Count;
        }
        for (int i = Globals.DrawResultList.Count - count; i < Globals.DrawResultList.Count; i++)
        {
            GameObject tempResult = Instantiate(objResultElement);
            tempResult.transform.SetParent(objResultPanel.transform, false);
            tempResult.transform.SetSiblingIndex(1);
            tempResult.SetActive(true);
            tempResult.GetComponentInChildren<Text>().text = Encoding.ASCII.GetString(Globals.DrawResultList[i].slno).Substring(1, 3);
        }
        if (lastres && Globals.DrawResultList.Count > 0)
        {
            SetReels(Convert.ToInt32(Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno).Substring(1, 3)));
        }
    }

    /// <summary>
    /// Lists history rows startHistoryindex to endHistoryindex - 1, as Three Dice does, with the
    /// result as text.
    /// </summary>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        if (!Globals.boolInteractable)
        {
            return;
        }
        Transform list = tempHistory.transform.Find("Back/Panel/PanelHistoryList");
        for (int i = startHistoryindex; i < endHistoryindex; i++)
        {
            Globals.history_struct row = Globals.listHistory[i];
            GameObject element = Instantiate(list.Find(Globals.isrolling == 0 ? "HistoryElement" : "HistoryElementRC").gameObject);
            element.transform.SetParent(list, false);
            element.transform.SetSiblingIndex(0);
            element.SetActive(true);
            // A draw's opening balance shows on its first bet and its closing balance on its last.
            bool firstOfDraw = i == 0 || Globals.listHistory[i - 1].play_draw != row.play_draw;
            bool lastOfDraw = i == Globals.listHistory.Count - 1 || Globals.listHistory[i + 1].play_draw != row.play_draw;
            element.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = firstOfDraw ? row.open_bal : string.Empty;
            element.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = lastOfDraw ? row.close_bal : string.Empty;
            element.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = row.play_draw;
            element.transform.Find("TransactionID").GetComponentInChildren<Text>().text = row.trans_id;
            element.transform.Find("Date").GetComponentInChildren<Text>().text = row.date;
            element.transform.Find("TotalBet").GetComponentInChildren<Text>().text = row.total_bet;
            element.transform.Find("TotalWin").GetComponentInChildren<Text>().text = row.total_win;
            element.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = row.bal_cr_dr;
            if (element.transform.Find("Rolling") != null)
            {
                element.transform.Find("Rolling").GetComponentInChildren<Text>().text = row.rolling_com;
            }
            // A sale not yet drawn has result "-1" and shows none.
            element.transform.Find("Result").GetComponentInChildren<Text>().text = row.result == "-1" ? string.Empty : row.result;
            element.transform.Find("TotalBet").GetComponent<MatkaHistoryDetailScript>().TransactionID = Convert.ToInt32(row.trans_id);
            element.transform.Find("TotalWin").GetComponent<MatkaHistoryDetailScript>().TransactionID = Convert.ToInt32(row.trans_id);
        }
        tempHistory.SetActive(true);
        GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = (Globals.grandbet * Globals.MatkaMrp).ToString();
        GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
    }

    public void BackToMenu()
    {
        Globals.matka_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        Exit = true;
        // Clears the table while mainScript and the UI are still alive.
        ClearBets();
        previousBet = new int[0];
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        TotalBet = 0;
        Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        Globals.currentGameLevel = -1;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
        Globals.ecount = 0;
    }
}
