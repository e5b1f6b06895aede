/*
 * Drives Triple chance and Triple jackpot through the menu, the level selector and the table, with
 * HostSession's helpers for clicking, typing, waiting and reading shown text, then checks the
 * results in the scripts' static stake arrays, in Globals and in the server's tickets and log. The
 * constructor resets that static state and logs in, so every test starts at the menu. Enter opens
 * a game at a level. Bets and Staked read the stakes of whichever game's main script the code
 * names, and RoundOver is the condition most tests wait on before looking at the end of a round.
 */
using System.Reflection;
using Host;
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// Triple chance (TCT1 timer, TCS1 spin) and Triple jackpot (TJT1, TJS1) from the menu; the two games run the
// same scene with their own copies of the scripts.
public class TripleTests : HostSession
{
    // A fresh start leaves no game state behind (the stakes and Globals are static).
    public TripleTests()
    {
        Globals.ClearAllGlobalsVar();
        // A previous test may have stopped mid-round, so the flags are set to the values that
        // RoundOver counts as an open table.
        Globals.boolInteractable = true;
        Globals.betCount = 0;
        ServerData.boolAnimRunning = false;
        // A triple cell's stake index is the pane times 100 plus the cell, so a pane left over
        // from an earlier test would move TrippleTable/5 from index 5 to, for example, 305.
        TrippleBetButtonScript.paneSelected = TrippleJPBetButtonScript.paneSelected = 0;
        TripleMainScript.isLastBetPresent = TrippleJPMainScript.isLastBetPresent = false;
        // Array.Clear zeroes the static arrays in place, so the scripts keep the same array
        // objects; the l-prefixed arrays are cleared as well.
        foreach (int[] bets in new[] { TripleMainScript.singleBet, TripleMainScript.doubleBet, TripleMainScript.trippleBet, TripleMainScript.lsingleBet, TripleMainScript.ldoubleBet, TripleMainScript.ltrippleBet,
            TrippleJPMainScript.singleBet, TrippleJPMainScript.doubleBet, TrippleJPMainScript.trippleBet, TrippleJPMainScript.lsingleBet, TrippleJPMainScript.ldoubleBet, TrippleJPMainScript.ltrippleBet })
            Array.Clear(bets);
        LogIn("player1", "1234");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
    }

    /// <summary>
    /// The second character splits TJT1/TJS1 from TCT1/TCS1. The third character, 'T' or 'S', tells
    /// the timer game from the spin game.
    /// </summary>
    static bool Jp(string game) => game[1] == 'J';

    // The stakes of a table: 1 single, 2 double, 3 triple.
    static int[] Bets(string game, int kind)
    {
        // Kind 1 to 3 picks the array; any other kind throws IndexOutOfRangeException. The array
        // returned is the script's own static field, so a read always sees the current stakes.
        return Jp(game) ? new[] { TrippleJPMainScript.singleBet, TrippleJPMainScript.doubleBet, TrippleJPMainScript.trippleBet }[kind - 1]
            : new[] { TripleMainScript.singleBet, TripleMainScript.doubleBet, TripleMainScript.trippleBet }[kind - 1];
    }

    static Dictionary<int, int> Staked(string game, int kind)
    {
        // Maps each staked index to its amount and drops the zero cells, so an empty table gives
        // an empty dictionary. For example, two clicks on SingleTable/3 with chip 10 plus 25 typed
        // at cell 4 gives {3: 20, 4: 25}.
        return Bets(game, kind).Select((v, i) => (v, i)).Where(p => p.v != 0).ToDictionary(p => p.i, p => p.v);
    }

    // The game's scene at the level (0: the selector left open), chip 10 picked.
    static void Enter(string game, int level)
    {
        Click(Jp(game) ? "TRIPLE JACKPOT" : "TRIPLE CHANCE");
        Until(() => Active("GamesMain"));
        Click(game);
        // The level selector must be up before a level can be clicked; the scene name tells which
        // of the two games loaded.
        Until(() => SceneManager.GetActiveScene().name == (Jp(game) ? LoginScene.TrippleJP : LoginScene.Triple) && Active("LevelSelector"));
        // Level 0 leaves the selector open, so the level test can read its limits and balance
        // before choosing.
        if (level > 0)
        {
            Click("Level" + level);
            // The table counts as ready once AutoSpinControler.thisObj is set.
            Until(() => AutoSpinControler.thisObj != null);
            // With this chip the assertions count 10 for each cell click.
            Click("Chips/Toggle2");
        }
    }

    static void RightClick(string name)
    {
        // The right mouse button opens a cell's amount field, which TypeAmount types into.
        Runner.Click(Program.Find(name), PointerEventData.InputButton.Right);
    }

    /// <summary>
    /// Only text ending in "\n" is committed. Without it the amount is dropped, as the bet test
    /// shows with "40".
    /// </summary>
    static void TypeAmount(string cell, string field, string text)
    {
        RightClick(cell);
        Type(cell + "/" + field, text);
        // One frame at 30 fps is run so the typed amount is handled before the next click or
        // assertion.
        Runner.Frame(1f / 30f);
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    // The round is over: the wheels stopped, the table cleared and open again.
    static bool RoundOver(string game)
    {
        // Each game has its own boolAnimover, so the flag is read from the script of that game.
        bool animOver = Jp(game) ? TrippleJPMainScript.boolAnimover : TripleMainScript.boolAnimover;
        // TotalBet at zero means the stakes were cleared, and an empty m_winObj means the win
        // markers are gone. All five conditions must hold together.
        return animOver && Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && Globals.m_winObj.Count == 0;
    }

    static int Draw(DrawResult result)
    {
        // The first record's slno bytes are read as ASCII digits; int.Parse throws if they aren't
        // a number. Tests take drawn % 10, drawn % 100 and drawn / 100 for the single cell, the
        // double cell and the triple pane.
        return int.Parse(System.Text.Encoding.ASCII.GetString(result.Records[0].slno));
    }

    [Theory]
    [InlineData("TCT1")]
    [InlineData("TCS1")]
    [InlineData("TJT1")]
    [InlineData("TJS1")]
    public void Level_SetsTheTablesLimits_AndOpensTheTable(string game)
    {
        Enter(game, 0);
        Assert.False(Active("Canvas"));
        // With no level chosen, the selector already shows the top limit and the starting balance
        // of 10000.
        Assert.Equal("5000", Shown("TrippleMax2").Trim());
        Assert.Equal(Globals.ConvertToDisplayMoney(10000), Shown("RLSBalance"));
        Click("Level2");
        Until(() => AutoSpinControler.thisObj != null);

        // Choosing a level is expected to log both the 216 and the 56 lines, each naming the game.
        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL " + game) && Logged(@"<- 56 op 4 " + game));
        Assert.False(Active("LevelSelector"));
        Assert.True(Active("Canvas History"));
        // At level 2, all three tables take 50 to 5000.
        Assert.Equal(new[] { 50f, 5000f, 50f, 5000f, 50f, 5000f }, new[] { Globals.m_trippleSingleMinLimit, Globals.m_trippleSingleMaxLimit,
            Globals.m_trippleDoubleMinLimit, Globals.m_trippleDoubleMaxLimit, Globals.m_trippleMinLimit, Globals.m_trippleMaxLimit });
        Assert.Equal("Min : 50\t Max : 5000", Shown("m_trippleLimitText"));
        // The timer game counts down and plays by itself; a player (UserType 0) has no Play button there.
        Assert.Equal(game[2] == 'T', Active("Countdown"));
        Assert.Equal(game[2] == 'S', Active("Canvas/Play"));
    }

    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void Bets_ArePlacedTypedClearedAndRemoved_OnEachTableAndPane(string game)
    {
        Enter(game, 1);
        // Worked totals: single 3 gets 20 (two clicks), double 47 gets 10 and triple 5 gets 10 on
        // pane 0. The typed 25 and 30 are kept, the negatives and the un-entered 40 are not. Pane
        // 3 then adds 305 at 10 and 309 at 15. That makes 7 cells and 20+25+30+10+10+10+15 = 120.
        Click("SingleTable/3");
        Click("SingleTable/3");
        Click("DoubleTable/47");
        Click("TrippleTable/5");
        TypeAmount("SingleTable/4", "InputFieldSingle", "25\n");
        TypeAmount("DoubleTable/8", "InputFieldDouble", "30\n");
        // A negative amount is not staked.
        TypeAmount("SingleTable/5", "InputFieldSingle", "-5\n");
        TypeAmount("DoubleTable/9", "InputFieldDouble", "-30\n");
        // Leaving the field without Enter drops the amount.
        TypeAmount("TrippleTable/6", "InputFieldTriple", "40");
        Click("Panes/Toggle3");
        // On pane 3 the label of cell 5 shows its full index.
        Assert.Equal("305", Shown("TrippleTable/5/Text"));
        Click("TrippleTable/5");
        TypeAmount("TrippleTable/9", "InputFieldTriple", "15\n");
        Assert.Equal(new Dictionary<int, int> { { 3, 20 }, { 4, 25 } }, Staked(game, 1));
        Assert.Equal(new Dictionary<int, int> { { 8, 30 }, { 47, 10 } }, Staked(game, 2));
        Assert.Equal(new Dictionary<int, int> { { 5, 10 }, { 305, 10 }, { 309, 15 } }, Staked(game, 3));
        Assert.Equal("10", Shown("TrippleTable/5/ButtonImage/BetValue"));
        Assert.Equal(7, Globals.betCount);
        Assert.Equal("120.00", Shown("totalPlayText"));

        // The panels slide; a panel's toggle redraws its table.
        Click("DoubleToggle");
        Assert.True(GameObject.Find("DoubleToggle").GetComponent<Toggle>().isOn);
        Assert.Equal("30", Shown("DoubleTable/8/ButtonImage/BetValue"));

        // The clear button drops single 3. Remove then shows the delete overlay, and the next
        // clicks take off double 47 and triple 309 (cell 9 on pane 3); empty double 50 has nothing
        // to remove. That leaves 4 cells and 25+30+10+10 = 75.
        Click("SingleTable/3/ButtonImage/ClearButton");
        Click("Remove");
        Assert.True(Active("DoubleTable/8/ButtonImage/DelOverlay"));
        Click("DoubleTable/47");
        Click("DoubleTable/50");
        Click("TrippleTable/9");
        Click("Remove");
        Assert.Equal(new[] { 4 }, Staked(game, 1).Keys);
        Assert.Equal(new[] { 8 }, Staked(game, 2).Keys);
        Assert.Equal(new[] { 5, 305 }, Staked(game, 3).Keys);
        Assert.Equal(4, Globals.betCount);
        Assert.Equal("75.00", Shown("totalPlayText"));
        Assert.False(Active("TrippleTable/9/ButtonImage"));
    }

    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void RowsColumnsAndLuckyPicks_AreUndoneClearedRepeatedAndDoubled(string game)
    {
        Enter(game, 1);
        // Row button n stakes cells k*10+n and column button n stakes n*10+k, for k from 0 to 9.
        // Row 3 with column 4 gives 19 distinct doubles, with 43 hit twice (20). On pane 2, row 1
        // with column 5 gives 19 triples, with 251 at 20. That makes 38 cells in all.
        Click("DoubleRows/Button3");
        Click("DoubleColumns/Button4");
        Click("Panes/Toggle2");
        Click("TrippleRows/Button1");
        Click("TrippleColumns/Button5");
        Dictionary<int, int> doubles = Enumerable.Range(0, 10).SelectMany(k => new[] { k * 10 + 3, 40 + k }).Distinct().ToDictionary(n => n, n => n == 43 ? 20 : 10);
        Dictionary<int, int> triples = Enumerable.Range(0, 10).SelectMany(k => new[] { 201 + k * 10, 250 + k }).Distinct().ToDictionary(n => n, n => n == 251 ? 20 : 10);
        Assert.Equal(doubles, Staked(game, 2));
        Assert.Equal(triples, Staked(game, 3));
        Assert.Equal(38, Globals.betCount);

        // A lucky pick replaces the table's stakes with as many distinct random numbers.
        Click("TrippleLucky/Button5");
        // The lucky picks give 5 triples and 10 doubles, so the count drops to 15. The two Undos
        // then bring back both tables' row and column stakes, newest first.
        Click("DoubleLucky/10");
        Assert.Equal(5, Staked(game, 3).Count);
        Assert.Equal(10, Staked(game, 2).Count);
        Assert.All(Staked(game, 2).Values.Concat(Staked(game, 3).Values), v => Assert.Equal(10, v));
        Assert.Equal(15, Globals.betCount);
        Click("Undo");
        Click("Undo");
        Assert.Equal(doubles, Staked(game, 2));
        Assert.Equal(triples, Staked(game, 3));
        Assert.Equal(38, Globals.betCount);

        Click("DoubleClear");
        Assert.Empty(Staked(game, 2));
        Click("Undo");
        Assert.Equal(doubles, Staked(game, 2));
        // After Clear the undo stack is empty too, so nothing cleared before this point can be
        // undone.
        Click("Clear");
        Assert.Empty(Staked(game, 2).Concat(Staked(game, 3)));
        Assert.Equal("0.00", Shown("totalPlayText"));
        Assert.Empty(Globals.tripleUndoStack);

        // Repeat puts the last played bet back, Double doubles it, Undo takes the doubling off.
        Click("SingleTable/7");
        Click("DoubleTable/47");
        // One round is played so that LastBet has a bet to put back. Doubling gives single 7 and
        // double 47 at 20 each, 40 in all; one Undo brings double 47 back to 10.
        Click("Play");
        Until(() => Server.Tickets.Count == 1 && RoundOver(game), 0.1f);
        Click("LastBet");
        Assert.Equal(new Dictionary<int, int> { { 7, 10 } }, Staked(game, 1));
        Click("DoubleUp");
        Assert.Equal(new Dictionary<int, int> { { 47, 20 } }, Staked(game, 2));
        Assert.Equal("40.00", Shown("totalPlayText"));
        Click("Undo");
        Assert.Equal(new Dictionary<int, int> { { 47, 10 } }, Staked(game, 2));
    }

    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void Refusals_UnderAndOverTheLimits_TheBetCountAndTheBalance(string game)
    {
        Enter(game, 1);
        // This chip is under the table's lower limit of 10, so the click stakes nothing.
        Click("Chips/Toggle00");
        Click("SingleTable/3");
        Assert.Equal("Lower Limit is 10", Message());
        Click("Chips/Toggle7");
        int chip = Jp(game) ? TrippleJPMainScript.chipSelected : TripleMainScript.chipSelected;
        // The loop makes 990/chip + 1 clicks, using integer division. The cell is expected to end
        // at 10 + (990/chip)*chip, below 1000, with the last click refused. For a chip of 100 that
        // is ten clicks and 910.
        for (int i = 0; i <= 990 / chip; i++)
            Click("SingleTable/3");
        Assert.Equal("You Reached to 1000", Message());
        Assert.Equal(10 + 990 / chip * chip, Bets(game, 1)[3]);
        // A typed amount over 1000 is refused outright; the cell stays at 0 and isn't capped.
        TypeAmount("DoubleTable/5", "InputFieldDouble", "1200\n");
        Assert.Equal("You Reached to 1000", Message());
        Assert.Equal(0, Bets(game, 2)[5]);

        // betCountLimit is static, so the finally block puts back 1110 even when an assertion
        // fails. With single 3 already staked, double 5 fills the limit of 2, and then a single
        // cell and a whole row are both refused.
        Globals.betCountLimit = 2;
        try
        {
            Click("DoubleTable/5");
            Click("TrippleTable/6");
            Assert.Equal("Bet Limit reached", Message());
            Click("DoubleRows/Button1");
            Assert.Equal("Bet Limit reached", Message());
        }
        finally
        {
            Globals.betCountLimit = 1110;
        }
        Assert.Equal(0, Bets(game, 3)[6]);

        // Triple chance does not play a stake over the table's maximum.
        if (!Jp(game))
        {
            Globals.m_trippleSingleMaxLimit = 5;
            Click("Play");
            Assert.Equal("Maximum BetLimit 5", Message());
            Assert.Empty(Server.Tickets);
        }

        // The balance drops to 500 through the server, and the client's shown balance has to
        // follow before a new triple stake is refused for points.
        Server.Debit("player1", 9500);
        Until(() => Shown("balanceText") == "500.00");
        Click("TrippleTable/7");
        Assert.Equal("Low Points", Message());
        Assert.Equal(0, Bets(game, 3)[7]);

        // A lucky pick is paid for by the triple stakes it replaces.
        Click("Clear");
        Click("Chips/Toggle2");
        // The whole 500 sits on triple 7. Five lucky cells at 10 cost 50, which the replaced 500
        // covers.
        TypeAmount("TrippleTable/7", "InputFieldTriple", "500\n");
        Click("TrippleLucky/Button5");
        Assert.Equal(5, Staked(game, 3).Count);
    }

    // A row or column stakes each of its ten cells up to the table's maximum, and none if one would go over it, also
    // when the stake is raised to the minimum.
    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void RowAndColumnBets_GoUpToTheMaximum_AndNoFurther(string game)
    {
        Enter(game, 1);
        // 990 plus the row's 10 brings cell 3 to exactly 1000, while cell 13 gets 10. Column 0
        // would take cell 3 past 1000, and so would the row clicked again. Both cells keep 1000
        // and 10, so neither click added to any cell.
        TypeAmount("DoubleTable/3", "InputFieldDouble", "990\n");
        Click("DoubleRows/Button3");
        Assert.Equal(new[] { 1000, 10 }, new[] { Bets(game, 2)[3], Bets(game, 2)[13] });
        Click("DoubleColumns/Button0");
        Click("DoubleRows/Button3");
        Assert.Equal("Upper Limit riched At 3", Message());
        Assert.Equal(new[] { 1000, 10 }, new[] { Bets(game, 2)[3], Bets(game, 2)[13] });

        // This chip is under the minimum; the column stake is raised to 10, which would take cell
        // 5 from 991 to 1001. So the whole column is refused.
        Click("Chips/Toggle0");
        TypeAmount("TrippleTable/5", "InputFieldTriple", "991\n");
        Click("TrippleColumns/Button0");
        Assert.Equal("Upper Limit riched At 5", Message());
        Assert.Equal(new Dictionary<int, int> { { 5, 991 } }, Staked(game, 3));

        // A staked first cell does not spare the empty cells the minimum.
        TypeAmount("TrippleTable/0", "InputFieldTriple", "10\n");
        // Row 0 covers 0, 10, …, 90: cell 0 goes from 10 to 20 and the rest get 10. Column 2
        // covers 20 to 29, and cell 20 already holds 10 from the row, so it ends at 20.
        Click("TrippleRows/Button0");
        Assert.Equal(new[] { 20, 10, 10 }, new[] { Bets(game, 3)[0], Bets(game, 3)[10], Bets(game, 3)[90] });
        Click("TrippleColumns/Button2");
        Assert.Equal(new[] { 20, 10, 10 }, new[] { Bets(game, 3)[20], Bets(game, 3)[21], Bets(game, 3)[29] });
    }

    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void SpinGame_PlaySubmitsTheTicket_AndTheServerDebitsIt(string game)
    {
        Enter(game, 1);
        Click("SingleTable/3");
        Click("DoubleTable/7");
        Click("Panes/Toggle1");
        Click("TrippleTable/23");
        Click("Play");

        Until(() => Server.Tickets.Count == 1 && Globals.listHistory.Count == 1);
        Ticket ticket = Server.Tickets[0];
        // Record i's pattern starts with 2 - i and ends with its number in i + 1 digits: the
        // single "3", the double "07" and the triple "123" (pane 1, cell 23).
        Assert.Equal(new[] { "2", "1", "0" }, ticket.Records.Select(r => r.MatchPattern.Substring(0, 1)));
        Assert.Equal(new[] { "3", "07", "123" }, ticket.Records.Select((r, i) => r.MatchPattern.Substring(3 - i)));
        Assert.All(ticket.Records, r => Assert.Equal(10, r.Qty));
        Assert.Equal(ticket.TranNo.ToString(), Globals.listHistory[0].trans_id);
        // Three stakes of 10 take 10000 to 9970; the ticket's win is then added.
        Until(() => Shown("balanceText") == Globals.ConvertToDisplayMoney(9970 + ticket.Win));
        Assert.False(GameObject.Find("Canvas/Play").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData("TCT1")]
    [InlineData("TJT1")]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw(string game)
    {
        // The client's clock runs ahead of the server's, so that the draw bet on is still open there.
        SecondsBeforeDraw(15);
        // At 15 seconds before the draw, the stake on single 9 stays on the client; no ticket is
        // sent until the clock is set to 5 seconds.
        Enter(game, 1);
        Click("SingleTable/9");
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1);
        // The ticket's draw time is the client's next draw in HHmmss, and the table locks once it
        // is sent.
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Assert.False(Globals.boolInteractable);
        Until(() => Money("player1") == "9990.00" && Shown("balanceText") == "9990.00");

        // At the draw time (the server's draw of it, run now) the wheels turn, the win is paid and the table
        // opens for the next draw.
        DateTime draw = Globals.timeLastDraw;
        SecondsBeforeDraw(0);
        // The draw is run only after the client's countdown reaches zero. The final wait needs
        // timeLastDraw to move past the drawn time.
        Until(() => Globals.timeRemaining <= TimeSpan.Zero);
        Server.DrawTimers(draw);
        Until(() => Server.Tickets[0].Drawn && RoundOver(game) && Shown("balanceText") == Money("player1") && Globals.timeLastDraw > draw, 0.1f);
    }

    // Every single holds 10: the last digit of the draw wins 10 x the single pay.
    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void SpinGame_DrawIsShown_TheWinMarkedAndCredited_ThenTheTableClears(string game)
    {
        Enter(game, 1);
        // All ten singles at 10 make 100 staked, and exactly one of them matches the draw's last
        // digit.
        for (int d = 0; d < 10; d++)
            Click("SingleTable/" + d);
        Click("Play");
        Until(() => Globals.m_winObj.Count > 0, 0.1f);

        DrawResult result = Server.Results.Last(r => r.LtCode == game);
        int drawn = Draw(result);
        Assert.Equal(GameObject.Find("SingleTable/" + drawn % 10 + "/Win"), Globals.m_winObj[0].WinObj);
        Assert.Equal("10", Shown("SingleTable/" + drawn % 10 + "/Win/BetValue"));
        Assert.Equal((drawn / 100).ToString(), Shown("ResultList/ResultElement(Clone)/Tripple/Digits/Digit0/Digit0"));
        Assert.Equal((drawn % 10).ToString(), Shown("ResultList/ResultElement(Clone)/Single/Digits/Digit0/Digit0"));
        // The pay is 10 times the first detail's win_amt of scheme "P" (jackpot) or "C" (chance).
        // For jackpot it is also multiplied by the result's Jackpot plus one.
        double win = 10 * Server.Settings.schemes[Jp(game) ? "P" : "C"].details[0].win_amt * (Jp(game) ? result.Jackpot + 1 : 1);
        Assert.Equal(win, Server.Tickets[0].Win);

        Until(() => RoundOver(game) && Shown("balanceText") == Globals.ConvertToDisplayMoney(10000 - 100 + win), 0.1f);
        Assert.Empty(Staked(game, 1));
        Assert.False(Active("SingleTable/" + drawn % 10 + "/Win"));
    }

    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void History_ListsThePlayedRound_AndOpensItsDetail_AndThePayoutTab(string game)
    {
        Enter(game, 1);
        Click("SingleTable/3");
        Click("TrippleTable/42");
        Click("Play");
        Until(() => Server.Tickets.Count == 1 && RoundOver(game), 0.1f);

        Click("History");
        Runner.Frame(1f / 30f);
        // While the history window is open, the game's Canvas component is disabled; closing the
        // info window enables it again.
        Assert.False(GameObject.Find("Canvas").GetComponent<Canvas>().enabled);
        // The list's child count minus one is taken as the number of rows.
        Assert.Equal(1, GameObject.Find("HistoryWindow/Panel/PanelHistoryList").transform.childCount - 1);
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        Assert.StartsWith(Draw(Server.Results.Last(r => r.LtCode == game)).ToString("000"), Shown("HistoryElement(Clone)/Result"));

        Click("HistoryElement(Clone)/TotalBet");
        Assert.Equal("TOTAL BET", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        // Single 3 and triple 42 on pane 0 show as "3" and "042".
        Assert.Equal(new[] { "3", "042" }, GameObject.Find("HistoryDetail(Clone)/Panel/Scroll/Content").GetComponentsInChildren<Text>().Where(t => t.name == "Bet").Select(t => t.text));

        Click("PayoutTab");
        Assert.Equal(new[] { "9", "90", "900" }, new[] { "Single", "Double", "Triple" }.Select(c => Shown("Payout/" + c)));
        Click("InfoWindowNew/Close");
        Assert.False(Active("InfoWindowNew"));
        Assert.True(GameObject.Find("Canvas").GetComponent<Canvas>().enabled);

        // A page a row: the pages show each round's row alone.
        Click("LastBet");
        Click("Play");
        Until(() => Server.Tickets.Count == 2 && RoundOver(game), 0.1f);
        // The page size is set before History opens, so the two rounds split into one page each,
        // oldest first.
        History.m_history.recordesOn1Page = 1;
        Click("History");
        Runner.Frame(1f / 30f);
        foreach (string page in new[] { "First", "Next" })
        {
            Click(page);
            Runner.Frame(1f / 30f);
            Assert.Equal(1, GameObject.Find("HistoryWindow/Panel/PanelHistoryList").transform.childCount - 1);
            Assert.Equal(Server.Tickets[page == "First" ? 0 : 1].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        }
    }

    [Theory]
    [InlineData("TCS1")]
    [InlineData("TJS1")]
    public void AutoPlay_RepeatsTheBetForTheRounds_ThenExitGoesBackToTheMenu(string game)
    {
        Enter(game, 1);
        Click("SingleTable/5");
        Click("Auto");
        // Two rounds of the same single 5 at 10 are expected, each ticket holding only that
        // record.
        Type("AutoCount", "2");
        Click("AutoStart");
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(game), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("5 x10", string.Join(",", t.Records.Select(r => r.MatchPattern.Substring(3) + " x" + r.Qty))));
        // After the rounds, spin is back at 0 and the countdown text is empty.
        Assert.Equal(0, AutoSpinControler.thisObj.spin);

        Click("Exit");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        // Leaving the game resets the current game number to -1 and empties the history list.
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
    }

    // The win is marked by the last one, two and three digits of the draw, the pane switched to the triple's; a
    // draw of 000 ends the round too.
    [Theory]
    [InlineData("TCS1", 347)]
    [InlineData("TCS1", 0)]
    [InlineData("TJS1", 347)]
    [InlineData("TJS1", 0)]
    public void ShoWin_MarksTheCellsOfTheDrawsDigits_AndEndsTheRound(string game, int drawn)
    {
        Enter(game, 1);
        // For 347, the stakes are single 7, double 47 and, on pane 3, triple 347, with single 1
        // and double 48 as losers. For 0, the stakes are single 0, double 0 and triple 0 on pane
        // 0.
        foreach (string cell in new[] { "SingleTable/" + drawn % 10, "SingleTable/1", "DoubleTable/" + drawn % 100, "DoubleTable/48" })
            Click(cell);
        Click("Panes/Toggle" + drawn / 100);
        Click("TrippleTable/" + drawn % 100);
        // Pane 9 is chosen away from the drawn pane, so the test can see ShoWin switch back.
        Click("Panes/Toggle9");
        MonoBehaviour main = Jp(game) ? TrippleJPMainScript.mainScript : TripleMainScript.mainScript;
        // templastbet is a private instance field, so it is set through reflection on the live
        // script before the call.
        main.GetType().GetField("templastbet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, true);
        if (Jp(game))
            Globals.valTrippleJP = drawn;
        else
            Globals.valTripleSpin = drawn;

        // SendMessage calls ShoWin by name on the script's object; the draw value set just above
        // is the one it marks.
        main.SendMessage("ShoWin");
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { "SingleTable/" + drawn % 10, "DoubleTable/" + drawn % 100, "TrippleTable/" + drawn % 100 }.Select(c => GameObject.Find(c + "/Win")),
            Globals.m_winObj.Select(w => w.WinObj));
        Assert.True(GameObject.Find("Panes/Toggle" + drawn / 100).GetComponent<Toggle>().isOn);
        // The triple cell's label shows the draw in three digits, "347" or "000".
        Assert.Equal(drawn.ToString("000"), Shown("TrippleTable/" + drawn % 100 + "/Text"));
        Until(() => RoundOver(game), 0.1f);
    }
}
