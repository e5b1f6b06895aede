/*
 * Handles one draw-result broadcast that is already in ResultBuffer. It decodes a fixed header,
 * adds to Globals.ServerTimeDiff when the announced draw is still ahead of the server clock today,
 * and stops unless the broadcast's type letter and five-byte code match the game selected in
 * Globals.GameList. The detail records after the header are decoded by type letter, stored in
 * Globals fields and result lists, and passed to whichever game script is loaded to start its
 * animation. For F draws the animation starts only when the header time equals
 * Globals.timeLastDraw; for other rounds the local boolHandle flag sends the outcome to a result
 * bar or result screen. Last, the pending rows of Globals.listHistory for this draw get the draw
 * time, result text, winnings from KRDB and a closing balance chained from the row before them,
 * while the Client fields lttype and drtype are overwritten along the way.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class Client : MonoBehaviour
{
    /// <summary>
    /// Reads ResultBuffer from offset 0, so the buffer must already hold a whole header followed by
    /// resHDR.ndetl detail records. Every branch indexes Globals.GameList with
    /// Globals.CurrentGameNumber, so that index must be valid before this is called.
    /// </summary>
    void BroadcastResultHandler()
    {
        // The header is at the start of the buffer and the detail records follow it back to back,
        // each Marshal.SizeOf(ser_drresult_dtls) bytes long. Record i therefore starts at header
        // size plus i times record size; with a 20-byte header and 16-byte records, record 2 would
        // begin at byte 52.
        broadcast_reshdr resHDR = ByteArrayToStructure<broadcast_reshdr>(ResultBuffer);
        // lt_type is one byte in the header; turning it into a char gives the type letter that is
        // compared with the current game's type further down.
        String resLtType = Convert.ToChar(resHDR.lt_type).ToString();


        // Both values are kept in Globals because the roulette branches later copy them into their
        // draw-time and draw-date labels. resultDrDate is today's server date, not the date
        // carried in the header.
        Globals.resultdrawtime = Get_HDR_Time(resHDR.dr_time);
        Globals.resultDrDate = Globals.GetServerTime().ToString("dd/MM/yyyy");
        string mCurrenttime = Globals.GetServerTime().ToString("HH:mm:ss");
        // mDrawDate is the header's date as text. The equality test below holds only when
        // Get_HDR_Date gives exactly the same dd/MM/yyyy text as the server-date string above.
        string mDrawDate = Get_HDR_Date(resHDR.dr_date);
        bool boolHandle = false;
        // Both times are fixed-width, zero-padded HH:mm:ss text, so comparing them as strings
        // orders them like times. The block runs only when the broadcast is for today and its draw
        // time is still later than the server clock.
        if (Globals.resultDrDate.CompareTo(mDrawDate) == 0 && mCurrenttime.CompareTo(Globals.resultdrawtime) < 0)
        {

            // Turns each HH:mm:ss string into seconds since midnight by subtracting 48, the code
            // of '0', from each digit character, then takes draw minus current. Example: draw
            // 10:15:00 is 36900 s and clock 10:14:30 is 36870 s, so StimeDiff is 30. The condition
            // above guarantees the result is positive.
            int StimeDiff = (((Globals.resultdrawtime[0] - 48) * 10 + (Globals.resultdrawtime[1] - 48)) * 60 * 60) +
                    (((Globals.resultdrawtime[3] - 48) * 10 + (Globals.resultdrawtime[4] - 48)) * 60) +
                    ((Globals.resultdrawtime[6] - 48) * 10 + (Globals.resultdrawtime[7] - 48)) - ((((mCurrenttime[0] - 48) * 10 + (mCurrenttime[1] - 48)) * 60 * 60) +
                    (((mCurrenttime[3] - 48) * 10 + (mCurrenttime[4] - 48)) * 60) +
                    ((mCurrenttime[6] - 48) * 10 + (mCurrenttime[7] - 48)));

            // The gap is added to the stored offset rather than assigned, so earlier adjustments
            // stay in Globals.ServerTimeDiff and later broadcasts add to it again.
            Globals.ServerTimeDiff += StimeDiff;

            print(Globals.resultdrawtime + "| " + mCurrenttime + "|" + Globals.ServerTimeDiff + "|" + StimeDiff);
        }

        // lttype is a Client field, not a local, so this replaces its value for the rest of the
        // class. It holds the current game's type bytes as ASCII text, and only its first
        // character is compared with the broadcast.
        lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        // A broadcast for another game type leaves here. By this point only the time values set
        // above have changed, and none of the result, history or animation state has been touched.
        if (resLtType[0] != lttype[0])
        {
            return;
        }
        print("Resultlttype = " + lttype);



        // check ltcode and drtype same as current open screen
        byte[] lcode = new byte[5];
        // Copies the first five bytes of the current game's code into a separate array so it can
        // be compared with the header code as a sequence.
        for (int i = 0; i < lcode.Length; i++)
        {
            lcode[i] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
        }
        // SequenceEqual also compares lengths, so resHDR.lt_code must be exactly five bytes and
        // equal byte for byte. A result for another game of the same type letter returns here.
        if (!resHDR.lt_code.SequenceEqual(lcode))
        {
            return;
        }

        string strResDate = string.Empty;
        // strResponse is reused for every detail record. In the loops below it ends up holding the
        // last record read, unless a branch decodes the first record again on purpose.
        var strResponse = new ser_drresult_dtls();
        // drtype is a Client field too. Most branches test it with Contains for 'F', 'T' and 'O';
        // the O and A branches and the last history pass test only its first character.
        drtype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        int buffPointer = Marshal.SizeOf(resHDR); // index of rows details
        // K branch: up to 20 numeric results are read into a fixed 20-slot integer array, and the
        // header's draw time travels with them.
        if (lttype[0] == 'K')
        {
            Globals.keno_result retResult = new Globals.keno_result();
            // When ndetl is less than 20, the slots past it stay 0 and are still copied into
            // history rows.
            retResult.ResultArray = new int[20];
            retResult.draw_time = resHDR.dr_time;
            // The loop stops at ndetl or at 20 records, whichever comes first, so any further
            // records in the buffer are not read.
            for (int i = 0; i < resHDR.ndetl && i < retResult.ResultArray.Length; i++)
            {
                strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                // Each record's slno bytes must be ASCII digits, optionally surrounded by spaces,
                // which Convert.ToInt32 accepts. Any other text throws here, outside any try
                // block, and the exception leaves the handler.
                retResult.ResultArray[i] = Convert.ToInt32(Encoding.ASCII.GetString(strResponse.slno));
                buffPointer += Marshal.SizeOf(strResponse);
            }
            buffPointer = Marshal.SizeOf(resHDR);

            // Walks the whole history list and rewrites every row that belongs to this draw. More
            // than one row can match, for example several pending bets on the same draw.
            for (int i = 0; i < Globals.listHistory.Count; i++)
            {
                bool boolFound = false;
                int drawtime = 0;
                int resTime = 0;
                // The header draw time is read as one integer, for example text "101500" becomes
                // 101500, so it can be compared with a history time whose colons are removed.
                int resDrtime = Convert.ToInt32(Encoding.ASCII.GetString(resHDR.dr_time));
                // For T or O draw types, any row whose play_draw is still the blank time text "  :
                // :  " is taken as belonging to this result, whatever its other fields say.
                if (drtype.Contains("T") || drtype.Contains("O"))
                {
                    if (Globals.listHistory[i].play_draw.Contains("  :  :  "))
                    {
                        resTime = resDrtime;
                        boolFound = true;
                    }
                }
                // Only when no blank-time match was made and the draw type contains F is the row's
                // own time compared: "10:15:00" loses its colons, becomes 101500, and matches a
                // header time that parses to 101500.
                if (!boolFound && drtype.Contains("F"))
                {
                    resTime = Convert.ToInt32(Globals.listHistory[i].play_draw.Replace(":", string.Empty));
                    if (resTime == resDrtime)
                    {
                        boolFound = true;
                    }
                }
                if (boolFound)
                {
                    // The row is read into a local, changed, and written back by RemoveAt and
                    // Insert at the same index, which leaves the list order and count unchanged.
                    Globals.history_struct tmpgamehist = Globals.listHistory[i];
                    // The blank or old time is replaced by the formatted header time, so a row
                    // matched once through the blank text is not matched that way by a later
                    // broadcast.
                    tmpgamehist.play_draw = Get_HDR_Time(resHDR.dr_time);

                    // Balances are chained: a matched row opens with the closing balance of the
                    // row before it. Because the walk goes forward, that earlier row already holds
                    // its updated value if it matched too. The first row keeps its own opening
                    // balance.
                    if (i > 0)
                    {
                        tmpgamehist.open_bal = Globals.listHistory[i - 1].close_bal;
                    }
                    else
                    {
                        tmpgamehist.open_bal = Globals.listHistory[i].open_bal;
                    }


                    // Only rows with trantype 128 ask the KRDB component for the winning of their
                    // trans_id; every other row gets a win of 0. The lookup needs a KRDB component
                    // on this same GameObject.
                    if (tmpgamehist.trantype == 128)
                    {
                        drawtime = (int)gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[i].trans_id));
                    }
                    tmpgamehist.total_win = drawtime.ToString();
                    // Closing balance is open minus bet plus win plus bal_cr_dr plus rolling_com,
                    // passed through Globals.get2Decimal and stored as text. Example: open 100,
                    // bet 10, win 25, bal_cr_dr 0 and rolling_com 0.5 give 115.5. Every field here
                    // is a string, so non-numeric text throws.
                    tmpgamehist.close_bal =
                        Globals.get2Decimal(Convert.ToDouble(tmpgamehist.open_bal) - float.Parse(tmpgamehist.total_bet) + float.Parse(tmpgamehist.total_win) +
                                Convert.ToDouble(tmpgamehist.bal_cr_dr) + Convert.ToDouble(tmpgamehist.rolling_com)).ToString();
                    // The row gets its own 20-slot array with a copy of the numbers, so later
                    // changes to retResult or the Globals result arrays do not reach it.
                    tmpgamehist.resultArray = new int[20];
                    retResult.ResultArray.CopyTo(tmpgamehist.resultArray, 0);

                    Globals.listHistory.RemoveAt(i);
                    Globals.listHistory.Insert(i, tmpgamehist); // for update result
                }
                buffPointer = Marshal.SizeOf(resHDR);
            }

            // strResDate is the header time as text. Convert.ToDateTime reads it as that time on
            // today's date, and only its TimeOfDay is compared below.
            strResDate = Get_HDR_Time(resHDR.dr_time);

            // F draws start the animation only for the round that has just closed, when the header
            // time equals the time of day of Globals.timeLastDraw. A result for any other round
            // sets boolHandle instead.
            if (drtype.Contains("F"))
            {
                TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                {
                    /* ============================================ Start With Animation ============================================= */

                    if (KenoMainScript.mainScript != null)
                    {
                        // The result array is handed to Globals by reference, not copied. The
                        // animation flag is then raised and the coroutine is started on this
                        // MonoBehaviour, so it runs only while this Client stays active.
                        Globals.CurrentTimerResultArray = retResult.ResultArray;
                        Globals.boolKenoAnimation = true;
                        Globals.RestartBroadcastReseiver(true);
                        StartCoroutine(KenoMainScript.mainScript.StartAnimation());
                    }
                }
                else
                {
                    boolHandle = true;
                }
            }
            else if (drtype.Contains("O"))
            {
                // O draws skip the time check: the spin result is published and the animation
                // coroutine starts at once, using KenoMainScript.mainScript directly.
                Globals.CurrentSpinResultArray = retResult.ResultArray;
                Globals.boolKenoAnimation = true;
                Globals.RestartBroadcastReseiver(true);
                StartCoroutine(KenoMainScript.mainScript.StartAnimation());
            }
        }
        else if (lttype[0] == 'T')
        {
            // T branch: up to six text records, each a short card code. The header's draw time is
            // kept with them for the ordered append to BaccaratResultList.
            Globals.baccarat_result objResult = new Globals.baccarat_result();
            objResult.ResultArray = new string[6];
            objResult.draw_time = resHDR.dr_time;

            // Reads at most six records. Slots past ndetl stay null, and the card conversion
            // inside the try then throws on them, which sends control to the catch block.
            for (int i = 0; i < resHDR.ndetl && i < objResult.ResultArray.Length; i++)
            {

                strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                objResult.ResultArray[i] = Encoding.ASCII.GetString(strResponse.slno);
                buffPointer += Marshal.SizeOf(strResponse);
            }

            // arrTemp receives one card index per record. It has the same six slots as
            // ResultArray, whatever ndetl is.
            int[] arrTemp = new int[objResult.ResultArray.Length];
            char[] arrOfResult = objResult.ResultArray[0].ToCharArray();
            // The first character of the first record becomes Globals.winnerBaccarat. This runs
            // before the try, so a missing first record throws out of the handler.
            Globals.winnerBaccarat = arrOfResult[0].ToString();
            // Everything that can fail on a malformed record is inside this try. On any exception
            // the catch still stores objResult in the result list under the same ordering test and
            // returns, which skips the result-bar call at the end.
            try
            {
                for (int j = 0; j < objResult.ResultArray.Length; j++)
                {
                    char[] arrOfCard = objResult.ResultArray[j].ToCharArray();
                    int tempA = 0;
                    // Character 1 of a record picks a block of 13: C gives 0, D 13, H 26, S 39.
                    // Any other character leaves 0.
                    switch (arrOfCard[1])
                    {
                        case 'C':
                            tempA = 0;
                            break;
                        case 'D':
                            tempA = 13;
                            break;
                        case 'H':
                            tempA = 26;
                            break;
                        case 'S':
                            tempA = 39;
                            break;
                    }
                    int tempB = 0;
                    // Character 2 is the rank: T, J, Q and K give 10 to 13, a digit gives its
                    // value, and any other character fails the conversion and falls back to 0.
                    switch (arrOfCard[2])
                    {
                        case 'T':
                            tempB = 10;
                            break;
                        case 'J':
                            tempB = 11;
                            break;
                        case 'Q':
                            tempB = 12;
                            break;
                        case 'K':
                            tempB = 13;
                            break;
                        default:
                            try
                            {
                                tempB = Convert.ToInt32(arrOfCard[2].ToString());
                            }
                            catch (Exception ex)
                            {
                                tempB = 0;
                            }
                            break;
                    }

                    // Index = suit block + rank - 1. Example: a record with 'H' at index 1 and 'Q'
                    // at index 2 gives 26 + 12 - 1 = 37; 'C' and '5' give 0 + 5 - 1 = 4.
                    arrTemp[j] = tempA + tempB - 1;
                }

                 strResDate = Get_HDR_Time(resHDR.dr_time);

                // Same round test as the K branch: only the result whose time equals timeLastDraw
                // reaches the animation, and any other F result sets boolHandle.
                if (drtype.Contains("F"))
                {
                    TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                    if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                    {
                        if (BaccaratMainScript.mainScript != null)
                        {

                            // CopyTo writes into an array Globals already holds, so
                            // BaccaratTimerResultArray must exist with at least six slots;
                            // otherwise CopyTo throws and the catch path runs.
                            arrTemp.CopyTo(Globals.BaccaratTimerResultArray, 0);
                            /* ============================================ Start With Animation ============================================= */
                            if (Globals.BaccaratStarted)
                            {
                                // The coroutine starts only when Globals.BaccaratStarted is set,
                                // while the broadcast receiver restart below runs either way.
                                StartCoroutine(BaccaratMainScript.mainScript.BaccartAnimation());
                            }

                            Globals.RestartBroadcastReseiver(true);
                        }
                    }
                    else
                    {
                        boolHandle = true;
                    }
                }
                else if (drtype.Contains("O"))
                {
                    // O results are copied into BaccaratSpinResultArray with no time check, then
                    // the animation and restart follow as in the F path.
                    arrTemp.CopyTo(Globals.BaccaratSpinResultArray, 0);
                    /* ============================================ Start With Animation ============================================= */
                    if (Globals.BaccaratStarted)
                    {
                        StartCoroutine(BaccaratMainScript.mainScript.BaccartAnimation());
                    }
                    Globals.RestartBroadcastReseiver(true);
                }

                buffPointer = Marshal.SizeOf(resHDR);
                // History update as in the K branch. The stored result array holds the card
                // indices, and the result text holds the winner character.
                for (int i = 0; i < Globals.listHistory.Count; i++)
                {
                    bool boolFound = false;
                    double drawtime = 0.0;
                    int resTime = 0;
                    int resDrtime = Convert.ToInt32(Encoding.ASCII.GetString(resHDR.dr_time));
                    if (drtype.Contains("T") || drtype.Contains("O"))
                    {
                        if (Globals.listHistory[i].play_draw.Contains("  :  :  "))
                        {
                            resTime = resDrtime;
                            boolFound = true;
                        }
                    }
                    if (!boolFound && drtype.Contains("F"))
                    {
                        resTime = Convert.ToInt32(Globals.listHistory[i].play_draw.Replace(":", string.Empty));
                        if (resTime == resDrtime)
                        {
                            boolFound = true;
                        }
                    }
                    if (boolFound)
                    {

                        Globals.history_struct tmpgamehist = Globals.listHistory[i];

                        if (i > 0)
                        {
                            tmpgamehist.open_bal = Globals.listHistory[i - 1].close_bal;
                        }
                        else
                        {
                            tmpgamehist.open_bal = Globals.listHistory[i].open_bal;
                        }

                        double openBalance = Convert.ToDouble(tmpgamehist.open_bal);


                        if (tmpgamehist.trantype == 128)
                        {
                            // A double here, so total_win keeps any fraction the KRDB lookup
                            // returns before the closing balance is computed from it.
                            drawtime = gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[i].trans_id));
                        }
                        tmpgamehist.play_draw = Get_HDR_Time(resHDR.dr_time);
                        print("fill entry " + drawtime);
                        tmpgamehist.total_win = drawtime.ToString();

                        tmpgamehist.close_bal =
                            Globals.get2Decimal(Convert.ToDouble(tmpgamehist.open_bal) - float.Parse(tmpgamehist.total_bet) + float.Parse(tmpgamehist.total_win) +
                                Convert.ToDouble(tmpgamehist.bal_cr_dr) + Convert.ToDouble(tmpgamehist.rolling_com)).ToString();
                        // ToCharArray followed by Join with an empty separator rebuilds the same
                        // one-character string that winnerBaccarat holds.
                        tmpgamehist.result = string.Join("", Globals.winnerBaccarat.ToCharArray());


                        // Each matched row gets its own six-slot copy of arrTemp.
                        tmpgamehist.resultArray = new int[6];
                        arrTemp.CopyTo(tmpgamehist.resultArray, 0);
                        Globals.listHistory.RemoveAt(i);
                        Globals.listHistory.Insert(i, tmpgamehist); // for update result

                    }
                    buffPointer = Marshal.SizeOf(resHDR);
                }

            }
            catch (Exception e)
            {
                // For F draws the result is appended only when its draw-time text sorts after that
                // of the last stored entry, which keeps the list in rising time order and drops
                // repeats. O results are always appended. The last entry is read by index, so the
                // list must not be empty when drtype contains F.
                if ((drtype.Contains("F") && Encoding.ASCII.GetString
                        (Globals.BaccaratResultList[Globals.BaccaratResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(objResult.draw_time)) < 0)||drtype.Contains("O"))
                {
                    Globals.BaccaratResultList.Add(objResult);
                }
                return;
            }


            // Same ordered-append rule as in the catch block, reached when every record decoded
            // without an exception.
            if ((drtype.Contains("F") && Encoding.ASCII.GetString
                    (Globals.BaccaratResultList[Globals.BaccaratResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(objResult.draw_time)) < 0)||drtype.Contains("O"))
            {
                Globals.BaccaratResultList.Add(objResult);
            }
            // boolHandle is set here only by an F result for a round other than timeLastDraw. In
            // that case the result bar is shown instead of an animation.
            if (boolHandle)
            {
                if (BaccaratMainScript.mainScript != null)
                {
                    print("Calling Resultbar");
                    BaccaratMainScript.mainScript.ResultBar();
                }
            }


            /* ========================================== END ============================================ */

        }
        else if (lttype[0] == 'N')
        {
            // N branch: the array is sized from ndetl and every record is read with no upper
            // limit, unlike the six-slot branch above.
            Globals.ab_result objResult = new Globals.ab_result();
            // With ndetl 0 the array is empty, and reading element 0 below throws before the try
            // is entered.
            objResult.ResultArray = new string[resHDR.ndetl];
            objResult.draw_time = resHDR.dr_time;
            for (int i = 0; i < resHDR.ndetl; i++)
            {

                strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                objResult.ResultArray[i] = Encoding.ASCII.GetString(strResponse.slno);
                buffPointer += Marshal.SizeOf(strResponse);
            }
            strResDate = Get_HDR_Time(resHDR.dr_time);
            int[] arrTemp = new int[objResult.ResultArray.Length];
            char[] arrOfResult = objResult.ResultArray[0].ToCharArray();
            // The first character of the first record is published as Globals.winnerAndarBahar.
            Globals.winnerAndarBahar = arrOfResult[0].ToString();
            try
            {
                // Same suit and rank conversion as the T branch: each record becomes suit block (C
                // 0, D 13, H 26, S 39) plus rank minus one.
                for (int j = 0; j < objResult.ResultArray.Length; j++)
                {
                    char[] arrOfCard = objResult.ResultArray[j].ToCharArray();
                    int tempA = 0;
                    switch (arrOfCard[1])
                    {
                        case 'C':
                            tempA = 0;
                            break;
                        case 'D':
                            tempA = 13;
                            break;
                        case 'H':
                            tempA = 26;
                            break;
                        case 'S':
                            tempA = 39;
                            break;
                    }
                    int tempB = 0;
                    switch (arrOfCard[2])
                    {
                        case 'T':
                            tempB = 10;
                            break;
                        case 'J':
                            tempB = 11;
                            break;
                        case 'Q':
                            tempB = 12;
                            break;
                        case 'K':
                            tempB = 13;
                            break;
                        default:
                            try
                            {
                                tempB = Convert.ToInt32(arrOfCard[2].ToString());
                            }
                            catch (Exception ex)
                            {
                                tempB = 0;
                            }
                            break;
                    }

                    arrTemp[j] = tempA + tempB - 1;
                }
                if (drtype.Contains("F"))
                {
                    TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                    if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                    {
                        if (ABMainScript.mainScriptObj != null)
                        {
                            // arrTemp itself is stored, not a copy, and the same array object is
                            // later attached to every matching history row.
                            Globals.AB_TimerResultArray = arrTemp;
                            /* ============================================ Start With Animation ============================================= */
                            Globals.boolABAnimation = true;
                            Globals.RestartBroadcastReseiver(true);
                            StartCoroutine(ABMainScript.mainScriptObj.ABanimationStart());
                        }
                        else
                        {
                            // When no ABMainScript is loaded, the indices and the first record's
                            // text go to Globals.ACTION_START_ANIMATION instead of a coroutine on
                            // the script.
                            Globals.ACTION_START_ANIMATION(arrTemp, objResult.ResultArray[0]);
                            Globals.RestartBroadcastReseiver(true);
                        }
                    }
                    else
                    {
                        boolHandle = true;
                    }
                }
                else if (drtype.Contains("O"))
                {
                    // O results need no time check; they take the same script-or-action choice as
                    // the F path, with AB_SpinResultArray in place of AB_TimerResultArray.
                    if (ABMainScript.mainScriptObj != null)
                    {
                        Globals.AB_SpinResultArray = arrTemp;
                        /* ============================================ Start With Animation ============================================= */
                        Globals.boolABAnimation = true;
                        Globals.RestartBroadcastReseiver(true);
                        StartCoroutine(ABMainScript.mainScriptObj.ABanimationStart());
                    }
                    else
                    {
                        Globals.RestartBroadcastReseiver(true);
                        Globals.ACTION_START_ANIMATION(arrTemp, objResult.ResultArray[0]);
                    }
                }

                buffPointer = Marshal.SizeOf(resHDR);
                // This round's first record, also when no history row is updated.
                Globals.resultAndarBahar = objResult.ResultArray[0].ToCharArray();
                // History update. Here total_win goes through get2Decimal before the closing
                // balance is computed from it, and the result text is the first record's
                // characters.
                for (int i = 0; i < Globals.listHistory.Count; i++)
                {
                    bool boolFound = false;
                    double drawtime = 0.0;
                    int resTime = 0;
                    int resDrtime = Convert.ToInt32(Encoding.ASCII.GetString(resHDR.dr_time));
                    if (drtype.Contains("T") || drtype.Contains("O"))
                    {
                        if (Globals.listHistory[i].play_draw.Contains("  :  :  "))
                        {
                            resTime = resDrtime;
                            boolFound = true;
                        }
                    }
                    if (!boolFound && drtype.Contains("F"))
                    {
                        resTime = Convert.ToInt32(Globals.listHistory[i].play_draw.Replace(":", string.Empty));
                        if (resTime == resDrtime)
                        {
                            boolFound = true;
                        }
                    }

                    if (boolFound)
                    {

                        Globals.history_struct tmpgamehist = Globals.listHistory[i];

                        tmpgamehist.play_draw = Get_HDR_Time(resHDR.dr_time);


                        if (i > 0)
                        {
                            tmpgamehist.open_bal = Globals.listHistory[i - 1].close_bal;
                        }
                        else
                        {
                            tmpgamehist.open_bal = Globals.listHistory[i].open_bal;
                        }

                        if (tmpgamehist.trantype == 128)
                        {
                            drawtime = gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[i].trans_id));
                        }
                        tmpgamehist.total_win = Globals.get2Decimal(drawtime).ToString();

                        tmpgamehist.close_bal =
                            Globals.get2Decimal(Convert.ToDouble(tmpgamehist.open_bal) - float.Parse(tmpgamehist.total_bet) + float.Parse(tmpgamehist.total_win) +
                                Convert.ToDouble(tmpgamehist.bal_cr_dr) + Convert.ToDouble(tmpgamehist.rolling_com)).ToString();
                        tmpgamehist.result = string.Join("", Globals.resultAndarBahar);


                        // Every row matched here shares this one array object, and so does
                        // whichever Globals array received arrTemp above. Changing its elements
                        // anywhere changes them in all of them.
                        tmpgamehist.resultArray = arrTemp;

                        Globals.listHistory.RemoveAt(i);
                        Globals.listHistory.Insert(i, tmpgamehist); // for update result
                    }

                    buffPointer = Marshal.SizeOf(resHDR);
                }

            }
            catch (Exception e)
            {
                // Same ordered-append rule as the T branch, applied to Globals.AB_ResultList; for
                // F draws it needs at least one earlier entry.
                if ((drtype.Contains("F") && Encoding.ASCII.GetString
                        (Globals.AB_ResultList[Globals.AB_ResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(objResult.draw_time)) < 0) ||drtype.Contains("O"))
                {
                    Globals.AB_ResultList.Add(objResult);
                }
                return;
            }

            if ((drtype.Contains("F") && Encoding.ASCII.GetString
                     (Globals.AB_ResultList[Globals.AB_ResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(objResult.draw_time)) < 0) ||drtype.Contains("O"))
            {
                Globals.AB_ResultList.Add(objResult);
            }
            // For an F result of another round, the loaded script shows its result bar, or without
            // it Globals.ACTION_SHOW_RESULT(true) is raised.
            if (boolHandle)
            {
                if (ABMainScript.mainScriptObj != null)
                {
                    print("Calling Resultbar");
                    ABMainScript.mainScriptObj.ResultBar();
                }
                else
                {
                    Globals.ACTION_SHOW_RESULT(true);
                }
            }


            /* ========================================== END ============================================ */

        }
        else if (lttype[0] == 'X')
        {
            // X branch: each detail record is copied into DrawResultList. The list is cleared
            // first, so afterwards it holds only this draw's records.
            Globals.krdb_getResults objResult = new Globals.krdb_getResults();
            Globals.DrawResultList.Clear();
            for (int i = 0; i < resHDR.ndetl; i++)
            {

                strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                // The header time is written into every entry, together with the prize, result,
                // serial and t_no fields of that record.
                objResult.draw_time = resHDR.dr_time;
                objResult.prize_no = strResponse.prize_no;
                objResult.res_no = strResponse.res_no;
                objResult.slno = strResponse.slno;
                objResult.t_no = strResponse.t_no;
                Globals.DrawResultList.Add(objResult);
                buffPointer += Marshal.SizeOf(strResponse);
            }

            strResDate = Get_HDR_Time(resHDR.dr_time);

            try
            {
                // Only F draws have an on-screen step in this branch. All draw types then go on to
                // the history update.
                if (drtype.Contains("F"))
                {
                    TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                    if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                    {
                        if (ScratchMainScript.mainScript != null)
                        {
                            // ResultBar is called when the header time equals timeLastDraw and the
                            // script is loaded; a result for another round does nothing here.
                            ScratchMainScript.mainScript.ResultBar();
                            print("result");
                            Globals.RestartBroadcastReseiver(true);
                        }
                    }
                }
                buffPointer = Marshal.SizeOf(resHDR);
                // History update as above. The result text is "-", and no result array is stored
                // on the row.
                for (int i = 0; i < Globals.listHistory.Count; i++)
                {
                    bool boolFound = false;
                    double drawtime = 0.0;
                    int resTime = 0;
                    int resDrtime = Convert.ToInt32(Encoding.ASCII.GetString(resHDR.dr_time));
                    if (drtype.Contains("T") || drtype.Contains("O"))
                    {
                        if (Globals.listHistory[i].play_draw.Contains("  :  :  "))
                        {
                            resTime = resDrtime;
                            boolFound = true;
                        }
                    }
                    if (!boolFound && drtype.Contains("F"))
                    {
                        resTime = Convert.ToInt32(Globals.listHistory[i].play_draw.Replace(":", string.Empty));
                        if (resTime == resDrtime)
                        {
                            boolFound = true;
                        }
                    }
                    if (boolFound)
                    {
                        Globals.history_struct tmpgamehist = Globals.listHistory[i];

                        tmpgamehist.play_draw = Get_HDR_Time(resHDR.dr_time);


                        if (i > 0)
                        {
                            tmpgamehist.open_bal = Globals.listHistory[i - 1].close_bal;
                        }
                        else
                        {
                            tmpgamehist.open_bal = Globals.listHistory[i].open_bal;
                        }

                        if (tmpgamehist.trantype == 128)
                        {
                            drawtime = gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[i].trans_id));
                        }
                        tmpgamehist.total_win = Globals.get2Decimal(drawtime).ToString();

                        tmpgamehist.close_bal =
                            Globals.get2Decimal(Convert.ToDouble(tmpgamehist.open_bal) - float.Parse(tmpgamehist.total_bet) + float.Parse(tmpgamehist.total_win) +
                                Convert.ToDouble(tmpgamehist.bal_cr_dr) + Convert.ToDouble(tmpgamehist.rolling_com)).ToString();
                        tmpgamehist.result = "-";

                        Globals.listHistory.RemoveAt(i);
                        Globals.listHistory.Insert(i, tmpgamehist); // for update result
                    }
                    buffPointer = Marshal.SizeOf(resHDR);
                }
            }
            catch (Exception e)
            {
            }

        }

        else
        {
            // All remaining types share this path. Every record is read only to move past it, so
            // strResponse ends as the last record, or as the empty value created above when ndetl
            // is 0, and the per-type code reads from it.
            try
            {
                for (int i = 0; i < resHDR.ndetl; i++)
                {
                    strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                    buffPointer += Marshal.SizeOf(strResponse);
                }

                strResDate = Get_HDR_Time(resHDR.dr_time);

                // R branch: two kinds of screen handle this type, and the active scene decides
                // which one gets the result.
                if (lttype[0] == 'R')
                {
                    // The ElsalixER scene is checked before the roulette script, so it takes this
                    // branch even if a roulette script instance exists.
                    if (SceneManager.GetActiveScene().name == "ElsalixER")
                    {
                        if (drtype.Contains("F"))
                        {
                            // This print parses slno itself, so a non-numeric slno already throws
                            // here, before the round comparison, and the catch below only prints
                            // the message.
                            print("timeLastDraw" + Globals.timeLastDraw + " slon is" + Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno)) + "  sdt time is  " + Convert.ToDateTime(strResDate).TimeOfDay);

                            TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;


                            if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                            {
                            
                                Debug.Log("Enter into F   if   ");
                                Globals.boolAnimRunnig = true;
                                // The last record's slno, read as an integer, is the value passed
                                // to OnBallResult.
                                Globals.valStopRTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                print("Result is "+ Globals.valStopRTimer);
                               KERMainScript.kERMainScript.OnBallResult(Globals.valStopRTimer);
                                
                            }
                            else
                            {
                                Debug.Log("Enter into F   else   ");
                                boolHandle = true;
                                // For an F result of another round the static
                                // KERMainScript.ResultCome flag is set here, and boolHandle is
                                // read again after the try.
                                KERMainScript.ResultCome = true;
                            }
                        }
                        else if (drtype.Contains("O"))
                        {
                                // O results skip the time check and also record
                                // Globals.AnimationDrawTime before the value is passed on.
                                Globals.boolAnimRunnig = true;
                                Globals.AnimationDrawTime = Globals.resultdrawtime;
                                Globals.valStopRSpin = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                Globals.RestartBroadcastReseiver(true);
                                KERMainScript.kERMainScript.OnBallResult(Globals.valStopRSpin);
                        }
                    }
                    else if (RouletteMainScript.m_roulMainScript != null)
                    {
                        // The camera zoom runs only on the ARoulette scene when IsZoomArRoulette
                        // is set. It comes before the draw type is examined, so it happens for
                        // every draw type in this branch.
                        if("ARoulette" == SceneManager.GetActiveScene().name && Globals.IsZoomArRoulette)
                        {
                            CameraScript.cameraScriptObj.objTopMiddleCamera.GetComponent<Animator>().SetBool("CameraZoomAnimation", true);
                        }

                            if (drtype.Contains("F"))
                        {
                            print("timeLastDraw" + Globals.timeLastDraw);
                            TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                            if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                            {
                                // Each mask object is switched on, only when the array field
                                // itself is set.
                                if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
                                {
                                    foreach (var item in RouletteMainScript.m_roulMainScript.m_imageMasks)
                                    {
                                        item.SetActive(true);
                                    }
                                }

                                // The draw time, date and machine labels are filled from the
                                // values saved at the top of the handler, each with a leading
                                // space.
                                Globals.AnimationDrawTime = Globals.resultdrawtime;
                                RouletteMainScript.m_roulMainScript.m_Drtime.text = " " + Globals.AnimationDrawTime;
                                RouletteMainScript.m_roulMainScript.m_Drdate.text = " " + Globals.resultDrDate;
                                RouletteMainScript.m_roulMainScript.m_DrOltid.text = " " + Globals.machine;
                                Globals.boolAnimRunnig = true;
                                Globals.valStopRTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                Globals.RestartBroadcastReseiver(true);
                                // Random.Range with int arguments leaves out the upper bound, so
                                // outtrig is between 0 and 6.
                                StartTriggerScript.outtrig = UnityEngine.Random.Range(0, 7);

                                // Outside ARoulette the result steers the ball: the trigger at the
                                // result's index is enabled, so NumberTriggers needs more entries
                                // than the largest result value.
                                if ("ARoulette" != SceneManager.GetActiveScene().name)
                                {
                                    BallAnimScript.thisObj.NumberTriggers[Globals.valStopRTimer].enabled = true;
                                    if (!Globals.isMobile && Globals.IsZoomEuropeanRoulette)
                                    {
                                        RouletteMainScript.m_roulMainScript.m_RouletteGameobjZoom.SetInteger("RouletteZoom", 1);
                                    }
                                    CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;
                                    CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig + 1 == 8 ? 0 : StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;
                                    CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig - 1 == -1 ? 7 : StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;

                                    // The 37 entries contain each value from 0 to 36 exactly once.
                                    // Only a result's position in this order is used below.
                                    List<int> numbers = new List<int> { 3, 26, 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35 };

                                    // Each position in the order is worth 9 degrees here. A value
                                    // not in the list gives IndexOf -1, so the factor becomes -9.
                                    float factor = (9 * numbers.IndexOf(Globals.valStopRTimer));
                                    // Example: outtrig 2 and result 0, which is at position 2,
                                    // give 2*45 - 18 + 10 = 82. That angle becomes the inner
                                    // wheel's Y rotation two lines below.
                                    Globals.EuropeanInnerWheelToRotate = (StartTriggerScript.outtrig * 45) - factor + 10;
                                    BallAnimScript.thisObj.InnerWheelAnimator.SetBool("InnerWhellBool", true);
                                    StartTriggerScript.starttriggerobj.innerWheel.transform.localEulerAngles = new Vector3(0, Globals.EuropeanInnerWheelToRotate, 0);
                                    StartTriggerScript.starttriggerobj.InnerWheelPolysurface.transform.localEulerAngles = new Vector3(0, 0, 0);

                                }
                                StartCoroutine(CameraScript.cameraScriptObj.CameraAnimationStart());
                                // The 64-bit FileTime value is cast to int; in C#'s default
                                // unchecked context this keeps its low 32 bits. The seed is set
                                // after outtrig was drawn above.
                                UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();          
                                if ("ARoulette" == SceneManager.GetActiveScene().name)
                                {
                                    // ARoulette places the ball through its own script instead of
                                    // the trigger and wheel setup used on the other scene.
                                    StartBallAnimationPosition.starBallAnimationObj.starBallPostionToStartAnimation();
                                }
                            }
                            else
                            {
                                // An F result for another round only sets boolHandle; the R
                                // handling after the try decides what to show.
                                boolHandle = true;
                            }
                        }
                        else if (drtype.Contains("T"))
                        {

                            Globals.AnimationDrawTime = Globals.resultdrawtime;
                            RouletteMainScript.m_roulMainScript.m_Drtime.text = " " + Globals.AnimationDrawTime;
                            RouletteMainScript.m_roulMainScript.m_Drdate.text = " " + Globals.resultDrDate;
                            RouletteMainScript.m_roulMainScript.m_DrOltid.text = " " + Globals.machine;

                            if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
                            {
                                foreach (var item in RouletteMainScript.m_roulMainScript.m_imageMasks)
                                {
                                    item.SetActive(true);
                                }
                            }
                            Globals.boolAnimRunnig = true;
                            // T results need no time check. A value of 37 is turned into index 0
                            // before the matching trigger is enabled.
                            Globals.valStopRTable = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                            if (Globals.valStopRTable == 37)
                            {
                                Globals.valStopRTable = 0;
                            }
                            BallAnimScript.thisObj.NumberTriggers[Globals.valStopRTable].enabled = true;
                            Globals.RestartBroadcastReseiver(true);
                            StartCoroutine(CameraScript.cameraScriptObj.CameraAnimationStart());
                            UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();          
                            // Here the generator is seeded before outtrig is drawn, so the same
                            // timeLastDraw gives the same start position each time this runs.
                            StartTriggerScript.outtrig = UnityEngine.Random.Range(0, 7);
                            CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;

                        }
                        else if (drtype.Contains("O"))
                        {
                            Globals.AnimationDrawTime = Globals.resultdrawtime;
                            RouletteMainScript.m_roulMainScript.m_Drtime.text = " " + Globals.AnimationDrawTime;
                            RouletteMainScript.m_roulMainScript.m_Drdate.text = " " + Globals.resultDrDate;
                            RouletteMainScript.m_roulMainScript.m_DrOltid.text = " " + Globals.machine;

                            if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
                            {
                                foreach (var item in RouletteMainScript.m_roulMainScript.m_imageMasks)
                                {
                                    item.SetActive(true);
                                }
                            }
                            Globals.boolAnimRunnig = true;
                            
                            // O results go to valStopRSpin with no time check, then follow the
                            // same camera and ball steps as the F path.
                            Globals.valStopRSpin = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));

                            Globals.RestartBroadcastReseiver(true);
                            UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();
                            StartTriggerScript.outtrig = UnityEngine.Random.Range(0, 7);
                            // The start-position collider and the optional zoom apply only outside
                            // ARoulette. ARoulette instead starts its ball placement after the
                            // camera coroutine.
                            if ("ARoulette" != SceneManager.GetActiveScene().name)
                            {
                                CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;
                                if (!Globals.isMobile && Globals.IsZoomEuropeanRoulette)
                                {
                                    RouletteMainScript.m_roulMainScript.m_RouletteGameobjZoom.SetInteger("RouletteZoom", 1);
                                }
                            }
                            StartCoroutine(CameraScript.cameraScriptObj.CameraAnimationStart());
                            if ("ARoulette" == SceneManager.GetActiveScene().name)
                            {
                                StartBallAnimationPosition.starBallAnimationObj.starBallPostionToStartAnimation();
                            }
                        }
                    }
                }
                else if (lttype[0] == 'C')
                {
                    // C branch: the last record's slno, read as an integer, goes to valTripleTimer
                    // for the current F round or to valTripleSpin for O, and then the wheels turn.
                    if (drtype.Contains("F"))
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {
                            if (WheelRotationScript.wheelRotationScript != null)
                            {
                                Globals.RestartBroadcastReseiver(true);
                                Globals.valTripleTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                /* ============================================ Start With Animation ============================================= */
                                WheelRotationScript.wheelRotationScript.RotateWheels();

                            }
                        }
                        else
                        {
                            boolHandle = true;
                        }
                    }
                    else if (drtype.Contains("O"))
                    {
                        Globals.RestartBroadcastReseiver(true);
                        Globals.valTripleSpin = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                        /* ============================================ Start With Animation ============================================= */
                        WheelRotationScript.wheelRotationScript.RotateWheels();
                    }
                }
                else if (lttype[0] == 'P')
                {
                    // P branch: only the first record's text is kept, and the non-blank records
                    // are counted to build the multiplier written into prize_no.
                    Globals.Tripplejp_result objResult = new Globals.Tripplejp_result();
                    objResult.ResultArray = new string[1];
                    objResult.draw_time = resHDR.dr_time;
                    buffPointer = Marshal.SizeOf(resHDR);
                    // ccTmr starts at -1, so it ends as the number of non-blank records minus one.
                    // Three filled records followed by a blank one give 2; if none is blank it is
                    // ndetl - 1.
                    int ccTmr = -1;

                    for (int i = 0; i < resHDR.ndetl; i++)
                    {
                        strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());

                        string ss = Encoding.ASCII.GetString(strResponse.slno);
                        // The first record whose slno starts with a space ends the count, and
                        // buffPointer is not moved past it.
                        if (ss[0] == ' ')
                        {
                            break;
                        }
                        if (i == 0)
                        {
                            objResult.ResultArray[i] = Encoding.ASCII.GetString(strResponse.slno);
                        }
                        
                        buffPointer += Marshal.SizeOf(strResponse);
                        ccTmr++;
                    }

                    strResDate = Get_HDR_Time(resHDR.dr_time);
                    // The first record is decoded again, so from here on strResponse is the first
                    // record. The DrawResultList entry and history text built after the try
                    // therefore use it.
                    buffPointer = Marshal.SizeOf(resHDR);
                    strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());

                    if (drtype.Contains("F"))
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {

                            
                            if (TrippleJPWheelRotationScript.wheelRotationScript != null)
                            {
                                    Globals.valTrippleJPTimer = ccTmr;
                                    print(Globals.valTrippleJPTimer + " njack");
                                    // "{0, 2}" right-aligns the count to width 2: 2 becomes " 2"
                                    // and 12 stays "12". Array.Copy takes prize_no.Length bytes
                                    // from this text, so prize_no must not be longer than the
                                    // formatted text or the copy throws.
                                    string tSpin = string.Format("{0, 2}", Globals.valTrippleJPTimer.ToString());
                                    // The count replaces the record's prize_no bytes. The history
                                    // pass after the try reads it back, so " 2" becomes
                                    // int.Parse(" 2") + 1 = 3 and the row shows "(3x)".
                                    Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                                    print("s=" + tSpin + "=");
                                    Globals.RestartBroadcastReseiver(true);
                                    Globals.valTrippleJP = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                    /* ============================================ Start With Animation ============================================= */
                                    TrippleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                            }
                        }
                        else
                        {
                            // For an F result of another round the count is still written into
                            // prize_no, so history rows get their multiplier even though no wheel
                            // turns.
                            boolHandle = true;
                            string tSpin = string.Format("{0, 2}", ccTmr.ToString());
                            Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                        }
                    }
                    else if (drtype.Contains("O"))
                    {
                        print(Globals.valTrippleJP + "single target Result");
                        // O results take the value from the first record's text. If that record
                        // was blank, ResultArray[0] is null, int.Parse throws, and the catch below
                        // prints the message.
                        Globals.valTrippleJP = int.Parse(objResult.ResultArray[0]);

                            Globals.valTrippleJPSpin = ccTmr;
                            string tSpin = string.Format("{0, 2}", Globals.valTrippleJPSpin.ToString());
                            Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                            print("s=" + tSpin + "=");
                            Globals.RestartBroadcastReseiver(true);
                            /* ============================================ Start With Animation ============================================= */
                            TrippleJPWheelRotationScript.wheelRotationScript.RotateWheels();

                    }
                }
                else if (lttype[0] == 'E')
                {
                    // E branch: the same counting, first-record rereading and prize_no rewriting
                    // as the P branch, applied to the DoubleJP values.
                    Globals.Doublejp_result objResult = new Globals.Doublejp_result();
                    objResult.ResultArray = new string[1];
                    objResult.draw_time = resHDR.dr_time;
                    buffPointer = Marshal.SizeOf(resHDR);
                    int ccTmr = -1;

                    for (int i = 0; i < resHDR.ndetl; i++)
                    {
                        strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                        string ss = Encoding.ASCII.GetString(strResponse.slno);
                        if (ss[0] == ' ')
                        {
                            break;
                        }
                        if (i == 0)
                        {
                            objResult.ResultArray[i] = Encoding.ASCII.GetString(strResponse.slno);
                        }
                        buffPointer += Marshal.SizeOf(strResponse);
                        ccTmr++;
                    }

                    strResDate = Get_HDR_Time(resHDR.dr_time);
                    buffPointer = Marshal.SizeOf(resHDR);
                    strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());

                    if (drtype.Contains("F"))
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {
                            if (DoubleJPWheelRotationScript.wheelRotationScript != null)
                            {
                                    Globals.valDoubleJPTimer = ccTmr;
                                    print(Globals.valDoubleJPTimer + " njack");
                                    string tSpin = string.Format("{0, 2}", Globals.valDoubleJPTimer.ToString());
                                    Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                                    print("s=" + tSpin + "=");
                                    Globals.RestartBroadcastReseiver(true);
                                    Globals.valDoubleJP = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                    /* ============================================ Start With Animation ============================================= */
                                    Debug.Log("YYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYY");
                                    DoubleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                            }
                        }
                        else
                        {
                            boolHandle = true;
                            string tSpin = string.Format("{0, 2}", ccTmr.ToString());
                            Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                            Debug.Log("MMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMM");
                        }
                    }
                    else if (drtype.Contains("O"))
                    {
                            print(Globals.valDoubleJP + "single target Result");
                            // As in P, the first record's text must be present and numeric here,
                            // or the catch below only prints the exception.
                            Globals.valDoubleJP = int.Parse(objResult.ResultArray[0]);
                            Globals.valDoubleJPSpin = ccTmr;
                            string tSpin = string.Format("{0, 2}", Globals.valDoubleJPSpin.ToString());
                            Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                            print("s=" + tSpin + "=");
                            Globals.RestartBroadcastReseiver(true);
                            /* ============================================ Start With Animation ============================================= */
                            DoubleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                        Debug.Log("LLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLL");

                    }
                }
                else if (lttype[0] == 'D')
                {
                    if (drtype.Contains("F"))
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {
                                // D branch: the last record's value is stored and
                                // startDerbyAnimation is raised; no script method is called from
                                // this code.
                                Globals.valDerbyTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                                /* ============================================ Start With Animation ============================================= */
                                Globals.startDerbyAnimation = true;
                                Globals.RestartBroadcastReseiver(true);
                        }
                        else
                        {
                            boolHandle = true;
                        }
                    }
                    else if (drtype.Contains("O"))
                    {
                            Globals.valDerbySpin = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));
                            /* ============================================ Start With Animation ============================================= */
                            Globals.startDerbyAnimation = true;
                            Globals.RestartBroadcastReseiver(true);
                    }
                }
                else if (lttype[0] == 'I')
                {
                    if (drtype.Contains("F"))
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {
                            if (ThreeDiceMainScript.mainScript != null)
                            {

                                // Characters 1 to 3 of slno are parsed, so "0123" gives 123. slno
                                // must be at least four characters long, or Substring throws into
                                // the catch.
                                Globals.valTDTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno).Substring(1, 3));
                                /* ============================================ Start With Animation ============================================= */
                                Globals.boolTDAnimation = true;
                                Globals.RestartBroadcastReseiver(true);
                                StartCoroutine(ThreeDiceMainScript.mainScript.AnimationStart());

                            }
                        }
                        else
                        {
                            boolHandle = true;
                        }
                    }
                    else if (drtype.Contains("O"))
                    {
                        Globals.valTDSpin = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno).Substring(1, 3));
                        /* ============================================ Start With Animation ============================================= */
                        Globals.boolTDAnimation = true;
                        Globals.RestartBroadcastReseiver(true);
                        StartCoroutine(ThreeDiceMainScript.mainScript.AnimationStart());
                    }
                }
                else if (lttype[0] == 'M')
                {
                    if (drtype.Contains("F"))
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {
                            if (MatkaMainScript.mainScript != null)
                            {

                                Globals.valMTKTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno).Substring(1, 3));
                                /* ============================================ Start With Animation ============================================= */
                                print(Globals.valMTKTimer + "Matka Result");
                                MatkaMainScript.mainScript.PlayAnimation();
                                Globals.RestartBroadcastReseiver(true);

                            }
                        }
                        else
                        {
                            boolHandle = true;
                        }
                    }
                    else if (drtype.Contains("O"))
                    {
                        // For O results a missing Matka script sets boolHandle; the M step after
                        // the try checks for the script again before showing anything.
                        if (MatkaMainScript.mainScript != null)
                        {
                            Globals.valMTKTimer = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno).Substring(1, 3));
                            /* ============================================ Start With Animation ============================================= */
                            print(Globals.valMTKTimer + "Matka Spin Result");
                            MatkaMainScript.mainScript.PlayAnimation();
                            Globals.RestartBroadcastReseiver(true);
                        }
                        else
                        {
                            boolHandle = true;
                        }
                    }
                }
                else if (lttype[0] == 'O')
                {
                    // O branch: the same counting and first-record rereading as P. Then the first
                    // character of the first record becomes valST.
                    Globals.singlejp_result objResult = new Globals.singlejp_result();
                    objResult.ResultArray = new string[1];
                    objResult.draw_time = resHDR.dr_time;
                    buffPointer = Marshal.SizeOf(resHDR);
                    int ccTmr = -1;

                    for (int i = 0; i < resHDR.ndetl; i++)
                    {
                        strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                        string ss = Encoding.ASCII.GetString(strResponse.slno);
                        if (ss[0] == ' ')
                        {
                            break;
                        }
                        if (i == 0)
                        {
                            objResult.ResultArray[i] = Encoding.ASCII.GetString(strResponse.slno);
                        }
                        buffPointer += Marshal.SizeOf(strResponse);
                        ccTmr++;
                    }

                    strResDate = Get_HDR_Time(resHDR.dr_time);

                    int[] arrTemp = new int[objResult.ResultArray.Length];
                    // The first record must be present here; with a blank first record
                    // ResultArray[0] is null and ToCharArray throws into the catch.
                    char[] arrOfResult = objResult.ResultArray[0].ToCharArray();
                    buffPointer = Marshal.SizeOf(resHDR);
                    strResponse = ByteArrayToStructure<ser_drresult_dtls>(ResultBuffer.Skip(buffPointer).ToArray());
                    print(Globals.valJackpotSpin);

                    // This branch tests only the first character of drtype, in two separate if
                    // statements.
                    if (drtype[0] == 'F')
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {
                            if (SingleJPRotateWheelScript.objRatatewheescript != null)
                            {
                                    // The first character of the first record must be a digit; for
                                    // example "7" gives valST 7.
                                    Globals.valST = int.Parse(arrOfResult[0].ToString());

                                    Globals.valJackpotTimer = ccTmr;
                                    string tSpin = string.Format("{0, 2}", Globals.valJackpotTimer.ToString());
                                    Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                                    Globals.RestartBroadcastReseiver(true);
                                    /* ============================================ Start With Animation ============================================= */
                                    SingleJPRotateWheelScript.objRatatewheescript.play();
                            }
                            else
                            {
                                    print("SPIN START");
                                    // Without a wheel script the result goes to
                                    // ACTION_START_ANIMATION as a one-element array, plus the
                                    // count as text.
                                    Globals.valST = int.Parse(arrOfResult[0].ToString());
                                    

                                    Globals.valJackpotTimer = ccTmr;
                                    string tSpin = string.Format("{0, 2}", Globals.valJackpotTimer.ToString());
                                    Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                                    Globals.RestartBroadcastReseiver(true);
                                    /* ============================================ Start With Animation ============================================= */
                                    Globals.ACTION_START_ANIMATION(new int[] { Globals.valST }, Globals.valJackpotTimer.ToString());

                            }
                        }
                        else
                        {
                            print("Else");
                            boolHandle = true;
                            string tSpin = string.Format("{0, 2}", ccTmr.ToString());
                            Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                        }
                    }

                    if (drtype[0] == 'O')
                    {
                        // O results have no time check and make the same script-or-action choice,
                        // storing the count in valJackpotSpin.
                        if (SingleJPRotateWheelScript.objRatatewheescript != null)
                        {
                                print(Globals.valST + "single target Result");

                                Globals.valST = int.Parse(arrOfResult[0].ToString());
                                Globals.valJackpotSpin = ccTmr;
                                string tSpin = string.Format("{0, 2}", Globals.valJackpotSpin.ToString());
                                print("s=" + tSpin + "=");
                                Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                                Globals.RestartBroadcastReseiver(true);
                                /* ============================================ Start With Animation ============================================= */
                                SingleJPRotateWheelScript.objRatatewheescript.play();

                        }
                        else
                        {
                                print(Globals.valST + "single target Result");

                                Globals.valST = int.Parse(arrOfResult[0].ToString());
                                Globals.valJackpotSpin = ccTmr;
                                string tSpin = string.Format("{0, 2}", Globals.valJackpotSpin.ToString());
                                print("s=" + tSpin + "=");
                                Array.Copy(Encoding.ASCII.GetBytes(tSpin), strResponse.prize_no, strResponse.prize_no.Length);
                                Globals.RestartBroadcastReseiver(true);
                                /* ============================================ Start With Animation ============================================= */
                                Globals.ACTION_START_ANIMATION(new int[] { Globals.valST }, Globals.valJackpotSpin.ToString());

                        }
                    }
                }
                else if (lttype[0] == 'A')
                {
                    // A branch: the F path parses only the first character of the last record's
                    // slno, while the O path parses the whole slno.
                    if (drtype[0] == 'F')
                    {
                        TimeSpan closeGameTime = Globals.timeLastDraw.TimeOfDay;
                        if (closeGameTime.CompareTo(Convert.ToDateTime(strResDate).TimeOfDay) == 0)
                        {

                            if (STRotateWheelScript.objRatatewheescript != null)
                            {
                                    string tmrSt = Encoding.UTF8.GetString(strResponse.slno);
                                    // Keeps one character, so for example "5 " gives 5;
                                    // Convert.ToInt32 then requires that character to be a digit.
                                    tmrSt = tmrSt.Substring(0, 1);
                                    Globals.valSTTimer = Convert.ToInt32(tmrSt);

                                    print(Globals.valSTTimer + "single target Result");
                                    /* ============================================ Start With Animation ============================================= */
                                    STRotateWheelScript.objRatatewheescript.play();
                                    Globals.RestartBroadcastReseiver(true);
                            }
                        }
                        else
                        {
                            boolHandle = true;
                        }
                    }
                    if (drtype[0] == 'O')
                    {
                            Globals.valSTSpin = Convert.ToInt32(Encoding.UTF8.GetString(strResponse.slno));

                            print(Globals.valSTSpin + "single target Result");
                            /* ============================================ Start With Animation ============================================= */
                            Globals.RestartBroadcastReseiver(true);
                            STRotateWheelScript.objRatatewheescript.play();
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception in the per-type code above is only printed. The result-list and
                // history steps below still run, using whatever strResponse holds at that point.
                print(e.Message);
            }



            // Adds one DrawResultList entry for this draw time unless an entry with the same time
            // text already exists, so repeated broadcasts of one draw add it once.
            Globals.krdb_getResults tmpResult = new Globals.krdb_getResults();
            int jj = 0;
            for (; jj < Globals.DrawResultList.Count; jj++)
            {
                if (Encoding.ASCII.GetString(Globals.DrawResultList[jj].draw_time).CompareTo(Encoding.ASCII.GetString(resHDR.dr_time)) == 0)
                    break;
            }
            // jj equal to Count means the search loop ran to the end without finding this draw
            // time.
            if (jj == Globals.DrawResultList.Count)
            {
                tmpResult.draw_time = resHDR.dr_time;
                // These fields come from strResponse: the first record, with prize_no holding the
                // count, for P, E and O, and the last record read for the other types.
                tmpResult.prize_no = strResponse.prize_no;
                tmpResult.res_no = strResponse.res_no;
                tmpResult.slno = strResponse.slno;
                tmpResult.t_no = strResponse.t_no;
                print("ADDED");
                Globals.DrawResultList.Add(tmpResult);
            }



            // check received resuts
            if (lttype.Contains('C'))
            {
                // Follow-up for each type. lttype.Contains tests every character of the type text,
                // and only the first matching case in this chain runs. The three win totals are
                // cleared for every C result, shown or not.
                TripleMainScript.totalSingleBetWin = 0;
                TripleMainScript.totalDoubleBetWin = 0;
                TripleMainScript.totalTripleBetWin = 0;
                if (boolHandle)
                {
                    if (TripleMainScript.mainScript != null)
                    {
                        print("Calling ShowTripleResult");
                        // The result screen opens only when boolHandle is set, the script is
                        // loaded and it reports its animation finished.
                        if (TripleMainScript.boolAnimover)
                        {
                            print("Calling ShowTripleResult2");
                            TripleMainScript.mainScript.ShowTripleResult(true);
                        }
                    }
                }
            }
            else if (lttype.Contains('P'))
            {
                // Same as the C case, for the P script's totals and result screen.
                TrippleJPMainScript.totalSingleBetWin = 0;
                TrippleJPMainScript.totalDoubleBetWin = 0;
                TrippleJPMainScript.totalTripleBetWin = 0;

                if (boolHandle)
                {
                    if (TrippleJPMainScript.mainScript != null)
                    {
                        print("Calling ShowTripleResult");
                        if (TrippleJPMainScript.boolAnimover)
                        {
                            print("Calling ShowTripleResult2");
                            TrippleJPMainScript.mainScript.ShowTripleResult(true);
                        }
                    }
                }
            }
            else if (lttype.Contains('E'))
            {
                // Same pattern for E: the totals are cleared first, then the result view opens
                // only after the script's animation is over.
                DoubleMainSCript.totalFsinglebetwin = 0;
                DoubleMainSCript.totalSsinglebetwin = 0;
                DoubleMainSCript.totalDoubleBetWin = 0;

                if (boolHandle)
                {
                    if (DoubleMainSCript.objDoubleMainSCript != null)
                    {
                        print("Calling ShowTripleResult");
                        if (DoubleMainSCript.boolAnimover)
                        {
                            Debug.Log("EEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE");
                            print("Calling ShowTripleResult2");
                            DoubleMainSCript.objDoubleMainSCript.ShowDoubleResult(true);
                        }
                    }
                }
            }
            else if (lttype.Contains("R"))
            {
                Debug.Log("Enter 5004 line  ");
                // For an R result of another round with no animation running, the KER result flag
                // and the top-right camera's list flag are both set.
                if (boolHandle)
                {
                    Debug.Log("Enter 5008 line  ");
                    print("Calling Resultbar =======================================================================================");
                    if (!Globals.boolAnimRunnig)
                    {
                        Debug.Log("Enter 5012 line  ");
                        KERMainScript.ResultCome = true;
                        TopRightCamera.boolShowList = true;
                    }
                }
            }
            else if (lttype.Contains('D'))
            {

            }
            else if (lttype.Contains('I'))
            {
                // For I, a result of another round goes to the loaded script's result bar.
                if (boolHandle)
                {
                    if (ThreeDiceMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        ThreeDiceMainScript.mainScript.ResultBar();
                    }
                }
            }
            else if (lttype.Contains('O'))
            {
                // For O, boolHandle leads to both the script's result view, unless its wheel
                // reports resetAnimFlag, and Globals.ACTION_SHOW_RESULT(true).
                if (boolHandle)
                {
                    if (SingleJPMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        if (!SingleJPRotateWheelScript.objRatatewheescript.resetAnimFlag)
                        {
                            SingleJPMainScript.mainScript.ShowSingletargetResult(true);
                        }
                    }
                }
                print("Easassa");
                if (boolHandle)
                {
                    print("asdsdadasdasdadsad");
                    Globals.ACTION_SHOW_RESULT(true);
                }
            }
            else if (lttype.Contains('A'))
            {
                if (boolHandle)
                {
                    // For A, the result view opens only when the wheel script does not report
                    // resetAnimFlag.
                    if (STMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        if (!STRotateWheelScript.objRatatewheescript.resetAnimFlag)
                        {
                            STMainScript.mainScript.ShowSingletargetResult(true);
                        }
                    }
                }
            }
            else if (lttype.Contains('M'))
            {
                if (boolHandle)
                {
                    if (MatkaMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        MatkaMainScript.mainScript.ResultBar(true);
                    }
                }
            }
            else if (lttype.Contains('X'))
            {
                // Called without checking boolHandle or whether the script is loaded.
                ScratchMainScript.mainScript.ResultBar();
                 
            }


            // Final history pass for these types. Matching uses only drtype's first character, and
            // the F time comparison runs only when that character is F.
            for (int i = 0; i < Globals.listHistory.Count; i++)
            {
                bool boolFound = false;
                float val_sumofWinning = 0;
                int resTime = 0;
                // The header time as an integer, compared with each row's time once its colons are
                // removed.
                int resDrtime = Convert.ToInt32(Encoding.ASCII.GetString(resHDR.dr_time));
                if (drtype[0] == 'T' || drtype[0] == 'O')
                {
                    if (Globals.listHistory[i].play_draw.Contains("  :  :  "))
                    {
                        resTime = resDrtime;
                        boolFound = true;
                    }
                }
                else if (drtype[0] == 'F')
                {
                    resTime = Convert.ToInt32(Globals.listHistory[i].play_draw.Replace(":", string.Empty));
                    if (resTime == resDrtime)
                    {
                        boolFound = true;
                    }
                }
                if (boolFound)
                {
                    // Same read, change and write-back pattern as the other branches, carrying the
                    // tuple and bet-count fields over unchanged.
                    Globals.history_struct tmppartieshist = Globals.listHistory[i];
                    tmppartieshist.trantype = Globals.listHistory[i].trantype;
                    tmppartieshist.play_draw = Get_HDR_Time(resHDR.dr_time);
                    tmppartieshist.trans_id = Globals.listHistory[i].trans_id;
                    tmppartieshist.date = Globals.listHistory[i].date;
                    tmppartieshist.series = Globals.listHistory[i].series;
                    // Balance chaining as elsewhere: the previous row's closing balance opens a
                    // matched row, and the first row keeps its own.
                    if (i > 0)
                    {
                        tmppartieshist.open_bal = Globals.listHistory[i - 1].close_bal;
                    }
                    else
                    {
                        tmppartieshist.open_bal = Globals.listHistory[i].open_bal;
                    }
                    double openBalance = Convert.ToDouble(tmppartieshist.open_bal);
                    tmppartieshist.total_bet = Globals.listHistory[i].total_bet;
                    // Whatever record strResponse holds is used for every matched row's result
                    // text.
                    string resSNo = Encoding.ASCII.GetString(strResponse.slno);

                    string resprize = Encoding.ASCII.GetString(strResponse.prize_no);
                    // prize_no must parse as an integer for every type, because it is read before
                    // any type check. The displayed multiplier is that value plus one.
                    int ttime = int.Parse(resprize) + 1;
                    // Result text: I, P and C keep characters 1 to 3 of slno, E keeps characters 1
                    // and 2, and the rest drop all spaces. For example "0123" gives "123" for P
                    // and "12" for E.
                    if (lttype.Contains('I') || lttype.Contains('P') || lttype.Contains('C'))
                    {
                        resSNo = resSNo.Substring(1, 3);
                    }
                    else if (lttype.Contains('E'))
                    {
                        resSNo = resSNo.Substring(1, 2);
                    }
                    else
                    {
                        resSNo = resSNo.Replace(" ", string.Empty);
                    }

                    // resS drops leading zeros, so "045" becomes 45. O rows show resS with the
                    // multiplier, while P and E rows keep the text with its zeros, as in "045 (3x)
                    // ".
                    int resS = Convert.ToInt32(resSNo);
                    if (lttype.Contains('O'))
                    {
                        tmppartieshist.result = resS + " (" + ttime + "x) ";
                    }
                    else if (lttype.Contains('P') || lttype.Contains('E'))
                    {
                        tmppartieshist.result = resSNo + " (" + ttime + "x) ";
                    }
                    else
                    {
                        // D keeps the result's text ("0" and the three places), as its history reads it.
                        tmppartieshist.result = lttype.Contains('D') ? resSNo : resS.ToString();
                    }
                    // The same KRDB lookup for trantype 128 rows; here the winning is held as a
                    // float.
                    if (tmppartieshist.trantype == 128)
                    {
                        val_sumofWinning = (float)gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[i].trans_id));
                    }
                    // The closing balance below is computed from this win.
                    tmppartieshist.total_win = val_sumofWinning.ToString();
                    double openningBalance = 0.0;
                    if (lttype.Contains("R"))
                    {
                        openningBalance = float.Parse(Globals.listHistory[i].total_bet) * Globals.RouletteMrp;
                    }
                    else if (lttype.Contains('C') || lttype.Contains('P'))
                    {
                        openningBalance = float.Parse(Globals.listHistory[i].total_bet) * Globals.TripleMrp;
                    }
                    else if (lttype.Contains('E'))
                    {
                        openningBalance = float.Parse(Globals.listHistory[i].total_bet) * Globals.DoubleMrp;
                    }
                    else if (lttype.Contains('D'))
                    {
                        openningBalance = float.Parse(Globals.listHistory[i].total_bet) * Globals.DerbyMrp;
                    }
                    else if (lttype.Contains('I'))
                    {
                        openningBalance = float.Parse(Globals.listHistory[i].total_bet) * Globals.TDMrp;
                    }
                    // Same closing-balance formula as the other branches: open minus bet plus win
                    // plus bal_cr_dr plus rolling_com, through get2Decimal.
                    tmppartieshist.close_bal = Globals.get2Decimal(Convert.ToDouble(tmppartieshist.open_bal) - float.Parse(tmppartieshist.total_bet) + float.Parse(tmppartieshist.total_win) + Convert.ToDouble(tmppartieshist.bal_cr_dr) + Convert.ToDouble(tmppartieshist.rolling_com)).ToString();
                    tmppartieshist.nooftupple = Globals.listHistory[i].nooftupple;
                    tmppartieshist.tupple = Globals.listHistory[i].tupple;
                    tmppartieshist.nbet = Globals.listHistory[i].nbet;
                    tmppartieshist.nballs = Globals.listHistory[i].nballs;
                    // Writes the row back at the same index, so list order and count are kept.
                    Globals.listHistory.RemoveAt(i);
                    Globals.listHistory.Insert(i, tmppartieshist);
                }
            }

        }

    }
}
