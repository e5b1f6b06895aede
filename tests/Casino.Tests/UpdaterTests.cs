using System.IO.Compression;
using System.Reflection;
using Host;
using Host.Scenes;
using StandIn;
using UnityEngine;
using Xunit;

namespace Casino.Tests;

// The updater (CasinoVersionCheck) as the host starts it with one argument, run from <temp>/Install: the zip comes
// from the server stand-in into <temp>/Casino.zip and is unpacked into <temp>.
public class UpdaterTests : HostSession, IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly string cwd = Directory.GetCurrentDirectory();
    readonly SynchronizationContext context = SynchronizationContext.Current;

    public UpdaterTests()
    {
        // The port passed here is 0 and the link is built from UpdatePort afterwards, so it uses
        // whatever port the server reports.
        Serve(Server);
        // Install is created inside the temp folder, so anything the updater writes one level up
        // lands in the folder itself, where the tests look for Casino/ and Casino.zip.
        Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(folder, "Install")).FullName);
    }

    void IDisposable.Dispose()
    {
        // The session is disposed first, then the synchronization context and working directory
        // captured at construction are put back. The working directory is moved out before the
        // delete because it lies inside the folder being removed.
        Dispose();
        SynchronizationContext.SetSynchronizationContext(context);
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(folder, true);
    }

    static void Serve(GameServer server)
    {
        server.ServeUpdates(0);
        // Rewrites the link on every entry, so a second server started later can take over by
        // calling Serve again.
        foreach (Globals.SocketInfo socket in Globals.socketList)
            socket.updateLink = "http://127.0.0.1:" + server.UpdatePort + "/download";
    }

    static void StartUpdater()
    {
        Runner.Reset();
        Program.RegisterScenes();
        Runner.LoadFirstScene(UpdaterScene.Name);
    }

    static string Message()
    {
        return Shown("MsgBox/DownloadMsg");
    }

    static bool Downloading()
    {
        string progress = Shown("MsgBox/ProgressText");
        // "100%" is excluded so that this is true only mid-transfer, not once the bar is full.
        return progress.EndsWith("%") && progress != "100%";
    }

    // The updater's download is over (done, failed or cancelled).
    static bool Busy()
    {
        // Reads the private webClient field by reflection and returns WebClient.IsBusy, so
        // Until(() => !Busy()) waits for the transfer to stop.
        CasinoVersionCheck check = GameObject.Find("Canvas").GetComponent<CasinoVersionCheck>();
        return ((System.Net.WebClient)typeof(CasinoVersionCheck).GetField("webClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check)).IsBusy;
    }

    string Zip()
    {
        return Path.Combine(folder, "Casino.zip");
    }

    [Fact]
    public void Update_DownloadsWithProgress_UnpacksBesideTheInstaller_ThenFailsToStartCasinoExe()
    {
        string outside = "../" + Path.GetFileName(folder) + ".txt";
        // The served zip is copied and an entry named "../<tempfolder>.txt" is added, whose path
        // climbs out of the unpack folder. leaveOpen keeps the MemoryStream usable, and ToArray
        // runs only after the archive is disposed, so the saved bytes include the new entry.
        MemoryStream zip = new MemoryStream();
        zip.Write(Server.UpdateZip);
        using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Update, true))
        using (StreamWriter entry = new StreamWriter(archive.CreateEntry(outside).Open()))
            entry.Write("outside the folder");
        Server.UpdateZip = zip.ToArray();

        StartUpdater();
        HashSet<string> shown = new HashSet<string>();
        Until(() =>
        {
            // Polls every 0.1 and keeps each distinct progress/message pair. More than five "%"
            // entries proves the progress text changed during the download.
            shown.Add(Shown("MsgBox/ProgressText") + " " + Message());
            return Message().EndsWith("https://casino.example/");
        }, 0.1f);

        Assert.True(shown.Count(s => s.EndsWith("% New Version Updating.....")) > 5);
        Assert.Equal("the casino terminal, new version (stand-in)\n", File.ReadAllText(Path.Combine(folder, "Casino/Casino.exe")));
        Assert.Equal(256 * 1024, new FileInfo(Path.Combine(folder, "Casino/Casino_Data/data.bin")).Length);
        // Nothing may be unpacked at the folder root or be named after the installer; the new
        // build must sit under Casino/.
        Assert.False(File.Exists(Path.Combine(folder, "Install.exe")) || File.Exists(Path.Combine(folder, "Install_Data/data.bin")));
        Assert.False(File.Exists(Path.Combine(folder, outside)));
        Assert.StartsWith("Download Completed. Update is in progress, Please wait !!!", Message());
        // The unpacked Casino.exe is a text file, so starting it fails and the box ends with the
        // manual-install message instead of quitting.
        Assert.EndsWith("Error in auto-update. Please Install Casino manually from \nhttps://casino.example/", Message());
        Assert.False(Runner.QuitRequested);
    }

    [Fact]
    public void Cancel_StopsTheDownload_DeletesTheZip_AndQuits()
    {
        StartUpdater();
        // Waits for a percentage below 100% so the cancel hits a running download.
        Until(Downloading);
        Click("Cancel");
        Until(() => Runner.QuitRequested);

        Assert.Equal("Download Canceled Retry", Message());
        Assert.False(File.Exists(Zip()) || Directory.Exists(Path.Combine(folder, "Casino")));
    }

    // The server stops in the middle: the box says the download failed; Retry downloads again from a server that is back.
    [Fact]
    public void FailedDownload_KeepsTheBox_AndRetryDownloadsAgain()
    {
        StartUpdater();
        Until(Downloading);
        // Stopping the server mid-transfer makes the download fail. The test first waits for the
        // client to stop, then for the message; the progress text still shows the partial
        // percentage.
        Server.Stop();
        Until(() => !Busy());
        Until(() => Message() == "Download Failed Retry", 0.1f);
        Assert.True(Downloading());

        GameServer again = new GameServer();
        // A new server, with both ports given as 0, replaces the stopped one; Serve repoints the
        // links before Retry. The finally block stops it even if an assertion fails.
        again.Start(Path.Combine(AppContext.BaseDirectory, "settings.json"), 0, 0);
        try
        {
            Serve(again);
            Click("Retry");
            Until(() => Message().EndsWith("https://casino.example/"), 0.1f);
            Assert.True(File.Exists(Path.Combine(folder, "Casino/Casino.exe")));
        }
        finally
        {
            again.Stop();
        }
    }
}
