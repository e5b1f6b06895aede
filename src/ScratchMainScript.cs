using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scratch ('X'): Play buys one card, which Client sends as a single record of quantity 1. The
/// reply gives the card's number (SetScratchNumber) and the transaction (SetTranText); the card is
/// then scratched (Scratch), and the draw's result broadcast fills the result bar.
/// </summary>
public class ScratchMainScript : MonoBehaviour
{
    public static ScratchMainScript mainScript;

    public GameObject buyButton;
    public Button historyButton, infoButton;
    public Text scratchNumberText, tranText, resultText, balanceText;

    void Awake()
    {
        mainScript = this;
    }

    void Start()
    {
        Globals.balanceText = balanceText;
        Globals.UserMoney = Globals.UserMoney;
        // A card's price is the whole bet, so auto play and the balance checks see it before the
        // first buy.
        Globals.TotalBet = Globals.scratchMrp;
    }

    public void Play()
    {
        if (Globals.UserMoney < Globals.scratchMrp)
        {
            MessageBox.Show("Low Balance");
            ClearBets();
            return;
        }
        buyButton.GetComponent<Button>().interactable = historyButton.interactable = infoButton.interactable = false;
        scratchNumberText.text = tranText.text = string.Empty;
        Scratch.obj.ResetCard();
        // The card is sold for the next draw.
        Globals.GetLastDrawForTime();
        if (!Client.clientObj.Submit_Data(gameObject))
        {
            MessageBox.Show(Globals.Server_Error);
            ClearBets();
        }
    }

    /// <summary>
    /// Ends the purchase: the controls come back unless auto play runs, and the auto-play round
    /// ends.
    /// </summary>
    public void ClearBets()
    {
        if (AutoSpinControler.thisObj.spin == 0)
        {
            buyButton.GetComponent<Button>().interactable = historyButton.interactable = infoButton.interactable = true;
        }
        AutoSpinControler.thisObj.loop = false;
    }

    public void SetScratchNumber(string number)
    {
        scratchNumberText.text = number;
    }

    public void SetTranText(int trno)
    {
        tranText.text = trno.ToString();
    }

    /// <summary>
    /// Shows the numbers of the last result broadcast; the broadcast receiver, paused while the
    /// result is shown, reads the server again from the next frame.
    /// </summary>
    public void ResultBar()
    {
        resultText.text = string.Join(" ", Globals.DrawResultList.Select(result => Encoding.ASCII.GetString(result.slno).Trim()));
        StartCoroutine(ResultShown());
    }

    IEnumerator ResultShown()
    {
        yield return null;
        Globals.RestartBroadcastReseiver();
    }

    /// <summary>
    /// Leaves for the menu with the game's state cleared, as the other games do.
    /// </summary>
    public void BackToMenu()
    {
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.TotalBet = 0;
        Globals.CurrentGameNumber = -1;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
        Globals.ecount = 0;
        Globals.balanceText = null;
    }
}
