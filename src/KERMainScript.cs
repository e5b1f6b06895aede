using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the Elsalix roulette table (scene "ElsalixER"); it sits on "KERGAMEHOLDER". The bet spots
/// (KERBetClick) keep their stakes in BetButtonDictionary, which Client.Submit_Data sends as is.
/// A round: bets, submit (the play button, or the countdown for timer draws), the ball result from
/// Client (OnBallResult), the spin until the animation calls AnimationEnd, then the win and a clear
/// table for the next round.
/// </summary>
public class KERMainScript : MonoBehaviour
{
    public static KERMainScript kERMainScript;

    /// <summary>
    /// Spot name ("count,n1-n2-...") to its stake, for the round being bet.
    /// </summary>
    public static Dictionary<string, float> BetButtonDictionary = new Dictionary<string, float>();
    public static int chipSelected;
    public static bool DeleteFlagIsOn;
    /// <summary>
    /// The total of the last submitted round; a replay needs at least this much balance.
    /// </summary>
    public static float LastTotalBet;
    /// <summary>
    /// Set by Client when a result comes in that is not animated; Update then refreshes the result
    /// list once.
    /// </summary>
    public static bool ResultCome;

    public static bool showTooltip;
    public static float toolTipBet, toolTipPays, toolTipMinBet, toolTipMaxBet;
    public static string toolTipPayoutsRatio;

    public static bool isruningAnimtion;
    public static float BallAndInnerWheelRotateSpeed, InnerWheelRotateSpeed;
    // Each slow-down event of the spin (SppedChangeOnBallAndWheel) takes 1 off.
    private const float StartSpeed = 4f;

    public GameObject instantiateChip;
    /// <summary>
    /// Chip sprites by value: 1, 2, 5, 10, 50, 100, 500, 1000, 3000 (KERBetClick.ChipObject).
    /// </summary>
    public GameObject[] Chips;
    public GameObject Innerwheel;
    /// <summary>
    /// Its "Spin" trigger starts the spin; the clip ends by calling KERStopball.StopBall.
    /// </summary>
    public Animator BallAnim;
    public Text HandIDText;
    public Text balanceText, totalBetText, winText, TimerText, ToolTipText;
    public GameObject objPlay;
    public Toggle DeleteToggle;
    public GameObject HistoryPanel;
    public GameObject HistoryRow;
    public Transform HistoryRowParent;

    public event EventHandler OnResultHit;

    private string drtype;
    private KERSound sound;
    private int ballResult;
    private Dictionary<string, float> LastBetDictionary = new Dictionary<string, float>();
    private bool tenSecondsLeft, betsClosed;

    public static double Balance
    {
        get
        {
            return Globals.UserMoney;
        }
    }

    void Awake()
    {
        kERMainScript = this;
        drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
    }

    void Start()
    {
        sound = GameObject.Find("SOUND MANAGER").GetComponent<KERSound>();
        Client.clientObj.trans_id = 0;
        BetButtonDictionary.Clear();
        chipSelected = 0;
        DeleteFlagIsOn = false;
        LastTotalBet = 0;
        isruningAnimtion = false;
        showTooltip = false;
        // Shows the results already loaded with the game on the first frame.
        ResultCome = true;

        Globals.grandbet = 0;
        Globals.grandwin = 0;
        Globals.balanceText = balanceText;
        Globals.totalBettext = totalBetText;
        Globals.totalWinText = winText;
        Globals.boolInteractable = true;
        Globals.UserMoney = Globals.UserMoney;
        Globals.TotalBet = 0;
        Globals.TotalWin = 0;
        Globals.ecount = 0;
        HandIDText.text = string.Empty;

        // Timer draws submit from the countdown, so they have no play button.
        objPlay.SetActive(!drtype.Contains("F"));
        TimerText.gameObject.SetActive(drtype.Contains("F"));
        DeleteToggle.onValueChanged.AddListener(DeleteToggleValueChanged);

        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
    }

    void Update()
    {
        if (ResultCome)
        {
            ResultCome = false;
            if (OnResultHit != null)
            {
                OnResultHit(this, EventArgs.Empty);
            }
        }

        // A sale that failed clears the table in Client, which leaves its message to this scene;
        // a spin game's betting opens again here.
        if (Globals.ecount != 0)
        {
            Globals.ecount = 0;
            MessageBox.Show(Globals.Server_Error);
            if (drtype.Contains("O"))
            {
                Globals.boolInteractable = true;
                ClearBet();
            }
        }

        if (drtype.Contains("F") && !Globals.boolAnimRunnig)
        {
            Countdown();
        }

        ToolTipText.text = showTooltip ? "Payout : " + toolTipPayoutsRatio + "\nBet : " + toolTipBet + "\nPays : " + toolTipPays +
            "\nMin : " + toolTipMinBet + "\nMax : " + toolTipMaxBet : string.Empty;
    }

    /// <summary>
    /// Timer draws: betting is open until 5 s before the draw, when the bets on the table are
    /// submitted; it opens again once more than 10 s are left of the next draw.
    /// </summary>
    void Countdown()
    {
        Globals.GetRemainingTime();
        int counter = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
        TimerText.text = counter.ToString();
        if (counter > 10)
        {
            tenSecondsLeft = false;
            betsClosed = false;
            Globals.boolInteractable = true;
        }
        else if (counter > 5)
        {
            if (!tenSecondsLeft)
            {
                tenSecondsLeft = true;
                sound.tensecondleftmethod();
            }
        }
        else
        {
            if (!betsClosed)
            {
                betsClosed = true;
                DeleteToggle.isOn = false;
                HistoryPanel.SetActive(false);
                if (Globals.TotalBet > 0)
                {
                    Play();
                }
                sound.Nomorebetmethod();
            }
            Globals.boolInteractable = false;
        }
    }

    /// <summary>
    /// Submits the bets on the table, and keeps them for LastBet.
    /// </summary>
    public void Play()
    {
        if (Globals.TotalBet > 0 && Globals.boolInteractable)
        {
            LastBetDictionary = new Dictionary<string, float>(BetButtonDictionary);
            LastTotalBet = Globals.TotalBet;
            DeleteToggle.isOn = false;
            Globals.boolInteractable = false;
            // Client adds the refused bets' lines to this message in this scene.
            Globals.Server_Error = string.Empty;
            try
            {
                Client.clientObj.Submit_Data(gameObject);
            }
            catch (Exception)
            {
                MessageBox.Show("Bet Not Placed... ");
                Globals.boolInteractable = true;
                ClearBet();
            }
        }
        else if (Globals.TotalBet == 0)
        {
            Globals.Server_Error = " Please Place Bet ";
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// Takes every chip off the table. Like the roulette table's Reset, only while betting is
    /// open.
    /// </summary>
    public void ClearBet()
    {
        if (!Globals.boolInteractable)
        {
            return;
        }
        foreach (string name in BetButtonDictionary.Keys)
        {
            KERBetClick spot = Spot(name);
            if (spot != null)
            {
                if (spot.ChipInstace != null)
                {
                    Destroy(spot.ChipInstace);
                }
                spot.ChipInstace = null;
                spot.Amount = 0;
            }
        }
        BetButtonDictionary.Clear();
        Globals.TotalBet = 0;
        DeleteToggle.isOn = false;
    }

    /// <summary>
    /// Replaces the table with the last submitted round.
    /// </summary>
    public void LastBet()
    {
        if (!Globals.boolInteractable)
        {
            return;
        }
        if (LastBetDictionary.Count == 0)
        {
            Globals.Server_Error = "No Last Bet Available!!";
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        ClearBet();
        foreach (KeyValuePair<string, float> item in LastBetDictionary)
        {
            KERBetClick spot = Spot(item.Key);
            if (spot != null)
            {
                spot.lastbet(item.Value);
            }
        }
    }

    /// <summary>
    /// Doubles every stake on the table; the doubled total must be within the balance.
    /// </summary>
    public void DoubleUp()
    {
        if (!Globals.boolInteractable)
        {
            return;
        }
        if (Globals.TotalBet * 2 > Balance)
        {
            Globals.Server_Error = "Low Points!!";
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        foreach (string name in new List<string>(BetButtonDictionary.Keys))
        {
            KERBetClick spot = Spot(name);
            if (spot != null)
            {
                spot.DoubleUp();
            }
        }
    }

    public static void UpdateTotalBet()
    {
        Globals.TotalBet = BetButtonDictionary.Values.Sum();
    }

    void DeleteToggleValueChanged(bool isOn)
    {
        DeleteFlagIsOn = isOn;
        foreach (string name in BetButtonDictionary.Keys)
        {
            KERBetClick spot = Spot(name);
            if (spot != null)
            {
                spot.HeightLightChipForDelete(isOn);
            }
        }
    }

    KERBetClick Spot(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            return null;
        }
        return obj.GetComponent<KERBetClick>();
    }

    /// <summary>
    /// Called by Client with the drawn number: betting closes and the spin starts.
    /// </summary>
    public void OnBallResult(int result)
    {
        ballResult = result;
        Globals.boolInteractable = false;
        Globals.TotalWin = 0;
        DeleteToggle.isOn = false;
        HistoryPanel.SetActive(false);
        isruningAnimtion = true;
        BallAndInnerWheelRotateSpeed = StartSpeed;
        InnerWheelRotateSpeed = StartSpeed;
        Innerwheel.GetComponent<Animator>().SetFloat("Speed", InnerWheelRotateSpeed);
        BallAnim.SetFloat("Speed", BallAndInnerWheelRotateSpeed);
        BallAnim.SetTrigger("Spin");
        sound.RoulleteStartmethod();
    }

    /// <summary>
    /// End of the spin animation: announces the number, refreshes the result list and shows what
    /// this round's ticket won.
    /// </summary>
    public void AnimationEnd()
    {
        isruningAnimtion = false;
        sound.Resultmethod(ballResult);
        if (OnResultHit != null)
        {
            OnResultHit(this, EventArgs.Empty);
        }
        // trans_id is set only by a successful sale of this round.
        if (Client.clientObj.trans_id > 0)
        {
            Globals.TotalWin = (float)Globals.get2Decimal(KRDB.objKrdb.GetGameWinning(Client.clientObj.trans_id));
        }
        if (Globals.TotalWin > 0)
        {
            sound.Winmethod();
        }
        StartCoroutine(EndRound());
    }

    /// <summary>
    /// After the result has been shown, the table is cleared for the next round.
    /// </summary>
    IEnumerator EndRound()
    {
        yield return new WaitForSeconds(3f * Globals.WaitMultipler);
        Globals.boolAnimRunnig = false;
        Globals.RestartBroadcastReseiver();
        Globals.boolInteractable = true;
        // Balance messages that came in during the spin were held back; the balance catches up
        // now.
        Globals.UserMoney = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.tran_bal);
        Client.clientObj.trans_id = 0;
        HandIDText.text = string.Empty;
        ClearBet();
        Globals.GetLastDraw();
    }

    /// <summary>
    /// Lists this session's tickets, newest first; a row's bet and win cells open its details.
    /// </summary>
    public void OpenHistory()
    {
        if (!Globals.boolInteractable)
        {
            return;
        }
        HistoryPanel.SetActive(true);
        // Rows from the last opening go; the template may sit among them and stays.
        for (int i = 0; i < HistoryRowParent.childCount; i++)
        {
            if (HistoryRowParent.GetChild(i).gameObject != HistoryRow)
            {
                Destroy(HistoryRowParent.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < Globals.listHistory.Count; i++)
        {
            Globals.history_struct item = Globals.listHistory[i];
            if (item.trantype != 128)
            {
                continue;
            }
            GameObject row = Instantiate(HistoryRow);
            row.transform.SetParent(HistoryRowParent, false);
            row.transform.SetSiblingIndex(0);
            row.SetActive(true);
            row.transform.Find("TransactionID").GetComponentInChildren<Text>().text = item.trans_id;
            row.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = item.play_draw;
            row.transform.Find("TotalBet").GetComponentInChildren<Text>().text = item.total_bet;
            row.transform.Find("TotalWin").GetComponentInChildren<Text>().text = item.total_win;
            // "-1" until the draw has a result.
            row.transform.Find("Result").GetComponentInChildren<Text>().text = item.result.StartsWith("-") ? string.Empty : item.result;
            foreach (KERHistroyTotalwinTotalBet cell in row.GetComponentsInChildren<KERHistroyTotalwinTotalBet>())
            {
                cell.TranNo = item.trans_id;
                cell.TransactionID = Convert.ToInt32(item.trans_id);
                cell.DrawTime = item.play_draw;
            }
        }
    }

    public void CloseHistory()
    {
        HistoryPanel.SetActive(false);
    }

    /// <summary>
    /// Leaves for the menu with the game's state cleared, as the roulette table does.
    /// </summary>
    public void BackToMenu()
    {
        if (!Globals.boolInteractable)
        {
            return;
        }
        ClearBet();
        Globals.RouletteStarted = false;
        Globals.DrawTimeArray = null;
        Globals.limit = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.listTimeSelected.Clear();
        Globals.TotalBet = 0f;
        Globals.TotalWin = 0f;
        Globals.CurrentGameNumber = -1;
        Globals.ecount = 0;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
        Globals.totalBettext = null;
        Globals.balanceText = null;
        Globals.totalWinText = null;
    }
}
