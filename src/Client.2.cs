/*
 * Handles the server's reply to a bet submission, sends ticket reprint and win-claim requests, and
 * interprets the win-claim reply. The sale reply is walked twice with a running byte offset: a
 * header gives a count of game blocks, each block gives a count of bet rows, and some rows carry
 * nested sub-records. The first pass collects row errors into Globals.Server_Error. Only when no
 * row failed does the second pass fill history entries, build printable ticket lines and update
 * the balance; otherwise the game's bet UI is reset. Both outcomes then reach the per-game
 * message, local-store and auto-play dispatch at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using Kimaya.Utils;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

public partial class Client : MonoBehaviour
{
    //-----------send/receive-----------\\
    private void SubmitDataResponseHandler()
    {
        // Balance before this reply is applied, since Globals.tran_bal is only replaced from
        // res.tranamt near the end of the success path; it becomes open_bal of a new history
        // entry.
        var CurrentBalance = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.get2Decimal(Globals.tran_bal));
        // Index into Globals.listHistory of an entry being merged into, or -1 when a new entry
        // will be appended.
        int historyidindex = -1;
        // Counts rejected bet rows in this reply; every later branch that chooses between success
        // and failure reads it.
        Globals.ecount = 0;
        Client.sale_result_header res;
        Client.sale_result_header1 sale_hdr1;
        Client.sale_result_detail sale_det_hdr;
        Client.sale_result_detail2 sale_det;

        // A negative transaction number means the whole sale was refused, so the bet UI is cleared
        // and the method returns before any parsing or the later dispatch.
        if (ResultData.srv_trno < 0)
        {
            if (Globals.isMobile == true)
                MessageBox.Show(Globals.Server_Error);
            else
                MessageBox.Show(Globals.Server_Error);

            // Error reporting to the console; the dialog above already showed the same text.
            MonoBehaviour.print("---" + Globals.Server_Error);
            Debug.Log(ResultData.srv_trno);
            // Interaction is switched on while each game's clear routine runs and switched off
            // again once the switch ends.
            Globals.boolInteractable = true;
            Globals.ecount++;
            // The first byte of the current game's lt_type selects which game script clears its
            // pending bets. Types with no case here get no reset.
            switch ((char)Globals.GameList[Globals.CurrentGameNumber].lt_type[0])
            {
                case 'K':
                    TableScript.ClearCart();
                    break;

                case 'T':
                    BaccaratMainScript.mainScript.Reset();
                    break;

                case 'N':
                    ABMainScript.mainScriptObj.Clear();
                    break;

                case 'R':
                    // Only the first roulette-style script that is present is cleared, checked in
                    // the order shown; the row-error branch further down clears every one that is
                    // present.
                    if (RouletteMainScript.m_roulMainScript != null)
                    {
                        RouletteMainScript.m_roulMainScript.Reset();
                    }
                    else if (KERMainScript.kERMainScript != null)
                    {
                        KERMainScript.kERMainScript.ClearBet();
                    }
                    else if (RolletGameHolder._objE8R != null)
                    {
                        RolletGameHolder._objE8R.Clear();
                    }
                    break;

                case 'C':
                    TripleMainScript.mainScript.ClearBets();
                    break;

                case 'P':
                    TrippleJPMainScript.mainScript.ClearBets();
                    break;

                case 'I':
                    ThreeDiceMainScript.mainScript.ClearButtonOnclickHandler();
                    break;

                case 'E':
                    DoubleMainSCript.objDoubleMainSCript.ClearBets();
                    break;

                case 'M':
                    MatkaMainScript.mainScript.ClearBets();
                    break;

                case 'A':
                    {
                        STMainScript.mainScript.ClearBets();
                        break;
                    }
                case 'O':
                    {
                        SingleJPMainScript.mainScript.ClearBets();
                        break;
                    }
                case 'J':
                    {
                        JokerManager._objjoker.Clear();
                        break;
                    }
            }
            Globals.boolInteractable = false;
            return;
        }
        else
        {
            // The first pass only validates. Offset advances by the unmanaged size of each struct
            // read, so those struct layouts must match the byte layout of the reply exactly.
            int offset = 0;
            offset = 0;
            sale_det_hdr = new Client.sale_result_detail();
            sale_hdr1 = new Client.sale_result_header1();
            sale_det = new Client.sale_result_detail2();
            if (Globals.ecount == 0)
            {
                if (SceneManager.GetActiveScene().name != "KhiladiER")
                {
                    // Outside the KhiladiER scene the error text starts empty so that row errors
                    // can be appended to it.
                    Globals.Server_Error = "";
                }
                // Each read converts a fresh copy of the buffer taken from the current offset
                // onward, so the offset alone decides which record is decoded.
                res = ByteArrayToStructure<Client.sale_result_header>(GameResultBuffer);
                offset += Marshal.SizeOf(res);
                for (int i = 0; i < res.ndetl; ++i)
                {
                    sale_hdr1 = ByteArrayToStructure<Client.sale_result_header1>(GameResultBuffer.Skip(offset).ToArray());
                    offset += Marshal.SizeOf(sale_hdr1);
                    for (int j = 0; j < sale_hdr1.sale_ndetl; ++j)
                    {
                        sale_det_hdr = ByteArrayToStructure<Client.sale_result_detail>(GameResultBuffer.Skip(offset).ToArray());
                        offset += Marshal.SizeOf(sale_det_hdr);
                        // A negative qty is an error code, not a stake. It is numbered by ecount
                        // and appended with the game code, the row's pattern and the text from
                        // get_sale_error. For example, a second failing row adds " 2 : " followed
                        // by those three parts.
                        if (sale_det_hdr.qty < 0)
                        {
                            ++Globals.ecount;
                            Globals.Server_Error += " " + Globals.ecount + " : " + System.Text.Encoding.UTF8.GetString(sale_hdr1.lt_code.ToArray()) + " " + System.Text.Encoding.UTF8.GetString(sale_det_hdr.match_pattern.ToArray()) + " " + get_sale_error(sale_det_hdr.qty) + "\n";
                            // INVALID_DRAWTIME additionally sets blockresult; other error codes
                            // only add text.
                            if(sale_det_hdr.qty == INVALID_DRAWTIME)
                            {
                                blockresult = true;
                            }
                        }
                        else
                        {
                            // For accepted rows the scratch screen, when present, shows the row's
                            // fno with surrounding spaces trimmed.
                            if (ScratchMainScript.mainScript != null)
                            {
                                ScratchMainScript.mainScript.SetScratchNumber(System.Text.Encoding.ASCII.GetString(sale_det_hdr.fno).Trim ());                                
                            }
                            // Sub-records are read only to step past them, keeping the offset on
                            // the next row header.
                            for (int k = 0; k < sale_det_hdr.ndetl; k++)
                            {
                                sale_det = ByteArrayToStructure<Client.sale_result_detail2>(GameResultBuffer.Skip(offset).ToArray());
                                offset += Marshal.SizeOf(sale_det);
                            }
                        }
                    }
                }
            }

            // Success path: runs only when no row in the first pass had a negative qty.
            if (Globals.ecount == 0)
            {
                // Text lines of the printable ticket, in print order; they are sent to
                // BarcodePrint only when the print conditions below hold.
                List<string> contents = new List<string>();
                contents.Clear();
                // Both three-byte sequences become characters through ASCII decoding and are
                // prepended to the first two ticket lines as printer control prefixes.
                byte[] headerbold = new byte[3];              
                headerbold[0] = 0x1B;
                headerbold[1] = 0x21;
                headerbold[2] = 0x08; //largeBoldText
                byte[] headerbold2 = new byte[3];               
                headerbold2[0] = 0x1B;
                headerbold2[1] = 0x21;
                headerbold2[2] = 0x00;
                string rollnum = "";
                contents.Add(System.Text.Encoding.ASCII.GetString(headerbold) + "Zalvano");
                contents.Add(System.Text.Encoding.ASCII.GetString(headerbold2) + "[For Amusement Purpose Only]");
                // A send count of 1 marks the ticket as a duplicate copy.
                if (ResultData.send_count == 1)
                {
                    contents.Add("*Duplicate Copy");
                }
                contents.Add("Player Name :- " + Globals.UserName);
                contents.Add("Play Draw  :- " + Globals.timeLastDraw.ToString("HH:mm:ss"));
                contents.Add(System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_name));
                // The KhiladiER scene shows the transaction number in its own text field instead
                // of the success message.
                if (SceneManager.GetActiveScene().name != "KhiladiER")
                {
                    Globals.Server_Error = "Bet Placed Successfully\n Transaction Id = " + ResultData.srv_trno;
                    Debug.Log("Bet succes" + Globals.Server_Error);
                }
                else
                {
                    KERMainScript.kERMainScript.HandIDText.text = ResultData.srv_trno.ToString();
                }

                // trans_id and lttype are class fields, so the code after this branch reads them
                // too; drtype is the first character of the game's dr_type.
                trans_id = ResultData.srv_trno;
                lttype = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
                char drtype = (System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type))[0];
                //------Get all data --------Sale Data--------------\\             
                int tbet = 0;
                // Second pass over the same buffer from the start, now decoding each row into
                // history and ticket text.
                offset = 0;
                short single = 0;
                short pair = 0;
                short triple = 0;
                int cnt = 0;
                int mcount = 0;
                Globals.history_struct HistoryObj = new Globals.history_struct();
                res = new sale_result_header();

                sale_det_hdr = new Client.sale_result_detail();
                sale_hdr1 = new Client.sale_result_header1();
                sale_det = new Client.sale_result_detail2();
                res = ByteArrayToStructure<Client.sale_result_header>(GameResultBuffer);
                offset += Marshal.SizeOf(res);
                string tempdata = "", tempdata1 = "", tempdata2 = "";
                for (int i = 0; i < res.ndetl; ++i)
                {
                    // Each game block gets its own history entry: it is either merged with an
                    // existing entry or appended as a new one.
                    historyidindex = -1;
                    if (drtype == 'F')
                    {
                        // For draw type 'F' the history is searched newest-first for an entry
                        // whose play_draw matches the last draw time; scratch ('X') games never
                        // merge and end with index -1.
                        historyidindex = Globals.listHistory.Count - 1;
                        for (; historyidindex >= 0; historyidindex--)
                        {
                            if (lttype.Contains("X"))
                            {
                                historyidindex = -1;
                                break;
                            }
                            else
                            {
                                if (Globals.listHistory[historyidindex].play_draw == Globals.timeLastDraw.ToString("HH:mm:ss"))
                                {
                                    HistoryObj = Globals.listHistory[historyidindex];
                                    break;
                                }
                            }
                        }
                    }
                    // A new entry starts with zero credit/debit and commission so that the
                    // closing-balance sum below parses them as 0.
                    if (historyidindex == -1)
                    {
                        HistoryObj.bal_cr_dr = "0";
                        HistoryObj.rolling_com = "0";
                        historyidindex = -1;
                    }
                    HistoryObj.trantype = 0x80;
                    // Array sizes depend on game type and bound the rows kept: roulette has
                    // NumberOfButtons rows of up to 18 numbers, C/P/E and D have 1111 rows of 2, K
                    // has 1111 by 1111, series games use NumberOfButtons strings and Joker uses
                    // 12.
                    if (lttype.Contains("R"))
                    {
                        HistoryObj.tupple = new int[Globals.NumberOfButtons];
                        HistoryObj.nballs = new int[Globals.NumberOfButtons, 18];
                        HistoryObj.nbet = new int[Globals.NumberOfButtons];
                    }
                    else if (lttype.Contains("C") || lttype.Contains("P") || lttype.Contains("E"))
                    {
                        HistoryObj.tupple = new int[1111];
                        HistoryObj.nballs = new int[1111, 2];
                        HistoryObj.nbet = new int[1111];
                    }
                    else if (lttype.Contains("K"))
                    {
                        HistoryObj.tupple = new int[1111];
                        HistoryObj.nballs = new int[1111, 1111];
                        HistoryObj.nbet = new int[1111];
                    }
                    else if (lttype.Contains("D"))
                    {
                        HistoryObj.tupple = new int[1111];
                        HistoryObj.nballs = new int[1111, 2];
                        HistoryObj.nbet = new int[1111];
                    }
                    else if (lttype.Contains("T") || lttype.Contains("N") || lttype.Contains("I") || lttype.Contains("M") || lttype.Contains('O') || lttype.Contains('A') || lttype.Contains('X'))
                    {
                        HistoryObj.series = new string[Globals.NumberOfButtons];
                        HistoryObj.nbet = new int[Globals.NumberOfButtons];
                    }
                    else if (lttype.Contains('J'))
                    {
                        HistoryObj.series = new string[12];
                        HistoryObj.nbet = new int[12];
                    }
                    // The single/pair/triple flags are reset for each block, so nooftupple counts
                    // the distinct bet kinds within one block, from 0 to 3.
                    single = 0;
                    pair = 0;
                    triple = 0;
                    sale_hdr1 = ByteArrayToStructure<Client.sale_result_header1>(GameResultBuffer.Skip(offset).ToArray());
                    offset += Marshal.SizeOf(sale_hdr1);
                    HistoryObj.lt_code = System.Text.Encoding.ASCII.GetString(sale_hdr1.lt_code);
                    HistoryObj.lt_name = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_name);

                    // tbet sums the raw row quantities of this block; it is scaled by the game's
                    // multiplier after the rows have been read.
                    tbet = 0;
                    for (int j = 0; j < sale_hdr1.sale_ndetl; ++j)
                    {
                        sale_det_hdr = ByteArrayToStructure<Client.sale_result_detail>(GameResultBuffer.Skip(offset).ToArray());
                        offset += Marshal.SizeOf(sale_det_hdr);
                        // Rows beyond the array capacity are skipped, but for R and K their nested
                        // sub-records are still stepped over (treating a negative count as 0) so
                        // that the offset stays aligned for the next row.
                        if (HistoryObj.nbet != null && j >= HistoryObj.nbet.Length)
                        {
                            if (lttype.Contains("R") || lttype.Contains("K"))
                            {
                                offset += Math.Max(0, (int)sale_det_hdr.ndetl) * Marshal.SizeOf(typeof(Client.sale_result_detail2));
                            }
                            continue;
                        }
                        // Roulette: each sub-record holds one number with spaces; up to 18 are
                        // stored and the rest of the row is padded with -1.
                        if (lttype.Contains("R"))
                        {
                            MonoBehaviour.print("LT TYPR R");
                            tempdata = "";
                            int pcount2 = 0;
                            for (; pcount2 < sale_det_hdr.ndetl; ++pcount2)
                            {
                                sale_det = ByteArrayToStructure<Client.sale_result_detail2>(GameResultBuffer.Skip(offset).ToArray());                           
                                string num = System.Text.Encoding.UTF8.GetString(sale_det.slno);
                                num = num.Replace(" ", "");
                                if (pcount2 < HistoryObj.nballs.GetLength(1))
                                {
                                    HistoryObj.nballs[j, pcount2] = Convert.ToInt32(num);
                                }
                                // On the ticket, 37 is printed as "00" and the numbers are joined
                                // with no separator.
                                tempdata += (num == "37" ? "00" : num.Trim());
                                offset += Marshal.SizeOf(sale_det);
                            }
                            for (; pcount2 < 18; ++pcount2)
                            {
                                HistoryObj.nballs[j, pcount2] = -1;
                            }
                            // match_pattern, with its spaces removed, is stored as the bet type in
                            // tupple and must parse as an integer.
                            string type = System.Text.Encoding.UTF8.GetString(sale_det_hdr.match_pattern);
                            type = type.Replace(" ", "");
                            HistoryObj.tupple[j] = System.Convert.ToInt32(type);
                            HistoryObj.nbet[j] = sale_det_hdr.qty;

                            tempdata1 = String.Format("{0, 4}", sale_det_hdr.qty.ToString());

                            tbet += sale_det_hdr.qty;
                            // One ticket line per roulette row, e.g. numbers "1718" with qty 5
                            // give "   1718 *    5 ", the qty right-aligned in 4 characters.
                            rollnum = "   " + tempdata + " * " + tempdata1 + " ";
                            contents.Add (rollnum);
                        }
                        else if (lttype.Contains("C") || lttype.Contains("P"))
                        {
                            mcount = 0;
                            // The first character of slno is a digit giving the kind. The digits 3
                            // and 1 swap (3 means one digit kept, 1 means three), and any other
                            // digit keeps its value and marks a pair.
                            char tp = System.Convert.ToChar(sale_det_hdr.slno[0]);
                            int tuple = Convert.ToInt32(tp.ToString());
                            if (tuple == 3)
                            {
                                tuple = 1;
                                single = 1;
                            }
                            else if (tuple == 1)
                            {
                                tuple = 3;
                                triple = 1;
                            }
                            else
                                pair = 1;
                            HistoryObj.nooftupple = (single + pair + triple);
                            HistoryObj.tupple[j] = tuple;
                            // The kept digits are the characters from index 4 - tuple onward, e.g.
                            // kind digit 3 becomes tuple 1 and skips 3 characters, leaving the
                            // final one.
                            string sale_temp = System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno.Skip(4 - tuple).ToArray());
                            int number = System.Convert.ToInt32(sale_temp);
                            tempdata = sale_temp.Trim();
                            HistoryObj.nballs[j, mcount] = number;
                            mcount++;
                            // Column 0 holds the bet number and column 1 is padded with -1.
                            for (; mcount < 2; ++mcount)
                            {
                                HistoryObj.nballs[j, mcount] = -1;
                            }
                            HistoryObj.nbet[j] = sale_det_hdr.qty;

                            tempdata1 = String.Format("{0, 4}", sale_det_hdr.qty.ToString());

                            tbet += sale_det_hdr.qty;
                            // Ticket rows hold three bets: j = 0 and 1 end with " | " and j = 2
                            // closes the line, then 5, 8 and so on; the last row of a block
                            // flushes a partial line.
                            if (j != 0 && ((j + 1) % 3) == 0)
                            {
                                tempdata2 += (String.Format("{0, 3}", tempdata) + " *" + tempdata1);
                                contents.Add(tempdata2);
                                tempdata2 = "";
                            }
                            else
                            {
                                tempdata2 += (String.Format("{0, 3}", tempdata) + " *" + tempdata1 + " | ");

                                if (sale_hdr1.sale_ndetl - 1 == j)
                                {
                                    contents.Add(tempdata2);
                                }
                            }
                        }
                        else if (lttype.Contains("E"))
                        {
                            // Double game: bets are grouped under Close, Pair and Open headings.
                            // Each heading is added once per ticket, and the pending partial line
                            // is flushed before it.
                            mcount = 0;

                            char tp = System.Convert.ToChar(sale_det_hdr.slno[0]);
                            int tuple = Convert.ToInt32(tp.ToString());
                            if (tuple == 3)
                            {
                                if (!contents.Contains("Close :-   "))
                                {
                                    if (tempdata2.Length > 0)
                                    {
                                        contents.Add(tempdata2);
                                        tempdata2 = "";
                                        // Resetting cnt restarts the three-per-line grouping under
                                        // each new heading.
                                        cnt = 0;
                                    }
                                    contents.Add("Close :-   ");
                                }

                                tuple = 1;
                                single = 1;
                            }
                            else if (tuple == 1)
                            {
                                if (!contents.Contains("Pair :-   "))
                                {
                                    if (tempdata2.Length > 0)
                                    {
                                        contents.Add(tempdata2);
                                        tempdata2 = "";
                                        cnt = 0;
                                    }
                                    contents.Add("Pair :-   ");
                                }

                                tuple = 3;
                                triple = 1;
                            }
                            else
                            {
                                if (!contents.Contains("Open :-   "))
                                {
                                    if (tempdata2.Length > 0)
                                    {
                                        contents.Add(tempdata2);
                                        tempdata2 = "";
                                        cnt = 0;
                                    }
                                    contents.Add("Open :-   ");
                                }

                                pair = 1;
                            }
                            HistoryObj.nooftupple = (single + pair + triple);
                            HistoryObj.tupple[j] = tuple;

                            string sale_temp;
                            // Digit 2 takes slno[1] and digit 3 (tuple 1) takes slno[2]. Digit 1
                            // (tuple 3) takes everything after slno[0].
                            if (tuple == 2)
                                sale_temp = System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno.Skip(1).ToArray()).Substring(0, 1);
                            else if (tuple == 1)
                                sale_temp = System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno.Skip(1).ToArray()).Substring(1, 1);
                            else
                                sale_temp = System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno.Skip(4 - tuple).ToArray());
                            int number = System.Convert.ToInt32(sale_temp);
                            tempdata = sale_temp.Trim();
                            HistoryObj.nballs[j, mcount] = number;
                            mcount++;
                            for (; mcount < 2; ++mcount)
                            {
                                HistoryObj.nballs[j, mcount] = -1;
                            }
                            HistoryObj.nbet[j] = sale_det_hdr.qty;

                            tempdata1 = string.Format("{0, 4}", sale_det_hdr.qty.ToString());

                            tbet += sale_det_hdr.qty;
                            // Grouping uses cnt rather than j so that the count restarts after
                            // each heading; cnt = 2, 5, ... closes a line.
                            if (cnt != 0 && ((cnt + 1) % 3) == 0)
                            {
                                tempdata2 += (String.Format("{0, 2}", tempdata) + " *" + tempdata1);
                                contents.Add(tempdata2);
                                tempdata2 = "";
                            }
                            else
                            {
                                tempdata2 += (String.Format("{0, 2}", tempdata) + " *" + tempdata1 + " | ");

                                if (sale_hdr1.sale_ndetl - 1 == j)
                                {
                                    contents.Add(tempdata2);
                                }
                            }
                            cnt++;
                        }
                        else if (lttype.Contains("K"))
                        {
                            // Keno: each row's picked numbers come from its sub-records; up to 11
                            // columns are padded with -1 after the numbers read. No ticket line is
                            // added for Keno rows.
                            mcount = 0;
                            for (; mcount < sale_det_hdr.ndetl; ++mcount)
                            {
                                sale_det = ByteArrayToStructure<Client.sale_result_detail2>(GameResultBuffer.Skip(offset).ToArray());
                                string num = System.Text.Encoding.UTF8.GetString(sale_det.slno);
                                num = num.Replace(" ", "");
                                if (mcount < HistoryObj.nballs.GetLength(1))
                                {
                                    HistoryObj.nballs[j, mcount] = Convert.ToInt32(num);
                                }
                                offset += Marshal.SizeOf(sale_det);

                            }
                            for (; mcount < 11; ++mcount)
                            {
                                HistoryObj.nballs[j, mcount] = -1;
                            }

                            string type = System.Text.Encoding.UTF8.GetString(sale_det_hdr.match_pattern);
                            type = type.Replace(" ", "");
                            HistoryObj.tupple[j] = System.Convert.ToInt32(type);
                            HistoryObj.nbet[j] = sale_det_hdr.qty;

                            tbet += sale_det_hdr.qty;
                        }
                        else if (lttype.Contains("D"))
                        {
                            // The first slno character is stored as the tuple, and the whole slno
                            // must parse as one integer for the number.
                            mcount = 0;

                            char tp = System.Convert.ToChar(sale_det_hdr.slno[0]);
                            int tuple = Convert.ToInt32(tp.ToString());
                            HistoryObj.tupple[j] = tuple;
                            int number = Convert.ToInt32(System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno));
                            HistoryObj.nballs[j, mcount] = number;
                            mcount++;
                            for (; mcount < 2; ++mcount)
                            {
                                HistoryObj.nballs[j, mcount] = -1;
                            }
                            HistoryObj.nbet[j] = sale_det_hdr.qty;

                            tbet += sale_det_hdr.qty;
                        }
                        else if (lttype.Contains("T") || lttype.Contains("N") || lttype.Contains("I") || lttype.Contains("M") || lttype.Contains('O') || lttype.Contains('A'))
                        {
                            // Series-style games keep slno as text and print three bets per line
                            // like the C/P layout.
                            string series = System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno);
                            HistoryObj.series[j] = series;
                            tempdata = series;
                            MonoBehaviour.print("slno  " + tempdata);
                            HistoryObj.nbet[j] = sale_det_hdr.qty;

                            tempdata1 = String.Format("{0, 4}", sale_det_hdr.qty.ToString());

                            tbet += sale_det_hdr.qty;
                            if (j != 0 && ((j + 1) % 3) == 0)
                            {
                                tempdata2 += (String.Format("{0, 3}", tempdata) + " *" + tempdata1);
                                contents.Add(tempdata2);
                                tempdata2 = "";
                            }
                            else
                            {
                                tempdata2 += (String.Format("{0, 3}", tempdata) + " *" + tempdata1 + " | ");

                                if (sale_hdr1.sale_ndetl - 1 == j)
                                {
                                    contents.Add(tempdata2);
                                }
                            }
                        }
                        else if (lttype.Contains('J'))
                        {
                            string series = System.Text.Encoding.ASCII.GetString(sale_det_hdr.slno);
                            HistoryObj.series[j] = series;
                            HistoryObj.nbet[j] = sale_det_hdr.qty;
                            tbet += sale_det_hdr.qty;
                        }
                        else if (lttype.Contains('X'))
                        {
                            // Scratch rows store fno rather than slno as the series.
                            string series = System.Text.Encoding.ASCII.GetString(sale_det_hdr.fno);
                            HistoryObj.series[j] = series;
                            HistoryObj.nbet[j] = sale_det_hdr.qty;
                            tbet += sale_det_hdr.qty;
                        }
                    }
                    // The total line shows the raw quantity sum, before the multiplier is applied.
                    contents.Add("Total Amount :-  " + tbet);
                    string barCode = "";
                    // The barcode is built from the transaction number of the last row read in
                    // this block and is prefixed with "N".
                    string srv_trno = sale_det_hdr.srv_trno.ToString();
                    BarcodeGenerator.GenerateBarcodeString(out barCode, srv_trno);
                   
                    barCode = "N" + barCode;
                    contents.Add(barCode);
                    if (drtype == 'F')
                    {
                        // Only draw type 'F' records a draw time; other types get a placeholder of
                        // spaces and colons.
                        HistoryObj.play_draw = Get_HDR_Time(sale_hdr1.dr_time);
                    }
                    else
                    {
                        HistoryObj.play_draw = "  :  :  ";
                    }
                    HistoryObj.trans_id = sale_det_hdr.srv_trno.ToString();
                    // The header's date bytes are decoded as a b_date and printed as
                    // day/month/year without zero padding.
                    Globals.b_date tt = ByteArrayToStructure<Globals.b_date>(res.date);
                    HistoryObj.date = tt.day + "/" + tt.month + "/" + tt.year;
                    // A merged entry keeps its earlier open_bal; only a new one takes the balance
                    // from before the sale.
                    if (historyidindex == -1)
                        HistoryObj.open_bal = CurrentBalance.ToString();

                    // For these types nooftupple is the row count of the block, replacing the
                    // tuple-kind count set in the C/P/E rows.
                    if (lttype.Contains("J") || lttype.Contains("R") || lttype.Contains("K") || lttype.Contains("D") || lttype.Contains("T") || lttype.Contains("N") || lttype.Contains("I") || lttype.Contains("M") || lttype.Contains('O') || lttype.Contains('A'))
                        HistoryObj.nooftupple = sale_hdr1.sale_ndetl;
                    // The quantity sum is scaled by the game's price multiplier and truncated to
                    // int. For example, 7 units at a multiplier of 1.5 give 10. N, O and A keep
                    // the raw sum.
                    if (lttype.Contains("R"))
                        tbet = (int)((tbet) * (Globals.RouletteMrp));
                    else if (lttype.Contains("C"))
                        tbet = (int)((tbet) *Globals.TripleMrp);
                    else if (lttype.Contains("K"))
                        tbet = (int)((tbet) *Globals.KenoMrp);
                    else if (lttype.Contains("D"))
                        tbet = (int)((tbet) *Globals.DerbyMrp);
                    else if (lttype.Contains("T"))
                        tbet = (int)((tbet) *Globals.BaccaratMrp);
                    else if (lttype.Contains("N"))
                    {
                    }
                    else if (lttype.Contains("I"))
                        tbet = (int)((tbet) *Globals.TDMrp);
                    else if (lttype.Contains("M"))
                        tbet = (int)((tbet) *Globals.MatkaMrp);
                    else if (lttype.Contains('O') || lttype.Contains('A'))
                    {
                    }
                    else if (lttype.Contains('P'))
                        tbet = (int)((tbet) *Globals.TripleMrp);
                    else if (lttype.Contains('E'))
                        tbet = (int)((tbet) *Globals.DoubleMrp);
                    else if (lttype.Contains('X'))
                    {
                        tbet = (int)((tbet) *Globals.scratchMrp);
                        // Only scratch games set TotalBet here; it is later added to grandbet.
                        Globals.TotalBet = tbet;
                    }
                    else if (lttype.Contains('J'))
                        tbet = (int)((tbet) * Globals.JokerMrp);
                    HistoryObj.total_bet = tbet.ToString();
                    HistoryObj.total_win = "0";
                    // close_bal = open_bal − total_bet + total_win + bal_cr_dr + rolling_com,
                    // rounded to two decimals, e.g. 100 − 20 + 0 + 0 + 0 = 80.
                    HistoryObj.close_bal = Globals.get2Decimal((Convert.ToDouble(HistoryObj.open_bal) - float.Parse(HistoryObj.total_bet)) + float.Parse(HistoryObj.total_win) + Convert.ToDouble(HistoryObj.bal_cr_dr) + Convert.ToDouble(HistoryObj.rolling_com)).ToString();
                    // The result is "-1" because no outcome is known yet when the sale is
                    // recorded.
                    HistoryObj.result = "-1";
                    // A merged entry replaces the old one at the same index, so the history order
                    // does not change.
                    if (historyidindex == -1)
                    {
                        Globals.listHistory.Add(HistoryObj);
                    }
                    else
                    {
                        Globals.listHistory.RemoveAt(historyidindex);
                        Globals.listHistory.Insert(historyidindex, HistoryObj);
                    }

                }
                // A ticket is printed only for TempCh 'R', when there are lines, and for send
                // counts 0 or 1.
                if (Globals.TempCh == 'R' && contents.Count > 0 && ResultData.send_count < 2)
                {
                    BarcodePrint(contents);
                }
                // The server's transaction amount becomes the new debit, and the spendable money
                // is the debit limit minus it.
                Globals.tran_bal = Globals.get2Decimal(res.tranamt);
                Globals.UserMoney = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.tran_bal);
                Globals.grandbet += Globals.TotalBet;

            }
            else
            {
                // Some rows were rejected: the bet UI is reset as in the refused-sale path, but
                // the method continues to the dispatch below so that the collected errors are
                // shown.
                Globals.boolInteractable = true;
                Globals.ecount++;
                MonoBehaviour.print("timeout");
                switch ((char)Globals.GameList[Globals.CurrentGameNumber].lt_type[0])
                {
                    case 'K':
                        TableScript.ClearCart();
                        break;

                    case 'T':
                        BaccaratMainScript.mainScript.Reset();
                        break;

                    case 'N':
                        ABMainScript.mainScriptObj.Clear();
                        break;

                    // Unlike the refused-sale path, every roulette-style script that is present is
                    // cleared here.
                    case 'R':
                        if (RouletteMainScript.m_roulMainScript != null)
                        {
                            RouletteMainScript.m_roulMainScript.Reset();
                        }
                        if (KERMainScript.kERMainScript != null)
                        {
                            KERMainScript.kERMainScript.ClearBet();
                        }
                        if (RolletGameHolder._objE8R != null)
                        {
                            RolletGameHolder._objE8R.Clear();
                        }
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

                    case 'I':
                        ThreeDiceMainScript.mainScript.ClearButtonOnclickHandler();
                        break;

                    case 'M':
                        MatkaMainScript.mainScript.ClearBets();
                        break;

                    case 'A':
                        {
                            STMainScript.mainScript.ClearBets();
                            break;
                        }
                    case 'O':
                        {
                            SingleJPMainScript.mainScript.ClearBets();
                            break;
                        }
                    case 'J':
                        {
                            JokerManager._objjoker.Clear();
                            break;
                        }
                }
                Globals.boolInteractable = false;
                // Auto-spin is stopped so that it does not resubmit after a rejected sale.
                if (AutoSpinControler.thisObj != null)
                {
                    AutoSpinControler.thisObj.flag = false;
                }
            }
        }
        //------------------------------------------------------------------------------------------\\

        
        if (Globals.UserType == 0)
        {
            // UserType 0 on non-E8 roulette asks the KRDB component for the sale data.
            if (lttype.Contains("R") && !Globals.E8Rollete)
            {
                GetComponent<KRDB>().Get_Sale();
            }
        }


        if (Globals.UserType == 1)
        {
            // UserType 1 passes the raw reply and the game type byte to WriteSaleResult.
            WriteSaleResult(GameResultBuffer, Globals.GameList[Globals.CurrentGameNumber].lt_type[0]);
        }


        if (lttype.Contains("R"))
        {
            Debug.Log("GET ======================");
            // For roulette the message shows for draw types F and T, and for O only when there
            // were row errors; the KhiladiER scene never shows it.
            if (drtype[0] == 'F' || drtype[0] == 'T' || ((Globals.ecount != 0) && (drtype[0] == 'O')))
            {
                if (SceneManager.GetActiveScene().name != "KhiladiER")
                {
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
                    Debug.Log("Bet succesfulll=======================================" + Globals.Server_Error);
                }
            }
           
            if (ResultData.srv_trno < 0)
            {
                if (SceneManager.GetActiveScene().name != "KhiladiER")
                {
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
                }

            }
        }
        else
        {
            // The other game types follow the same F/T/O-with-errors rule for showing the
            // transaction message.
            if (lttype.Contains('J'))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains("C"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains('P'))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains('E'))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains("K"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
                // Keno resets its table only after a fully accepted sale.
                if (Globals.ecount == 0)
                    TableScript.PlayResetFunc();
            }
            else if (lttype.Contains("D"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains("T"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains("N"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains("I"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains("M"))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains('O') || lttype.Contains('A'))
            {
                if (drtype.Contains("F") || drtype.Contains("T") || ((Globals.ecount != 0) && (drtype.Contains("O"))))
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
            }
            else if (lttype.Contains('X'))
            {
                // Scratch shows the message only for draw type F.
                if (drtype.Contains("F"))
                {
                    MessageBox.ShowTransactionMsg(Globals.Server_Error);
                }

                // Auto-scratch continues only after a clean sale while looping is on; otherwise
                // the scratch bets are cleared.
                if (Globals.ecount == 0 && AutoSpinControler.thisObj.loop)
                {
                    Scratch.obj.StartCoroutine(Scratch.obj.DoAutoScratch());
                }
                else
                {
                    ScratchMainScript.mainScript.ClearBets();
                }
                // Shows the transaction number of the last row parsed and restarts the broadcast
                // receiver.
                ScratchMainScript.mainScript.SetTranText(sale_det_hdr.srv_trno);
                Globals.RestartBroadcastReseiver(true);
            }

        }
        // sale_det_hdr holds the last row parsed in either pass; when its code is TIME_MISMATCH
        // the app is forced to quit through a coroutine.
        if (sale_det_hdr.qty == TIME_MISMATCH)
        {
            StartCoroutine(ApplicationQuitForce());
        }
    }
    //------------------Ticket And Results-------------\\

    //--------------Barcode Print-----------------\\
    private void BarcodePrint(List<string> contents)
    {
        // Writes the ticket lines to a file named Ticket, copies it into the temp folder under a
        // time-based name, and runs the bundled printer executable on it in RAW mode, waiting for
        // it to finish.
        string saveFileName = Application.persistentDataPath + "/" + "Ticket";

        MessageBox.Show("Buy successful");
        FileUtil.WriteDefaultValues(contents, saveFileName);
        string exepath = Application.dataPath + "/DOSPrinter/DOSPrinter.exe ";
        string x = Path.GetTempPath();
        // The name is the server epoch seconds followed by the current millisecond, e.g. 1000
        // seconds and 5 ms give "\\10005".
        string y = "\\" + GetN_Sec().ToString() + Globals.GetServerTime().Millisecond.ToString();
        File.Copy(saveFileName, x + y);
        string x1 = ("/RAW " + x + y);
        // Forward slashes in the executable path are turned into backslashes before the command
        // string is built.
        string exepath1 = exepath.Replace("/", "\\");
        Debug.Log(exepath1);
        Debug.Log(x1);
        string y1 = exepath1 + x1;
        Debug.Log(y1);
        PrintUtil.ExecuteCommandSync(y1);
    }
    /// <summary>
    /// Seconds from 1970-01-01 to the server time, truncated and cast to uint.
    /// </summary>
    private uint GetN_Sec()
    {
        uint n_sec = (uint)(Globals.GetServerTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        return n_sec;
    }

    //-------------------Network API------------------------\\
    public void WinningClaimRequest(uint srvNo)
    {
        // The payload is the 4-byte transaction number in BitConverter byte order, sent with the
        // CRWIN socket code.
        byte[] reqbuf = new byte[4];
        reqbuf = BitConverter.GetBytes(srvNo);
        WriteData(reqbuf, (ushort)reqbuf.Length, (ushort)(Globals.SocketCode.CRWIN));//CRWIN 
    }

    /// <summary>
    /// Sends a 6-byte reprint request: a 2-byte value of 128 followed by a 4-byte transaction
    /// number of -1.
    /// </summary>
    public void ReprintTicketRequest()
    {
        int srv_No = -1;
        byte[] reqbuf = new byte[6];
        int offset = 0;
        System.Array.Copy(BitConverter.GetBytes((short)128), 0, reqbuf, offset, 2);
        offset += 2;
        System.Array.Copy(BitConverter.GetBytes(srv_No), 0, reqbuf, offset, 4);
        offset += 4;
        WriteData(reqbuf, (ushort)offset, (ushort)(Globals.SocketCode.REPRINT));
    }
    /// <summary>
    /// Decodes the win-claim reply from the start of ResultBuffer. A negative number is an error,
    /// zero carries the outcome in Amt, and any positive number is reported as a failure.
    /// </summary>
    public void WinningAmountClaim()
    {
        int offset = 0;
        string result_time = "";
        Client.crwinning_reshdr2 claimInfo;
        claimInfo = new Client.crwinning_reshdr2();
        claimInfo = ByteArrayToStructure<Client.crwinning_reshdr2>(ResultBuffer.Skip(offset).ToArray());
        offset += Marshal.SizeOf(claimInfo);
        if (claimInfo.srv_trno < 0)
        {
            // The error text is looked up from ResultData.srv_trno, not from the claim header.
            Globals.Server_Error = get_sale_error(ResultData.srv_trno);

            if (Globals.isMobile == true)
                MessageBox.Show(Globals.Server_Error);
            else
                MessageBox.Show(Globals.Server_Error);
            // For an already-claimed ticket, a 4-byte seconds value directly after the header is
            // decoded and shown as the claim date and time.
            if (claimInfo.errorno1 == PWT_CLAIMED)
            {
                DateTime dt = Globals.NsecToDT(BitConverter.ToUInt32(ResultBuffer.ToArray(), offset));
                result_time += claimInfo.srv_trno + "\n on Date:" + dt.ToString("dd/MM/yyyy") + " at " + dt.ToString("HH:mm:ss");
                MessageBox.Show("Ticket Alread redeem " + result_time);
            }
        }
        else
        {
            if (claimInfo.srv_trno == 0)
            {
                // A positive Amt is shown as the winning amount; zero or less shows the no-win
                // message.
                if (claimInfo.Amt > 0)
                {
                    MessageBox.Show("Winning Amount Is " + claimInfo.Amt);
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
    }
}
