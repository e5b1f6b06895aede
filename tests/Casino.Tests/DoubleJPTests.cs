/*
 * Drives the double jackpot scene through its UI as a player would: each test clicks named
 * objects, waits with Until for replies or animations, then compares the client's static stake
 * arrays and globals with what the server recorded in its tickets, results and log. The
 * constructor resets the shared statics and opens the menu group. Enter loads a game at level 1
 * with a 10 chip. Stakes reads many cells by name at once, and RoundOver is the wait that follows
 * a Play until the table is open and empty again.
 */
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// Double jackpot from the menu: DJT1 is the timer game, DJS1 the spin game, both with one level (the server's settings).
public class DoubleJPTests : HostSession
{
    /// <summary>
    /// Globals and DoubleMainSCript hold their state in statics, and xUnit builds a new instance
    /// for each test, so every test wipes them first; otherwise stakes or a locked table from one
    /// test would carry into the next.
    /// </summary>
    public DoubleJPTests()
    {
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        DoubleMainSCript.isLastBetPresent = false;
        Array.Clear(DoubleMainSCript.DoubleNumber);
        Array.Clear(DoubleMainSCript.FsingleNumber);
        Array.Clear(DoubleMainSCript.SsingleNumber);
        OpenGroup("DOUBLE JACKPOT");
    }

    /// <summary>
    /// Waits for the scene, the sound object and level 1 together, then runs one frame before the
    /// chip click, so every test bets in tens unless it picks another chip.
    /// </summary>
    static void Enter(string game)
    {
        Click(game);
        Until(() => SceneManager.GetActiveScene().name == LoginScene.DoubleJP && DoubleChanceSound.objDoubleChanceSound != null && Globals.currentGameLevel == 1);
        Runner.Frame(1f / 30f);
        Click("Chips/Chip10");
    }

    /// <summary>
    /// "F3" reads index 3 of the first-digit array and "S7" index 7 of the second-digit array; any
    /// other name is parsed as a pair, so "05" reads DoubleNumber[5] and "42" DoubleNumber[42].
    /// </summary>
    static int[] Stakes(params string[] cells)
    {
        return cells.Select(c => c.StartsWith("F") ? DoubleMainSCript.FsingleNumber[c[1] - '0'] : c.StartsWith("S") ? DoubleMainSCript.SsingleNumber[c[1] - '0'] : DoubleMainSCript.DoubleNumber[int.Parse(c)]).ToArray();
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    // The round is over: the table cleared and open again.
    static bool RoundOver()
    {
        // All four must hold at once; the WinImage check keeps a wait from passing while the
        // result is still on screen.
        return Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && !Active("WinImage");
    }

    [Fact]
    public void Level_IsTheOnlyOne_ItsLimitsAreSet_AndTheBetStatusAsked()
    {
        Enter("DJS1");
        LevelLimit limit = Server.Settings.levelLimits[0];
        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL DJS1") && Logged(@"<- 56 op 4 DJS1"));
        // The level's maximums map by index: max[0] to the pair maximum, max[1] to the
        // second-digit one and max[2] to the first-digit one.
        Assert.Equal(new double[] { limit.max[0], limit.max[1], limit.max[2] }, new double[] { Globals.m_doubleDoubleMaxLimit, Globals.m_doubleSSingleMaxLimit, Globals.m_doubleFSingleMaxLimit });
        Assert.True(Active("Play"));
        // The spin game has no running countdown: its text may be active or filled, but not both.
        Assert.False(Active("Countdown/Text") && Shown("Countdown/Text") != "");
    }

    [Fact]
    public void Bets_OnPairsDigitsRowsAndColumns_PlusAndMinus_AndTheTableZooms()
    {
        Enter("DJS1");
        Click("DoubleTable/05");
        Click("DoubleTable/05");
        Click("FirstTable/3");
        Click("SecondTable/7");
        Click("Rows/2");
        Click("Columns/4");
        // Rows/2 stakes pairs ending in 2 and Columns/4 pairs starting with 4, so 42 gets both and
        // holds 20; the total is 20 + 10 + 10 + 10 × 10 + 10 × 10 = 240.
        Assert.Equal(new[] { 20, 10, 10, 10, 10, 20, 10, 10 }, Stakes("05", "F3", "S7", "02", "92", "42", "40", "49"));
        Assert.Equal("240.00", Shown("Canvas/TotalBet"));
        Assert.Equal("20", Shown("DoubleTable/05/BetInsterImage/BetValue"));

        // In minus mode each click takes one chip off: 05 drops to 10, Rows/2 then Columns/4 take
        // 42 from 20 to 0, and the other cells go from 10 to 0; isbetplace stays false until plus
        // is pressed.
        Click("-");
        Click("DoubleTable/05");
        Click("Rows/2");
        Click("Columns/4");
        Assert.Equal(new[] { 10, 0, 0, 0, 0 }, Stakes("05", "02", "42", "40", "49"));
        Assert.False(Globals.isbetplace);
        Click("+");
        Assert.True(Globals.isbetplace);

        Click("ZoomOn");
        Assert.True(NumberTableZoom.ObjnumberTableZoom.Zoom);
        Click("ZoomOff");
        Assert.False(NumberTableZoom.ObjnumberTableZoom.Zoom);
    }

    // The whole board is the bet count limit; a number whose stake is taken off is free again. A row or column
    // stake raised to the minimum for an empty number is checked against the maximum (here 15) as raised.
    [Fact]
    public void FullBoard_AStakeTakenOffFreesTheCount_AndRaisedRowAndColumnStakesKeepTheMaximum()
    {
        // Set before Enter so the scene loads 15 as the pair maximum.
        Server.Settings.levelLimits[0].max[0] = 15;
        Enter("DJS1");
        // Rows 0 to 9 together stake every pair, and with the twenty digit bets the count the
        // client keeps reaches its limit.
        for (int d = 0; d < 10; d++)
        {
            Click("Rows/" + d);
            Click("FirstTable/" + d);
            Click("SecondTable/" + d);
        }
        Assert.Equal(Globals.doublebetCountLimit, Globals.doublebetCount);
        // Minus mode takes pair 15 back to 0, which frees one count.
        Click("-");
        Click("DoubleTable/15");
        Click("+");
        // With a 5 chip, Rows/5 and Columns/1 both include the freed 15 beside pairs already at
        // 10; both are refused whole, as 05 and 10 still hold 10 at the end.
        Click("Chips/Chip5");
        Click("Rows/5");
        Assert.Equal("Upper Limit riched At 5", Message());
        Click("Columns/1");
        Assert.Equal("Upper Limit riched At 10", Message());
        // A 10 on 15 now goes through, so the freed count can be used.
        Click("Chips/Chip10");
        Click("DoubleTable/15");
        Assert.Equal(new[] { 10, 10, 10 }, Stakes("15", "05", "10"));
    }

    [Fact]
    public void UndoClearRepeatAndDouble_ChangeTheStakes_WithinTheLimitsAndBalance()
    {
        Enter("DJS1");
        Click("DoubleTable/05");
        Click("Rows/3");
        Click("FirstTable/1");
        // The two undos take off the last two steps in reverse order, first-digit 1 and then row
        // 3, leaving only 05.
        Click("Undo");
        Click("Undo");
        Assert.Equal(new[] { 10, 0, 0 }, Stakes("05", "03", "F1"));
        Click("FirstTable/1");
        Click("SecondTable/2");
        // ClearFirst removes only first-digit stakes; the pair and the second-digit stake stay, a
        // total of 20.
        Click("ClearFirst");
        Assert.Equal(new[] { 10, 0, 10 }, Stakes("05", "F1", "S2"));
        Assert.Equal(20, Globals.TotalBet);
        Click("Clear");
        Assert.Equal(new[] { 0, 0 }, Stakes("05", "S2"));
        Assert.Equal(0, Globals.TotalBet);

        // The last round's stakes come back, doubled within the limits; undo takes each step off.
        Click("DoubleTable/07");
        Click("SecondTable/2");
        Click("Play");
        Until(RoundOver, 0.2f);
        // LastBet itself counts as an undo step, so the first undo takes DoubleUp's 20s back to 10
        // and the second takes the total to 0.
        Click("LastBet");
        Assert.Equal(new[] { 10, 10 }, Stakes("07", "S2"));
        Click("DoubleUp");
        Assert.Equal(new[] { 20, 20 }, Stakes("07", "S2"));
        Assert.Equal(40, Globals.TotalBet);
        Click("Undo");
        Assert.Equal(new[] { 10, 10 }, Stakes("07", "S2"));
        Click("Undo");
        Assert.Equal(0, Globals.TotalBet);

        // Over the maximum and over the balance, the bet is refused with its message.
        Click("Chips/Chip5k");
        // Both refusals leave 08 at 0, as the last assert shows; the first message quotes the pair
        // maximum.
        Click("DoubleTable/08");
        Assert.Equal("You Reached to " + Globals.m_doubleDoubleMaxLimit, Message());
        // Debiting all but 5 on the server and waiting for the client's balance to follow makes a
        // 10 chip larger than the balance.
        Server.Debit("player1", Server.FindUser("player1").balance - 5);
        Until(() => Globals.UserMoney == 5);
        Click("Chips/Chip10");
        Click("DoubleTable/08");
        Assert.Equal("Low Points", Message());
        Assert.Equal(0, Stakes("08")[0]);
    }

    [Fact]
    public void SpinGame_Submits_AndTheServerRecordsAndDebitsTheTicket()
    {
        Enter("DJS1");
        Click("DoubleTable/05");
        Click("FirstTable/3");
        Click("SecondTable/7");
        Click("Play");
        Until(() => Server.Tickets.Count == 1);
        // A record whose pattern starts with '0' is the pair, shown trimmed with its quantity
        // ("005 x10"); for any other, the first character is used as the index of the character
        // read after it, so "13" is first digit 3 and "27" second digit 7.
        Assert.Equal(new[] { "005 x10", "13", "27" }, Server.Tickets[0].Records.Select(r => r.MatchPattern[0] == '0' ? r.MatchPattern.Trim() + " x" + r.Qty : r.MatchPattern[0] + "" + r.MatchPattern[r.MatchPattern[0] - '0']));
        // The stake is three 10 chips.
        Assert.Equal(30, Server.Tickets[0].Stake);
        // The history row and the shown balance match the server only after the reply is handled,
        // so both are waited on together.
        Until(() => Globals.listHistory.Count == 1 && Globals.ConvertToDisplayMoney(Globals.UserMoney) == Money("player1"));
    }

    [Fact]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        // At 15 seconds before the draw the bet stays on the table; moving the clock to 5 is what
        // makes the client submit.
        SecondsBeforeDraw(15);
        Enter("DJT1");
        Click("DoubleTable/05");
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);
        Until(() => Server.Tickets.Count == 1);
        // The ticket carries the draw it was for, as timeLastDraw formatted HHmmss, and the table
        // locks after the submit.
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Assert.False(Globals.boolInteractable);
    }

    // Every first digit holds 10: the drawn pair's first digit wins FSinglePay times the jackpot; the round ends, its
    // history row keeping the win.
    [Fact]
    public void Result_MarksTheWinningCells_CreditsTheWin_AndClearsTheTable_AndTheHistoryRowKeepsTheWin()
    {
        Enter("DJS1");
        // Ten first-digit stakes of 10 make a stake of 100, so exactly one of them wins whatever
        // pair is drawn.
        for (int d = 0; d < 10; d++)
            Click("FirstTable/" + d);
        Click("Play");
        Until(() => Active("WinImage"), 0.1f);
        DrawResult draw = Server.Results.Last(r => r.LtCode == "DJS1");
        int n = draw.Numbers[0];
        // For a drawn 47, say, the marks are on pair 47, first digit 4 and second digit 7.
        Assert.True(Active("DoubleTable/" + n.ToString("00") + "/WinImage") && Active("FirstTable/" + n / 10 + "/WinImage") && Active("SecondTable/" + n % 10 + "/WinImage"));
        Assert.Equal(n.ToString("00"), Shown("ResultElement(Clone)/Pair"));
        // The shown multiplier is the draw's Jackpot plus one, so 0 shows "1x"; the win uses the
        // same factor.
        Assert.Equal(draw.Jackpot + 1 + "x", Shown("ResultElement(Clone)/Jackpot"));
        Assert.Equal(10 * Globals.FSinglePay * (draw.Jackpot + 1), Server.Tickets[0].Win);
        Assert.True(Active("WinPopup"));
        Assert.Equal(Globals.ConvertToDisplayMoney(Server.Tickets[0].Win), Shown("Canvas/TotalWin"));
        // The balance starts at 10000 and, once the round closes, ends at 10000 − 100 + win.
        Until(() => RoundOver() && Globals.UserMoney == 10000 - 100 + Server.Tickets[0].Win, 0.2f);
        Assert.True(Active("LastBet"));
        Assert.Equal(Server.Tickets[0].Win.ToString(), Globals.listHistory[0].total_win);
        Assert.Equal(Globals.UserMoney.ToString(), Globals.listHistory[0].close_bal);
    }

    // A draw of 00 ends the round like any other.
    [Fact]
    public void DrawOfDoubleZero_StillEndsTheRound()
    {
        Enter("DJS1");
        Click("DoubleTable/00");
        // ShoWin is called directly with valDoubleJP at 0 instead of waiting for a server draw, so
        // the zero case reaches pair 00's mark.
        Globals.valDoubleJP = 0;
        DoubleMainSCript.objDoubleMainSCript.ShoWin();
        Assert.True(Active("DoubleTable/00/WinImage"));
        Until(() => RoundOver(), 0.2f);
    }

    [Fact]
    public void History_PagesThroughTheRows_AndARowsDetailPaysTheFirstDigit()
    {
        // Changed before Enter so the client loads the changed payout detail.
        Server.Settings.schemes["E"].details[1].win_amt = 8;
        Enter("DJS1");
        Click("FirstTable/4");
        Click("Play");
        Until(RoundOver, 0.2f);
        Click("LastBet");
        Click("Play");
        // Rows still holding "-1" as a result are waited out, so both rows are settled before
        // paging.
        Until(() => Globals.listHistory.Count == 2 && Globals.listHistory.All(h => h.result != "-1") && RoundOver(), 0.2f);

        // One row per page gives two pages, and the panel opens on the last one.
        DoubleHistoryClick.m_DoubleHistoryClick.recordesOn1Page = 1;
        Click("History");
        Assert.True(DoubleMainSCript.objDoubleMainSCript.historyCanvas.enabled);
        Assert.Equal("2/2", Shown("HistoryPanel/Page"));
        Click("HistoryPanel/First");
        Runner.Frame(1f / 30f);
        Assert.Equal("1/2", Shown("HistoryPanel/Page"));
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistroyElement(Clone)/TransactionID/Text"));
        Click("HistoryPanel/Next");
        Runner.Frame(1f / 30f);
        Assert.Equal("2/2", Shown("HistoryPanel/Page"));

        // The detail of the win: a first-digit bet on 4 pays FSinglePay when the draw's first digit is 4 (here the
        // second digit pays less), and nothing else.
        SetResult(1, "45 (1x) ");
        // SetResult rewrote the second row's result, so the detail is checked for a chosen pair
        // without a server draw.
        Click("HistroyElement(Clone)/TotalWin");
        Assert.Equal("WIN POINTS", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        // One detail element shows "10 : 90" for the 10 staked on first digit 4.
        Assert.Equal("10 : 90", Shown("HistoryDetailElement(Clone)/Amount/Amount"));
        Click("HistoryDetail(Clone)/Close");
        Runner.Frame(1f / 30f);
        // With 54 the first digit is 5, so the bet on 4 wins nothing and no detail element
        // appears.
        SetResult(1, "54 (1x) ");
        Click("HistroyElement(Clone)/TotalWin");
        Assert.False(Active("HistoryDetailElement(Clone)"));
        Click("Canvas History/Close");
        Assert.False(DoubleMainSCript.objDoubleMainSCript.historyCanvas.enabled);
    }

    [Fact]
    public void AutoPlay_RepeatsTheBetForTheRounds_ThenExitGoesBackToTheMenu()
    {
        Enter("DJS1");
        Click("DoubleTable/05");
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        // Two tickets with the auto counter back at 0 show both rounds ran; each ticket repeats
        // only the 05 stake of 10.
        Until(() => Server.Tickets.Count == 2 && AutoSpinControler.thisObj.spin == 0 && RoundOver(), 0.2f);
        Assert.All(Server.Tickets, t => Assert.Equal("005 x10", string.Join(",", t.Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty))));

        // Exit returns to the menu, sets the current game to -1 and empties the history list.
        Click("Exit");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
    }

    /// <summary>
    /// The element is read, changed and stored back, which is what makes the change stick if
    /// history_struct is a value type, whose list indexer returns a copy.
    /// </summary>
    static void SetResult(int row, string result)
    {
        Globals.history_struct h = Globals.listHistory[row];
        h.result = result;
        Globals.listHistory[row] = h;
    }
}
