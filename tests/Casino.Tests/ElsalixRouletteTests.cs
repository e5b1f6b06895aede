/*
 * Drives the Elsalix roulette table through clicks: Enter picks a game button and level 1, bets go
 * onto spot objects named by the numbers they cover, and the asserts read each spot's
 * KERBetClick.Amount, the chips under TableChipContainer, KERMainScript's static bet dictionary
 * and the server's tickets and results. The constructor resets the shared statics and opens the
 * roulette group. RoundOver is the wait after a Play, passing once the table is open, no animation
 * runs and both the total and the chip container are empty.
 */
using Host;
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// Elsalix roulette from the menu: its buttons stand beside the European wheel's and take the same games, RLT1
// (timer) and RLS1 (spin).
public class ElsalixRouletteTests : HostSession
{
    /// <summary>
    /// In a spot name, the figure before the comma matches how many numbers follow it (2 for 17-20,
    /// 12 for 1 to 12). Tier is one button named by five straight-up spots joined by "~", and
    /// clicking it stakes each of them.
    /// </summary>
    const string Split = "2,17-20", Dozen = "12,1-2-3-4-5-6-7-8-9-10-11-12", Tier = "1,3~1,26~1,0~1,32~1,15";

    /// <summary>
    /// Both animation flags are reset because RoundOver reads both.
    /// </summary>
    public ElsalixRouletteTests()
    {
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        Globals.boolAnimRunnig = false;
        ServerData.boolAnimRunning = false;
        OpenGroup("ROULETTE");
    }

    // The table at level 1 ("Elsalix roulette" or "Elsalix roulette spin", the buttons' labels).
    static void Enter(string button)
    {
        // Level1 is clicked only once the selector shows, and one frame runs after KERGAMEHOLDER
        // appears, before any bet is clicked.
        Click(button);
        Until(() => SceneManager.GetActiveScene().name == LoginScene.ElsalixRoulette && Active("LevelSelector"));
        Click("Level1");
        Until(() => Active("KERGAMEHOLDER"));
        Runner.Frame(1f / 30f);
    }

    static KERBetClick Spot(string name)
    {
        return GameObject.Find(name).GetComponent<KERBetClick>();
    }

    static float[] Stakes(params string[] spots)
    {
        return spots.Select(s => Spot(s).Amount).ToArray();
    }

    /// <summary>
    /// A right-button click takes one chip off a spot, as the bets test shows.
    /// </summary>
    static void RightClick(string name)
    {
        Runner.Click(Program.Find(name), PointerEventData.InputButton.Right);
    }

    /// <summary>
    /// There is one chip object for each staked spot, not for each click: 1,17 clicked twice and
    /// right-clicked once still counts as one.
    /// </summary>
    static int TableChips()
    {
        return GameObject.Find("TableChipContainer").transform.childCount;
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    static bool RoundOver()
    {
        return Globals.boolInteractable && !Globals.boolAnimRunnig && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && TableChips() == 0;
    }

    [Fact]
    public void Chip_IsPicked_AndTheTableChipTakesItsSpriteAndValue()
    {
        Enter("Elsalix roulette spin");
        Click("Chip500");
        Assert.Equal(500, KERMainScript.chipSelected);
        Click("Chip50");
        Assert.Equal(50, KERMainScript.chipSelected);

        // The table chip is read only after this frame has run.
        Click("1,17");
        Runner.Frame(1f / 30f);
        GameObject chip = GameObject.Find("TableChipContainer").transform.GetChild(0).gameObject;
        Assert.Same(GameObject.Find("Chip50/ChipImage").GetComponent<Image>().sprite, chip.GetComponent<Image>().sprite);
        Assert.Equal("50", chip.transform.Find("Amount").GetComponent<Text>().text);
    }

    [Fact]
    public void Bets_AreAddedTakenOffPlacedByTierAndDeleted_WithinTheLimitAndBalance()
    {
        Enter("Elsalix roulette spin");
        // With no chip the click is refused; with Chip1 the split still gets its lower limit of 10
        // along with the message, which is why it reaches 60 after one 50.
        Click(Split);
        Assert.Equal("Please Select Chip", Message());
        Click("Chip1");
        Click(Split);
        Assert.Equal("Lower Limit is 10", Message());
        Click("Chip50");
        Click(Split);
        Click("1,17");
        Click("1,17");
        RightClick("1,17");
        Click(Tier);
        // 60 + 50 + 5 × 50 = 360, the same as the dictionary's sum.
        Assert.Equal(new[] { 60f, 50f }, Stakes(Split, "1,17"));
        Assert.Equal(new[] { 50f, 50f, 50f, 50f, 50f }, Stakes("1,3", "1,26", "1,0", "1,32", "1,15"));
        Assert.Equal("360.00", Shown("TotalBet"));
        Assert.Equal(360f, KERMainScript.BetButtonDictionary.Values.Sum());

        // The spot clicked between the two Delete presses loses its whole stake and its dictionary
        // key, leaving 300 and six chips.
        Click("Delete");
        Click(Split);
        Click("Delete");
        Runner.Frame(1f / 30f);
        Assert.Equal(0f, Spot(Split).Amount);
        Assert.False(KERMainScript.BetButtonDictionary.ContainsKey(Split));
        Assert.Equal("300.00", Shown("TotalBet"));
        Assert.Equal(6, TableChips());

        // 1000 on top of 50 passes the upper limit of 1000, so the click is refused with the
        // message as written.
        Click("Chip1k");
        Click("1,17");
        Assert.Equal(" Your selected chip is 1000Your Upper Limt is 1000", Message());
        // Leaves a balance of 100, less than a 500 chip.
        Server.Debit("player1", 9900);
        Until(() => Shown("Balance") == "100.00");
        Click("Chip500");
        Click(Dozen);
        Assert.Equal("Low Points", Message());
        Assert.Equal(0f, Spot(Dozen).Amount);

        Click("Clear");
        Runner.Frame(1f / 30f);
        Assert.Equal(0, TableChips());
        Assert.Empty(KERMainScript.BetButtonDictionary);
        Assert.Equal("0.00", Shown("TotalBet"));
    }

    // A level whose split minimum is above its maximum: the first chip would place the minimum, past the maximum.
    [Fact]
    public void LimitCheck_TestsTheAmountThatIsAdded()
    {
        // Index 1 belongs to the split, as the message quoting 50 shows; a 10 chip on the empty
        // split would place the 60 minimum.
        Server.Settings.levelLimits[0].min[1] = 60;
        Server.Settings.levelLimits[0].max[1] = 50;
        Enter("Elsalix roulette spin");
        Click("Chip10");
        Click(Split);
        Assert.Equal(0f, Spot(Split).Amount);
        Assert.Equal(" Your selected chip is 10Your Upper Limt is 50", Message());
    }

    [Fact]
    public void Play_SendsTheTable_TheServerRecordsTheTicket_AndTheHandShowsIt()
    {
        Enter("Elsalix roulette spin");
        Click("Chip10");
        Click("1,0");
        Click(Split);
        Click(Dozen);
        Click("Play");
        // HandID fills only once the reply is handled, so it is waited on with the ticket.
        Until(() => Server.Tickets.Count == 1 && Shown("HandID") != "");

        Ticket ticket = Server.Tickets[0];
        Assert.Equal("RLS1", ticket.LtCode);
        // Each record joins its numbers with '-' and adds the quantity, in the order the spots
        // were staked.
        Assert.Equal(new[] { "0x10", "17-20x10", "1-2-3-4-5-6-7-8-9-10-11-12x10" }, ticket.Records.Select(r => string.Join("-", r.Numbers) + "x" + r.Qty));
        Assert.Equal(ticket.TranNo.ToString(), Shown("HandID"));
        // Three 10 stakes from a 10000 balance leave 9970.
        Assert.True(Logged(@"tickets \d+, stake 30, balance 9970"));
    }

    [Fact]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        SecondsBeforeDraw(15);
        Enter("Elsalix roulette");
        // The timer game has no Play button; the ticket leaves by itself when 5 seconds remain.
        Assert.False(Active("KERCanvas/Play"));
        Click("Chip10");
        Click("1,7");
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1 && Shown("HandID") != "");
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        // The server's balance drops by the 10 staked.
        Assert.Equal("9990.00", Money("player1"));
        Assert.False(Globals.boolInteractable);
    }

    [Fact]
    public void RejectedSubmit_ShowsItsMessage_AndClearsTheTable()
    {
        // Leaves a balance of 10, below the 20 staked below, so the submit is turned down and no
        // ticket is recorded.
        Server.Debit("player1", 9990);
        Enter("Elsalix roulette spin");
        Click("Chip10");
        Click("1,7");
        Click("1,8");
        Click("Play");

        Until(() => Active("MsgBox(Clone)") && Message().Contains("1 : RLS1"));
        Assert.Contains("2 : RLS1", Message());
        Assert.Empty(Server.Tickets);
        // The table clears itself after the refusal, and the balance stays at 10.
        Until(RoundOver);
        Assert.Empty(KERMainScript.BetButtonDictionary);
        Assert.Equal("10.00", Shown("Balance"));
    }

    // A chip on every number: the spin wins one straight-up, 36 times its stake.
    [Fact]
    public void Result_SpinsToItsStop_ListsTheNumber_ShowsTheWin_AndTheTableIsReady()
    {
        Enter("Elsalix roulette spin");
        Click("Chip10");
        // 37 spots of 10 stake 370; the number hit returns 36 × 10 = 360, so the balance ends at
        // 10000 − 370 + 360 = 9990.
        for (int n = 0; n <= 36; n++)
            Click("1," + n);
        Click("Play");
        // The result is read only after the animation has started, so it is this spin's.
        Until(() => KERMainScript.isruningAnimtion);
        DrawResult result = Server.Results.Last(r => r.LtCode == "RLS1");
        Until(() => !KERMainScript.isruningAnimtion, 0.1f);

        // After the stop, the speed is back at 1, the number heads the result list and HandID is
        // emptied.
        Assert.Equal(1f, KERMainScript.BallAndInnerWheelRotateSpeed);
        Assert.Equal(result.Numbers[0].ToString(), Shown("LatestResult"));
        Assert.Equal(result.Numbers[0].ToString(), Shown("ResultList/Slot1"));
        Assert.Equal("360.00", Shown("Win"));
        Assert.Equal(360, Server.Tickets[0].Win);
        Until(() => RoundOver() && Shown("Balance") == Money("player1"), 0.1f);
        Assert.Equal("9990.00", Money("player1"));
        Assert.Equal("", Shown("HandID"));

        // Repeat brings back all 37 stakes (370), and Double raises each to 20, 740 in all.
        Click("Repeat");
        Assert.Equal(370f, Globals.TotalBet);
        Click("Double");
        Assert.Equal(20f, Spot("1,5").Amount);
        Assert.Equal("740.00", Shown("TotalBet"));
    }

    [Fact]
    public void History_ListsTheTickets_ARowOpensItsBets_AndTheRulesChangePages()
    {
        Enter("Elsalix roulette spin");
        Click("Chip10");
        Click("1,0");
        Click(Dozen);
        Click("Play");
        Until(() => Server.Tickets.Count == 1 && RoundOver(), 0.1f);

        Click("History");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryRow(Clone)/TransactionID/Value"));
        // The row's total bet is the two 10 stakes.
        Assert.Equal("20", Shown("HistoryRow(Clone)/TotalBet/Value"));
        Assert.Equal(Server.Results.Last(r => r.LtCode == "RLS1").Numbers[0].ToString(), Shown("HistoryRow(Clone)/Result/Value"));
        Click("HistoryRow(Clone)/TotalBet");
        Text[] bets = GameObject.Find("KERHistoryDetailsChildParent").GetComponentsInChildren<Text>();
        // The detail lists bet labels, with the dozen shown as "1ST 12" rather than its numbers.
        Assert.Equal(new[] { "0", "1ST 12" }, bets.Where(t => t.transform.parent.name == "Bet").Select(t => t.text));
        Click("HistoryDetail(Clone)/Close");
        Runner.Frame(1f / 30f);
        Assert.False(Active("HistoryDetail(Clone)"));
        Click("CloseHistory");
        Assert.False(Active("HISTORY"));

        // Rules opens on tab 1; picking tab 3 hides tab 1's page.
        Click("Rules");
        Assert.True(Active("RulePanel/Tab1/Page"));
        Click("Tab3");
        Assert.True(Active("RulePanel/Tab3/Page"));
        Assert.False(Active("RulePanel/Tab1/Page"));
        Click("CloseRules");
        Assert.False(Active("RulePanel"));
    }

    [Fact]
    public void Back_GoesToTheMenu_WithTheGameLeft()
    {
        Enter("Elsalix roulette spin");
        // Back leaves the table for the menu scene and sets the game number to -1.
        Click("KERCanvas/Back");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        Assert.Equal(-1, Globals.CurrentGameNumber);
    }
}
