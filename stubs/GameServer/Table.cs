// Stand-in game server: the table games (dr_type 'T'), whose dealer opens bets, closes them and draws, each step
// broadcast (222 bets open or closed, then 220 the result), and the pays of a roulette bet by the count of its numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace StandIn
{
    public partial class GameServer
    {
        const ushort BROADCAST_BET_STARTSTOP = 222;

        readonly HashSet<string> closedTables = new HashSet<string>();

        IEnumerable<Game> Tables()
        {
            return Settings.menus.SelectMany(m => m.games).Where(g => g.dr_type[0] == 'T');
        }

        /// <summary>
        /// The dealer opens the table for bets: 222 with 0 to the logged-in clients.
        /// </summary>
        public void OpenTable(string code)
        {
            Game game = FindGame(code);
            lock (sync)
                closedTables.Remove(game.lt_code);
            BroadcastBetStatus(game, 0);
        }

        /// <summary>
        /// The dealer closes the table (222 with -1), draws, credits the table's tickets and broadcasts the result.
        /// </summary>
        public DrawResult CloseTable(string code)
        {
            Game game = FindGame(code);
            DateTime now = DateTime.Now;
            DrawResult result;
            HashSet<User> credited = new HashSet<User>();
            List<Ticket> drawn;
            List<Conn> clients;
            lock (sync)
            {
                closedTables.Add(game.lt_code);
                result = Draw(game, now.Date, now.ToString("HHmmss"));
                drawn = tickets.Where(t => !t.Drawn && t.LtCode == game.lt_code).ToList();
                foreach (Ticket ticket in drawn)
                {
                    Settle(ticket, result);
                    if (ticket.Win > 0)
                        credited.Add(FindUser(ticket.User));
                }
                clients = conns.Where(c => c.User != null && c.Name.StartsWith("game")).ToList();
            }
            BroadcastBetStatus(game, -1);
            Log("server", "table " + game.lt_code + " closed, draw " + ResultText(result));
            SendWinnings(drawn, true);
            foreach (Conn conn in clients)
                SendGame(conn, BROADCAST_RESULT, 0, ResultPayload(game, result), "result " + game.lt_code + " " + ResultText(result));
            foreach (User user in credited)
                SendBalance(user);
            return result;
        }

        // At each draw time every table closes and draws, and opens again half an interval later.
        void DrawTables()
        {
            foreach (Game game in Tables().ToList())
            {
                CloseTable(game.lt_code);
                string code = game.lt_code;
                Background(() =>
                {
                    if (!stop.Token.WaitHandle.WaitOne(Settings.drawIntervalSeconds * 500))
                        OpenTable(code);
                });
            }
        }

        void BroadcastBetStatus(Game game, short status)
        {
            MemoryStream payload = new MemoryStream();
            BinaryWriter w = new BinaryWriter(payload);
            w.Write(Code5(game));
            w.Write(status);
            List<Conn> clients;
            lock (sync)
                clients = conns.Where(c => c.User != null && c.Name.StartsWith("game")).ToList();
            foreach (Conn conn in clients)
                SendGame(conn, BROADCAST_BET_STARTSTOP, 0, payload.ToArray(), game.lt_code + (status == 0 ? " bets open" : " bets closed"));
        }

        // Roulette: a bet on n numbers pays, per unit, the scheme's detail for n when it holds the number drawn. The
        // details come in the order KRDB.Get_Payout_Scheme reads them: 18, 12, 6, (5 on the 38-number wheel,) 4, 3,
        // 2 and 1 numbers.
        static double RouletteWin(int[] numbers, int drawn, Scheme scheme)
        {
            int[] counts = scheme.details.Count == 8 ? new[] { 18, 12, 6, 5, 4, 3, 2, 1 } : new[] { 18, 12, 6, 4, 3, 2, 1 };
            int k = System.Array.IndexOf(counts, numbers.Length);
            return k >= 0 && k < scheme.details.Count && numbers.Contains(drawn) ? scheme.details[k].win_amt : 0;
        }
    }
}
