/*
 * End-to-end tests of the roulette games, driven through HostSession. Each test resets the static
 * game state in the constructor and opens the ROULETTE group. It then enters a game with Enter,
 * clicks named scene objects, and waits with Until for the client's state. The results are checked
 * against what Server recorded: its tickets, draw results, settings and request log. Spin clicks
 * Play and waits first for the ball to start and then for RoundOver. Most tests need that full
 * round end before their next click.
 */
using System.Text.RegularExpressions;
using Host;
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// European and American roulette from the menu: RLT1 timer, RLS1 spin, RTB1 table, ARS1 American spin (the server's
// settings).
public class RouletteTests : HostSession
{
    /// <summary>
    /// Names of the outer and tier bet spots in the scene, written as the numbers each one covers.
    /// </summary>
    const string Red = "1-3-5-7-9-12-14-16-18-19-21-23-25-27-30-32-34-36";
    const string Black = "2-4-6-8-10-11-13-15-17-20-22-24-26-28-29-31-33-35";
    const string Orphelins = "6-9-14-17-17-20-31-34-1";

    // A fresh start leaves no game state behind (Globals and the roulette scripts' statics).
    public RouletteTests()
    {
        // These statics outlive a test in the same process, so every one is reset before OpenGroup
        // starts the menu.
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        Globals.IsZoomArRoulette = Globals.IsZoomEuropeanRoulette = false;
        Globals.AnimationStartCounter = 0;
        ServerData.boolAnimRunning = false;
        RouletteMainScript.CoinInstances.Clear();
        TopRightCamera.boolShowList = false;
        Array.Clear(RouletteManager.RouletteBets);
        OpenGroup("ROULETTE");
    }

    // The game's scene at the level (0: the selector left open).
    static void Enter(string game, int level)
    {
        Click(game);
        // Either roulette scene counts, since American games load their own scene. The level
        // selector being active shows the scene is ready.
        Until(() => SceneManager.GetActiveScene().name is LoginScene.Roulette or LoginScene.AmericanRoulette && Active("RouletteLevelSelector"));
        // One frame lets the selector's buttons start before they are clicked.
        Runner.Frame(1f / 30f);
        if (level > 0)
        {
            Click("Level" + level);
            // The 10 chip exists only once the chosen level has filled the chip strip, so its
            // appearance marks the table as set up.
            Until(() => Active("ChipContainer/10(Clone)"));
        }
    }

    static ButtonMouseEvent Spot(string name)
    {
        return GameObject.Find("BetButtons/" + name).GetComponent<ButtonMouseEvent>();
    }

    static int[] Stakes(params string[] spots)
    {
        return spots.Select(s => Spot(s).CurrentBet).ToArray();
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    // The round is over: the ball's chain has run and the table is cleared and open again.
    static bool RoundOver()
    {
        // Every part must hold at once: the table is open and no animation runs, there are no
        // stakes, win or lose lists, and no chip objects are left on the table.
        return Globals.boolInteractable && !Globals.boolAnimRunnig && Globals.TotalBet == 0 && Globals.m_winObj.Count == 0
            && Globals.m_looseObj.Count == 0 && GameObject.Find("CoinInstancesContainer").transform.childCount == 0;
    }

    static void Spin()
    {
        Click("Play");
        // Waiting for the animation first makes sure RoundOver is matched for the round this click
        // started.
        Until(() => Globals.boolAnimRunnig, 0.1f);
        Until(RoundOver, 0.25f);
    }

    [Theory]
    [InlineData("RLS1", 157)]
    [InlineData("ARS1", 161)]
    public void Level_SetsItsLimits_AsksTheBetStatus_AndOpensTheTable(string game, int spots)
    {
        // Distinct limits per column: column k of level n is (n * 10 + k, n * 1000 + k * 100).
        for (int n = 0; n < 5; n++)
        {
            // Level index n (button "Level" + (n+1)) gets min (n+1)*10+k and max (n+1)*1000+100k
            // in column k. Level2 therefore reads 20..26 and 2000..2600. That gives the InnerMax2
            // 2000, OuterMax2 2600 and InMin 20 checked below.
            Server.Settings.levelLimits[n].min = Enumerable.Range(0, 7).Select(k => (n + 1) * 10 + k).ToArray();
            Server.Settings.levelLimits[n].max = Enumerable.Range(0, 7).Select(k => (n + 1) * 1000 + k * 100).ToArray();
        }
        Enter(game, 0);
        Assert.False(Active("CanvasMain"));
        Assert.Equal("2000", Shown("InnerMax2").Trim());
        Assert.Equal("2600", Shown("OuterMax2").Trim());
        Click("Level2");
        Until(() => Active("ChipContainer/50(Clone)"));

        // Logged takes a pattern, so " +2" matches the level written space-padded as " 2".
        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL " + game + " level +2") && Logged(@"<- 56 op 4 " + game));
        Assert.True(Globals.boolCanPlaceBets);
        Assert.False(Active("RouletteLevelSelector"));
        // Level 2 offers exactly these five chips, in this order.
        Assert.Equal(new[] { "10", "50", "100", "500", "1000" }.Select(v => v + "(Clone)"),
            GameObject.Find("ChipContainer").GetComponentsInChildren<Button>().Select(b => b.name));
        Assert.Equal("20", Shown("InMin").Trim());
        ButtonMouseEvent[] all = GameObject.Find("BetButtons").GetComponentsInChildren<ButtonMouseEvent>();
        Assert.Equal(spots, all.Length);
        // A spot's tag picks its limit column. Five line shares column 3 with Corner.
        Dictionary<string, int> column = new Dictionary<string, int> { { "Straight-up", 0 }, { "Split", 1 }, { "Street", 2 }, { "Corner", 3 }, { "Five line", 3 }, { "Six line", 4 }, { "Dozen", 5 }, { "Outer", 6 } };
        foreach (ButtonMouseEvent spot in all)
        {
            Assert.Equal(20 + column[spot.tag], spot.lowerlimit);
            Assert.Equal(2000 + 100 * column[spot.tag], spot.upperlimit);
        }
        // Every spot has its own bet code, as the server's bet status and the limits read them.
        Assert.Equal(spots, all.Select(s => RouletteManager.roulette_index(s.tupple, s.gameObjectArray)).Where(i => i >= 0).Distinct().Count());
    }

    [Fact]
    public void Chips_AreSelected_AndTheStripSlides()
    {
        Enter("RLS1", 1);
        // Before any click the selected chip is 1.
        Assert.Equal(1, RouletteMainScript.ChipSelected);
        Click("50(Clone)");
        Assert.Equal(50, RouletteMainScript.ChipSelected);
        Assert.Equal("50(Clone)", Globals.RouletteChipSelected);
        // The selected chip is drawn at 1.2 times its size.
        Assert.Equal(1.2f, GameObject.Find("50(Clone)").transform.localScale.x);

        Transform slider = GameObject.Find("ChipSlider").transform;
        Click("SlideLeft");
        // Sliding left moves the strip to x = -15, hiding the 1 chip at one end and showing the
        // 1000 chip at the other.
        Assert.Equal(-15f, slider.position.x);
        Assert.False(GameObject.Find("1(Clone)").GetComponent<Image>().enabled);
        Assert.True(GameObject.Find("1000(Clone)").GetComponent<Image>().enabled);
        Click("SlideRight");
        Assert.Equal(0f, slider.position.x);
        Assert.True(GameObject.Find("1(Clone)").GetComponent<Image>().enabled);
    }

    [Fact]
    public void Bets_ArePlacedTakenOffDeletedUndoneAndCleared_WithinTheLimitsAndBalance()
    {
        Enter("RLS1", 1);
        Click("10(Clone)");
        Click("17");
        Click("17");
        // A right click takes one 10 chip off, so 17 goes from 20 back to 10.
        Runner.Click(Program.Find("17"), PointerEventData.InputButton.Right);
        Click("17-20");
        Click(Red);
        Click(Orphelins);
        // Orphelins places 10 on each of its five spots, holding 50 in all, and so adds a second
        // 10 to 17-20. The total is 17 10 + 17-20 20 + Red 10 + 1 10 + 6-9 10 + 14-17 10 + 31-34
        // 10 = 80.
        Assert.Equal(new[] { 10, 20, 10, 10, 10, 50 }, Stakes("17", "17-20", Red, "1", "6-9").Append(GameObject.Find(Orphelins).GetComponent<ButtonMouseEvent>().CurrentBet));
        Assert.Equal("80.00", Shown("BetPointsText"));

        // Delete mode clears the spot and the tier group holding it; undo puts the spot back.
        Click("Delete");
        Click("17-20");
        Click("Delete");
        Assert.Equal(new[] { 10, 0, 10, 10 }, Stakes("17", "17-20", Red, "1"));
        // Deleting 17-20 removes its 20, taking 80 to 60.
        Assert.Equal("60.00", Shown("BetPointsText"));
        Click("Undo");
        Assert.Equal(20, Spot("17-20").CurrentBet);

        Click("Reset");
        // Chip objects are removed at the end of a frame, so one frame runs before the table is
        // checked.
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { 0, 0, 0 }, Stakes("17", "17-20", Red));
        Assert.Equal("0.00", Shown("BetPointsText"));
        Assert.Equal(0, GameObject.Find("CoinInstancesContainer").transform.childCount);

        // Under the minimum the stake is raised to it; over the maximum it is refused; so is more than the balance.
        Click("5(Clone)");
        Click("0");
        // A 5 chip on 0, below its minimum of 10, is raised to 10. The message text is compared
        // exactly.
        Assert.Equal("Lower Limit is 10", Message());
        Assert.Equal(10, Spot("0").CurrentBet);
        Click("1000(Clone)");
        Click("0");
        // A 1000 chip on top of the 10 already on 0 would make 1010, over the maximum of 1000, so
        // it is refused.
        Assert.Equal("Your Upper Limt is 1000", Message());
        // A debit of 9500 from the 10000 start leaves 500, less than the 1000 chip, so the stake
        // on 2 is refused.
        Server.Debit("player1", 9500);
        Until(() => Shown("PointsText") == "500.00");
        Click("2");
        Assert.Equal("Low Points", Message());
        Assert.Equal(new[] { 10, 0 }, Stakes("0", "2"));
    }

    // Every spot holds 10: whatever the number, the server pays each spot holding it by its kind's pay, and the
    // client shows that win, reloads the balance and clears the table.
    [Fact]
    public void Spin_SubmitsTheTicket_ShowsTheResultAndTheWin_ThenResets()
    {
        Enter("RLS1", 1);
        Click("10(Clone)");
        ButtonMouseEvent[] spots = GameObject.Find("BetButtons").GetComponentsInChildren<ButtonMouseEvent>();
        // One 10 on every one of the 157 spots gives 157 records and a stake of 1570.
        foreach (ButtonMouseEvent spot in spots)
            Runner.Click(spot.gameObject, PointerEventData.InputButton.Left);
        // Counts the bet-status requests so far. A later one shows the client asked again after
        // the round.
        int sales = Regex.Matches(Log(), "<- 56 op 7 RLS1").Count;
        Click("Play");
        Until(() => Globals.boolAnimRunnig, 0.1f);

        Ticket ticket = Server.Tickets.Single();
        Assert.Equal(157, ticket.Records.Count);
        Assert.Equal(1570, ticket.Stake);
        int drawn = Server.Results.Last(r => r.LtCode == "RLS1").Numbers[0];
        Dictionary<int, float> pays = new Dictionary<int, float> { { 1, Globals.RSinglePay }, { 2, Globals.RDoublePay }, { 3, Globals.RTriplePay }, { 4, Globals.RQuadruplePay }, { 6, Globals.RHextuplePay }, { 12, Globals.RDuoDecuplePay }, { 18, Globals.ROctoDecuplePay } };
        // Each spot covering the drawn number pays 10 times the pay for its count of numbers
        // (tupple). The server's win must equal that sum.
        Assert.Equal(spots.Where(s => s.gameObjectArray.Contains(drawn)).Sum(s => 10 * pays[s.tupple]), ticket.Win);

        Until(() => Active("ResultBG") && Shown("ResultTextValue") == drawn.ToString() && Active("ResultList/ResultElement(Clone)"), 0.1f);
        Assert.Equal(Globals.ConvertToDisplayMoney(ticket.Win), Shown("WinPointsText"));
        Assert.Equal(drawn.ToString(), Shown("ResultList/ResultElement(Clone)/Ball/Number"));
        Until(() => RoundOver() && Shown("PointsText") == Money("player1"), 0.25f);
        // The balance is the 10000 start less the 1570 stake plus the win.
        Assert.Equal(Globals.ConvertToDisplayMoney(10000 - 1570 + ticket.Win), Money("player1"));
        Assert.True(Regex.Matches(Log(), "<- 56 op 7 RLS1").Count > sales);
        Assert.Equal("0.00", Shown("WinPointsText"));
    }

    // Repeat puts the last round's bets back and double adds them again, each one undo step; the limits hold.
    [Fact]
    public void RepeatAndDouble_PlaceTheLastBet_AndAreUndoneStepByStep()
    {
        Enter("RLS1", 1);
        Click("10(Clone)");
        Click("17");
        Click("17-20");
        Click("17-20");
        Click(Red);
        Spin();

        Click("LastBet");
        // LastBet restores the previous round's stakes of 10, 20 and 10.
        Assert.Equal(new[] { 10, 20, 10 }, Stakes("17", "17-20", Red));
        Click("DoubleUp");
        Assert.Equal(new[] { 20, 40, 20 }, Stakes("17", "17-20", Red));
        // DoubleUp doubles them to 20, 40 and 20, a total of 80. Each of the two actions is one
        // undo step.
        Assert.Equal("80.00", Shown("BetPointsText"));
        Click("Undo");
        Assert.Equal(new[] { 10, 20, 10 }, Stakes("17", "17-20", Red));
        Click("Undo");
        Assert.Equal(new[] { 0, 0, 0 }, Stakes("17", "17-20", Red));
        Assert.Equal("0.00", Shown("BetPointsText"));

        Click("1000(Clone)");
        Click("0");
        Spin();
        Click("LastBet");
        Click("DoubleUp");
        // A repeated 1000 on 0 would double to 2000, over the maximum of 1000, so the doubling is
        // refused and the 1000 stays.
        Assert.Equal(" You reached Your UpperLimit in  Straight-up", Message());
        Assert.Equal(1000, Spot("0").CurrentBet);
    }

    [Fact]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        // The server clock sits 15 s before the draw, leaving time to bet before the client sends
        // on its own.
        SecondsBeforeDraw(15);
        Enter("RLT1", 1);
        // The timer game has no Play button; the ticket is sent only by the countdown.
        Assert.False(Active("Play"));
        Click("10(Clone)");
        Click("26");
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1);
        // The ticket's draw time is the open draw in HHmmss.
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Assert.Equal("26", string.Join(",", Server.Tickets[0].Records.Select(r => string.Join("-", r.Numbers))));
        Until(() => Shown("PointsText") == Money("player1"));
        // The 10000 start less the single 10 stake leaves 9990.
        Assert.Equal("9990.00", Money("player1"));
        // After sending, the table and Exit stay locked until the draw.
        Assert.False(Globals.boolInteractable);
        Assert.False(GameObject.Find("Exit").GetComponent<Button>().interactable);
    }

    // The dealer's table takes bets while open; closing draws and pays it.
    [Fact]
    public void TableGame_TakesBetsWhileOpen_ThenTheDealerClosesAndDraws()
    {
        // A day between the scheduled draws: the test alone opens and closes the table.
        string settings = Path.Combine(Directory.CreateTempSubdirectory().FullName, "settings.json");
        // Raising the interval to a day means no scheduled draw falls inside the test. The server
        // restarts on the new file, and the client is pointed at its new ports in a new session.
        File.WriteAllText(settings, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")).Replace("\"drawIntervalSeconds\": 30", "\"drawIntervalSeconds\": 86400"));
        Server.Stop();
        Server.Start(settings, 0, 0);
        Assert.Equal(86400, Server.Settings.drawIntervalSeconds);
        PointAt(Server.GamePort, Server.KrdbPort);
        NewSession();
        OpenGroup("ROULETTE");

        Enter("RTB1", 1);
        Click("10(Clone)");
        Click(Red);
        Click(Black);
        Click("Play");
        // Red and Black take 10 each, leaving 10000 - 20 = 9980.
        Until(() => Server.Tickets.Count == 1 && Shown("PointsText") == "9980.00");

        DrawResult result = Server.CloseTable("RTB1");
        Until(() => !Globals.boolInteractable);
        Assert.Equal("Table Closed For Bets!!\nNo More Bets!!", Message());
        Click("10(Clone)");
        Click("0");
        // Once closed, the table refuses the chip on 0.
        Assert.Equal(0, Spot("0").CurrentBet);
        Until(() => TopLeftCamera.FinalResult == result.Numbers[0], 0.1f);
        // Red or Black covers every number but 0, so the server pays 20 unless 0 is drawn.
        Assert.Equal(result.Numbers[0] == 0 ? 0 : 20, Server.Tickets[0].Win);
        Until(() => Globals.TotalBet == 0 && GameObject.Find("CoinInstancesContainer").transform.childCount == 0 && Shown("PointsText") == Money("player1"), 0.25f);

        Server.OpenTable("RTB1");
        Until(() => Globals.boolCanPlaceBets && Globals.boolInteractable);
        Assert.Equal("Table Open For Bets!!", Message());

        // Back in the menu, the table's broadcasts are read without an error (the payment after them shows they were read).
        Click("Exit");
        Until(() => Active("CanvasMenu"));
        // The error text is captured before the broadcasts arrive in the menu. Waiting for the
        // paid balance shows the close broadcast sent before it was handled, and the unchanged
        // error shows it was handled without one.
        string error = Globals.Server_Error;
        Server.CloseTable("RTB1");
        Server.Command("pay player1 1");
        Until(() => Shown("Balance") == Money("player1"));
        Assert.Equal(error, Globals.Server_Error);
    }

    // American: the ball's chain runs to StopBallPostion; 00 is 37.
    [Fact]
    public void AmericanSpin_RunsTheBallToItsStop_AndShowsTheNumber()
    {
        Enter("ARS1", 1);
        Click("ZoomIn");
        // Zooming in does not set IsZoomArRoulette; it only swaps ZoomIn for ZoomOut.
        Assert.True(Globals.IsZoomArRoulette == false && Active("ZoomOut") && !Active("ZoomIn"));
        Click("ZoomOut");
        Assert.True(Active("ZoomIn") && !Active("ZoomOut"));
        Click("10(Clone)");
        // Delete mode clears a spot of a named tier though the American table has no tier groups, and the last
        // bet gone closes delete mode and Play.
        Click("5-8");
        Click("Delete");
        Click("5-8");
        // Deleting the only bet empties the table, so delete mode turns off and Play is disabled.
        Assert.Equal(0, Globals.TotalBet);
        Assert.False(RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn || GameObject.Find("Play").GetComponent<Button>().interactable);
        Click("37");
        Click("0-1-2-3-37");
        Click("Play");
        Until(() => Globals.boolAnimRunnig, 0.1f);
        // 37 stands for 00, so the ticket records the numbers as the spot names give them.
        Assert.Equal(new[] { "37", "0-1-2-3-37" }, Server.Tickets.Single().Records.Select(r => string.Join("-", r.Numbers)));
        int drawn = Server.Results.Last(r => r.LtCode == "ARS1").Numbers[0];
        Until(() => TopLeftCamera.FinalResult == drawn && Active("ResultList/ResultElement(Clone)"), 0.1f);
        Assert.True(StopBallPostion.tempObjTrophy.activeSelf);
        // The trophy shown is the child of the object named Trophy plus the drawn number.
        Assert.Equal("Trophy" + drawn, StopBallPostion.tempObjTrophy.transform.parent.name);
        // The result list shows 37 as "00".
        Assert.Equal(drawn == 37 ? "00" : drawn.ToString(), Shown("ResultList/ResultElement(Clone)/Number"));
        Until(() => RoundOver() && Shown("PointsText") == Money("player1"), 0.25f);
    }

    // A losing-chip entry whose chip is gone counts as cleared, so the round still ends (European StopBall, American
    // StopBallPostion).
    [Theory]
    [InlineData("RLS1")]
    [InlineData("ARS1")]
    public void Spin_EndsTheRound_ThoughALosingEntryHasNoChip(string game)
    {
        Enter(game, 1);
        Click("10(Clone)");
        Click("17");
        // An entry with no chip is added to the losing list. RoundOver needs that list empty, so
        // the round can end only once the entry is cleared.
        Globals.m_looseObj.Add(new Globals.LooseObjs { LooseObj = null });
        Spin();
    }

    [Fact]
    public void History_PagesThroughTheRounds_AndOpensARowsDetail()
    {
        Enter("RLS1", 1);
        Click("10(Clone)");
        Click(Red);
        Spin();
        // The second round repeats Red and adds 17.
        Click("LastBet");
        Click("17");
        Spin();

        // One record per page makes each round its own page.
        HistoryTalmetec.kj_history.recordesOn1Page = 1;
        Click("HistoryButton");
        Assert.Equal("ROULETTE SPIN PLAY HISTORY", Shown("HistoryWindow/Heading/Title"));
        Runner.Frame(1f / 30f);
        // One child of the list is not a row, so two rows are shown.
        Assert.Equal(2, GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount - 1);
        foreach (string page in new[] { "First", "Next" })
        {
            Click(page);
            Runner.Frame(1f / 30f);
            Assert.Equal(1, GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount - 1);
            // First shows the first round's transaction and Next shows the second's.
            Assert.Equal(Server.Tickets[page == "First" ? 0 : 1].TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID"));
        }

        Click("HistoryElement(Clone)/TotalBet");
        Assert.Equal("TOTAL BET", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Assert.Equal(Server.Tickets[1].TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        Text[] rows = GameObject.Find("HistoryDetail(Clone)/Panel/Scroll/Content").GetComponentsInChildren<Text>();
        // The detail of the second round lists its two bets; sorting makes the order fixed.
        Assert.Equal(new[] { "17", "RED" }, rows.Where(t => t.name == "Bet").Select(t => t.text).OrderBy(t => t));
    }

    // Nine rounds: each start position the ball has left comes back for the next round.
    [Fact]
    public void AutoSpin_RepeatsTheBetForTheRounds_AndStops()
    {
        Enter("RLS1", 1);
        Click("10(Clone)");
        Click("17");
        Click("Auto");
        Type("AutoCount", "9");
        Click("AutoStart");
        // The count typed, 9, is taken as the rounds left.
        Assert.Equal(9, AutoSpinControler.thisObj.spin);
        Until(() => Server.Tickets.Count == 9 && Shown("AutoCountDown") == "" && RoundOver(), 0.25f);
        // Every ticket repeats the one bet, 10 on 17.
        Assert.All(Server.Tickets, t => Assert.Equal("17x10", string.Join(",", t.Records.Select(r => string.Join("-", r.Numbers) + "x" + r.Qty))));
        // When the rounds end the counter is back at 0 and Start can be pressed again.
        Assert.Equal(0, AutoSpinControler.thisObj.spin);
        Assert.True(AutoSpinControler.thisObj.start.interactable);
    }

    [Fact]
    public void Zoom_TheTableAndTheTierPanel()
    {
        Enter("RLS1", 1);
        Click("ZoomTable");
        Assert.True(Globals.IsZoomEuropeanRoulette);
        Click("ZoomTable");
        Assert.False(Globals.IsZoomEuropeanRoulette);

        Click("10(Clone)");
        Click("17");
        Click("TierImage");
        // Opening the tier panel disables Play while it is open.
        Assert.True(RouletteMainScript.m_roulMainScript.TierZoomBoolVal && Active("TierZoomOut") && Active("TierMask"));
        Assert.False(GameObject.Find("Play").GetComponent<Button>().interactable);
        Click("3-26-0-32-15");
        // The tier spot places 10 on each number it covers; 3, 0 and 15 are checked.
        Assert.Equal(new[] { 10, 10, 10 }, Stakes("3", "0", "15"));
        Click("TierZoomOut");
        Assert.False(RouletteMainScript.m_roulMainScript.TierZoomBoolVal || Active("TierZoomOut"));
        Assert.True(GameObject.Find("Play").GetComponent<Button>().interactable);
        // Once the panel is closed its tier buttons stop taking clicks.
        Assert.False(GameObject.Find("3-26-0-32-15").GetComponent<Button>().enabled);
    }

    [Theory]
    [InlineData("Exit")]
    [InlineData("Back")]
    public void BackToTheMenu(string button)
    {
        // Exit needs a level entered; Back works from the selector.
        Enter("RLS1", button == "Exit" ? 1 : 0);
        Click(button);
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        // Leaving sets the game number to -1 and marks roulette as not started.
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.False(Globals.RouletteStarted);
    }
}
