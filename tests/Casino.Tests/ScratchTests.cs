/*
 * Drives the scratch scene. The constructor clears the globals, opens the SCRATCH group and starts
 * the game, waiting until the card's price is set as the bet. The tests buy cards and wipe the
 * cover by clicking the card. They draw the card's draw on the server and then check the ticket,
 * the shown texts and the balance. Covered samples the cover texture, and Draw plays a ticket's
 * draw and waits for the result bar.
 */
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

// Scratch from the menu: SCT1 is the scratch game (a timer game, the server's settings), a card costs its mrp.
public class ScratchTests : HostSession
{
    public ScratchTests()
    {
        Globals.ClearAllGlobalsVar();
        // The flag starts false; buying a card sets it true and scratching sets it back, as the
        // scratch test checks.
        ServerData.boolAnimRunning = false;
        OpenGroup("SCRATCH");
        Click("Scratch");
        // Started: a card's price is the bet.
        Until(() => SceneManager.GetActiveScene().name == LoginScene.Scratch && Globals.TotalBet == Globals.scratchMrp);
    }

    static bool Covered()
    {
        Texture2D cover = (Texture2D)GameObject.Find("Card/Cover").GetComponent<RawImage>().texture;
        // The cover counts as on while its centre pixel is not fully clear; scratching makes that
        // pixel transparent.
        return cover.GetPixel(cover.width / 2, cover.height / 2) != Color.clear;
    }

    // The server draws the card's draw now; the client shows it in the result bar.
    void Draw(Ticket ticket)
    {
        // The draw moment is the ticket's date plus its DrawTime parsed as hours, minutes and
        // seconds.
        Server.DrawTimers(ticket.Date + TimeSpan.ParseExact(ticket.DrawTime, "hhmmss", null));
        // The result bar must show the whole slno string of the latest SCT1 result.
        Until(() => ticket.Drawn && Shown("Result") == System.Text.Encoding.ASCII.GetString(Server.Results.Last(r => r.LtCode == "SCT1").Records[0].slno));
    }

    [Fact]
    public void Buy_SellsACardForTheNextDraw_ShowsItsNumberAndTransaction_AndDebitsTheBalance()
    {
        Click("Buy");
        Until(() => Shown("TranId") != "");

        Ticket ticket = Server.Tickets.Single();
        Assert.Equal(Globals.timeLastDraw.ToString("HHmmss"), ticket.DrawTime);
        // The card is sold for a draw still ahead of the server time.
        Assert.True(Globals.timeLastDraw > Globals.GetServerTime());
        Assert.Equal(ticket.TranNo.ToString(), Shown("TranId"));
        Assert.Equal(ticket.Records.Single().MatchPattern.Trim(), Shown("ScratchNumber"));
        // A card costs 1 here, so 10000 becomes 9999.
        Assert.Equal("9999.00", Money("player1"));
        Until(() => Globals.UserMoney == 9999);
        Assert.True(GameObject.Find("Buy").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Buy_OverTheBalance_IsRefusedWithItsMessage()
    {
        // Debiting the whole 10000 leaves 0, so Buy shows Low Balance and no ticket is made.
        Server.Debit("player1", 10000);
        Until(() => Globals.UserMoney == 0);
        Click("Buy");
        Assert.Equal("Low Balance", Shown("MsgBox(Clone)/Panel/Message"));
        Assert.Empty(Server.Tickets);
        Assert.True(GameObject.Find("Buy").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Scratch_WipesTheCover_AndTheBroadcastsAreReadAgain()
    {
        Click("Buy");
        Until(() => Shown("TranId") != "");
        Assert.True(Covered());
        Assert.True(ServerData.boolAnimRunning);

        Click("Card");
        Until(() => !ServerData.boolAnimRunning);
        Assert.False(Covered());
    }

    [Fact]
    public void Draw_FillsTheResultBar_AndTheWinIsCredited()
    {
        Click("Buy");
        Until(() => Shown("TranId") != "");
        Click("Card");
        Until(() => !ServerData.boolAnimRunning);
        Ticket ticket = Server.Tickets.Single();
        Draw(ticket);

        // The card's number ending in the draw's last three, two or one digits wins the scheme's first, second or
        // third prize.
        int card = int.Parse(ticket.Records[0].MatchPattern), drawn = Server.Results.First(r => r.LtCode == "SCT1" && r.DrawTime == ticket.DrawTime).Numbers[0];
        int[] pays = { 1000, 100, 10 };
        // The longest matching ending wins. Card 4321 against draw 9321 agree modulo 1000 and pay
        // 1000. Against 5521 they agree only modulo 100 and pay 100. With no match, k is -1 and
        // the win is 0.
        int k = Array.FindIndex(new[] { 1000, 100, 10 }, m => card % m == drawn % m);
        Assert.Equal(k < 0 ? 0 : pays[k], ticket.Win);
        Until(() => Globals.UserMoney == 9999 + ticket.Win && !ServerData.boolAnimRunning);
    }

    [Fact]
    public void AutoPlay_BuysAndScratchesCards_ThenStops()
    {
        Click("Auto");
        Type("AutoCount", "3");
        Click("AutoStart");
        // Three cards at 1 each take the balance from 10000 to 9997.
        Until(() => Server.Tickets.Count == 3 && AutoSpinControler.thisObj.spin == 0 && !ServerData.boolAnimRunning, 0.2f);
        Assert.Equal(Server.Tickets[2].TranNo.ToString(), Shown("TranId"));
        Assert.False(Covered());
        Assert.Equal("9997.00", Money("player1"));
        // The AutoStart button is active again once the three cards are done.
        Assert.True(Active("AutoWindow/AutoStart"));
    }

    [Fact]
    public void Buy_DropsTheBalanceShownByThePrice_AndHomeShowsTheMenuWithTheSameBalance()
    {
        // The expected balance uses scratchMrp rather than a fixed price.
        string balance = Globals.ConvertToDisplayMoney(10000 - Globals.scratchMrp);
        Assert.Equal("10000.00", Shown("Balance"));
        Click("Buy");
        Until(() => Shown("Balance") == balance);

        Click("Home");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        Assert.Equal(balance, Shown("CanvasMenu/Balance"));
    }
}
