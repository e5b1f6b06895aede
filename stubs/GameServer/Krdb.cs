// Stand-in game server and KRDB server: the KRDB socket. After the welcome banner: KRDB_LOGIN (1), the database
// calls (tran 56 with an operation code: INIT, GET_GAME, BET_STATUS, PLAYER_LEVEL, LEVEL_LIMIT, SALE, RESULTS,
// WINNING, SCHEME) and the null request (59), which gets no reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace StandIn
{
    public partial class GameServer
    {
        const ushort KRDB_LOGIN = 1, KRDB_TRAN = 56, KRDB_NONEREQ = 59;
        const ushort INIT_KRDB = 1, GET_GAME = 3, GET_BET_STATUS = 4, GET_PLAYER_LEVEL = 5, GET_LEVEL_LIMIT = 6,
            GET_SALE = 7, GET_RESULTS = 10, GET_WINNING = 11, GET_SCHEME = 12;
        const int MAX_FRAME = 60000, RESULT_DRAWS = 50;

        void ServeKrdb(Conn conn)
        {
            SendKrdb(conn, KRDB_LOGIN, Encoding.ASCII.GetBytes(Globals.Welcome_String_Local), "welcome");
            ushort tranType;
            byte[] payload;
            while (Wire.ReadFrame(conn.Stream, out tranType, out payload))
            {
                if (tranType == KRDB_LOGIN)
                    KrdbLogin(conn, payload);
                else if (tranType == KRDB_NONEREQ)
                    Log(conn.Name, "<- 59 null request (no reply)");
                else if (tranType == KRDB_TRAN)
                    KrdbCall(conn, payload);
                else
                    Log(conn.Name, "<- " + tranType + " len " + payload.Length + ": not handled");
            }
        }

        /// <summary>
        /// The reply in frames of at most MAX_FRAME bytes, each but the last with iscontinue 1.
        /// </summary>
        void SendKrdb(Conn conn, ushort tranType, byte[] payload, string text)
        {
            int pos = 0;
            do
            {
                int size = Math.Min(MAX_FRAME, payload.Length - pos);
                byte more = (byte)(pos + size < payload.Length ? 1 : 0);
                try
                {
                    Send(conn, Wire.KrdbFrame(tranType, more, payload.Skip(pos).Take(size).ToArray()), tranType + " len " + size + (more == 1 ? " (continued)" : "") + ": " + text);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    return;
                }
                pos += size;
            }
            while (pos < payload.Length);
        }

        /// <summary>
        /// "Kimaya", time, "Kimaya", login_str with the plain password: i16 0 when user and password are known.
        /// </summary>
        void KrdbLogin(Conn conn, byte[] payload)
        {
            Globals.login_str login = Wire.FromBytes<Globals.login_str>(payload, 16);
            string id = Wire.Text(login.usr_id).Trim();
            Log(conn.Name, "<- 1 KRDB_LOGIN " + id);
            short rc = -1;
            lock (sync)
            {
                User user = FindUser(id);
                if (user != null && Wire.Pad(user.password, 8, '0').SequenceEqual(login.usr_pw))
                {
                    conn.User = user;
                    rc = 0;
                }
            }
            SendKrdb(conn, KRDB_LOGIN, BitConverter.GetBytes(rc), rc == 0 ? "logged in" : "refused");
        }

        void KrdbCall(Conn conn, byte[] payload)
        {
            ushort op = BitConverter.ToUInt16(payload, 0);
            string code = Encoding.ASCII.GetString(payload, 2, Math.Min(4, Math.Max(0, payload.Length - 2)));
            MemoryStream reply = new MemoryStream();
            BinaryWriter w = new BinaryWriter(reply);
            string text;
            lock (sync)
            {
                User user = conn.User;
                Game game = FindGame(code);
                if (user == null)
                {
                    w.Write((short)-1);
                    text = "not logged in";
                }
                else if (op == INIT_KRDB)
                    text = Init(w, user);
                else if (op == GET_GAME)
                    text = GetGames(w, payload);
                else if (op == GET_WINNING)
                    text = GetWinning(w, BitConverter.ToInt32(payload, 4));
                else if (game == null)
                {
                    w.Write((short)-1);
                    text = "unknown game " + code;
                }
                else if (op == GET_BET_STATUS)
                {
                    w.Write((short)(closedTables.Contains(game.lt_code) ? -1 : 0));
                    text = closedTables.Contains(game.lt_code) ? "closed" : "open";
                }
                else if (op == GET_PLAYER_LEVEL)
                {
                    string level;
                    if (playerLevels.TryGetValue(user.id + "/" + game.lt_code, out level))
                    {
                        w.Write((short)0);
                        w.Write(Encoding.ASCII.GetBytes(level));
                    }
                    else
                        w.Write((short)-1);
                    text = level == null ? "no level" : "level " + level;
                }
                else if (op == GET_LEVEL_LIMIT)
                    text = GetLevelLimits(w, game);
                else if (op == GET_SALE)
                    text = GetSale(w, user, game);
                else if (op == GET_RESULTS)
                    text = GetResults(w, game, payload);
                else if (op == GET_SCHEME)
                    text = GetScheme(w, game);
                else
                {
                    w.Write((short)-1);
                    text = "not handled";
                }
            }
            Log(conn.Name, "<- 56 op " + op + (op == INIT_KRDB || op == GET_GAME || op == GET_WINNING ? "" : " " + code));
            SendKrdb(conn, KRDB_TRAN, reply.ToArray(), "op " + op + ": " + text);
        }

        /// <summary>
        /// i16 number of menus; per menu krdb_menu and its krdb_menu_item records; then i16 0, f64 balance, f64 debit limit.
        /// </summary>
        string Init(BinaryWriter w, User user)
        {
            w.Write((short)Settings.menus.Count);
            foreach (Menu menu in Settings.menus)
            {
                w.Write(Wire.ToBytes(new KRDB.krdb_menu { menu_name = Wire.Pad(menu.name, 30, ' '), nDetail = (short)menu.games.Count }));
                foreach (Game game in menu.games)
                    w.Write(Wire.ToBytes(new KRDB.krdb_menu_item { lt_code = Code5(game), lt_type = (byte)game.lt_type[0], dr_type = (byte)game.dr_type[0], isrolling = game.isrolling, totalno = game.totalno, combination = game.combination }));
            }
            w.Write((short)0);
            w.Write(user.balance);
            w.Write(user.debitLimit);
            return Settings.menus.Count + " menus, balance " + user.balance + ", debit limit " + user.debitLimit;
        }

        /// <summary>
        /// i16 0, i16 number of games; per game Globals.lottery and, for a timer game, i16 n and n draw times "HHmmss":
        /// from the last draw before now on, at most 1240, within today.
        /// </summary>
        string GetGames(BinaryWriter w, byte[] payload)
        {
            int count = BitConverter.ToInt16(payload, 2);
            List<Game> games = new List<Game>();
            for (int i = 0; i < count; i++)
            {
                Game game = FindGame(Encoding.ASCII.GetString(payload, 4 + i * 5, 5));
                if (game != null)
                    games.Add(game);
            }
            w.Write((short)0);
            w.Write((short)games.Count);
            int interval = Settings.drawIntervalSeconds;
            List<string> times = new List<string>();
            for (int t = (int)DateTime.Now.TimeOfDay.TotalSeconds / interval * interval; t < 86400 && times.Count < 1240; t += interval)
                times.Add(TimeSpan.FromSeconds(t).ToString("hhmmss"));
            foreach (Game game in games)
            {
                w.Write(Wire.ToBytes(new Globals.lottery { lt_code = Code5(game), lt_type = Wire.Pad(game.lt_type, 1, ' '), dr_type = Wire.Pad(game.dr_type, 2, ' '), lt_name = Wire.Pad(game.lt_name, 30, ' ') }));
                if (game.dr_type[0] == 'F')
                {
                    w.Write((short)times.Count);
                    foreach (string time in times)
                        w.Write(Encoding.ASCII.GetBytes(time));
                }
            }
            return string.Join(",", games.Select(g => g.lt_code)) + (times.Count > 0 ? ", draws from " + times[0] : "");
        }

        /// <summary>
        /// i16 0, i16 number of levels; per level 7 × (minimum, maximum) as 7-byte right-aligned text.
        /// </summary>
        string GetLevelLimits(BinaryWriter w, Game game)
        {
            List<LevelLimit> levels = Settings.levelLimits.Take(game.levels > 0 ? game.levels : Settings.levelLimits.Count).ToList();
            w.Write((short)0);
            w.Write((short)levels.Count);
            foreach (LevelLimit level in levels)
                for (int k = 0; k < 7; k++)
                {
                    w.Write(Encoding.ASCII.GetBytes(level.min[k].ToString().PadLeft(7)));
                    w.Write(Encoding.ASCII.GetBytes(level.max[k].ToString().PadLeft(7)));
                }
            return levels.Count + " levels";
        }

        /// <summary>
        /// The user's stakes on the game's next draw: i16 n, n × (4-byte spot, 7-byte amount); the spot of a roulette
        /// bet is RouletteManager's code for its numbers, of other bets the bet as sent.
        /// </summary>
        string GetSale(BinaryWriter w, User user, Game game)
        {
            Dictionary<string, int> stakes = new Dictionary<string, int>();
            List<Ticket> open = tickets.Where(t => !t.Drawn && t.User == user.id && t.LtCode == game.lt_code).ToList();
            string next = open.Select(t => t.Date.ToString("yyyyMMdd") + t.DrawTime).DefaultIfEmpty().Min();
            foreach (Ticket ticket in open.Where(t => t.Date.ToString("yyyyMMdd") + t.DrawTime == next))
                foreach (TicketRecord record in ticket.Records)
                {
                    string spot = record.MatchPattern;
                    if (game.lt_type[0] == 'R')
                    {
                        int index = RouletteManager.roulette_index(record.Numbers.Length, record.Numbers);
                        if (index < 0)
                            continue;
                        spot = index.ToString();
                    }
                    int amount;
                    stakes.TryGetValue(spot, out amount);
                    stakes[spot] = amount + record.Qty;
                }
            w.Write((short)stakes.Count);
            foreach (KeyValuePair<string, int> stake in stakes)
            {
                w.Write(Wire.Pad(stake.Key, 4, ' '));
                w.Write(Encoding.ASCII.GetBytes(stake.Value.ToString().PadLeft(7)));
            }
            return stakes.Count + " stakes";
        }

        /// <summary>
        /// i16 number of records, lt_code[5], b_date, then the records (krdb_getResults) of the game's last draws on
        /// that date, oldest first.
        /// </summary>
        string GetResults(BinaryWriter w, Game game, byte[] payload)
        {
            Globals.b_date date = Wire.FromBytes<Globals.b_date>(payload, 6);
            List<DrawResult> draws = results.Where(r => r.LtCode == game.lt_code && r.Date.Day == date.day && r.Date.Month == date.month && r.Date.Year == date.year).ToList();
            draws = draws.Skip(Math.Max(0, draws.Count - RESULT_DRAWS)).ToList();
            List<Globals.krdb_getResults> records = draws.SelectMany(r => r.Records).ToList();
            w.Write((short)records.Count);
            w.Write(Code5(game));
            w.Write(Wire.ToBytes(date));
            foreach (Globals.krdb_getResults record in records)
                w.Write(Wire.ToBytes(record));
            return draws.Count + " draws, " + records.Count + " records";
        }

        /// <summary>
        /// krdb_winnig_result_header (i16 n) and n krdb_winnig_result_detail (ticket, its winnings).
        /// </summary>
        string GetWinning(BinaryWriter w, int tranNo)
        {
            Ticket ticket = tickets.FirstOrDefault(t => t.TranNo == tranNo);
            w.Write(Wire.ToBytes(new KRDB.krdb_winnig_result_header { nDetail = (short)(ticket == null ? 0 : 1) }));
            if (ticket != null)
                w.Write(Wire.ToBytes(new KRDB.krdb_winnig_result_detail { srv_trno = (uint)tranNo, winning = ticket.Win }));
            return "ticket " + tranNo + (ticket == null ? " unknown" : " wins " + ticket.Win);
        }

        /// <summary>
        /// krdb_win_struct_hdr (no leading return code), then its krdb_win_struct_detail records.
        /// </summary>
        string GetScheme(BinaryWriter w, Game game)
        {
            Scheme scheme = SchemeOf(game);
            w.Write(Wire.ToBytes(new Globals.krdb_win_struct_hdr { ndetail = (short)scheme.details.Count, mrp = scheme.mrp }));
            foreach (SchemeDetail detail in scheme.details)
                w.Write(Wire.ToBytes(new Globals.krdb_win_struct_detail { win_amt = detail.win_amt, nprizes = Wire.Pad(detail.nprizes, 2, ' '), nres = Wire.Pad(detail.nres, 2, ' ') }));
            return "mrp " + scheme.mrp + ", " + scheme.details.Count + " pays";
        }
    }
}
