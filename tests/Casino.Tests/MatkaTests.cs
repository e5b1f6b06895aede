/*
 * Drives the Matka scenes through the host session. Each test opens the MATKA group, enters MKT1
 * or MKS1 with Enter, and clicks named chips, tabs and cells. It then compares the cells' Bet
 * values and the shown texts with the tickets and results the server holds. The constructor routes
 * standard error into a buffer and resets the shared Globals. Dispose restores standard error and
 * fails the test if any text containing Exception was written, so each test also checks that
 * nothing threw. Cell and Stakes read MatkaBetButtonScript components by cell name, and RoundOver
 * tells when a drawn round has been paid and betting has reopened.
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

// Matka from the menu: MKT1 is the timer game, MKS1 the spin game (the server's settings). Cells are named by
// the number they bet on: digits 0-9 (Akda), then the single, double and triple pattis.
public class MatkaTests : HostSession, IDisposable
{
    /// <summary>
    /// Chip values in the order of the Chips/ToggleN buttons. Clicking Toggle i must select
    /// ChipValues[i]: Toggle0 is 1, Toggle3 is 10, Toggle4 is 20 and Toggle9 is 100. The
    /// play-scheme clones are named by value, so index 1 is SchemeChips/2(Clone).
    /// </summary>
    static readonly int[] ChipValues = { 1, 2, 5, 10, 20, 30, 40, 50, 75, 100 };
    /// <summary>
    /// Holds everything written to Console.Error during the test; Dispose searches it for the word
    /// Exception.
    /// </summary>
    readonly StringWriter errors = new StringWriter();
    /// <summary>
    /// The error writer in place before the test, put back in Dispose so that later classes write
    /// to the console again.
    /// </summary>
    readonly TextWriter stderr = Console.Error;

    public MatkaTests()
    {
        // The swap comes first so that anything written while the group opens is also caught.
        Console.SetError(errors);
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        // One flag per ChipValues entry, all on; the chip test turns index 1 off before entering
        // to see it carried into the play scheme.
        Globals.matka_chipON_OFF = Enumerable.Repeat(true, 10).ToArray();
        OpenGroup("MATKA");
    }

    void IDisposable.Dispose()
    {
        Console.SetError(stderr);
        // Standard error is restored before the session's own Dispose and before the assertion, so
        // a failing check still leaves the console and the session cleaned up.
        Dispose();
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    // The game's scene at the level (0: the selector left open).
    static void Enter(string game, int level = 1)
    {
        Click(game);
        // The scene name, an active Level1 button and a set button-sound script together mark the
        // Matka scene as loaded; only then may a level be clicked.
        Until(() => SceneManager.GetActiveScene().name == LoginScene.Matka && Active("LevelSelector/Level1") && ButtonsoundScript.objButtonsoundScript != null);
        if (level > 0)
        {
            Click("Level" + level);
            // The table is ready when the first play-scheme chip clone is active and the total bet
            // reads 0.00.
            Until(() => Active("Canvas/PlaySchemePanel/SchemeChips/1(Clone)") && Shown("Canvas/TotalBetText") == "0.00");
        }
    }

    static MatkaBetButtonScript Cell(string number)
    {
        // GameObject.Find skips inactive objects, so the cell must be on the open tab; otherwise
        // GetComponent is called on null and throws.
        return GameObject.Find(number).GetComponent<MatkaBetButtonScript>();
    }

    static int[] Stakes(params string[] cells)
    {
        // Returns the stakes in the order of the names given, so several cells can be compared in
        // one Assert.Equal.
        return cells.Select(c => Cell(c).Bet).ToArray();
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    static bool RoundOver()
    {
        // All three must hold at once: bets open again, the total back to 0, and the win canvas
        // closed.
        return Globals.boolInteractable && Globals.TotalBet == 0 && !Active("WinResultCanvas");
    }

    [Theory]
    [InlineData("MKT1")]
    [InlineData("MKS1")]
    public void Level_SetsEachTabsLimits_AndOpensTheTable(string game)
    {
        // Column k of level n: (n * 10 + k, n * 1000 + k * 100); the columns are Akda, SP, DP, Triple.
        for (int n = 0; n < 5; n++)
        {
            // Seven columns per row are filled, more than the four tabs read. Index 0 is Level1,
            // so Level2 column 1 (SP) gets min 21 and max 2100.
            Server.Settings.levelLimits[n].min = Enumerable.Range(0, 7).Select(k => (n + 1) * 10 + k).ToArray();
            Server.Settings.levelLimits[n].max = Enumerable.Range(0, 7).Select(k => (n + 1) * 1000 + k * 100).ToArray();
        }
        Enter(game, 0);
        Assert.False(Active("Canvas"));
        // Max5 shows level 5's first maximum: (4 + 1) * 1000 + 0 * 100 = 5000.
        Assert.Equal("5000", Shown("Max5").Trim());
        Click("Level2");
        Until(() => Active("Canvas/Chips/Toggle0") && Shown("Canvas/TotalBetText") == "0.00");

        // The log must hold both requests for this game code: the level set to +2 and the op 4
        // request.
        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL " + game + " level +2") && Logged(@"<- 56 op 4 " + game));
        Assert.False(Active("LevelSelector"));
        string[] tags = { "Akda", "SP", "DP", "Triple" };
        foreach (MatkaBetButtonScript cell in MatkaMainScript.mainScript.betButtons)
        {
            // The tag picks the column: Akda 0, SP 1, DP 2, Triple 3. For a Level2 SP cell this
            // expects 21 and 2100.
            int k = Array.IndexOf(tags, cell.tag);
            Assert.Equal(new float[] { 20 + k, 2000 + k * 100 }, new[] { cell.MTK_MinValue, cell.MTK_MaxValue });
        }
        // Only the timer game shows the countdown, and only the spin game its Spin button.
        Assert.Equal(game == "MKT1", Active("Canvas/Countdown"));
        Assert.Equal(game == "MKS1", Active("Canvas/Spin"));
    }

    [Fact]
    public void Chips_EachIsPicked_AndSwitchedOnAndOffInThePlayScheme()
    {
        // A chip switched off before the level is off in the play scheme and on the table.
        Globals.matka_chipON_OFF[1] = false;
        Enter("MKS1");
        // Index 1 is chip 2, whose scheme clone is named 2(Clone). It enters switched off, and its
        // table toggle is hidden.
        Assert.False(GameObject.Find("SchemeChips/2(Clone)").GetComponent<Toggle>().isOn);
        Assert.False(Active("Chips/Toggle1"));
        // The selected chip starts at 1, the value of Toggle0, which is still on.
        Assert.Equal(1, MatkaMainScript.ChipSelected);
        // Every chip but the switched-off index 1 is clicked, and each must select its own value.
        foreach (int i in new[] { 0, 2, 3, 4, 5, 6, 7, 8, 9 })
        {
            Click("Chips/Toggle" + i);
            Assert.Equal(ChipValues[i], MatkaMainScript.ChipSelected);
        }

        // Turning chip 100 off in the scheme hides Toggle9 and clears its flag. Because that chip
        // was the one selected, no chip is left selected (0).
        Click("SchemeChips/100(Clone)");
        Until(() => !Active("Chips/Toggle9"));
        Assert.False(Globals.matka_chipON_OFF[9]);
        Assert.Equal(0, MatkaMainScript.ChipSelected);
        Click("SchemeChips/2(Clone)");
        Until(() => Active("Chips/Toggle1"));
        Assert.True(Globals.matka_chipON_OFF[1]);

        // Debiting 9950 of the 10000 balance leaves 50, so the 75 chip is refused with the message
        // and stays off.
        Server.Debit("player1", 9950);
        Until(() => Shown("BalanceText") == "50.00");
        Click("SchemeChips/75(Clone)");
        Assert.Equal("You Don't have enough balance to use this Chip!!", Message());
        Assert.False(GameObject.Find("SchemeChips/75(Clone)").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void Bets_OnCellsRowsAndColumns_AreDeletedUndoneAndCleared()
    {
        Enter("MKS1");
        // Toggle3 is chip 10; tab toggles such as SPToggle switch which tab's cells take clicks.
        Click("Toggle3");
        Click("5");
        Click("SPToggle");
        Assert.Equal(PlayScheme.SP, MatkaMainScript.playScheme);
        Assert.True(GameSwitchScript.obj.objSP.enabled);
        Assert.False(GameSwitchScript.obj.objAkda.enabled);
        Click("123");
        // The right click goes through Runner.Click with the right button; afterwards 5 and 123
        // each hold a single 10.
        Runner.Click(Program.Find("123"), PointerEventData.InputButton.Right);
        Assert.Equal(new[] { 10, 10 }, Stakes("5", "123"));

        // A row: one cell of each of the 23 rows under a last digit; a column: a row of ten cells.
        Click("HorizontalBets/6");
        // MatkaMainScript.buttons is read as 23 rows of ten cell names, so r * 10 + 6 is the cell
        // of row r ending in 6. Row 0 gives 6, row 1 gives 123 and row 22 gives 222.
        string[] line = Enumerable.Range(0, 23).Select(r => MatkaMainScript.buttons[r * 10 + 6]).ToArray();
        Assert.Equal(new[] { "6", "123", "222" }, new[] { line[0], line[1], line[22] });
        // 123 already held 10, so it ends at 20 while the other 22 cells of the row hold 10.
        Assert.Equal(line.Select(c => c == "123" ? 20 : 10), Stakes(line));
        Click("TripleToggle");
        // Column 22 is the Triple row of ten cells. 222 had 10 from the row and reaches 20; 111
        // and 999 get one chip each.
        Click("VerticalBets/22");
        Assert.Equal(new[] { 10, 20, 10 }, Stakes("111", "222", "999"));
        // 10 + 10 for 5 and 123, plus 23 × 10 for the row and 10 × 10 for the column, gives 350.
        Assert.Equal("350.00", Shown("TotalBetText"));

        Click("Delete");
        // In delete mode a cell click takes off its whole stake, so 222 drops from 20 to 0, while
        // a column click is refused with a message.
        Click("222");
        Assert.Equal(0, Cell("222").Bet);
        Click("VerticalBets/22");
        Assert.Equal("Can't delete all", Message());
        Click("Delete");

        // Undo works newest first. It restores the deletion (222 back to 20), then removes the
        // column, then the row, then the stake on 123, leaving only 5's 10 before the fifth Undo.
        Click("Undo");
        Assert.Equal(20, Cell("222").Bet);
        Click("Undo");
        Assert.Equal(new[] { 0, 10, 0 }, Stakes("111", "222", "999"));
        Click("Undo");
        Assert.Equal(new[] { 10, 0, 0 }, Stakes("123", "222", "6"));
        Click("Undo");
        Assert.Equal(new[] { 10, 0 }, Stakes("5", "123"));
        Assert.Equal("10.00", Shown("TotalBetText"));
        Click("Undo");

        Click("Clear");
        Assert.Equal(new[] { 0, 0 }, Stakes("5", "123"));
        Assert.Equal("0.00", Shown("TotalBetText"));
        // Clear empties both the stakes and the undo stack.
        Assert.Empty(MatkaMainScript.undoStack);
    }

    // Below the minimum a stake is raised to it; over the maximum, or beyond the balance, it is refused.
    [Fact]
    public void Bets_KeepWithinTheLimitsAndTheBalance()
    {
        Enter("MKS1");
        // Toggle0 is chip 1, below Akda's minimum of 10, so the stake is raised to 10.
        Click("Toggle0");
        Click("7");
        Assert.Equal("Lower Limit is 10", Message());
        Assert.Equal(10, Cell("7").Bet);
        // Chip 100 ten times takes 7 from 10 up to 910. The tenth click, which would make 1010, is
        // refused.
        Click("Toggle9");
        for (int i = 0; i < 10; i++)
            Click("7");
        Assert.Equal("Upper limit is : 1000 in Akda", Message());
        Assert.Equal(910, Cell("7").Bet);
        // With 910 already on 7, both column 0 and row 7 would push it past 1000 and are refused;
        // the total stays 910.
        Click("VerticalBets/0");
        Assert.Equal("Upper limit is : 1000in Akda", Message());
        Click("HorizontalBets/7");
        Assert.Equal("Upper limit is : 1000 in Akda", Message());
        Assert.Equal("910.00", Shown("TotalBetText"));
        // A row or column stake raised to the minimum (10 for the chip of 1) must keep the maximum as raised.
        Click("Toggle8");
        // Chip 75 takes 7 to 985 and chip 10 to 995. The chip-1 row and column are raised to 10 a
        // cell, so 7 would reach 1005; both are refused and the total stays 995.
        Click("7");
        Click("Toggle3");
        Click("7");
        Click("Toggle0");
        Click("HorizontalBets/7");
        Click("VerticalBets/0");
        Assert.Equal("995.00", Shown("TotalBetText"));
        Click("Clear");

        // A column needs its stake ten times over, a row 23 times.
        Server.Debit("player1", 9950);
        Until(() => Shown("BalanceText") == "50.00");
        // With 50 left and chip 10, a column costs 10 × 10 = 100 and a row 23 × 10 = 230. Both are
        // refused and TotalBet stays 0. Chip 100 on a single cell is refused too.
        Click("Toggle3");
        Click("VerticalBets/0");
        Assert.Equal("Low balance", Message());
        Click("HorizontalBets/0");
        Assert.Equal("Low balance", Message());
        Assert.Equal(0f, Globals.TotalBet);
        Click("Toggle9");
        Click("0");
        Assert.Equal("Low balance", Message());
        Assert.Equal(0, Cell("0").Bet);
    }

    [Fact]
    public void SpinGame_SubmitsTheTable_TheServerRecordsAndDebitsIt()
    {
        Enter("MKS1");
        Click("Toggle3");
        Click("5");
        // Chip 10 on 5, 123 and 112, then chip 20 (Toggle4) on 777: a stake of 10 + 10 + 10 + 20 =
        // 50.
        Click("123");
        Click("112");
        Click("Toggle4");
        Click("777");
        Click("Spin");

        Until(() => Server.Tickets.Count == 1 && Globals.listHistory.Count == 1);
        // Each pattern is four characters: a first digit by tab (3 Akda, 2 SP, 1 DP, 0 Triple
        // here), then the cell. The digit cell 5 is written as 500.
        Assert.Equal(new[] { "3500 x10", "2123 x10", "1112 x10", "0777 x20" }, Server.Tickets[0].Records.Select(r => r.MatchPattern + " x" + r.Qty));
        Assert.Equal(50, Server.Tickets[0].Stake);
        Assert.False(Globals.boolInteractable);
        // While the ticket waits for its draw, both betting and the spin button stay closed.
        Assert.False(MatkaMainScript.mainScript.spinButton.interactable);
        // The balance shown must come to match the server's account after the debit.
        Until(() => Shown("BalanceText") == Money("player1"));
    }

    // A sale the server refuses clears the table and records nothing; the spin game takes bets again, and so does
    // another spin game after Home.
    [Fact]
    public void RefusedSale_ClearsTheTable_AndSpinGamesTakeBetsAgain()
    {
        Enter("MKS1");
        Click("Toggle3");
        Click("5");
        // A balance of 5 is under the table's stake of 10, so the server refuses the sale.
        Server.FindUser("player1").balance = 5;
        Click("Spin");
        Until(() => Logged("refused: error") && Globals.TotalBet == 0);
        Assert.Empty(Server.Tickets);
        Assert.Equal(0, Cell("5").Bet);
        Assert.Empty(Globals.listHistory);
        Click("5");
        // After the refusal the table takes clicks again: chip 10 still puts 10 on 5.
        Assert.Equal(10, Cell("5").Bet);

        Click("Home");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        Array.Clear(STMainScript.singleBet); // static: a single target test before this one may have left stakes
        // SingleTargetSession.Enter is static and internal, so this class can enter a single
        // target spin game after Home.
        SingleTargetSession.Enter("STS1");
        Click("Chips/Toggle2");
        Click("Cells/3");
        Assert.Equal("10", Shown("Cells/3/ButtonImage/BetValue"));
    }

    [Fact]
    public void TimerGame_CountsDown_AndSubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        SecondsBeforeDraw(15);
        Enter("MKT1");
        // With 15 seconds set before the draw, the countdown must read between 6 and 15, above the
        // 5-second point, so the bet is not yet sent.
        Until(() => int.TryParse(Shown("Countdown"), out int left) && left > 5 && left <= 15);
        Click("Toggle3");
        Click("5");
        Assert.Empty(Server.Tickets);
        // At 5 seconds before the draw the game sends the table by itself, with no Spin click.
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1);
        // The ticket is on the draw the client counts down to, as hours, minutes and seconds.
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Assert.Equal("3500 x10", string.Join(",", Server.Tickets[0].Records.Select(r => r.MatchPattern + " x" + r.Qty)));
        Assert.False(Globals.boolInteractable);
        // Home stays closed until the ticket's draw has been played.
        Assert.False(MatkaMainScript.mainScript.homeButton.interactable);

        // The draw the ticket is on (the client's clock is ahead: the stand-in draws it now).
        Until(() => Globals.listHistory.Count == 1);
        // In a TimeSpan format hh is the hours field, so a DrawTime such as 134500 parses to
        // 13:45:00 and is added to today's date.
        Server.DrawTimers(DateTime.Today + TimeSpan.ParseExact(Server.Tickets[0].DrawTime, "hhmmss", null));
        Until(() => Active("WinResultCanvas"));
        // The drawn patti is taken from the latest MKT1 result's slno bytes as ASCII, characters 1
        // to 3.
        string patti = System.Text.Encoding.ASCII.GetString(Server.Results.Last(r => r.LtCode == "MKT1").Records[0].slno).Substring(1, 3);
        Until(() => RoundOver() && Globals.listHistory[0].result == patti, 0.1f);
        Assert.Equal(patti, Shown("ResultPanel/ResultElement(Clone)/Result"));
        Assert.True(Server.Tickets[0].Drawn);
    }

    // Every cell holds 10: the drawn patti's cell and the digit cell of its sum's last digit win.
    [Fact]
    public void Result_PlaysTheReels_PaysTheWinningCells_ShowsTheStars_ThenClearsTheTable()
    {
        Enter("MKS1");
        Click("Toggle3");
        // Each tab shows only its own rows, so the Active check clicks each of the 23 rows once in
        // all. 23 rows of ten cells at 10 each give 2300, one chip on every cell.
        foreach (string tab in new[] { "Akda", "SP", "DP", "Triple" })
            for (int r = 0; r < 23; r++)
                if (Active(tab + "/VerticalBets/" + r))
                    Click(tab + "/VerticalBets/" + r);
        Assert.Equal("2300.00", Shown("TotalBetText"));
        Click("Spin");

        Until(() => Active("WinResultCanvas") && Globals.TotalWin > 0);
        string patti = System.Text.Encoding.ASCII.GetString(Server.Results.Last(r => r.LtCode == "MKS1").Records[0].slno).Substring(1, 3);
        // The count of distinct digits picks the pay: 3 means a single patti, 2 a double and 1 a
        // triple. For example, 112 has two distinct digits and pays MTK_DPPay.
        int kind = patti.Distinct().Count();
        float pay = kind == 3 ? Globals.MTK_SPPay : kind == 2 ? Globals.MTK_DPPay : Globals.MTK_TriplePay;
        // Exactly two cells win, each holding 10: the Akda digit and the patti. So the win is 10 ×
        // (MTK_AkdaPay + the patti's pay).
        Assert.Equal(10 * (Globals.MTK_AkdaPay + pay), Globals.TotalWin);
        Assert.Equal(Globals.TotalWin, Server.Tickets[0].Win);
        // Reel3 must show the patti's last digit and Slot1 its first.
        Until(() => Shown("Reel3/Digit0/Text") == patti.Substring(2) && Shown("Slot1/Element/Digit0/Text") == patti.Substring(0, 1));
        // Star32's amount shows the total win with two decimals.
        Until(() => Shown("Stars/Star32/Amount") == string.Format("{0:0.00}", Globals.TotalWin), 0.1f);
        Assert.True(GameObject.Find("Stars/Star0").GetComponent<Image>().enabled);

        Until(() => !Active("WinResultCanvas"), 0.1f);
        Assert.Equal(Globals.ConvertToDisplayMoney(Globals.TotalWin), Shown("TotalWinText"));
        // Once the win canvas closes, the star amount is set back to a single space.
        Assert.Equal(" ", Shown("Stars/Star32/Amount"));
        // 10000 to start, minus the 2300 stake, plus the ticket's win.
        Until(() => RoundOver() && Shown("BalanceText") == Globals.ConvertToDisplayMoney(10000 - 2300 + Server.Tickets[0].Win), 0.1f);
        Assert.Equal(patti, Shown("ResultPanel/ResultElement(Clone)/Result"));
        Assert.Equal(0, Cell(patti).Bet);

        // Repeat puts the bet back, double adds it again; undo takes each off.
        Click("LastBet");
        // LastBet puts the whole 2300 back, and DoubleUp adds it again, so the patti cell goes
        // from 10 to 20; the two Undos take both off.
        Assert.Equal("2300.00", Shown("TotalBetText"));
        Click("DoubleUp");
        Assert.Equal(20, Cell(patti).Bet);
        Click("Undo");
        Click("Undo");
        Assert.Equal("0.00", Shown("TotalBetText"));
    }

    [Fact]
    public void History_ListsTheRound_AndARowsDetail_TheInfoWindowOpensAndCloses()
    {
        Enter("MKS1");
        Click("Toggle3");
        // Column 0 with chip 10 puts 10 on each of the ten digit cells (100 in all), so exactly
        // one digit wins.
        Click("VerticalBets/0");
        Click("Spin");
        // The wait goes on while the history row's result still reads -1 and the round is not yet
        // over.
        Until(() => Globals.listHistory.Count == 1 && Globals.listHistory[0].result != "-1" && RoundOver(), 0.1f);
        string patti = Globals.listHistory[0].result;
        // The winning digit is the last digit of the patti's digit sum: 123 gives 6, and 578 gives
        // 20, so 0.
        string akda = (patti.Sum(c => c - '0') % 10).ToString();

        Click("History");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        Assert.Equal(patti, Shown("HistoryElement(Clone)/Result"));
        Assert.Equal("100", Shown("TotalTotalBet"));
        // Clicking the row's TotalWin opens its detail, which lists the winning digit and shows
        // stake : win.
        Click("HistoryElement(Clone)/TotalWin");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        Assert.Equal(akda, Shown("HistoryDetailElement(Clone)/Bet"));
        Assert.Equal("10 : " + 10 * Globals.MTK_AkdaPay, Shown("HistoryDetailElement(Clone)/Amount"));
        Click("HistoryDetail(Clone)/Panel/Close");
        Click("HistoryWindow/Close");
        Assert.False(Active("HistoryWindow"));

        Click("Info");
        Assert.True(MatkaMainScript.mainScript.canvasInfo.enabled);
        Click("PayoutToggle");
        // PayoutToggle switches the info window from how-to-play to the payout panel.
        Assert.True(Active("InfoWindow/Payout") && !Active("InfoWindow/HowToPlay"));
        Click("InfoWindow/Close");
        // Closing the info window disables its canvas and leaves the main canvas enabled.
        Assert.False(MatkaMainScript.mainScript.canvasInfo.enabled);
        Assert.True(MatkaMainScript.mainScript.canvasMain.enabled);
    }

    [Fact]
    public void AutoPlay_RepeatsTheBetForTheRounds_ThenHomeGoesBackToTheMenu()
    {
        Enter("MKS1");
        Click("Toggle3");
        Click("5");
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        // Two rounds are typed in. The wait ends when both tickets exist, the auto countdown text
        // is empty and the round is over.
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("3500 x10", string.Join(",", t.Records.Select(r => r.MatchPattern + " x" + r.Qty))));
        // The auto-spin counter is back at 0 once the rounds are done.
        Assert.Equal(0, AutoSpinControler.thisObj.spin);

        Click("Home");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        // Home returns to the login scene with no current game (-1) and the history emptied.
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
    }
}
