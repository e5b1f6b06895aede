using Host.Scenes;
using UnityEngine.SceneManagement;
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
        // Both make one history row of the draw: its balance change, and no bet.
        Click("History");
        Assert.Equal(new[] { "+600", "0" }, new[] { Shown("HistoryElement(Clone)/BalanceChange"), Shown("HistoryElement(Clone)/TotalBet/Label") });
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
}
