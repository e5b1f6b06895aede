/*
 * Parses the server's binary reply to a bet submission, held in GameResultBuffer, and turns it
 * into error text, a printable ticket, history rows and updated balances.
 * SubmitDataResponseHandler reads the reply as nested records: one sale_result_header, then a
 * sale_result_header1 for each game section, a sale_result_detail for each bet, and
 * sale_result_detail2 sub-records for each bet. It advances a running byte offset by each struct's
 * marshalled size as it goes. A first pass counts rejected bets in Globals.ecount. A second pass
 * runs only when none were rejected; it fills history rows and builds the ticket lines that
 * BarcodePrint writes out and sends to an external print program. The remaining methods build
 * small outgoing messages through WriteData or decode a winning-claim reply from ResultBuffer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Kimaya;
using Kimaya.Utils;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Collections.Concurrent;

public partial class Client : MonoBehaviour
{
    #region SubmitDataResponseHandler

    /// <summary>
    /// Runs once a sale reply is in ResultData and GameResultBuffer. A negative ResultData.srv_trno
    /// means the whole request failed; the method then shows the error, clears the current game's
    /// pending bets and returns early. Otherwise it validates, records and prints the sale. At the
    /// end it decides which message box to show from the game's lt_type and dr_type characters.
    /// Globals.Server_Error, Globals.ecount and Globals.boolInteractable are shared with the game
    /// scripts that read them.
    /// </summary>
    void SubmitDataResponseHandler()
    {
        // Opening balance for a new history row: the debit limit minus the balance held before
        // this sale, each rounded by get2Decimal. It must be taken here because Globals.tran_bal
        // is overwritten from the reply near the end. For example, a limit of 1000 and a tran_bal
        // of 250.5 give 749.5.
        double bal = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.get2Decimal(Globals.tran_bal));
        int i, j, k;

        // Index of the history row this sale is merged into; -1 means a new row is appended
        // instead.
        int history_loc = -1;
        // Reset for each reply. It is incremented for every rejected bet and in each failure
        // branch, and later tests on it decide between the success path and the clearing path, and
        // which messages appear.
        Globals.ecount = 0;
        // Both platform branches show the same text. The switch below clears the pending bets of
        // whichever game is current, chosen by the first character of its lt_type.
        if (ResultData.srv_trno < 0)        //request failed
        {
            if (Globals.isMobile)
            {
                MessageBox.Show(Globals.Server_Error);
            }
            else
            {
                MessageBox.Show(Globals.Server_Error);
            }
            // request failed
            Debug.Log(ResultData.srv_trno);
            Globals.boolInteractable = true;
            Globals.ecount++;
            // lt_type is read as ASCII and only its first character selects the game; an empty
            // lt_type makes the [0] index throw.
            char lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type)[0];
            switch (lttype)
            {
                case 'K'://-----------keno-------------
                    TableScript.ClearCart();
                    break;
                case 'T'://---------baccarat-----------
                    BaccaratMainScript.mainScript.Reset();
                    break;
                case 'N'://--------andarbahar----------
                    if (ABMainScript.mainScriptObj != null)
                        ABMainScript.mainScriptObj.Clear();
                    break;
                // The roulette case clears two scripts, each only if its static instance exists.
                case 'R'://----------roulette----------                
                    if (RouletteMainScript.m_roulMainScript != null)
                        RouletteMainScript.m_roulMainScript.Reset();
                    if (KERMainScript.kERMainScript != null)
                        KERMainScript.kERMainScript.ClearBet();
                    break;
                case 'C'://----------Triple Chance----------
                    TripleMainScript.mainScript.ClearBets();
                    break;
                case 'P'://----------Triple Chance Jackpot----------
                    TrippleJPMainScript.mainScript.ClearBets();
                    break;
                // The derby case clears nothing.
                case 'D'://-----------derby--------------
                    break;

                case 'I':
                    ThreeDiceMainScript.mainScript.ClearButtonOnclickHandler();
                    break;
                case 'E'://-----------Double digit--------------
                    DoubleMainSCript.objDoubleMainSCript.ClearBets();
                    break;
                case 'M':
                    MatkaMainScript.mainScript.ClearBets();
                    break;
                case 'A':
                    STMainScript.mainScript.ClearBets();
                    break;
                case 'O':
                    SingleJPMainScript.mainScript.ClearBets();
                    break;
            }

            Globals.boolInteractable = false;
            return;
        }

        // Byte index into GameResultBuffer. Every record below is read from this position, and the
        // offset then moves on by Marshal.SizeOf of that struct. The struct layouts must therefore
        // match the reply's byte layout exactly, or every later read shifts.
        int offset = 0;
        sale_result_header res;
        res = new sale_result_header();
        sale_result_header1 res1;
        res1 = new sale_result_header1();
        sale_result_detail res2;
        res2 = new sale_result_detail();
        sale_result_detail2 res3;
        res3 = new sale_result_detail2();
        string ErrorMessage;


        // First pass: checks every bet. It must still step over every nested record, including
        // sub-records it does not keep, so that the offset stays aligned with the next record.
        if (Globals.ecount == 0)
        {
            // In the ElsalixER scene the earlier message text is kept. Elsewhere error lines are
            // built up from an empty string.
            if (SceneManager.GetActiveScene().name != "ElsalixER")
                Globals.Server_Error = string.Empty;

            // ByteArrayToStructure maps the start of the bytes it is given onto the struct.
            // Skip(offset).ToArray() copies the rest of the buffer on each read, so each record is
            // taken from the current offset.
            res = ByteArrayToStructure<sale_result_header>(GameResultBuffer);
            offset += Marshal.SizeOf(res);
            // res.ndetl is the number of game sections; each section's header1 carries sale_ndetl
            // bets.
            for (i = 0; i < res.ndetl; i++)
            {
                res1 = ByteArrayToStructure<sale_result_header1>(GameResultBuffer.Skip(offset).ToArray());
                offset += Marshal.SizeOf(res1);

                for (j = 0; j < res1.sale_ndetl; j++)
                {
                    res2 = ByteArrayToStructure<sale_result_detail>(GameResultBuffer.Skip(offset).ToArray());
                    offset += Marshal.SizeOf(res2);

                    // A negative qty marks a rejected bet and carries the error code that
                    // get_sale_error turns into text. Each rejection appends a numbered line; a
                    // second rejection, for example, adds " 2 : " followed by the game code, the
                    // match pattern and the error text, ending in a newline.
                    if (res2.qty < 0)
                    {
                        Globals.ecount++;
                        ErrorMessage = Globals.Server_Error;
                        Globals.Server_Error = ErrorMessage + " " + Globals.ecount + " : " + Encoding.UTF8.GetString(res1.lt_code) + " " + Encoding.UTF8.GetString(res2.match_pattern) + " " + get_sale_error(res2.qty) + "\n";

                        // An invalid draw time also sets the blockresult field, which stays set
                        // after this method returns.
                        if (res2.qty == INVALID_DRAWTIME)
                            blockresult = true;


                    }
                    else
                    {
                        // For an accepted bet, its fno text, trimmed, is passed to the scratch
                        // script, but only when that script exists.
                        if (ScratchMainScript.mainScript != null)
                            ScratchMainScript.mainScript.SetScratchNumber(Encoding.ASCII.GetString(res2.fno).Trim());
                        // These sub-records are read only to move the offset past them; their
                        // contents are not used in this pass.
                        for (k = 0; k < res2.ndetl; k++)
                        {
                            res3 = ByteArrayToStructure<sale_result_detail2>(GameResultBuffer.Skip(offset).ToArray());
                            offset += Marshal.SizeOf(res3);
                        }
                    }
                }
            }
        }
        // Second pass, taken only when no bet was rejected. It reads the buffer again from the
        // start, builds the ticket lines in contents, and writes one history row per game section.
        if (Globals.ecount == 0)
        {
            List<string> contents = new List<string>();
            contents.Clear();
            // Two control-byte prefixes that are placed in front of the first two ticket lines;
            // they are written into the ticket file as ASCII characters.
            byte[] bytesFontHeader0 = new byte[] { 27, 33, 0x08 };
            byte[] bytesFontHeader = new byte[] { 27, 33, 00 };
            string tmpstr = string.Empty;

            contents.Add(Encoding.ASCII.GetString(bytesFontHeader0) + "Gwin");
            contents.Add(Encoding.ASCII.GetString(bytesFontHeader) + "[For Amusement Purpose Only]");
            // A send_count of 1 marks the ticket as a duplicate copy. Printing further down
            // happens only while send_count is below 2.
            if (ResultData.send_count == 1)
            {
                contents.Add("*Duplicate Copy");
            }
            contents.Add("Player Name :- " + Globals.UserName);
            contents.Add("Play Draw  :- " + Globals.timeLastDraw.ToString("HH:mm:ss"));
            contents.Add(Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_name));

            // Outside that scene the success text replaces the error text. Inside it, the
            // transaction id goes to the hand-id label and Server_Error is left unchanged.
            if (SceneManager.GetActiveScene().name != "ElsalixER")
                Globals.Server_Error = "Bet Placed Successfully\n Transaction Id = " + ResultData.srv_trno;
            else
                KERMainScript.kERMainScript.HandIDText.text = ResultData.srv_trno.ToString();

            trans_id = ResultData.srv_trno;

            lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            // The first dr_type character decides merging: for 'F' draws, a section is merged into
            // an existing history row with the same draw time.
            char drtype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type)[0];

            // Sum of the qty of every bet in one section. It is reset for each section and scaled
            // by the game's multiplier further down.
            int total_bet = 0;
            offset = 0;
            short tmp_digit1 = 0, tmp_digit2 = 0, tmp_digit3 = 0;
            int ddn = 0;
            Globals.history_struct myitem;
            myitem = new Globals.history_struct();
            res = new sale_result_header();
            res1 = new sale_result_header1();
            res2 = new sale_result_detail();
            res3 = new sale_result_detail2();
            res = ByteArrayToStructure<sale_result_header>(GameResultBuffer);
            offset += Marshal.SizeOf(res);
            string num_str = string.Empty, str = string.Empty;
            for (i = 0; i < res.ndetl; i++)
            {
                j = -1;
                // The history is searched from its newest end for a row whose play_draw equals
                // this section's draw time. The section's header1 is read at the current offset
                // without advancing it. Games whose lt_type contains 'X' never merge. If no row
                // matches, the loop ends with j at -1.
                if (drtype == 'F')          //only for advance draw
                {
                    for (j = Globals.listHistory.Count - 1; j >= 0; j--)
                    {
                        if (lttype.Contains('X'.ToString()))
                        {
                            j = -1;
                            break;
                        }
                        if (Globals.listHistory[j].play_draw == Get_HDR_Time(ByteArrayToStructure<sale_result_header1>(GameResultBuffer.Skip(offset).ToArray()).dr_time))
                        {
                            myitem = Globals.listHistory[j];
                            history_loc = j;
                            break;
                        }
                    }
                }
                // A new row starts with zero credit/debit and zero commission. A merged row keeps
                // the values it already had, including its earlier total_bet and open_bal.
                if (j == -1)
                {
                    myitem.bal_cr_dr = "0";
                    myitem.rolling_com = "0";
                    history_loc = -1;
                }
                myitem.trantype = 128;
                // Arrays are sized per game. Roulette and the series games use NumberOfButtons
                // entries, and the others use a fixed 1111. nballs is indexed by bet j, then by
                // sub-number k. Series games keep their bets as strings in series instead of
                // numbers in nballs.
                if (lttype.Contains("R"))
                {
                    myitem.tupple = new int[Globals.NumberOfButtons];
                    myitem.nballs = new int[Globals.NumberOfButtons, 18];
                    myitem.nbet = new int[Globals.NumberOfButtons];
                }
                else if (lttype.Contains('C'.ToString()) || lttype.Contains('P') || lttype.Contains('E'))
                {
                    myitem.tupple = new int[1111];
                    myitem.nballs = new int[1111, 2];
                    myitem.nbet = new int[1111];

                }
                else if (lttype.Contains("K"))
                {
                    myitem.tupple = new int[1111];
                    myitem.nballs = new int[1111, 1111];
                    myitem.nbet = new int[1111];

                }
                else if (lttype.Contains("D"))
                {
                    myitem.tupple = new int[1111];
                    myitem.nballs = new int[1111, 2];
                    myitem.nbet = new int[1111];

                }
                else if (lttype.Contains('T') || lttype.Contains('N') || lttype.Contains('I') || lttype.Contains('M')
                    || lttype.Contains('O') || lttype.Contains('A') || lttype.Contains('X'))
                {
                    myitem.series = new string[Globals.NumberOfButtons];
                    myitem.nbet = new int[Globals.NumberOfButtons];
                }

                // Flags for which of the three bet kinds appear in this section; their sum becomes
                // nooftupple for the 'C', 'P' and 'E' games.
                tmp_digit1 = 0;
                tmp_digit2 = 0;
                tmp_digit3 = 0;

                // This read advances the offset; the earlier peek in the search loop did not.
                res1 = ByteArrayToStructure<sale_result_header1>(GameResultBuffer.Skip(offset).ToArray());
                offset += Marshal.SizeOf(res1);
                myitem.lt_code = Encoding.ASCII.GetString(res1.lt_code);
                myitem.lt_name = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_name);
                total_bet = 0;
                for (j = 0; j < res1.sale_ndetl; j++)
                {
                    res2 = ByteArrayToStructure<sale_result_detail>(GameResultBuffer.Skip(offset).ToArray());
                    offset += Marshal.SizeOf(res2);
                    // Roulette. Each sub-record's slno, with spaces removed, is one number of the
                    // bet, and unused columns up to 18 are set to -1. The printed line joins the
                    // numbers with no separator and shows "37" as "00". For example, numbers 5 and
                    // 37 with qty 10 print as "   500 *   10 ".
                    if (lttype.Contains("R"))
                    {
                        str = string.Empty;
                        for (k = 0; k < res2.ndetl; k++)
                        {
                            res3 = ByteArrayToStructure<sale_result_detail2>(GameResultBuffer.Skip(offset).ToArray());
                            offset += Marshal.SizeOf(res3);
                            string ns = Encoding.UTF8.GetString(res3.slno);
                            ns = ns.Replace(" ", String.Empty);
                            myitem.nballs[j, k] = Convert.ToInt32(ns);
                            str += ns == "37" ? "00" : ns.Trim();
                        }
                        for (; k < 18; k++)
                        {
                            myitem.nballs[j, k] = -1;
                        }
                        string ms = Encoding.UTF8.GetString(res2.match_pattern);
                        ms = ms.Replace(" ", String.Empty);
                        myitem.tupple[j] = Convert.ToInt32(ms);
                        myitem.nbet[j] = res2.qty;
                        num_str = string.Format("{0, 4}", res2.qty.ToString());
                        total_bet += res2.qty;
                        contents.Add("   " + str + " * " + num_str + " ");
                    }
                    else if (lttype.Contains('C'.ToString()) || lttype.Contains('P'))
                    {
                        k = 0;

                        int digit = Convert.ToInt32(Convert.ToChar(res2.slno[0]).ToString());
                        if (digit == 3)
                        {
                            digit = 1;
                            tmp_digit1 = 1;
                        }
                        else if (digit == 1)
                        {
                            digit = 3;
                            tmp_digit3 = 1;
                        }
                        else
                        {
                            tmp_digit2 = 1;
                        }
                        myitem.nooftupple = tmp_digit1 + tmp_digit2 + tmp_digit3;
                        myitem.tupple[j] = digit;
                        var date = Encoding.ASCII.GetString((res2.slno).Skip(4 - digit).ToArray());
                        var n_int = Convert.ToInt32(date);
                        str = date.Trim();
                        myitem.nballs[j, k] = n_int;
                        k++;

                        for (; k < 2; k++)
                        {
                            myitem.nballs[j, k] = -1;
                        }
                        myitem.nbet[j] = res2.qty;
                        num_str = string.Format("{0, 4}", res2.qty.ToString());
                        total_bet += res2.qty;
                        // Three bets go on each printed line. The line is flushed after every
                        // third bet (j = 2, 5, 8 and so on); otherwise a " | " separator is added,
                        // and the partial line is flushed if this is the section's last bet. Four
                        // bets, for example, give one line of three bets and one line of one.
                        if ((j != 0) && ((j + 1) % 3 == 0))
                        {
                            tmpstr += string.Format("{0, 3}", str) + " *" + num_str;
                            contents.Add(tmpstr);
                            tmpstr = string.Empty;
                        }
                        else
                        {
                            tmpstr += string.Format("{0, 3}", str) + " *" + num_str + " | ";
                            if (res1.sale_ndetl - 1 == j)
                            {
                                contents.Add(tmpstr);
                            }
                        }
                    }
                    else if (lttype.Contains('E'))
                    {
                        k = 0;

                        int digit = Convert.ToInt32(Convert.ToChar(res2.slno[0]).ToString());
                        if (digit == 3)
                        {
                            if (!contents.Contains("Close :-   "))
                            {
                                if (tmpstr.Length > 0)
                                {
                                    contents.Add(tmpstr);
                                    tmpstr = string.Empty;
                                    ddn = 0;
                                }
                                contents.Add("Close :-   ");
                            }
                            digit = 1;
                            tmp_digit1 = 1;
                        }
                        else if (digit == 1)
                        {
                            if (!contents.Contains("Pair :-   "))
                            {
                                if (tmpstr.Length > 0)
                                {
                                    contents.Add(tmpstr);
                                    tmpstr = string.Empty;
                                    ddn = 0;
                                }
                                contents.Add("Pair :-   ");
                            }
                            digit = 3;
                            tmp_digit3 = 1;
                        }
                        else
                        {
                            if (!contents.Contains("Open :-   "))
                            {
                                if (tmpstr.Length > 0)
                                {
                                    contents.Add(tmpstr);
                                    tmpstr = string.Empty;
                                    ddn = 0;
                                }
                                contents.Add("Open :-   ");
                            }
                            tmp_digit2 = 1;
                        }
                        myitem.nooftupple = tmp_digit1 + tmp_digit2 + tmp_digit3;
                        myitem.tupple[j] = digit;

                        string date;

                        // The number is taken from one character or from the tail of slno. For a
                        // four-byte slno: "2589" (Open, digit 2) gives 5; "3589" (Close, swapped
                        // to 1) gives 8; "1589" (Pair, swapped to 3) gives Skip(1), which is 589.
                        if (digit == 2)
                        {
                            var dateDDn = Encoding.ASCII.GetString((res2.slno).Skip(1).ToArray());
                            date = dateDDn.Substring(0, 1);
                        }
                        else if (digit == 1)
                        {
                            var dateDDn = Encoding.ASCII.GetString((res2.slno).Skip(1).ToArray());
                            date = dateDDn.Substring(1, 1);
                        }
                        else
                        {
                            date = Encoding.ASCII.GetString((res2.slno).Skip(4 - digit).ToArray());
                        }

                        var n_int = Convert.ToInt32(date);
                        str = date.Trim();
                        myitem.nballs[j, k] = n_int;
                        k++;

                        for (; k < 2; k++)
                        {
                            myitem.nballs[j, k] = -1;
                        }
                        myitem.nbet[j] = res2.qty;
                        num_str = string.Format("{0, 4}", res2.qty.ToString());
                        total_bet += res2.qty;
                        // Line breaks come after every third bet counted by ddn, so they restart
                        // under each heading instead of following j.
                        if ((ddn != 0) && ((ddn + 1) % 3 == 0))
                        {
                            tmpstr += string.Format("{0, 2}", str) + " *" + num_str;
                            contents.Add(tmpstr);
                            tmpstr = string.Empty;
                        }
                        else
                        {
                            tmpstr += string.Format("{0, 2}", str) + " *" + num_str + " | ";

                            if (res1.sale_ndetl - 1 == j)
                            {
                                contents.Add(tmpstr);
                            }
                        }
                        ddn += 1;
                    }
                    else if (lttype.Contains("K"))
                    {
                        for (k = 0; k < res2.ndetl; k++)
                        {
                            string ns;
                            res3 = ByteArrayToStructure<sale_result_detail2>(GameResultBuffer.Skip(offset).ToArray());

                            ns = Encoding.UTF8.GetString(res3.slno);
                            ns = ns.Replace(" ", String.Empty);
                            myitem.nballs[j, k] = Convert.ToInt32(ns);

                            offset += Marshal.SizeOf(res3);
                        }
                        for (; k < 11; k++)
                        {
                            myitem.nballs[j, k] = -1;
                        }

                        string ms = Encoding.UTF8.GetString(res2.match_pattern);
                        ms = ms.Replace(" ", String.Empty);
                        myitem.tupple[j] = Convert.ToInt32(ms);

                        myitem.nbet[j] = res2.qty;
                        total_bet += res2.qty;

                    }
                    else if (lttype.Contains("D"))
                    {
                        k = 0;
                        int digit = Convert.ToInt32(Convert.ToChar(res2.slno[0]).ToString());
                        myitem.tupple[j] = digit;
                        var lastdigit = Encoding.ASCII.GetString((res2.slno));
                        var n_int = Convert.ToInt32(lastdigit);
                        myitem.nballs[j, k] = n_int;
                        k++;

                        for (; k < 2; k++)
                        {
                            myitem.nballs[j, k] = -1;
                        }
                        myitem.nbet[j] = res2.qty;
                        total_bet += res2.qty;
                    }
                    else if (lttype.Contains('T') || lttype.Contains('N') || lttype.Contains('I') || lttype.Contains('M')
                    || lttype.Contains('O') || lttype.Contains('A'))
                    {
                        // slno is kept as text, and the printed lines use the same three-per-line
                        // grouping as the triple games.
                        var series = Encoding.ASCII.GetString(res2.slno);
                        myitem.series[j] = series;
                        str = series;
                        print("slno  " + str);
                        myitem.nbet[j] = res2.qty;

                        num_str = string.Format("{0, 4}", res2.qty.ToString());
                        total_bet += res2.qty;

                        if ((j != 0) && ((j + 1) % 3 == 0))
                        {
                            tmpstr += string.Format("{0, 3}", str) + " *" + num_str;
                            contents.Add(tmpstr);
                            tmpstr = string.Empty;
                        }
                        else
                        {
                            tmpstr += string.Format("{0, 3}", str) + " *" + num_str + " | ";
                            if (res1.sale_ndetl - 1 == j)
                            {
                                contents.Add(tmpstr);
                            }
                        }
                    }
                    else if (lttype.Contains('X'))
                    {
                        // Scratch bets keep fno as their series entry and add no ticket line.
                        var series = Encoding.ASCII.GetString(res2.fno);
                        myitem.series[j] = series;
                        myitem.nbet[j] = res2.qty;
                        total_bet += res2.qty;
                    }
                }
                // After each section, the section's qty total (before scaling) and a barcode line
                // are added. The barcode is built from the srv_trno of the last detail record read
                // and prefixed with "N".
                contents.Add("Total Amount :-  " + total_bet.ToString());
                string barcode = string.Empty;
                string sno = res2.srv_trno.ToString();
                BarcodeGenerator.GenerateBarcodeString(out barcode, sno);
                barcode = "N" + barcode;
                contents.Add(barcode);

                // 'F' draws record the section's draw time; other draws get a placeholder with
                // empty fields.
                if (drtype == 'F')          //only for advance draw
                {
                    myitem.play_draw = Get_HDR_Time(res1.dr_time);
                }
                else
                {
                    myitem.play_draw = "  :  :  ";
                }
                myitem.trans_id = res2.srv_trno.ToString();
                // The header's raw date bytes are mapped onto b_date, and the fields are joined as
                // day/month/year with no zero padding.
                Globals.b_date x = ByteArrayToStructure<Globals.b_date>(res.date);
                myitem.date = x.day + "/" + x.month + "/" + x.year;

                // Only new rows take the opening balance computed at the start; merged rows keep
                // the one they already had.
                if (history_loc == -1)
                {
                    myitem.open_bal = bal.ToString();
                }

                // For these games nooftupple is the number of bets in the section. 'C', 'P' and
                // 'E' keep the sum of the kind flags set above.
                if (lttype.Contains("R") || lttype.Contains("K") || lttype.Contains("D") || lttype.Contains("T")
                    || lttype.Contains("N") || lttype.Contains("I") || lttype.Contains("M") || lttype.Contains("O") || lttype.Contains("A"))
                {
                    myitem.nooftupple = res1.sale_ndetl;
                }
                // The total is scaled by the game's per-unit multiplier and truncated to int, with
                // the first matching branch winning. 'N', 'O' and 'A' keep the raw sum. For
                // example, a sum of 7 with a multiplier of 2.5 gives 17.
                if (lttype.Contains("R"))
                {
                    total_bet = (int)(total_bet * Globals.RouletteMrp);

                }
                else if (lttype.Contains('C'.ToString()))
                {
                    total_bet = (int)(total_bet * Globals.TripleMrp);
                }
                else if (lttype.Contains("K"))
                {
                    total_bet = (int)(total_bet * Globals.KenoMrp);
                }
                else if (lttype.Contains("D"))
                {
                    total_bet = (int)(total_bet * Globals.DerbyMrp);
                }
                else if (lttype.Contains("T"))
                {
                    total_bet = (int)(total_bet * Globals.BaccaratMrp);
                }
                else if (lttype.Contains("N"))
                {
                    total_bet = (int)(total_bet);
                }
                else if (lttype.Contains("I"))
                {
                    total_bet = (int)(total_bet * Globals.TDMrp);
                }
                else if (lttype.Contains("M"))
                {
                    total_bet = (int)(total_bet * Globals.MatkaMrp);
                }
                else if (lttype.Contains('O') || lttype.Contains('A'))
                {
                    total_bet = (int)(total_bet);
                }
                else if (lttype.Contains('P'))
                {
                    total_bet = (int)(total_bet * Globals.TripleMrp);
                }
                else if (lttype.Contains('E'))
                {
                    total_bet = (int)(total_bet * Globals.DoubleMrp);
                }
                else if (lttype.Contains('X'))
                {
                    // Only scratch games set Globals.TotalBet here, yet the grandbet update
                    // further down adds Globals.TotalBet after every successful reply.
                    total_bet = (int)(total_bet * Globals.scratchMrp);
                    Globals.TotalBet = total_bet;
                }


                // A merged row still holds its earlier total, which this sale's total adds to.
                myitem.total_bet = (total_bet + (history_loc == -1 ? 0 : int.Parse(myitem.total_bet))).ToString();
                myitem.total_win = "0";

                // Closing balance is open_bal minus total_bet, plus win, credit/debit and
                // commission, rounded by get2Decimal. For example, 749.5 − 20 + 0 + 0 + 0 gives
                // 729.5. result "-1" keeps the row marked as not yet decided.
                myitem.close_bal = (Globals.get2Decimal((Convert.ToDouble(myitem.open_bal) - float.Parse(myitem.total_bet) + float.Parse(myitem.total_win) + Convert.ToDouble(myitem.bal_cr_dr) + Convert.ToDouble(myitem.rolling_com)))).ToString();
                myitem.result = "-1";

                // A new row is appended. A merged row replaces the old one at the same index, so
                // the list order is kept.
                if (history_loc == -1)
                    Globals.listHistory.Add(myitem);

                else
                {
                    Globals.listHistory.RemoveAt(history_loc);
                    Globals.listHistory.Insert(history_loc, myitem);
                }

            }
            // The ticket is printed only when TempCh is 'R', at least one line exists, and this is
            // not a second resend.
            if ((Globals.TempCh == 'R') && (contents.Count > 0) && (ResultData.send_count < 2))
            {
                BarcodePrint(contents);
            }

            // The balance is taken from the reply header's tranamt, and available money is worked
            // out the same way as bal at the start.
            Globals.tran_bal = Globals.get2Decimal(res.tranamt);
            Globals.UserMoney = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.tran_bal);
            Globals.grandbet += Globals.TotalBet;
        }

        else
        {
            // Reached when at least one bet was rejected. The boards are cleared as in the
            // request-failed case, and the error lines built in the first pass stay in
            // Server_Error for display.
            Globals.boolInteractable = true;
            Globals.ecount++;
            print("timeout");
            char lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type)[0];
            switch (lttype)
            {
                case 'K':
                    TableScript.ClearCart();
                    break;
                case 'T':
                    BaccaratMainScript.mainScript.Reset();
                    break;
                case 'N':
                    if (ABMainScript.mainScriptObj != null)
                        ABMainScript.mainScriptObj.Clear();
                    break;
                case 'R':
                    if (RouletteMainScript.m_roulMainScript != null)
                        RouletteMainScript.m_roulMainScript.Reset();
                    if (KERMainScript.kERMainScript != null)
                        KERMainScript.kERMainScript.ClearBet();
                    break;
                case 'C':
                    TripleMainScript.mainScript.ClearBets();
                    break;
                case 'P':
                    TrippleJPMainScript.mainScript.ClearBets();
                    break;
                case 'E':
                    DoubleMainSCript.objDoubleMainSCript.ClearBets();
                    break;
                case 'D':
                    break;
                case 'I':
                    ThreeDiceMainScript.mainScript.ClearButtonOnclickHandler();
                    break;
                case 'M':
                    MatkaMainScript.mainScript.ClearBets();
                    break;
                case 'A':
                    STMainScript.mainScript.ClearBets();
                    break;
                case 'O':
                    if (SingleJPMainScript.mainScript != null)
                        SingleJPMainScript.mainScript.ClearBets();
                    break;
            }

            // A spin game's table takes bets again; a timer game's waits for its draw.
            Globals.boolInteractable = drtype[0] == 'O';
            // When the table takes bets again, the jackpot mask is switched off if that controller
            // exists. The auto-spin flag is cleared in either case, if its object exists.
            if (Globals.boolInteractable && JACKPOT_GAMECONTROLLER.instance != null)
                JACKPOT_GAMECONTROLLER.instance.MaskImageOnOff(false);
            if (AutoSpinControler.thisObj != null)
                AutoSpinControler.thisObj.flag = false;
        }

        // A user type of 0 with a roulette game calls Get_Sale on the KRDB component attached to
        // this object. A user type of 1 passes the raw reply and the first lt_type byte to
        // WriteSaleResult.
        if (Globals.UserType == 0 && lttype.Contains("R"))
        {
            transform.GetComponent<KRDB>().Get_Sale();
        }
        if (Globals.UserType == 1)
        {
            WriteSaleResult(GameResultBuffer, Globals.GameList[Globals.CurrentGameNumber].lt_type[0]);
        }

        // For most games the accumulated text is shown for 'F' and 'T' draws every time, and for
        // 'O' draws only when bets were rejected. For roulette, the message is not shown in the
        // special scene.
        if (lttype.Contains("R"))
        {
            if (drtype[0] == 'F' || drtype[0] == 'T' || (Globals.ecount != 0 && drtype[0] == 'O'))
            {
                if (SceneManager.GetActiveScene().name != "ElsalixER")
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            if (ResultData.srv_trno < 0)
            {
                if (SceneManager.GetActiveScene().name != "ElsalixER")
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains('C'.ToString()))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains('P'))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains('E'))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains("K"))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains("D"))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains("T"))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains("N"))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains("I"))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains("M"))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains('O') || lttype.Contains('A'))
        {
            if (drtype.Contains("F") || drtype.Contains("T") || (Globals.ecount != 0 && drtype.Contains("O")))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
        }
        else if (lttype.Contains('X'))
        {
            // Scratch shows the text only for 'F' draws. After a success with auto-loop on, the
            // next auto scratch starts; otherwise the scratch bets are cleared. The transaction
            // label uses the last detail record's srv_trno, and the broadcast receiver is
            // restarted.
            if (drtype.Contains("F"))
            {
                MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }

            if (Globals.ecount == 0 && AutoSpinControler.thisObj.loop)
            {
                Scratch.obj.StartCoroutine(Scratch.obj.DoAutoScratch());
            }
            else
            {
                ScratchMainScript.mainScript.ClearBets();
            }

            ScratchMainScript.mainScript.SetTranText(res2.srv_trno);
            Globals.RestartBroadcastReseiver(true);
        }
        // A TIME_MISMATCH code in the last detail record read starts a coroutine that forces the
        // application to quit.
        if (res2.qty == TIME_MISMATCH)
        {
            StartCoroutine(ApplicationQuitForce());
        }
    }

    #endregion

    #region BarcodePrint
    /// <summary>
    /// Shows a purchase message, then writes the ticket lines to a "Ticket" file under
    /// persistentDataPath. The file is copied into the temp folder under a name made of server
    /// seconds since the Unix epoch followed by the current millisecond; for example, 12345 and 7
    /// give "123457". File.Copy without overwrite fails if the target exists, which is why each
    /// copy gets a fresh name. Last, the bundled DOSPrinter program is run synchronously with
    /// "/RAW" and the copy's path. Forward slashes are turned into backslashes throughout, so the
    /// paths take the Windows form.
    /// </summary>
    void BarcodePrint(List<string> contents)
    {
        string tempPath = Application.persistentDataPath + "/Ticket";

        MessageBox.Show("Buy successful");

        FileUtil.WriteDefaultValues(contents, tempPath);

        string printpath = Application.dataPath + "/DOSPrinter/DOSPrinter.exe ";

        string system32folder = Path.GetTempPath();
        string newTicketCopyFile = "\\" + GetN_Sec().ToString() + (Globals.GetServerTime().Millisecond).ToString();

        File.Copy(Application.persistentDataPath.Replace("/", "\\") + "\\Ticket", system32folder + newTicketCopyFile);

        string cmd = "/RAW " + system32folder + newTicketCopyFile;//Give the path of text file from streamming assets

        printpath = printpath.Replace("/", "\\");

        Debug.Log(printpath);
        Debug.Log(cmd);
        string printCommand = printpath + cmd;
        Debug.Log(printCommand);
        PrintUtil.ExecuteCommandSync(printCommand);
    }
    #endregion

    #region GetN_Sec
    /// <summary>
    /// Server time as whole seconds since the Unix epoch, truncated to uint; BarcodePrint uses it
    /// to name ticket copies.
    /// </summary>
    uint GetN_Sec()
    {
        DateTime serverTime = Globals.GetServerTime();
        return (uint)(serverTime - new DateTime(1970, 1, 1)).TotalSeconds;
    }
    #endregion

    #region WinnigClaimRequest
    /// <summary>
    /// Sends the four bytes of srvNo, in the machine's byte order, as a MSG_CRUPWIN message. The
    /// array allocated first is replaced by the one GetBytes returns.
    /// </summary>
    public void WinningClaimRequest(uint srvNo)
    {
        byte[] data = new byte[4];
        data = BitConverter.GetBytes(srvNo);
        WriteData(data, 4, (ushort)MSG_TYPE.MSG_CRUPWIN);
    }
    #endregion

    #region ReprintTicketRequest
    /// <summary>
    /// Builds a six-byte payload: the two-byte MSG_SALE_REC_BILL code, then a four-byte transaction
    /// number of -1, both in the machine's byte order. The payload is sent as a MSG_BUY message, so
    /// the sub-type travels inside a buy message. Only the first two bytes of the ushort's bytes
    /// are copied.
    /// </summary>
    public void ReprintTicketRequest()
    {
        int trno = -1;
        byte[] l_data = new byte[4];
        byte[] data = new byte[6];
        int offset = 0;
        l_data = BitConverter.GetBytes((ushort)MSG_TYPE.MSG_SALE_REC_BILL);
        Array.Copy(l_data, 0, data, offset, 2);
        offset += 2;

        l_data = BitConverter.GetBytes(trno);
        Array.Copy(l_data, 0, data, offset, 4);
        offset += 4;

        WriteData(data, (ushort)offset, (ushort)MSG_TYPE.MSG_BUY);
    }
    #endregion

    #region WinningAmountClaim
    /// <summary>
    /// Decodes a crwinning_reshdr2 from the start of ResultBuffer. A negative srv_trno shows an
    /// error whose text comes from ResultData.srv_trno's code. A zero srv_trno shows the amount if
    /// Amt is positive, or a no-win message otherwise. Any positive srv_trno shows a generic
    /// failure message.
    /// </summary>
    public void WinningAmountClaim()
    {
        int offset = 0;
        uint t_winningtime = 0;

        string tmpstr = string.Empty;
        crwinning_reshdr2 res;
        res = new crwinning_reshdr2();
        res = ByteArrayToStructure<crwinning_reshdr2>(ResultBuffer.Skip(offset).ToArray());
        offset += Marshal.SizeOf(res);

        if (res.srv_trno < 0)             //sale request failed
        {
            Globals.Server_Error = get_sale_error(ResultData.srv_trno);
            if (Globals.isMobile)
            {
                MessageBox.Show(Globals.Server_Error);
            }
            else
            {
                MessageBox.Show(Globals.Server_Error);
            }
            // For an already-claimed ticket, the four bytes straight after the header are the
            // claim time in seconds. They are read at offset, which already counts the header
            // size, and shown as a date and a time.
            if (res.errorno1 == PWT_CLAIMED)
            {
                t_winningtime = BitConverter.ToUInt32(ResultBuffer.ToArray(), offset);
                DateTime winning = Globals.NsecToDT(t_winningtime);

                tmpstr += res.srv_trno + "\n on Date:" + winning.ToString("dd/MM/yyyy") + " at " + winning.ToString("HH:mm:ss");
                MessageBox.Show("Ticket Alread redeem " + tmpstr);
            }
        }
        else if (res.srv_trno == 0)
        {
            if (res.Amt > 0)
            {
                MessageBox.Show("Winning Amount Is " + res.Amt);
            }
            else
            {
                MessageBox.Show("No Gain ! Better Luck Next Time !!");
            }

        }
        else
        {
            MessageBox.Show("Something Went Wrong Try After Some Time");
        }
    }
    #endregion

    #region CancelTranRequest
    /// <summary>
    /// Sends a MSG_CANCEL message with a length of 0.
    /// </summary>
    public void CancelTranRequest()
    {
        byte[] data = new byte[BUFFSIZE1];
        WriteData(data, 0, (ushort)MSG_TYPE.MSG_CANCEL);
    }
    #endregion

    #region Send_Null_Request
    /// <summary>
    /// Sends an empty message of type 15 and returns boolConnected as it stands after the write.
    /// </summary>
    public bool Send_Null_Request()
    {
        WriteData(null, 0, 15);
        return boolConnected;
    }
    #endregion
}
