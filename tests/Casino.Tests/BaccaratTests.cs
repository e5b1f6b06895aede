/*
 * Plays both baccarat games from the menu through the host and checks the table, the server's
 * tickets and results, the balance and the history windows. The constructor resets the static game
 * state and opens the BACCARAT group before each test, and Enter picks a game by the code its menu
 * button is named with. Spot, Stakes and Coins read the table; RoundOver is the condition waited
 * on between rounds; Points recomputes a hand's total from result records so shown totals can be
 * checked. Some tests call the main script directly to set up a last bet or a result without
 * playing a round.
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

// Baccarat from the menu: BCT1 is the timer game, BCS1 the spin game (the server's settings).
public class BaccaratTests : HostSession
{
    // A fresh start leaves no game state behind (Globals is static). The timer game draws every two minutes.
    public BaccaratTests()
    {
        Server.Settings.drawIntervalSeconds = 120;
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        Globals.BaccaratStarted = false;
        Globals.BaccaratResultList.Clear();
        BaccaratMainScript.deleteBetFlag = false;
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        OpenGroup("BACCARAT");
    }

    // The game's scene at the level (0: the selector left open).
    static void Enter(string game, int level)
    {
        // Menu buttons are named by game code, maybe padded with spaces or NUL characters, so
        // names are trimmed before comparing, and the click waits until the button exists.
        Until(() => Active("GamesMain") && GameObject.Find("GamesMain").GetComponentsInChildren<Button>().Any(b => b.name.TrimEnd(' ', '\0') == game));
        Click(game);
        // With a single level the table can open without the selector, so either one means the
        // scene has arrived.
        Until(() => SceneManager.GetActiveScene().name == LoginScene.Baccarat && (Active("LevelSelector") || Active("Canvas")));
        if (level > 0)
        {
            Click("Level" + level);
            Until(() => Active("Canvas/Chips/1(Clone)"));
        }
    }

    // The draw the client waits on follows the clock moved.
    new void SecondsBeforeDraw(int seconds)
    {
        // Declared with new, it hides HostSession's method: only calls through this class also run
        // GetLastDraw after moving the clock.
        base.SecondsBeforeDraw(seconds);
        Globals.GetLastDraw();
    }

    static BaccaratButtonMouseEvent Spot(string name)
    {
        return GameObject.Find("BetButtons/" + name).GetComponent<BaccaratButtonMouseEvent>();
    }

    static int[] Stakes(params string[] spots)
    {
        return spots.Select(s => Spot(s).CurrentBet).ToArray();
    }

    static int Coins()
    {
        // One coin object per staked spot, as the bets test shows with Player alone staked.
        return GameObject.Find("CoinInstancesContainer").transform.childCount;
    }

    // The round is over: the table cleared and open again.
    static bool RoundOver()
    {
        return Globals.boolInteractable && Globals.TotalBet == 0 && Coins() == 0 && Globals.m_winObj.Count + Globals.m_looseObj.Count == 0;
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    static int Points(IEnumerable<string> cards)
    {
        // A record whose second character is a space adds nothing; ranks 1 to 9 count at face
        // value, tens and court cards 0, summed modulo 10: 7 and 8 give 15, so 5; a king and a 2
        // give 2.
        return cards.Where(c => c[1] != ' ').Select(c => "123456789TJQK".IndexOf(c[2]) + 1).Sum(r => r < 10 ? r : 0) % 10;
    }

    [Theory]
    [InlineData("BCT1", 5)]
    [InlineData("BCS1", 1)]
    public void Level_SetsItsLimits_AsksTheBetStatus_AndOpensTheTable(string game, int levels)
    {
        // Distinct limits per column: column k of level n is (n * 10 + k, n * 1000 + k * 100).
        Server.Settings.levelLimits.RemoveRange(levels, Server.Settings.levelLimits.Count - levels);
        // Only the given number of levels stays: five for BCT1, one for BCS1; for n = 4, column 0
        // becomes (50, 5000).
        for (int n = 0; n < levels; n++)
        {
            Server.Settings.levelLimits[n].min = Enumerable.Range(0, 7).Select(k => (n + 1) * 10 + k).ToArray();
            Server.Settings.levelLimits[n].max = Enumerable.Range(0, 7).Select(k => (n + 1) * 1000 + k * 100).ToArray();
        }
        Enter(game, 0);
        // With a single level there is nothing to choose, and the test goes straight to waiting
        // for the chips.
        if (levels > 1)
        {
            Assert.False(Active("Canvas"));
            // Level 5's first maximum: 5 * 1000 = 5000.
            Assert.Equal("5000", Shown("Max5").Trim());
            Click("Level" + levels);
        }
        Until(() => Active("Canvas/Chips/1(Clone)"));

        // Only the spin game asks whether the table takes bets.
        Assert.True(Logged(@"<- 216 SET_PLAYER_LEVEL " + game + " level +" + levels));
        Assert.Equal(game == "BCS1", Logged(@"<- 56 op 4 " + game));
        Assert.True(Globals.BaccaratStarted);
        Assert.False(Active("LevelSelector"));
        Assert.True(Active("Canvas History"));
        string[] columns = { "Player", "Banker", "Tie", "ADoublePlayer", "ADoubleBanker", "PDoublePlayer", "PDoubleBanker" };
        LevelLimit limit = Server.Settings.levelLimits[levels - 1];
        BaccaratButtonMouseEvent[] spots = GameObject.Find("BetButtons").GetComponentsInChildren<BaccaratButtonMouseEvent>();
        // Each of the 31 spots reads its limits from the column its tag names in columns.
        Assert.Equal(31, spots.Length);
        foreach (BaccaratButtonMouseEvent spot in spots)
        {
            Assert.Equal(limit.min[Array.IndexOf(columns, spot.tag)], spot.lowerLimit);
            Assert.Equal(limit.max[Array.IndexOf(columns, spot.tag)], spot.upperLimit);
        }
        // Chips above the level's first maximum are left off: level 5 keeps all seven up to 5000,
        // level 1 with 1000 the six up to 1000.
        Assert.Equal(new[] { 1, 10, 50, 100, 500, 1000, 5000 }.Where(v => v <= limit.max[0]).Select(v => v + "(Clone)"),
            GameObject.Find("Canvas/Chips").GetComponentsInChildren<Toggle>().Select(t => t.name));
        Assert.Equal(game == "BCT1", Active("Countdown"));
        Assert.Equal(game == "BCS1", Active("Play/Deal"));
    }

    [Fact]
    public void Chips_AreSelected_AndSwitchedOnAndOffInThePlayScheme()
    {
        Enter("BCS1", 1);
        Assert.Equal(1, BaccaratMainScript.chipSelected);

        Click("Chips/50(Clone)");
        Assert.Equal(50, BaccaratMainScript.chipSelected);
        Assert.Equal(2, Globals.m_selectedChipIndex);

        // Here the scheme toggles are named as clones; the 10 chip is again index 1 of
        // m_chipON_OFF.
        Click("SchemeChips/10(Clone)");
        Until(() => !Active("Chips/10(Clone)"));
        Assert.False(Globals.m_chipON_OFF[1]);
        Click("SchemeChips/10(Clone)");
        Until(() => Active("Chips/10(Clone)"));
        Assert.True(Globals.m_chipON_OFF[1]);

        // A chip worth the whole balance is refused and stays off.
        Click("SchemeChips/10000(Clone)");
        Assert.Equal("You Don't have enough balance to use this Chip!!", Message());
        Assert.False(GameObject.Find("SchemeChips/10000(Clone)").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void Bets_ArePlacedTakenOffDeletedUndoneAndCleared_WithinTheLimitsAndBalance()
    {
        Enter("BCS1", 1);
        Click("Chips/50(Clone)");
        Click("Player");
        Click("Player");
        // A right click takes one 50 chip off Player, leaving 50.
        Runner.Click(Program.Find("Player"), PointerEventData.InputButton.Right);
        Click("Tie");
        Assert.Equal(new[] { 50, 50 }, Stakes("Player", "Tie"));
        Assert.Equal("100.00", Shown("TotalBetText"));

        Click("Delete");
        Click("Tie");
        Click("Delete");
        Assert.Equal(new[] { 50, 0 }, Stakes("Player", "Tie"));
        // Five undo entries: two chips on Player, one off, Tie's chip and Tie's deletion.
        Assert.Equal(5, Globals.stackBaccaratUndo.Count);
        // The first Undo restores Tie; the next two undo Tie's chip and the chip taken off Player,
        // so Player is back to 100.
        Click("Undo");
        Assert.Equal(new[] { 50, 50 }, Stakes("Player", "Tie"));
        Click("Undo");
        Click("Undo");
        Assert.Equal(new[] { 100, 0 }, Stakes("Player", "Tie"));
        Assert.Equal("100.00", Shown("TotalBetText"));
        Runner.Frame(1f / 30f);
        Assert.Equal(1, Coins());

        // Under the minimum the stake is raised to it; over the maximum, or the balance, it is refused.
        Click("Chips/1(Clone)");
        // Banker's level-1 limits are 10 and 1000: the 1 chip stakes 10, and the 1000 chip would
        // make 1010.
        Click("Banker");
        Assert.Equal("Lower Limit is 10", Message());
        Click("Chips/1000(Clone)");
        Click("Banker");
        Assert.Equal("Your Upper Limit is 1000", Message());
        Assert.Equal(10, Spot("Banker").CurrentBet);
        // 500 left is under the 1000 chip still selected.
        Server.Debit("player1", 9500);
        Until(() => Shown("BalanceText") == "500.00");
        Click("AnyDoubleBanker");
        Assert.Equal("Low balance", Message());
        Assert.Equal(0, Spot("AnyDoubleBanker").CurrentBet);

        Click("Clear");
        Runner.Frame(1f / 30f);
        Assert.Equal(new[] { 0, 0 }, Stakes("Player", "Banker"));
        Assert.Equal("0.00", Shown("TotalBetText"));
        Assert.Equal(0, Coins());
        Assert.Empty(Globals.stackBaccaratUndo);
    }

    // Repeat puts the last bet back by the spots' names, double adds it again within the limits; undo takes
    // each off whole.
    [Fact]
    public void RepeatAndDouble_AreUndoneStepByStep_WithinEachSpotsLimit()
    {
        // Caps Banker's column at 15 for level 1, so doubling a 10 on Banker goes over.
        Server.Settings.levelLimits[0].max[1] = 15;
        Enter("BCS1", 1);
        Click("DoubleUp");
        Assert.Equal("No Last Bet Available!", Message());

        Click("Chips/10(Clone)");
        Click("Player");
        Click("BankerDouble5");
        Click("BankerDouble5");
        // Records the table as the last bet directly, without playing a round.
        BaccaratMainScript.mainScript.CreateLastBet();
        Click("Clear");

        Click("LastBet");
        Assert.Equal(new[] { 10, 20 }, Stakes("Player", "BankerDouble5"));
        Click("DoubleUp");
        // BankerDouble5 doubles to 40, past the 15 cap, so its column is not Banker's.
        Assert.Equal(new[] { 20, 40 }, Stakes("Player", "BankerDouble5"));
        Assert.Equal("60.00", Shown("TotalBetText"));
        // Each Undo takes off a whole doubling or repeat, not single chips.
        Click("Undo");
        Assert.Equal(new[] { 10, 20 }, Stakes("Player", "BankerDouble5"));
        Assert.Equal("30.00", Shown("TotalBetText"));
        Click("Undo");
        Assert.Equal(new[] { 0, 0 }, Stakes("Player", "BankerDouble5"));
        Assert.Equal("0.00", Shown("TotalBetText"));

        Click("Banker");
        BaccaratMainScript.mainScript.CreateLastBet();
        Click("Clear");
        Click("LastBet");
        Click("DoubleUp");
        // Banker's 10 doubled is 20, over 15, so the doubling is refused.
        Assert.Equal("You reached Your UpperLimit in  Banker", Message());
        Assert.Equal(10, Spot("Banker").CurrentBet);
    }

    [Fact]
    public void SpinGame_DealsTheStakePlaced_ShowsTheCardsAndWinner_AndCreditsTheWin()
    {
        Enter("BCS1", 1);
        Button deal = GameObject.Find("Play/Deal").GetComponent<Button>();
        // Deal stays off until something is staked and is off again after the round.
        Assert.False(deal.interactable);
        Click("Chips/10(Clone)");
        foreach (string spot in new[] { "Player", "Banker", "Tie" })
            Click(spot);
        Assert.True(deal.interactable);
        Click("Deal");

        Until(() => Server.Tickets.Count == 1);
        // One record of quantity 10 per spot, 30 staked in all.
        Assert.Equal(new[] { "000 x10", "052 x10", "104 x10" }, Server.Tickets[0].Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty));
        Assert.Equal(30, Server.Tickets[0].Stake);
        Until(() => Globals.m_winObj.Count + Globals.m_looseObj.Count == 3, 0.1f);

        // The first record starts with the winner's letter; records at even indexes are the
        // player's cards, odd ones the banker's.
        string[] cards = Server.Results.Last(r => r.LtCode == "BCS1").Records.Select(r => System.Text.Encoding.ASCII.GetString(r.slno)).ToArray();
        char winner = cards[0][0];
        Assert.Equal(winner.ToString(), Globals.winnerBaccarat);
        Assert.True(Active("Winner"));
        Assert.Equal(winner.ToString(), Shown("ResultPanel/ResultElement(Clone)/" + winner + "/Text"));
        Assert.Equal(Points(cards.Where((c, i) => i % 2 == 0)).ToString(), Shown("PlayerTotal"));
        Assert.Equal(Points(cards.Where((c, i) => i % 2 == 1)).ToString(), Shown("BankerTotal"));
        // On a tie Player, Banker and Tie are all listed as won, in that order.
        string[] won = winner == 'T' ? new[] { "Player", "Banker", "Tie" } : new[] { winner == 'P' ? "Player" : "Banker" };
        Assert.Equal(won.Select(s => Spot(s).instance), Globals.m_winObj.Select(w => w.WinObj));

        Assert.True(Server.Tickets[0].Win > 0);
        Assert.Equal(Globals.ConvertToDisplayMoney(Server.Tickets[0].Win), Shown("TotalWinText"));
        // 10000 less 30 plus the win, and the display must agree with the server's balance.
        Until(() => RoundOver() && Shown("BalanceText") == Globals.ConvertToDisplayMoney(10000 - 30 + Server.Tickets[0].Win), 0.1f);
        Assert.Equal(Money("player1"), Shown("BalanceText"));
        Assert.False(deal.interactable);
    }

    [Fact]
    public void TimerGame_TakesBetsWhileMinutesRemain_AndSubmitsByItselfFiveSecondsBeforeTheDraw()
    {
        Enter("BCT1", 1);
        // One minute and at most five seconds before the draw, bets are still taken.
        SecondsBeforeDraw(65);
        Runner.Frame(1f / 30f);
        Click("Chips/10(Clone)");
        Click("Player");
        Click("AnyDoubleBanker");
        Assert.Equal(new[] { 10, 10 }, Stakes("Player", "AnyDoubleBanker"));
        Assert.Empty(Server.Tickets);

        SecondsBeforeDraw(5);
        Until(() => Server.Tickets.Count == 1);
        Ticket ticket = Server.Tickets[0];
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        // Sent on its own at 5 seconds, with both spots in the order bet.
        Assert.Equal(new[] { "000 x10", "208 x10" }, ticket.Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty));
        Until(() => Globals.listHistory.Count == 1 && Shown("BalanceText") == Money("player1"));
        // 10000 less the 20 staked.
        Assert.Equal("9980.00", Money("player1"));
        Assert.Equal(ticket.TranNo.ToString(), Globals.listHistory[0].trans_id);
        Assert.False(Globals.boolInteractable);
        // After submission a click on a spot adds nothing.
        Click("Banker");
        Assert.Equal(0, Spot("Banker").CurrentBet);
    }

    [Fact]
    public void History_ShowsTheRoundsRow_AndItsDetail()
    {
        Enter("BCS1", 1);
        Click("Chips/10(Clone)");
        Click("Player");
        Click("PlayerDouble1");
        Click("Deal");
        Until(() => Server.Tickets.Count == 1 && RoundOver(), 0.1f);

        Click("History");
        Runner.Frame(1f / 30f);
        Ticket ticket = Server.Tickets[0];
        string[] cards = Server.Results.Last(r => r.LtCode == "BCS1").Records.Select(r => System.Text.Encoding.ASCII.GetString(r.slno)).ToArray();
        // One round, one row; its TotalBet is Player 10 plus PlayerDouble1 10.
        Assert.Equal(1, GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount);
        Assert.Equal(ticket.TranNo.ToString(), Shown("HistoryElement(Clone)/TransactionID/Text"));
        Assert.Equal("20", Shown("HistoryElement(Clone)/TotalBet/Text"));
        Assert.Equal(ticket.Win.ToString(), Shown("HistoryElement(Clone)/TotalWin/Text"));
        // Each hand total follows its P or B label and four spaces, computed as in Points.
        Assert.Equal("P    " + Points(cards.Where((c, i) => i % 2 == 0)), Shown("Player/PLAYERText"));
        Assert.Equal("B    " + Points(cards.Where((c, i) => i % 2 == 1)), Shown("Banker/BANKERText"));
        Assert.Equal("20", Shown("TotalTotalBet"));

        Click("HistoryElement(Clone)/TotalBet");
        Assert.Equal("TOTAL BET", Shown("Canvas History/HistoryDetail(Clone)/Panel/Header/Title"));
        Assert.Equal(ticket.TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        // The detail names PlayerDouble1 in words, not by the spot's object name.
        Assert.Equal(new[] { "Player", "Particular Double Player 1" },
            GameObject.Find("HistoryDetail(Clone)").GetComponentsInChildren<Text>().Where(t => t.name == "Bet").Select(t => t.text));
    }

    // A banker win on six pays the banker-six rate (an ace counts one, whichever suit); a pair of the rank bet
    // on pays its rate.
    [Fact]
    public void HistoryDetail_PaysBankerOnSix_AndThePairOfTheRank()
    {
        Enter("BCS1", 1);
        // A row built by hand, so the detail's amounts come from this entry alone, not from a
        // played round.
        Globals.listHistory.Add(new Globals.history_struct
        {
            trans_id = "77", play_draw = "12:00:00", date = "1/1/2026", open_bal = "10000", close_bal = "10000", total_bet = "20",
            total_win = "0", bal_cr_dr = "0", rolling_com = "0", result = "B", series = new[] { "B   ", "F-2 " }, nbet = new[] { 10, 10 },
            nooftupple = 2, trantype = 128, resultArray = new[] { 1, 13, 27, 4, -1, -1 }
        });
        Click("History");
        Click("HistoryElement(Clone)/TotalWin");

        Assert.Equal("TOTAL WIN", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        // Each 10 stake times its rate from Globals, so the check holds whatever the rates are.
        Assert.Equal(new[] { "10 : " + 10 * Globals.B_BankerPayWintotal6, "10 : " + 10 * Globals.B_PDPlayerPay },
            GameObject.Find("HistoryDetail(Clone)").GetComponentsInChildren<Text>().Where(t => t.name == "Amount").Select(t => t.text));
    }

    [Fact]
    public void AutoPlay_RepeatsTheBet_InfoOpensAndCloses_AndBothExitsGoBackToTheMenu()
    {
        Enter("BCT1", 0);
        // Back from the level selector goes straight to the menu and resets the current game to
        // -1.
        Click("Back");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)") && SceneManager.GetActiveScene().name == LoginScene.Name);
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Click("BACCARAT");

        Enter("BCS1", 1);
        Click("Info");
        // The tie rate is shown less the stake: a B_TiePay of 9 would show 1 : 8.
        Assert.Equal("1 : " + (Globals.B_TiePay - 1), Shown("InfoWindow/Tie"));
        Click("InfoWindow/Close");
        Assert.False(Active("InfoWindow"));

        Click("Chips/10(Clone)");
        Click("Player");
        Click("Auto");
        Type("AutoCount", "2");
        Click("AutoStart");
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("000 x10", string.Join(",", t.Records.Select(r => r.MatchPattern.Trim() + " x" + r.Qty))));
        Assert.Equal(0, AutoSpinControler.thisObj.spin);

        Click("Home");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
        // Home also clears BaccaratStarted, which taking a level sets.
        Assert.False(Globals.BaccaratStarted);
    }

    // Each pair bet wins on its own pair: kings for the player, aces for the banker; player and tie lose to
    // the banker.
    [Fact]
    public void ShowWinner_WinsThePairsOfEachRank()
    {
        Enter("BCS1", 1);
        Click("Chips/10(Clone)");
        string[] spots = { "Player", "Tie", "AnyDoublePlayer", "AnyDoubleBanker", "PlayerDouble13", "PlayerDouble12", "BankerDouble1" };
        foreach (string spot in spots)
            Click(spot);
        // The spots are staked and saved as the last bet; the winner and six result values are
        // then written into Globals by hand.
        BaccaratMainScript.mainScript.CreateLastBet();
        Globals.timerBetPlaced = true;
        Globals.winnerBaccarat = "B";
        new[] { 12, 0, 25, 13, -1, -1 }.CopyTo(Globals.BaccaratSpinResultArray, 0);

        // The animation is started directly as a coroutine on the main script, with no ticket
        // sold.
        BaccaratMainScript.mainScript.StartCoroutine(BaccaratMainScript.mainScript.BaccartAnimation());
        Until(() => Globals.m_winObj.Count + Globals.m_looseObj.Count == spots.Length, 0.1f);
        // Compared as a sequence, so the wins must also come in this order.
        Assert.Equal(new[] { "AnyDoublePlayer", "AnyDoubleBanker", "BankerDouble1", "PlayerDouble13" }.Select(s => Spot(s).instance),
            Globals.m_winObj.Select(w => w.WinObj));
        Assert.Equal("0", Shown("PlayerTotal"));
        Assert.Equal("2", Shown("BankerTotal"));
    }
}
