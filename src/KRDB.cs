using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// The server's query port (Globals.IP:Globals.KRDBPort), beside Client on "Connectivity". Every
/// call is one request (cheader and data, enciphered as Client sends them) and one reply (sheader
/// and data) on a connection of its own, and fills the Globals its callers read. A refused or
/// failed call leaves them as they were. Counts in the replies are 4-byte ints.
/// </summary>
public class KRDB : MonoBehaviour
{
    const UInt16 GET_MENU = 1;
    const UInt16 GET_GAMES = 2;
    const UInt16 GET_LEVEL_LIMIT = 3;
    const UInt16 GET_PLAYER_LEVEL = 4;
    const UInt16 GET_PAYOUT_SCHEME = 5;
    const UInt16 GET_SERIES = 6;
    const UInt16 GET_RESULTS = 7;
    const UInt16 GET_SALE = 8;
    const UInt16 GET_GAME_WINNING = 9;
    const UInt16 GET_BET_STATUS = 10;

    const int MENU_NAME_LEN = 20;
    const int LIMIT_LEN = 8;
    const int RESULT_LEN = 64;

    public static KRDB objKrdb;
    Client.sheader ResultData;
    byte[] ResultBuffer;

    void Awake()
    {
        objKrdb = this;
    }

    /// <summary>
    /// The lobby's categories, each with its games: name (20 characters), then its game_menu_item
    /// records.
    /// </summary>
    public void Get_Menu()
    {
        if (!Request(GET_MENU, BitConverter.GetBytes(Globals.machine)))
            return;
        int offset = 0;
        int ncat = ReadInt(ref offset);
        Globals.MenuItems.Clear();
        for (int i = 0; i < ncat; i++)
        {
            Globals.game_menu menu = new Globals.game_menu();
            menu.menu_name = Encoding.ASCII.GetString(ResultBuffer, offset, MENU_NAME_LEN).Trim();
            offset += MENU_NAME_LEN;
            int nitems = ReadInt(ref offset);
            menu.menuitems = new List<Globals.game_menu_item>();
            for (int j = 0; j < nitems; j++)
            {
                menu.menuitems.Add(Read<Globals.game_menu_item>(ref offset));
            }
            Globals.MenuItems.Add(menu);
        }
    }

    /// <summary>
    /// The games of a category in the order of its menuitems: their lottery records, then each
    /// game's draw times of the day ("HHmmss" rows, none for spin games). DrawTimeArray3D is
    /// [game, draw, 6]; a game with fewer draws than the longest has zero rows after its last.
    /// </summary>
    public void Get_Games(Globals.game_menu menu)
    {
        List<byte> temp = new List<byte>(BitConverter.GetBytes(Globals.machine));
        temp.AddRange(BitConverter.GetBytes(menu.menuitems.Count));
        foreach (Globals.game_menu_item item in menu.menuitems)
        {
            temp.AddRange(item.lt_code);
        }
        if (!Request(GET_GAMES, temp.ToArray()))
            return;
        int offset = 0;
        int ngames = ReadInt(ref offset);
        Globals.lottery[] games = new Globals.lottery[ngames];
        for (int i = 0; i < ngames; i++)
        {
            games[i] = Read<Globals.lottery>(ref offset);
        }
        int[] ndraws = new int[ngames];
        int[] start = new int[ngames];
        for (int i = 0; i < ngames; i++)
        {
            ndraws[i] = ReadInt(ref offset);
            start[i] = offset;
            offset += ndraws[i] * 6;
        }
        byte[,,] drawTimes = new byte[ngames, ndraws.DefaultIfEmpty(0).Max(), 6];
        for (int i = 0; i < ngames; i++)
        {
            for (int j = 0; j < ndraws[i]; j++)
            {
                for (int k = 0; k < 6; k++)
                {
                    drawTimes[i, j, k] = ResultBuffer[start[i] + j * 6 + k];
                }
            }
        }
        Globals.GameList = games;
        Globals.DrawTimeArray3D = drawTimes;
    }

    /// <summary>
    /// The current game's limits, one row a level: outlet_id, lt_code (6), sr_no (3), then seven
    /// minimums and seven maximums of 8 characters each; a column the game does not use is blank.
    /// </summary>
    public void Get_Level_Limit()
    {
        if (!Request(GET_LEVEL_LIMIT, GameRequest()))
            return;
        int offset = 0;
        int nlevels = ReadInt(ref offset);
        Globals.olet_lmt[] limits = new Globals.olet_lmt[nlevels];
        for (int i = 0; i < nlevels; i++)
        {
            limits[i].outlet_id = ReadInt(ref offset);
            limits[i].lt_code = ReadBytes(ref offset, 6);
            limits[i].sr_no = ReadBytes(ref offset, 3);
            limits[i].ld0 = new string[7];
            limits[i].ld1 = new string[7];
            for (int j = 0; j < 7; j++)
            {
                limits[i].ld0[j] = Encoding.ASCII.GetString(ReadBytes(ref offset, LIMIT_LEN)).Trim();
            }
            for (int j = 0; j < 7; j++)
            {
                limits[i].ld1[j] = Encoding.ASCII.GetString(ReadBytes(ref offset, LIMIT_LEN)).Trim();
            }
        }
        Globals.limit = limits;
        Globals.NumberOfLevels = nlevels;
    }

    /// <summary>The player's level at the current game: a short.</summary>
    public void Get_Player_Level()
    {
        if (!Request(GET_PLAYER_LEVEL, GameRequest()))
            return;
        Globals.currentGameLevel = BitConverter.ToInt16(ResultBuffer, 0);
    }

    /// <summary>
    /// The current game's krdb_win_struct_hdr (mrp) and its krdb_win_struct_detail records, each
    /// naming in nprizes what it pays on (roulette: how many numbers the bet covers; keno:
    /// "spots/hits", kept in KenoPay[spots, hits]) with the multiplier in win_amt.
    /// </summary>
    public void Get_Payout_Scheme()
    {
        if (!Request(GET_PAYOUT_SCHEME, GameRequest()))
            return;
        int offset = 0;
        char lttype = (char)Globals.GameList[Globals.CurrentGameNumber].lt_type[0];
        Globals.krdb_win_struct_hdr hdr = Read<Globals.krdb_win_struct_hdr>(ref offset);
        if (lttype == Globals.LTTYPE_ROULETTE)
            Globals.RouletteMrp = (float)hdr.mrp;
        else if (lttype == Globals.LTTYPE_KENO)
            Globals.KenoMrp = (float)hdr.mrp;
        else if (lttype == Globals.LTTYPE_ANDAR_BAHAR)
            Globals.ABMrp = (float)hdr.mrp;
        if (lttype == Globals.LTTYPE_KENO)
            Globals.KenoPay = new float[11, 11];
        for (int i = 0; i < hdr.ndetail; i++)
        {
            Globals.krdb_win_struct_detail det = Read<Globals.krdb_win_struct_detail>(ref offset);
            if (lttype == Globals.LTTYPE_KENO)
            {
                string[] key = Encoding.ASCII.GetString(det.nprizes).Trim().Split('/');
                Globals.KenoPay[int.Parse(key[0]), int.Parse(key[1])] = (float)det.win_amt;
            }
            if (lttype != Globals.LTTYPE_ROULETTE)
                continue;
            float pay = (float)det.win_amt;
            switch (Encoding.ASCII.GetString(det.nprizes).Trim())
            {
                case "1":
                    Globals.RSinglePay = pay;
                    break;
                case "2":
                    Globals.RDoublePay = pay;
                    break;
                case "3":
                    Globals.RTriplePay = pay;
                    break;
                case "4":
                    Globals.RQuadruplePay = pay;
                    break;
                case "5":
                    Globals.RQuintuple = pay;
                    break;
                case "6":
                    Globals.RHextuplePay = pay;
                    break;
                case "12":
                    Globals.RDuoDecuplePay = pay;
                    break;
                case "18":
                    Globals.ROctoDecuplePay = pay;
                    break;
            }
        }
    }

    /// <summary>
    /// The current game's series: krdb_get_series records, each holding nsl1 series of slen
    /// characters in tseries.
    /// </summary>
    public void Get_Series()
    {
        if (!Request(GET_SERIES, GameRequest()))
            return;
        int offset = 0;
        int nrec = ReadInt(ref offset);
        List<string> seriesList = new List<string>();
        for (int i = 0; i < nrec; i++)
        {
            Globals.krdb_get_series series = Read<Globals.krdb_get_series>(ref offset);
            int slen = int.Parse(Encoding.ASCII.GetString(series.slen));
            for (int j = 0; j < series.nsl1; j++)
            {
                seriesList.Add(Encoding.ASCII.GetString(series.tseries, j * slen, slen).Trim());
            }
        }
        Globals.GetGameSeriesList = seriesList;
    }

    /// <summary>
    /// The current game's results of the day, oldest first: krdb_getResults records; for an Andar
    /// Bahar game also one ab_result a draw.
    /// </summary>
    public void Get_Results()
    {
        if (!Request(GET_RESULTS, GameRequest()))
            return;
        int offset = 0;
        int nres = ReadInt(ref offset);
        Globals.DrawResultList.Clear();
        for (int i = 0; i < nres; i++)
        {
            Globals.DrawResultList.Add(Read<Globals.krdb_getResults>(ref offset));
        }
        if ((char)Globals.GameList[Globals.CurrentGameNumber].lt_type[0] != Globals.LTTYPE_ANDAR_BAHAR)
            return;
        // A draw's records are numbered from 1; each draw becomes one ab_result, as the result
        // broadcast adds it.
        Globals.AB_ResultList.Clear();
        List<string> records = new List<string>();
        for (int i = 0; i < nres; i++)
        {
            records.Add(Encoding.ASCII.GetString(Globals.DrawResultList[i].slno));
            if (i + 1 == nres || Encoding.ASCII.GetString(Globals.DrawResultList[i + 1].res_no).Trim() == "1")
            {
                Globals.ab_result abResult = new Globals.ab_result();
                abResult.draw_time = Globals.DrawResultList[i].draw_time;
                abResult.ResultArray = records.ToArray();
                Globals.AB_ResultList.Add(abResult);
                records.Clear();
            }
        }
    }

    /// <summary>
    /// The player's credit limit and sales so far (double, double), then the current game's sales
    /// of the day: amount, win (doubles), drawn (byte 1/0), draw time "HHmmss", the result as
    /// text (64 characters), and the sale's reply records (length, then the records the sale
    /// reply carried). Each sale becomes one history entry, shaped as SubmitDataResponseHandler
    /// shapes a sale and the result broadcast completes it. In the lobby only the money is read.
    /// </summary>
    public void Get_Sale()
    {
        if (!Request(GET_SALE, GameRequest()))
            return;
        int offset = 0;
        Globals.MaxDebitBalance = ReadDouble(ref offset);
        Globals.tran_bal = Globals.get2Decimal(ReadDouble(ref offset));
        Globals.UserMoney = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.tran_bal);
        if (Globals.CurrentGameNumber < 0)
            return;
        int nsale = ReadInt(ref offset);
        string lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        char drtype = (char)Globals.GameList[Globals.CurrentGameNumber].dr_type[0];
        Globals.listHistory.Clear();
        for (int i = 0; i < nsale; i++)
        {
            double amount = ReadDouble(ref offset);
            double win = ReadDouble(ref offset);
            bool drawn = ReadBytes(ref offset, 1)[0] == 1;
            byte[] dr_time = ReadBytes(ref offset, 6);
            string result = Encoding.ASCII.GetString(ReadBytes(ref offset, RESULT_LEN)).TrimEnd();
            int size = ReadInt(ref offset);
            int next = offset + size;

            Client.sale_result_header res = Read<Client.sale_result_header>(ref offset);
            Client.sale_result_header1 sale_hdr1 = Read<Client.sale_result_header1>(ref offset);
            Client.sale_result_detail sale_det_hdr = new Client.sale_result_detail();
            Globals.history_struct HistoryObj = new Globals.history_struct();
            HistoryObj.trantype = 0x80;
            HistoryObj.bal_cr_dr = "0";
            HistoryObj.rolling_com = "0";
            HistoryObj.nbet = new int[sale_hdr1.sale_ndetl];
            if (lttype.Contains("R"))
            {
                HistoryObj.tupple = new int[sale_hdr1.sale_ndetl];
                HistoryObj.nballs = new int[sale_hdr1.sale_ndetl, 18];
            }
            else
            {
                HistoryObj.series = new string[sale_hdr1.sale_ndetl];
            }
            for (int j = 0; j < sale_hdr1.sale_ndetl; j++)
            {
                sale_det_hdr = Read<Client.sale_result_detail>(ref offset);
                HistoryObj.nbet[j] = sale_det_hdr.qty;
                if (lttype.Contains("R"))
                {
                    int pcount2 = 0;
                    for (; pcount2 < sale_det_hdr.ndetl; ++pcount2)
                    {
                        Client.sale_result_detail2 sale_det = Read<Client.sale_result_detail2>(ref offset);
                        if (pcount2 < 18)
                        {
                            HistoryObj.nballs[j, pcount2] = Convert.ToInt32(Encoding.UTF8.GetString(sale_det.slno).Replace(" ", ""));
                        }
                    }
                    for (; pcount2 < 18; ++pcount2)
                    {
                        HistoryObj.nballs[j, pcount2] = -1;
                    }
                    HistoryObj.tupple[j] = Convert.ToInt32(Encoding.UTF8.GetString(sale_det_hdr.match_pattern).Replace(" ", ""));
                }
                else
                {
                    HistoryObj.series[j] = Encoding.ASCII.GetString(sale_det_hdr.slno);
                    offset += sale_det_hdr.ndetl * Marshal.SizeOf(typeof(Client.sale_result_detail2));
                }
            }
            offset = next;

            HistoryObj.nooftupple = sale_hdr1.sale_ndetl;
            HistoryObj.lt_code = Encoding.ASCII.GetString(sale_hdr1.lt_code);
            HistoryObj.lt_name = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_name);
            HistoryObj.trans_id = sale_det_hdr.srv_trno.ToString();
            Globals.b_date tt = Client.ByteArrayToStructure<Globals.b_date>(res.date);
            HistoryObj.date = tt.day + "/" + tt.month + "/" + tt.year;
            // Timer sales show their draw from the start; spin sales keep the blank time the
            // broadcast looks for until they are drawn.
            if (drawn || drtype == Globals.DRTYPE_TIMER)
                HistoryObj.play_draw = GetComponent<Client>().Get_HDR_Time(dr_time);
            else
                HistoryObj.play_draw = "  :  :  ";
            // The reply's tranamt is the player's sales less winnings just after this sale, so the
            // balance before it is the credit limit less that figure without this sale.
            HistoryObj.open_bal = Globals.get2Decimal(Globals.MaxDebitBalance - Globals.get2Decimal(res.tranamt - amount)).ToString();
            HistoryObj.total_bet = ((int)amount).ToString();
            HistoryObj.total_win = win.ToString();
            HistoryObj.close_bal = Globals.get2Decimal((Convert.ToDouble(HistoryObj.open_bal) - float.Parse(HistoryObj.total_bet)) + float.Parse(HistoryObj.total_win) + Convert.ToDouble(HistoryObj.bal_cr_dr) + Convert.ToDouble(HistoryObj.rolling_com)).ToString();
            HistoryObj.result = drawn ? result : "-1";
            Globals.listHistory.Add(HistoryObj);
        }
    }

    /// <summary>What the ticket won (a double); 0 while it is not drawn or when the call fails.</summary>
    public double GetGameWinning(int trans_id)
    {
        byte[] temp = BitConverter.GetBytes(Globals.machine).Concat(BitConverter.GetBytes(trans_id)).ToArray();
        if (!Request(GET_GAME_WINNING, temp))
            return 0;
        return BitConverter.ToDouble(ResultBuffer, 0);
    }

    /// <summary>Whether the current game's table takes bets now: a byte, 1 when it does.</summary>
    public bool Get_Bet_Status()
    {
        if (!Request(GET_BET_STATUS, GameRequest()))
            return false;
        return ResultBuffer[0] == 1;
    }

    /// <summary>The outlet id and the current game's five-byte code (blank while no game is chosen).</summary>
    byte[] GameRequest()
    {
        byte[] temp = Enumerable.Repeat((byte)' ', 9).ToArray();
        BitConverter.GetBytes(Globals.machine).CopyTo(temp, 0);
        if (Globals.CurrentGameNumber >= 0)
        {
            Array.Copy(Globals.GameList[Globals.CurrentGameNumber].lt_code, 0, temp, 4, 5);
        }
        return temp;
    }

    /// <summary>
    /// Sends one request and reads its reply into ResultData and ResultBuffer, joining the parts
    /// the server marks with iscontinue. A negative srv_trno is a refusal.
    /// </summary>
    bool Request(UInt16 tran_type, byte[] data)
    {
        try
        {
            using (TcpClient krdbSocket = new TcpClient())
            {
                krdbSocket.Connect(Globals.IP, Globals.KRDBPort);
                NetworkStream krdbStream = krdbSocket.GetStream();
                byte[] request = Client.Request(data, (UInt16)data.Length, tran_type);
                krdbStream.Write(request, 0, request.Length);
                ResultBuffer = Client.ReadMessage(krdbStream, out ResultData);
            }
        }
        catch (Exception e)
        {
            Debug.Log("KRDB " + tran_type + ": " + e.Message);
            return false;
        }
        if (ResultData.srv_trno < 0)
        {
            Debug.Log("KRDB " + tran_type + " refused: " + ResultData.srv_trno);
            return false;
        }
        return true;
    }

    byte[] ReadBytes(ref int offset, int count)
    {
        byte[] bytes = new byte[count];
        Array.Copy(ResultBuffer, offset, bytes, 0, count);
        offset += count;
        return bytes;
    }

    int ReadInt(ref int offset)
    {
        return BitConverter.ToInt32(ReadBytes(ref offset, 4), 0);
    }

    double ReadDouble(ref int offset)
    {
        return BitConverter.ToDouble(ReadBytes(ref offset, 8), 0);
    }

    T Read<T>(ref int offset) where T : struct
    {
        return Client.ByteArrayToStructure<T>(ReadBytes(ref offset, Marshal.SizeOf(typeof(T))));
    }
}
