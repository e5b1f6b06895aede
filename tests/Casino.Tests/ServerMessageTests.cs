using System.Text.RegularExpressions;
using Host.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// What the server sends on its own (the operator's limit and payment, winnings), keep-alive and the version check.
public class ServerMessageTests : HostSession
{
    public ServerMessageTests()
    {
        Globals.ClearAllGlobalsVar();
        Globals.boolInteractable = true;
        ServerData.boolAnimRunning = false;
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
    }

    void LogInToMenu()
    {
        LogIn("player1", "1234");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
    }

    // Three Dice's spin game, level 1, chip 10.
    static void EnterThreeDiceSpin()
    {
        Click("THREE DICE");
        Until(() => Active("GamesMain"));
        Click("TDS1");
        Until(() => SceneManager.GetActiveScene().name == LoginScene.ThreeDice && Active("LevelSelector"));
        Click("Level1");
        Until(() => Active("Canvas/Chips/10(Clone)"));
        Click("Chips/10(Clone)");
    }

    [Fact]
    public void OperatorsLimitAndPayment_MoveTheMenusAndTheOpenGamesBalance()
    {
        LogInToMenu();
        Server.Command("limit player1 20000");
        Until(() => Shown("Balance") == "20000.00");
        Assert.Equal(20000, Globals.MaxDebitBalance);
        Server.Command("limit4s player1 15000");
        Until(() => Shown("Balance") == "15000.00");
        Server.Command("pay player1 100");
        Until(() => Shown("Balance") == "14900.00");
        Assert.Equal(Money("player1"), Shown("Balance"));

        EnterThreeDiceSpin();
        Server.Command("limit player1 16000");
        Until(() => Shown("BalanceText") == "15900.00");
        Server.Command("pay player1 400");
        Until(() => Shown("BalanceText") == "15500.00");
        Assert.Equal(Money("player1"), Shown("BalanceText"));
        // Both show in the history as balance changes without a bet (one row when in the same second).
        Click("History");
        Text[] shown = GameObject.Find("Back/Panel/PanelHistoryList").GetComponentsInChildren<Text>().Where(t => t.gameObject.activeInHierarchy).ToArray();
        Assert.Equal(600, shown.Where(t => t.name == "BalanceChange").Sum(t => double.Parse(t.text)));
        Assert.All(shown.Where(t => t.transform.parent.name == "TotalBet"), t => Assert.Equal("0", t.text));
        Assert.True(Logged(@"-> 141 .*debit limit 20000") && Logged(@"-> 170 .*debit limit 15000") && Logged(@"-> 151 .*online amount 400"));
    }

    [Fact]
    public void UnknownCommand_ChangesNothing()
    {
        LogInToMenu();
        Server.Command("limit nobody 5");
        Server.Command("pay player1 lots");
        Assert.True(Logged(@"commands: limit USER AMOUNT"));
        Assert.Equal(10000, Server.FindUser("player1").debitLimit);
        Assert.Equal(10000, Server.FindUser("player1").balance);
    }

    // A bet on every face always wins: the winnings (133) show as the round's win and the history row's.
    [Fact]
    public void Winnings_ShowAsTheRoundsWin_AndInItsHistoryRow()
    {
        LogInToMenu();
        EnterThreeDiceSpin();
        foreach (string face in new[] { "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX" })
            Click(face);
        Click("Spin");
        Until(() => Server.Tickets.Count == 1 && Server.Tickets[0].Drawn);
        double win = Server.Tickets[0].Win;
        Until(() => Logged(@"-> 133 .*ticket " + Server.Tickets[0].TranNo + " wins"));

        Until(() => Shown("TotalWinText") == Globals.ConvertToDisplayMoney(win), 0.1f);
        Assert.Equal(win.ToString(), Globals.listHistory[0].total_win);
        Assert.Equal(win, Globals.grandwin);
    }

    // Three rounds, two rows a page: the label and the page buttons follow the rows.
    [Fact]
    public void HistoryPages_FollowTheRows()
    {
        LogInToMenu();
        EnterThreeDiceSpin();
        Click("ONE");
        for (int round = 1; round <= 3; round++)
        {
            if (round > 1)
                Click("LastBet");
            Click("Spin");
            Until(() => Globals.listHistory.Count == round && Globals.boolInteractable && !ServerData.boolAnimRunning && Globals.TotalBet == 0, 0.1f);
        }
        Click("History");
        HistoryTalmetec.kj_history.recordesOn1Page = 2;
        List<string> seen = new List<string>();
        foreach (string button in new[] { "First", "Next", "Prev", "Last" })
        {
            Click(button);
            Runner.Frame(1f / 30f);
            seen.Add(Shown("HistoryWindow/Page") + ":" + (GameObject.Find("Back/Panel/PanelHistoryList").transform.childCount - 1));
        }
        Assert.Equal(new[] { "1/2:2", "2/2:1", "1/2:2", "2/2:1" }, seen);
        Click("Next");
        Assert.Equal("No Record", Shown("MsgBox(Clone)/Panel/Message"));
    }

    // Four minutes of game time: the keep-alives go out and are answered, the session still plays; then the server
    // stops, the box tells so, its button goes back to the login and the program quits.
    [Fact]
    public void KeepAlive_HoldsTheSession_AndADroppedServerShowsTheDisconnection()
    {
        LogInToMenu();
        for (int second = 0; second < 240; second++)
            Runner.Frame(1f);
        // 59 every 55 s; 15 after 55 s without a message (a draw's broadcast can put one off).
        Until(() => Regex.Matches(Log(), @"<- 59 null request").Count == 4 && Regex.Matches(Log(), @"<- 15 keep-alive").Count >= 3 && Regex.Matches(Log(), @"-> 15 ").Count == Regex.Matches(Log(), @"<- 15 keep-alive").Count);
        Assert.True(Globals.isLoggedIn);
        Click("KENO");
        Until(() => Active("GamesMain/KNT1 "));

        Server.Stop();
        Until(() => Active("ServerBox(Clone)"));
        Assert.Equal("Check data Connection Failed!!\nPlease check your connection!!", Shown("ServerBox(Clone)/Panel/Message"));
        Assert.False(Globals.isLoggedIn);
        Click("ServerBox(Clone)/Panel/ButtonOk");
        Until(() => Active("CanvasLogin") && !Active("CanvasMenu"));
        Assert.False(Runner.QuitRequested);
        Until(() => Runner.QuitRequested, 0.5f);
    }

    // The server's version against socketList's (1.0): another major version refuses the login, a minor one does not.
    [Theory]
    [InlineData(2, 0, false)]
    [InlineData(1, 5, true)]
    public void VersionCheck_AnotherMajorVersionRefusesTheLogIn(int major, int minor, bool logsIn)
    {
        Server.Settings.majorVersion = major;
        Server.Settings.minorVersion = minor;
        LogIn("player1", "1234");
        Until(() => Active("MsgBox(Clone)") || Active("CanvasMenu/PanelList/MenuElement(Clone)"));

        Assert.Equal(logsIn, Globals.isLoggedIn);
        Assert.Equal(logsIn, Active("CanvasMenu"));
        if (!logsIn)
            Assert.Equal("New Updates Founds... Update Starts Shortly... Please Wait...", Shown("MsgBox(Clone)/Panel/Message"));
        Assert.Equal(logsIn, Logged(@"<- 3 LOGIN"));
    }
}
