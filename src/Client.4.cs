/*
 * Decodes one draw-result broadcast held in ResultBuffer, a header struct followed by header.ndetl
 * fixed-size detail records read at growing byte offsets, and passes the result to whichever game
 * scene is active. The header time first adjusts Globals.ServerTimeDiff. Broadcasts whose game
 * type or code differ from Globals.GameList[Globals.CurrentGameNumber] are then dropped. The first
 * letter of the game type picks a branch, and the draw type (F, O or T) picks between the ...Timer
 * and ...Spin globals. When an F draw's time differs from Globals.timeLastDraw, showResultLater is
 * set and a result bar or list is shown instead of an animation. Most branches also rewrite
 * matching Globals.listHistory entries with the result, winnings and a closing balance chained
 * from the entry above.
 */
using Kimaya;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Client : MonoBehaviour
{
    /// <summary>
    /// Takes no arguments and returns nothing; all input comes from ResultBuffer and the current
    /// game's entry in Globals.GameList, and all output goes into Globals and the scene scripts. It
    /// expects ResultBuffer to hold a whole header plus header.ndetl detail records, because each
    /// record is read at an offset computed from the marshalled struct sizes, with no length check.
    /// </summary>
    private void BroadcastResultHandler()
    {
        Client.broadcast_reshdr header = ByteArrayToStructure<Client.broadcast_reshdr>(this.ResultBuffer);
        char typeChar = Convert.ToChar(header.lt_type);
        string resultType = typeChar.ToString();
        Globals.resultdrawtime = Get_HDR_Time(header.dr_time);
        Globals.resultDrDate = Globals.GetServerTime().ToString("dd/MM/yyyy");
        string currentTime = Globals.GetServerTime().ToString("HH:mm:ss");
        string drawDate = Get_HDR_Date(header.dr_date);
        // Set in the F branches when this draw is not the one in Globals.timeLastDraw. The tail of
        // the method reads it to show a result bar or list instead of starting an animation.
        bool showResultLater = false;
        StringBuilder resultBuilder = new StringBuilder();
        // Runs only when the broadcast is for today's server date and its draw time is still ahead
        // of the local server clock. A draw time equal to or behind the clock leaves
        // ServerTimeDiff untouched.
        if (Globals.resultDrDate.CompareTo(drawDate) == 0 && currentTime.CompareTo(Globals.resultdrawtime) < 0)
        {
            // Subtracting 48, the code of '0', turns each digit character into its value. Example:
            // "14:05:30" gives (1*10+4)*3600 + (0*10+5)*60 + 3*10+0 = 50400 + 300 + 30 = 50730
            // seconds.
            int drawSeconds = ((Globals.resultdrawtime[0] - 48) * 10 + (Globals.resultdrawtime[1] - 48)) * 60 * 60 + ((Globals.resultdrawtime[3] - 48) * 10 + (Globals.resultdrawtime[4] - 48)) * 60 + (Globals.resultdrawtime[6] - 48) * 10 + (Globals.resultdrawtime[7] - 48);
            int currentSeconds = ((currentTime[0] - 48) * 10 + (currentTime[1] - 48)) * 60 * 60 + ((currentTime[3] - 48) * 10 + (currentTime[4] - 48)) * 60 + (currentTime[6] - 48) * 10 + (currentTime[7] - 48);
            int timeDiff = drawSeconds - currentSeconds;
            // The gap is added, not assigned, so repeated early broadcasts keep adding to
            // ServerTimeDiff. This happens before the game filter, so broadcasts for other games
            // can adjust it too.
            Globals.ServerTimeDiff += timeDiff;
            MonoBehaviour.print(Globals.resultdrawtime + "| " + currentTime + "|" + Globals.ServerTimeDiff.ToString() + "|" + timeDiff.ToString());
        }
        // lttype and drtype are instance fields, not locals. They keep the current game's type
        // letters after this method returns.
        this.lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        // A broadcast for a different game type ends processing here. Apart from the time fields
        // set above, no state is changed.
        if (resultType[0] != this.lttype[0])
            return;
        // Copies the first five bytes of the current game's lt_code. lt_code must therefore be at
        // least five bytes long.
        byte[] gameCode = new byte[5];
        for (int index = 0; index < gameCode.Length; ++index)
            gameCode[index] = Globals.GameList[Globals.CurrentGameNumber].lt_code[index];
        // SequenceEqual also compares lengths, so header.lt_code must be exactly five bytes and
        // match byte for byte, or the broadcast is dropped.
        if (!header.lt_code.SequenceEqual(gameCode))
            return;
        string timestr = "";
        Client.ser_drresult_dtls resultDetail = new Client.ser_drresult_dtls();
        // drtype is tested mostly with Contains, but the O, A and J branches and the final history
        // loop test only its first character.
        this.drtype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        // Each detail loop below adds the marshalled record size to this offset, so records are
        // read one after another with no padding between them.
        int offset = Marshal.SizeOf(header);
        // Keno: the result numbers are collected, matching history entries are updated, then the
        // animation starts or the method returns.
        if (this.lttype[0] == 'K')
        {
            Globals.keno_result kenoResult = new Globals.keno_result();
            // Fixed at 20 slots, so the loop below requires header.ndetl to be at most 20. The
            // loop is outside any try block.
            kenoResult.ResultArray = new int[20];
            kenoResult.draw_time = header.dr_time;
            for (int index = 0; index < header.ndetl; ++index)
            {
                // Skip(offset).ToArray copies the rest of the buffer for each record, so reading n
                // records costs n copies of the remaining bytes.
                Client.ser_drresult_dtls detail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                // Convert.ToInt32 parses the ASCII slno text and accepts leading or trailing
                // spaces. Any other non-digit text throws out of this method.
                kenoResult.ResultArray[index] = Convert.ToInt32(Encoding.ASCII.GetString(detail.slno));
                offset += Marshal.SizeOf(detail);
            }
            for (int index = 0; index < Globals.listHistory.Count; ++index)
            {
                bool matched = false;
                int winning = 0;
                // drawNumber is the header draw time read as digits. It is compared with play_draw
                // after its colons are removed, so an entry "14:05:30" becomes 140530 and matches
                // a header time of "140530".
                int drawNumber = Convert.ToInt32(Encoding.ASCII.GetString(header.dr_time));
                // For T and O draws, any entry whose play_draw holds the blank placeholder "  :  :
                // " matches. For F draws, an entry matches only when its time equals the broadcast
                // draw time.
                if ((this.drtype.Contains("T") || this.drtype.Contains("O")) && Globals.listHistory[index].play_draw.Contains("  :  :  "))
                    matched = true;
                else if (this.drtype.Contains("F") && Convert.ToInt32(Globals.listHistory[index].play_draw.Replace(":", "")) == drawNumber)
                    matched = true;
                if (matched)
                {
                    Globals.history_struct history = Globals.listHistory[index];
                    history.play_draw = Get_HDR_Time(header.dr_time);
                    // Each matched entry's opening balance becomes the closing balance of the
                    // entry above it, so balances chain down the list. Index 0 keeps its own
                    // opening balance.
                    history.open_bal = index <= 0 ? Globals.listHistory[index].open_bal : Globals.listHistory[index - 1].close_bal;
                    // Only entries with trantype 128 look up a winning amount from KRDB by
                    // transaction id. The others keep winning = 0.
                    if (history.trantype == 128)
                        winning = (int)this.gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[index].trans_id));
                    history.total_win = winning.ToString();
                    // Closing balance = open − bet + win + bal_cr_dr + rolling_com, rounded by
                    // get2Decimal. Example: 100 − 10 + 25 + 0 + 0.5 = 115.5.
                    double closeBalance = Globals.get2Decimal(Convert.ToDouble(history.open_bal) - float.Parse(history.total_bet) + float.Parse(history.total_win) + Convert.ToDouble(history.bal_cr_dr) + Convert.ToDouble(history.rolling_com));
                    history.close_bal = closeBalance.ToString();
                    history.resultArray = new int[20];
                    // The entry gets its own copy of the 20 numbers instead of sharing
                    // kenoResult.ResultArray.
                    kenoResult.ResultArray.CopyTo(history.resultArray, 0);
                    // The entry is replaced at the same index, so the list keeps its order. The
                    // next iteration then reads this updated close_bal through listHistory[index -
                    // 1].
                    Globals.listHistory.RemoveAt(index);
                    Globals.listHistory.Insert(index, history);
                }
            }
            timestr = Get_HDR_Time(header.dr_time);
            // F draws are animated only when the broadcast time of day equals
            // Globals.timeLastDraw, the draw the screen is waiting for.
            if (this.drtype.Contains("F"))
            {
                TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                DateTime dateTime = Convert.ToDateTime(timestr);
                TimeSpan timeSpan = dateTime.TimeOfDay;
                if (timeOfDay.CompareTo(timeSpan) == 0)
                {
                    if (KenoMainScript.mainScript != null)
                    {
                        // The timer array is the same array object as kenoResult.ResultArray, not
                        // a copy.
                        Globals.CurrentTimerResultArray = kenoResult.ResultArray;
                        Globals.boolKenoAnimation = true;
                        // Every animation path in this method calls RestartBroadcastReseiver(true)
                        // when it hands a result to a scene.
                        Globals.RestartBroadcastReseiver(true);
                        this.StartCoroutine(KenoMainScript.mainScript.StartAnimation());
                        // Returns right after starting the coroutine. When
                        // KenoMainScript.mainScript is null, control falls out of the keno branch
                        // and the method ends with only the history updated.
                        return;
                    }
                }
                else
                {
                    // A keno draw that is not the awaited one stops here, after its history
                    // entries were updated.
                    showResultLater = true;
                    return;
                }
            }
            else if (this.drtype.Contains("O"))
            {
                // O draws skip the time comparison and start the spin animation at once. They use
                // KenoMainScript.mainScript directly.
                Globals.CurrentSpinResultArray = kenoResult.ResultArray;
                Globals.boolKenoAnimation = true;
                Globals.RestartBroadcastReseiver(true);
                this.StartCoroutine(KenoMainScript.mainScript.StartAnimation());
                return;
            }
        }
        else if (this.lttype[0] == 'T')
        {
            Globals.baccarat_result baccaratResult = new Globals.baccarat_result();
            // Six slots, so header.ndetl must not exceed 6. The read loop below runs outside the
            // try block.
            baccaratResult.ResultArray = new string[6];
            baccaratResult.draw_time = header.dr_time;
            for (int index = 0; index < header.ndetl; ++index)
            {
                Client.ser_drresult_dtls detail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                baccaratResult.ResultArray[index] = Encoding.ASCII.GetString(detail.slno);
                offset += Marshal.SizeOf(detail);
            }
            int[] cardArray = new int[baccaratResult.ResultArray.Length];
            Globals.winnerBaccarat = baccaratResult.ResultArray[0].ToCharArray()[0].ToString();
            try
            {
                for (int cardIndex = 0; cardIndex < baccaratResult.ResultArray.Length; ++cardIndex)
                {
                    // Character 1 of each code is read as the suit and character 2 as the rank. A
                    // code shorter than three characters throws an IndexOutOfRangeException and
                    // goes to the catch.
                    char[] cardChars = baccaratResult.ResultArray[cardIndex].ToCharArray();
                    int suitOffset = 0;
                    // Suits take blocks of 13: C 0, D 13, H 26, S 39. Any other letter leaves the
                    // offset at 0, the clubs block.
                    switch (cardChars[1])
                    {
                        case 'C':
                            suitOffset = 0;
                            break;
                        case 'D':
                            suitOffset = 13;
                            break;
                        case 'H':
                            suitOffset = 26;
                            break;
                        case 'S':
                            suitOffset = 39;
                            break;
                    }
                    int rankValue = 0;
                    // J, Q, K and T give 11, 12, 13 and 10. A digit gives its value. Any other
                    // character makes Convert.ToInt32 throw, and the rank becomes 0.
                    switch (cardChars[2])
                    {
                        case 'J':
                            rankValue = 11;
                            break;
                        case 'K':
                            rankValue = 13;
                            break;
                        case 'Q':
                            rankValue = 12;
                            break;
                        case 'T':
                            rankValue = 10;
                            break;
                        default:
                            try
                            {
                                rankValue = Convert.ToInt32(cardChars[2].ToString());
                            }
                            catch (Exception)
                            {
                                rankValue = 0;
                            }
                            break;
                    }
                    // Card index = suit offset + rank − 1, which gives 0–51 for valid codes.
                    // Example: hearts 7 gives 26+7−1 = 32 and spades K gives 39+13−1 = 51. A rank
                    // of 0 in clubs gives −1.
                    cardArray[cardIndex] = suitOffset + rankValue - 1;
                }
                timestr = Get_HDR_Time(header.dr_time);
                if (this.drtype.Contains("F"))
                {
                    TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                    DateTime dateTime = Convert.ToDateTime(timestr);
                    TimeSpan timeSpan = dateTime.TimeOfDay;
                    if (timeOfDay.CompareTo(timeSpan) == 0)
                    {
                        if (BaccaratMainScript.mainScript != null)
                        {
                            // The cards are copied into an existing global array, which must
                            // already hold at least six slots.
                            cardArray.CopyTo(Globals.BaccaratTimerResultArray, 0);
                            // The animation starts only when BaccaratStarted is set, but the
                            // receiver is restarted either way.
                            if (Globals.BaccaratStarted)
                                this.StartCoroutine(BaccaratMainScript.mainScript.BaccartAnimation());
                            Globals.RestartBroadcastReseiver(true);
                        }
                    }
                    else
                        showResultLater = true;
                }
                else if (this.drtype.Contains("O"))
                {
                    // O draws copy straight into the spin array with no time check. They use
                    // BaccaratMainScript.mainScript directly.
                    cardArray.CopyTo(Globals.BaccaratSpinResultArray, 0);
                    if (Globals.BaccaratStarted)
                        this.StartCoroutine(BaccaratMainScript.mainScript.BaccartAnimation());
                    Globals.RestartBroadcastReseiver(true);
                }
                // Same matching rule as the keno loop. Here winning is kept as a double instead of
                // being cast to int.
                for (int index = 0; index < Globals.listHistory.Count; ++index)
                {
                    bool matched = false;
                    double winning = 0.0;
                    int drawNumber = Convert.ToInt32(Encoding.ASCII.GetString(header.dr_time));
                    if ((this.drtype.Contains("T") || this.drtype.Contains("O")) && Globals.listHistory[index].play_draw.Contains("  :  :  "))
                        matched = true;
                    else if (this.drtype.Contains("F") && Convert.ToInt32(Globals.listHistory[index].play_draw.Replace(":", "")) == drawNumber)
                        matched = true;
                    if (matched)
                    {
                        Globals.history_struct history = Globals.listHistory[index];
                        history.open_bal = index <= 0 ? Globals.listHistory[index].open_bal : Globals.listHistory[index - 1].close_bal;
                        Convert.ToDouble(history.open_bal);
                        if (history.trantype == 128)
                            winning = this.gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[index].trans_id));
                        history.play_draw = Get_HDR_Time(header.dr_time);
                        print("fill entry " + winning.ToString());
                        history.total_win = winning.ToString();
                        double closeBalance = Globals.get2Decimal(Convert.ToDouble(history.open_bal) - float.Parse(history.total_bet) + float.Parse(history.total_win) + Convert.ToDouble(history.bal_cr_dr) + Convert.ToDouble(history.rolling_com));
                        history.close_bal = closeBalance.ToString();
                        // Each matched entry gets its own string copy of the winner letter.
                        history.result = new string(Globals.winnerBaccarat.ToCharArray());
                        // Six card indexes are copied, so the entry does not share cardArray with
                        // the global result arrays.
                        history.resultArray = new int[6];
                        cardArray.CopyTo(history.resultArray, 0);
                        Globals.listHistory.RemoveAt(index);
                        Globals.listHistory.Insert(index, history);
                    }
                }
            }
            catch (Exception)
            {
                // && binds tighter than ||. So O draws are always appended, and F draws only when
                // the list's last draw_time sorts before this one. A repeated broadcast for the
                // same draw is therefore not appended twice. For F, the list must be non-empty, or
                // Count − 1 is −1.
                if (this.drtype.Contains("F") && Encoding.ASCII.GetString(Globals.BaccaratResultList[Globals.BaccaratResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(baccaratResult.draw_time)) < 0 || this.drtype.Contains("O"))
                    Globals.BaccaratResultList.Add(baccaratResult);
                // Returns after the catch, so ResultBar is not called for a broadcast whose
                // processing failed.
                return;
            }
            // Same append rule as the catch, applied after a successful pass.
            if (this.drtype.Contains("F") && Encoding.ASCII.GetString(Globals.BaccaratResultList[Globals.BaccaratResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(baccaratResult.draw_time)) < 0 || this.drtype.Contains("O"))
                Globals.BaccaratResultList.Add(baccaratResult);
            // ResultBar runs only for an F draw that did not match timeLastDraw, and only when a
            // baccarat scene script exists.
            if (showResultLater && BaccaratMainScript.mainScript != null)
            {
                MonoBehaviour.print("Calling Resultbar");
                BaccaratMainScript.mainScript.ResultBar();
                return;
            }
        }
        else if (this.lttype[0] == 'N')
        {
            Globals.ab_result abResult = new Globals.ab_result();
            abResult.ResultArray = new string[(int)header.ndetl];
            abResult.draw_time = header.dr_time;
            for (int index = 0; index < header.ndetl; ++index)
            {
                Client.ser_drresult_dtls detail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                abResult.ResultArray[index] = Encoding.ASCII.GetString(detail.slno);
                offset += Marshal.SizeOf(detail);
            }
            timestr = Get_HDR_Time(header.dr_time);
            int[] cardArray = new int[abResult.ResultArray.Length];
            // The winner letter is the first character of the first record's text.
            Globals.winnerAndarBahar = abResult.ResultArray[0].ToCharArray()[0].ToString();
            try
            {
                // Card decoding is the same as in the baccarat branch. Example: a code whose
                // characters 1 and 2 are 'D' and 'Q' gives 13+12−1 = 24.
                for (int cardIndex = 0; cardIndex < abResult.ResultArray.Length; ++cardIndex)
                {
                    char[] cardChars = abResult.ResultArray[cardIndex].ToCharArray();
                    int suitOffset = 0;
                    switch (cardChars[1])
                    {
                        case 'C':
                            suitOffset = 0;
                            break;
                        case 'D':
                            suitOffset = 13;
                            break;
                        case 'H':
                            suitOffset = 26;
                            break;
                        case 'S':
                            suitOffset = 39;
                            break;
                    }
                    int rankValue = 0;
                    switch (cardChars[2])
                    {
                        case 'J':
                            rankValue = 11;
                            break;
                        case 'K':
                            rankValue = 13;
                            break;
                        case 'Q':
                            rankValue = 12;
                            break;
                        case 'T':
                            rankValue = 10;
                            break;
                        default:
                            try
                            {
                                rankValue = Convert.ToInt32(cardChars[2].ToString());
                            }
                            catch (Exception)
                            {
                                rankValue = 0;
                            }
                            break;
                    }
                    cardArray[cardIndex] = suitOffset + rankValue - 1;
                }
                if (this.drtype.Contains("F"))
                {
                    TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                    DateTime dateTime = Convert.ToDateTime(timestr);
                    TimeSpan timeSpan = dateTime.TimeOfDay;
                    if (timeOfDay.CompareTo(timeSpan) == 0)
                    {
                        if (ABMainScript.mainScriptObj != null)
                        {
                            Globals.AB_TimerResultArray = cardArray;
                            Globals.boolABAnimation = true;
                            Globals.RestartBroadcastReseiver(true);
                            this.StartCoroutine(ABMainScript.mainScriptObj.ABanimationStart());
                        }
                        else
                        {
                            // With no AB scene script, the cards and the first raw record text are
                            // passed to the animation delegate. The delegate must be assigned, or
                            // Invoke throws and the catch runs.
                            Globals.ACTION_START_ANIMATION.Invoke(cardArray, abResult.ResultArray[0]);
                            Globals.RestartBroadcastReseiver(true);
                        }
                    }
                    else
                        showResultLater = true;
                }
                else if (this.drtype.Contains("O"))
                {
                    if (ABMainScript.mainScriptObj != null)
                    {
                        Globals.AB_SpinResultArray = cardArray;
                        Globals.boolABAnimation = true;
                        Globals.RestartBroadcastReseiver(true);
                        this.StartCoroutine(ABMainScript.mainScriptObj.ABanimationStart());
                    }
                    else
                    {
                        Globals.RestartBroadcastReseiver(true);
                        Globals.ACTION_START_ANIMATION.Invoke(cardArray, abResult.ResultArray[0]);
                    }
                }
                for (int index = 0; index < Globals.listHistory.Count; ++index)
                {
                    bool matched = false;
                    double winning = 0.0;
                    int drawNumber = Convert.ToInt32(Encoding.ASCII.GetString(header.dr_time));
                    if ((this.drtype.Contains("T") || this.drtype.Contains("O")) && Globals.listHistory[index].play_draw.Contains("  :  :  "))
                        matched = true;
                    else if (this.drtype.Contains("F") && Convert.ToInt32(Globals.listHistory[index].play_draw.Replace(":", "")) == drawNumber)
                        matched = true;
                    // Written on every pass of the loop, matched or not, so it is set only when
                    // listHistory is not empty.
                    Globals.resultAndarBahar = abResult.ResultArray[0].ToCharArray();
                    if (matched)
                    {
                        Globals.history_struct history = Globals.listHistory[index];
                        history.play_draw = Get_HDR_Time(header.dr_time);
                        history.open_bal = index <= 0 ? Globals.listHistory[index].open_bal : Globals.listHistory[index - 1].close_bal;
                        if (history.trantype == 128)
                            winning = this.gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[index].trans_id));
                        // The winning amount is rounded and stored first, and the closing balance
                        // is then computed from that rounded total_win string.
                        double amount = Globals.get2Decimal(winning);
                        history.total_win = amount.ToString();
                        amount = Globals.get2Decimal(Convert.ToDouble(history.open_bal) - float.Parse(history.total_bet) + float.Parse(history.total_win) + Convert.ToDouble(history.bal_cr_dr) + Convert.ToDouble(history.rolling_com));
                        history.close_bal = amount.ToString();
                        history.result = new string(Globals.resultAndarBahar);
                        history.resultArray = cardArray;
                        Globals.listHistory.RemoveAt(index);
                        Globals.listHistory.Insert(index, history);
                    }
                }
            }
            catch (Exception)
            {
                // Same append rule as in baccarat. For F draws it needs a non-empty AB_ResultList.
                if (this.drtype.Contains("F") && Encoding.ASCII.GetString(Globals.AB_ResultList[Globals.AB_ResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(abResult.draw_time)) < 0 || this.drtype.Contains("O"))
                    Globals.AB_ResultList.Add(abResult);
                return;
            }
            if (this.drtype.Contains("F") && Encoding.ASCII.GetString(Globals.AB_ResultList[Globals.AB_ResultList.Count - 1].draw_time).CompareTo(Encoding.ASCII.GetString(abResult.draw_time)) < 0 || this.drtype.Contains("O"))
                Globals.AB_ResultList.Add(abResult);
            // A late F draw shows the result bar on the scene script when there is one, and
            // otherwise asks the delegate to show the result.
            if (showResultLater)
            {
                if (ABMainScript.mainScriptObj != null)
                {
                    MonoBehaviour.print("Calling Resultbar");
                    ABMainScript.mainScriptObj.ResultBar();
                    return;
                }
                else
                    Globals.ACTION_SHOW_RESULT.Invoke(true);
            }
        }
        else if (this.lttype[0] == 'X')
        {
            Globals.krdb_getResults scratchResult = new Globals.krdb_getResults();
            // The list is cleared first, so it holds only this broadcast's records, one per detail
            // record.
            Globals.DrawResultList.Clear();
            for (int index = 0; index < header.ndetl; ++index)
            {
                Client.ser_drresult_dtls detail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                scratchResult.draw_time = header.dr_time;
                scratchResult.prize_no = detail.prize_no;
                scratchResult.res_no = detail.res_no;
                scratchResult.slno = detail.slno;
                scratchResult.t_no = detail.t_no;
                Globals.DrawResultList.Add(scratchResult);
                offset += Marshal.SizeOf(detail);
            }
            timestr = Get_HDR_Time(header.dr_time);
            try
            {
                if (this.drtype.Contains("F"))
                {
                    TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                    DateTime dateTime = Convert.ToDateTime(timestr);
                    TimeSpan timeSpan = dateTime.TimeOfDay;
                    // Only an F draw matching timeLastDraw with a scratch scene script present
                    // shows the result immediately. showResultLater is never set in this branch.
                    if (timeOfDay.CompareTo(timeSpan) == 0 && ScratchMainScript.mainScript != null)
                    {
                        ScratchMainScript.mainScript.ResultBar();
                        print("result");
                        Globals.RestartBroadcastReseiver(true);
                    }
                }
                for (int index = 0; index < Globals.listHistory.Count; ++index)
                {
                    bool matched = false;
                    double winning = 0.0;
                    int drawNumber = Convert.ToInt32(Encoding.ASCII.GetString(header.dr_time));
                    if ((this.drtype.Contains("T") || this.drtype.Contains("O")) && Globals.listHistory[index].play_draw.Contains("  :  :  "))
                        matched = true;
                    else if (this.drtype.Contains("F") && Convert.ToInt32(Globals.listHistory[index].play_draw.Replace(":", "")) == drawNumber)
                        matched = true;
                    if (matched)
                    {
                        Globals.history_struct history = Globals.listHistory[index];
                        history.play_draw = Get_HDR_Time(header.dr_time);
                        history.open_bal = index <= 0 ? Globals.listHistory[index].open_bal : Globals.listHistory[index - 1].close_bal;
                        if (history.trantype == 128)
                            winning = this.gameObject.GetComponent<KRDB>().GetGameWinning(Convert.ToInt32(Globals.listHistory[index].trans_id));
                        double amount = Globals.get2Decimal(winning);
                        history.total_win = amount.ToString();
                        amount = Globals.get2Decimal(Convert.ToDouble(history.open_bal) - float.Parse(history.total_bet) + float.Parse(history.total_win) + Convert.ToDouble(history.bal_cr_dr) + Convert.ToDouble(history.rolling_com));
                        history.close_bal = amount.ToString();
                        // Scratch history entries record "-" instead of result numbers. Winnings
                        // still come from KRDB for trantype 128.
                        history.result = "-";
                        Globals.listHistory.RemoveAt(index);
                        Globals.listHistory.Insert(index, history);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // Every other game type: all records are read first, then the type letter picks the
            // scene handling, and the common tail updates DrawResultList, result bars and history.
            try
            {
                // After this loop, resultDetail holds the last record read. The jackpot branches
                // later re-read the first record.
                for (int drawIndex = 0; drawIndex < header.ndetl; ++drawIndex)
                {
                    // In E8Rollete mode each record is handled on its own: its value is parsed,
                    // appended to resultBuilder, and passed to the animation delegate with the
                    // record's index.
                    if (Globals.E8Rollete)
                    {
                        resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                        offset += Marshal.SizeOf(resultDetail);
                        timestr = Get_HDR_Time(header.dr_time);
                        if (this.drtype.Contains("F"))
                        {
                            TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                            DateTime dateTime = Convert.ToDateTime(timestr);
                            TimeSpan timeSpan = dateTime.TimeOfDay;
                            if (timeOfDay.CompareTo(timeSpan) == 0)
                            {
                                // Only the two characters at positions 1 and 2 of slno are parsed
                                // as the number.
                                Globals.valStopRTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(1, 2));
                                resultBuilder.Append(Globals.valStopRTimer.ToString() + "-");
                                Globals.RestartBroadcastReseiver(true);
                                Globals.boolAnimRunnig = true;
                                // The animation delegate is invoked once per record, with the
                                // record index as a string, so one broadcast can start several
                                // animations.
                                Globals.ACTION_START_ANIMATION.Invoke(new int[] { Globals.valStopRTimer }, drawIndex.ToString());
                            }
                            else
                                showResultLater = true;
                        }
                        else if (this.drtype.Contains("O"))
                        {
                            // O draws take the spin value from the same two characters, with no
                            // time check.
                            Globals.valStopRSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(1, 2));
                            Globals.RestartBroadcastReseiver(true);
                            Globals.boolAnimRunnig = true;
                            resultBuilder.Append(Globals.valStopRSpin.ToString() + "-");
                            Globals.ACTION_START_ANIMATION.Invoke(new int[] { Globals.valStopRSpin }, drawIndex.ToString());
                        }
                        Globals.krdb_getResults krdbGetResults = new Globals.krdb_getResults();
                        krdbGetResults.draw_time = header.dr_time;
                        krdbGetResults.prize_no = resultDetail.prize_no;
                        krdbGetResults.res_no = resultDetail.res_no;
                        krdbGetResults.slno = resultDetail.slno;
                        krdbGetResults.t_no = resultDetail.t_no;
                        Globals.DrawResultList.Add(krdbGetResults);
                    }
                    else
                    {
                        // Outside E8Rollete, records are only stepped over. Just the last one
                        // survives in resultDetail.
                        resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                        offset += Marshal.SizeOf(resultDetail);
                    }
                }
                timestr = Get_HDR_Time(header.dr_time);
                if (this.lttype[0] == 'R')
                {
                    // The KhiladiER scene takes the result through OnBallResult. Other roulette
                    // scenes go through RouletteMainScript below.
                    if (SceneManager.GetActiveScene().name == "KhiladiER")
                    {
                        if (this.drtype.Contains("F"))
                        {
                            print("timeLastDraw" + Globals.timeLastDraw.ToString() + " slon is" + Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno)).ToString() + "  sdt time is  " + Convert.ToDateTime(timestr).TimeOfDay.ToString());
                            TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                            DateTime dateTime = Convert.ToDateTime(timestr);
                            TimeSpan timeSpan = dateTime.TimeOfDay;
                            if (timeOfDay.CompareTo(timeSpan) == 0)
                            {
                                Debug.Log("Enter into F   if   ");
                                Globals.boolAnimRunnig = true;
                                // The whole slno text is parsed as the stopping number, unlike the
                                // two-character slice used in E8Rollete mode.
                                Globals.valStopRTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                                MonoBehaviour.print("Result is " + Globals.valStopRTimer.ToString());
                                KERMainScript.kERMainScript.OnBallResult(Globals.valStopRTimer);
                            }
                            else
                            {
                                Debug.Log("Enter into F   else   ");
                                showResultLater = true;
                                KERMainScript.ResultCome = true;
                            }
                        }
                        else if (this.drtype.Contains("O"))
                        {
                            Globals.boolAnimRunnig = true;
                            Globals.AnimationDrawTime = Globals.resultdrawtime;
                            Globals.valStopRSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                            Globals.RestartBroadcastReseiver(true);
                            KERMainScript.kERMainScript.OnBallResult(Globals.valStopRSpin);
                        }
                    }
                    else if (RouletteMainScript.m_roulMainScript != null)
                    {
                        // In ARoulette with zoom enabled, the top-middle camera's zoom animation
                        // is started before the F, T and O cases are checked.
                        if ("ARoulette" == SceneManager.GetActiveScene().name && Globals.IsZoomArRoulette)
                            CameraScript.cameraScriptObj.objTopMiddleCamera.GetComponent<Animator>().SetBool("CameraZoomAnimation", true);
                        if (this.drtype.Contains("F"))
                        {
                            print("timeLastDraw" + Globals.timeLastDraw.ToString());
                            TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                            DateTime dateTime = Convert.ToDateTime(timestr);
                            TimeSpan timeSpan = dateTime.TimeOfDay;
                            if (timeOfDay.CompareTo(timeSpan) == 0)
                            {
                                // The masks are switched on only when the array exists. A null
                                // array is skipped, not an error.
                                if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
                                {
                                    foreach (GameObject mImageMask in RouletteMainScript.m_roulMainScript.m_imageMasks)
                                        mImageMask.SetActive(true);
                                }
                                // The draw time, date and machine id are shown on the roulette
                                // labels, each with a leading space.
                                Globals.AnimationDrawTime = Globals.resultdrawtime;
                                RouletteMainScript.m_roulMainScript.m_Drtime.text = " " + Globals.AnimationDrawTime;
                                RouletteMainScript.m_roulMainScript.m_Drdate.text = " " + Globals.resultDrDate;
                                RouletteMainScript.m_roulMainScript.m_DrOltid.text = " " + Globals.machine.ToString();
                                Globals.boolAnimRunnig = true;
                                Globals.valStopRTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                                Globals.RestartBroadcastReseiver(true);
                                // Reseeding from the draw time makes the start trigger and later
                                // Random calls the same on every terminal for the same draw. The
                                // cast keeps only the low 32 bits of the file time.
                                UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();
                                StartTriggerScript.outtrig = UnityEngine.Random.Range(0, 7);
                                if ("ARoulette" != SceneManager.GetActiveScene().name)
                                {
                                    // NumberTriggers is indexed directly by the result number, so
                                    // the number must be a valid index into that array.
                                    BallAnimScript.thisObj.NumberTriggers[Globals.valStopRTimer].enabled = true;
                                    if (!Globals.isMobile && Globals.IsZoomEuropeanRoulette)
                                    {
                                        RouletteMainScript.m_roulMainScript.m_RouletteGameobjZoom.SetInteger("RouletteZoom", 1);
                                    }
                                    CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;
                                    // The neighbours on both sides are enabled too, wrapping
                                    // round the eight start positions. outtrig comes from
                                    // Random.Range(0,7) and so lies in 0..6.
                                    CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig + 1 == 8 ? 0 : StartTriggerScript.outtrig + 1].GetComponent<BoxCollider>().enabled = true;
                                    CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig - 1 == -1 ? 7 : StartTriggerScript.outtrig - 1].GetComponent<BoxCollider>().enabled = true;
                                    List<int> wheelOrder = new List<int>
                                    {
                                        3, 26, 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8,
                                        23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35
                                    };
                                    // The outer angle is 9 times the result's position in
                                    // wheelOrder. Example: 0 is at position 2, giving 18. A number
                                    // not in the list gives −1 × 9 = −9.
                                    float outerWheelToRotate = 9 * wheelOrder.IndexOf(Globals.valStopRTimer);
                                    // Inner angle = outtrig × 45 − outer angle + 10. Example:
                                    // outtrig 3 and result 0 give 135 − 18 + 10 = 127 degrees.
                                    Globals.EuropeanInnerWheelToRotate = StartTriggerScript.outtrig * 45 - outerWheelToRotate + 10f;
                                    BallAnimScript.thisObj.InnerWheelAnimator.SetBool("InnerWhellBool", true);
                                    // The inner wheel is turned to the computed angle about its Y
                                    // axis, and the polysurface is reset to zero rotation.
                                    StartTriggerScript.starttriggerobj.innerWheel.transform.localEulerAngles = new Vector3(0.0f, Globals.EuropeanInnerWheelToRotate, 0.0f);
                                    StartTriggerScript.starttriggerobj.InnerWheelPolysurface.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                                }
                                // The camera coroutine starts in every roulette scene on this
                                // path, after the triggers and wheel angles are set.
                                this.StartCoroutine(CameraScript.cameraScriptObj.CameraAnimationStart());
                                if ("ARoulette" == SceneManager.GetActiveScene().name)
                                    StartBallAnimationPosition.starBallAnimationObj.starBallPostionToStartAnimation();
                            }
                            else
                                showResultLater = true;
                        }
                        else if (this.drtype.Contains("T"))
                        {
                            Globals.AnimationDrawTime = Globals.resultdrawtime;
                            RouletteMainScript.m_roulMainScript.m_Drtime.text = " " + Globals.AnimationDrawTime;
                            RouletteMainScript.m_roulMainScript.m_Drdate.text = " " + Globals.resultDrDate;
                            RouletteMainScript.m_roulMainScript.m_DrOltid.text = " " + Globals.machine.ToString();
                            if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
                            {
                                foreach (GameObject mImageMask in RouletteMainScript.m_roulMainScript.m_imageMasks)
                                    mImageMask.SetActive(true);
                            }
                            Globals.boolAnimRunnig = true;
                            Globals.valStopRTable = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                            // A value of 37 is turned into 0 before it indexes NumberTriggers.
                            if (Globals.valStopRTable == 37)
                                Globals.valStopRTable = 0;
                            BallAnimScript.thisObj.NumberTriggers[Globals.valStopRTable].enabled = true;
                            Globals.RestartBroadcastReseiver(true);
                            this.StartCoroutine(CameraScript.cameraScriptObj.CameraAnimationStart());
                            // Here the seed and outtrig are set after CameraAnimationStart has
                            // already been started, unlike the F and O paths.
                            UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();
                            StartTriggerScript.outtrig = UnityEngine.Random.Range(0, 7);
                            CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;
                        }
                        else if (this.drtype.Contains("O"))
                        {
                            Globals.AnimationDrawTime = Globals.resultdrawtime;
                            RouletteMainScript.m_roulMainScript.m_Drtime.text = " " + Globals.AnimationDrawTime;
                            RouletteMainScript.m_roulMainScript.m_Drdate.text = " " + Globals.resultDrDate;
                            RouletteMainScript.m_roulMainScript.m_DrOltid.text = " " + Globals.machine.ToString();
                            if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
                            {
                                foreach (GameObject mImageMask in RouletteMainScript.m_roulMainScript.m_imageMasks)
                                    mImageMask.SetActive(true);
                            }
                            Globals.boolAnimRunnig = true;
                            Globals.valStopRSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                            Globals.RestartBroadcastReseiver(true);
                            UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();
                            StartTriggerScript.outtrig = UnityEngine.Random.Range(0, 7);
                            if ("ARoulette" != SceneManager.GetActiveScene().name)
                            {
                                CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].GetComponent<BoxCollider>().enabled = true;
                                if (!Globals.isMobile && Globals.IsZoomEuropeanRoulette)
                                    RouletteMainScript.m_roulMainScript.m_RouletteGameobjZoom.SetInteger("RouletteZoom", 1);
                            }
                            this.StartCoroutine(CameraScript.cameraScriptObj.CameraAnimationStart());
                            if ("ARoulette" == SceneManager.GetActiveScene().name)
                                StartBallAnimationPosition.starBallAnimationObj.starBallPostionToStartAnimation();
                        }
                    }
                }
                else if (this.lttype[0] == 'C')
                {
                    if (this.drtype.Contains("F"))
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            // A matching F draw with no WheelRotationScript does nothing, and
                            // showResultLater stays false.
                            if (WheelRotationScript.wheelRotationScript != null)
                            {
                                Globals.RestartBroadcastReseiver(true);
                                Globals.valTripleTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                                WheelRotationScript.wheelRotationScript.RotateWheels();
                            }
                        }
                        else
                            showResultLater = true;
                    }
                    else if (this.drtype.Contains("O"))
                    {
                        Globals.RestartBroadcastReseiver(true);
                        Globals.valTripleSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                        WheelRotationScript.wheelRotationScript.RotateWheels();
                    }
                }
                else if (this.lttype[0] == 'P')
                {
                    Globals.Tripplejp_result tripplejpResult = new Globals.Tripplejp_result();
                    tripplejpResult.ResultArray = new string[1];
                    tripplejpResult.draw_time = header.dr_time;
                    offset = Marshal.SizeOf(header);
                    // jackpotCount ends one less than the number of non-blank records. Example:
                    // three non-blank records give 2. A blank first record leaves −1.
                    int jackpotCount = -1;
                    for (int detailIndex = 0; detailIndex < header.ndetl; ++detailIndex)
                    {
                        resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                        if (Encoding.ASCII.GetString(resultDetail.slno)[0] == ' ')
                            break;
                        if (detailIndex == 0)
                            tripplejpResult.ResultArray[detailIndex] = Encoding.ASCII.GetString(resultDetail.slno);
                        offset += Marshal.SizeOf(resultDetail);
                        ++jackpotCount;
                    }
                    timestr = Get_HDR_Time(header.dr_time);
                    // The offset is reset and the first record is read again, so from here on
                    // resultDetail is the first record, not the last.
                    offset = Marshal.SizeOf(header);
                    resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                    if (this.drtype.Contains("F"))
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            if (TrippleJPWheelRotationScript.wheelRotationScript != null)
                            {
                                Globals.valTrippleJPTimer = jackpotCount;
                                print(Globals.valTrippleJPTimer.ToString() + " njack");
                                string prizeText = Globals.valTrippleJPTimer.ToString().PadLeft(2);
                                Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                                print("s=" + prizeText + "=");
                                Globals.RestartBroadcastReseiver(true);
                                Globals.valTrippleJP = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                                TrippleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                            }
                        }
                        else
                        {
                            showResultLater = true;
                            string prizeText = jackpotCount.ToString().PadLeft(2);
                            Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                        }
                    }
                    else if (this.drtype.Contains("O"))
                    {
                        print(Globals.valTrippleJP.ToString() + "single target Result");
                        Globals.valTrippleJP = int.Parse(tripplejpResult.ResultArray[0]);
                        Globals.valTrippleJPSpin = jackpotCount;
                        string prizeText = Globals.valTrippleJPSpin.ToString().PadLeft(2);
                        Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                        print("s=" + prizeText + "=");
                        Globals.RestartBroadcastReseiver(true);
                        TrippleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                    }
                }
                else if (this.lttype[0] == 'E')
                {
                    Globals.Doublejp_result doublejpResult = new Globals.Doublejp_result();
                    doublejpResult.ResultArray = new string[1];
                    doublejpResult.draw_time = header.dr_time;
                    offset = Marshal.SizeOf(header);
                    int jackpotCount = -1;
                    for (int detailIndex = 0; detailIndex < header.ndetl; ++detailIndex)
                    {
                        resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                        if (Encoding.ASCII.GetString(resultDetail.slno)[0] == ' ')
                            break;
                        if (detailIndex == 0)
                            doublejpResult.ResultArray[detailIndex] = Encoding.ASCII.GetString(resultDetail.slno);
                        offset += Marshal.SizeOf(resultDetail);
                        ++jackpotCount;
                    }
                    timestr = Get_HDR_Time(header.dr_time);
                    offset = Marshal.SizeOf(header);
                    resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                    if (this.drtype.Contains("F"))
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            if (DoubleJPWheelRotationScript.wheelRotationScript != null)
                            {
                                Globals.valDoubleJPTimer = jackpotCount;
                                print(Globals.valDoubleJPTimer.ToString() + " njack");
                                string prizeText = Globals.valDoubleJPTimer.ToString().PadLeft(2);
                                Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                                print("s=" + prizeText + "=");
                                Globals.RestartBroadcastReseiver(true);
                                Globals.valDoubleJP = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                                Debug.Log("YYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYY");
                                DoubleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                            }
                        }
                        else
                        {
                            showResultLater = true;
                            string prizeText = jackpotCount.ToString().PadLeft(2);
                            Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                            Debug.Log("MMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMM");
                        }
                    }
                    else if (this.drtype.Contains("O"))
                    {
                        print(Globals.valDoubleJP.ToString() + "single target Result");
                        Globals.valDoubleJP = int.Parse(doublejpResult.ResultArray[0]);
                        Globals.valDoubleJPSpin = jackpotCount;
                        string prizeText = Globals.valDoubleJPSpin.ToString().PadLeft(2);
                        Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                        print("s=" + prizeText + "=");
                        Globals.RestartBroadcastReseiver(true);
                        DoubleJPWheelRotationScript.wheelRotationScript.RotateWheels();
                        Debug.Log("LLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLL");
                    }
                }
                else if (this.lttype[0] == 'D')
                {
                    if (this.drtype.Contains("F"))
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            Globals.valDerbyTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                            Globals.startDerbyAnimation = true;
                            Globals.RestartBroadcastReseiver(true);
                        }
                        else
                            showResultLater = true;
                    }
                    else if (this.drtype.Contains("O"))
                    {
                        Globals.valDerbySpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                        Globals.startDerbyAnimation = true;
                        Globals.RestartBroadcastReseiver(true);
                    }
                }
                else if (this.lttype[0] == 'I')
                {
                    if (this.drtype.Contains("F"))
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            if (ThreeDiceMainScript.mainScript != null)
                            {
                                Globals.valTDTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(1, 3));
                                Globals.boolTDAnimation = true;
                                Globals.RestartBroadcastReseiver(true);
                                this.StartCoroutine(ThreeDiceMainScript.mainScript.AnimationStart());
                            }
                        }
                        else
                            showResultLater = true;
                    }
                    else if (this.drtype.Contains("O"))
                    {
                        Globals.valTDSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(1, 3));
                        Globals.boolTDAnimation = true;
                        Globals.RestartBroadcastReseiver(true);
                        this.StartCoroutine(ThreeDiceMainScript.mainScript.AnimationStart());
                    }
                }
                else if (this.lttype[0] == 'M')
                {
                    if (this.drtype.Contains("F"))
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            if (MatkaMainScript.mainScript != null)
                            {
                                Globals.valMTKTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(1, 3));
                                print(Globals.valMTKTimer.ToString() + "Matka Result");
                                MatkaMainScript.mainScript.PlayAnimation();
                                Globals.RestartBroadcastReseiver(true);
                            }
                        }
                        else
                            showResultLater = true;
                    }
                    else if (this.drtype.Contains("O"))
                    {
                        if (MatkaMainScript.mainScript != null)
                        {
                            Globals.valMTKTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(1, 3));
                            print(Globals.valMTKTimer.ToString() + "Matka Spin Result");
                            MatkaMainScript.mainScript.PlayAnimation();
                            Globals.RestartBroadcastReseiver(true);
                        }
                        else
                            showResultLater = true;
                    }
                }
                else if (this.lttype[0] == 'O')
                {
                    Globals.singlejp_result singlejpResult = new Globals.singlejp_result();
                    singlejpResult.ResultArray = new string[1];
                    singlejpResult.draw_time = header.dr_time;
                    offset = Marshal.SizeOf(header);
                    int jackpotCount = -1;
                    for (int detailIndex = 0; detailIndex < header.ndetl; ++detailIndex)
                    {
                        resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                        if (Encoding.ASCII.GetString(resultDetail.slno)[0] == ' ')
                            break;
                        if (detailIndex == 0)
                            singlejpResult.ResultArray[detailIndex] = Encoding.ASCII.GetString(resultDetail.slno);
                        offset += Marshal.SizeOf(resultDetail);
                        ++jackpotCount;
                    }
                    timestr = Get_HDR_Time(header.dr_time);
                    char[] resultChars = singlejpResult.ResultArray[0].ToCharArray();
                    offset = Marshal.SizeOf(header);
                    resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                    print(Globals.valJackpotSpin);
                    // Only the first character of drtype is tested in this branch, not Contains.
                    if (this.drtype[0] == 'F')
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            // With the wheel script present, the wheel plays directly. Otherwise
                            // the same values go to the global animation delegate, with the count
                            // as its text.
                            if (SingleJPRotateWheelScript.objRatatewheescript != null)
                            {
                                Globals.valST = int.Parse(resultChars[0].ToString());
                                Globals.valJackpotTimer = jackpotCount;
                                string prizeText = Globals.valJackpotTimer.ToString().PadLeft(2);
                                Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                                Globals.RestartBroadcastReseiver(true);
                                SingleJPRotateWheelScript.objRatatewheescript.play();
                            }
                            else
                            {
                                print("SPIN START");
                                Globals.valST = int.Parse(resultChars[0].ToString());
                                Globals.valJackpotTimer = jackpotCount;
                                string prizeText = Globals.valJackpotTimer.ToString().PadLeft(2);
                                Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                                Globals.RestartBroadcastReseiver(true);
                                Globals.ACTION_START_ANIMATION.Invoke(new int[] { Globals.valST }, Globals.valJackpotTimer.ToString());
                            }
                        }
                        else
                        {
                            print("Else");
                            showResultLater = true;
                            string prizeText = jackpotCount.ToString().PadLeft(2);
                            Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                        }
                    }
                    // This is a separate if, but both tests read drtype[0], so at most one of the
                    // F and O blocks runs.
                    if (this.drtype[0] == 'O')
                    {
                        if (SingleJPRotateWheelScript.objRatatewheescript != null)
                        {
                            print(Globals.valST.ToString() + "single target Result");
                            Globals.valST = int.Parse(resultChars[0].ToString());
                            Globals.valJackpotSpin = jackpotCount;
                            string prizeText = Globals.valJackpotSpin.ToString().PadLeft(2);
                            print("s=" + prizeText + "=");
                            Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                            Globals.RestartBroadcastReseiver(true);
                            SingleJPRotateWheelScript.objRatatewheescript.play();
                        }
                        else
                        {
                            print(Globals.valST.ToString() + "single target Result");
                            Globals.valST = int.Parse(resultChars[0].ToString());
                            Globals.valJackpotSpin = jackpotCount;
                            string prizeText = Globals.valJackpotSpin.ToString().PadLeft(2);
                            print("s=" + prizeText + "=");
                            Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                            Globals.RestartBroadcastReseiver(true);
                            Globals.ACTION_START_ANIMATION.Invoke(new int[] { Globals.valST }, Globals.valJackpotSpin.ToString());
                        }
                    }
                }
                else if (this.lttype[0] == 'A')
                {
                    if (this.drtype[0] == 'F')
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            if (STRotateWheelScript.objRatatewheescript != null)
                            {
                                Globals.valSTTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(0, 1));
                                print(Globals.valSTTimer.ToString() + "single target Result");
                                STRotateWheelScript.objRatatewheescript.play();
                                Globals.RestartBroadcastReseiver(true);
                            }
                        }
                        else
                            showResultLater = true;
                    }
                    else if (this.drtype[0] == 'O')
                    {
                        Globals.valSTSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                        print(Globals.valSTSpin.ToString() + "single target Result");
                        Globals.RestartBroadcastReseiver(true);
                        STRotateWheelScript.objRatatewheescript.play();
                    }
                    else if (this.lttype[0] == 'A')
                    {
                        if (this.drtype[0] == 'F')
                        {
                            TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                            DateTime dateTime = Convert.ToDateTime(timestr);
                            TimeSpan timeSpan = dateTime.TimeOfDay;
                            if (timeOfDay.CompareTo(timeSpan) == 0)
                            {
                                if (STRotateWheelScript.objRatatewheescript != null)
                                {
                                    Globals.valSTTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno).Substring(0, 1));
                                    print(Globals.valSTTimer.ToString() + "single target Result");
                                    STRotateWheelScript.objRatatewheescript.play();
                                    Globals.RestartBroadcastReseiver(true);
                                }
                            }
                            else
                                showResultLater = true;
                        }
                        if (this.drtype[0] == 'O')
                        {
                            Globals.valSTSpin = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                            print(Globals.valSTSpin.ToString() + "single target Result");
                            Globals.RestartBroadcastReseiver(true);
                            STRotateWheelScript.objRatatewheescript.play();
                        }
                    }
                }
                else if (this.lttype[0] == 'J')
                {
                    Globals.Jooker_result jookerResult = new Globals.Jooker_result();
                    jookerResult.ResultArray = new string[1];
                    jookerResult.draw_time = header.dr_time;
                    offset = Marshal.SizeOf(header);
                    int jackpotCount = -1;
                    for (int detailIndex = 0; detailIndex < header.ndetl; ++detailIndex)
                    {
                        resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                        if (Encoding.ASCII.GetString(resultDetail.slno)[0] == ' ')
                            break;
                        if (detailIndex == 0)
                            jookerResult.ResultArray[detailIndex] = Encoding.ASCII.GetString(resultDetail.slno);
                        offset += Marshal.SizeOf(resultDetail);
                        ++jackpotCount;
                    }
                    timestr = Get_HDR_Time(header.dr_time);
                    jookerResult.ResultArray[0].ToCharArray();
                    offset = Marshal.SizeOf(header);
                    resultDetail = ByteArrayToStructure<Client.ser_drresult_dtls>(this.ResultBuffer.Skip(offset).ToArray());
                    if (this.drtype[0] == 'F')
                    {
                        TimeSpan timeOfDay = Globals.timeLastDraw.TimeOfDay;
                        DateTime dateTime = Convert.ToDateTime(timestr);
                        TimeSpan timeSpan = dateTime.TimeOfDay;
                        if (timeOfDay.CompareTo(timeSpan) == 0)
                        {
                            if (JokerManager._objjoker != null)
                            {
                                Globals.valJackpotTimer = jackpotCount;
                                string prizeText = Globals.valJackpotTimer.ToString().PadLeft(2);
                                Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                                string str = jookerResult.ResultArray[0].TrimEnd();
                                Globals.RestartBroadcastReseiver(true);
                                Globals.ACTION_START_ANIMATION.Invoke(new int[] { Globals.valST }, str);
                            }
                        }
                        else
                        {
                            print("Else");
                            showResultLater = true;
                            string prizeText = jackpotCount.ToString().PadLeft(2);
                            Array.Copy(Encoding.ASCII.GetBytes(prizeText), resultDetail.prize_no, resultDetail.prize_no.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                Debug.Log(ex.Message);
            }
            Globals.krdb_getResults krdbGetResults2 = new Globals.krdb_getResults();
            int resultIndex;
            // Linear search for an entry with the same draw time. It stops at the first match, or
            // at Count when there is none.
            for (resultIndex = 0; resultIndex < Globals.DrawResultList.Count && Encoding.ASCII.GetString(Globals.DrawResultList[resultIndex].draw_time).CompareTo(Encoding.ASCII.GetString(header.dr_time)) != 0; ++resultIndex)
            {
            }
            if (resultIndex == Globals.DrawResultList.Count && !Globals.E8Rollete)
            {
                krdbGetResults2.draw_time = header.dr_time;
                krdbGetResults2.prize_no = resultDetail.prize_no;
                krdbGetResults2.res_no = resultDetail.res_no;
                krdbGetResults2.slno = resultDetail.slno;
                krdbGetResults2.t_no = resultDetail.t_no;
                Globals.DrawResultList.Add(krdbGetResults2);
            }
            // Each game's win totals are reset to zero on every result, whether or not the draw
            // matched. The result panel opens only for a late draw after the scene's animation has
            // finished.
            if (this.lttype.Contains("C"))
            {
                TripleMainScript.totalSingleBetWin = 0;
                TripleMainScript.totalDoubleBetWin = 0;
                TripleMainScript.totalTripleBetWin = 0;
                if (showResultLater && TripleMainScript.mainScript != null)
                {
                    print("Calling ShowTripleResult");
                    if (TripleMainScript.boolAnimover)
                    {
                        print("Calling ShowTripleResult2");
                        TripleMainScript.mainScript.ShowTripleResult(true);
                    }
                }
            }
            else if (this.lttype.Contains('P'))
            {
                TrippleJPMainScript.totalSingleBetWin = 0;
                TrippleJPMainScript.totalDoubleBetWin = 0;
                TrippleJPMainScript.totalTripleBetWin = 0;
                if (showResultLater && TrippleJPMainScript.mainScript != null)
                {
                    print("Calling ShowTripleResult");
                    if (TrippleJPMainScript.boolAnimover)
                    {
                        print("Calling ShowTripleResult2");
                        TrippleJPMainScript.mainScript.ShowTripleResult(true);
                    }
                }
            }
            else if (this.lttype.Contains('E'))
            {
                DoubleMainSCript.totalFsinglebetwin = 0;
                DoubleMainSCript.totalSsinglebetwin = 0;
                DoubleMainSCript.totalDoubleBetWin = 0;
                if (showResultLater && DoubleMainSCript.objDoubleMainSCript != null)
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
            else if (this.lttype.Contains("R"))
            {
                // valStopRTimer is overwritten from resultDetail for every R draw, including O and
                // T draws and late ones.
                Globals.valStopRTimer = Convert.ToInt32(Encoding.UTF8.GetString(resultDetail.slno));
                if (showResultLater)
                {
                    Debug.Log("Enter 5008 line  ");
                    print("Calling Resultbar =======================================================================================");
                    // A late roulette draw shows the result list only when no animation is
                    // running. Otherwise both flags stay unchanged.
                    if (!Globals.boolAnimRunnig)
                    {
                        Debug.Log("Enter 5012 line  ");
                        KERMainScript.ResultCome = true;
                        TopRightCamera.boolShowList = true;
                    }
                }
            }
            else if (!this.lttype.Contains("D"))
            {
                if (this.lttype.Contains("I"))
                {
                    if (showResultLater && ThreeDiceMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        ThreeDiceMainScript.mainScript.ResultBar();
                    }
                }
                else if (this.lttype.Contains('O'))
                {
                    if (showResultLater && SingleJPMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        if (!SingleJPRotateWheelScript.objRatatewheescript.resetAnimFlag)
                            SingleJPMainScript.mainScript.ShowSingletargetResult(true);
                    }
                    print("Easassa");
                    if (showResultLater)
                    {
                        print("asdsdadasdasdadsad");
                        Globals.ACTION_SHOW_RESULT.Invoke(true);
                    }
                }
                else if (this.lttype.Contains('J'))
                {
                    if (showResultLater)
                    {
                        print("asdsdadasdasdadsad");
                        Globals.ACTION_SHOW_RESULT.Invoke(true);
                    }
                }
                else if (this.lttype.Contains('A'))
                {
                    if (showResultLater && STMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        if (!STRotateWheelScript.objRatatewheescript.resetAnimFlag)
                            STMainScript.mainScript.ShowSingletargetResult(true);
                    }
                }
                else if (this.lttype.Contains("M"))
                {
                    if (showResultLater && MatkaMainScript.mainScript != null)
                    {
                        print("Calling Resultbar");
                        MatkaMainScript.mainScript.ResultBar(true);
                    }
                }
                else if (this.lttype.Contains('X'))
                    ScratchMainScript.mainScript.ResultBar();
            }
            // The closing history update for every type in this branch. Unlike the earlier loops,
            // it tests only drtype[0].
            for (int index1 = 0; index1 < Globals.listHistory.Count; ++index1)
            {
                bool matched = false;
                float totalWin = 0.0f;
                // Parsed from the header's digits on each pass. A non-numeric draw time throws
                // here, outside any try.
                int drawNumber = Convert.ToInt32(Encoding.ASCII.GetString(header.dr_time));
                if ((this.drtype[0] == 'T' || this.drtype[0] == 'O') && Globals.listHistory[index1].play_draw.Contains("  :  :  "))
                    matched = true;
                else if (this.drtype[0] == 'F' && Convert.ToInt32(Globals.listHistory[index1].play_draw.Replace(":", "")) == drawNumber)
                    matched = true;
                if (matched)
                {
                    Globals.history_struct history = Globals.listHistory[index1];
                    history.trantype = Globals.listHistory[index1].trantype;
                    history.play_draw = Get_HDR_Time(header.dr_time);
                    history.trans_id = Globals.listHistory[index1].trans_id;
                    history.date = Globals.listHistory[index1].date;
                    history.series = Globals.listHistory[index1].series;
                    // Chained as in the other loops. Each matched entry opens at the previous
                    // entry's closing balance.
                    history.open_bal = index1 <= 0 ? Globals.listHistory[index1].open_bal : Globals.listHistory[index1 - 1].close_bal;
                    Convert.ToDouble(history.open_bal);
                    history.total_bet = Globals.listHistory[index1].total_bet;
                    // slno is the last record read, or the first record for the jackpot and joker
                    // types, which re-read it.
                    string str = Encoding.ASCII.GetString(resultDetail.slno);
                    // int.Parse accepts surrounding spaces. Example: a jackpot prize_no of " 2"
                    // gives 2 + 1 = 3. A count of −1 gives 0.
                    int multiplier = int.Parse(Encoding.ASCII.GetString(resultDetail.prize_no)) + 1;
                    // The number text is a slice for I, P and C (three characters from position 1)
                    // and for E (two characters from position 1). Other types keep the whole text
                    // with its spaces removed.
                    if (this.lttype.Contains('I') || this.lttype.Contains('P') || this.lttype.Contains('C'))
                        str = str.Substring(1, 3);
                    else if (this.lttype.Contains('E'))
                        str = str.Substring(1, 2);
                    else
                        str = str.Replace(" ", "");
                    // Single jackpot parses the text so leading zeros drop. Example: "07" with
                    // prize " 2" becomes "7 (3x) ".
                    if (this.lttype.Contains('O'))
                        history.result = Convert.ToInt32(str).ToString() + " (" + multiplier.ToString() + "x) ";
                    else if (this.lttype.Contains('P') || this.lttype.Contains('E'))
                        history.result = str + " (" + multiplier.ToString() + "x) ";
                    else if (Globals.E8Rollete)
                        history.result = resultBuilder.Length > 0 ? resultBuilder.ToString().Remove(resultBuilder.Length - 1, 1) : resultBuilder.ToString();
                    else
                        history.result = str;
                    // totalWin is not changed in this loop, so the entry records "0". Unlike the
                    // keno, baccarat and scratch loops, this one does not query KRDB.
                    history.total_win = totalWin.ToString();
                    // With total_win "0", the closing balance is open − bet + bal_cr_dr +
                    // rolling_com, rounded by get2Decimal.
                    double closeBalance = Globals.get2Decimal(Convert.ToDouble(history.open_bal) - float.Parse(history.total_bet) + float.Parse(history.total_win) + Convert.ToDouble(history.bal_cr_dr) + Convert.ToDouble(history.rolling_com));
                    history.close_bal = closeBalance.ToString();
                    history.nooftupple = Globals.listHistory[index1].nooftupple;
                    history.tupple = Globals.listHistory[index1].tupple;
                    history.nbet = Globals.listHistory[index1].nbet;
                    history.nballs = Globals.listHistory[index1].nballs;
                    // The entry is replaced at the same index, so the next matched entry reads
                    // this updated close_bal as its opening balance.
                    Globals.listHistory.RemoveAt(index1);
                    Globals.listHistory.Insert(index1, history);
                }
            }
        }
    }
}
