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
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        ABMainScript.cartList.Clear();
        ABMainScript.undostack.Clear();
        ABMainScript.CoinInstances.Clear();
        ((List<ABCart>)typeof(ABMainScript).GetField("previousCartList", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!).Clear();
        ABCardSwapScript3.cardsIndices.Clear();
        LogIn("player1", "1234");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        Click("ANDAR BAHAR");
        Until(() => Active("GamesMain"));
    }

    // The game's table at the level (0: the selector left open).
    static void Enter(string label, int level)
    {
        Click(label);
        Until(() => SceneManager.GetActiveScene().name == LoginScene.AndarBahar && Active("LevelSelector"));
        if (level > 0)
        {
            Click("Level" + level);
            Until(() => Active("Canvas/Chips/1(Clone)"));
        }
    }

    void SecondsBeforeDraw(int seconds)
    {
        int interval = Server.Settings.drawIntervalSeconds;
        double now = Globals.GetServerTime().TimeOfDay.TotalSeconds;
        Globals.ServerTimeDiff += (int)Math.Ceiling(((interval - seconds - now % interval) % interval + interval) % interval);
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
        Runner.Click(GameObject.Find("BetButtons/" + spot), right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
    }

    static int Coins()
    {
        return GameObject.FindGameObjectsWithTag("Chip").Length;
    }

    // The round is over: the table cleared and open again.
    static bool RoundOver()
    {
        return Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0 && Coins() == 0
            && Globals.m_winObj.Count == 0 && Spot("Andar").GetComponent<Button>().interactable;
    }

    static string Message()
    {
        return Shown("MsgBox(Clone)/Panel/Message");
    }

    static Sprite Card(string card)
    {
        return ABCardSwapScript3.m_abcardSwapScript3.cards["CDHS".IndexOf(card[0]) * 13 + "123456789TJQK".IndexOf(card[1])];
    }

    [Theory]
    [InlineData("Andar Bahar")]
    [InlineData("Andar Bahar spin")]
    public void Level_SetsEachKindsLimits_AndOpensTheTable(string game)
    {
        // Distinct limits per column: column k of level n is (n * 10 + k, n * 1000 + k * 100).
        for (int n = 0; n < 5; n++)
        {
            Server.Settings.levelLimits[n].min = Enumerable.Range(0, 7).Select(k => (n + 1) * 10 + k).ToArray();
            Server.Settings.levelLimits[n].max = Enumerable.Range(0, 7).Select(k => (n + 1) * 1000 + k * 100).ToArray();
        }
        Enter(game, 0);
        Assert.False(Active("Canvas"));
        Assert.Equal("3000", Shown("Max3").Trim());
        Assert.Equal("10000.00", Shown("RLSBalance"));
        Click("Level3");
        Until(() => Active("Canvas/Chips/1(Clone)"));

        string code = game == "Andar Bahar" ? "ABT1" : "ABS1";
        // The timer game's bets are open by its clock: only the spin game asks for the bet status.
        Until(() => Logged(@"<- 216 SET_PLAYER_LEVEL " + code + " level +3"));
        Assert.Equal(code == "ABS1", Logged(@"<- 56 op 4 " + code));
        Assert.False(Active("LevelSelector"));
        Assert.True(Active("Canvas History"));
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
        Assert.Equal(1, ABMainScript.ChipSelected);
        Click("Chips/50(Clone)");
        Assert.Equal(50, ABMainScript.ChipSelected);
        Assert.Equal(2, Globals.m_selectedChipIndex);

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
        Assert.Equal("50", Shown("BetButtons/Andar/BetText"));
        Assert.Equal(150, Globals.TotalBet);

        Click("Delete");
        Bet("Heart");
        Click("Delete");
        Assert.Equal(new[] { 50, 0, 50 }, Stakes("Andar", "Heart", "King"));
        Assert.Equal(new[] { "Andar", "King" }, ABMainScript.cartList.Select(c => c.cartObject));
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
        Bet("Red");
        Assert.Equal("Lower Limit is 10", Message());
        Assert.Equal(10, Spot("Red").currentBet);
        Click("Chips/1000(Clone)");
        Bet("Red");
        Assert.Equal(" Your Upper Limit is  1000", Message());
        Assert.Equal(10, Spot("Red").currentBet);
        Server.Debit("player1", 9500);
        Until(() => Shown("BalanceText") == "500.00");
        Bet("Black");
        Assert.Equal("Low Points", Message());
        Assert.Equal(0, Spot("Black").currentBet);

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
        Bet("Bahar");
        Bet("7");
        Bet("club");
        Bet("Black");
        Bet("8 to k");
        Assert.Empty(Server.Tickets);
        SecondsBeforeDraw(5);

        Until(() => Server.Tickets.Count == 1);
        Ticket ticket = Server.Tickets[0];
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        Assert.Equal(new[] { "052 x10", "156 x10", "209 x10", "261 x10", "110 x10" }, ticket.Records.Select(r => r.MatchPattern + "x" + r.Qty));
        Until(() => Globals.listHistory.Count == 1 && Shown("BalanceText") == Money("player1"));
        Assert.Equal("9950.00", Money("player1"));
        Assert.Equal(ticket.TranNo.ToString(), Globals.listHistory[0].trans_id);
        Assert.False(Globals.boolInteractable);
        Assert.False(Spot("Bahar").GetComponent<Button>().interactable);
        Assert.False(Active("Play/Spin"));
    }

    [Fact]
    public void SpinGame_DealsTheCards_PaysTheWinners_ThenClearsTheTable()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/10(Clone)");
        foreach (string spot in new[] { "Andar", "Bahar", "Red" })
            Bet(spot);
        Click("Spin");
        Until(() => Server.Tickets.Count == 1 && Server.Tickets[0].Drawn && Shown("BalanceText") == "9970.00");
        Assert.False(Spot("Andar").GetComponent<Button>().interactable);

        // The result strip gets the joker with the winner's badge once the last card is dealt.
        Transform strip = GameObject.Find("ResultPanel").transform;
        int shown = strip.childCount;
        Until(() => strip.childCount > shown, 0.1f);
        string[] cards = Server.Results.Last().Records.Select(r => System.Text.Encoding.ASCII.GetString(r.slno).Trim()).ToArray();
        char winner = cards[0][0];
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
        Assert.Equal(red ? 1 : 2, Globals.m_looseObj.Count);
        double win = Server.Tickets[0].Win;
        Assert.Equal(10 * (cards.Length <= 3 ? 1 : 2) + (red ? 20 : 0), win);
        Until(() => RoundOver() && Shown("BalanceText") == Globals.ConvertToDisplayMoney(9970 + win), 0.1f);
        Assert.Same(deal.blankCard, deal.wincard.sprite);
        Assert.Equal("", Shown("BetButtons/Andar/BetText"));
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
        Until(() => Server.Tickets.Count == 1 && RoundOver(), 0.1f);

        Click("LastBet");
        Assert.Equal(new[] { 100, 200 }, Stakes("Andar", "Queen"));
        Click("DoubleUp");
        Assert.Equal(new[] { 200, 400 }, Stakes("Andar", "Queen"));
        Assert.Equal(600, Globals.TotalBet);
        Click("Undo");
        Assert.Equal(new[] { 100, 200 }, Stakes("Andar", "Queen"));
        Assert.Equal(300, Globals.TotalBet);
        Click("Undo");
        Assert.Equal(new[] { 0, 0 }, Stakes("Andar", "Queen"));
        Assert.Equal(0, Globals.TotalBet);

        Click("LastBet");
        Click("DoubleUp");
        Click("DoubleUp");
        Assert.Equal(new[] { 400, 800 }, Stakes("Andar", "Queen"));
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
        Until(() => Server.Tickets.Count == 1 && RoundOver(), 0.1f);
        Click("Chips/50(Clone)");
        Bet("Bahar");
        Click("Spin");
        Until(() => Server.Tickets.Count == 2 && RoundOver(), 0.1f);

        Click("History");
        Runner.Frame(1f / 30f);
        Transform list = GameObject.Find("HistoryWindow/Panel/PanelHistoryList").transform;
        Assert.Equal(new[] { "1 " + Server.Tickets[0].TranNo, "2 " + Server.Tickets[1].TranNo },
            Enumerable.Range(1, 2).Select(i => Text(list.GetChild(i), "PlayDraw") + " " + Text(list.GetChild(i), "TransactionID")));
        Assert.Equal(new[] { "30", "50" }, Enumerable.Range(1, 2).Select(i => Text(list.GetChild(i), "TotalBet")));

        Runner.Click(list.GetChild(1).Find("TotalBet").gameObject, PointerEventData.InputButton.Left);
        Assert.Equal("TOTAL BET", Shown("HistoryDetail(Clone)/Panel/Header/Title"));
        Assert.Equal(Server.Tickets[0].TranNo.ToString(), Shown("HistoryDetail(Clone)/Panel/Header/TransactionId"));
        string result = Globals.listHistory[0].result;
        Assert.Equal(new[] { "Andar", "Hearts" }, Rows().Select(r => Text(r, "Bet")));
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
        Until(() => Server.Tickets.Count == 2 && Shown("AutoCountDown") == "" && RoundOver(), 0.1f);
        Assert.All(Server.Tickets, t => Assert.Equal("052 x10", string.Join(",", t.Records.Select(r => r.MatchPattern + "x" + r.Qty))));
        Assert.Equal(0, AutoSpinControler.thisObj.spin);

        Click("Home");
        Until(() => Active("CanvasMenu"));
        Assert.Equal(LoginScene.Name, SceneManager.GetActiveScene().name);
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Empty(Globals.listHistory);
    }

    // Every spot holds 10; each joker wins exactly the spots of the kinds it satisfies (a 7 neither range).
    [Fact]
    public void CheckWin_WinsEachKindOfBet()
    {
        Enter("Andar Bahar spin", 1);
        Click("Chips/10(Clone)");
        ABMouseEventScript[] spots = GameObject.Find("BetButtons").GetComponentsInChildren<ABMouseEventScript>();
        foreach (ABMouseEventScript spot in spots)
            Bet(spot.name);
        Assert.Equal(230, Globals.TotalBet);
        Globals.timerBetPlaced = true;

        foreach ((string result, string wins) in new[] {
            ("AH5", "Andar Heart Red A-to-6 5"),
            ("BSK", "Bahar spade Black 8-to-k King"),
            ("AD7", "Andar diamond Red 7"),
            ("BC1", "Bahar club Black A-to-6 Ace"),
            ("AST", "Andar spade Black 8-to-k 10") })
        {
            Globals.resultAndarBahar = (result + " ").ToCharArray();
            ABMainScript.mainScriptObj.CheckWin(true);
            Assert.Equal(wins.Split(' ').Select(w => w.Replace('-', ' ')).OrderBy(s => s),
                Globals.m_winObj.Select(w => w.WinObj.transform.parent.name).OrderBy(s => s));
            Assert.Equal(spots.Length, Globals.m_winObj.Count + Globals.m_looseObj.Count);
        }
    }
}
