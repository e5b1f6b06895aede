/*
 * Runs the client side of a framed TCP protocol for a Unity betting table. Outgoing messages get a
 * cheader whose encrypt field holds the current Unix time. Every header and body byte, except the
 * four timestamp bytes, is offset by a timestamp byte before WriteData sends it. Incoming traffic
 * is read either by CheckData, which polls and reads only when bytes are waiting, or by ReadData,
 * which spins until they arrive; both read a sheader, undo the offsets, stop on a srv_trno of -1,
 * and leave the plain body at the start of ResultBuffer. CheckData then dispatches on tran_type to
 * handlers that update shared Globals: tran_bal, MaxDebitBalance, UserMoney, the bets-open flag
 * and the per-draw rows of listHistory. Losing the socket shows a message box and quits the
 * application two seconds later.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Net.Sockets;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Client : MonoBehaviour
{
    public static bool blockresult = false;

    /// <summary>
    /// Messages for sale-side failures, 45 entries in a fixed order. This is the same positional
    /// scheme as systran_err, which the header check indexes with -srv_trno - 1.
    /// </summary>
    private static string[] sale_err = {

        " Operation Fail ",
        " Game not started ",
        " Network problem Please loged again",
        " Bet not successful, Game not Started ",
        " Invalid Game ",
        " Bet of Game not allow ",
        " Player debit limit exceeding ",
        " Player credit limit exceeding ",
        " Player sanction quantity limit exceeding ",
        " Player demand quantity limit exceeding ",
        " Player loose quantity limit exceeding ",
        " Agent debit limit exceeding ",
        " Agent credit limit exceeding ",
        " Agent sanction quantity limit exceeding ",
        " Agent demand quantity limit exceeding ",
        " Agent loose quantity limit exceeding ",
        " Own loose quantity limit exceeding ",
        " Game Scheme not found ",
        " Game Series not found ",
        " P.W.T. is already claimed for transaction No. %ld ",
        " P.W.T. amount mismatch with server P.W.T. amount ",
        " Ticket is not of this terminal ",
        " Invalid transaction No. %ld ",
        " Result not present ",
        " Ticket is not issued ",
        " Already cancelled ",
        " Cancellation limit exceeds ",
        " Invalid Request size ",
        " Ticket is not allow to cancel ",
        " Time to Draw ",
        " Result Already on Server ",
        " Claim Date Expired.....Claim submitted to Govt. ",
        " Agent is not Active ",
        " Invalid START / STOP Request",
        " Invalid / Not Available Purchase Quota ",
        " Bet Already Started / Stopped",
        " Invalid Agent ",
        " Table not Open ",
        " Bet Limit is not avalible ",
        " Player Bet Level is not set ",
        " Player Bet Limit Exceeds ",
        " Player Bet too low than Limit ",
        " Parent Limit Exceed",
        " Invalid Player",
        " Your Device Time is mismatch with server time"
    };

    /*
        Operation Fail          1
        Invalid Terminal        2
        Terminal Not permited           3
        Invalid User            4
        Invalid Password        5
        NOT PERMITTED           6
        Terminal not activated      7
        Terminal Cancelled      8
        Terminal date not set       9
        Terminal is not Registered      10
        Under Maintanace        11
        */
    private static string[] systran_err = {

        " Operation Fail ",
        " Invalid Terminal",
        " Terminal Not Permited",
        " Invalid User",
        " Invalid Password",
        " NOT_PERMITTED",
        " Terminal not activated",
        " Terminal Cancelled",
        " Terminal date not set",
        " Terminal is not Registered ",
        " Under Maintenance",
        null
    };
    /*

     * information of 'message header that given to the client'.

     */
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct cheader
    {
        /// <summary>
        /// With Pack = 4 this header marshals to 12 bytes: tran_type at offset 0, data_size at 2,
        /// iscontinue at 4, three padding bytes, then encrypt at 8. Only the first 8 bytes are
        /// offset by the key. The encrypt field travels unchanged because it is the key.
        /// </summary>
        public ushort tran_type;
        public ushort data_size;
        public byte iscontinue;
        public int encrypt;
    }

    //client buffer structure
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct client_buffer
    {
        /// <summary>
        /// Encrypt_ClintBF reads chdr and the first chdr.data_size bytes of buffer directly, so
        /// buffer needs at least data_size entries. It does not have to hold BUFFSIZE1 entries on
        /// the send path.
        /// </summary>
        public cheader chdr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BUFFSIZE1, ArraySubType = UnmanagedType.U4)]
        public Byte[] buffer;
    }

    /// <summary>
    /// String form of the password-change fields; chgpw_str1 carries the same three as fixed-width
    /// byte arrays of 15, 8 and 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct chgpw_str2
    {
        public string usrid;
        public string oldpassword;
        public string newpassword;
    }

    /// <summary>
    /// Same lottery-code, draw-time and count pattern that broadcast_reshdr and crwinning_reshdr
    /// use, with ndetl telling how many detail records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_details1
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        public Byte[] lt_code;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U4)]
        public Byte[] dr_time;
        public short ndetl;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_details2
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] match_pattern;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] slno;
        public int qty;
    }

    /// <summary>
    /// The 4-byte dr_date and 6-byte dr_time have the shapes Get_HDR_Date and Get_HDR_Time turn
    /// into display strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct broadcast_reshdr
    {
        //dr_date[] = array containing ddmmyy
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public Byte[] dr_date;      //ddmmyy
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        public Byte[] lt_code;      // lottery code
        public Byte lt_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U4)]
        public Byte[] dr_time;      //hhmmss
        public Int16 ndetl;         //no of detailes
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct chgpw_str1
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15, ArraySubType = UnmanagedType.U4)]
        public Byte[] usrid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U4)]
        public Byte[] oldpassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U4)]
        public Byte[] newpassword;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct crwinning_reshdr2
    {
        public char errorno1;
        public int srv_trno;
        public double Amt;
        public int srv_trno1;
    }

    /// <summary>
    /// Header of a tran_type 133 message. auto_crwinning reads it at offset 0, then reads ndetl
    /// crwinning_resdetl records placed right after it, advancing by Marshal.SizeOf of each record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    private struct crwinning_reshdr
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        public byte[] lt_code;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] dr_date;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U4)]
        public byte[] dr_time;
        public short ndetl;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    private struct crwinning_resdetl
    {
        /// <summary>
        /// auto_crwinning matches this against trans_id of listHistory rows whose trantype is 128.
        /// </summary>
        public uint srv_trno;		/* Transaction no. of ticket for c.r.win */
        public double pwtamt;
        /// <summary>
        /// Read as an ASCII character: '3' is applied as a win amount and '4' as rolling
        /// commission. Any other value leaves the row's amounts unchanged and only has close_bal
        /// recomputed.
        /// </summary>
        public byte tr_type;
    }

    /// <summary>
    /// Body of tran_types 141 and 170. BalanceHandler takes max_dbbal as the new MaxDebitBalance
    /// and does not read max_crbal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ollimit_details
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        public byte[] account_code;
        public double max_crbal;
        public double max_dbbal;
    }

    /// <summary>
    /// Body of tran_type 151: one double that RecPayHandler subtracts from the displayed money and
    /// books as a debit in history.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct online_dbamt
    {
        public double amt;
    }

    /// <summary>
    /// Turns six ASCII digits into hh:mm:ss by adding a colon after every second character except
    /// the last. For example '1','2','3','0','4','5' gives "12:30:45". The array must have at least
    /// 6 bytes.
    /// </summary>
    private string Get_HDR_Time(byte[] arr)
    {
        int count = 0;
        string time = string.Empty;
        for (int j = 0; j < 6; j++)
        {
            time += Convert.ToChar(arr[j]);
            count++;
            if (count % 2 == 0 && j < 5)
                time += ":";
        }
        return time;
    }

    /// <summary>
    /// Builds a date string from raw byte values, not ASCII: the first two bytes are each
    /// zero-padded to two digits, and the last two form a little-endian year.
    /// </summary>
    private string Get_HDR_Date(byte[] arr)
    {
        string date = string.Empty;
        if (arr[0] < 10)
            date += "0";
        date += arr[0].ToString();
        date += "/";
        if (arr[1] < 10)
            date += "0";
        date += arr[1].ToString();
        date += "/";
        // Year is the low byte plus the high byte times 256; for {7, 11, 0x34, 0x12} this gives
        // 0x1234 = 4660, so the result is "07/11/4660".
        date += (arr[2] + arr[3] * 256).ToString();
        return date;
    }

    /// <summary>
    /// Applies a new debit limit sent by the server. It shifts UserMoney by the difference between
    /// MaxDebitBalance and tran_bal, and books the change in the bal_cr_dr column of the history
    /// row for the last draw, adding a row if none exists.
    /// </summary>
    private void BalanceHandler()
    {
        double limit_change = 0f;
        ollimit_details obj;
        int index = 0;
        byte[] values;
        // Skip(0).ToArray() copies the whole ResultBuffer; the decoded body starts at offset 0.
        values = (ResultBuffer.Skip(index).ToArray());
        obj = ByteArrayToStructure<ollimit_details>(values);

        // The change is taken against the old limit before it is overwritten. For example, a limit
        // going from 1000 to 1200 gives +200.
        limit_change = obj.max_dbbal-Globals.MaxDebitBalance;
        Globals.MaxDebitBalance = obj.max_dbbal;

        // Money before this update; it becomes open_bal if a new history row has to be created.
        double temp_money = Globals.UserMoney;

        // UserMoney is only refreshed while boolInteractable is set. Otherwise only
        // MaxDebitBalance changes, and a later handler that recomputes UserMoney picks it up.
        if (Globals.boolInteractable)
        {
            Globals.UserMoney = Globals.MaxDebitBalance - Globals.get2Decimal(Globals.tran_bal);
            Globals.UserMoney = Globals.get2Decimal(Globals.UserMoney);
        }

        // Without a current game there is no draw to attach the change to, so history is left
        // untouched.
        if (Globals.CurrentGameNumber != -1)
            Globals.GetLastDraw();
        else
            return;

        print("Globals.MaxDebitBalance = " + Globals.MaxDebitBalance + " Globals.tran_bal = " + Globals.tran_bal + " tempmoney = " + temp_money);

        if (Globals.CurrentGameNumber != -1)
        {
            Globals.history_struct temp_hist = new Globals.history_struct();

            // Searches from the newest row so the most recent row for this draw time wins; z stays
            // -1 when none matches.
            int z = Globals.listHistory.Count - 1;
            for (; z >= 0; z--)
            {
                if (Globals.listHistory[z].play_draw == Globals.timeLastDraw.ToString("HH:mm:ss"))
                {
                    temp_hist = Globals.listHistory[z];

                    // Adds the change to the row's running credit/debit, then reuses limit_change
                    // as the rounded new total. A row at "+50" plus a change of 200 becomes
                    // "+250"; a negative total keeps its own minus sign from ToString.
                    temp_hist.bal_cr_dr = Globals.get2Decimal(System.Convert.ToDouble(temp_hist.bal_cr_dr) + limit_change).ToString();
                    limit_change = Globals.get2Decimal(System.Convert.ToDouble(temp_hist.bal_cr_dr));
                    if (limit_change > 0)
                        temp_hist.bal_cr_dr = "+" + limit_change.ToString();
                    else
                        temp_hist.bal_cr_dr = limit_change.ToString();

                    // Closing balance is always open - bet + win + credit/debit + commission.
                    // Every handler that edits a row recomputes it with this same formula.
                    temp_hist.close_bal = Globals.get2Decimal(System.Convert.ToDouble(temp_hist.open_bal) - float.Parse(temp_hist.total_bet) + float.Parse(temp_hist.total_win) + System.Convert.ToDouble(temp_hist.bal_cr_dr) + System.Convert.ToDouble(temp_hist.rolling_com)).ToString();
                    print("Limit Change = " + limit_change);
                    // The edited copy is put back at the same index so the row keeps its place in
                    // the list.
                    Globals.listHistory.RemoveAt(z);
                    Globals.listHistory.Insert(z, temp_hist);
                    break;
                }
            }
            // No row for this draw, so a balance-only row with trantype 141 is added, with no
            // tickets and a result of "-1".
            if (z == -1)
            {
                temp_hist = new Globals.history_struct();
                temp_hist.trantype = 141;
                temp_hist.tupple = null;
                temp_hist.nballs = null;
                temp_hist.nbet = null;
                temp_hist.series = null;
                temp_hist.nooftupple = 0;

                temp_hist.rolling_com = "0";
                temp_hist.play_draw = Globals.timeLastDraw.ToString("HH:mm:ss");
                temp_hist.trans_id = "0";
                temp_hist.date = Globals.GetServerTime().ToString("d/M/yyyy");
                temp_hist.open_bal = temp_money.ToString();
                temp_hist.total_bet = "0";
                temp_hist.total_win = "0";
                temp_hist.result = "-1";
                print("Limit Change = " + limit_change);
                if (limit_change > 0)
                    temp_hist.bal_cr_dr = "+" + limit_change.ToString();
                else
                    temp_hist.bal_cr_dr = limit_change.ToString();

                // Bet, win and commission are zero here
                temp_hist.close_bal = Globals.get2Decimal(temp_money + limit_change).ToString();
                Globals.listHistory.Add(temp_hist);
            }
        }

    }

    /// <summary>
    /// Handles a server-side debit of amt. It lowers UserMoney by amt on top of the usual
    /// limit-minus-tran_bal, and subtracts amt from the last draw's bal_cr_dr, creating a row if
    /// needed.
    /// </summary>
    private void RecPayHandler()
    {

        Globals.GetLastDraw();

        online_dbamt obj;
        int index = 0;
        byte[] values;
        values = (ResultBuffer.Skip(index).ToArray());
        obj = ByteArrayToStructure<online_dbamt>(values);

        double amt = Globals.get2Decimal(obj.amt);

        double temp_money = Globals.UserMoney;


        if (Globals.boolInteractable)
        {
            // amt is not added to tran_bal, so a later recomputation from MaxDebitBalance -
            // tran_bal does not subtract it again.
            Globals.UserMoney = Globals.MaxDebitBalance - Globals.get2Decimal(Globals.tran_bal) - amt;
            Globals.UserMoney = Globals.get2Decimal(Globals.UserMoney);
        }

        if (Globals.CurrentGameNumber != -1)
        {
            Globals.history_struct temp_hist = new Globals.history_struct();

            int z = Globals.listHistory.Count - 1;
            for (; z >= 0; z--)
            {
                if (Globals.listHistory[z].play_draw == Globals.timeLastDraw.ToString("HH:mm:ss"))
                {
                    temp_hist = Globals.listHistory[z];
                    // Negated so a positive debit lowers the running credit/debit. For example,
                    // "+250" with amt 100 becomes "+150".
                    amt *= -1;
                    temp_hist.bal_cr_dr = (System.Convert.ToDouble(temp_hist.bal_cr_dr) + amt).ToString();
                    amt = System.Convert.ToDouble(temp_hist.bal_cr_dr);
                    if (amt > 0)
                        temp_hist.bal_cr_dr = "+" + amt.ToString();
                    else
                        temp_hist.bal_cr_dr = amt.ToString();

                    temp_hist.close_bal = Globals.get2Decimal(System.Convert.ToDouble(temp_hist.open_bal) - float.Parse(temp_hist.total_bet) + float.Parse(temp_hist.total_win) + System.Convert.ToDouble(temp_hist.bal_cr_dr) + System.Convert.ToDouble(temp_hist.rolling_com)).ToString();
                    Globals.listHistory.RemoveAt(z);
                    Globals.listHistory.Insert(z, temp_hist);
                    break;
                }
            }
            if (z == -1)
            {
                temp_hist = new Globals.history_struct();
                temp_hist.trantype = 141;
                temp_hist.tupple = null;
                temp_hist.nballs = null;
                temp_hist.nbet = null;
                temp_hist.series = null;
                temp_hist.nooftupple = 0;

                temp_hist.play_draw = Globals.timeLastDraw.ToString("HH:mm:ss");
                temp_hist.date = Globals.GetServerTime().ToString("d/M/yyyy");
                temp_hist.open_bal = temp_money.ToString();
                temp_hist.total_bet = "0";
                temp_hist.total_win = "0";
                temp_hist.result = "-1";
                // Same sign rule as the existing-row path: an amt of 100 is booked as "-100", and
                // an amt of -40 as "+40". With zero bet, win and commission, close_bal = open_bal
                // + bal_cr_dr.
                if (amt > 0)
                {
                    temp_hist.bal_cr_dr = "-" + amt.ToString();
                    temp_hist.trans_id = "0";
                }
                else
                {
                    amt *= -1;
                    temp_hist.bal_cr_dr = "+" + amt.ToString();
                    temp_hist.trans_id = "0";
                    amt *= -1;
                }

                temp_hist.close_bal = Globals.get2Decimal(System.Convert.ToDouble(temp_hist.open_bal) - float.Parse(temp_hist.total_bet) + float.Parse(temp_hist.total_win) + System.Convert.ToDouble(temp_hist.bal_cr_dr) + System.Convert.ToDouble(temp_hist.rolling_com)).ToString();
                Globals.listHistory.Add(temp_hist);
            }
        }
    }

    /// <summary>
    /// Handles a broadcast bets open or closed. The first 5 body bytes name the lottery, and the
    /// message only acts when they equal the current game's lt_code. CheckData calls it only when
    /// CurrentGameNumber is not -1, because GameList is indexed with it.
    /// </summary>
    private void BroadcastBetsStartStopHandler()
    {

        byte[] addr_lt_code = new byte[5];
        short ret_val;

        for (int j = 0; j < addr_lt_code.Length; j++)
        {
            addr_lt_code[j] = ResultBuffer[j];
        }

        byte[] lt_code = new byte[5];

        for (int j = 0; j < lt_code.Length; j++)
        {
            lt_code[j] = Globals.GameList[Globals.CurrentGameNumber].lt_code[j];
        }

        if (addr_lt_code.SequenceEqual(lt_code))
        {
            // Little-endian 16-bit status from bytes 5 and 6: 0 opens the table, and any other
            // value, such as bytes 01 00 giving 1, closes it.
            ret_val = (short)(ResultBuffer[5] | (ResultBuffer[6] << 8));
            Globals.boolCanPlaceBets = ret_val == 0 ? true : false;
            if (Globals.boolCanPlaceBets)
            {
                Globals.Server_Error = "Table Open For Bets!!";
                MessageBox.Show(Globals.Server_Error);
            }
            else
            {
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show(Globals.Server_Error);
                // Looks up the camera by name, so the scene must contain an object called
                // TopLeftCamera with that component when a close arrives.
                GameObject.Find("TopLeftCamera").GetComponent<TopLeftCamera>().PlayNoMoreBets();
            }
        }

    }

    /// <summary>
    /// Reply to this client's own start or stop request. A status of -1 closes betting unless the
    /// error code says betting had already started; every other status opens it.
    /// </summary>
    public void BetsStartStopHandler()
    {
        // Bytes FF FF combine to 0xFFFF, which the short cast reads as -1.
        short ret_val = (short)(ResultBuffer[0] | (ResultBuffer[1] << 8));

        if (ret_val == -1)
        {
            short ret_val1 = (short)(ResultBuffer[2] | (ResultBuffer[3] << 8));
            // The second 16-bit value, from bytes 2 and 3, is the error code. ALREADY_BETSTARTED
            // counts as success and falls through to open the table.
            if (ret_val1 != ALREADY_BETSTARTED)
            {
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show(Globals.Server_Error);
                Globals.boolCanPlaceBets = false;
                return;
            }
        }

        Globals.boolCanPlaceBets = true;
        // Not Using Message Box Here, as it will appear when Restart Pressed
        // No Sound too
    }

    /// <summary>
    /// Applies winnings and commission for settled tickets. Each detail record lowers tran_bal by
    /// its amount. For the current lottery only, it writes the amount into every trantype 128
    /// history row whose trans_id equals the record's srv_trno. UserMoney is refreshed once at the
    /// end.
    /// </summary>
    private void auto_crwinning()
    {
        crwinning_reshdr hdrobj = ByteArrayToStructure<crwinning_reshdr>(ResultBuffer);
        int index = Marshal.SizeOf(hdrobj);
        crwinning_resdetl detlobj;
        Globals.history_struct temp_hist;

        string ret_ltcode = Encoding.ASCII.GetString(hdrobj.lt_code);
        // With no current game this is empty, and a 5-byte code never compares equal to it, so
        // every record skips the history update but still changes tran_bal.
        string curr_ltcode = Globals.CurrentGameNumber != -1 ? Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_code) : string.Empty;

        for (int j = 0; j < hdrobj.ndetl; j++)
        {
            detlobj = ByteArrayToStructure<crwinning_resdetl>(ResultBuffer.Skip(index).ToArray());
            index += Marshal.SizeOf(detlobj);

            // Done before the lottery check, so winnings from other lotteries still move the
            // balance.
            Globals.tran_bal -= Globals.get2Decimal(detlobj.pwtamt);

            String pwt_type = Convert.ToChar(detlobj.tr_type).ToString();

            // Per-record skip; the remaining records are still read so index stays aligned.
            if (ret_ltcode.CompareTo(curr_ltcode) != 0)
                continue;

            if (Globals.CurrentGameNumber != -1)
            {
                // No break: every matching ticket row is updated. uint.Parse throws on a trans_id
                // that is not a number, which leaves auto_crwinning early.
                for (int i = Globals.listHistory.Count - 1; i >= 0; i--)
                {
                    if (Globals.listHistory[i].trantype == 128)
                    {
                        if (uint.Parse(Globals.listHistory[i].trans_id) == detlobj.srv_trno)
                        {
                            temp_hist = Globals.listHistory[i];
                            switch (pwt_type[0])
                            {
                                case '3':
                                    // TotalWin is overwritten with this record's amount, while
                                    // grandwin accumulates across records.
                                    Globals.TotalWin = (float)Globals.get2Decimal(detlobj.pwtamt);
                                    temp_hist.total_win = Globals.get2Decimal(detlobj.pwtamt).ToString();
                                    print("win = " + detlobj.pwtamt + " hist win = " + temp_hist.total_win + " Globals.TotalWin = " + Globals.TotalWin);
                                    Globals.grandwin += Globals.get2Decimal(detlobj.pwtamt);
                                    break;
                                case '4':
                                    // Math.Round with no mode rounds halves to even, so 2.5 is
                                    // stored as "2" and 3.5 as "4".
                                    temp_hist.rolling_com = Math.Round(detlobj.pwtamt).ToString();
                                    break;
                            }

                            temp_hist.close_bal = Globals.get2Decimal(System.Convert.ToDouble(temp_hist.open_bal) - float.Parse(temp_hist.total_bet) + float.Parse(temp_hist.total_win) + System.Convert.ToDouble(temp_hist.bal_cr_dr) + System.Convert.ToDouble(temp_hist.rolling_com)).ToString();
                            Globals.listHistory.RemoveAt(i);
                            Globals.listHistory.Insert(i, temp_hist);
                        }
                    }
                }
            }
        }

        // UserMoney is recomputed only after all records have adjusted tran_bal.
        if (Globals.boolInteractable)
        {
            Globals.UserMoney = Globals.MaxDebitBalance - Globals.get2Decimal(Globals.tran_bal);
            Globals.UserMoney = Globals.get2Decimal(Globals.UserMoney);
        }
    }

    /// <summary>
    /// Non-blocking receive for one message. If bytes are waiting, it reads exactly one header and
    /// its body, decodes both, and dispatches on tran_type. It returns false on a server error, an
    /// exception or a closed TcpClient, and true otherwise, including when nothing was waiting.
    /// </summary>
    public bool CheckData()
    {
        // Requires clientSocket and its Client socket to exist; a dead socket goes to the message
        // box and quit branch at the end.
        bool connState = IsSocketConnected(this.clientSocket.Client); // returns false if client is disconnected.
        if (connState == true)
        {
            if (clientSocket.Connected == true)
            {
                serverStream = clientSocket.GetStream();
                ResultData = new sheader();
                try
                {
                    if (serverStream.CanRead == true)
                    {
                        ResultBuffer = new byte[clientSocket.ReceiveBufferSize];
                        // With no bytes waiting, no read is attempted, so a caller can poll this
                        // every frame.
                        if (serverStream.DataAvailable == true)
                        {
                            int storeBytes = 0;
                            // Read may return fewer bytes than asked, so it loops until the whole
                            // sheader is in. A zero-byte read means the peer closed and becomes an
                            // IOException caught below.
                            while (storeBytes < Marshal.SizeOf(ResultData))
                            {
                                int n = serverStream.Read(ResultBuffer, storeBytes, (Marshal.SizeOf(ResultData) - storeBytes));
                                if (n <= 0)
                                    throw new System.IO.IOException("Connection closed");
                                storeBytes += n;
                            }
                            // Any received message counts as activity; WriteData resets the same
                            // counter on sends.
                            NullRequest.counterTime = 0;
                            ResultData = ByteArrayToStructure<sheader>(ResultBuffer);

                            /*
                              If server header contains error value(-ve) then process stops here
                            */
                            ResultBuffer = Decrypt_ClientHeader(ref ResultData.chdr);
                            // Only chdr was un-offset, so srv_trno is compared as received. For -1
                            // the index is -(-1) - 1 = 0, giving " Operation Fail ".
                            if (ResultData.srv_trno == -1)
                            {
                                Globals.Server_Error = systran_err[-ResultData.srv_trno - 1];
                                return false;
                            }

                            // The body is read into the array Decrypt_ClientHeader returned, so it
                            // overwrites the decoded header at offset 0. The array is BUFFSIZE1
                            // long, so data_size must not exceed BUFFSIZE1.
                            if (ResultData.chdr.data_size != 0)
                            {
                                storeBytes = 0;
                                while (storeBytes < ResultData.chdr.data_size)
                                {
                                    int n = serverStream.Read(ResultBuffer, storeBytes, (ResultData.chdr.data_size - storeBytes));
                                    if (n <= 0)
                                        throw new System.IO.IOException("Connection closed");
                                    storeBytes += n;
                                }
                                // Returns a new BUFFSIZE1 array whose first data_size bytes are
                                // the plain body; every handler below reads from offset 0.
                                ResultBuffer = Decrypt_DataBuffer(ResultData.chdr, ResultBuffer);
                            }

                            // Types not listed here are read and decoded but otherwise ignored.
                            switch (ResultData.chdr.tran_type)
                            {
                                //result - live or game
                                case 220:
                                case 221:
                                    // Result broadcasts are dropped while no game is selected.
                                    if (Globals.CurrentGameNumber != -1)
                                        BroadcastResultHandler();
                                    else
                                        print("Globals.CurrentGameNumber = " + Globals.CurrentGameNumber);
                                    break;

                                //ticket data
                                case 128:
                                    // GameResultBuffer ends up referring to the same decoded array
                                    // as ResultBuffer when SubmitDataResponseHandler runs.
                                    GameResultBuffer = new Byte[ResultBuffer.Length];
                                    GameResultBuffer = ResultBuffer;
                                    SubmitDataResponseHandler();
                                    break;

                                case 141:
                                case 170:
                                    BalanceHandler();
                                    break;

                                case 151:
                                    RecPayHandler();
                                    break;
                                case 152:
                                    // The body is one double that replaces tran_bal outright,
                                    // unlike 133, which subtracts from it.
                                    Globals.tran_bal = Globals.get2Decimal(BitConverter.ToDouble(ResultBuffer, 0));
                                    if (Globals.boolInteractable)
                                    {
                                        Globals.UserMoney = Globals.MaxDebitBalance - Globals.get2Decimal(Globals.tran_bal);
                                        Globals.UserMoney = Globals.get2Decimal(Globals.UserMoney);
                                    }

                                    break;
                                case 222:
                                    // Guard needed because BroadcastBetsStartStopHandler indexes
                                    // GameList with CurrentGameNumber.
                                    if (Globals.CurrentGameNumber != -1)
                                        BroadcastBetsStartStopHandler();
                                    break;

                                case 215:
                                    BetsStartStopHandler();
                                    break;

                                case 133:
                                    auto_crwinning();
                                    break;

                                case 6:
                                    ResetpasswordHandler();
                                    break;

                                case 225:
                                    setbrowserReqHandler();
                                    break;
                                case 177:
                                    WinningAmountClaim();
                                    break;

                            }
                        }
                    }
                    else
                    {
                        // An unreadable stream closes the connection, but the method still returns
                        // true.
                        clientSocket.Close();
                        serverStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Socket and decode exceptions become the shown error text instead of
                    // propagating.
                    Globals.Server_Error = ex.Message;
                    return false;
                }
            }
            else
            {

                //Connection Failed
                //also exit from the server
                return false;
            }
        }
        else
        { // data can't be recieved
            // The socket failed the poll test: a message box is shown under CanvasServer(Clone),
            // which must exist, and the quit coroutine is started.
            Globals.Server_Error = "Check data Connection Failed!!\nPlease check your connection!!";
            boolConnected = false;
            GameObject ObjBoxConnection = Instantiate(objServerBox);
            ObjBoxConnection.transform.SetParent(GameObject.Find("CanvasServer(Clone)").transform, false);
            ObjBoxConnection.transform.GetChild(0).GetComponentInChildren<Text>().text = Globals.Server_Error;
            StartCoroutine("ApplicationQuitForce");
        }

        return true;
    }

    /// <summary>
    /// Shows Globals.Server_Error as set by the caller in the same box as a lost socket and quits
    /// after two seconds.
    /// </summary>
    public void ConnectionFailed()
    {
        boolConnected = false;
        GameObject ObjBoxConnection = Instantiate(objServerBox);
        ObjBoxConnection.transform.SetParent(GameObject.Find("CanvasServer(Clone)").transform, false);
        ObjBoxConnection.transform.GetChild(0).GetComponentInChildren<Text>().text = Globals.Server_Error;
        StartCoroutine("ApplicationQuitForce");
    }

    public void ServerDisconnect()
    {
        clientSocket.Close();
    }

    /// <summary>
    /// Builds the header for one outgoing message and sends header plus body; the total sent is
    /// data_size + 12 bytes, for example 32 for a 20-byte body.
    /// </summary>
    private void WriteData(byte[] buffer, ushort size, ushort tranType)
    {
        /*
          buffer : The data which will be sent to server
          size : size of that buffer
          transType : Transaction type for that buffer
        */

        client_buffer cltbf = new client_buffer();
        // Seconds since the Unix epoch, truncated to int. Its four bytes become the key for every
        // other byte of the message.
        TimeSpan currEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1);
        int currTimeStamp = (int)currEpoch.TotalSeconds;

        cltbf.chdr.encrypt = currTimeStamp;
        cltbf.chdr.tran_type = tranType;
        cltbf.chdr.data_size = size;
        cltbf.chdr.iscontinue = 0;
        // iscontinue is always 0 here, so every message is sent as a single frame.
        cltbf.buffer = buffer;

        // Encrypting message to be sent to server
        byte[] encBuffer = Encrypt_ClintBF(cltbf);

        //WRITE DATA
        WriteData(encBuffer, cltbf.chdr.data_size + Marshal.SizeOf(cltbf.chdr));
    }

    /// <summary>
    /// Writes raw bytes to serverStream, which CheckData and ReadData assign from
    /// clientSocket.GetStream(). On a failed write it logs and clears boolConnected instead of
    /// throwing.
    /// </summary>
    private void WriteData(byte[] data, int size)
    {
        bool connState = IsSocketConnected(this.clientSocket.Client); // returns false if client is disconnected.
        if (connState == true)
        {
            if (clientSocket.Connected == true)
            {
                // Resets the same activity counter that received headers reset.
                NullRequest.counterTime = 0;
                try
                {
                    serverStream.Write(data, 0, size);
                    boolConnected = true;
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                    boolConnected = false;
                }
            }
            else
            {
                boolConnected = false;
            }
        }
        else
        { // data can't be sent
            // Same failure path as CheckData: message box under CanvasServer(Clone) and a forced
            // quit two seconds later.
            Globals.Server_Error = "Write data Connection Failed!!\nPlease check your connection!!";
            boolConnected = false;
            GameObject ObjBoxConnection = Instantiate(objServerBox);
            ObjBoxConnection.transform.SetParent(GameObject.Find("CanvasServer(Clone)").transform, false);
            ObjBoxConnection.transform.GetChild(0).GetComponentInChildren<Text>().text = Globals.Server_Error;
            StartCoroutine("ApplicationQuitForce");
        }
    }

    /// <summary>
    /// Poll waits up to 1000 microseconds. If the socket reads as ready with zero bytes available,
    /// the peer has closed, so that case and a socket that is not Connected both count as
    /// disconnected.
    /// </summary>
    private static bool IsSocketConnected(Socket s)
    {
        return !((s.Poll(1000, SelectMode.SelectRead) && (s.Available == 0)) || !s.Connected);
    }

    /// <summary>
    /// Blocking counterpart of CheckData. It spins until bytes arrive, reads and decodes one header
    /// and body, and leaves them in ResultData and ResultBuffer for the caller without dispatching.
    /// </summary>
    private bool ReadData()
    {
        bool connState = IsSocketConnected(this.clientSocket.Client); // returns false if client is disconnected.
        if (connState == true)
        {
            if (clientSocket.Connected == true)
            {
                serverStream = clientSocket.GetStream();
                ResultData = new sheader();
                try
                {
                    if (serverStream.CanRead == true)
                    {
                        ResultBuffer = new byte[clientSocket.ReceiveBufferSize];
                        // Busy-waits on the calling thread until the server sends something; on
                        // Unity's main thread this freezes the frame until then.
                        while (serverStream.DataAvailable == false) { }

                        int storeBytes = 0;
                        while (storeBytes < Marshal.SizeOf(ResultData))
                        {
                            int n = serverStream.Read(ResultBuffer, storeBytes, (Marshal.SizeOf(ResultData) - storeBytes));
                            if (n <= 0)
                                throw new System.IO.IOException("Connection closed");
                            storeBytes += n;
                        }

                        ResultData = ByteArrayToStructure<sheader>(ResultBuffer);

                        /*
                          If server header contains error value(-ve) then process stops here
                        */
                        ResultBuffer = Decrypt_ClientHeader(ref ResultData.chdr);
                        if (ResultData.srv_trno == -1)
                        {
                            Globals.Server_Error = systran_err[-ResultData.srv_trno - 1];

                            return false;
                        }

                        if (ResultData.chdr.data_size != 0)
                        {
                            // The body may arrive after the header, so it waits again before
                            // reading data_size bytes.
                            while (serverStream.DataAvailable == false) { }

                            storeBytes = 0;
                            while (storeBytes < ResultData.chdr.data_size)
                            {
                                int n = serverStream.Read(ResultBuffer, storeBytes, (ResultData.chdr.data_size - storeBytes));
                                if (n <= 0)
                                    throw new System.IO.IOException("Connection closed");
                                storeBytes += n;
                            }

                            ResultBuffer = Decrypt_DataBuffer(ResultData.chdr, ResultBuffer);
                        }


                    }
                    else
                    {
                        clientSocket.Close();
                        serverStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    Globals.Server_Error = ex.Message;
                    return false;
                }
            }
            else
            {

                //Connection Failed
                //also exit from the server
                return false;
            }
        }
        else
        { // data can't be recieved
            Globals.Server_Error = "Read data Connection Failed!!\nPlease check your connection!!";
            boolConnected = false;
            GameObject ObjBoxConnection = Instantiate(objServerBox);
            ObjBoxConnection.transform.SetParent(GameObject.Find("CanvasServer(Clone)").transform, false);
            ObjBoxConnection.transform.GetChild(0).GetComponentInChildren<Text>().text = Globals.Server_Error;
            StartCoroutine("ApplicationQuitForce");
        }

        return true;
    }

    /// <summary>
    /// Pins the array so Marshal can read it in place. The array must hold at least Marshal.SizeOf
    /// of the target type.
    /// </summary>
    public static struct_type ByteArrayToStructure<struct_type>(byte[] bytes)
    {
        GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        struct_type stuff = (struct_type)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(struct_type));
        handle.Free();
        return stuff;
    }

    /// <summary>
    /// Marshals any blittable-layout struct to a new array of exactly Marshal.SizeOf bytes through
    /// a temporary unmanaged block that is freed before returning.
    /// </summary>
    byte[] StructureToByteArray(object obj)
    {

        int len = Marshal.SizeOf(obj);

        byte[] arr = new byte[len];

        IntPtr ptr = Marshal.AllocHGlobal(len);

        Marshal.StructureToPtr(obj, ptr, true);

        Marshal.Copy(ptr, arr, 0, len);

        Marshal.FreeHGlobal(ptr);

        return arr;
    }

    /// <summary>
    /// Shifts each byte by its index minus 31, and replaces a result of 0 with 0xE1, for example 65
    /// at index 0 becomes 34. The output is always 8 bytes, so s may hold at most 8. Convert.ToByte
    /// throws OverflowException when s[j] + j is below 31 or above 286.
    /// </summary>
    public byte[] Encrypt(byte[] s)
    {
        short j = 0;
        byte[] buffer = new byte[8];
        for (j = 0; j < s.Length; j++)
        {
            if ((buffer[j] = Convert.ToByte(Convert.ToInt32(s[j]) + j - 31)) == 0)
                buffer[j] = 0xE1;

        }
        return buffer;
    }

    /// <summary>
    /// Produces the wire form of a message. It adds timestamp byte (position mod 4) to each of the
    /// first 8 header bytes, copies the 4 timestamp bytes unchanged, then adds the key to each body
    /// byte with the position counter restarting at 0. All sums are taken mod 256. data_size + 12
    /// must fit in BUFFSIZE1.
    /// </summary>
    public byte[] Encrypt_ClintBF(client_buffer cltbf)
    {
        int cnt, headerSize, msgLen;
        byte[] tsArr = new byte[4];
        byte[] cltbuffer = new byte[BUFFSIZE1];

        byte[] temparr = BitConverter.GetBytes(cltbf.chdr.encrypt);
        tsArr = temparr;
        byte[] headerArr;

        headerArr = StructureToByteArray((cltbf.chdr));

        // 12 - 4 = 8: every header byte before the encrypt field is offset, padding included.
        headerSize = Marshal.SizeOf(cltbf.chdr) - Marshal.SizeOf(cltbf.chdr.encrypt);
        msgLen = cltbf.chdr.data_size;

        for (cnt = 0; cnt < headerSize; cnt++)
        {
            // For example, with key bytes {0xF0, 0x10, 0, 0}, a header byte 0x20 at position 0
            // becomes (0xF0 + 0x20) % 256 = 0x10.
            cltbuffer[cnt] = Convert.ToByte((Convert.ToInt32(tsArr[cnt % 4]) + Convert.ToInt32(headerArr[cnt])) % 256);
        }

        // The key is written in the clear at offsets 8 to 11, where encrypt sits in cheader, so
        // the receiver can read it before decoding.
        cltbuffer[cnt++] = tsArr[0];
        cltbuffer[cnt++] = tsArr[1];
        cltbuffer[cnt++] = tsArr[2];
        cltbuffer[cnt++] = tsArr[3];

        // Body positions start again at 0, so body byte i uses key byte i % 4 independently of the
        // header length.
        for (int i = 0; i < msgLen; i++)
        {
            cltbuffer[cnt] = Convert.ToByte((Convert.ToInt32(tsArr[i % 4]) + Convert.ToInt32(cltbf.buffer[i])) % 256);
            cnt++;
        }
        return cltbuffer;
    }

    /// <summary>
    /// Reverses the header offsets. It re-marshals c to bytes, subtracts key byte (position mod 4)
    /// from each of the first 8, keeps encrypt as it is, and writes the decoded header back through
    /// c. It also returns the BUFFSIZE1 buffer that holds it.
    /// </summary>
    private byte[] Decrypt_ClientHeader(ref cheader c)
    {
        int cnt, cLen;
        byte[] tsArr = new byte[4];   //For Timestamp (for encryption and decryption)
        byte[] cltbuffer = new byte[BUFFSIZE1];


        byte[] temparr = BitConverter.GetBytes(c.encrypt);
        tsArr = temparr;
        byte[] headerArr;

        headerArr = StructureToByteArray(c);

        // Same 8-byte count as on the sending side; the encrypt field is the key and is not
        // offset.
        cLen = Marshal.SizeOf(c) - Marshal.SizeOf(c.encrypt);

        for (cnt = 0; cnt < cLen; cnt++)
        {
            // Subtraction mod 256. Continuing the send example, 0x10 is not above 0xF0, so 0x10 +
            // 256 - 0xF0 = 0x20. Equal bytes give 256, which the byte cast wraps to 0.
            cltbuffer[cnt] = (byte)((headerArr[cnt] > tsArr[cnt % 4]) ? (headerArr[cnt] - tsArr[cnt % 4]) : ((headerArr[cnt] + 256) - tsArr[cnt % 4]));
        }

        cltbuffer[cnt++] = tsArr[0];
        cltbuffer[cnt++] = tsArr[1];
        cltbuffer[cnt++] = tsArr[2];
        cltbuffer[cnt++] = tsArr[3];


        // Rebuilding from the buffer is what changes ResultData.chdr through the ref parameter;
        // the callers read tran_type and data_size from it afterwards.
        c = ByteArrayToStructure<cheader>(cltbuffer);

        return cltbuffer;
    }

    /// <summary>
    /// Undoes the body offsets with the key from c.encrypt and positions starting at 0. Only the
    /// first c.data_size bytes of the returned BUFFSIZE1 array are meaningful.
    /// </summary>
    private byte[] Decrypt_DataBuffer(cheader c, byte[] buffer)
    {
        int cnt;
        byte[] tsArr = new byte[4];   //For Timestamp (for encryption and decryption)
        byte[] cltbuffer = new byte[BUFFSIZE1];


        byte[] temparr = BitConverter.GetBytes(c.encrypt);
        tsArr = temparr;
        byte[] headerArr;

        headerArr = StructureToByteArray(c);

        for (cnt = 0; cnt < c.data_size; cnt++)
        {
            // A byte below the key byte gets 256 added, so the result is always (byte - key) mod
            // 256.
            cltbuffer[cnt] = (byte)((buffer[cnt] < tsArr[cnt % 4]) ? (buffer[cnt] - tsArr[cnt % 4] + 256) : (buffer[cnt] - tsArr[cnt % 4]));
        }

        return cltbuffer;
    }

    /// <summary>
    /// Started by name from every lost-connection path, so renaming this method breaks those
    /// StartCoroutine calls without a compile error. It marks the user logged out and waits two
    /// seconds so the message box can be seen before quitting.
    /// </summary>
    IEnumerator ApplicationQuitForce()
    {
        Globals.isLoggedIn = false;
        yield return new WaitForSeconds(2f);
        Application.Quit();
    }
}
