/*
 * Drives the Three Dice scene end to end inside a host session. Each test opens the game group
 * from the menu and enters a game at a level. It then clicks objects by path and checks the
 * visible texts and the static state in Globals, ThreeDiceMainScript and ServerData against the
 * test server's tickets, results and log. The constructor resets that static state before every
 * test, because xUnit builds a new instance per test while statics carry over. The small helpers
 * read stakes from the bet spot components, count coin objects and tell when a round has fully
 * ended.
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

// Three Dice from the menu: TDT1 is the timer game, TDS1 the spin game (the server's settings).
public class ThreeDiceTests : HostSession
{
    static readonly string[] Faces = { "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX" };

    // A fresh start leaves no game state behind (Globals is static).
    public ThreeDiceTests()
    {
        Globals.ClearAllGlobalsVar();
        // Cleared first so that a test left mid-round cannot block clicks or keep RoundOver false
        // in the next test.
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        // Ten switches, all on, so every chip starts enabled in the play scheme; index 1 is the 10
        // chip, as the chip test checks.
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        OpenGroup("THREE DICE");
    }

    // The game's scene at the level (0: the selector left open).
    static void Enter(string game, int level)
    {
        Click(game);
        // Either object may appear first: a game with one level opens the table without the
        // selector, so the wait must accept both.
        Until(() => SceneManager.GetActiveScene().name == LoginScene.ThreeDice && (Active("LevelSelector") || Active("Canvas")));
        // With level 0 the selector is left open for the caller; otherwise the first chip clone
        // marks the table as built.
        if (level > 0)
        {
            Click("Level" + level);
            Until(() => Active("Canvas/Chips/1(Clone)"));
        }
    }

    static ThreeDiceButtonMouseEvent Spot(string name)
    {
        // GameObject.Find returns null for an unknown path, so a misspelt spot name fails here
        // with a NullReferenceException.
        return GameObject.Find("BetButtons/" + name).GetComponent<ThreeDiceButtonMouseEvent>();
    }

    static int[] Stakes(params string[] spots)
    {
        // Stakes come back in argument order, so the assertions compare them position by position.
        return spots.Select(s => Spot(s).currentBet).ToArray();
    }

    static void RightClick(string name)
    {
        // A right click takes one chip off a spot: in the bet test ONE goes 50, 100, then back to
        // 50.
        Runner.Click(Program.Find(name), PointerEventData.InputButton.Right);
    }

    static int Coins()
    {
        // Counts stacks, not chips: after ONE holds 100 from two 50s the count is 1.
        return GameObject.Find("CoinInstancesContainer").transform.childCount;
    }

    // The round is over: the table cleared and open again.
    static bool RoundOver()
    {
        // All five must hold; a table that has only reopened while coins or win markers remain
        // does not count as over.
        return Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && Coins() == 0 && Globals.m_winObj.Count == 0;
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    [Theory]
    [InlineData("TDT1", 5)]
    [InlineData("TDS1", 1)]
    public void Level_SetsItsLimitsAndChips_AndOpensTheTable(string game, int levels)
    {
        // Distinct limits per column: column k of level n is (n * 10 + k, n * 1000 + k * 100).
        Server.Settings.levelLimits.RemoveRange(levels, Server.Settings.levelLimits.Count - levels);
        for (int n = 0; n < levels; n++)
        {
            // Worked example: level 1 gets min 10..16 and max 1000, 1100 .. 1600; level 5 gets min
            // 50..56 and max 5000 .. 5600, so each checked limit can come from one column only.
            Server.Settings.levelLimits[n].min = Enumerable.Range(0, 7).Select(k => (n + 1) * 10 + k).ToArray();
            Server.Settings.levelLimits[n].max = Enumerable.Range(0, 7).Select(k => (n + 1) * 1000 + k * 100).ToArray();
        }
        int level = levels;
        Enter(game, 0);
        // Only TDT1 keeps five levels and shows the selector; TDS1, cut to one level, opens the
        // table straight away.
        if (levels > 1)
        {
            Assert.False(Active("Canvas"));
            // 5000 is column 0 of the max for level 5.
            Assert.Equal("5000", Shown("Max5").Trim());
            Click("Level" + level);
        }
        Until(() => Active("Canvas/Chips/1(Clone)"));

        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL " + game + " level +" + level) && Logged(@"<- 56 op 4 " + game));
        Assert.False(Active("LevelSelector"));
        Assert.True(Active("CanvasHistory"));
        // SMEO and AnyOne both read column 0, so several spot tags share one limit pair.
        Dictionary<string, int> column = new Dictionary<string, int> { { "SMEO", 0 }, { "AnyOne", 0 }, { "Total", 1 }, { "AnyDouble", 2 }, { "ParDouble", 3 }, { "AnyTrio", 4 }, { "ParTrio", 5 } };
        LevelLimit limit = Server.Settings.levelLimits[level - 1];
        foreach (ThreeDiceButtonMouseEvent spot in GameObject.Find("BetButtons").GetComponentsInChildren<ThreeDiceButtonMouseEvent>())
        {
            Assert.Equal(limit.min[column[spot.tag]], spot.lowerLimit);
            Assert.Equal(limit.max[column[spot.tag]], spot.upperLimit);
        }
        // The chip row holds only chips no larger than the column 0 max: level 1 (max 1000) shows
        // six chips, and level 5 (max 5000) also shows 5000.
        Assert.Equal(new[] { 1, 10, 50, 100, 500, 1000, 5000 }.Where(v => v <= limit.max[0]).Select(v => v + "(Clone)"),
            GameObject.Find("Canvas/Chips").GetComponentsInChildren<Toggle>().Select(t => t.name));
        // The timer game shows a countdown and the spin game shows a Spin button, never both.
        Assert.Equal(game == "TDT1", Active("Countdown"));
        Assert.Equal(game == "TDS1", Active("Play/Spin"));
    }

    [Fact]
    public void Chips_AreSelected_AndSwitchedOnAndOffInThePlayScheme()
    {
        Enter("TDS1", 1);
        Assert.Equal(1, ThreeDiceMainScript.ChipSelected);

        Click("Chips/50(Clone)");
        Assert.Equal(50, ThreeDiceMainScript.ChipSelected);
        // 50 is index 2 of the chip values 1, 10, 50, and so on.
        Assert.Equal(2, Globals.m_selectedChipIndex);

        // The scheme toggle hides or shows the chip in the play row and flips its switch; a second
        // click restores both.
        Click("SchemeChips/10(Clone)");
        Until(() => !Active("Chips/10(Clone)"));
        Assert.False(Globals.m_chipON_OFF[1]);
        Click("SchemeChips/10(Clone)");
        Until(() => Active("Chips/10(Clone)"));
        Assert.True(Globals.m_chipON_OFF[1]);

        // A chip worth the whole balance is refused and stays off.
        Click("SchemeChips/10000(Clone)");
        // The balance here is 10000, so the 10000 chip equals it.
        Assert.Equal("You Don't have enough balance to use this Chip!!", Message());
        Assert.False(GameObject.Find("SchemeChips/10000(Clone)").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void Bets_ArePlacedTakenOffDeletedUndoneAndCleared_WithinTheLimitsAndBalance()
    {
        Enter("TDS1", 1);
        Click("Chips/50(Clone)");
        Click("ONE");
        Click("ONE");
        RightClick("ONE");
        Click("SMALL");
        // Trace: 50 on ONE twice makes 100, the right click takes it to 50, and SMALL adds 50, for
        // a total of 100.
        Assert.Equal(new[] { 50, 50 }, Stakes("ONE", "SMALL"));
        Assert.Equal("100.00", Shown("TotalBetText"));

        Click("Delete");
        Click("SMALL");
        Click("Delete");
        Assert.Equal(new[] { 50, 0 }, Stakes("ONE", "SMALL"));
        // Five steps: two adds on ONE, the right-click removal, the add on SMALL and its deletion.
        Assert.Equal(5, ThreeDiceMainScript.undoStack.Count);
        Click("Undo");
        // Undo reverses the last step first: the deletion, then the add on SMALL, then the
        // right-click removal, which leaves ONE at 100.
        Assert.Equal(new[] { 50, 50 }, Stakes("ONE", "SMALL"));
        Click("Undo");
        Click("Undo");
        Assert.Equal(new[] { 100, 0 }, Stakes("ONE", "SMALL"));
        Assert.Equal("100.00", Shown("TotalBetText"));
        // One frame lets the coin stacks redraw before they are counted.
        Runner.Frame(1f / 30f);
        Assert.Equal(1, Coins());

        // Under the minimum the stake is raised to it; over the maximum it is refused.
        Click("Chips/1(Clone)");
        Click("TWO");
        // The 1 chip on an empty spot is raised to the minimum of 10 rather than refused.
        Assert.Equal("Lower Limit is 10", Message());
        Click("Chips/1000(Clone)");
        Click("TWO");
        Assert.Equal(" Your upper Limit is 1000", Message());
        // 10 plus 1000 would pass the 1000 max, so that stake is refused and TWO keeps 10.
        Assert.Equal(10, Spot("TWO").currentBet);
        Server.Debit("player1", 9500);
        Until(() => Shown("BalanceText") == "500.00");
        Click("THREE");
        // With 500 shown as the balance, a 1000 chip is refused and THREE stays empty.
        Assert.Equal("Low Points", Message());
        Assert.Equal(0, Spot("THREE").currentBet);

        Click("Clear");
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { 0, 0 }, Stakes("ONE", "TWO"));
        Assert.Equal("0.00", Shown("TotalBetText"));
        Assert.Equal(0, Coins());
        // Clear also empties the undo stack, so nothing before it can be undone.
        Assert.Empty(ThreeDiceMainScript.undoStack);
    }

    [Fact]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        // The client's clock runs ahead of the server's, so that the draw bet on is still open there.
        SecondsBeforeDraw(15);
        Enter("TDT1", 1);
        Click("Chips/10(Clone)");
        Click("ONE");
        Click("17");
        // An hour and 3 seconds before a draw the table stays open.
        DateTime draw = Globals.timeLastDraw;
        // Sets the draw an hour and 3.5 seconds ahead: the Seconds part of timeRemaining falls
        // below 3 while an hour remains, and no ticket may be sent, so the submit depends on the
        // whole span and not just its seconds.
        Globals.timeLastDraw = Globals.GetServerTime().AddHours(1).AddSeconds(3.5);
        Until(() => Globals.timeRemaining.Seconds < 3);
        Assert.Empty(Server.Tickets);
        Assert.True(Globals.boolInteractable);
        Globals.timeLastDraw = draw;
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1);
        Ticket ticket = Server.Tickets[0];
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        // Two records of 10 each, one for ONE and one for the 17 spot.
        Assert.Equal(new[] { "2161 x10", "1961 x10" }, ticket.Records.Select(r => r.MatchPattern + " x" + r.Qty));
        Until(() => Globals.listHistory.Count == 1 && Shown("BalanceText") == Money("player1"));
        // 10000 less the two 10 stakes.
        Assert.Equal("9980.00", Money("player1"));
        Assert.Equal(ticket.TranNo.ToString(), Globals.listHistory[0].trans_id);
        // A result of -1 marks a row still waiting for its draw.
        Assert.Equal("-1", Globals.listHistory[0].result);
        Assert.False(Globals.boolInteractable);
        Assert.False(Spot("ONE").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SpinGame_DrawIsShown_WinsMarked_ThenTheTableResets_AndTheBetRepeats()
    {
        Enter("TDS1", 1);
        Click("Chips/10(Clone)");
        foreach (string face in Faces)
            Click(face);
        Click("Spin");
        Until(() => Globals.m_winObj.Count + Globals.m_looseObj.Count > 0);

        // The three dice are characters 1 to 3 of the ASCII text of the last TDS1 result's first
        // record.
        string dice = System.Text.Encoding.ASCII.GetString(Server.Results.Last(r => r.LtCode == "TDS1").Records[0].slno).Substring(1, 3);
        Assert.Equal(dice.Sum(c => c - '0').ToString(), Shown("ResultPanel/ResultElement(Clone)/Sum"));
        // Winning spots are the faces whose digit appears, in Faces order.
        Assert.Equal(Faces.Where((f, i) => dice.Contains((char)('1' + i))).Select(f => Spot(f).instance),
            Globals.m_winObj.Select(w => w.WinObj));
        // With 10 on all six faces, each face missing from the dice loses: dice 2, 2, 5 have two
        // distinct values, so four spots lose.
        Assert.Equal(6 - dice.Distinct().Count(), Globals.m_looseObj.Count);

        Assert.True(Server.Tickets[0].Win > 0);
        // The balance ends at 10000, less the 60 staked, plus the ticket's win.
        Until(() => RoundOver() && Shown("BalanceText") == Globals.ConvertToDisplayMoney(10000 - 60 + Server.Tickets[0].Win), 0.1f);

        Click("LastBet");
        // LastBet puts 10 back on each of the six faces.
        Assert.Equal(Enumerable.Repeat(10, 6), Stakes(Faces));
        Assert.Equal("60.00", Shown("TotalBetText"));
    }

    [Fact]
    public void History_ShowsAWaitingRow_PagesThroughTheRows_AndOpensARowsDetail()
    {
        Enter("TDS1", 1);
        Click("Chips/10(Clone)");
        Click("ONE");
        Click("Spin");
        // The sale's reply comes a frame before the draw's broadcast: the row waits for its result.
        Until(() => Globals.listHistory.Count == 1);
        Assert.Equal("-1", Globals.listHistory[0].result);
        Click("History");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        Assert.Equal("10", Shown("TotalTotalBet"));
        Until(RoundOver, 0.1f);

        Click("LastBet");
        Click("Spin");
        Until(() => Globals.listHistory.Count == 2 && RoundOver(), 0.1f);
        // One record per page, so the two rounds need two pages.
        HistoryTalmetec.kj_history.recordesOn1Page = 1;
        Click("History");
        Runner.Frame(1f / 30f);
        // The list has one child that is not a row, hence the minus one.
        Assert.Equal(2, GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount - 1);
        foreach (string page in new[] { "First", "Next" })
        {
            Click(page);
            Runner.Frame(1f / 30f);
            Assert.Equal(1, GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount - 1);
            // First shows the first ticket and Next the second, one row each.
            Assert.Equal(Server.Tickets[page == "First" ? 0 : 1].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        }

        Click("HistoryElement(Clone)/TotalBet");
        Assert.Equal("TOTAL BET", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Assert.Equal(Server.Tickets[1].TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        Assert.Equal("One On Any Dice", Shown("HistoryDetailElement(Clone)/Bet"));
        int ones = Globals.listHistory[1].result.Count(c => c == '1');
        // The payout depends on how many dice show 1: with two ones the amount is 10 times
        // TD_AnyOne_2Pay, and with none it is 0.
        Assert.Equal("10 : " + 10 * new[] { 0, Globals.TD_AnyOne_1Pay, Globals.TD_AnyOne_2Pay, Globals.TD_AnyOne_3Pay }[ones], Shown("HistoryDetailElement(Clone)/Amount"));
    }

    [Fact]
    public void AutoPlay_RepeatsTheBetForTheRounds_ThenHomeGoesBackToTheMenu()
    {
        Enter("TDS1", 1);
        Click("Chips/10(Clone)");
        Click("ONE");
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        // The countdown text is blank once both auto rounds have run.
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("2161 x10", string.Join(",", t.Records.Select(r => r.MatchPattern + " x" + r.Qty))));
        // The auto-spin counter is back to 0 after the rounds.
        Assert.Equal(0, AutoSpinControler.thisObj.spin);

        Click("Home");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        // Leaving through Home returns to the login scene, resets the game number to -1 and
        // empties the history.
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
    }

    // Every spot holds 10; each result wins exactly the spots of the kinds it satisfies.
    [Fact]
    public void CheckWin_WinsEachKindOfBet()
    {
        Enter("TDS1", 1);
        Click("Chips/10(Clone)");
        ThreeDiceButtonMouseEvent[] spots = GameObject.Find("BetButtons").GetComponentsInChildren<ThreeDiceButtonMouseEvent>();
        foreach (ThreeDiceButtonMouseEvent spot in spots)
            Runner.Click(spot.gameObject, PointerEventData.InputButton.Left);
        // 52 spots at 10 each.
        Assert.Equal(520, Globals.TotalBet);
        // CheckWin is called directly, so the bet list is copied and a placed bet is flagged, as a
        // real round would leave them.
        ThreeDiceMainScript.previousBet = ThreeDiceMainScript.cartList.ToList();
        Globals.timerBetPlaced = true;

        // Each result is three dice digits; 225 is 2, 2, 5 with sum 9. The triple 333 wins neither
        // SMALL nor ODD although its sum 9 is small and odd.
        foreach ((int result, string wins) in new[] {
            (225, "TWO FIVE SMALL ODD 2-2 2-5 9"),
            (146, "ONE FOUR SIX BIG ODD 1-4 1-6 4-6 11"),
            (333, "THREE 123456 3-3 3-3-3 9") })
        {
            Globals.valTDSpin = result;
            Globals.m_winObj.Clear();
            Globals.m_looseObj.Clear();
            ThreeDiceMainScript.mainScript.CheckWin();
            Assert.Equal(wins.Split(' ').OrderBy(s => s), spots.Where(s => Globals.m_winObj.Any(w => w.WinObj == s.instance)).Select(s => s.name).OrderBy(s => s));
            // Every spot lands in exactly one of the win and lose lists.
            Assert.Equal(spots.Length, Globals.m_winObj.Count + Globals.m_looseObj.Count);
        }
    }

    // Repeat puts the last bet back, double adds it again within the limits; undo takes each off.
    [Fact]
    public void RepeatAndDouble_AreUndoneStepByStep()
    {
        Enter("TDS1", 1);
        Click("Chips/10(Clone)");
        Click("ONE");
        Click("1-2");
        Click("1-2");
        ThreeDiceMainScript.previousBet = ThreeDiceMainScript.cartList.ToList();
        Click("Clear");

        // LastBet restores ONE 10 and 1-2 20; DoubleUp then doubles them to 20 and 40, a total of
        // 60.
        Click("LastBet");
        Assert.Equal(new[] { 10, 20 }, Stakes("ONE", "1-2"));
        Click("DoubleUp");
        Assert.Equal(new[] { 20, 40 }, Stakes("ONE", "1-2"));
        Assert.Equal("60.00", Shown("TotalBetText"));
        // Each undo takes back one whole action: first the double, then the repeat.
        Click("Undo");
        Assert.Equal(new[] { 10, 20 }, Stakes("ONE", "1-2"));
        Assert.Equal("30.00", Shown("TotalBetText"));
        Click("Undo");
        Assert.Equal(new[] { 0, 0 }, Stakes("ONE", "1-2"));
        Assert.Equal("0.00", Shown("TotalBetText"));

        Click("Chips/500(Clone)");
        Click("SMALL");
        Click("SMALL");
        ThreeDiceMainScript.previousBet = ThreeDiceMainScript.cartList.ToList();
        Click("Clear");
        Click("LastBet");
        // The repeated 1000 on SMALL already sits at its 1000 max, so doubling is held and the
        // stake stays at 1000.
        Click("DoubleUp");
        Assert.Equal(" Your upper Limit is 1000 in Small / Big / Even / Odd", Message());
        Assert.Equal(1000, Spot("SMALL").currentBet);
    }
}
