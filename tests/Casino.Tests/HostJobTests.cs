/*
 * Drives the host end to end in one process. Each test class here derives from HostSession. Its
 * constructor sends standard output to ServerLog, starts the game server on free ports, points
 * every configured socket at loopback and builds the login scene. Tests act through Type, Click
 * and key presses, then run frames with Until until the scene or the server's log shows the
 * effect. Results are read back from scene texts, Globals and the server's users. Because Globals
 * and the runner are static and outlive a test, NewSession puts back the fields these flows read,
 * and Dispose resets the runner, stops the server and restores the console.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Host;
using Host.Scenes;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and Globals are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Casino.Tests;

// The jobs run from the host's first scene against the server stand-in on free loopback ports; the server's log
// (standard output) tells what it received.
public abstract class HostSession : IDisposable
{
    /// <summary>
    /// The server runs beside the client, so tests read its users, settings and tickets directly
    /// instead of asking over the wire.
    /// </summary>
    protected readonly GameServer Server = new GameServer();
    protected readonly StringWriter ServerLog = new StringWriter();
    /// <summary>
    /// The real standard output, kept so Dispose can put it back after the test.
    /// </summary>
    readonly TextWriter console = Console.Out;

    protected HostSession()
    {
        // Redirected before Start so every line the server writes, including its start-up, ends up
        // in ServerLog for Logged to search.
        Console.SetOut(ServerLog);
        // Ports 0 and 0 let the server take free ports; GamePort and KrdbPort then give the ports
        // it bound, and PointAt copies them into the client's socket list.
        Server.Start(Path.Combine(AppContext.BaseDirectory, "settings.json"), 0, 0);
        PointAt(Server.GamePort, Server.KrdbPort);
        // The scene is built only after the sockets point at this server, so its first connection
        // goes here.
        NewSession();
    }

    public void Dispose()
    {
        // The console is restored last, so anything the server writes while stopping still lands
        // in the captured log.
        Runner.Reset();
        Server.Stop();
        Console.SetOut(console);
    }

    protected static void PointAt(int gamePort, int krdbPort)
    {
        // Every entry is rewritten, so whichever socket the client chooses reaches this test's
        // server.
        foreach (Globals.SocketInfo socket in Globals.socketList)
        {
            socket.ip = "127.0.0.1";
            socket.server_port = gamePort;
            socket.krdb_port = krdbPort;
        }
    }

    // A fresh start of the program: no login, the first scene built, its scripts started.
    protected static void NewSession()
    {
        // Each flag the login flow reads is put back to its start value before the scene is built;
        // otherwise a previous test's login or chosen game would carry over.
        Runner.Reset();
        Globals.fileread = false;
        Globals.isLoggedIn = false;
        Globals.changePasswd = true;
        Globals.ispasssetReq = false;
        Globals.MenuItems.Clear();
        // -1 means no game chosen; KenoTests checks that Exit puts this value back.
        Globals.CurrentGameNumber = -1;
        Globals.machine = 0;
        MenuScript.boolSetupLeftPanel = false;
        NullRequest.counterTime = 0;
        NullRequest.krdbTimeOut = 0;
        Program.RegisterScenes();
        // One frame after loading runs the start-up of the scene's scripts, so tests can type into
        // its fields at once.
        Runner.LoadFirstScene(LoginScene.Name);
        Runner.Frame(1f / 30f);
    }

    // Runs frames (each of seconds of game time) until the condition holds, for at most 10 s.
    protected static void Until(Func<bool> condition, float seconds = 1f / 30f)
    {
        // The deadline is wall-clock time, because the server answers on its own threads in real
        // time whatever game time the frames add.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!condition() && DateTime.Now < end)
        {
            Runner.Frame(seconds);
            // The short sleep gives the server's threads time to answer between frames.
            Thread.Sleep(2);
        }
        // The condition is checked once more, so a deadline that passes fails the test here
        // instead of letting it continue.
        Assert.True(condition());
    }

    // Moves the client's clock forward to at most `seconds` before a draw of the server's schedule.
    protected void SecondsBeforeDraw(int seconds)
    {
        int interval = Server.Settings.drawIntervalSeconds;
        double now = Globals.GetServerTime().TimeOfDay.TotalSeconds;
        // Adds the seconds that bring the time of day to interval - seconds past a multiple of the
        // interval; e.g. interval 60, seconds 15, now 50: (60-15-50) % 60 = -5, +60 = 55, % 60 =
        // 55, and 50 + 55 = 105 sits 15 s before 120; the outer + interval and % interval keep the
        // result in 0..interval-1 when the inner value is negative, and Ceiling rounds any
        // fraction forward.
        Globals.ServerTimeDiff += (int)Math.Ceiling(((interval - seconds - now % interval) % interval + interval) % interval);
    }

    protected static void Click(string name)
    {
        Runner.Click(Program.Find(name), PointerEventData.InputButton.Left);
    }

    protected static void Type(string name, string text)
    {
        Program.Type(Program.Find(name).GetComponent<InputField>(), text);
    }

    protected static string Shown(string name)
    {
        return Program.Find(name).GetComponent<Text>().text;
    }

    protected static bool Active(string name)
    {
        // True only while GameObject.Find returns an object for the path; paths such as
        // CanvasMenu/PanelList/MenuElement(Clone) name a child under its parents.
        return GameObject.Find(name) != null;
    }

    protected static void LogIn(string user, string password)
    {
        Type("USERNAME", user);
        Type("PASSWORD", password);
        Click("ButtonLogin");
    }

    // player1 logged in, the menu group's games shown.
    protected static void OpenGroup(string group)
    {
        LogIn("player1", "1234");
        // The first cloned menu element shows that the menu list has been filled from the server's
        // answer.
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        Click(group);
        Until(() => Active("GamesMain"));
    }

    protected string Money(string user)
    {
        // The server's balance is formatted with the client's own formatting, so it compares with
        // the Balance text character for character.
        return Globals.ConvertToDisplayMoney(Server.FindUser(user).balance);
    }

    // Console.Out is the synchronized writer around ServerLog; its lock keeps the server's threads out while reading.
    protected string Log()
    {
        lock (Console.Out)
            return ServerLog.ToString();
    }

    protected bool Logged(string pattern)
    {
        // Patterns are regular expressions: the \b in "op 1\b" keeps op 12 or op 10 from matching.
        return Regex.IsMatch(Log(), pattern);
    }
}

public class LoginJobTests : HostSession
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LogIn_ShowsTheMenuGroupsAndTheServersBalance(bool pressEnter)
    {
        Type("USERNAME", "player1");
        Type("PASSWORD", "1234");
        // Return and the login button must lead to the same login.
        if (pressEnter)
            Runner.PressKey(KeyCode.Return);
        else
            Click("ButtonLogin");

        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
        // Lines starting "<-" are requests the server received: the game login, the KRDB login and
        // op 1.
        Assert.True(Logged(@"<- 3 LOGIN player1") && Logged(@"<- 1 KRDB_LOGIN player1") && Logged(@"<- 56 op 1\b"));
        Assert.False(Active("CanvasLogin"));
        Assert.Equal(Money("player1"), Shown("Balance"));
        Assert.Equal(Server.FindUser("player1").machine.ToString(), Shown("UserIdText"));
        // The panel's texts must equal the server's menu names in the same order.
        Assert.Equal(Server.Settings.menus.Select(m => m.name), GameObject.Find("PanelList").GetComponentsInChildren<Text>().Select(t => t.text));
    }

    [Theory]
    [InlineData("player1", "", "Enter a UserName and Password")]
    [InlineData("player1", "9999", "Invalid Password")]
    public void RefusedLogIn_ShowsWhyAndNoMenu(string user, string password, string message)
    {
        LogIn(user, password);
        Until(() => Active("MsgBox(Clone)"));

        Assert.Contains(message, Shown("MsgBox(Clone)/Panel/Message"));
        // The message box closes by itself; the menu must still be absent afterwards.
        Until(() => !Active("MsgBox(Clone)"));
        Assert.False(Active("CanvasMenu"));
        Assert.False(Globals.isLoggedIn);
    }

    [Fact]
    public void LogIn_WithTheServerOffline_ShowsTheConnectionFailed()
    {
        // Binding to port 0 takes a free port, and stopping the listener releases it, so nothing
        // listens there when the client connects.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        PointAt(closed, closed);
        // The scene is rebuilt so the client starts over with the closed port.
        NewSession();

        LogIn("player1", "1234");
        Until(() => Active("MsgBox(Clone)"));

        Assert.Equal("Connection Failed...", Shown("MsgBox(Clone)/Panel/Message"));
        Assert.False(Active("CanvasMenu"));
    }

    [Fact]
    public void FlaggedUser_SetsANewPassword_ThatTheNextLogInTakes()
    {
        LogIn("player2", "1111");
        // player2 is sent to the password screen instead of the menu.
        Until(() => Active("CanvasSetPassword"));
        Assert.False(Active("CanvasMenu"));

        Type("OldPassword", "1111");
        Type("NewPassword", "2222");
        Click("ButtonChange");
        Until(() => Active("CanvasMenu") && !Active("CanvasSetPassword"));
        // The stored password must start with the new one typed.
        Assert.StartsWith("2222", Server.FindUser("player2").password);

        // A new client session: the second login with the new password must go straight to the
        // menu.
        NewSession();
        LogIn("player2", "2222");
        Until(() => Active("CanvasMenu"));
        Assert.False(Active("CanvasSetPassword"));
    }
}

public class MenuJobTests : HostSession
{
    public MenuJobTests()
    {
        // A group of games of two types: what is sent follows the game chosen.
        List<Game> games = Server.Settings.menus.SelectMany(m => m.games).ToList();
        // The added group mixes KNT1 and TDT1, so the requests sent on a click can be checked per
        // game type.
        Server.Settings.menus.Add(new Menu { name = "TIMER GAMES", games = games.Where(g => g.lt_code == "KNT1" || g.lt_code == "TDT1").ToList() });
        LogIn("player1", "1234");
        Until(() => Active("CanvasMenu/PanelList/MenuElement(Clone)"));
    }

    [Fact]
    public void MenuGroup_ShowsItsGamesByCode_AndAGameLoadsItsSceneWithItsData()
    {
        Click("TIMER GAMES");
        Until(() => Active("GamesMain"));
        Assert.True(Logged(@"<- 56 op 3\b"));
        // The buttons are named after the game codes, each with a trailing space, in this order.
        Assert.Equal(new[] { "KNT1 ", "TDT1 " }, GameObject.Find("GamesMain").GetComponentsInChildren<Button>().Select(b => b.name));

        Click("TDT1");
        Until(() => SceneManager.GetActiveScene().name == LoginScene.ThreeDice);
        // Every op that loads the game must have gone out with its code.
        foreach (int op in new[] { 7, 6, 5, 12, 10 })
            Assert.True(Logged(@"<- 56 op " + op + " TDT1"), "op " + op);
        Assert.Equal(1, Globals.CurrentGameNumber);
        // The three dice game's board has 52 buttons, and one level per level limit in the
        // server's settings.
        Assert.Equal(52, Globals.NumberOfButtons);
        Assert.Equal(Server.Settings.levelLimits.Count, Globals.NumberOfLevels);
        Assert.True(Globals.DrawTimeArray.GetLength(0) > 0);
    }

    [Fact]
    public void Report_AsksForATicket_AndOpensItsPageInTheBrowser()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string opened = Path.Combine(folder, "opened");
        string browser = Path.Combine(folder, "firefox");
        // A shell script put first on PATH under the browser's name writes the arguments it is
        // called with into the opened file.
        File.WriteAllText(browser, "#!/bin/sh\necho \"$*\" > " + opened + "\n");
        File.SetUnixFileMode(browser, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
        try
        {
            Click("UserId");
            Click("ButtonReport");
            // Waits until the script has run and written something.
            Until(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0);

            // The ticket number is taken from the server's log line, so the expected page address
            // uses the ticket the server actually issued.
            string ticket = Regex.Match(Log(), @"report ticket (\d+)").Groups[1].Value;
            Assert.Equal(Globals.ReportLink + "play?playerId=1001&&nsec=" + ticket, File.ReadAllText(opened).Trim());
        }
        finally
        {
            // PATH is restored and the folder deleted even when an assertion fails, so later tests
            // start the real browser lookup.
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void KeepAlive_GoesOutEvery55Seconds()
    {
        // 54 one-second frames: neither the keep-alive nor the null request may have gone out yet.
        for (int second = 0; second < 54; second++)
            Runner.Frame(1f);
        Assert.False(Logged(@"<- 15 keep-alive") || Logged(@"<- 59 null request"));

        // One-second frames again; both requests must appear soon after the 55th second.
        Until(() => Logged(@"<- 15 keep-alive") && Logged(@"<- 59 null request"), 1f);
    }

    [Fact]
    public void ServerMessages_ChangeTheBalanceAndLimitShown()
    {
        Server.SetDebitLimit("player1", 20000);
        // Each step waits until the display matches the server before the next message is sent, so
        // the messages are checked one at a time in order.
        Until(() => Shown("Balance") == Money("player1"));
        Assert.Equal(20000, Globals.MaxDebitBalance);

        Server.SetDebitLimit("player1", 15000, true);
        Until(() => Shown("Balance") == Money("player1"));
        Assert.Equal(15000, Globals.MaxDebitBalance);

        Server.Debit("player1", 100);
        Until(() => Shown("Balance") == Money("player1"));

        Server.Credit("player1", 250);
        Until(() => Shown("Balance") == Money("player1"));
        Assert.Equal("15150.00", Shown("Balance"));
    }
}

public class ShutdownJobTests : HostSession
{
    // The host itself, fed typed commands: logging out quits the program.
    [Fact]
    public void LogOut_EndsTheHost()
    {
        // NewSession is not used: Main builds its own scenes, so only the runner and the settings
        // flag are reset.
        Runner.Reset();
        Globals.fileread = false;
        TextReader stdin = Console.In;
        // Standard input carries the commands Main reads: type into a field, click a named object,
        // wait, then log out from the user menu.
        Console.SetIn(new StringReader("type USERNAME player1\ntype PASSWORD 1234\nclick ButtonLogin\nwait 1\nclick UserId\nclick ButtonLogout\n"));
        try
        {
            // Main runs on another thread so the test can stop waiting after 20 s instead of
            // hanging.
            Task<int> host = Task.Run(() => Program.Main(new string[0]));

            Assert.True(host.Wait(TimeSpan.FromSeconds(20)));
            // Exit code 0, with a quit request from the runner and no logged-in user, shows that
            // logging out ended the program.
            Assert.Equal(0, host.Result);
            Assert.True(Runner.QuitRequested);
            Assert.False(Globals.isLoggedIn);
        }
        finally
        {
            Console.SetIn(stdin);
        }
    }
}
