/*
 * Plays both Andar Bahar front ends from the menu through the host and checks the table, the
 * server's tickets and results, and the balance. The constructor wipes the static game state and
 * opens the ANDAR BAHAR group before each test. Enter or EnterFun then picks a game, and the tests
 * click chips, spots and buttons. The static helpers read stakes, coins and the message box, and
 * RoundOver and FunRoundOver are the conditions waited on between rounds. DistinctLimits rewrites
 * the server's level limits before entry, so each spot's limits show which column it read.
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

// Andar Bahar from the menu: ABT1 is the timer game, ABS1 the spin game (the server's settings); the menu
// shows each as "Andar Bahar" (ABMainScript) and "Fun Andar Bahar" (FunAB).
public class AndarBaharTests : HostSession
{
    // A fresh start leaves no game state behind (Globals and the scripts' lists are static).
    public AndarBaharTests()
    {
        // xUnit builds a new instance for every test, so this runs before each one; the game keeps
        // its state in statics, which would otherwise carry bets, history and flags into the next
        // test.
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        // All ten chips on, so in the chip tests index 1 of m_chipON_OFF can stand for the 10 chip
        // and index 2 for the 50.
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        // These lists are static; the line below reaches the private static previousCartList by
        // reflection and clears it too, failing if that field is not found.
        ABMainScript.cartList.Clear();
        ABMainScript.undostack.Clear();
        ABMainScript.CoinInstances.Clear();
        ((List<ABCart>)typeof(ABMainScript).GetField("previousCartList", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!).Clear();
        ABCardSwapScript3.cardsIndices.Clear();
        // Nulled so that the spin count read in the auto-play test cannot come from an earlier
        // test's controller.
        AutoSpinControler.thisObj = null;
        OpenGroup("ANDAR BAHAR");
    }

    // The game's table at the level (0: the selector left open).
    static void Enter(string label, int level)
    {
        Click(label);
        Until(() => SceneManager.GetActiveScene().name == LoginScene.AndarBahar && Active("LevelSelector"));
        if (level > 0)
        {
            Click("Level" + level);
            // The first chip's clone showing means the level was taken and the chip strip is
            // built.
            Until(() => Active("Canvas/Chips/1(Clone)"));
        }
    }

    static ABMouseEventScript Spot(string name)
    {
        return GameObject.Find("BetButtons/" + name).GetComponent<ABMouseEventScript>();
    }

    static int[] Stakes(params string[] spots)
    {
        return spots.Select(s => Spot(s).currentBet).ToArray();
    }

    static void Bet(string spot, bool right = false)
    {
        // A left click adds the selected chip; a right click takes one off, so two left clicks and
        // one right click with the 50 leave Andar at 50.
        Runner.Click(GameObject.Find("BetButtons/" + spot), right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
    }

    static int Coins()
    {
        return GameObject.FindGameObjectsWithTag("Chip").Length;
    }

    // The round is over: the table cleared and open again.
    static bool RoundOver()
    {
        // Every part must hold at once: nothing staked, no coins, no winning spots still listed
        // and Andar clickable again. A table still animating or showing wins fails it.
        return Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && Coins() == 0
            && Globals.m_winObj.Count == 0 && Spot("Andar").GetComponent<Button>().interactable;
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    static Sprite Card(string card)
    {
        // Suit index in CDHS times 13 plus rank index in 123456789TJQK: H5 gives 2 * 13 + 4 = 30,
        // SK gives 3 * 13 + 12 = 51.
        return ABCardSwapScript3.m_abcardSwapScript3.cards["CDHS".IndexOf(card[0]) * 13 + "123456789TJQK".IndexOf(card[1])];
    }

    // Distinct limits per column: column k of level n is (n * 10 + k, n * 1000 + k * 100).
    void DistinctLimits()
    {
        for (int n = 0; n < 5; n++)
        {
            // For n = 2, the level the limit test picks, minimums run 30 to 36 and maximums 3000
            // to 3600.
            Server.Settings.levelLimits[n].min = Enumerable.Range(0, 7).Select(k => (n + 1) * 10 + k).ToArray();
            Server.Settings.levelLimits[n].max = Enumerable.Range(0, 7).Select(k => (n + 1) * 1000 + k * 100).ToArray();
        }
    }

    [Theory]
    [InlineData("Andar Bahar")]
    [InlineData("Andar Bahar spin")]
    public void Level_SetsEachKindsLimits_AndOpensTheTable(string game)
    {
        DistinctLimits();
        // Level 0 leaves the selector open, so the table's Canvas is still hidden and the
        // selector's labels can be read.
        Enter(game, 0);
        Assert.False(Active("Canvas"));
        // Max3 is level 3's first maximum: 3 * 1000 + 0 * 100 = 3000.
        Assert.Equal("3000", Shown("Max3").Trim());
        Click("Level3");
        Until(() => Active("Canvas/Chips/1(Clone)"));

        string code = game == "Andar Bahar" ? "ABT1" : "ABS1";
        // The timer game's bets are open by its clock: only the spin game asks for the bet status.
        Until(() => Logged(@"<- 216 SET_PLAYER_LEVEL " + code + " level +3"));
        Assert.Equal(code == "ABS1", Logged(@"<- 56 op 4 " + code));
        Assert.False(Active("LevelSelector"));
        // A spot's tag names its column in the limit arrays; levelLimits[2] is level 3, as the
        // list is zero-based.
        Dictionary<string, int> column = new Dictionary<string, int> { { "AndarBahar", 0 }, { "SixGroup", 1 }, { "ThirteenGroup", 2 }, { "TwentySixGroup", 3 }, { "Single", 4 } };
        LevelLimit limit = Server.Settings.levelLimits[2];
        foreach (ABMouseEventScript spot in GameObject.Find("BetButtons").GetComponentsInChildren<ABMouseEventScript>())
        {
            Assert.Equal(limit.min[column[spot.tag]], spot.lowerLimit);
            Assert.Equal(limit.max[column[spot.tag]], spot.upperLimit);
        }
        Assert.Equal(new[] { 1, 10, 50, 100, 500, 1000 }.Select(v => v + "(Clone)"),
            GameObject.Find("Canvas/Chips").GetComponentsInChildren<Toggle>().Select(t => t.name));
        Assert.Equal(game == "Andar Bahar", Active("Countdown"));
        Assert.Equal(game != "Andar Bahar", Active("Play/Spin"));
    }

    [Fact]
    public void Chips_AreSelected_AndSwitchedOnAndOffInThePlayScheme()
    {
        Enter("Andar Bahar spin", 1);
        // Entering leaves the 1 chip selected; clicking the 50 selects it, which is index 2 of the
        // strip.
        Assert.Equal(1, ABMainScript.ChipSelected);
        Click("Chips/50(Clone)");
        Assert.Equal(50, ABMainScript.ChipSelected);
        Assert.Equal(2, Globals.m_selectedChipIndex);

        // Each click on a SchemeChips toggle switches the chip out of or back into the strip, and
        // m_chipON_OFF[1] follows.
        Click("SchemeChips/10");
        Until(() => !Active("Chips/10(Clone)"));
        Assert.False(Globals.m_chipON_OFF[1]);
        Click("SchemeChips/10");
        Until(() => Active("Chips/10(Clone)"));
        Assert.True(Globals.m_chipON_OFF[1]);

        // A chip worth the whole balance is refused and switched off.
        Click("SchemeChips/10000");
        Assert.Equal("You Don't have enough balance to use this Chip!!", Message());
        Assert.False(GameObject.Find("SchemeChips/10000").GetComponent<Toggle>().isOn);
        // A refused chip that was on leaves the strip.
        Server.Debit("player1", 9960);
        Until(() => Shown("BalanceText") == "40.00");
        Click("SchemeChips/50");
        Until(() => !Active("Chips/50(Clone)"));
        Assert.False(Globals.m_chipON_OFF[2]);
    }

    [Fact]
    public void Bets_ArePlacedTakenOffDeletedUndoneAndCleared_WithinTheLimitsAndBalance()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/50(Clone)");
        Bet("Andar");
        Bet("Andar");
        Bet("Andar", true);
        Bet("Heart");
        Bet("King");
        Assert.Equal(new[] { 50, 50, 50 }, Stakes("Andar", "Heart", "King"));
        Assert.Equal(150, Globals.TotalBet);

        // Between the two Delete clicks, the click on Heart takes its whole stake off instead of
        // adding a chip.
        Click("Delete");
        Bet("Heart");
        Click("Delete");
        Assert.Equal(new[] { 50, 0, 50 }, Stakes("Andar", "Heart", "King"));
        // Undo goes back one action at a time from the last: Heart's deletion, then King's bet,
        // then Heart's bet, then the chip taken off Andar, which puts Andar back at 100.
        Click("Undo");
        Assert.Equal(new[] { 50, 50, 50 }, Stakes("Andar", "Heart", "King"));
        Click("Undo");
        Click("Undo");
        Assert.Equal(new[] { 50, 0, 0 }, Stakes("Andar", "Heart", "King"));
        Click("Undo");
        Assert.Equal(new[] { 100, 0, 0 }, Stakes("Andar", "Heart", "King"));
        Assert.Equal(100, Globals.TotalBet);
        Runner.Frame(1f / 30f);
        Assert.Equal(1, Coins());

        // Under the minimum the stake is raised to it; over the maximum it is refused; so is a bet over the balance.
        Click("Chips/1(Clone)");
        // Red's level-1 limits are 10 and 1000: the 1 chip stakes 10; the 1000 chip would make
        // 1010, so Red stays at 10.
        Bet("Red");
        Assert.Equal("Lower Limit is 10", Message());
        Assert.Equal(10, Spot("Red").currentBet);
        Click("Chips/1000(Clone)");
        Bet("Red");
        Assert.Equal(" Your Upper Limit is  1000", Message());
        Assert.Equal(10, Spot("Red").currentBet);
        // 500 left is under the 1000 chip still selected, so Black takes nothing.
        Server.Debit("player1", 9500);
        Until(() => Shown("BalanceText") == "500.00");
        Bet("Black");
        Assert.Equal("Low Points", Message());
        Assert.Equal(0, Spot("Black").currentBet);

        // Clear empties the undo stack and cartList along with the stakes, so Undo cannot bring
        // the cleared bets back.
        Click("Clear");
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { 0, 0, 0 }, Stakes("Andar", "Red", "King"));
        Assert.Equal(0, Globals.TotalBet);
        Assert.Equal(0, Coins());
        Assert.Empty(ABMainScript.undostack);
        Assert.Empty(ABMainScript.cartList);
    }

    [Fact]
    public void TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        // The client's clock runs ahead of the server's, so that the draw bet on is still open there.
        SecondsBeforeDraw(15);
        Enter("Andar Bahar", 1);
        Click("Chips/10(Clone)");
        // Five 10 bets stay on the table: nothing goes to the server while 15 seconds remain.
        Bet("Bahar");
        Bet("7");
        Bet("club");
        Bet("Black");
        Bet("8 to k");
        Assert.Empty(Server.Tickets);
        // Moving the clock to 5 seconds before the draw is what sends the ticket; no button is
        // clicked.
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1);
        Ticket ticket = Server.Tickets[0];
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        // One record per spot, in the order the bets were placed, each of quantity 10.
        Assert.Equal(new[] { "052 x10", "156 x10", "209 x10", "261 x10", "110 x10" }, ticket.Records.Select(r => r.MatchPattern + "x" + r.Qty));
        Until(() => Globals.listHistory.Count == 1 && Shown("BalanceText") == Money("player1"));
        // 10000 less the 50 staked; the wait before it makes the shown balance match the server's
        // first.
        Assert.Equal("9950.00", Money("player1"));
        Assert.Equal(ticket.TranNo.ToString(), Globals.listHistory[0].trans_id);
        // After the automatic submission the table stays shut until the draw.
        Assert.False(Globals.boolInteractable);
        Assert.False(Spot("Bahar").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SpinGame_DealsTheCards_PaysTheWinners_ThenClearsTheTable()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/10(Clone)");
        foreach (string spot in new[] { "Andar", "Bahar", "Red" })
            Bet(spot);
        Click("Spin");
        // Three 10 bets: 10000 - 30 = 9970 once the ticket is sold and drawn.
        Until(() => Server.Tickets.Count == 1 && Server.Tickets[0].Drawn && Shown("BalanceText") == "9970.00");
        Assert.False(Spot("Andar").GetComponent<Button>().interactable);

        // The result strip gets the joker with the winner's badge once the last card is dealt.
        Transform strip = GameObject.Find("ResultPanel").transform;
        int shown = strip.childCount;
        Until(() => strip.childCount > shown, 0.1f);
        // Each record's slno bytes read as ASCII; the first holds the winning side's letter, then
        // the joker's suit and rank, and the last is the final card dealt.
        string[] cards = Server.Results.Last(r => r.LtCode == "ABS1").Records.Select(r => System.Text.Encoding.ASCII.GetString(r.slno).Trim()).ToArray();
        char winner = cards[0][0];
        // An even count of records means Bahar won, an odd count Andar; four records give B.
        Assert.Equal(cards.Length % 2 == 0 ? 'B' : 'A', winner);
        Assert.Same(Card(cards[0].Substring(1)), strip.GetChild(1).Find("Card").GetComponent<Image>().sprite);
        ABMainScript main = ABMainScript.mainScriptObj;
        Assert.Same(winner == 'A' ? main.ASprite : main.BSprite, strip.GetChild(1).Find("Card/Side").GetComponent<Image>().sprite);
        ABCardSwapScript3 deal = ABCardSwapScript3.m_abcardSwapScript3;
        Assert.Same(Card(cards[0].Substring(1)), deal.wincard.sprite);
        Assert.Same(Card(cards[^1].Substring(1)), (winner == 'A' ? deal.andarCard : deal.baharCard).sprite);

        // CheckWin reads this round's result: the winning side and the joker's colour win.
        bool red = "DH".Contains(cards[0][1]);
        Assert.Equal(new[] { winner == 'A' ? "Andar" : "Bahar" }.Concat(red ? new[] { "Red" } : new string[0]),
            Globals.m_winObj.Select(w => w.WinObj.transform.parent.name));
        // The side not bet on by the winner's letter loses, and Red loses too on a black joker:
        // one or two losing spots of three.
        Assert.Equal(red ? 1 : 2, Globals.m_looseObj.Count);
        double win = Server.Tickets[0].Win;
        // Five records and a red joker give 10 * 2 + 20 = 40; three records and a black joker give
        // 10.
        Assert.Equal(10 * (cards.Length <= 3 ? 1 : 2) + (red ? 20 : 0), win);
        Until(() => RoundOver() && Shown("BalanceText") == Globals.ConvertToDisplayMoney(9970 + win), 0.1f);
        // After the round the joker's slot is back to the blank card and the repeat button is
        // open.
        Assert.Same(deal.blankCard, deal.wincard.sprite);
        Assert.True(GameObject.Find("LastBet").GetComponent<Button>().interactable);
    }

    // Repeat puts the last round's bets back, double doubles them within the limits; one undo takes each off.
    [Fact]
    public void RepeatAndDouble_AreUndoneStepByStep_AndDoubleKeepsToTheLimits()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/100(Clone)");
        Bet("Andar");
        Bet("Queen");
        Bet("Queen");
        Click("Spin");
        // Andar 100 and Queen 200 are played, so they become the last bet.
        Until(() => Server.Tickets.Count == 1 && RoundOver(), 0.1f);

        Click("LastBet");
        Assert.Equal(new[] { 100, 200 }, Stakes("Andar", "Queen"));
        // DoubleUp doubles every stake at once, 300 to 600, and one Undo takes the whole doubling
        // off.
        Click("DoubleUp");
        Assert.Equal(new[] { 200, 400 }, Stakes("Andar", "Queen"));
        Assert.Equal(600, Globals.TotalBet);
        Click("Undo");
        Assert.Equal(new[] { 100, 200 }, Stakes("Andar", "Queen"));
        Assert.Equal(300, Globals.TotalBet);
        // The second Undo removes the repeated bet as one step.
        Click("Undo");
        Assert.Equal(new[] { 0, 0 }, Stakes("Andar", "Queen"));
        Assert.Equal(0, Globals.TotalBet);

        Click("LastBet");
        Click("DoubleUp");
        Click("DoubleUp");
        Assert.Equal(new[] { 400, 800 }, Stakes("Andar", "Queen"));
        // A third doubling would put Queen at 1600, past the level's single-card maximum, so
        // nothing changes, not even Andar's 400.
        Click("DoubleUp");
        Assert.Equal("Your upper Limit reached in Single Card", Message());
        Assert.Equal(new[] { 400, 800 }, Stakes("Andar", "Queen"));
    }

    [Fact]
    public void History_ShowsTheRows_AndARowsDetail()
    {
        Enter("Andar Bahar spin", 1);
        Click("History");
        Assert.Equal("No History ", Message());
        Click("Chips/10(Clone)");
        Bet("Andar");
        Bet("Heart");
        Bet("Heart");
        Click("Spin");
        // Round one stakes 30 (Andar 10, Heart 20), round two 50 on Bahar: the TotalBet values the
        // rows show.
        Until(() => Server.Tickets.Count == 1 && RoundOver(), 0.1f);
        Click("Chips/50(Clone)");
        Bet("Bahar");
        Click("Spin");
        Until(() => Server.Tickets.Count == 2 && RoundOver(), 0.1f);

        Click("History");
        Runner.Frame(1f / 30f);
        Transform list = GameObject.Find("HistoryWindow/Panel/PanelHistoryList").transform;
        // Rows are read from child 1 on; each shows its round number and the server's transaction
        // number.
        Assert.Equal(new[] { "1 " + Server.Tickets[0].TranNo, "2 " + Server.Tickets[1].TranNo },
            Enumerable.Range(1, 2).Select(i => Text(list.GetChild(i), "PlayDraw") + " " + Text(list.GetChild(i), "TransactionID")));
        Assert.Equal(new[] { "30", "50" }, Enumerable.Range(1, 2).Select(i => Text(list.GetChild(i), "TotalBet")));

        Runner.Click(list.GetChild(1).Find("TotalBet").gameObject, PointerEventData.InputButton.Left);
        Assert.Equal("TOTAL BET", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        string result = Globals.listHistory[0].result;
        Assert.Equal(new[] { "Andar", "Hearts" }, Rows().Select(r => Text(r, "Bet")));
        // Andar shows 10 when resultArray[0] and resultArray[2] are equal modulo 13, else 20, and
        // 0 if Bahar won; 4 and 17 both give 4, so 10. Hearts' 20 pays 80 when result[1] is H.
        Assert.Equal(new[] { "10 : " + (result[0] == 'A' ? 10 * (Globals.listHistory[0].resultArray[0] % 13 == Globals.listHistory[0].resultArray[2] % 13 ? 1 : 2) : 0),
            "20 : " + (result[1] == 'H' ? 80 : 0) }, Rows().Select(r => Text(r, "Amount")));
        Assert.Equal(Server.Tickets[0].Win.ToString(), Globals.listHistory[0].total_win);
    }

    static string Text(Transform row, string child)
    {
        return row.Find(child).GetComponentInChildren<Text>().text;
    }

    static IEnumerable<Transform> Rows()
    {
        return GameObject.Find("HistoryDetail(Clone)/Panel/Scroll/Content").GetComponentsInChildren<Transform>().Where(t => t.name == "HistoryDetailElement(Clone)");
    }

    [Fact]
    public void AutoPlay_RepeatsTheBetForTheRounds_ThenHomeGoesBackToTheMenu()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/10(Clone)");
        Bet("Bahar");
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        // Two rounds of the repeated 10 on Bahar; AutoCountDown goes blank when they run out.
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("052 x10", string.Join(",", t.Records.Select(r => r.MatchPattern + "x" + r.Qty))));
        Assert.Equal(0, AutoSpinControler.thisObj.spin);

        Click("Home");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        // Home resets the current game to -1 and empties the history.
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
    }

    // Every spot holds 10; each joker wins exactly the spots of the kinds it satisfies (a 7 neither range).
    [Fact]
    public void CheckWin_WinsEachKindOfBet()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/10(Clone)");
        // One 10 chip on every spot under BetButtons: 23 spots, so 230.
        ABMouseEventScript[] spots = GameObject.Find("BetButtons").GetComponentsInChildren<ABMouseEventScript>();
        foreach (ABMouseEventScript spot in spots)
            Bet(spot.name);
        Assert.Equal(230, Globals.TotalBet);
        // CheckWin runs directly on the staked table with no server round; the flag is set by hand
        // first.
        Globals.timerBetPlaced = true;

        foreach ((string result, string wins) in new[] {
            ("AH5", "Andar Heart Red A-to-6 5"),
            ("BSK", "Bahar spade Black 8-to-k King"),
            ("AD7", "Andar diamond Red 7"),
            ("BC1", "Bahar club Black A-to-6 Ace"),
            ("AST", "Andar spade Black 8-to-k 10") })
        {
            // Side letter, suit and rank, padded with one space: AH5 is Andar, hearts, five.
            Globals.resultAndarBahar = (result + " ").ToCharArray();
            ABMainScript.mainScriptObj.CheckWin(true);
            // Hyphens stand for spaces in spot names (A-to-6 is the spot A to 6); both sides are
            // sorted, so order does not count.
            Assert.Equal(wins.Split(' ').Select(w => w.Replace('-', ' ')).OrderBy(s => s),
                Globals.m_winObj.Select(w => w.WinObj.transform.parent.name).OrderBy(s => s));
            // Wins and losses adding up to all spots on every pass shows that each call rebuilds
            // both lists instead of adding to them.
            Assert.Equal(spots.Length, Globals.m_winObj.Count + Globals.m_looseObj.Count);
        }
    }

    // Fun Andar Bahar: FunAB on JACKPOT_GAMECONTROLLER, the same games' second front end.
    static void EnterFun(string label)
    {
        Click(label);
        Until(() => SceneManager.GetActiveScene().name == LoginScene.FunAB && Active("FunAB/Chips/1"));
        Runner.Frame(1f / 30f);
    }

    static FunABBetButtons FunSpot(string name)
    {
        return GameObject.Find("FunAB/BetButtons/" + name).GetComponent<FunABBetButtons>();
    }

    static int[] FunStakes(params string[] spots)
    {
        return spots.Select(s => FunSpot(s).SelfBetAmount).ToArray();
    }

    static void FunBet(string spot, bool right = false)
    {
        Runner.Click(GameObject.Find("FunAB/BetButtons/" + spot), right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
    }

    static T Field<T>(object target, string name)
    {
        // A wrong name makes GetField return null, and the call fails with NullReferenceException.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(target)!;
    }

    static bool FunRoundOver()
    {
        return !ServerData.boolAnimRunning && Globals.TotalBet == 0 && !Active("FunAB/Mask") && !Active("FunAB/Cards/Middle") && Globals.ChipCount == 0;
    }

    // With no level chosen the level is 1; each spot takes the limits of the column its tag names.
    [Fact]
    public void FunAB_TakesLevelOne_AndEachSpotTheLimitsOfItsTagsIndex()
    {
        DistinctLimits();
        EnterFun("Fun Andar Bahar spin");
        Until(() => Logged(@"<- 216 SET_PLAYER_LEVEL ABS1 level +1"));
        foreach (FunABBetButtons spot in GameObject.Find("FunAB/BetButtons").GetComponentsInChildren<FunABBetButtons>())
        {
            // The tag is the column number as text: tag 2 gives 12 and 1200 from DistinctLimits'
            // level 1 values.
            Assert.Equal(10 + int.Parse(spot.tag), spot.LowerLimit);
            Assert.Equal(1000 + 100 * int.Parse(spot.tag), spot.UpperLimit);
        }
        // Andar and Bahar share column 0; the suit, colour, range and rank spots shown take 2, 3,
        // 1 and 4.
        Assert.Equal(new[] { "0", "0", "2", "3", "1", "4" }, new[] { "Andar", "Bahar", "club", "Red", "A to 6", "King" }.Select(s => FunSpot(s).tag));
        Assert.True(Active("FunAB/Play") && !Active("FunAB/Timer"));
    }

    [Fact]
    public void FunAB_Bets_OddEven_UndoClearDelete_ThenLastBetAndDoubleUp()
    {
        EnterFun("Fun Andar Bahar spin");
        Click("FunAB/Chips/1");
        FunBet("Andar");
        // The 1 chip is under Andar's minimum of 10.
        Assert.Equal("LOWER LIMIT IS 10", Message());
        Click("FunAB/Chips/50");
        Assert.Equal(50, Globals.CURRENT_CHIP_VALUE);
        FunBet("Andar");
        FunBet("Andar");
        FunBet("Andar", true);
        // Odd puts a 50 on each odd rank, Even on each even one: seven then six ranks, so 50 + 350
        // + 300 = 700.
        Click("FunAB/Odd");
        Assert.Equal(new[] { 50, 50, 0, 50, 50 }, FunStakes("Andar", "Ace", "2", "7", "King"));
        Click("FunAB/Even");
        Assert.Equal(new[] { 50, 50, 50, 50 }, FunStakes("Ace", "2", "10", "Queen"));
        Assert.Equal(700, Globals.TotalBet);
        // Undo takes Even off as one step; Ace and King, from Odd, keep their 50.
        Click("FunAB/Undo");
        Assert.Equal(new[] { 50, 0, 0, 50 }, FunStakes("Ace", "2", "10", "King"));
        Click("FunAB/Delete");
        FunBet("Ace");
        Click("FunAB/Delete");
        Assert.Equal(new[] { 50, 0, 50 }, FunStakes("Andar", "Ace", "King"));
        // Andar 50 plus the six odd ranks left after Ace was deleted: 50 + 300 = 350.
        Assert.Equal(350, Globals.TotalBet);
        Click("FunAB/Clean");
        Assert.Equal(new[] { 0, 0 }, FunStakes("Andar", "King"));
        Assert.Equal(0, Globals.TotalBet);

        // Still the 50 chip: Andar 50 and Heart 100 become the last bet once the round is played.
        FunBet("Andar");
        FunBet("Heart");
        FunBet("Heart");
        Click("FunAB/Play");
        Until(() => Server.Tickets.Count == 1 && FunRoundOver(), 0.1f);
        Click("FunAB/Lastbet");
        Assert.Equal(new[] { 50, 100 }, FunStakes("Andar", "Heart"));
        Click("FunAB/DoubleUp");
        Assert.Equal(new[] { 100, 200 }, FunStakes("Andar", "Heart"));
        Assert.Equal(300, Globals.TotalBet);
        Click("FunAB/Undo");
        Assert.Equal(new[] { 50, 100 }, FunStakes("Andar", "Heart"));
        Assert.Equal(150, Globals.TotalBet);
    }

    [Fact]
    public void FunAB_SpinGame_DealsTheCards_LightsTheWinners_ThenTheNextRound_AndItsHistory()
    {
        EnterFun("Fun Andar Bahar spin");
        Click("FunAB/Chips/10");
        FunBet("Andar");
        FunBet("Bahar");
        FunBet("Bahar");
        Click("FunAB/Play");
        Until(() => Server.Tickets.Count == 1);
        // Bahar's two clicks go to the server as one record of 20.
        Assert.Equal(new[] { "000 x10", "052 x20" }, Server.Tickets[0].Records.Select(r => r.MatchPattern + "x" + r.Qty));
        Assert.True(Active("FunAB/Mask"));

        CardsScriptableData cards = Field<CardsScriptableData>(GameObject.Find("FunAB").GetComponent<FunAB>(), "carddata");
        Until(() => Server.Results.Count == 1);
        string[] dealt = Server.Results[0].Records.Select(r => System.Text.Encoding.ASCII.GetString(r.slno).Trim()).ToArray();
        // Unlike the static Card, these records still start with the side letter, so suit and rank
        // sit at 1 and 2: AH5 gives 2 * 13 + 4 = 30.
        Sprite Card(string c) => cards.Cards["CDHS".IndexOf(c[1]) * 13 + "123456789TJQK".IndexOf(c[2])];
        string side = dealt[0][0] == 'A' ? "Andar" : "Bahar";
        // Dealing ends with the middle card up and the last dealt card on the winning side's pile.
        Until(() => Active("FunAB/Cards/Middle") && GameObject.Find("FunAB/Cards/" + side + "Card").GetComponent<Image>().sprite == Card(dealt[^1]), 0.1f);
        Assert.Same(Card(dealt[0]), GameObject.Find("FunAB/Cards/Middle").GetComponent<Image>().sprite);
        // The winning spot's image is swapped for its private _winImage.
        Assert.Same(Field<Sprite>(FunSpot(side), "_winImage"), FunSpot(side).GetComponent<Image>().sprite);
        Until(() => Active("WinPopup"), 0.1f);
        // 30 staked comes off 10000 and the server's win is added once the round is over.
        Until(() => FunRoundOver() && Shown("FunAB/Balence") == Globals.ConvertToDisplayMoney(10000 - 30 + Server.Tickets[0].Win), 0.1f);
        Assert.Same(Card(dealt[0]), GameObject.Find("FunAB/LastResults/Result0").GetComponent<Image>().sprite);

        Click("FunAB/History");
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryCanvas/List/0/TranId/Text"));
        Runner.Click(GameObject.Find("HistoryCanvas/List/0/TotalBet"), PointerEventData.InputButton.Left);
        Transform bets = GameObject.Find("WinBet/List").transform;
        // The bet list names the two spots from child 1 on; Bahar shows once though clicked twice.
        Assert.Equal(new[] { "Andar", "Bahar" }, Enumerable.Range(1, 2).Select(i => bets.GetChild(i).Find("Bet/Text").GetComponent<Text>().text));
        Click("HistoryCanvas/Close");
        Click("FunAB/Exit");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(-1, Globals.CurrentGameNumber);
    }

    [Fact]
    public void FunAB_TimerGame_SubmitsByItself_FiveSecondsBeforeTheDraw()
    {
        SecondsBeforeDraw(15);
        EnterFun("Fun Andar Bahar");
        // The timer game has no Play button; the bets go in when 5 seconds remain.
        Assert.False(Active("FunAB/Play"));
        Click("FunAB/Chips/10");
        FunBet("spade");
        FunBet("8 to k");
        SecondsBeforeDraw(5);
        Until(() => Server.Tickets.Count == 1);
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), Server.Tickets[0].DrawTime);
        Assert.Equal(new[] { "159 x10", "261 x10" }, Server.Tickets[0].Records.Select(r => r.MatchPattern + "x" + r.Qty));
        Assert.True(Active("FunAB/Mask"));
    }

    // A refused sale clears Andar Bahar's table only where there is one: here its message shows, and the mask Play
    // put on goes off.
    [Fact]
    public void FunAB_RefusedSubmit_ShowsTheMessage_AndTakesTheMaskOff()
    {
        EnterFun("Fun Andar Bahar spin");
        Click("FunAB/Chips/100");
        FunBet("Andar");
        // 10000 - 9950 leaves 50, under the 100 staked, and no ticket is sold.
        Server.Debit("player1", 9950);
        Click("FunAB/Play");
        Until(() => Active("MsgBox(Clone)"));
        Assert.Empty(Server.Tickets);
        Assert.StartsWith(" 1 : ABS1", Message());
        // The message shown is the server's error text kept in Globals.Server_Error, starting with
        // 1 and the game code.
        Assert.Equal(Globals.Server_Error, Message());
        Assert.False(Active("FunAB/Mask"));
    }
}

