/*
 * Builds one binary sale request from the bets placed in the active game and hands it to
 * WriteData. The buffer starts with a sale_header, then holds one detail block per picked draw
 * time, or a single block. Each block is a sale_details1 record followed by its bet records:
 * mostly sale_details2 pattern-and-amount pairs, sale_details3 count-and-amount records each
 * followed by sale_details4 numbers on the roulette and keno paths, or one sale_details5 record
 * for the lottery type. The game is chosen from the letters of the current Globals.GameList entry,
 * and bets are read from that game's scene scripts, their static fields or shared dictionaries.
 * Each block's sale_details1 is written first with a zero count and rewritten once its records are
 * appended. The method returns false without sending when a fixed-time draw is over or the last
 * block has no bet records, and true after the write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using UnityEngine.SceneManagement;

public partial class Client : MonoBehaviour {

    //-------------------------------------------------------------
    // Read/Write Functions used to Access/Through/Communicate with Server
    //---------------------------------------------------------------
    public bool Submit_Data(GameObject obj)
    {
        // Reset first, ahead of every early return below.
        blockresult = false;

        double balance = Globals.UserMoney;
        // Every record is copied into this one buffer at pos. It holds BUFFSIZE1 bytes, so a bet
        // list whose records run past that size makes the next sendBuffer[pos++] throw
        // IndexOutOfRangeException. Only the first pos bytes are sent at the end.
        byte[] sendBuffer = new byte[BUFFSIZE1];   /* Request buffer - from client to server */
        int i, j;
        // pos is the next free byte in sendBuffer and only ever grows.
        int pos = 0;
        // detlpos remembers where the current block's sale_details1 starts, so that record can be
        // written again once the block's record count is known.
        int detlpos = 0;
        // One instance of each record type is reused for every record. Its fields are overwritten
        // and it is serialized into sendBuffer before the next use, so no record is kept in memory
        // after it has been copied.
        sale_details1 det1;
        det1 = new sale_details1();
        sale_details2 det2;
        det2 = new sale_details2();
        sale_details3 det3;
        det3 = new sale_details3();
        sale_details4 det4;
        det4 = new sale_details4();
        sale_details5 det5;
        det5 = new sale_details5();
        sale_header sale;  /* sale master struc */
        sale = new sale_header();
        // Six-byte draw time used only for 'F' draw types with no times picked. In that case it is
        // filled from Globals.DrawTimeArray below, or the method returns before it is read.
        byte[] drawTimeArray1 = new byte[6];

        sale.oletid = Globals.machine;
        // The header date comes from Globals.timeLastDraw, not from the clock. Day and month go in
        // as single bytes and the year as a short, and StructureToByteArray packs them into
        // sale.date.
        DateTime dtime = Globals.timeLastDraw;
        Globals.b_date bdate;
        bdate = new Globals.b_date();
        bdate.day = Convert.ToByte(dtime.Date.Day);
        bdate.month = Convert.ToByte(dtime.Date.Month);
        bdate.year = (short)dtime.Date.Year;
        sale.date = StructureToByteArray(bdate);

        // sale.ndetl is the number of detail blocks written after the header. It starts at 1, and
        // only an 'F' draw type with draw times picked raises it.
        sale.isavail = 0;
        sale.istimer = 0;
        sale.ndetl = 1;

        // drtype is decoded as UTF-8 from the current game's dr_type, and only its first character
        // is tested. An empty dr_type makes drtype[0] throw IndexOutOfRangeException.
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

						// Draw type 'F' is the only case with explicit draw times. Each picked
						// time becomes its own detail block; with none picked, the current draw's
						// time is used if betting is still open.
						if (drtype[0] == 'F')
						{
								if (Globals.listTimeSelected.Count != 0)
								{
										// One block per selected time. For example, three picked
										// times give sale.ndetl = 3, and the loop below writes
										// three blocks that differ in dr_time.
										sale.ndetl = (short)Globals.listTimeSelected.Count;

								}
								else
								{
										// Only the first character of lt_type is checked here,
										// decoded as ASCII.
										char ltttype = Encoding.ASCII.GetChars(Globals.GameList[Globals.CurrentGameNumber].lt_type)[0];
										print("ltttype " + ltttype);
										// The request goes ahead when the game type is 'X', or
										// when the last draw time is still later than the server
										// time (CompareTo returns a positive value). Otherwise the
										// draw has passed and nothing is sent.
										if (ltttype == 'X' || Globals.timeLastDraw.CompareTo(Globals.GetServerTime()) > 0)
										{
												for (int p = 0; p < 6; p++)
												{
														// Copies the six bytes of row curDrawIndex of the
														// two-dimensional DrawTimeArray as this block's draw
														// time.
														drawTimeArray1[p] = Globals.DrawTimeArray[Globals.curDrawIndex,p];
												}
										}
										else {
												// Returns before anything is written, so the header
												// built so far is discarded and WriteData is not
												// called.
												MessageBox.Show("Draw Time Over, Request Can't be send . . .");
												return false;
										}
								}

						}



						// The header is serialized only now, once sale.ndetl is final, because it
						// is copied into the buffer once and never rewritten.
						byte[] bbb = StructureToByteArray(sale);

        for (i = 0; i < bbb.Length; i++)
        {
            // The header fills the buffer from byte 0; the detail blocks follow it directly.
            sendBuffer[pos++] = bbb[i];
        }
        // Each pass writes one detail block: a sale_details1 record, then the bet records of the
        // current game. The bet sources are read again on every pass, and the random filler digits
        // are drawn again on every pass.
        for (int dd = 0; dd < sale.ndetl; dd++)
        {
            // lt_code is copied into every block from the current game entry.
            det1.lt_code = Globals.GameList[Globals.CurrentGameNumber].lt_code;
            if (drtype[0] == 'F')
            {
                if (Globals.listTimeSelected.Count > 0)
                {
                    // Colons are stripped, so a time written as "12:45:00" becomes the ASCII bytes
                    // of "124500".
                    string s = Globals.listTimeSelected[dd].Replace(":", string.Empty);
                    det1.dr_time = Encoding.ASCII.GetBytes(s);
                }
                else {
                    det1.dr_time = drawTimeArray1;
                }
            }
            else {
                // Other draw types send six ASCII spaces (byte 32) as the draw time.
                det1.dr_time = Enumerable.Repeat<Byte>(32, 6).ToArray<Byte>();
            }
            // Placeholder: the block's sale_details1 is written here with a zero count and its
            // offset saved in detlpos. Each bet record below increments det1.ndetl, and the record
            // is written again at detlpos after the game branch.
            det1.ndetl = 0;
            detlpos = pos;
            bbb = StructureToByteArray(det1);
            for (i = 0; i < bbb.Length; i++)
            {
                sendBuffer[pos++] = bbb[i];
            }


            // The game branch is picked by the letters in lt_type, tested with Contains in a fixed
            // order: R, C, P, E, K, D, T, N, I, M, O, A, X. A type string holding several of these
            // letters takes the first branch that matches. One holding none writes no bet records,
            // so det1.ndetl stays 0.
            lttype = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            if (lttype.Contains("R"))
            {   //Roulette
                int numberOfColumn=Globals.NumberOfButtons;

                // Each entry describes one button's bet as "count~amount~numbers". For example, a
                // bet of 10 on two numbers whose trimmed texts are 5 and 8 is stored as "2~10~5 8
                // ", with a space after every number.
                string[] buttonObjectName=new string[Globals.NumberOfButtons];


								string[] theNumber = null;
                string ss = string.Empty;
                // The ElsalixER scene keeps its bets in KERMainScript.BetButtonDictionary rather
                // than on bet buttons, so it takes the else branch.
                if (SceneManager.GetActiveScene().name != "ElsalixER")
                {
                    for (i = 0; i <numberOfColumn; i++)
                    {
                        if (i < Globals.NumberOfButtons)
                        {
                            // tupple is how many numbers this button covers. That many entries of
                            // gameObjectArray are converted with Globals.ConvertToString at width
                            // 4, trimmed, and joined with single spaces.
                            int tup = obj.GetComponent<RouletteMainScript>().BetButtonsChilds[i].GetComponent<ButtonMouseEvent>().tupple;
                            for (j = 0; j < tup; j++)
                            {
                                if (j == 0)
                                {
                                    // The first number replaces ss, dropping the text built for
                                    // the previous button; later numbers are appended.
                                    ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().BetButtonsChilds[i].GetComponent<ButtonMouseEvent>().gameObjectArray[j], 4).Trim();
                                }
                                else {
                                    ss += Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().BetButtonsChilds[i].GetComponent<ButtonMouseEvent>().gameObjectArray[j], 4).Trim();
                                }
                                ss = ss + " ";
                            }
                            int amt;
                            // A zero bet is kept as amount 0. The entry still exists, so indexes
                            // line up, but it is skipped when records are written.
                            if (obj.GetComponent<RouletteMainScript>().BetButtonsChilds[i].GetComponent<ButtonMouseEvent>().CurrentBet != 0)
                            {
                                amt = obj.GetComponent<RouletteMainScript>().BetButtonsChilds[i].GetComponent<ButtonMouseEvent>().CurrentBet;

                            }
                            else {
                                amt = 0;
                            }

                            // Every button gets an entry, bet or not, so buttonObjectName can be
                            // indexed by button number and each entry splits into exactly three
                            // parts on '~'.
                            string tempString = tup + "~" + amt + "~" + ss;

                            buttonObjectName[i] = tempString;
                        }
                        else if (i < Globals.NumberOfButtons + 37)
                        {
                            int tupple = 5;
                            int arrayIndex = i - Globals.NumberOfButtons;
                            if (obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet != 0)
                            {
                                int dummyNumberOfDigit = Convert.ToByte(
                                    obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().tupple
                                    );
                                int amt = obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet / 5;
                                //number of combination to be made in this loop iteration
                                //number of optuon possible (/5) this case

                                for (j = 0; j < tupple; j++)
                                {

                                    ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j],4).Trim() + " ";

                                    for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                    {
                                        if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                        {
                                            string tempString = dummyNumberOfDigit + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                            buttonObjectName[sw] = tempString;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (i < Globals.NumberOfButtons + 38)
                        {

                            int tupple = 6;
                            int arrayIndex = i - Globals.NumberOfButtons;
                            if (obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet != 0)
                            {
                                int dummyNumberOfDigit =2;
                                int amt = obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet / 6;
                                //number of combination to be made in this loop iteration

                                for (j = 0; j < tupple; j++)
                                {

                                    ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j*2], 4).Trim() + " " + Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j*2+1], 4).Trim() + " ";

                                    for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                    {
                                        if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                        {
                                            string tempString = dummyNumberOfDigit + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                            buttonObjectName[sw] = tempString;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (i < Globals.NumberOfButtons + 39)
                        {

                            int tupple = 5;
                            int arrayIndex = i - Globals.NumberOfButtons;
                            if (obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet != 0)
                            {
                                int dummyNumberOfDigit = 2;
                                int amt = obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet / 5;
                                //number of combination to be made in this loop iteration
                                //number of optuon possible (/5) this case

                                for (j = 0; j < tupple; j++)
                                {
                                    if (j == 4)
                                        dummyNumberOfDigit = 1;
                                    if (j == 4)
                                        ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j * 2], 4).Trim() + " ";
                                    else ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j * 2],4).Trim() + " " + Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j * 2 + 1], 4).Trim() + " ";

                                    for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                    {
                                        if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                        {
                                            string tempString = dummyNumberOfDigit + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                            buttonObjectName[sw] = tempString;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (i < Globals.NumberOfButtons + 40)
                        {

                            int tupple = 7;
                            int arrayIndex = i - Globals.NumberOfButtons;
                            int m, count = 0;
                            if (obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet != 0)
                            {
                                int amt1 = obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet / 9;
                                for (j = 0; j < tupple; j++)
                                {
                                    if (j == 0)
                                    {
                                        int temp1 = 3;
                                        ss = string.Empty;
                                        for (m = 0; m < temp1; m++)
                                        {
                                            ss += Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[count++],4).Trim() + " ";

                                        }
                                        int amt = amt1 * 2;

                                        for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                        {
                                            if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                            {
                                                string tempString = temp1 + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                                buttonObjectName[sw] = tempString;
                                                break;
                                            }
                                        }
                                    }
                                    else if (j == 5)
                                    {
                                        int temp1 = 4;
                                        ss = string.Empty;
                                        for (m = 0; m < temp1; m++)
                                        {
                                            ss += Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[count++],4).Trim() + " ";

                                        }
                                        int amt = amt1 * 2;

                                        for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                        {
                                            if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                            {
                                                string tempString = temp1 + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                                buttonObjectName[sw] = tempString;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        int temp1 = 2;
                                        ss = string.Empty;
                                        for (m = 0; m < temp1; m++)
                                        {
                                            ss += Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[count++],4).Trim() + " ";

                                        }
                                        int amt = amt1;

                                        for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                        {
                                            if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                            {
                                                string tempString = temp1 + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                                buttonObjectName[sw] = tempString;
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        else if (i < Globals.NumberOfButtons + 41)
                        {

                            int tupple = 4;
                            int arrayIndex = i - Globals.NumberOfButtons;
                            if (obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet != 0)
                            {
                                int dummyNumberOfDigit = 2;
                                int amt = obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().CurrentBet / 4;
                                //number of combination to be made in this loop iteration

                                for (j = 0; j < tupple; j++)
                                {
                                    if (j == 3)
                                        dummyNumberOfDigit = 1;
                                    if (j == 3)
                                        ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j * 2],4).Trim()+ " ";
                                    else ss = Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j * 2],4).Trim() + " " + Globals.ConvertToString((Int16)obj.GetComponent<RouletteMainScript>().m_betsTierschild.transform.GetChild(arrayIndex).GetComponent<ButtonMouseEvent>().gameObjectArray[j * 2 + 1],4).Trim() + " ";

                                    for (int sw = 0; sw < Globals.NumberOfButtons; sw++)
                                    {
                                        if (buttonObjectName[sw].Split('~')[2].Equals(ss))
                                        {
                                            string tempString = dummyNumberOfDigit + "~" + (Convert.ToInt32(buttonObjectName[sw].Split('~')[1]) + amt) + "~" + ss;
                                            buttonObjectName[sw] = tempString;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Writes one sale_details3 record per entry with a nonzero amount, followed by
                    // one sale_details4 record per number. For "2~10~5 8 ", nballs = 2 and qty =
                    // 10, then the numbers "05  " and "08  " are sent.
                    for (i = 0; i < Globals.NumberOfButtons; i++)
                    {
                        if (Convert.ToInt32(buttonObjectName[i].Split('~')[1]) != 0)
                        {
                            // Each written entry counts as a single record in det1.ndetl, however
                            // many number records follow it.
                            det1.ndetl++;
                            det3.nballs = Convert.ToByte(Convert.ToInt32(buttonObjectName[i].Split('~')[0]));
                            det3.qty = Convert.ToInt32(buttonObjectName[i].Split('~')[1]);
                            bbb = StructureToByteArray(det3);
                            for (j = 0; j < bbb.Length; j++)
                            {
                                sendBuffer[pos++] = bbb[j];
                            }
                            // Splitting on ' ' leaves an empty last element because of the
                            // trailing space, but only the first nballs elements are read.
                            theNumber = buttonObjectName[i].Split('~')[2].Split(' ');


                            for (j = 0; j < det3.nballs; j++)
                            {
                                ss = theNumber[j];
                                // Each number becomes four ASCII characters: zero-padded to two
                                // digits when below 10, then two spaces. For example, 5 becomes
                                // "05  " and 17 becomes "17  ". Convert.ToInt32 throws
                                // FormatException if the text is not an integer.
                                if (Convert.ToInt32(ss) < 10)
                                {
                                    ss = "0" + ss;
                                }
                                ss = ss + "  ";

                                det4.no1 = System.Text.Encoding.ASCII.GetBytes(ss);
                                bbb = StructureToByteArray(det4);
                                for (int k = 0; k < bbb.Length; k++)
                                {
                                    sendBuffer[pos++] = bbb[k];
                                }
                            }
                        }
                    }
                }
                else {
                    // Keys have the form "count,numbers" with the numbers joined by '-', and
                    // values hold the amount. For example, key "2,5-8" with value 10 gives nballs
                    // 2, qty 10 and the numbers "05  " and "08  ".
                    foreach (KeyValuePair<string, float> item in KERMainScript.BetButtonDictionary)
                    {
                        det1.ndetl++;
                        string[] key = item.Key.Split(',');
                        det3.nballs = Convert.ToByte(Convert.ToInt32(key[0]));
						UnityEngine.Debug.Log( det3.nballs + "  TUPPLE"); 
                        // Convert.ToInt32 on the float amount rounds to the nearest integer rather
                        // than truncating.
                        det3.qty = Convert.ToInt32(item.Value);
						UnityEngine.Debug.Log( det3.qty + "   rs"); 
                        bbb = StructureToByteArray(det3);
                        for (j = 0; j < bbb.Length; j++)
                        {
                            sendBuffer[pos++] = bbb[j];
                        }
                        // The numbers are split on '-' and padded exactly as in the button path
                        // above.
                        theNumber = key[1].Split('-');

                        for (j = 0; j < det3.nballs; j++)
                        {
                            ss = theNumber[j];
                            if (Convert.ToInt32(ss) < 10)
                            {
                                ss = "0" + ss;
                            }
                            ss = ss + "  ";
							UnityEngine.Debug.Log(theNumber [j] + "  Bet On number"); 

                            det4.no1 = System.Text.Encoding.ASCII.GetBytes(ss);
                            bbb = StructureToByteArray(det4);
                            for (int k = 0; k < bbb.Length; k++)
                            {
                                sendBuffer[pos++] = bbb[k];
                            }
                        }
                    }
                }
            }
            else if (lttype.Contains(('C').ToString()))
            {{
												//Triple chance
												for (i = 0; i < obj.GetComponent<TripleMainScript>().singleBetButtons.Length; i++)
												{
														// The loop bound comes from this instance's
														// singleBetButtons, while the amounts come from the
														// static singleBet array, which must be at least as
														// long.
														if (TripleMainScript.singleBet[i] != 0)
														{
																// The leading digit marks the bet kind: 2 for these
																// single-digit bets, 1 for the two-digit bets and 0
																// for the three-digit bets below.
																det1.ndetl++;
																int k = UnityEngine.Random.Range(10, 99);
																// "2", a random filler from 10 to 98 (the int
																// overload of Random.Range excludes its upper
																// bound), then the index. For example, i = 3 with k
																// = 47 gives "2473".
																string temp = "2" + k + i;
																det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																// Every sale_details2 written by this method has
																// slno set to four ASCII spaces; only match_pattern
																// and qty vary.
																det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																det2.qty = TripleMainScript.singleBet[i];
																bbb = StructureToByteArray(det2);
																for (int z = 0; z < bbb.Length; z++)
																{
																		sendBuffer[pos++] = bbb[z];
																}
														}
												}
												for (i = 0; i < TripleMainScript.doubleBetButtons.Length; i++)
												{
														if (TripleMainScript.doubleBet[i] != 0)
														{
																det1.ndetl++;
																string temp = string.Empty;
																// "1", a random filler from 0 to 8, then the index
																// padded to two digits. For example, i = 7 with k =
																// 4 gives "1407", and i = 42 with k = 4 gives
																// "1442".
																if (i < 10)
																{
																		int k = UnityEngine.Random.Range(0, 9);
																		temp = "1" + k + "0" + i;
																}
																else
																{
																		int k = UnityEngine.Random.Range(0, 9);
																		temp = "1" + k + i;
																}
																det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																det2.qty = TripleMainScript.doubleBet[i];
																bbb = StructureToByteArray(det2);
																for (int z = 0; z < bbb.Length; z++)
																{
																		sendBuffer[pos++] = bbb[z];
																}
														}
												}

												for (i = 0; i < TripleMainScript.trippleBet.Length; i++)
												{
														if (TripleMainScript.trippleBet[i] != 0)
														{
																det1.ndetl++;
																string temp = string.Empty;
																// The index is left-padded with zeros to four
																// characters, so the leading character is 0 for this
																// kind. For example, 7 gives "0007", 42 gives "0042"
																// and 123 gives "0123".
																if (i < 10)
																{
																		temp = "000" + i;
																}
																else if (i < 100)
																{
																		temp = "00" + i;
																}
																else
																{
																		temp = "0" + i;
																}
																det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																det2.qty = TripleMainScript.trippleBet[i];
																bbb = StructureToByteArray(det2);
																for (int z = 0; z < bbb.Length; z++)
																{
																		sendBuffer[pos++] = bbb[z];
																}
														}
												}

										}

										}
            else if (lttype.Contains('P'))
            {
                //Triple Jp
                for (i = 0; i < obj.GetComponent<TrippleJPMainScript>().singleBetButtons.Length; i++)
                {

									// Same encoding as the triple-chance branch, read from
									// TrippleJPMainScript: "2" + filler + index for single-digit
									// bets.
									if (TrippleJPMainScript.singleBet[i] != 0)
									{
											det1.ndetl++;
											int k = UnityEngine.Random.Range(10, 99);
											string temp = "2" + k + i;
											det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
											det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
											det2.qty = TrippleJPMainScript.singleBet[i];
											bbb = StructureToByteArray(det2);
											for (int z = 0; z < bbb.Length; z++)
											{
													sendBuffer[pos++] = bbb[z];
											}
									}
							}
                // Two-digit bets: "1" + filler from 0 to 8 + index padded to two digits.
                for (i = 0; i < TrippleJPMainScript.doubleBetButtons.Length; i++)
                {
                    if (TrippleJPMainScript.doubleBet[i] != 0)
                    {
                        det1.ndetl++;
                        string temp = string.Empty;
                        if (i < 10)
                        {
                            int k = UnityEngine.Random.Range(0, 9);
                            temp = "1" + k + "0" + i;
                        }
                        else
                        {
                            int k = UnityEngine.Random.Range(0, 9);
                            temp = "1" + k + i;
                        }
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = TrippleJPMainScript.doubleBet[i];
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }

                // Three-digit bets: the index zero-padded to four characters.
                for (i = 0; i < TrippleJPMainScript.trippleBet.Length; i++)
                {
                    if (TrippleJPMainScript.trippleBet[i] != 0)
                    {
                        det1.ndetl++;
                        string temp = string.Empty;
                        if (i < 10)
                        {
                            temp = "000" + i;
                        }
                        else if (i < 100)
                        {
                            temp = "00" + i;
                        }
                        else
                        {
                            temp = "0" + i;
                        }
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = TrippleJPMainScript.trippleBet[i];
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }

            }
            else if (lttype.Contains('E'))
            { //Double
                // The length of DoubleBetbutton bounds the loop, while the amounts are read from
                // DoubleNumber, which must be at least as long. The same pairing holds for the
                // Fsingle and Ssingle arrays below.
                for (i = 0; i < DoubleMainSCript.DoubleBetbutton.Length; i++)
                {
                    if (DoubleMainSCript.DoubleNumber[i] != 0)
                    {
                        det1.ndetl++;
                        // "0" plus the index formatted as "00" and a trailing space. For example,
                        // i = 7 gives "007 " and i = 42 gives "042 ".
                        string temp = "0" + i.ToString("00") + " ";
                        print("Double number bet  " + i + "  BEt is " + temp + "Length is " + temp.Length);
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = DoubleMainSCript.DoubleNumber[i];
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }
                for (i = 0; i < DoubleMainSCript.FsingleBetbutton.Length; i++)
                {
                    if (DoubleMainSCript.FsingleNumber[i] != 0)
                    {
                        det1.ndetl++;
                        int k = UnityEngine.Random.Range(0, 9);
                        // "1", the digit, a random filler from 0 to 8, then a space. For example,
                        // i = 3 with k = 5 gives "135 ".
                        string temp = "1" + i + k + " ";
                        print("Fsingle number bet  " + i + "  BEt is " + temp + "Length is " + temp.Length);
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = DoubleMainSCript.FsingleNumber[i];
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }

                for (i = 0; i < DoubleMainSCript.SsingleBetbutton.Length; i++)
                {
                    if (DoubleMainSCript.SsingleNumber[i] != 0)
                    {
                        det1.ndetl++;
                        int k = UnityEngine.Random.Range(0, 9);
                        // "2", the filler, the digit, then a space, so the digit sits in the
                        // position the "1" patterns fill at random. For example, i = 3 with k = 5
                        // gives "253 ".
                        string temp = "2" + k + i + " ";
                        print("Ssingle number bet  " + i + "  BEt is " + temp + "Length is " + temp.Length);
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = DoubleMainSCript.SsingleNumber[i];
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }

            }
            else if (lttype.Contains('K'))
            {{
												// KENO
												for (i = 0; i < KenoMainScript.cartList.Count; i++)
												{
														// Every cart entry is sent, with no check for a zero
														// quantity. Each entry gives one sale_details3 with
														// the number of picks and the quantity, then one
														// sale_details4 per pick. Convert.ToByte throws
														// OverflowException if an entry has more than 255
														// picks.
														det1.ndetl++;
														det3.nballs = Convert.ToByte(KenoMainScript.cartList[i].myBets.Length);
														det3.qty = KenoMainScript.cartList[i].myQuantity;
														bbb = StructureToByteArray(det3);
														for (int k = 0; k < bbb.Length; k++)
														{
																sendBuffer[pos++] = bbb[k];
														}

														int j0 = KenoMainScript.cartList[i].myBets.Length;
														for (j = 0; j < j0; j++)
														{

																// The text of myBets[j] + 1, with spaces removed, is
																// padded to two digits when below 10 and followed by
																// two spaces, as for the roulette numbers.
																string s1 = (KenoMainScript.cartList[i].myBets[j] + 1).ToString();
																s1 = s1.Replace(" ", string.Empty);

																if (Convert.ToInt32(s1) < 10)
																{
																		s1 = "0" + s1;
																}
																s1 = s1 + "  ";
																det4.no1 = System.Text.Encoding.ASCII.GetBytes(s1);
																bbb = StructureToByteArray(det4);
																for (int k = 0; k < bbb.Length; k++)
																{
																		sendBuffer[pos++] = bbb[k];
																}
														}
												}
										}

										}
            else if (lttype.Contains('D'))
            {{
												// Derby

												if (DerbyMainScript.CurrentScheme == BettingScheme.ZOCorzC)
												{
														// Each cart entry with a nonzero quantity becomes
														// one pattern whose first digit names the play
														// option: 0 Sequence, 2 Front Pair, 3 Back Pair, 4
														// Split Pair, 5, 6 and 7 First, Second and Third
														// Position. Each pick goes through
														// Globals.DerbyZCheck, minus one. Random digits fill
														// the positions a pair or single pick leaves unused.
														for (i = 0; i < DerbyMainScript.cartList.Count; i++)
														{
																if (DerbyMainScript.cartList[i].myQuantity != 0)
																{
																		det1.ndetl++;
																		string temp = string.Empty;
																		DerbyMyCart cart = DerbyMainScript.cartList[i];
																		string option = cart.myplayOption;
																		switch (option)
																		{
																				case "Sequence":
																						// For example, if DerbyZCheck gives 3, 1 and 4 for
																						// the three picks, Sequence sends "0203".
																						temp = "0" + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1)
										 + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[1]) - 1) + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[2]) - 1); break;
																				case "Front Pair":
																						temp = "2" + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1)
										 + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[1]) - 1) + UnityEngine.Random.Range(0, 9); break;
																				case "Back Pair":
																						temp = "3" + UnityEngine.Random.Range(0, 9) + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1)
										 + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[1]) - 1); break;
																				case "Split Pair":
																						temp = "4" + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1) + UnityEngine.Random.Range(0, 9)
										 + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[1]) - 1); break;
																				case "First Position":
																						temp = "5" + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1) + UnityEngine.Random.Range(10, 99); break;
																				case "Second Position":
																						temp = "6" + UnityEngine.Random.Range(0, 9) + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1) + UnityEngine.Random.Range(0, 9); break;
																				case "Third Position":
																						temp = "7" + UnityEngine.Random.Range(10, 99) + (Globals.DerbyZCheck(DerbyMainScript.cartList[i].myBets[0]) - 1); break;
																				// An option not listed leaves temp empty, so
																				// match_pattern gets an empty byte array for that
																				// bet.
																				default:
																						break;
																		}
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		det2.qty = DerbyMainScript.cartList[i].myQuantity;
																		bbb = StructureToByteArray(det2);
																		for (int k = 0; k < bbb.Length; k++)
																		{
																				sendBuffer[pos++] = bbb[k];
																		}
																}
														}
												}
												else if (DerbyMainScript.CurrentScheme == BettingScheme.Box)
												{
														// Each non-empty box input is one bet. Its label
														// from boxLabels[i] loses its dashes, and the first
														// three characters go through Globals.DerbyZCConvert
														// after a leading "1".
														for (i = 0; i < DerbyPlayModeScript.boxInputs.GetLength(0); i++)
														{
																// Both an empty string and null mean no bet in that
																// slot.
																if (DerbyPlayModeScript.boxInputs[i] != string.Empty && DerbyPlayModeScript.boxInputs[i] != null)
																{
																		det1.ndetl++;
																		char[] boxzoczchar = DerbyPlayModeScript.boxLabels[i].Replace("-", string.Empty).ToCharArray();
																		string temp = "1" + Globals.DerbyZCConvert(boxzoczchar[0]) + Globals.DerbyZCConvert(boxzoczchar[1]) + Globals.DerbyZCConvert(boxzoczchar[2]);
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		// The amount text is parsed with Convert.ToInt32,
																		// which throws FormatException on non-numeric input.
																		det2.qty = Convert.ToInt32(DerbyPlayModeScript.boxInputs[i]);
																		bbb = StructureToByteArray(det2);
																		for (int k = 0; k < bbb.Length; k++)
																		{
																				sendBuffer[pos++] = bbb[k];
																		}
																}
														}
												}
												else if (DerbyMainScript.CurrentScheme == BettingScheme.BoxCombinations)
												{
														// The array holds labels and amounts in alternating
														// slots: the label at i and its amount at i+1, so each
														// pass moves on to the next pair.
														for (i = 0; i < DerbyPlayModeScript.boxCombinationInputs.GetLength(0) - 1; i += 2)
														{
																// The amount sits at i + 1, and the loop bound of
																// GetLength(0) - 1 keeps i + 1 in range. With five
																// slots, i takes 0 and 2, and the fifth slot is
																// never read.
																if (DerbyPlayModeScript.boxCombinationInputs[i + 1] != string.Empty && DerbyPlayModeScript.boxCombinationInputs[i + 1] != null)
																{
																		det1.ndetl++;
																		char[] boxcomzoczchar = DerbyPlayModeScript.boxCombinationInputs[i].Replace("-", string.Empty).ToCharArray();
																		// Encoded like the box bets: "1" plus the three
																		// converted characters of the label with dashes
																		// removed.
																		string temp = "1" + Globals.DerbyZCConvert(boxcomzoczchar[0]) + Globals.DerbyZCConvert(boxcomzoczchar[1]) + Globals.DerbyZCConvert(boxcomzoczchar[2]);
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		det2.qty = Convert.ToInt32(DerbyPlayModeScript.boxCombinationInputs[i + 1]);
																		bbb = StructureToByteArray(det2);
																		for (int k = 0; k < bbb.Length; k++)
																		{
																				sendBuffer[pos++] = bbb[k];
																		}
																}
														}
												}
												else
												{
														// Each input group in this scheme uses the same
														// leading digits as the cart encoding: 2, 3 and 4
														// for the three pair groups, 0 for sequences, and 5
														// to 7 for single positions. All three pair groups
														// read their labels from _1st2nd3rdPositionText at
														// the same index i.
														for (i = 0; i < DerbyPlayModeScript._1st_2ndPositionInputs.Length; i++)
														{
																if (DerbyPlayModeScript._1st_2ndPositionInputs[i] != string.Empty && DerbyPlayModeScript._1st_2ndPositionInputs[i] != null)
																{
																		det1.ndetl++;
																		char[] sixzoczchar = DerbyPlayModeScript._1st2nd3rdPositionText[i].GetComponent<Text>().text.Replace("-", string.Empty).ToCharArray();
																		// "2", the two converted characters, then a random
																		// filler from 0 to 8.
																		string temp = "2" + Globals.DerbyZCConvert(sixzoczchar[0]) + Globals.DerbyZCConvert(sixzoczchar[1]) + UnityEngine.Random.Range(0, 9);
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		det2.qty = Convert.ToInt32(DerbyPlayModeScript._1st_2ndPositionInputs[i]);
																		bbb = StructureToByteArray(det2);
																		for (int k = 0; k < bbb.Length; k++)
																		{
																				sendBuffer[pos++] = bbb[k];
																		}
																}


														}

														for (i = 0; i < DerbyPlayModeScript._2nd_3rdPositionInputs.Length; i++)
														{
																if (DerbyPlayModeScript._2nd_3rdPositionInputs[i] != string.Empty && DerbyPlayModeScript._2nd_3rdPositionInputs[i] != null)
																{
																		det1.ndetl++;
																		char[] sixzoczchar = DerbyPlayModeScript._1st2nd3rdPositionText[i].GetComponent<Text>().text.Replace("-", string.Empty).ToCharArray();
																		// The filler comes straight after the "3", followed
																		// by the two converted characters.
																		string temp = "3" + UnityEngine.Random.Range(0, 9) + Globals.DerbyZCConvert(sixzoczchar[0]) + Globals.DerbyZCConvert(sixzoczchar[1]);
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		det2.qty = Convert.ToInt32(DerbyPlayModeScript._2nd_3rdPositionInputs[i]);
																		bbb = StructureToByteArray(det2);
																		for (int k = 0; k < bbb.Length; k++)
																		{
																				sendBuffer[pos++] = bbb[k];
																		}
																}


														}

														for (i = 0; i < DerbyPlayModeScript._1st_3rdPositionInputs.Length; i++)
														{
																if (DerbyPlayModeScript._1st_3rdPositionInputs[i] != string.Empty && DerbyPlayModeScript._1st_3rdPositionInputs[i] != null)
																{
																		det1.ndetl++;
																		char[] sixzoczchar = DerbyPlayModeScript._1st2nd3rdPositionText[i].GetComponent<Text>().text.Replace("-", string.Empty).ToCharArray();
																		// The filler sits between the two converted
																		// characters.
																		string temp = "4" + Globals.DerbyZCConvert(sixzoczchar[0]) + UnityEngine.Random.Range(0, 9) + Globals.DerbyZCConvert(sixzoczchar[1]);
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		det2.qty = Convert.ToInt32(DerbyPlayModeScript._1st_3rdPositionInputs[i]);
																		bbb = StructureToByteArray(det2);
																		for (int k = 0; k < bbb.Length; k++)
																		{
																				sendBuffer[pos++] = bbb[k];
																		}
																}


														}

														for (i = 0; i < DerbyPlayModeScript.sequenceInputs.GetLength(0); i++)
														{
																for (j = 0; j < DerbyPlayModeScript.sequenceInputs.GetLength(1); j++)
																{
																		if (DerbyPlayModeScript.sequenceInputs[i, j] != string.Empty && DerbyPlayModeScript.sequenceInputs[i, j] != null)
																		{
																				det1.ndetl++;
																				// GetSequenceTexts runs before sequenceNames is
																				// read, once for each non-empty sequence input.
																				DerbyPlayModeScript.GetSequenceTexts();
																				char[] threezoczchar = DerbyPlayModeScript.sequenceNames[i, j].Replace("-", string.Empty).ToCharArray();
																				// "0" plus the three converted characters of the
																				// label with dashes removed.
																				string temp = "0" + Globals.DerbyZCConvert(threezoczchar[0])
												 + Globals.DerbyZCConvert(threezoczchar[1]) + Globals.DerbyZCConvert(threezoczchar[2]);
																				det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																				det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																				det2.qty = Convert.ToInt32(DerbyPlayModeScript.sequenceInputs[i, j]);
																				bbb = StructureToByteArray(det2);
																				for (int z = 0; z < bbb.Length; z++)
																				{
																						sendBuffer[pos++] = bbb[z];
																				}
																		}
																}
														}
														for (i = 0; i < DerbyPlayModeScript.positionInputs.GetLength(0); i++)
														{
																if (DerbyPlayModeScript.positionInputs[i] != string.Empty && DerbyPlayModeScript.positionInputs[i] != null)
																{
																		det1.ndetl++;
																		DerbyPlayModeScript.GetSequenceTexts();
																		char[] threezoczchar = DerbyPlayModeScript.positionText[i].Replace("-", string.Empty).ToCharArray();
																		string temp = string.Empty;
																		// The index picks the position. 0 to 9 give "5", the
																		// character and a two-digit filler; 10 to 19 give
																		// "6", a filler, the character and a filler; 20 and
																		// up give "7", a two-digit filler and the character.
																		if (i < 10)
																		{
																				temp = "5" + Globals.DerbyZCConvert(threezoczchar[0]) + UnityEngine.Random.Range(10, 99);
																		}
																		else if (i < 20)
																		{
																				temp = "6" + UnityEngine.Random.Range(0, 9) + Globals.DerbyZCConvert(threezoczchar[0]) + UnityEngine.Random.Range(0, 9);
																		}
																		else
																		{
																				temp = "7" + UnityEngine.Random.Range(10, 99) + Globals.DerbyZCConvert(threezoczchar[0]);
																		}
																		det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																		det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																		det2.qty = Convert.ToInt32(DerbyPlayModeScript.positionInputs[i]);
																		bbb = StructureToByteArray(det2);
																		for (int z = 0; z < bbb.Length; z++)
																		{
																				sendBuffer[pos++] = bbb[z];
																		}
																}
														}
												}
										}

										}
            else if (lttype.Contains('T')) {

												// Baccarat
												for (i = 0; i < Globals.NumberOfButtons; i++)
												{
														if (obj.GetComponent<BaccaratMainScript>().BetButtonsChilds[i].GetComponent<BaccaratButtonMouseEvent>().CurrentBet != 0)
														{
																det1.ndetl++;
																string temp = string.Empty;
																// Types 1 to 5 map to the fixed codes 000, 052, 104,
																// 156 and 208. Types 6 and 7 add the button's value
																// to 260 or 312, so type 6 with value 5 gives "265
																// ". Each code is followed by one space, and a type
																// outside 1 to 7 leaves temp empty.
																switch (obj.GetComponent<BaccaratMainScript>().BetButtonsChilds[i].GetComponent<BaccaratButtonMouseEvent>().type)
																{
																		case 1:
																				temp = "000" + " "; break;
																		case 2:
																				temp = "052" + " "; break;
																		case 3:
																				temp = "104" + " "; break;
																		case 4:
																				temp = "156" + " "; break;
																		case 5:
																				temp = "208" + " "; break;
																		case 6:
																				temp = (260 + obj.GetComponent<BaccaratMainScript>().BetButtonsChilds[i].GetComponent<BaccaratButtonMouseEvent>().value).ToString() + " "; break;
																		case 7:
																				temp = (312 + obj.GetComponent<BaccaratMainScript>().BetButtonsChilds[i].GetComponent<BaccaratButtonMouseEvent>().value).ToString() + " "; break;

																}
																det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
																det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
																// The amount is the button's CurrentBet, the same
																// value tested above.
																det2.qty = obj.GetComponent<BaccaratMainScript>().BetButtonsChilds[i].GetComponent<BaccaratButtonMouseEvent>().CurrentBet;
																bbb = StructureToByteArray(det2);
																for (int k = 0; k < bbb.Length; k++)
																{
																		sendBuffer[pos++] = bbb[k];
																}
														}
												}
										}

										else if (lttype.Contains("N"))
            {
                //Andarbahar

                if (obj.GetComponent<ABMainScript>() != null)
                {
                    // With an ABMainScript on obj, bets come from its buttons; otherwise they come
                    // from Globals.WriteDataDictionry below.
                    for (i = 0; i < Globals.NumberOfButtons; i++)
                    {
                        if (obj.GetComponent<ABMainScript>().betButtonsChilds[i].GetComponent<ABMouseEventScript>().currentBet != 0)
                        {
                            det1.ndetl++;
                            string temp = string.Empty;
                            int j2 = obj.GetComponent<ABMainScript>().betButtonsChilds[i].GetComponent<ABMouseEventScript>().value;
                            // Type 1 sends "052 " when value is 52 and "000 " otherwise. Type 2
                            // adds value to 104, so value 3 gives "107 ". Types 3 to 5 send value
                            // as it is. Other types leave temp empty.
                            switch (obj.GetComponent<ABMainScript>().betButtonsChilds[i].GetComponent<ABMouseEventScript>().type)
                            {
                                case 1:
                                    temp = j2 == 52 ? "052" + " " : "000" + " "; break;
                                case 2:
                                    temp = (104 + j2).ToString() + " "; break;
                                case 3:
                                case 4:
                                case 5:
                                    temp = j2.ToString() + " "; break;

                            }
                            print(obj.GetComponent<ABMainScript>().betButtonsChilds[i].GetComponent<ABMouseEventScript>().gameObject.name + " " + temp);
                            det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                            det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                            det2.qty = obj.GetComponent<ABMainScript>().betButtonsChilds[i].GetComponent<ABMouseEventScript>().currentBet;
                            bbb = StructureToByteArray(det2);
                            for (int k = 0; k < bbb.Length; k++)
                            {
                                sendBuffer[pos++] = bbb[k];
                            }
                        }
                    }
                }
                else {
                    // Keys are the match patterns themselves and values are the amounts as text,
                    // trimmed before Int32.Parse.
                    foreach (KeyValuePair<string, string> item in Globals.WriteDataDictionry)
                    {
                        // A key whose length is not 4 only raises a message box; the bet is still
                        // counted and written.
                        if (item.Key.Length != 4)
                        {
                            MessageBox.Show("Match Pattern length missmatch");
                        }
                        det1.ndetl++;
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(item.Key);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = Int32.Parse(item.Value.Trim());
                        bbb = StructureToByteArray(det2);
                        for (int k = 0; k < bbb.Length; k++)
                        {
                            sendBuffer[pos++] = bbb[k];
                        }
                        print(item.Key + "   " + item.Value + "  length of match mattern " + item.Key.Length);
                    }

                }
            }
            else if (lttype.Contains('I'))
            {   //Three Dice

                for (i = 0; i < Globals.NumberOfButtons; i++)
                {
                    if (obj.GetComponent<ThreeDiceMainScript>().betButtonsChilds[i].GetComponent<ThreeDiceButtonMouseEvent>().currentBet != 0)
                    {
                        det1.ndetl++;
                        string temp = string.Empty;
                        int j2 = obj.GetComponent<ThreeDiceMainScript>().betButtonsChilds[i].GetComponent<ThreeDiceButtonMouseEvent>().value;
                        // Type 1 puts "0" before 216 + value, so value 4 gives "0220". Types 2 and
                        // 3 add one "0" only when value is below 1000, so 123 gives "0123". Types
                        // 4 to 7 add value to 1512, 1728, 2160 or 1944, so type 4 with value 10
                        // gives "1522". No trailing space is added in this branch.
                        switch (obj.GetComponent<ThreeDiceMainScript>().betButtonsChilds[i].GetComponent<ThreeDiceButtonMouseEvent>().type)
                        {
                            case 1:
                                temp = "0" + (216 + j2).ToString(); break;
                            case 2:
                            case 3:
                                temp = (j2 < 1000) ? ("0" + j2.ToString()) : j2.ToString(); break;
                            case 4:
                                temp = (1512 + j2).ToString(); break;
                            case 5:
                                temp = (1728 + j2).ToString(); break;
                            case 6:
                                temp = (2160 + j2).ToString(); break;
                            case 7:
                                temp = (1944 + j2).ToString(); break;

                        }

                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = obj.GetComponent<ThreeDiceMainScript>().betButtonsChilds[i].GetComponent<ThreeDiceButtonMouseEvent>().currentBet;
                        bbb = StructureToByteArray(det2);
                        for (int k = 0; k < bbb.Length; k++)
                        {
                            sendBuffer[pos++] = bbb[k];
                        }

                    }
                }
            }
            else if (lttype.Contains('M'))
            {   //Matka

                // Bets are read from the instance's betButtons, while the pattern text comes from
                // the static MatkaMainScript.buttons at the same index.
                for (i = 0; i < obj.GetComponent<MatkaMainScript>().betButtons.Length; i++)
                {
                    if (obj.GetComponent<MatkaMainScript>().betButtons[i].Bet != 0)
                    {
                        det1.ndetl++;
                        string temp = string.Empty;
                        // The index range picks the leading digit. 0 to 9 give "3" + label + "00";
                        // 10 to 129 give "2" + label; 130 to 219 give "1" + label; 220 to 230 give
                        // "0" + label. An index above 230 leaves temp empty. For example, if
                        // buttons[4] is "5", then i = 4 sends "3500".
                        if (i < 10)
                        {
                            temp = "3" + MatkaMainScript.buttons[i] + "00";
                        }
                        else if (i < 130)
                        {
                            temp = "2" + MatkaMainScript.buttons[i];
                        }
                        else if (i < 220)
                        {
                            temp = "1" + MatkaMainScript.buttons[i];
                        }
                        else if (i <= 230)
                        {
                            temp = "0" + MatkaMainScript.buttons[i];
                        }
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = obj.GetComponent<MatkaMainScript>().betButtons[i].Bet;
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }

                    }
                }

            }
            else if (lttype.Contains('O'))
            {          //CWheel
                // When the static SingleJPMainScript.mainScript is set, bets come from the buttons
                // on obj. Otherwise they come from Globals.WriteDataDictionry.
                if (SingleJPMainScript.mainScript != null)
                {
                    for (i = 0; i < obj.GetComponent<SingleJPMainScript>().singleBetButtons.Length; i++)
                    {
                        if (SingleJPMainScript.singleBet[i] != 0)
                        {
                            det1.ndetl++;
                            int k = UnityEngine.Random.Range(10, 99);
                            // The pattern is the button index followed by three spaces, so i = 7
                            // gives "7   " and i = 12 gives "12   ".
                            string temp = i + "" + "   ";
                            det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                            det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                            det2.qty = SingleJPMainScript.singleBet[i];
                            bbb = StructureToByteArray(det2);
                            for (int z = 0; z < bbb.Length; z++)
                            {
                                sendBuffer[pos++] = bbb[z];
                            }
                        }
                    }
                    // Logs i after the loop, where it equals singleBetButtons.Length.
                    print("I" + i);

                }
                else {
                    foreach (KeyValuePair<string, string> item in Globals.WriteDataDictionry)
                    {
                        det1.ndetl++;
                        int k = UnityEngine.Random.Range(10, 99);
                        // The dictionary key plus three spaces forms the pattern.
                        string temp = item.Key + "" + "   ";
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        // The value text is parsed with Int32.Parse, which throws FormatException
                        // if it is not an integer.
                        det2.qty = Int32.Parse(item.Value);
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }
            }
            else if (lttype.Contains('A'))
            {          //Single JP
                for (i = 0; i < obj.GetComponent<STMainScript>().singleBetButtons.Length; i++)
                {
                    // Same index-plus-three-spaces pattern as the wheel branch, with amounts from
                    // the static STMainScript.singleBet.
                    if (STMainScript.singleBet[i] != 0)
                    {
                        det1.ndetl++;
                        int k = UnityEngine.Random.Range(10, 99);
                        string temp = i + "" + "   ";
                        det2.match_pattern = System.Text.Encoding.ASCII.GetBytes(temp);
                        det2.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                        det2.qty = STMainScript.singleBet[i];
                        bbb = StructureToByteArray(det2);
                        for (int z = 0; z < bbb.Length; z++)
                        {
                            sendBuffer[pos++] = bbb[z];
                        }
                    }
                }

            }
            else if (lttype.Contains('X'))   //DLottery
            {
                // This type sends one fixed sale_details5 record with quantity 1 per block instead
                // of per-bet records, so its blocks always carry a count of 1.
                det1.ndetl++;
                det5.slno = System.Text.Encoding.ASCII.GetBytes("    ");
                det5.no = System.Text.Encoding.ASCII.GetBytes("  $$$$$$");
                det5.qty = 1;
                bbb = StructureToByteArray(det5);
                // Array.Copy does the same byte copy as the loops elsewhere, so pos must still be
                // advanced by hand.
                System.Array.Copy(bbb, 0, sendBuffer, pos, bbb.Length);
                pos += bbb.Length;
            }

            // Back-patch: det1 now holds the block's real record count and is serialized again
            // over the placeholder at detlpos. pos is untouched and stays where the bet records
            // ended.
            bbb = StructureToByteArray(det1);
            for (i = 0; i < bbb.Length; i++)
            {
                sendBuffer[detlpos + i] = bbb[i];
            }
        }
        // det1.ndetl is reset to 0 at the start of each block, so this tests the count of the last
        // block written. With no bets, the request is dropped and the message is left in
        // Globals.Server_Error.
        if (det1.ndetl == 0)
        {
            Globals.Server_Error = "No bet is placed!!";
            return false;
        }

        // Only the first pos bytes of sendBuffer are sent, with the length passed as a UInt16.
        WriteData(sendBuffer, (UInt16)pos, 128);

        // true only means the request was passed to WriteData.
        return true;
    }
}
