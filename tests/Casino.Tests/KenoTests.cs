/*
 * Plays Keno through the host: each test logs player1 in, opens the KENO group and enters the spin
 * game KNS1 or the timer game KNT1. It then picks numbers, fills the cart and plays, or opens the
 * auto play, history and result windows. The scene's texts and KenoMainScript's statics are
 * checked against the server's tickets, draws and balance. The constructor clears Globals and
 * captures standard error so tests can assert that no exception was written. Pick, AddToCart,
 * Strip and Cart wrap the board, and RoundOver tells when a played round has fully ended.
 */
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// Keno from the menu: KNT1 is the timer game, KNS1 the spin game (the server's settings). A play costs the scheme's
// mrp (10).
public class KenoTests : HostSession, IDisposable
{
    /// <summary>
    /// Standard error is captured here; the tests look in it for "Exception" after a round or a
    /// window.
    /// </summary>
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter stderr = Console.Error;

    public KenoTests()
    {
        Console.SetError(errors);
        // The Keno state in Globals and ServerData is cleared before logging in, because earlier
        // tests leave it set.
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        OpenGroup("KENO");
    }

    /// <summary>
    /// Re-implementing IDisposable sends the test runner's call here first, so standard error is
    /// restored before the base Dispose stops the server.
    /// </summary>
    void IDisposable.Dispose()
    {
        Console.SetError(stderr);
        Dispose();
    }

    // The game's scene, started: the main script has hidden its windows.
    static void Enter(string game)
    {
        Click(game);
        // The scene counts as started only once the bet buttons are shown and the scheme window
        // hidden by the main script.
        Until(() => SceneManager.GetActiveScene().name == LoginScene.Keno && Active("Main/BetButtons") && !Active("SchemeWindow"));
    }

    static void Pick(params int[] numbers)
    {
        // A click toggles a number, so picking the same number twice unpicks it.
        foreach (int n in numbers)
            Click("BetButtonsButton" + n);
    }

    static void AddToCart(int quantity, params int[] numbers)
    {
        // The quantity is typed after the picks; AddToCart then turns the current picks into a
        // cart row.
        Pick(numbers);
        Type("Quantity", quantity.ToString());
        Click("AddToCart");
    }

    static string[] Strip()
    {
        // Reads the ten selection slots in order and drops the empty ones.
        return Enumerable.Range(1, 10).Select(i => Shown("SelectedBets/Selected" + i)).Where(s => s != "").ToArray();
    }

    static string[] Cart()
    {
        // myBets holds numbers zero-based, so each is shown plus one, e.g. a row of 0, 4, 8 with
        // quantity 3 gives "1-5-9 x3".
        return KenoMainScript.cartList.Select(c => string.Join("-", c.myBets.Select(b => b + 1)) + " x" + c.myQuantity).ToArray();
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    // The round is over: the balls have stopped, the table is open again and the cart empty.
    static bool RoundOver()
    {
        return ResultingBallScript.AnimationIsStop && BoulScript.AnimationIsStop && KenoMainScript.BetEvent && KenoMainScript.isKenoUIInteractable
            && KenoMainScript.cartList.Count == 0 && !ServerData.boolAnimRunning;
    }

    // The spin game with eight rows of ten numbers, one play each, in the cart: they cover 1-80, so some row catches 3
    // or more of the 20 drawn, and the scheme (3 and 4 caught added to it here) pays each such row.
    void EveryNumberInTheCart()
    {
        // In each SchemeDetail, nres is the count caught, nprizes the count picked and win_amt the
        // pay, as the scheme test reads them.
        Scheme scheme = Server.Settings.schemes["K"];
        scheme.details.Add(new SchemeDetail { win_amt = 1, nprizes = "10", nres = "3" });
        scheme.details.Add(new SchemeDetail { win_amt = 2, nprizes = "10", nres = "4" });
        Enter("KNS1");
        for (int r = 0; r < 8; r++)
            AddToCart(1, Enumerable.Range(r * 10 + 1, 10).ToArray());
    }

    // The spin game's draws (the server also draws every timer game on its schedule).
    int[][] Spins()
    {
        return Server.Results.Where(r => r.LtCode == "KNS1").Select(r => r.Numbers).ToArray();
    }

    static IEnumerable<int> Green()
    {
        // The exact colour of a marked drawn number; a number counts as green only on an exact
        // match.
        Color green = new Color(67 / 255f, 255 / 255f, 84 / 255f, 1f);
        return Enumerable.Range(1, 80).Where(n => GameObject.Find("BetButtonsButton" + n).GetComponent<Image>().color == green);
    }

    static string[] Rows(string parent, string child)
    {
        // Reads the child text of each active row in sibling order, skipping rows without that
        // child, such as a header.
        return GameObject.Find(parent).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.Find(child) != null).Select(t => t.Find(child).GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void Numbers_ArePickedAndUnpicked_AtMostTen_LuckyPicked_AndCleared()
    {
        Enter("KNS1");
        // 17 clicked twice is unpicked, leaving 3 and 42, held zero-based as 2 and 41.
        Pick(3, 17, 42, 17);
        Assert.Equal(new[] { "3", "42" }, Strip());
        Assert.Equal(new[] { 2, 41 }, KenoMainScript.Bet);
        Assert.Equal(2, KenoMainScript.BetCount);

        // With 2 already picked, 1 to 9 fill the ten places, so 10 is refused and 9 (number 10) is
        // missing from Bet.
        Pick(1, 2, 4, 5, 6, 7, 8, 9, 10);
        Assert.Equal("No more than 10 BETs!", Message());
        Assert.Equal(10, KenoMainScript.BetCount);
        Assert.False(KenoMainScript.Bet.Contains(9));

        // The lucky pick takes its count from the dropdown's caption text; with 7 it must pick
        // seven distinct numbers.
        KenoMainScript.mainScript.luckyNumberDropdown.captionText.text = "7";
        Click("LuckyPick");
        Assert.Equal(7, KenoMainScript.Bet.Distinct().Count());
        Assert.All(KenoMainScript.Bet, b => Assert.InRange(b, 0, 79));
        Assert.Equal(KenoMainScript.Bet.Select(b => (b + 1).ToString()), Strip());
        // The flagged buttons must be exactly the lucky numbers, checked by name.
        Assert.Equal(KenoMainScript.Bet.Select(b => "BetButtonsButton" + (b + 1)).OrderBy(s => s),
            KenoMainScript.betButtons.Where(b => b.GetComponent<BetButtonScript>().BetFlag).Select(b => b.name).OrderBy(s => s));

        Click("Clear");
        Assert.Empty(Strip());
        Assert.Empty(KenoMainScript.Bet);
        Assert.DoesNotContain(KenoMainScript.betButtons, b => b.GetComponent<BetButtonScript>().BetFlag);
    }

    [Fact]
    public void Cart_AddsMergesAndRemovesRows_AndCountsThePlays()
    {
        Enter("KNS1");
        // A row's numbers are kept sorted, and a row with the same numbers is merged by adding
        // quantities: 2 + 1 gives "1-5-9 x3".
        AddToCart(2, 5, 1, 9);
        AddToCart(3, 20, 30);
        AddToCart(1, 9, 5, 1);
        Assert.Equal(new[] { "1-5-9 x3", "20-30 x3" }, Cart());
        Assert.Empty(Strip());
        // 3 + 3 plays make 6, and at 10 a play the amount is 60.
        Assert.Equal(6, Globals.TotalBet);
        Assert.Equal("6", Shown("Plays"));
        Assert.Equal("60", Shown("PlayAmount"));

        Click("Cart");
        Runner.Frame(1f / 30f);
        Transform content = GameObject.Find("CartWindow/Scroll View/Viewport/Content").transform;
        // Child 0 of the content is not a row, since one child is left after RemoveAll; child 1 is
        // the first row and child 2 the second.
        Assert.Equal(new[] { "1", "5", "9", "3" }, new[] { "Bet1", "Bet2", "Bet3", "Quantity" }.Select(c => content.GetChild(1).Find(c).GetComponent<Text>().text));
        Runner.Click(content.GetChild(2).Find("Remove").gameObject, UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Assert.Equal(new[] { "1-5-9 x3" }, Cart());
        Assert.Equal("3", Shown("Plays"));

        // More than 100 plays, and a balance not over ten times the plays, are refused.
        AddToCart(98, 7);
        // 3 plays in the cart plus 98 more would be 101, over 100.
        Assert.Equal("Upper Limit Reached", Message());
        // Assuming a start of 10000, as the spin test's balance also does, debiting 9970 leaves
        // 30.
        Server.Debit("player1", 9970);
        Until(() => Shown("Main/Balance") == "30.00");
        // A second click on AddToCart is refused for balance, and the cart keeps only its first
        // row.
        Click("AddToCart");
        Assert.Equal("Low Balance", Message());
        Assert.Equal(new[] { "1-5-9 x3" }, Cart());

        Click("CartWindow/RemoveAll");
        Runner.Frame(1f / 30f);
        Assert.Empty(Cart());
        Assert.Equal(1, content.childCount);
        Assert.Equal(0, Globals.TotalBet);
        Assert.Equal("0", Shown("PlayAmount"));
    }

    // Play answers only once a row is in the cart: on an empty one the table stays open.
    [Fact]
    public void Play_OnAnEmptyCart_LeavesTheTableOpen()
    {
        Enter("KNS1");
        // Play with an empty cart does nothing visible; picking and the scheme window still answer
        // afterwards.
        Click("Play");
        Pick(5);
        Assert.Equal(new[] { "5" }, Strip());
        Click("Scheme");
        Assert.True(Active("SchemeWindow"));
    }

    [Fact]
    public void Scheme_ShowsThePaysByMatchesAndPicks()
    {
        Enter("KNS1");
        Click("Scheme");
        Assert.True(Active("SchemeWindow"));
        Transform content = GameObject.Find("SchemeWindow/Content").transform;
        Assert.Equal(10, content.childCount);
        int[,] pays = new int[10, 10];
        // Fills pays[matches - 1, picks - 1] from the server's scheme, which is the grid the
        // window must show row by row.
        foreach (SchemeDetail d in Server.Settings.schemes["K"].details)
            pays[int.Parse(d.nres) - 1, int.Parse(d.nprizes) - 1] = (int)d.win_amt;
        for (int m = 0; m < 10; m++)
        {
            Transform row = content.GetChild(m);
            Assert.Equal((m + 1).ToString(), row.Find("Matches").GetComponent<Text>().text);
            Assert.Equal(Enumerable.Range(0, 10).Select(p => pays[m, p].ToString()), Enumerable.Range(1, 10).Select(p => row.Find("Picks" + p).GetComponent<Text>().text));
        }
        // The least matches that win, by the count of numbers picked.
        Assert.Equal(new[] { 1, 2, 2, 2, 3, 3, 4, 5, 5, 5 }, KenoMainScript.mainScript.schemeArr);
        Click("SchemeWindow/Close");
        Assert.False(Active("SchemeWindow"));
    }

    [Fact]
    public void TimerGame_SubmitsTheCartFiveSecondsBeforeTheDraw_ClosesTheWindows_AndLocksTheTable()
    {
        // 15 s before the draw the timer game is open for bets, so nothing is submitted yet.
        SecondsBeforeDraw(15);
        Enter("KNT1");
        Assert.True(Active("Main/Countdown") && !Active("Main/Play"));
        // The first row is 2 plays and the second 1, so 3 plays at 10 make a stake of 30.
        AddToCart(2, 80, 1, 40);
        AddToCart(1, 7);
        Click("Scheme");
        Assert.Empty(Server.Tickets);
        // Jumping to 5 s before the draw should submit the cart on its own, with no Play click.
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1 && Globals.listHistory.Count == 1);
        Ticket ticket = Server.Tickets[0];
        // The ticket carries the draw time the client last computed, formatted as HHmmss.
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        Assert.Equal(new[] { "1-40-80 x2", "7 x1" }, ticket.Records.Select(r => string.Join("-", r.Numbers) + " x" + r.Qty));
        Assert.Equal(30, ticket.Stake);
        // 10000 less the 30 stake.
        Until(() => Shown("Main/Balance") == "9970.00");
        Assert.Equal("9970.00", Money("player1"));
        Assert.Equal("30", Globals.listHistory[0].total_bet);
        Assert.False(Active("SchemeWindow"));
        // After submitting, the table stays locked until the draw, with the cart empty and the
        // scheme window closed.
        Assert.False(KenoMainScript.isKenoUIInteractable);
        Assert.False(GameObject.Find("BetButtonsButton1").GetComponent<Button>().interactable);
        Assert.Empty(KenoMainScript.cartList);
    }

    [Fact]
    public void SpinGame_DrawsTwentyBalls_MarksTheNumbers_CreditsTheWin_AndClearsTheTable_ThenALosingRoundShowsNoWin()
    {
        EveryNumberInTheCart();
        Click("Play");
        // Waits until the client holds the same twenty numbers the server drew.
        Until(() => Spins().Length == 1 && KenoMainScript.resulingBallNumbers.SequenceEqual(Spins()[0]));
        Assert.False(RoundOver());
        int[] drawn = Spins()[0];
        // Each drawn number n is shown with ball sprite n - 1, in draw order.
        Assert.Equal(drawn.Select(n => KenoMainScript.mainScript.balls[n - 1]), KenoMainScript.resultingBalls.Select(b => b.GetComponent<Image>().sprite));
        // The drawn numbers turn green ball by ball, until the round ends and clears the table.
        Until(() => Green().Count() == 20, 0.1f);
        // All twenty drawn numbers are green, in ascending order, before the round clears the
        // board.
        Assert.Equal(drawn.OrderBy(n => n), Green());
        Until(RoundOver, 0.1f);
        Assert.Empty(Green());

        Ticket ticket = Server.Tickets[0];
        Assert.True(ticket.Win > 0);
        Assert.Equal(ticket.Win.ToString(), Globals.listHistory[0].total_win);
        // The stake is 8 rows of 1 play at 10, so the balance is 10000 - 80 plus the win.
        Until(() => Shown("Main/Balance") == Globals.ConvertToDisplayMoney(10000 - 80 + ticket.Win));
        Assert.Equal(Globals.ConvertToDisplayMoney(Globals.TotalWin), Shown("Main/Win"));
        Assert.Empty(KenoMainScript.Bet);
        Assert.Equal("0", Shown("Plays"));
        Assert.True(GameObject.Find("BetButtonsButton1").GetComponent<Button>().interactable);
        Assert.True(Active("Main/LastBet") && !Active("Main/DoubleUp"));

        // Every pay set to 0 makes the next round a loss whatever is drawn.
        Server.Settings.schemes["K"].details.ForEach(d => d.win_amt = 0);
        AddToCart(1, 1, 2, 3);
        Click("Play");
        Until(() => Server.Tickets.Count == 2 && RoundOver(), 0.1f);
        Assert.Equal("0.00", Shown("Main/Win"));
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Fact]
    public void LastBet_RestoresTheCart_AndDoubleDoublesIt_UpToTheLimit()
    {
        Enter("KNS1");
        // 20 + 5 = 25 plays, which LastBet must bring back after the round has cleared the cart.
        AddToCart(20, 4, 8);
        AddToCart(5, 60);
        Click("Play");
        Until(RoundOver, 0.1f);

        Click("LastBet");
        Assert.Equal(new[] { "4-8 x20", "60 x5" }, Cart());
        Assert.Equal("25", Shown("Plays"));
        Assert.True(Active("Main/DoubleUp") && !Active("Main/LastBet"));
        Click("DoubleUp");
        // Doubling makes 40 + 10 = 50 plays, shown as an amount of 500.
        Assert.Equal(new[] { "4-8 x40", "60 x10" }, Cart());
        Assert.Equal("500", Shown("PlayAmount"));
        Click("DoubleUp");
        Assert.Equal(100, Globals.TotalBet);
        // A third doubling would make 200 plays, over 100, so it is refused and the cart stays at
        // 80 and 20.
        Click("DoubleUp");
        Assert.Equal("Upper Limit Reached!", Message());
        Assert.Equal(new[] { "4-8 x80", "60 x20" }, Cart());

        Click("Play");
        Until(() => Server.Tickets.Count == 2);
        // The second ticket carries the doubled cart unchanged.
        Assert.Equal(new[] { "4-8 x80", "60 x20" }, Server.Tickets[1].Records.Select(r => string.Join("-", r.Numbers) + " x" + r.Qty));
    }

    // With the auto play window open the timer game's history stays open to the player while the ticket waits.
    [Fact]
    public void History_ShowsAWaitingRow()
    {
        // As in the timer test, the cart is filled well before the draw and then submitted 5 s
        // before it.
        SecondsBeforeDraw(15);
        Enter("KNT1");
        Click("Auto");
        AddToCart(1, 11, 22);
        SecondsBeforeDraw(5);
        Until(() => Globals.listHistory.Count == 1 && Server.Tickets.Count == 1);

        Click("History");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        // The draw has not been made, so the ticket's result is empty.
        Assert.Equal("", Shown("HistoryElement(Clone)/Result"));
        Assert.Equal("10", Shown("TotalTotalBet"));
        Click("HistoryElement(Clone)/TotalBet");
        Assert.Equal("11-22", Shown("HistoryDetailElement(Clone)/Bet"));
        // Stake and win of the row: one play at 10, no win yet.
        Assert.Equal("10 : 0", Shown("HistoryDetailElement(Clone)/Amount"));
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Fact]
    public void History_RowDetail_Results_AutoPlay_ThenExitToTheMenu()
    {
        EveryNumberInTheCart();
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        // Two auto rounds of 80 each; the countdown empties when the last has ended.
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(), 0.1f);
        Assert.Equal(0, AutoSpinControler.thisObj.spin);
        // Both tickets must hold the same row sizes and quantities, the cart being replayed.
        Assert.Equal(Server.Tickets[0].Records.Select(r => r.Numbers.Length + "x" + r.Qty), Server.Tickets[1].Records.Select(r => r.Numbers.Length + "x" + r.Qty));
        Click("Auto");

        Click("History");
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { Server.Tickets[1].TranNo.ToString(), Server.Tickets[0].TranNo.ToString() }, Rows("Back/Panel/PanelHistoryList", "TransactionID"));
        // Two tickets of 80 make 160.
        Assert.Equal("160", Shown("TotalTotalBet"));
        string[] drawn = Spins().Select(d => string.Join("-", d)).ToArray();
        // Each result shows the first 11 numbers, then "-" and a line break, then the rest; the
        // rows list the newest draw first.
        Assert.Equal(Spins().Select(d => string.Join("-", d.Take(11)) + "-\n" + string.Join("-", d.Skip(11))).Reverse(),
            Rows("Back/Panel/PanelHistoryList", "Result"));

        // The win's detail lists the winning rows, each with its stake and win; together they make the ticket's win.
        Transform latest = GameObject.Find("Back/Panel/PanelHistoryList").transform.GetChild(0);
        Runner.Click(latest.Find("TotalWin").gameObject, UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Assert.Equal("TOTAL WIN", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Runner.Frame(1f / 30f);
        string[] lines = Rows("HistoryDetail(Clone)/Panel/Scroll/Content", "Amount");
        Assert.NotEmpty(lines);
        // Each line reads "stake : win", and the wins of the lines must add up to the ticket's
        // win.
        Assert.Equal(Server.Tickets[1].Win, lines.Sum(l => double.Parse(l.Split(" : ")[1])));
        // Every winning row was one play at 10.
        Assert.All(lines, l => Assert.StartsWith("10 : ", l));
        Click("HistoryDetail(Clone)/Close");
        Click("HistoryWindow/Close");

        Click("Results");
        // The results panel lists the spin draws newest first, each as its numbers joined by "-".
        Assert.Equal(Enumerable.Reverse(drawn), Rows("ResultPanel(Clone)/Body/Scroll/Content", "Numbers"));
        Click("ResultPanel(Clone)/Close");
        Runner.Frame(1f / 30f);
        Assert.False(Active("ResultPanel(Clone)"));

        Click("Exit");
        // Leaving the game returns to the menu with no game chosen and the history cleared.
        Until(() => Active("CanvasMenu"));
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
        Assert.DoesNotContain("Exception", errors.ToString());
    }
}
