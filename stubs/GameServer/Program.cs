// Stand-in game server and KRDB server: the console start. Runs with settings.json beside the program (or the
// path given) until it is killed; it takes the operator's commands typed on its console (Operator.cs).
using System;
using System.IO;
using System.Threading;

namespace StandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            GameServer server = new GameServer();
            server.Start(path);
            server.ServeUpdates(server.Settings.updatePort);
            string line;
            while ((line = Console.ReadLine()) != null)
                server.Command(line);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
