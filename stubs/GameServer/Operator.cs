// Stand-in game server: what the real server's operator does to a user's account, taken as typed lines on the
// console ("limit USER AMOUNT" sends 141, "limit4s USER AMOUNT" 170, "pay USER AMOUNT" 151), and the winnings of
// the tickets drawn (133, auto_crwinning).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StandIn
{
    public partial class GameServer
    {
        const ushort CR_WINNING = 133;

        /// <summary>
        /// One console line: limit, limit4s or pay, a user id and an amount.
        /// </summary>
        public void Command(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double amount = 0;
            if (words.Length != 3 || FindUser(words[1]) == null || !double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
                words = new[] { "" };
            switch (words[0])
            {
                case "limit":
                case "limit4s":
                    SetDebitLimit(words[1], amount, words[0] == "limit4s");
                    break;
                case "pay":
                    Debit(words[1], amount);
                    break;
                default:
                    Log("server", "commands: limit USER AMOUNT, limit4s USER AMOUNT, pay USER AMOUNT (USER one of " + string.Join(", ", Users.Select(u => u.id)) + ")");
                    break;
            }
        }

        /// <summary>
        /// 133 to each user's game connections for the winning tickets, one message per game and draw:
        /// crwinning_reshdr (lt_code[5], dr_date[4]@5, dr_time[6]@9, i16 ndetl@16), then per ticket crwinning_resdetl
        /// (u32 srv_trno, f64 pwtamt@4, tr_type '3' (win)@12; 16 bytes). Both are private to Client: written here.
        /// It goes after the result (the client writes the win into the history row the result has filled), except
        /// for roulette, the single target, double and triple games, Baccarat and Andar Bahar (beforeResult), whose
        /// client reads nothing more until its ball, wheel or deal has stopped and shows the round's win then.
        /// </summary>
        void SendWinnings(IEnumerable<Ticket> drawn, bool beforeResult)
        {
            foreach (IGrouping<string, Ticket> group in drawn.Where(t => t.Win > 0 && "ROAECPTN".Contains(FindGame(t.LtCode).lt_type[0]) == beforeResult).GroupBy(t => t.User + "/" + t.LtCode + "/" + t.DrawTime))
            {
                Ticket first = group.First();
                byte[] payload = new byte[18 + 16 * group.Count()];
                Wire.Pad(first.LtCode, 5, ' ').CopyTo(payload, 0);
                DateBytes(first.Date).CopyTo(payload, 5);
                Encoding.ASCII.GetBytes(first.DrawTime).CopyTo(payload, 9);
                BitConverter.GetBytes((short)group.Count()).CopyTo(payload, 16);
                int pos = 18;
                foreach (Ticket ticket in group)
                {
                    BitConverter.GetBytes((uint)ticket.TranNo).CopyTo(payload, pos);
                    BitConverter.GetBytes(ticket.Win).CopyTo(payload, pos + 4);
                    payload[pos + 12] = (byte)'3';
                    pos += 16;
                }
                foreach (Conn conn in GameConns(FindUser(first.User)))
                    SendGame(conn, CR_WINNING, 0, payload, "winnings " + first.LtCode + " " + first.DrawTime + ": " + string.Join(", ", group.Select(t => "ticket " + t.TranNo + " wins " + t.Win)));
            }
        }
    }
}
