// Stands in for the game server's KRDB port: one reply to each query, from the same GameState as the client port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        // Request codes, as KRDB names them.
        const ushort GET_MENU = 1, GET_GAMES = 2, GET_LEVEL_LIMIT = 3, GET_PLAYER_LEVEL = 4, GET_PAYOUT_SCHEME = 5,
            GET_SERIES = 6, GET_RESULTS = 7, GET_SALE = 8, GET_GAME_WINNING = 9, GET_BET_STATUS = 10;
        const int MENU_NAME_LEN = 20, LIMIT_LEN = 8, RESULT_LEN = 64, TSERIES_LEN = 148;

        TcpListener krdbListener;

        void StartKrdb()
        {
            krdbListener = new TcpListener(IPAddress.Loopback, KrdbPort);
            krdbListener.Start();
            new Thread(() => AcceptLoop(krdbListener, false, Query)) { IsBackground = true }.Start();
        }

        void StopKrdb()
        {
            krdbListener.Stop();
        }

        /// <summary>
        /// Every request starts with the outlet id; game queries follow it with the game's five-byte
        /// code. An unknown player or game is refused with srv_trno -1.
        /// </summary>
        void Query(Connection c, ushort tranType, byte[] data)
        {
            uint outlet = BitConverter.ToUInt32(data, 0);
            User u = State.Users.FirstOrDefault(x => x.OutletId == outlet);
            Game g = data.Length >= 9 ? State.Game(Encoding.ASCII.GetString(data, 4, 5).Trim()) : null;
            List<byte> reply = new List<byte>();
            int code = 0;
            switch (tranType)
            {
                case GET_MENU:
                    reply.AddRange(BitConverter.GetBytes(State.Categories.Count));
                    foreach (Category cat in State.Categories)
                    {
                        reply.AddRange(GameState.Bytes(cat.Name, MENU_NAME_LEN));
                        reply.AddRange(BitConverter.GetBytes(cat.Games.Count));
                        foreach (Game cg in cat.Games)
                            reply.AddRange(Client.StructureToByteArray(new Globals.game_menu_item
                            {
                                lt_code = GameState.Bytes(cg.LtCode, 5), lt_type = (byte)cg.LtType, dr_type = (byte)cg.DrType,
                                totalno = cg.TotalNo, combination = cg.Combination
                            }));
                    }
                    break;
                case GET_GAMES:
                    int n = BitConverter.ToInt32(data, 4);
                    List<Game> games = Enumerable.Range(0, n).Select(i => State.Game(Encoding.ASCII.GetString(data, 8 + i * 5, 5).Trim())).ToList();
                    if (games.Contains(null))
                    {
                        code = SaleError.InvalidGame;
                        break;
                    }
                    reply.AddRange(BitConverter.GetBytes(n));
                    foreach (Game lg in games)
                        reply.AddRange(Client.StructureToByteArray(Lottery(lg)));
                    foreach (Game lg in games)
                    {
                        List<TimeSpan> times = lg.DrType == 'F' ? State.DrawTimes(lg) : new List<TimeSpan>();
                        reply.AddRange(BitConverter.GetBytes(times.Count));
                        foreach (TimeSpan t in times)
                            reply.AddRange(Encoding.ASCII.GetBytes(t.ToString("hhmmss")));
                    }
                    break;
                case GET_LEVEL_LIMIT:
                    if (g == null)
                    {
                        code = SaleError.InvalidGame;
                        break;
                    }
                    reply.AddRange(BitConverter.GetBytes(g.Limits.Count));
                    for (int level = 0; level < g.Limits.Count; level++)
                    {
                        double[][] row = g.Limits[level] ?? new double[0][];
                        reply.AddRange(BitConverter.GetBytes((int)outlet));
                        reply.AddRange(GameState.Bytes(g.LtCode, 6));
                        reply.AddRange(GameState.Bytes((level + 1).ToString().PadLeft(3), 3));
                        for (int side = 0; side < 2; side++)
                            for (int k = 0; k < 7; k++)
                                reply.AddRange(GameState.Bytes(k < row.Length ? row[k][side].ToString(CultureInfo.InvariantCulture) : "", LIMIT_LEN));
                    }
                    break;
                case GET_PLAYER_LEVEL:
                    if (u == null)
                        code = -1;
                    else
                        reply.AddRange(BitConverter.GetBytes((short)u.Level));
                    break;
                case GET_PAYOUT_SCHEME:
                    if (g == null)
                    {
                        code = SaleError.InvalidGame;
                        break;
                    }
                    reply.AddRange(Client.StructureToByteArray(new Globals.krdb_win_struct_hdr
                    {
                        lt_code = GameState.Bytes(g.LtCode, 5), ndetail = (short)g.Payouts.Count, mrp = g.Mrp
                    }));
                    int prize = 0;
                    foreach (KeyValuePair<string, double> p in g.Payouts)
                        reply.AddRange(Client.StructureToByteArray(new Globals.krdb_win_struct_detail
                        {
                            prize_no = GameState.Bytes((++prize).ToString().PadLeft(2), 2), nprizes = GameState.Bytes(p.Key, 7),
                            nres = GameState.Bytes("", 4), win_amt = p.Value
                        }));
                    break;
                case GET_SERIES:
                    if (g == null)
                    {
                        code = SaleError.InvalidGame;
                        break;
                    }
                    Series(reply, g);
                    break;
                case GET_RESULTS:
                    if (g == null)
                    {
                        code = SaleError.InvalidGame;
                        break;
                    }
                    List<Result> results = State.ResultsOn(g, DateTime.Today);
                    reply.AddRange(BitConverter.GetBytes(results.Sum(r => r.Records.Length)));
                    foreach (Result r in results)
                        foreach (Client.ser_drresult_dtls rec in r.Records)
                            reply.AddRange(Client.StructureToByteArray(new Globals.krdb_getResults
                            {
                                draw_time = Encoding.ASCII.GetBytes(r.DrawTime.ToString("HHmmss")), prize_no = rec.prize_no,
                                res_no = rec.res_no, slno = rec.slno, t_no = rec.t_no
                            }));
                    break;
                case GET_SALE:
                    if (u == null)
                    {
                        code = -1;
                        break;
                    }
                    reply.AddRange(BitConverter.GetBytes(u.CreditLimit));
                    reply.AddRange(BitConverter.GetBytes(u.TranBal));
                    List<Sale> sales = State.Sales[u.Id].Where(s => s.Game == g && g != null && !s.Cancelled && s.Reply != null && s.SaleTime.Date == DateTime.Today).ToList();
                    reply.AddRange(BitConverter.GetBytes(sales.Count));
                    foreach (Sale s in sales)
                    {
                        reply.AddRange(BitConverter.GetBytes(s.Amount));
                        reply.AddRange(BitConverter.GetBytes(s.Win));
                        reply.Add((byte)(s.Drawn ? 1 : 0));
                        reply.AddRange(Encoding.ASCII.GetBytes(s.DrawTime.ToString("HHmmss")));
                        reply.AddRange(GameState.Bytes(ResultText(s), RESULT_LEN));
                        reply.AddRange(BitConverter.GetBytes(s.Reply.Length));
                        reply.AddRange(s.Reply);
                    }
                    break;
                case GET_GAME_WINNING:
                    Sale won = State.FindSale(BitConverter.ToInt32(data, 4));
                    if (won == null || won.User != u || won.Cancelled)
                        code = SaleError.InvalidTicket;
                    else if (!won.Drawn)
                        code = SaleError.NotDeclared;
                    else
                        reply.AddRange(BitConverter.GetBytes(won.Win));
                    break;
                case GET_BET_STATUS:
                    if (g == null)
                        code = SaleError.InvalidGame;
                    else
                        reply.Add((byte)(g.BetOpen ? 1 : 0));
                    break;
            }
            Send(c, tranType, code, reply.ToArray());
        }

        static Globals.lottery Lottery(Game g)
        {
            return new Globals.lottery
            {
                // The sixth byte is a blank, so the lobby's trimmed button name is the code.
                lt_code = GameState.Bytes(g.LtCode, 6), lt_name = GameState.Bytes(g.Name, 21), lt_type = GameState.Bytes(g.LtType.ToString(), 2),
                max_rate = g.Payouts.Values.DefaultIfEmpty(0).Max(), dr_type = GameState.Bytes(g.DrType.ToString(), 2),
                dr_day = GameState.Bytes("", 2), draw_st = GameState.Bytes("", 4), auto_ld = GameState.Bytes("", 2),
                is_paper = GameState.Bytes("", 2), codedisp = GameState.Bytes("", 2)
            };
        }

        /// <summary>A game's series are what its bets can be on (its payout keys), as many records as they need.</summary>
        static void Series(List<byte> reply, Game g)
        {
            List<string> keys = g.Payouts.Keys.ToList();
            int slen = Math.Max(1, keys.Select(k => k.Length).DefaultIfEmpty(1).Max());
            int per = TSERIES_LEN / slen;
            int nrec = (keys.Count + per - 1) / per;
            DateTime today = DateTime.Today;
            byte[] date = Client.StructureToByteArray(new Globals.b_date { day = (byte)today.Day, month = (byte)today.Month, year = (short)today.Year });
            reply.AddRange(BitConverter.GetBytes(nrec));
            for (int i = 0; i < nrec; i++)
            {
                List<string> part = keys.Skip(i * per).Take(per).ToList();
                reply.AddRange(Client.StructureToByteArray(new Globals.krdb_get_series
                {
                    lt_code = GameState.Bytes(g.LtCode, 6), fdate = date, ldate = date, ndigit = GameState.Bytes(slen.ToString(), 2),
                    pre_fix = GameState.Bytes("", 5), nsl1 = (short)part.Count, slen = GameState.Bytes(slen.ToString("00"), 2),
                    nclevel = GameState.Bytes("", 16), tseries = GameState.Bytes(string.Concat(part.Select(k => k.PadRight(slen))), TSERIES_LEN)
                }));
            }
        }

        /// <summary>The result as the client's history shows it: a roulette wheel's number, the wheels' numbers joined by '-', the Andar Bahar record.</summary>
        static string ResultText(Sale s)
        {
            if (!s.Drawn)
                return "";
            if (s.Result.Cards != null)
                return s.Result.Cards[0];
            if (s.Result.Numbers.Length == 1)
                return s.Result.Numbers[0].ToString("00");
            return string.Join("-", s.Result.Numbers);
        }
    }
}
