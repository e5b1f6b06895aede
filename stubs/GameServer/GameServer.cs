// Stand-in game server and KRDB server, on 127.0.0.1. This file: start and stop, the state tests read, the game
// server's socket (welcome, login, password change, sale, player level, report ticket, keep-alive), the draws and
// the balance and limit messages. Every request and reply is logged to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    public class Ticket
    {
        public int TranNo;
        public string User;
        public string LtCode;
        public DateTime Date;
        /// <summary>
        /// "HHmmss" of the draw; for a spin game, the time of the spin.
        /// </summary>
        public string DrawTime;
        public List<TicketRecord> Records = new List<TicketRecord>();
        public double Stake;
        public double Win;
        public bool Drawn;
    }

    public class TicketRecord
    {
        /// <summary>
        /// The bet as sent (sale_details2.match_pattern); for R and K the count of numbers.
        /// </summary>
        public string MatchPattern;
        /// <summary>
        /// The numbers of an R or K record.
        /// </summary>
        public int[] Numbers;
        public int Qty;
        public double Win;
    }

    public class DrawResult
    {
        public string LtCode;
        public DateTime Date;
        public string DrawTime;
        public List<Globals.krdb_getResults> Records = new List<Globals.krdb_getResults>();
        /// <summary>
        /// The drawn numbers a bet number is matched against (none for card and scratch games).
        /// </summary>
        public int[] Numbers;
        /// <summary>
        /// A jackpot game's multiplier (1x to 4x) less one: the broadcast repeats the first record this many times more,
        /// as the client counts it.
        /// </summary>
        public int Jackpot;
    }

    public partial class GameServer
    {
        const ushort WELCOME = 1, LOGIN = 3, CHG_PW = 6, NONE_REQUEST = 15, SALETRAN = 128, SET_LIMIT_BYSVR = 141,
            SET_ONLN_AMT = 151, IMMD_BALANCE_AMT = 152, SET_LIMIT_BYSVR4S = 170, SET_PLAYER_LEVEL = 216,
            BROADCAST_RESULT = 220, WEB_TRAN_TYPE = 225;
        const int INVALID_USER = -4, INVALID_PASSWORD = -5, OPERATION_FAIL = -1, INVALID_DRAWTIME = -4,
            INVALID_LOTTERY = -5, OUTLET_DRAMT_EXCEED = -7;

        class Conn
        {
            public string Name;
            public TcpClient Socket;
            public NetworkStream Stream;
            public User User;
        }

        public Settings Settings { get; private set; }
        public int GamePort { get; private set; }
        public int KrdbPort { get; private set; }

        readonly object sync = new object();
        readonly List<Conn> conns = new List<Conn>();
        readonly List<Ticket> tickets = new List<Ticket>();
        readonly List<DrawResult> results = new List<DrawResult>();
        readonly Dictionary<string, string> playerLevels = new Dictionary<string, string>();
        readonly Random random = new Random();
        TcpListener gameListener, krdbListener;
        CancellationTokenSource stop;
        int nextTranNo = 1000, nextReportNo = 5000, connCount;

        public IReadOnlyList<User> Users { get { return Settings.users; } }

        public List<Ticket> Tickets
        {
            get { lock (sync) return tickets.ToList(); }
        }

        public List<DrawResult> Results
        {
            get { lock (sync) return results.ToList(); }
        }

        public User FindUser(string id)
        {
            return Settings.users.FirstOrDefault(u => u.id == id);
        }

        public void Start(string settingsPath)
        {
            Settings settings = Settings.Load(settingsPath);
            Start(settingsPath, settings.gamePort, settings.krdbPort);
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the given ports (0: a free port; GamePort and KrdbPort tell which) and starts the
        /// draws of the timer games.
        /// </summary>
        public void Start(string settingsPath, int gamePort, int krdbPort)
        {
            Settings = Settings.Load(settingsPath);
            stop = new CancellationTokenSource();
            gameListener = new TcpListener(IPAddress.Loopback, gamePort);
            gameListener.Start();
            krdbListener = new TcpListener(IPAddress.Loopback, krdbPort);
            krdbListener.Start();
            GamePort = ((IPEndPoint)gameListener.LocalEndpoint).Port;
            KrdbPort = ((IPEndPoint)krdbListener.LocalEndpoint).Port;
            Background(() => Accept(gameListener, "game", ServeGame));
            Background(() => Accept(krdbListener, "krdb", ServeKrdb));
            Background(DrawLoop);
            Log("server", "game server on 127.0.0.1:" + GamePort + ", KRDB on 127.0.0.1:" + KrdbPort + ", timer draws every " + Settings.drawIntervalSeconds + " s");
        }

        public void Stop()
        {
            stop.Cancel();
            gameListener.Stop();
            krdbListener.Stop();
            lock (sync)
            {
                foreach (Conn conn in conns)
                    conn.Socket.Close();
                conns.Clear();
            }
            Log("server", "stopped");
        }

        static void Background(ThreadStart start)
        {
            new Thread(start) { IsBackground = true }.Start();
        }

        void Accept(TcpListener listener, string kind, Action<Conn> serve)
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient socket;
                try
                {
                    socket = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Conn conn = new Conn { Name = kind + "#" + Interlocked.Increment(ref connCount), Socket = socket, Stream = socket.GetStream() };
                lock (sync)
                    conns.Add(conn);
                Log(conn.Name, "connected from " + socket.Client.RemoteEndPoint);
                Background(() =>
                {
                    try
                    {
                        serve(conn);
                    }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                    {
                    }
                    lock (sync)
                        conns.Remove(conn);
                    socket.Close();
                    Log(conn.Name, "closed");
                });
            }
        }

        static readonly object logLock = new object();

        static void Log(string who, string text)
        {
            lock (logLock)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + who + " " + text);
        }

        void Send(Conn conn, byte[] frame, string text)
        {
            lock (conn)
                conn.Stream.Write(frame, 0, frame.Length);
            Log(conn.Name, "-> " + text);
        }

        void SendGame(Conn conn, ushort tranType, int srvTrno, byte[] payload, string text)
        {
            try
            {
                Send(conn, Wire.GameFrame(tranType, srvTrno, 0, payload), tranType + " len " + payload.Length + " srv_trno " + srvTrno + ": " + text);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        Game FindGame(string code)
        {
            code = code.Trim('\0', ' ');
            return Settings.menus.SelectMany(m => m.games).FirstOrDefault(g => g.lt_code == code);
        }

        static byte[] Code5(Game game)
        {
            return Wire.Pad(game.lt_code, 5, ' ');
        }

        Scheme SchemeOf(Game game)
        {
            Scheme scheme;
            if (Settings.schemes.TryGetValue(game.lt_code, out scheme) || Settings.schemes.TryGetValue(game.lt_type, out scheme))
                return scheme;
            return new Scheme { mrp = 1, pay = 0, details = new List<SchemeDetail>() };
        }

        static byte[] DateBytes(DateTime date)
        {
            return Wire.ToBytes(new Globals.b_date { day = (byte)date.Day, month = (byte)date.Month, year = (short)date.Year });
        }

        #region Game server socket

        void ServeGame(Conn conn)
        {
            List<byte> welcome = new List<byte>(Encoding.ASCII.GetBytes(Globals.Welcome_String_Local));
            welcome.AddRange(Wire.ToBytes(new Globals.timeval { tv_sec = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() }));
            welcome.AddRange(Wire.ToBytes(new Globals.timezone { tz_minuteswest = -(int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes }));
            welcome.AddRange(Wire.ToBytes(new Globals.Version { MajorVer = Settings.majorVersion, MinorVer = Settings.minorVersion }));
            SendGame(conn, WELCOME, 0, welcome.ToArray(), "welcome, server time, time zone, version " + Settings.majorVersion + "." + Settings.minorVersion);
            ushort tranType;
            byte[] payload;
            while (Wire.ReadFrame(conn.Stream, out tranType, out payload))
            {
                switch (tranType)
                {
                    case LOGIN:
                        Login(conn, payload);
                        break;
                    case CHG_PW:
                        ChangePassword(conn, payload);
                        break;
                    case SALETRAN:
                        Sale(conn, payload);
                        break;
                    case SET_PLAYER_LEVEL:
                        SetPlayerLevel(conn, payload);
                        break;
                    case WEB_TRAN_TYPE:
                        Log(conn.Name, "<- 225 report ticket");
                        int reportNo = Interlocked.Increment(ref nextReportNo);
                        SendGame(conn, WEB_TRAN_TYPE, reportNo, BitConverter.GetBytes((uint)reportNo), "report ticket " + reportNo);
                        break;
                    case NONE_REQUEST:
                        Log(conn.Name, "<- 15 keep-alive");
                        SendGame(conn, NONE_REQUEST, 0, new byte[0], "keep-alive");
                        break;
                    default:
                        Log(conn.Name, "<- " + tranType + " len " + payload.Length + ": not handled");
                        break;
                }
            }
        }

        void Login(Conn conn, byte[] payload)
        {
            Globals.login_str login = Wire.FromBytes<Globals.login_str>(payload, 0);
            string id = Wire.Text(login.usr_id).Trim();
            Log(conn.Name, "<- 3 LOGIN " + id);
            byte[] reply = new byte[6];
            int srvTrno = 0;
            lock (sync)
            {
                User user = FindUser(id);
                if (user == null)
                    srvTrno = INVALID_USER;
                else if (!Wire.EncryptPassword(Wire.Pad(user.password, 8, '0')).SequenceEqual(login.usr_pw))
                    srvTrno = INVALID_PASSWORD;
                else
                {
                    conn.User = user;
                    reply[0] = (byte)'W';
                    reply[1] = (byte)(user.mustChangePassword ? '0' : '1');
                    BitConverter.GetBytes(user.machine).CopyTo(reply, 2);
                }
            }
            SendGame(conn, LOGIN, srvTrno, reply, srvTrno < 0 ? "refused" : "user " + id + ", terminal " + conn.User.machine + (conn.User.mustChangePassword ? ", must change password" : ""));
        }

        void ChangePassword(Conn conn, byte[] payload)
        {
            Client.chgpw_str1 change = Wire.FromBytes<Client.chgpw_str1>(payload, 0);
            string id = Wire.Text(change.usrid).Trim();
            Log(conn.Name, "<- 6 CHG_PW " + id);
            int srvTrno = 0;
            lock (sync)
            {
                User user = FindUser(id);
                if (user == null)
                    srvTrno = INVALID_USER;
                else if (!Wire.EncryptPassword(Wire.Pad(user.password, 8, '0')).SequenceEqual(change.oldpassword))
                    srvTrno = INVALID_PASSWORD;
                else
                {
                    user.password = Wire.DecryptPassword(change.newpassword).TrimEnd('0');   // every check pads with '0' again
                    user.mustChangePassword = false;
                }
            }
            SendGame(conn, CHG_PW, srvTrno, new byte[0], srvTrno < 0 ? "refused" : "password changed");
        }

        void SetPlayerLevel(Conn conn, byte[] payload)
        {
            string code = Encoding.ASCII.GetString(payload, 4, 4);
            string level = Encoding.ASCII.GetString(payload, 8, 2);
            Log(conn.Name, "<- 216 SET_PLAYER_LEVEL " + code + " level " + level);
            if (conn.User != null && level.Trim('\0', ' ').Length > 0)
                lock (sync)
                    playerLevels[conn.User.id + "/" + code] = level;
        }

        #endregion

        #region Sale

        class SaleBlock
        {
            public Game Game;
            public Client.sale_details1 Header;
            public List<TicketRecord> Records = new List<TicketRecord>();
            public int Error;
            public Ticket Ticket;
        }

        void Sale(Conn conn, byte[] payload)
        {
            Client.sale_header sale = Wire.FromBytes<Client.sale_header>(payload, 0);
            int pos = Wire.Size<Client.sale_header>();
            List<SaleBlock> blocks = new List<SaleBlock>();
            for (int b = 0; b < sale.ndetl; b++)
            {
                SaleBlock block = new SaleBlock { Header = Wire.FromBytes<Client.sale_details1>(payload, pos) };
                pos += Wire.Size<Client.sale_details1>();
                block.Game = FindGame(Wire.Text(block.Header.lt_code));
                char type = block.Game == null ? ' ' : block.Game.lt_type[0];
                for (int r = 0; r < block.Header.ndetl; r++)
                {
                    TicketRecord record = new TicketRecord();
                    if (type == 'R' || type == 'K')
                    {
                        Client.sale_details3 det3 = Wire.FromBytes<Client.sale_details3>(payload, pos);
                        pos += Wire.Size<Client.sale_details3>();
                        record.Numbers = new int[det3.nballs];
                        for (int n = 0; n < det3.nballs; n++)
                        {
                            int.TryParse(Encoding.ASCII.GetString(payload, pos, 4).Trim(), out record.Numbers[n]);
                            pos += Wire.Size<Client.sale_details4>();
                        }
                        record.MatchPattern = det3.nballs.ToString().PadRight(4);
                        record.Qty = det3.qty;
                    }
                    else if (type == 'X')
                    {
                        Client.sale_details5 det5 = Wire.FromBytes<Client.sale_details5>(payload, pos);
                        pos += Wire.Size<Client.sale_details5>();
                        record.MatchPattern = "  " + random.Next(1000000).ToString("000000");
                        record.Qty = det5.qty;
                    }
                    else
                    {
                        Client.sale_details2 det2 = Wire.FromBytes<Client.sale_details2>(payload, pos);
                        pos += Wire.Size<Client.sale_details2>();
                        record.MatchPattern = Wire.Text(det2.match_pattern);
                        record.Qty = det2.qty;
                    }
                    block.Records.Add(record);
                }
                blocks.Add(block);
            }
            string drawTimes = string.Join(",", blocks.Select(b => Wire.Text(b.Header.dr_time)));
            Log(conn.Name, "<- 128 SALETRAN " + (conn.User == null ? "(no login)" : conn.User.id) + " " + string.Join(",", blocks.Select(b => Wire.Text(b.Header.lt_code).Trim())) + " draw " + drawTimes + ", " + blocks.Sum(b => b.Records.Count) + " bets: " + string.Join(" ", blocks.SelectMany(b => b.Records).Select(r => r.MatchPattern.Trim() + (r.Numbers == null ? "" : "[" + string.Join("-", r.Numbers) + "]") + "x" + r.Qty)));

            List<Ticket> spins = new List<Ticket>();
            User user = conn.User;
            double tranBal = 0;
            int firstTranNo = 0;
            lock (sync)
            {
                DateTime now = DateTime.Now;
                double stake = 0;
                foreach (SaleBlock block in blocks)
                {
                    if (user == null)
                        block.Error = OPERATION_FAIL;
                    else if (block.Game == null)
                        block.Error = INVALID_LOTTERY;
                    else if (block.Game.dr_type[0] == 'F' && !OpenDrawTime(Wire.Text(block.Header.dr_time), now))
                        block.Error = INVALID_DRAWTIME;
                    else if (block.Game.dr_type[0] == 'T' && closedTables.Contains(block.Game.lt_code))
                        block.Error = INVALID_DRAWTIME;
                    else
                        stake += block.Records.Sum(r => r.Qty) * SchemeOf(block.Game).mrp;
                }
                if (user != null && stake > user.balance)
                    foreach (SaleBlock block in blocks.Where(b => b.Error == 0))
                        block.Error = OUTLET_DRAMT_EXCEED;
                if (blocks.All(b => b.Error == 0))
                {
                    foreach (SaleBlock block in blocks)
                    {
                        bool spin = block.Game.dr_type[0] == 'O';
                        block.Ticket = new Ticket
                        {
                            TranNo = ++nextTranNo,
                            User = user.id,
                            LtCode = block.Game.lt_code,
                            Date = now.Date,
                            DrawTime = spin ? now.ToString("HHmmss") : Wire.Text(block.Header.dr_time),
                            Records = block.Records,
                            Stake = block.Records.Sum(r => r.Qty) * SchemeOf(block.Game).mrp
                        };
                        tickets.Add(block.Ticket);
                        if (spin)
                            spins.Add(block.Ticket);
                    }
                    user.balance -= stake;
                    firstTranNo = blocks.Count > 0 ? blocks[0].Ticket.TranNo : 0;
                }
                if (user != null)
                    tranBal = user.debitLimit - user.balance;
            }
            SendGame(conn, SALETRAN, firstTranNo, SaleReply(sale, blocks, tranBal), firstTranNo > 0 ? "tickets " + string.Join(",", blocks.Select(b => b.Ticket.TranNo)) + ", stake " + blocks.Sum(b => b.Ticket.Stake) + ", balance " + user.balance : "refused: error " + blocks.Select(b => b.Error).FirstOrDefault(e => e != 0));
            if (firstTranNo > 0)
                SendBalance(user);
            foreach (Ticket spin in spins)
            {
                DrawResult result;
                lock (sync)
                {
                    result = Draw(FindGame(spin.LtCode), spin.Date, spin.DrawTime);
                    Settle(spin, result);
                }
                SendWinnings(new[] { spin }, true);
                SendGame(conn, BROADCAST_RESULT, 0, ResultPayload(FindGame(spin.LtCode), result), "spin result " + spin.LtCode + " " + ResultText(result) + ", ticket " + spin.TranNo + " wins " + spin.Win);
                SendWinnings(new[] { spin }, false);
                SendBalance(user);
            }
        }

        /// <summary>
        /// A timer game's draw time "HHmmss" that is on the schedule and still ahead today.
        /// </summary>
        bool OpenDrawTime(string drawTime, DateTime now)
        {
            int h, m, s;
            if (drawTime.Length != 6 || !int.TryParse(drawTime.Substring(0, 2), out h) || !int.TryParse(drawTime.Substring(2, 2), out m) || !int.TryParse(drawTime.Substring(4, 2), out s))
                return false;
            int seconds = h * 3600 + m * 60 + s;
            return seconds % Settings.drawIntervalSeconds == 0 && seconds > now.TimeOfDay.TotalSeconds;
        }

        /// <summary>
        /// sale_result_header, then per block sale_result_header1 and its sale_result_detail records (R and K with
        /// their numbers as sale_result_detail2). A refused bet carries its error number as qty.
        /// </summary>
        byte[] SaleReply(Client.sale_header sale, List<SaleBlock> blocks, double tranBal)
        {
            List<byte> reply = new List<byte>(Wire.ToBytes(new Client.sale_result_header { ndetl = (short)blocks.Count, date = sale.date, tranamt = tranBal }));
            int error = blocks.Select(b => b.Error).FirstOrDefault(e => e != 0);
            foreach (SaleBlock block in blocks)
            {
                reply.AddRange(Wire.ToBytes(new Client.sale_result_header1 { lt_code = block.Header.lt_code, dr_time = block.Header.dr_time, sale_ndetl = (short)block.Records.Count }));
                char type = block.Game == null ? ' ' : block.Game.lt_type[0];
                foreach (TicketRecord record in block.Records)
                {
                    Client.sale_result_detail detail = new Client.sale_result_detail
                    {
                        qty = error != 0 ? error : record.Qty,
                        match_pattern = Wire.Pad(record.MatchPattern, 4, ' '),
                        slno = Wire.Pad(record.MatchPattern, 4, ' '),
                        fno = Wire.Pad("", 8, ' '),
                        srv_trno = block.Ticket == null ? 0 : block.Ticket.TranNo
                    };
                    if (type == 'X')
                    {
                        detail.match_pattern = detail.slno = Wire.Pad("", 4, ' ');
                        detail.fno = Wire.Pad(record.MatchPattern, 8, ' ');
                    }
                    else if ((type == 'C' || type == 'P' || type == 'E') && char.IsDigit(record.MatchPattern[0]))
                        detail.slno[0]++;   // the reader takes 3, 2, 1 for a 1, 2, 3-digit bet, sent as 2, 1, 0
                    else if (type == 'I')
                        detail.slno = Wire.Pad(DiceCode(int.Parse(record.MatchPattern)), 4, ' ');
                    else if (type == 'T')
                        detail.slno = Wire.Pad(BaccaratCode(int.Parse(record.MatchPattern)), 4, ' ');
                    else if (type == 'N')
                        detail.slno = Wire.Pad(CardCode(int.Parse(record.MatchPattern)), 4, ' ');
                    else if (type == 'D' && char.IsDigit(record.MatchPattern[0]))
                        detail.slno[0]++;   // the history reads a Derby bet's kind as 1-8, sent as 0-7
                    if ((type == 'R' || type == 'K') && error == 0)
                        detail.ndetl = (short)record.Numbers.Length;
                    reply.AddRange(Wire.ToBytes(detail));
                    if ((type == 'R' || type == 'K') && error == 0)
                        foreach (int n in record.Numbers)
                            reply.AddRange(Wire.ToBytes(new Client.sale_result_detail2 { slno = Wire.Pad(n.ToString("00"), 4, ' ') }));
                }
            }
            return reply.ToArray();
        }

        #endregion

        #region Draws

        void DrawLoop()
        {
            while (true)
            {
                DateTime now = DateTime.Now;
                int interval = Settings.drawIntervalSeconds;
                DateTime at = now.Date.AddSeconds(((int)now.TimeOfDay.TotalSeconds / interval + 1) * interval);
                TimeSpan wait = at - DateTime.Now;
                if (stop.Token.WaitHandle.WaitOne(wait > TimeSpan.Zero ? wait : TimeSpan.Zero))
                    return;
                while (DateTime.Now < at)
                    Thread.Sleep(1);
                DrawTimers(at);
                DrawTables();
            }
        }

        /// <summary>
        /// Draws every timer game at this draw time, credits the winning tickets, broadcasts the results (220) to the
        /// logged-in clients and sends the new balance (152) to the users credited. Tests call it to draw at once.
        /// </summary>
        public void DrawTimers(DateTime at)
        {
            string drawTime = at.ToString("HHmmss");
            List<KeyValuePair<Game, DrawResult>> drawn = new List<KeyValuePair<Game, DrawResult>>();
            HashSet<User> credited = new HashSet<User>();
            List<Ticket> won = new List<Ticket>();
            List<string> settled = new List<string>();
            List<Conn> clients;
            lock (sync)
            {
                foreach (Game game in Settings.menus.SelectMany(m => m.games).Where(g => g.dr_type[0] == 'F'))
                {
                    DrawResult result = Draw(game, at.Date, drawTime);
                    drawn.Add(new KeyValuePair<Game, DrawResult>(game, result));
                    foreach (Ticket ticket in tickets.Where(t => !t.Drawn && t.LtCode == game.lt_code && t.Date == at.Date && t.DrawTime == drawTime))
                    {
                        Settle(ticket, result);
                        settled.Add("ticket " + ticket.TranNo + " wins " + ticket.Win);
                        if (ticket.Win > 0)
                        {
                            credited.Add(FindUser(ticket.User));
                            won.Add(ticket);
                        }
                    }
                }
                clients = conns.Where(c => c.User != null && c.Name.StartsWith("game")).ToList();
            }
            Log("server", "draw " + drawTime + ": " + string.Join(", ", drawn.Select(d => d.Key.lt_code + " " + ResultText(d.Value))) + (settled.Count > 0 ? "; " + string.Join(", ", settled) : ""));
            SendWinnings(won, true);
            foreach (Conn conn in clients)
                foreach (KeyValuePair<Game, DrawResult> d in drawn)
                    SendGame(conn, BROADCAST_RESULT, 0, ResultPayload(d.Key, d.Value), "result " + d.Key.lt_code + " " + drawTime + " " + ResultText(d.Value));
            SendWinnings(won, false);
            foreach (User user in credited)
                SendBalance(user);
        }

        void Settle(Ticket ticket, DrawResult result)
        {
            Game game = FindGame(ticket.LtCode);
            foreach (TicketRecord record in ticket.Records)
                record.Win = record.Qty * UnitWin(game, record, result);
            ticket.Win = ticket.Records.Sum(r => r.Win);
            ticket.Drawn = true;
            FindUser(ticket.User).balance += ticket.Win;
        }

        /// <summary>
        /// What a record pays per unit against the draw, by the game's rule and scheme.
        /// </summary>
        double UnitWin(Game game, TicketRecord record, DrawResult result)
        {
            Scheme scheme = SchemeOf(game);
            switch (game.lt_type[0])
            {
                case 'R': return RouletteWin(record.Numbers, result.Numbers[0], scheme);
                case 'I': return DiceWin(int.Parse(record.MatchPattern), result.Numbers[0], scheme);
                case 'X': return ScratchWin(int.Parse(record.MatchPattern), result.Numbers[0], scheme);
                case 'E': return DoubleWin(record.MatchPattern, result.Numbers[0], scheme) * (result.Jackpot + 1);
                case 'K': return KenoWin(record.Numbers, result.Numbers, scheme);
                case 'T': return BaccaratWin(int.Parse(record.MatchPattern), result, scheme);
                case 'N': return CardWin(int.Parse(record.MatchPattern), result.Records.Select(r => Wire.Text(r.slno)).ToList(), scheme);
                case 'C':
                case 'P': return TripleWin(record.MatchPattern, result, scheme, game.lt_type[0] == 'P');
                case 'M': return MatkaWin(record.MatchPattern, result.Numbers[0].ToString("000"), scheme);
                case 'D': return DerbyWin(record.MatchPattern, result.Numbers[0], scheme);
                default:
                    // the single target games: a cell on the number drawn pays the scheme's pay times the jackpot
                    int number;
                    return int.TryParse(record.MatchPattern.Trim(), out number) && result.Numbers.Contains(number) ? scheme.pay * (result.Jackpot + 1) : 0;
            }
        }

        // Three Dice: a bet is its kind's block of 216 (1 three of a face, 2 any three alike, 3 small, big, odd and
        // even, 7 a pair, 8 two faces, 9 a total, 10 one face) plus the spot's value. DiceCode names it as the history
        // detail reads it; DiceWin is what it pays per unit against the dice drawn, from the scheme's details in the
        // order KRDB.Get_Payout_Scheme reads them.
        static readonly string[] smallBigOddEven = { "S111", "B666", "O111", "E666" };
        static readonly int[][] twoFaces = Enumerable.Range(1, 6).SelectMany(a => Enumerable.Range(a + 1, 6 - a).Select(b => new[] { a, b })).ToArray();

        static string DiceCode(int bet)
        {
            int v = bet % 216;
            string face = new string((char)('0' + v), 3);
            switch (bet / 216)
            {
                case 1: return "T" + face;
                case 2: return "A111";
                case 3: return smallBigOddEven[v - 1];
                case 7: return "D" + face;
                case 8: return "21" + twoFaces[v - 1][0] + twoFaces[v - 1][1];
                case 9:
                    int a = Math.Max(1, v - 12), b = Math.Max(a, v - a - 6);
                    return "M" + a + b + (v - a - b);
                default: return "1" + face;
            }
        }

        static double DiceWin(int bet, int drawn, Scheme scheme)
        {
            int[] dice = { drawn / 100, drawn / 10 % 10, drawn % 10 };
            int v = bet % 216, sum = dice.Sum(), same = dice.Count(d => d == v), pay;
            bool triple = dice.Distinct().Count() == 1;
            switch (bet / 216)
            {
                case 1: pay = same == 3 ? 15 : -1; break;
                case 2: pay = triple ? 14 : -1; break;
                case 3: pay = !triple && new[] { sum <= 10, sum >= 11, sum % 2 == 1, sum % 2 == 0 }[v - 1] ? 13 : -1; break;
                case 7: pay = same >= 2 ? 11 : -1; break;
                case 8: pay = dice.Contains(twoFaces[v - 1][0]) && dice.Contains(twoFaces[v - 1][1]) ? 10 : -1; break;
                case 9: pay = sum == v ? 13 - Math.Min(v, 21 - v) : -1; break;
                default: pay = same > 0 ? 3 - same : -1; break;
            }
            return pay < 0 ? 0 : scheme.details[pay].win_amt;
        }

        // Scratch: a card pays the scheme's first prize when its number ends in the draw's last three digits, the
        // second for the last two, the third for the last one.
        static double ScratchWin(int card, int drawn, Scheme scheme)
        {
            for (int k = 0, m = 1000; k < scheme.details.Count && m > 1; k++, m /= 10)
                if (card % m == drawn % m)
                    return scheme.details[k].win_amt;
            return 0;
        }

        // Double jackpot: "0NN " a pair, "1Dx " a first digit, "2xD " a second digit; they pay the scheme's third,
        // first and second details (KRDB.Get_Payout_Scheme: FSinglePay, SSinglePay, DoublePay).
        static double DoubleWin(string bet, int drawn, Scheme scheme)
        {
            switch (bet[0])
            {
                case '0': return int.Parse(bet.Substring(1, 2)) == drawn ? scheme.details[2].win_amt : 0;
                case '1': return bet[1] - '0' == drawn / 10 ? scheme.details[0].win_amt : 0;
                default: return bet[2] - '0' == drawn % 10 ? scheme.details[1].win_amt : 0;
            }
        }

        // Keno: a record of n numbers of which c were drawn pays, per unit, the scheme's detail with nprizes n and nres
        // c (KRDB.Get_Payout_Scheme's KenoPay[c - 1, n - 1]) times mrp / 10, as KenoHistoryDetailScript reads a win.
        static double KenoWin(int[] numbers, int[] drawn, Scheme scheme)
        {
            string picks = numbers.Length.ToString(), caught = numbers.Count(drawn.Contains).ToString();
            SchemeDetail pay = scheme.details.FirstOrDefault(d => d.nprizes.Trim() == picks && d.nres.Trim() == caught);
            return pay == null ? 0 : scheme.mrp * pay.win_amt / 10;
        }

        // Baccarat: a bet is its kind's block of 52 (0 player, 1 banker, 2 tie, 3 any pair of the player's first two
        // cards, 4 of the banker's, 5 the player's pair of a rank, 6 the banker's) plus the rank's value (0 ace to 12
        // king). BaccaratCode names it as the history reads it (kind letter, rank at [2]); BaccaratWin pays per unit by
        // the scheme's details in the order KRDB.Get_Payout_Scheme reads them: 8 + 9 a player or banker win, 9 a banker
        // win on six, 7 a tie, 6 and 5 any pair, 4 and 3 a pair of the rank; a tie gives player and banker bets back.
        static string BaccaratCode(int bet)
        {
            return "PBTDEFG"[bet / 52] + (bet / 52 >= 5 ? "-" + ranks[bet % 52] : "");
        }

        static double BaccaratWin(int bet, DrawResult result, Scheme scheme)
        {
            string[] cards = result.Records.Select(r => Wire.Text(r.slno)).ToArray();
            int player = new[] { 0, 2, 4 }.Sum(i => cards[i][1] == ' ' ? 0 : CardPoints(cards[i].Substring(1))) % 10;
            int banker = new[] { 1, 3, 5 }.Sum(i => cards[i][1] == ' ' ? 0 : CardPoints(cards[i].Substring(1))) % 10;
            char winner = cards[0][0];
            bool playerPair = cards[0][2] == cards[2][2], bankerPair = cards[1][2] == cards[3][2];
            double[] pay = scheme.details.Select(d => d.win_amt).ToArray();
            switch (bet / 52)
            {
                case 0: return winner == 'P' ? pay[8] + pay[9] : winner == 'T' ? 1 : 0;
                case 1: return winner == 'B' ? (banker == 6 ? pay[9] : pay[8] + pay[9]) : winner == 'T' ? 1 : 0;
                case 2: return winner == 'T' ? pay[7] : 0;
                case 3: return playerPair ? pay[6] : 0;
                case 4: return bankerPair ? pay[5] : 0;
                case 5: return playerPair && ranks.IndexOf(cards[0][2]) == bet % 52 ? pay[4] : 0;
                default: return bankerPair && ranks.IndexOf(cards[1][2]) == bet % 52 ? pay[3] : 0;
            }
        }

        /// <summary>
        /// A round of baccarat from a shuffled deck: two cards each, a third by the drawing rules, in the order the
        /// client deals them (player, banker, player, banker, player's third, banker's third), "winner suit rank" with
        /// four blanks for a card not drawn.
        /// </summary>
        IEnumerable<string> BaccaratRound()
        {
            List<string> deck = Deck().Take(6).ToList();
            string[] cards = { deck[0], deck[1], deck[2], deck[3], null, null };
            int player = (CardPoints(cards[0]) + CardPoints(cards[2])) % 10, banker = (CardPoints(cards[1]) + CardPoints(cards[3])) % 10;
            if (player < 8 && banker < 8)
            {
                int third = -1;
                if (player <= 5)
                {
                    cards[4] = deck[4];
                    third = CardPoints(cards[4]);
                    player = (player + third) % 10;
                }
                if (third < 0 ? banker <= 5 : banker <= 2 || banker == 3 && third != 8 || banker == 4 && third >= 2 && third <= 7
                    || banker == 5 && third >= 4 && third <= 7 || banker == 6 && third >= 6 && third <= 7)
                {
                    cards[5] = deck[5];
                    banker = (banker + CardPoints(cards[5])) % 10;
                }
            }
            char winner = player > banker ? 'P' : banker > player ? 'B' : 'T';
            return cards.Select(c => c == null ? "    " : winner + c + " ");
        }

        // Andar Bahar: a bet is 0 Andar, 52 Bahar, 104 + rank a card, 156 + suit (C, D, H, S), 208 red, 209 black,
        // 260 A to 6, 261 8 to K; all but Andar and Bahar are on the joker, the first card. CardCode names a bet as
        // the history detail reads it; CardWin is what it pays per unit against the cards drawn (winner, suit and
        // rank each), from the scheme's details in the order KRDB.Get_Payout_Scheme reads them.
        static string CardCode(int bet)
        {
            if (bet < 104)
                return bet == 0 ? "A" : "B";
            if (bet < 156)
                return "00" + ranks[bet - 104];
            if (bet < 208)
                return "1" + suits[bet - 156] + "0";
            if (bet < 260)
                return bet == 208 ? "2H0" : "2C0";
            return bet == 260 ? "301" : "308";
        }

        static double CardWin(int bet, List<string> cards, Scheme scheme)
        {
            char side = cards[0][0], suit = cards[0][1];
            int rank = ranks.IndexOf(cards[0][2]);
            if (bet < 104)
                return side != (bet == 0 ? 'A' : 'B') ? 0 : cards.Count <= 3 ? scheme.details[5].win_amt : scheme.details[4].win_amt + scheme.details[5].win_amt;
            if (bet < 156)
                return bet - 104 == rank ? scheme.details[3].win_amt : 0;
            if (bet < 208)
                return suits[bet - 156] == suit ? scheme.details[2].win_amt : 0;
            if (bet < 260)
                return (bet == 208) == (suit == 'D' || suit == 'H') ? scheme.details[1].win_amt : 0;
            return (bet == 260 ? rank <= 5 : rank >= 7) ? scheme.details[0].win_amt : 0;
        }

        // Triple chance and Triple jackpot: a bet is "2", two filler digits and a single; "1", a filler digit and a
        // double; or "0" and a triple. It wins on the last one, two or three digits of the draw, at its kind's pay (the
        // scheme's details: single, double, triple), for the jackpot times the draw's records (its 1x to 4x).
        static double TripleWin(string bet, DrawResult result, Scheme scheme, bool jackpot)
        {
            int digits = 3 - (bet[0] - '0'), mod = digits == 1 ? 10 : digits == 2 ? 100 : 1000;
            if (digits < 1 || digits > 3 || int.Parse(bet.Substring(4 - digits, digits)) != result.Numbers[0] % mod)
                return 0;
            return scheme.details[digits - 1].win_amt * (jackpot ? result.Jackpot + 1 : 1);
        }

        // Matka: a patti is three digits rising, 0 counting as ten (190, 100, 000). "3d00" bets on the last digit d of
        // the patti's digit sum (Akda), "2ppp" on a single patti, "1ppp" a double, "0ppp" a triple; they pay the
        // scheme's details 0 to 3 (KRDB.Get_Payout_Scheme: MTK_AkdaPay, MTK_SPPay, MTK_DPPay, MTK_TriplePay).
        static readonly string[] pattis = Enumerable.Range(1, 10).SelectMany(a => Enumerable.Range(a, 11 - a)
            .SelectMany(b => Enumerable.Range(b, 11 - b).Select(c => "" + a % 10 + b % 10 + c % 10))).ToArray();

        static double MatkaWin(string bet, string patti, Scheme scheme)
        {
            if (bet[0] == '3')
                return patti.Sum(c => c - '0') % 10 == bet[1] - '0' ? scheme.details[0].win_amt : 0;
            return bet.Substring(1, 3) == patti ? scheme.details[3 - (bet[0] - '0')].win_amt : 0;
        }

        // Derby: a bet is its kind, then a horse digit (0-8 horses 1-9, 9 horse Z) for each of the three places, random
        // where the kind leaves a place open. The kinds: 0 the three in order, 1 the three in any order, 2 first and
        // second, 3 second and third, 4 first and third, 5 first, 6 second, 7 third; a kind pays its scheme detail (in
        // that order) per unit when the places it names are drawn.
        static readonly string[] derbyPlaces = { "012", "", "01", "12", "02", "0", "1", "2" };

        static double DerbyWin(string bet, int drawn, Scheme scheme)
        {
            string places = drawn.ToString("000");
            int kind = bet.Length == 4 ? bet[0] - '0' : -1;
            if (kind < 0 || kind >= derbyPlaces.Length || kind >= scheme.details.Count)
                return 0;
            bool won = kind == 1
                ? bet.Substring(1).OrderBy(c => c).SequenceEqual(places.OrderBy(c => c))
                : derbyPlaces[kind].All(p => bet[1 + p - '0'] == places[p - '0']);
            return won ? scheme.details[kind].win_amt : 0;
        }

        static readonly string suits = "CDHS", ranks = "123456789TJQK";

        /// <summary>
        /// A random result in the game's range, as the records the client reads (slno, prize_no, res_no, t_no).
        /// </summary>
        DrawResult Draw(Game game, DateTime date, string drawTime)
        {
            DrawResult result = new DrawResult { LtCode = game.lt_code, Date = date, DrawTime = drawTime, Numbers = new int[0] };
            List<string> slnos = new List<string>();
            int n;
            switch (game.lt_type[0])
            {
                case 'R':
                    n = random.Next(game.totalno);
                    slnos.Add(n.ToString("00") + "  ");   // two digits, as KERResults matches them
                    result.Numbers = new int[] { n };
                    break;
                case 'K':
                    result.Numbers = Enumerable.Range(1, 80).OrderBy(x => random.Next()).Take(20).ToArray();
                    slnos.AddRange(result.Numbers.Select(x => x.ToString("0000")));
                    break;
                case 'T':
                    slnos.AddRange(BaccaratRound());
                    break;
                case 'N':
                    {
                        // the joker card, then cards dealt to Bahar and Andar in turn (as the client deals them)
                        // until one has the joker's rank
                        List<string> deck = Deck().ToList();
                        int k = 1;
                        while (deck[k][1] != deck[0][1])
                            k++;
                        char winner = k % 2 == 1 ? 'B' : 'A';
                        slnos.AddRange(deck.Take(k + 1).Select(c => winner + c + " "));
                        break;
                    }
                case 'I':
                    n = (random.Next(1, 7) * 10 + random.Next(1, 7)) * 10 + random.Next(1, 7);
                    slnos.Add("0" + n);
                    result.Numbers = new int[] { n };
                    break;
                case 'D':
                    {
                        int[] horses = Enumerable.Range(0, 9).OrderBy(x => random.Next()).Take(3).ToArray();
                        n = horses[0] * 100 + horses[1] * 10 + horses[2];
                        slnos.Add("0" + n.ToString("000"));
                        result.Numbers = new int[] { n };
                        break;
                    }
                case 'E':
                    n = random.Next(100);
                    slnos.Add("0" + n.ToString("00") + " ");
                    result.Numbers = new int[] { n };
                    result.Jackpot = random.Next(4);
                    break;
                case 'O':
                case 'A':
                    n = random.Next(10);
                    slnos.Add(n + "   ");
                    result.Numbers = new int[] { n };
                    if (game.lt_type[0] == 'O')
                        result.Jackpot = random.Next(4);
                    break;
                case 'M':
                    n = int.Parse(pattis[random.Next(pattis.Length)]);
                    slnos.Add("0" + n.ToString("000"));
                    result.Numbers = new int[] { n };
                    break;
                case 'X':
                    n = random.Next(10000);
                    slnos.Add(n.ToString("0000"));
                    result.Numbers = new int[] { n };
                    break;
                case 'P':
                    n = random.Next(1000);
                    slnos.Add("0" + n.ToString("000"));
                    result.Numbers = new int[] { n };
                    result.Jackpot = random.Next(4);
                    break;
                default:
                    n = random.Next(1000);
                    slnos.Add("0" + n.ToString("000"));
                    result.Numbers = new int[] { n };
                    break;
            }
            foreach (string slno in slnos)
                result.Records.Add(new Globals.krdb_getResults
                {
                    draw_time = Encoding.ASCII.GetBytes(drawTime),
                    slno = Encoding.ASCII.GetBytes(slno),
                    prize_no = Encoding.ASCII.GetBytes(" " + result.Jackpot),
                    res_no = Encoding.ASCII.GetBytes("0000"),
                    t_no = Encoding.ASCII.GetBytes("0000")
                });
            results.Add(result);
            return result;
        }

        IEnumerable<string> Deck()
        {
            return suits.SelectMany(s => ranks.Select(r => s.ToString() + r)).OrderBy(c => random.Next());
        }

        static int CardPoints(string card)
        {
            int rank = ranks.IndexOf(card[1]) + 1;
            return rank >= 10 ? 0 : rank;
        }

        static string ResultText(DrawResult result)
        {
            return string.Join(" ", result.Records.Select(r => Wire.Text(r.slno).Trim()));
        }

        /// <summary>
        /// broadcast_reshdr, then the records as ser_drresult_dtls.
        /// </summary>
        static byte[] ResultPayload(Game game, DrawResult result)
        {
            List<byte> payload = new List<byte>(Wire.ToBytes(new Client.broadcast_reshdr
            {
                dr_date = DateBytes(result.Date),
                lt_code = Code5(game),
                lt_type = (byte)game.lt_type[0],
                dr_time = Encoding.ASCII.GetBytes(result.DrawTime),
                ndetl = (short)(result.Records.Count + result.Jackpot)
            }));
            foreach (Globals.krdb_getResults r in result.Records.Concat(Enumerable.Repeat(result.Records[0], result.Jackpot)))
                payload.AddRange(Wire.ToBytes(new Client.ser_drresult_dtls { slno = r.slno, prize_no = r.prize_no, res_no = r.res_no, t_no = r.t_no }));
            return payload.ToArray();
        }

        #endregion

        #region Balance and limit messages

        /// <summary>
        /// 152: the user's used amount (debit limit minus balance), to each of the user's game connections.
        /// </summary>
        public void SendBalance(User user)
        {
            double tranBal;
            lock (sync)
                tranBal = user.debitLimit - user.balance;
            foreach (Conn conn in GameConns(user))
                SendGame(conn, IMMD_BALANCE_AMT, 0, BitConverter.GetBytes(tranBal), "used " + tranBal + ", balance " + user.balance);
        }

        /// <summary>
        /// Adds to the balance and sends 152.
        /// </summary>
        public void Credit(string id, double amount)
        {
            User user = FindUser(id);
            lock (sync)
                user.balance += amount;
            Log("server", "credit " + id + " " + amount);
            SendBalance(user);
        }

        /// <summary>
        /// Takes from the balance and sends the amount as 151, then the used amount as 152.
        /// </summary>
        public void Debit(string id, double amount)
        {
            User user = FindUser(id);
            lock (sync)
                user.balance -= amount;
            Log("server", "debit " + id + " " + amount);
            foreach (Conn conn in GameConns(user))
                SendGame(conn, SET_ONLN_AMT, 0, BitConverter.GetBytes(amount), "online amount " + amount + ", balance " + user.balance);
            SendBalance(user);
        }

        /// <summary>
        /// Sets the debit limit and sends it as 141 (or 170); the balance moves with the limit, the used amount stays.
        /// </summary>
        public void SetDebitLimit(string id, double limit, bool by4s = false)
        {
            User user = FindUser(id);
            lock (sync)
            {
                user.balance += limit - user.debitLimit;
                user.debitLimit = limit;
            }
            Log("server", "debit limit " + id + " " + limit);
            byte[] payload = Wire.ToBytes(new Client.ollimit_details { account_code = Wire.Pad(user.id, 5, ' '), max_crbal = 0, max_dbbal = limit });
            foreach (Conn conn in GameConns(user))
                SendGame(conn, by4s ? SET_LIMIT_BYSVR4S : SET_LIMIT_BYSVR, 0, payload, "debit limit " + limit + ", balance " + user.balance);
        }

        List<Conn> GameConns(User user)
        {
            lock (sync)
                return conns.Where(c => c.User == user && c.Name.StartsWith("game")).ToList();
        }

        #endregion
    }
}
