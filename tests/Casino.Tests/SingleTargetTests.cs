/*
 * Runs the single target games (SJT1, SJS1, STT1, STS1) and the Fun target screens from the menu.
 * SingleTargetSession resets the shared statics and logs player1 in, so every test starts at the
 * menu. It also gives Enter, Bets, TypeAmount, BetAll and RoundOver. Bets picks
 * SingleJPMainScript.singleBet or STMainScript.singleBet by the game code's second letter, so one
 * test body covers both game families. The tests place, remove, type and undo stakes against the
 * limits, then play rounds. They compare the server's ticket and result with the wheel, the win,
 * the balance and the history.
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

// Single target jackpot (SJT1 timer, SJS1 spin: SingleJPMainScript) and Single target (STT1, STS1: STMainScript)
// from the menu, on the host's scenes.
public class SingleTargetTests : SingleTargetSession
{
    [Theory]
    [InlineData("SJT1")]
    [InlineData("SJS1")]
    [InlineData("STT1")]
    [InlineData("STS1")]
    public void Level_SetsTheLimits_AndOpensTheTable(string game)
    {
        Enter(game, 0);
        // Max2 shows level 2's maximum of 5000 while the selector is still open.
        Assert.Equal("5000", Shown("Max2").Trim());
        Click("Level2");
        Until(() => Active("Canvas/Cells/0"));
        Runner.Frame(1f / 30f);

        Assert.False(Active("LevelSelector"));
        Assert.True(Active("CanvasHistory"));
        // Level 2 gives the lower and upper limits 50 and 5000.
        Assert.Equal(new[] { 50f, 5000f }, new[] { Globals.SingleLowerLimitValue, Globals.SingleUpperLimitValue });
        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL " + game) && Logged(@"<- 56 op 4 " + game));
        // A third letter T marks the timer games, which show the countdown; only the jackpot games
        // show Odd.
        Assert.Equal(game[2] == 'T', Active("Canvas/Countdown"));
        Assert.Equal(Jackpot(game), Active("Canvas/Odd"));
    }

    [Theory]
    [InlineData("SJS1")]
    [InlineData("STS1")]
    public void Bets_ArePlacedTakenOffTypedClearedAndUndone_WithinTheLimits(string game)
    {
        // Level 1's first maximum is lowered to 100 for the over-the-maximum check below.
        Server.Settings.levelLimits[0].max[0] = 100;
        Enter(game);
        // Chip 10 (Toggle2): two clicks and a right click leave 10 on 3, one click puts 10 on 5,
        // and 40 is typed into 7, making 60.
        Click("Chips/Toggle2");
        Click("Cells/3");
        Click("Cells/3");
        RightClick("Cells/3");
        Click("Cells/5");
        TypeAmount("7", "40");
        Assert.Equal(new[] { 10, 10, 40 }, new[] { 3, 5, 7 }.Select(i => Bets(game)[i]));
        Assert.Equal("60.00", Shown("Canvas/TotalBet"));
        Assert.Equal("10", Shown("Cells/3/ButtonImage/BetValue"));

        // The ClearButton on 5 and the Remove on 3 take both off, leaving 7's 40. Two Undos bring
        // them back, and an Undo after Clear restores the whole 60.
        Click("Cells/5/ButtonImage/ClearButton");
        Click("Remove");
        Click("Cells/3");
        Click("Remove");
        Assert.Equal(40, Bets(game).Sum());
        Click("Undo");
        Click("Undo");
        Assert.Equal(new[] { 10, 10, 40 }, new[] { 3, 5, 7 }.Select(i => Bets(game)[i]));
        Click("Canvas/Clear");
        Assert.Equal(0, Bets(game).Sum());
        Click("Undo");
        Assert.Equal("60.00", Shown("Canvas/TotalBet"));

        // Under the minimum the stake is raised to it; over the maximum (100) or the balance it is refused.
        Click("Chips/Toggle00");
        // Toggle00 is chip 1, raised to the minimum of 10 on cell 0.
        Click("Cells/0");
        Assert.Equal("Lower Limit is 10", Message());
        Click("Chips/Toggle7");
        Click("Cells/0");
        Click("Cells/0");
        Assert.Equal("You Reached to 100", Message());
        // After the two Toggle7 clicks, cell 0 keeps 10 in the jackpot game and 85 in single
        // target.
        Assert.Equal(Jackpot(game) ? 10 : 85, Bets(game)[0]);
        Server.Debit("player1", 9950);
        Until(() => Shown("Canvas/Balance") == "50.00");
        // With 50 left, the Toggle6 chip on cell 1 is refused and cell 1 stays at 0.
        Click("Chips/Toggle6");
        Click("Cells/1");
        Assert.Equal("No enough balance", Message());
        Assert.Equal(0, Bets(game)[1]);
    }

    // A first typed amount over the cell's upper limit is refused; Play then sends nothing.
    [Theory]
    [InlineData("SJS1")]
    [InlineData("STS1")]
    public void Play_RefusesAStakeOverTheMaximum(string game)
    {
        Enter(game);
        // 2000 typed into an empty cell is over the level's 1000 maximum and refused, so Play has
        // no stake to send.
        TypeAmount("2", "2000");
        Assert.Equal("You Reached to 1000", Message());
        Assert.Equal(0, Bets(game)[2]);
        Click("Play");
        Assert.Empty(Server.Tickets);
    }

    // A typed amount that is negative or not a number is refused and its field closed; Play stops on a typed
    // stake under the minimum, sending nothing and keeping the stakes.
    [Theory]
    [InlineData("SJS1")]
    [InlineData("STS1")]
    public void TypedAmounts_NegativeOrNotANumberAreRefused_AndPlayStopsUnderTheMinimum(string game)
    {
        Enter(game);
        Click("Chips/Toggle2");
        Click("Cells/3");
        TypeAmount("5", "-5");
        TypeAmount("6", "x");
        // Both -5 and x are refused; cell 6's field is closed after the bad entry.
        Assert.False(Active("Cells/6/InputFieldSingle"));
        Assert.Equal(new[] { 10, 0, 0 }, new[] { 3, 5, 6 }.Select(i => Bets(game)[i]));
        Assert.Equal("10.00", Shown("Canvas/TotalBet"));
        // The 5 typed on 7 is kept in the stakes (total 15), but Play refuses it as under 10 and
        // sends nothing.
        TypeAmount("7", "5");
        Click("Play");
        Assert.Equal("Minimum BetLimit 10", Message());
        Assert.Empty(Server.Tickets);
        Assert.Equal("15.00", Shown("Canvas/TotalBet"));
    }

    // Odd and Even put a chip on each of the five cells of the parity; Undo takes off what the press put on, even
    // when a cell at its limit refused it.
    [Fact]
    public void OddAndEven_BetFiveCells_AndUndoTakesOffWhatEachPut()
    {
        Enter("SJS1");
        Click("Chips/Toggle2");
        // 1000 typed on 4 is at its limit, so Even puts 10 only on 0, 2, 6 and 8, and Odd puts 10
        // on each odd cell. Each Undo takes off one press's chips, and the last Undo takes the
        // typed 1000.
        TypeAmount("4", "1000");
        Click("Even");
        Click("Odd");
        Assert.Equal(new[] { 10, 10, 10, 10, 1000, 10, 10, 10, 10, 10 }, Bets("SJS1"));
        Click("Undo");
        Assert.Equal(new[] { 10, 0, 10, 0, 1000, 0, 10, 0, 10, 0 }, Bets("SJS1"));
        Click("Undo");
        Assert.Equal(new[] { 0, 0, 0, 0, 1000, 0, 0, 0, 0, 0 }, Bets("SJS1"));
        Click("Undo");
        Assert.Equal(0, Bets("SJS1").Sum());
        Assert.Equal("0.00", Shown("Canvas/TotalBet"));
    }

    [Theory]
    [InlineData("SJS1")]
    [InlineData("STS1")]
    public void SpinGame_PlaysTheDrawnNumber_PaysTheWin_ThenClearsTheTable_AndRepeatsAndDoubles(string game)
    {
        Enter(game);
        // 10 on each of the ten cells makes 100. Exactly one cell wins, for 90 × (Jackpot + 1): a
        // Jackpot of 1 gives a 2x multiplier and 180.
        BetAll(10);
        Click("Play");
        Until(() => Server.Tickets.Count == 1 && Globals.TotalWin > 0);

        Ticket ticket = Server.Tickets[0];
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i + " x10"), ticket.Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty));
        DrawResult result = Server.Results.Last(r => r.LtCode == game);
        int multiplier = result.Jackpot + 1;
        Assert.Equal(90 * multiplier, ticket.Win);
        Assert.Equal(ticket.Win, Globals.TotalWin);
        // The drawn number's cell shows its Win object, and the wheel's first segment shows the
        // number.
        Until(() => Active("Cells/" + result.Numbers[0] + "/Win"), 0.1f);
        Assert.Equal(result.Numbers[0].ToString(), Shown("Wheel/Segment0"));
        if (Jackpot(game))
        {
            SingleJPRotateWheelScript wheel = SingleJPRotateWheelScript.objRatatewheescript;
            // The sphere wears the multiplier's material, so 2x uses sphereMaterial[1].
            Assert.Same(wheel.sphereMaterial[multiplier - 1], wheel.sphere.material);
        }
        Assert.Equal(Globals.ConvertToDisplayMoney(ticket.Win), Shown("Canvas/TotalWin"));
        Until(() => RoundOver(game) && Shown("Canvas/Balance") == Money("player1"), 0.1f);
        // 10000, minus the 100 stake, plus the win.
        Assert.Equal(Globals.ConvertToDisplayMoney(10000 - 100 + ticket.Win), Money("player1"));
        Assert.Equal(result.Numbers[0].ToString(), Shown("ResultList/ResultElement(Clone)/Number"));
        if (Jackpot(game))
            Assert.Equal(multiplier + "x", Shown("ResultList/ResultElement(Clone)/Multiplier"));

        Click("Repeat");
        // Repeat puts the ten 10s back and Double makes them 20; one Undo returns them to 10.
        Click("Double");
        Assert.Equal(Enumerable.Repeat(20, 10), Bets(game));
        Click("Undo");
        Assert.Equal(Enumerable.Repeat(10, 10), Bets(game));
    }

    [Theory]
    [InlineData("SJT1")]
    [InlineData("STT1")]
    public void TimerGame_SubmitsAtFiveSeconds_PlaysTheDrawOnce_AndOpensTheNextRound(string game)
    {
        SecondsBeforeDraw(15);
        Enter(game);
        // With 15 seconds left the stakes stay on the client; at 5 seconds the client submits
        // them.
        BetAll(10);
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);
        Until(() => Server.Tickets.Count == 1);
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Until(() => Globals.listHistory.Count == 1 && Shown("Canvas/Balance") == Money("player1"));
        Assert.Equal("9900.00", Money("player1"));
        // After the debit the table stays closed until the draw is played.
        Assert.False(Globals.boolInteractable);

        int plays = 0;
        // An event at time 0 of the wheel's Play clip counts how often it plays; the draw must
        // play it exactly once.
        GameObject.Find("Canvas/Wheel").GetComponent<Animator>().AddEvent("Play", 0f, () => plays++);
        // The server draws the draw the ticket is on: today's date at timeLastDraw's time of day.
        Server.DrawTimers(DateTime.Today.Add(Globals.timeLastDraw.TimeOfDay));
        Until(() => Server.Tickets[0].Drawn && RoundOver(game) && Shown("Canvas/Balance") == Money("player1"), 0.1f);
        // 9900 after the stake, plus the ticket's win.
        Assert.Equal(Globals.ConvertToDisplayMoney(9900 + Server.Tickets[0].Win), Money("player1"));
        Assert.Equal(1, plays);
        // A fresh click puts 10 on cell 2, so the next round is open.
        Click("Cells/2");
        Assert.Equal(10, Bets(game)[2]);
    }

    [Theory]
    [InlineData("SJS1")]
    [InlineData("STS1")]
    public void History_PagesThroughTheRounds_AndOpensARowsDetail(string game)
    {
        Enter(game);
        for (int round = 0; round < 2; round++)
        {
            BetAll(10);
            Click("Play");
            Until(() => Server.Tickets.Count == round + 1 && RoundOver(game), 0.1f);
        }
        // One row a page is set before the history is opened.
        HistoryTalmetec.kj_history.recordesOn1Page = 1;
        Click("Info");
        Runner.Frame(1f / 30f);
        Click("HistoryToggle");
        Runner.Frame(1f / 30f);
        Assert.Equal(2, GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount - 1);
        // Two rounds of 100 each make 200.
        Assert.Equal("200", Shown("TotalTotalBet"));
        Click("First");
        Runner.Frame(1f / 30f);
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        DrawResult first = Server.Results.First(r => r.LtCode == game);
        // The row's result starts with the first draw's number.
        Assert.StartsWith(first.Numbers[0].ToString(), Shown("HistoryElement(Clone)/Result/Result Panel/Text"));

        Click("HistoryElement(Clone)/TotalWin");
        Assert.Equal("TOTAL WIN", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        Runner.Frame(1f / 30f);
        // The detail row shows stake : win, here 10 : the ticket's win.
        Assert.Equal("10 : " + Server.Tickets[0].Win, Shown("HistoryDetailElement(Clone)/Amount"));
    }

    [Theory]
    [InlineData("SJS1")]
    [InlineData("STS1")]
    public void AutoPlay_RepeatsTheBetForTheRounds_ThenHomeGoesBackToTheMenu(string game)
    {
        Enter(game);
        Click("Chips/Toggle2");
        Click("Cells/4");
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(game), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("4 x10", string.Join(",", t.Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty))));

        Click("Home");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        Assert.Equal(-1, Globals.CurrentGameNumber);

        // Entering at level 0 leaves the selector open, and Back from it returns to the menu.
        Enter(game, 0);
        Click("Back");
        Until(() => Active("CanvasMenu"));
    }
}

// What the single target games' tests share: a fresh start, logged in, and the client's clock.
public abstract class SingleTargetSession : HostSession, IDisposable
{
    // A round cut short leaves bets closed or the receiver stopped for the next class.
    public new void Dispose()
    {
        // Because the class lists IDisposable again, xUnit's Dispose call reaches this method. The
        // base Dispose runs first, then the flags are reset.
        base.Dispose();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
    }

    protected SingleTargetSession()
    {
        // Both games' static stake arrays, last-bet flags and the triple undo stack outlive a
        // test, so they are cleared before player1 logs in.
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        Globals.tripleUndoStack.Clear();
        SingleJPMainScript.isLastBetPresent = STMainScript.isLastBetPresent = false;
        Array.Clear(SingleJPMainScript.singleBet);
        Array.Clear(STMainScript.singleBet);
        LogIn("player1", "1234");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
    }

    /// <summary>
    /// A second letter J means a jackpot game: SJT1 and SJS1 are jackpot games, while STT1 and STS1
    /// are not.
    /// </summary>
    protected static bool Jackpot(string game) => game[1] == 'J';

    // The game's scene at the level (0: the selector left open).
    internal static void Enter(string game, int level = 1)
    {
        // The menu button depends on the game family; then comes the game code button, then the
        // level selector.
        Click(Jackpot(game) ? "SINGLE TARGET JACKPOT" : "SINGLE TARGET");
        Until(() => Active("GamesMain"));
        Click(game);
        Until(() => Active("LevelSelector"));
        if (level > 0)
        {
            Click("Level" + level);
            Until(() => Active("Canvas/Cells/0"));
            // One more frame runs after the cells appear, before the test goes on.
            Runner.Frame(1f / 30f);
        }
    }

    /// <summary>
    /// ToArray copies the static array, so the result holds the stakes at the moment of the call.
    /// </summary>
    protected static int[] Bets(string game) => (Jackpot(game) ? SingleJPMainScript.singleBet : STMainScript.singleBet).ToArray();

    protected static string Message() => Shown("MsgBox(Clone)/Panel/Message");

    protected static void RightClick(string name) => Runner.Click(Program.Find(name), PointerEventData.InputButton.Right);

    // A typed amount ends with Enter, in the frame the field ends its edit.
    protected static void TypeAmount(string cell, string amount)
    {
        InputField field = GameObject.Find("Cells/" + cell + "/InputFieldSingle").GetComponent<InputField>();
        Runner.PressKey(KeyCode.Return);
        // The typing is scheduled with After(0) so that it runs inside the frame that the
        // following Frame call advances.
        Runner.After(0f, () => Program.Type(field, amount));
        Runner.Frame(1f / 30f);
    }

    // The round is over: the table cleared and open again.
    protected static bool RoundOver(string game) => Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && Bets(game).Sum() == 0 && Globals.m_winObj.Count == 0;

    protected static void BetAll(int chip)
    {
        // Maps a chip value to its toggle: 1 is Toggle00, 2 is Toggle0, 5 is Toggle1, and any
        // other value is Toggle2, which the tests use as chip 10.
        Click("Chips/Toggle" + chip switch { 1 => "00", 2 => "0", 5 => "1", _ => "2" });
        for (int i = 0; i < 10; i++)
            Click("Cells/" + i);
    }
}

// Fun target: the 'O' games' second button (SingleJP on JACKPOT_GAMECONTROLLER). With one level its LevelSelect
// takes level 1.
public class FunTargetTests : SingleTargetSession
{
    public FunTargetTests()
    {
        // RemoveRange from index 1 leaves levelLimits with its first entry only, and ButtonStack
        // starts empty.
        Server.Settings.levelLimits.RemoveRange(1, Server.Settings.levelLimits.Count - 1);
        Globals.ButtonStack.Clear();
    }

    static void EnterFun(string game)
    {
        Click("SINGLE TARGET JACKPOT");
        Until(() => Active("GamesMain"));
        Click(game == "SJS1" ? "Fun target spin" : "Fun target");
        Until(() => Active("Table/BetBoxes/0"));
        Runner.Frame(1f / 30f);
    }

    /// <summary>
    /// SelfBetAmount of BetBoxes/0 to 9, in box order.
    /// </summary>
    static int[] Boxes() => Enumerable.Range(0, 10).Select(i => GameObject.Find("BetBoxes/" + i).GetComponent<BetButtons>().SelfBetAmount).ToArray();

    /// <summary>
    /// Ready means no mask over the table, no win object, no bet and no animation running.
    /// </summary>
    static bool Ready() => !Active("Table/Mask") && !Active("WinObject") && Globals.TotalBet == 0 && !ServerData.boolAnimRunning;

    [Fact]
    public void Level_One_SetsEveryBoxsLimits()
    {
        EnterFun("SJS1");
        // Level 1's limits, 10 and 1000, appear in the MinMax text and in every box's LowerLimit
        // and UpperLimit.
        Assert.Equal("Min :- 10        Max :- 1000", Shown("MinMax"));
        Assert.All(GameObject.Find("BetBoxes").GetComponentsInChildren<BetButtons>(), b => Assert.Equal((10, 1000), (b.LowerLimit, b.UpperLimit)));
        Assert.True(Active("Table/Play") && !Active("Table/Timer"));
    }

    [Fact]
    public void Bets_ArePlacedTakenOffOddEvenUndoneRepeatedDoubledAndCleared_WithinTheLimits()
    {
        EnterFun("SJS1");
        Click("Chips/Chip10");
        Click("BetBoxes/3");
        // Two clicks and a right click leave 10 on box 3, and Even puts 10 on 0, 2, 4, 6 and 8.
        // Odd and the first Undo cancel each other, and the second Undo takes off Even, leaving
        // 3's 10.
        Click("BetBoxes/3");
        RightClick("BetBoxes/3");
        Click("Even");
        Assert.Equal(new[] { 10, 0, 10, 10, 10, 0, 10, 0, 10, 0 }, Boxes());
        Click("Odd");
        Click("Undo");
        Assert.Equal(new[] { 10, 0, 10, 10, 10, 0, 10, 0, 10, 0 }, Boxes());
        Click("Undo");
        Assert.Equal(10, Boxes().Sum());
        Assert.Equal("10.00", Shown("Table/TotalBet"));

        Click("Chips/Chip5");
        Click("BetBoxes/0");
        Assert.Equal("LOWER LIMIT IS 10", Message());
        // 1000 on top of box 3's 10 would pass the 1000 maximum, so it is refused.
        Click("Chips/Chip1000");
        Click("BetBoxes/3");
        Assert.Equal("UPPER LIMIT REACH1000", Message());
        Click("Clean");
        Assert.Equal(0, Boxes().Sum());

        // Play stores the bets as the last bet; Lastbet puts them back, DoubleUp doubles them.
        Click("Chips/Chip10");
        Click("BetBoxes/1");
        Click("Play");
        Until(() => Server.Tickets.Count == 1 && Ready(), 0.1f);
        Assert.Equal("1 x10", string.Join(",", Server.Tickets[0].Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty)));
        Click("Lastbet");
        Click("DoubleUp");
        Assert.Equal(20, Boxes()[1]);
        Assert.Equal("20.00", Shown("Table/TotalBet"));

        // Everything but 5 is debited, so a 10 chip on box 2 is refused.
        Server.Debit("player1", Server.FindUser("player1").balance - 5);
        Until(() => Shown("Table/Balence") == "5.00");
        Click("BetBoxes/2");
        Assert.Equal("LOW BALENCE", Message());
    }

    [Fact]
    public void SpinGame_TurnsTheWheels_ShowsTheWin_ThenTheNextRound()
    {
        EnterFun("SJS1");
        Click("Chips/Chip10");
        for (int i = 0; i < 10; i++)
            Click("BetBoxes/" + i);
        Click("Play");
        Until(() => Active("WinObject"), 0.1f);

        Ticket ticket = Server.Tickets.Single();
        DrawResult result = Server.Results.Last(r => r.LtCode == "SJS1");
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i + " x10"), ticket.Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty));
        Assert.Equal(90 * (result.Jackpot + 1), ticket.Win);
        Assert.Equal(Globals.ConvertToDisplayMoney(ticket.Win), Shown("Table/WinText"));
        Assert.Equal("TranID : " + ticket.TranNo, Shown("TranIdText"));
        // 36 degrees per number. For number 3 the expected value is -(3600 + 36 × 7) % 360 = -252,
        // which the wheel's z angle, less 360 and taken modulo 360, must equal.
        Assert.Equal(-(360 * 10 + 36 * (10 - result.Numbers[0])) % 360, ((int)Math.Round(GameObject.Find("Table/Wheel").transform.eulerAngles.z) - 360) % 360);

        Until(() => Ready() && Shown("Table/Balence") == Money("player1"), 0.1f);
        Assert.Equal(Globals.ConvertToDisplayMoney(10000 - 100 + ticket.Win), Money("player1"));
        // The newest result shows in Result9.
        Assert.Equal(result.Numbers[0].ToString(), Shown("Last10Result/Result9").Trim());
        Assert.Equal(0, Boxes().Sum());
    }

    [Fact]
    public void TimerGame_SubmitsAtFiveSeconds_AndPlaysTheDraw()
    {
        // Steps back to the half-minute before the current one: at 10:00:47, 36047 s rounds down
        // to 36030, and minus 30 gives 10:00:00.
        Server.DrawTimers(DateTime.Today.AddSeconds((int)DateTime.Now.TimeOfDay.TotalSeconds / 30 * 30 - 30));
        SecondsBeforeDraw(15);
        EnterFun("SJT1");
        Assert.True(Active("Table/Timer"));
        Click("Chips/Chip10");
        for (int i = 0; i < 10; i++)
            Click("BetBoxes/" + i);
        SecondsBeforeDraw(5);
        Until(() => Server.Tickets.Count == 1);
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Assert.True(Active("Table/Mask"));

        Server.DrawTimers(DateTime.Today.Add(Globals.timeLastDraw.TimeOfDay));
        Until(() => Server.Tickets[0].Drawn && Ready() && Shown("Table/Balence") == Money("player1"), 0.1f);
        Assert.Equal(Globals.ConvertToDisplayMoney(10000 - 100 + Server.Tickets[0].Win), Money("player1"));
        Assert.Equal(Server.Results.Last(r => r.LtCode == "SJT1").Numbers[0].ToString(), Shown("Last10Result/Result9").Trim());
    }

    // With 1 min 4 s left (a 2-minute schedule) the table stays open and the bet is not submitted.
    [Fact]
    public void TimerGame_StaysOpen_WithOneMinuteAndFourSecondsLeft()
    {
        Server.Settings.drawIntervalSeconds = 120;
        NewSession();
        LogIn("player1", "1234");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        // The interval change comes before NewSession and the new login; 67 and then 64 seconds
        // left are both above the submit point, so there is no mask and no ticket.
        SecondsBeforeDraw(67);
        EnterFun("SJT1");
        Click("Chips/Chip10");
        Click("BetBoxes/1");
        SecondsBeforeDraw(64);
        Until(() => int.Parse(Shown("Timer/Seconds")) <= 64);
        Assert.False(Active("Table/Mask"));
        Assert.Empty(Server.Tickets);
    }

    [Fact]
    public void History_ListsTheTickets_AndATicketsBets_ThenExitGoesBackToTheMenu()
    {
        EnterFun("SJS1");
        Click("History");
        // History before any ticket shows No History.
        Assert.Equal("No History", Message());
        Click("Chips/Chip10");
        for (int i = 0; i < 10; i++)
            Click("BetBoxes/" + i);
        Click("Play");
        Until(() => Server.Tickets.Count == 1 && Ready(), 0.1f);

        Click("History");
        Runner.Frame(1f / 30f);
        Assert.Equal("Fun Target Spin", Shown("GameName"));
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("Rows/0/Ticket/Text"));
        Click("Rows/0/Win");
        Runner.Frame(1f / 30f);
        // The bet row shows stake : win, here 10 : the ticket's win.
        Assert.Equal("10 : " + Server.Tickets[0].Win, Shown("BetRow(Clone)/Points/Text"));
        Click("BetPanel/Close");
        Click("HistoryCanvas/Close");
        Assert.False(Active("HistoryCanvas"));

        Click("Exit");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        // Exit returns to the menu with no current game (-1).
        Assert.Equal(-1, Globals.CurrentGameNumber);
    }
}
