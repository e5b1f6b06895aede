/*
 * Tests for the Derby game, run through a host session. Each test enters a game from the menu,
 * places bets by clicking, typing into cells and pressing keys, and advances frames of a thirtieth
 * of a second. It then checks the cart rows, the static lists of DerbyMainScript and Globals, the
 * totals shown, the tickets the server recorded and the player's balance. The constructor resets
 * that static state before each test, since it outlives any one test instance. The race tests time
 * each horse at the finish line by reading its z position every frame.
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

// Derby from the menu: DBT1 is the timer game, DBS1 the spin game (the server's settings).
public class DerbyTests : HostSession
{
    // A fresh start leaves no game state behind (Globals and the Derby scripts' lists are static).
    public DerbyTests()
    {
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        // timeRemaining is reset here; the timer test then overrides it with TimeSpan.Zero before
        // it enters.
        Globals.timeRemaining = TimeSpan.MaxValue;
        Globals.m_savedLsit.Clear();
        Globals.m_derbyLastBet = false;
        ServerData.boolAnimRunning = false;
        DerbyMainScript.cartList.Clear();
        DerbyMainScript.rows.Clear();
        DerbyMainScript.mainBet.Clear();
        // The window tests expect false while the scheme window is open and true again once Escape
        // closes the advance window, so each test starts from true.
        DerbyMainScript.eventFlag = true;
        // The group is opened only after the reset, so the menu starts with no carts, rows or bets
        // left from a previous test.
        OpenGroup("DERBY");
    }

    static void Enter(string game)
    {
        Click(game);
        // The wait needs both the Derby scene and an active Canvas/FirstUI; one further frame then
        // runs before the first click.
        Until(() => SceneManager.GetActiveScene().name == LoginScene.Derby && Active("Canvas/FirstUI"));
        Runner.Frame(1f / 30f);
    }

    // Picks the horses (1-9, 0 for Z; none for a place left open) and adds them to the cart.
    static void AddToCart(int first, int second, int third, int quantity)
    {
        // A horse of -1 skips that place and 0 clicks the Z toggle. For example, AddToCart(3, 5,
        // -1, 4) clicks First3 and Second5, types 4 and adds.
        foreach ((string place, int horse) in new[] { ("First", first), ("Second", second), ("Third", third) })
            if (horse >= 0)
                Click(place + (horse == 0 ? "Z" : horse.ToString()));
        Type("FirstUI/Quantity", quantity.ToString());
        Click("AddToCart");
        Runner.Frame(1f / 30f);
    }

    static string[] Cart()
    {
        // Each row reads as option, horses joined and quantity, so a First3/Second5 row of 5 gives
        // "Front Pair 35 x5".
        return GameObject.Find("Cart/Viewport/Content").GetComponentsInChildren<DerbyRowScript>().Select(r => r.playOption + " " + string.Concat(r.bets) + " x" + r.quantity).ToArray();
    }

    static int TogglesOn()
    {
        // Counts the toggles that are on under FirstUI; adding to the cart and ClearAll are
        // expected to bring this to 0.
        return GameObject.Find("FirstUI").GetComponentsInChildren<Toggle>().Count(t => t.isOn);
    }

    static void Cell(string path, string text)
    {
        // Types straight into the InputField found at the path, so a whole row or column fill can
        // be driven through its own field.
        Program.Type(GameObject.Find(path).GetComponent<InputField>(), text);
    }

    static string[] Bets(Ticket ticket)
    {
        return ticket.Records.Select(r => r.MatchPattern + " x" + r.Qty).ToArray();
    }

    [Fact]
    public void MainPick_AddsMergesAndRemovesRows_TheTotalsFollow_ClearAllEmptiesTheCart()
    {
        Enter("DBS1");
        AddToCart(3, 5, -1, 4);
        AddToCart(3, -1, 7, 2);
        AddToCart(3, 5, -1, 1);
        // The first and third adds have the same option and horses, so they merge into one row of
        // 4 + 1 = 5, next to the Split Pair row of 2.
        Assert.Equal(new[] { "Front Pair 35 x5", "Split Pair 37 x2" }, Cart());
        Assert.Equal("7", Shown("TotalQuantity"));
        // The total is 5 + 2 = 7, both as shown and in Globals.TotalBet.
        Assert.Equal(7, Globals.TotalBet);
        Assert.Equal(0, TogglesOn());

        // The same horses under another option make their own row; removing one row leaves the other.
        AddToCart(3, -1, 5, 1);
        Assert.Equal(3, DerbyMainScript.cartList.Count);
        GameObject frontPair = GameObject.Find("Cart/Viewport/Content").GetComponentsInChildren<DerbyRowScript>().First(r => r.playOption == "Front Pair").gameObject;
        // The row's own Remove child is clicked with the left button, the only button on which
        // Button raises onClick.
        Runner.Click(frontPair.transform.Find("Remove").gameObject, PointerEventData.InputButton.Left);
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { "Split Pair 37 x2", "Split Pair 35 x1" }, Cart());
        Assert.Equal(new[] { "Split Pair", "Split Pair" }, DerbyMainScript.cartList.Select(c => c.myplayOption));
        // With Front Pair gone, 2 + 1 = 3 remain.
        Assert.Equal("3", Shown("TotalQuantity"));

        // Lucky pick sets up to three places of distinct horses.
        Click("LuckyPick");
        // Each horse lucky pick chooses turns one toggle on, and no horse repeats.
        Assert.Equal(TogglesOn(), DerbyMainScript.mainBet.Count);
        Assert.Equal(DerbyMainScript.mainBet.Count, DerbyMainScript.mainBet.Distinct().Count());

        Click("ClearAll");
        Runner.Frame(1f / 30f);
        Assert.Empty(Cart());
        Assert.Empty(DerbyMainScript.cartList);
        Assert.Equal(0, TogglesOn());
        Assert.Equal("0", Shown("TotalQuantity"));
    }

    // The places picked, in any order, give the play option by their weights (1, 3, 5) and the bets in place order; a
    // horse taken for one place is locked in the others.
    [Fact]
    public void PlayOption_FollowsThePlacesPicked()
    {
        Enter("DBS1");
        Click("First2");
        // Taking horse 2 for first place locks horse 2 in the other two places; clicking it again
        // frees them.
        Assert.False(GameObject.Find("Second2").GetComponent<Toggle>().interactable || GameObject.Find("Third2").GetComponent<Toggle>().interactable);
        Click("First2");
        Assert.True(GameObject.Find("Second2").GetComponent<Toggle>().interactable && GameObject.Find("Third2").GetComponent<Toggle>().interactable);
        foreach ((int first, int second, int third, string option) in new[] {
            (2, -1, -1, "First Position"), (-1, 2, -1, "Second Position"), (-1, -1, 2, "Third Position"),
            (2, 4, -1, "Front Pair"), (2, -1, 4, "Split Pair"), (-1, 2, 4, "Back Pair"), (2, 4, 0, "Sequence") })
        {
            // The places are clicked from third to first, so the option and the bet order must not
            // depend on the click order. For example, (2, 4, 0) gives Sequence with bets 2, 4, 0.
            foreach ((string place, int horse) in new[] { ("Third", third), ("Second", second), ("First", first) })
                if (horse >= 0)
                    Click(place + (horse == 0 ? "Z" : horse.ToString()));
            Type("FirstUI/Quantity", "1");
            Click("AddToCart");
            Runner.Frame(1f / 30f);
            Assert.Equal(option, DerbyMainScript.cartList.Last().myplayOption);
            // Open places (-1) are dropped, leaving the bets in place order.
            Assert.Equal(new[] { first, second, third }.Where(h => h >= 0), DerbyMainScript.cartList.Last().myBets);
        }

        // Without a pick or a quantity nothing is added.
        Type("FirstUI/Quantity", "1");
        Click("AddToCart");
        Assert.Equal("Place your Bets Please!", Shown("MsgBox(Clone)/Panel/Message"));
        Type("FirstUI/Quantity", "");
        Click("AddToCart");
        Assert.Equal("Please enter the quantity!", Shown("MsgBox(Clone)/Panel/Message"));
        // Neither refused add changed the seven rows added above.
        Assert.Equal(7, DerbyMainScript.cartList.Count);
    }

    [Fact]
    public void NextAndBoxSchemes_CellsFillsAndLuckyPickSetTheTotal_InvalidInputIsFiltered()
    {
        Enter("DBS1");
        Click("Next");
        Runner.Frame(1f / 30f);
        Assert.False(Active("Canvas/FirstUI"));
        // Next leaves the main screen for the first-and-second pair scheme.
        Assert.Equal(BettingScheme._1st2ndPosition, DerbyMainScript.CurrentScheme);
        Assert.Equal("12-", GameObject.Find("Pairs/Labels/00").GetComponent<Text>().text);
        Cell("Pairs/Cells/00", "3");
        Cell("Pairs/Vertical/Row1", "2");
        // The column fill comes last, so it overwrites the earlier cells it crosses; "x05" is kept
        // as "5" in every cell of column 0, as cell 09 shows.
        Cell("Pairs/Horizontal/Column0", "x05");
        Assert.Equal("5", GameObject.Find("Pairs/Cells/09").GetComponent<InputField>().text);
        // The expected total counts ten cells at 5 and eight at 2, that is 66.
        Assert.Equal(10 * 5 + 8 * 2, DerbyMainScript.TotalQuantity);
        // The arrow keys go from cell to cell (DerbyNavigation).
        EventSystem.current.SetSelectedGameObject(GameObject.Find("Pairs/Cells/00"));
        foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.DownArrow })
        {
            Runner.PressKey(key);
            Runner.Frame(1f / 30f);
        }
        // From cell 00, Right and then Down end on the cell named 10.
        Assert.Equal("10", EventSystem.current.currentSelectedGameObject.name);

        // Page down goes to second and third: its own cells, the total kept.
        Runner.PressKey(KeyCode.PageDown);
        Runner.Frame(1f / 30f);
        Assert.Equal(BettingScheme._2nd3rdPosition, DerbyMainScript.CurrentScheme);
        Assert.Equal("-12", GameObject.Find("Pairs/Labels/00").GetComponent<Text>().text);
        // The new scheme shows its own empty cells, while the total keeps the 66 entered before.
        Assert.Equal("", GameObject.Find("Pairs/Cells/00").GetComponent<InputField>().text);
        Cell("Pairs/Cells/01", "4");
        // 66 + 4 from the new cell gives 70.
        Assert.Equal(70, Globals.TotalBet);

        // The box schemes start afresh; lucky pick fills as many boxes as its button says.
        Click("BoxScheme");
        Runner.Frame(1f / 30f);
        // Entering the box schemes starts the total again from 0.
        Assert.Equal(0, DerbyMainScript.TotalQuantity);
        Type("LuckyPickQuantity", "2");
        Click("LuckyPicks/10");
        Assert.Equal(10, DerbyPlayModeScript.boxInputs.Count(b => b == "2"));
        // The LuckyPicks/10 button fills ten boxes, each with the quantity 2 typed beforehand,
        // giving 20.
        Assert.Equal(20, DerbyMainScript.TotalQuantity);
        Runner.PressKey(KeyCode.PageDown);
        Runner.Frame(1f / 30f);
        Assert.Equal(BettingScheme.BoxCombinations, DerbyMainScript.CurrentScheme);
        // One more frame passes before the combination cells are looked up.
        Runner.Frame(1f / 30f);
        InputField amount = GameObject.Find("BoxCombinationCells/1").GetComponent<InputField>();
        Cell("BoxCombinationCells/0", "1z1a2");
        // "1z1a2" is kept as "1Z2"; a filled combination makes its amount cell interactable.
        Assert.Equal("1Z2", GameObject.Find("BoxCombinationCells/0").GetComponent<InputField>().text);
        Assert.True(amount.interactable);
        Cell("BoxCombinationCells/1", "0-3");
        // "0-3" is kept as "3".
        Assert.Equal("3", amount.text);
        Assert.Equal(new[] { "1Z2", "3" }, DerbyPlayModeScript.boxCombinationInputs.Take(2));

        Click("Main");
        Assert.True(Active("Canvas/FirstUI"));
        Assert.False(Active("Canvas/PlayMode"));
        Assert.Equal(BettingScheme.MainScheme, DerbyMainScript.CurrentScheme);
        // Going back to the main scheme shows a total of 0 again.
        Assert.Equal("0", Shown("TotalQuantity"));
    }

    [Fact]
    public void SchemeAndAdvanceWindows_OpenAndClose()
    {
        Enter("DBS1");
        Click("Scheme");
        // The eight pay labels show the server's win_amt values for scheme "D", in order.
        Assert.Equal(Server.Settings.schemes["D"].details.Select(d => d.win_amt.ToString()), Enumerable.Range(0, 8).Select(i => Shown("SchemeWindow/Pay" + i)));
        // Opening the scheme window turns eventFlag off, and it stays off until Escape closes the
        // advance window.
        Assert.False(DerbyMainScript.eventFlag);
        Click("SchemeWindow/Close");
        Assert.False(Active("SchemeWindow"));
        Click("Advance");
        Assert.True(Active("AdvanceWindow"));
        Runner.PressKey(KeyCode.Escape);
        Runner.Frame(1f / 30f);
        Assert.False(Active("AdvanceWindow"));
        Assert.True(DerbyMainScript.eventFlag);
    }

    // Every first place (ten rows) and every box (120 cells through the row fills): exactly one of each wins. The
    // pairs of the Next schemes go as their kinds: first and second 2, second and third 3, first and third 4.
    [Theory]
    [InlineData("first")]
    [InlineData("boxes")]
    [InlineData("pairs")]
    [InlineData("combinations")]
    public void SpinGame_SendsTheCartOrTheSchemeCells_TheServerRecordsDebitsAndCredits(string bets)
    {
        Enter("DBS1");
        if (bets == "boxes")
        {
            Click("Box");
            Runner.Frame(1f / 30f);
            for (int row = 0; row < 12; row++)
                Cell("Boxes/Vertical/Row" + row, "1");
        }
        else if (bets == "pairs")
        {
            Click("Next");
            Runner.Frame(1f / 30f);
            for (int scheme = 0; scheme < 3; scheme++)
            {
                Cell("Pairs/Cells/00", "1");
                Runner.PressKey(KeyCode.PageDown);
                Runner.Frame(1f / 30f);
            }
        }
        else if (bets == "combinations")
        {
            // The first label's amount is left empty and the second combination is filled.
            Click("Box");
            Runner.Frame(1f / 30f);
            Runner.PressKey(KeyCode.PageDown);
            Runner.Frame(1f / 30f);
            foreach ((string cell, string text) in new[] { ("0", "123"), ("2", "456"), ("3", "1") })
                Cell("BoxCombinationCells/" + cell, text);
        }
        else
            for (int horse = 0; horse < 10; horse++)
                AddToCart(horse, -1, -1, 1);
        // The stakes come from the bets: ten first-place rows of 1 make 10, twelve row fills of 1
        // make 120 boxes, one cell in each of the three pair schemes makes 3, and one filled
        // combination makes 1.
        int stake = new Dictionary<string, int> { { "first", 10 }, { "boxes", 120 }, { "pairs", 3 }, { "combinations", 1 } }[bets];
        Assert.Equal(stake, Globals.TotalBet);
        Click("Play");
        // The test goes on only once the server has one ticket and the history has one row.
        Until(() => Server.Tickets.Count == 1 && Globals.listHistory.Count == 1);

        Ticket ticket = Server.Tickets[0];
        Assert.Equal(stake, ticket.Records.Count);
        // The balance after the play is the starting 10000, less the stake, plus the ticket's win.
        Assert.Equal(Globals.ConvertToDisplayMoney(10000 - stake + ticket.Win), Money("player1"));
        Assert.Equal(ticket.TranNo.ToString(), Globals.listHistory[0].trans_id);
        if (bets == "pairs")
        {
            // The first character of the pattern gives the kind, '2', '3' or '4'. Kind minus '2'
            // picks which two positions of the pattern are read ("12", "23" or "13"), and each
            // kind must read "01" there. For example, kind '3' reads positions 2 and 3.
            Assert.Equal(new[] { "2 01", "3 01", "4 01" }, ticket.Records.Select(r => r.MatchPattern[0] + " " + string.Concat(new[] { "12", "23", "13" }[r.MatchPattern[0] - '2'].Select(p => r.MatchPattern[p - '0']))));
            return;
        }
        if (bets == "combinations")
        {
            // Only the second combination, whose amount is 1, becomes a record; the first has no
            // amount and sends nothing.
            Assert.Equal(new[] { "1345 x1" }, Bets(ticket));
            return;
        }
        Assert.All(ticket.Records, r => Assert.Equal(bets == "boxes" ? '1' : '5', r.MatchPattern[0]));
        if (bets == "boxes")
            Assert.Equal(120, ticket.Records.Select(r => string.Concat(r.MatchPattern.Skip(1).OrderBy(c => c))).Distinct().Count());
        else
            Assert.Equal("0123456789", string.Concat(ticket.Records.Select(r => r.MatchPattern[1]).OrderBy(c => c)));
        // The ticket wins exactly one pay of its kind: details[1] for boxes, details[5] for first
        // place.
        Assert.Equal(Server.Settings.schemes["D"].details[bets == "boxes" ? 1 : 5].win_amt, ticket.Win);
    }

    [Fact]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw_AndLocksThePick()
    {
        // A countdown that ran out (the round before a race) leaves no time; the next round starts open all the same.
        Globals.timeRemaining = TimeSpan.Zero;
        // The clock is set 15 seconds before the draw before entering, so the round is open and
        // the play button is hidden.
        SecondsBeforeDraw(15);
        Enter("DBT1");
        Assert.True(GameObject.Find("First4").GetComponent<Toggle>().interactable && GameObject.Find("History").GetComponent<Button>().interactable);
        Assert.True(Active("Countdown"));
        Assert.False(Active("Canvas/Play"));
        AddToCart(4, -1, -1, 3);
        // Adding to the cart alone sends nothing in the timer game.
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);

        // At 5 seconds before the draw the game sends the ticket by itself.
        Until(() => Server.Tickets.Count == 1);
        Ticket ticket = Server.Tickets[0];
        // The ticket carries the draw time formatted as HHmmss.
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        // The record's pattern starts with "53" for a first-place bet on horse 4, with the
        // quantity 3 kept.
        Assert.Equal("53", ticket.Records.Single().MatchPattern.Substring(0, 2));
        Assert.Equal(3, ticket.Records.Single().Qty);
        Until(() => Globals.listHistory.Count == 1 && Shown("Balance") == Money("player1"));
        // 10000 - 3 = 9997.00.
        Assert.Equal("9997.00", Money("player1"));
        Assert.False(Globals.boolInteractable);
        // After submission betting is closed and the pick toggles are locked.
        Assert.False(GameObject.Find("First4").GetComponent<Toggle>().interactable);
        // Escape after betting has closed leaves the shortcuts off.
        Runner.PressKey(KeyCode.Escape);
        Runner.Frame(1f / 30f);
        Assert.False(DerbyMainScript.eventFlag);
    }

    // Runs frames of a thirtieth of a second until the condition holds, for at most `seconds` of game time.
    static void Run(Func<bool> condition, float seconds)
    {
        // Runs at most seconds × 30 frames (2700 for 90 seconds) and stops early once the
        // condition holds; the assert fails the test if the time runs out.
        for (int frame = 0; frame < seconds * 30 && !condition(); frame++)
            Runner.Frame(1f / 30f);
        Assert.True(condition());
    }

    // Runs the race until the replay shows; each horse's time at the finish line, from the frames either side of it.
    static Dictionary<string, double> RaceToTheReplay()
    {
        Dictionary<string, double> finished = new Dictionary<string, double>();
        Dictionary<string, float> last = new Dictionary<string, float>();
        Run(() =>
        {
            foreach (PathFollowing horse in GameObject.Find("Track").GetComponentsInChildren<PathFollowing>())
            {
                float z = horse.transform.position.z;
                if (z >= 5341f && !finished.ContainsKey(horse.name))
                    finished[horse.name] = Time.time - Time.deltaTime * (z - 5341f) / (z - last[horse.name]);
                // The position from the previous frame is kept so the next frame can interpolate.
                last[horse.name] = z;
            }
            return Active("ReplayUI");
        }, 90f);
        return finished;
    }

    // Whichever horses are drawn (some of them the fastest the seeded times give), they finish first, second and
    // third, and the finish (EndTrigger) hands them to ResultManager.
    [Fact]
    public void Race_TheDrawnHorsesFinishFirstSecondAndThird()
    {
        Enter("DBS1");
        foreach (int drawn in new[] { 12, 345, 876 })
        {
            // Each digit of the padded draw picks a horse: 12 becomes "012", which is Horse Jockey
            // 1, 2, 3; 876 is Horse Jockey 9, 8, 7.
            Globals.valDerbyAnimtationRun = drawn;
            SceneManager.LoadScene(DerbyRaceScene.Name);
            Runner.Frame(1f / 30f);
            Dictionary<string, double> finished = RaceToTheReplay();
            string[] placed = drawn.ToString("000").Select(d => "Horse Jockey " + (d - '0' + 1)).ToArray();
            Assert.Equal(placed, finished.OrderBy(f => f.Value).Select(f => f.Key).Take(3));
            Assert.Equal(placed, GameObject.Find("ResultCanvas").GetComponent<ResultManager>().winningPositions);
            // Each race must return to the Derby scene before the next draw is loaded.
            Run(() => SceneManager.GetActiveScene().name == LoginScene.Derby, 60f);
        }
    }

    // e and f: the race, the replay, Derby again; then the last bet comes back and doubles.
    [Fact]
    public void SpinResult_TheRaceRunsToTheFinishInTheDrawnOrder_TheReplayPlays_ThenTheLastBetComesBackAndDoubles()
    {
        Enter("DBS1");
        for (int horse = 1; horse <= 9; horse++)
            AddToCart(horse, -1, -1, 1);
        Click("Play");
        Until(() => SceneManager.GetActiveScene().name == DerbyRaceScene.Name);
        Runner.Frame(1f / 30f);
        string drawn = Globals.valDerbySpin.ToString("000");
        string[] placed = drawn.Select(d => "Horse Jockey " + (d - '0' + 1)).ToArray();
        ResultManager results = GameObject.Find("ResultCanvas").GetComponent<ResultManager>();
        // The three top jersey sprites are the ResultManager jersey images indexed by the drawn
        // digits, in order.
        Assert.Equal(drawn.Select(d => results.jerseyImages[d - '0'].sprite), new[] { results.topJersy1.sprite, results.topJersy2.sprite, results.topJersy3.sprite });

        Dictionary<string, double> finished = RaceToTheReplay();
        // All ten horses cross the line before the replay.
        Assert.Equal(10, finished.Count);
        Assert.Equal(placed, finished.OrderBy(f => f.Value).Select(f => f.Key).Take(3));
        Assert.Equal(placed, results.winningPositions);
        Assert.True(Active("FinalCamera"));

        // The replay position is taken before the result panel opens, so its active state can be
        // checked afterwards.
        GameObject firstThrough = results.transform.Find("ReplayUI/ReplayPosition1").gameObject;
        Run(() => Active("ResultPanel"), 60f);
        Assert.True(firstThrough.activeSelf);
        Assert.Equal(Globals.DerbyDrawTime, Shown("ResultPanel/Time"));
        Run(() => SceneManager.GetActiveScene().name == LoginScene.Derby, 10f);
        Runner.Frame(1f / 30f);
        // Back in Derby, Time.timeScale is 1 again.
        Assert.Equal(1f, Time.timeScale);
        Until(() => Shown("Balance") == Money("player1"));
        // Nine first-place bets of 1 with one of them winning 8 give 10000 - 9 + 8.
        Assert.Equal(Globals.ConvertToDisplayMoney(10000 - 9 + 8), Money("player1"));
        // The Results object holds two children besides one for each draw result.
        Assert.Equal(Globals.DrawResultList.Count, GameObject.Find("Results").transform.childCount - 2);

        Click("LastBet");
        Runner.Frame(1f / 30f);
        // LastBet brings back the nine rows of the previous play.
        Assert.Equal(Enumerable.Range(1, 9).Select(h => "First Position " + h + " x1"), Cart());
        Assert.True(Active("DoubleUp"));
        Click("DoubleUp");
        // DoubleUp doubles every row to 2, so the total becomes 18.
        Assert.All(DerbyMainScript.cartList, c => Assert.Equal(2, c.myQuantity));
        Assert.Equal("18", Shown("TotalQuantity"));
    }

    // g: the history shows a row waiting for its draw, then its result and its detail; Exit goes back to the menu.
    [Fact]
    public void History_ShowsAWaitingRow_ThenTheResultAndTheDetail_ThenExitGoesBackToTheMenu()
    {
        Enter("DBS1");
        for (int horse = 1; horse <= 9; horse++)
            AddToCart(horse, -1, -1, 1);
        Click("Play");
        // The sale's reply comes a frame before the draw's broadcast: the row waits for its result.
        Until(() => Globals.listHistory.Count == 1);
        // The sale's reply arrives before the draw, so the row's result is still "-1", and the
        // history shows it as empty.
        Assert.Equal("-1", Globals.listHistory[0].result);
        Click("History");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        Assert.Equal("", Shown("HistoryElement(Clone)/Result"));
        Assert.Equal("9", Shown("TotalTotalBet"));

        Until(() => SceneManager.GetActiveScene().name == DerbyRaceScene.Name);
        Run(() => SceneManager.GetActiveScene().name == LoginScene.Derby, 120f);
        Runner.Frame(1f / 30f);
        string drawn = Globals.valDerbySpin.ToString("000");
        Click("History");
        // Each drawn digit is shown one character higher, so "047" is shown as "158".
        Assert.Equal(string.Concat(drawn.Select(d => (char)(d + 1))), Shown("HistoryElement(Clone)/Result"));

        Click("HistoryElement(Clone)/TotalBet");
        Assert.Equal("TOTAL BET", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Image[] bets = GameObject.Find("HistoryDetail(Clone)/Panel/Scroll/Content").GetComponentsInChildren<Image>();
        Assert.Equal(Enumerable.Range(1, 9).Select(h => h + "--"), bets.Select(b => b.GetComponentInChildren<Text>().text).OrderBy(t => t));
        // Only the bet on the horse drawn first is coloured red.
        Assert.Equal(new[] { (drawn[0] - '0' + 1) + "--" }, bets.Where(b => b.color == Color.red).Select(b => b.GetComponentInChildren<Text>().text));
        Click("HistoryDetail(Clone)/Close");
        Click("HistoryElement(Clone)/TotalWin");
        // The win detail lists only that winning bet.
        Assert.Equal(new[] { (drawn[0] - '0' + 1) + "--" }, GameObject.Find("HistoryDetail(Clone)/Panel/Scroll/Content").GetComponentsInChildren<Image>().Select(b => b.GetComponentInChildren<Text>().text));
        Click("HistoryDetail(Clone)/Close");
        Click("HistoryWindow/Close");

        Click("Exit");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        // Exit sets the game number back to -1 and empties the history and the saved list.
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
        Assert.Empty(Globals.m_savedLsit);
    }
}
