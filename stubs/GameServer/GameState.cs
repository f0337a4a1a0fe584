// Stands in for the game server's memory: users, games, sales, results and balances (shared by both ports).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServer
{
    public class Bet
    {
        public int Qty;                 // units of the game's mrp
        public int Tuple;               // roulette: how many numbers the spot covers
        public string Code = "";        // andar bahar: the spot's series code (first character decides)
        public int[] Numbers = new int[0]; // roulette: wheel * 37 + number; keno: the picked numbers
        public int Error;               // negative sale error code of this bet, 0 when accepted
        public double Win;
    }

    public class Sale
    {
        public int TranNo;
        public User User;
        public Game Game;
        public DateTime DrawTime;       // timer games: the draw sold; spin games: the spin
        public DateTime SaleTime;
        public List<Bet> Bets = new List<Bet>();
        public double Amount;           // money
        public double Win;
        public bool Drawn, Claimed, Cancelled;
        public DateTime ClaimTime;
        public Result Result;
        public byte[] Reply;            // the sale reply records, sent again by REPRINT
    }

    public class Result
    {
        public Game Game;
        public DateTime DrawTime;
        public int[] Numbers;           // roulette: one number per wheel; keno: the 20 balls
        public string[] Cards;          // andar bahar: the record texts, [0] = winning side + joker card
        public Client.ser_drresult_dtls[] Records;
    }

    public static class SaleError
    {
        // Index -code - 1 of Client.sale_err.
        public const int InvalidGame = -1, InvalidDrawTime = -2, BelowLimit = -3, AboveLimit = -4,
            LowBalance = -5, TimeMismatch = -6, BetClosed = -7, InvalidTicket = -8, Claimed = -9,
            NotDeclared = -10, NoCancel = -11;
    }

    public partial class GameState
    {
        public readonly object Sync = new object();   // lock it around every read or change
        public Settings Settings;
        public List<User> Users { get { return Settings.Users; } }
        public List<Category> Categories { get { return Settings.Categories; } }
        public List<Game> Games { get { return Settings.Games; } }
        public Dictionary<string, List<Sale>> Sales = new Dictionary<string, List<Sale>>();                         // by user id
        public Dictionary<string, Dictionary<DateTime, List<Result>>> Results = new Dictionary<string, Dictionary<DateTime, List<Result>>>(); // lt_code -> day -> draws in order
        int nextTranNo = 1001;
        readonly Random random = new Random();

        public GameState(Settings settings)
        {
            Settings = settings;
            foreach (User u in settings.Users)
                Sales[u.Id] = new List<Sale>();
        }

        public User User(string id) { return Users.FirstOrDefault(u => u.Id == id); }

        public Game Game(string ltCode) { return Settings.Game(ltCode); }

        public Sale FindSale(int tranNo)
        {
            return Sales.Values.SelectMany(l => l).FirstOrDefault(s => s.TranNo == tranNo);
        }

        /// <summary>Draw times of a timer game: every Interval seconds from midnight.</summary>
        public List<TimeSpan> DrawTimes(Game g)
        {
            List<TimeSpan> times = new List<TimeSpan>();
            for (int s = 0; s < 86400; s += g.Interval)
                times.Add(TimeSpan.FromSeconds(s));
            return times;
        }

        /// <summary>The first draw of a timer game after the given time.</summary>
        public DateTime NextDraw(Game g, DateTime now)
        {
            long secs = (long)now.TimeOfDay.TotalSeconds / g.Interval * g.Interval + g.Interval;
            return (secs >= 86400 ? now.Date.AddDays(1) : now.Date.AddSeconds(secs));
        }

        public List<Result> ResultsOn(Game g, DateTime day)
        {
            Dictionary<DateTime, List<Result>> byDay;
            List<Result> list;
            if (Results.TryGetValue(g.LtCode, out byDay) && byDay.TryGetValue(day.Date, out list))
                return list;
            return new List<Result>();
        }

        /// <summary>
        /// Checks and books a sale. Returns the sale, or null with every bet's Error (and error) set
        /// to the code that refused it.
        /// </summary>
        public Sale Sell(User u, string ltCode, string drTime, DateTime clientDate, List<Bet> bets, out int error)
        {
            DateTime now = DateTime.Now;
            Game g = Game(ltCode);
            error = 0;
            DateTime drawTime = now;
            if (g == null)
                error = SaleError.InvalidGame;
            else if (clientDate.Date != now.Date)
                error = SaleError.TimeMismatch;
            else if (!g.BetOpen)
                error = SaleError.BetClosed;
            else if (g.DrType == 'F')
            {
                drawTime = NextDraw(g, now);
                if (drawTime.ToString("HHmmss") != drTime)
                    error = SaleError.InvalidDrawTime;
            }
            double amount = 0;
            foreach (Bet b in bets)
            {
                b.Error = error;
                if (error != 0)
                    continue;
                double money = b.Qty * g.Mrp;
                double[] limit = Limit(g, u.Level, b);
                if (limit != null && money < limit[0])
                    b.Error = SaleError.BelowLimit;
                else if (limit != null && money > limit[1])
                    b.Error = SaleError.AboveLimit;
                amount += money;
            }
            if (error == 0)
                error = bets.Select(b => b.Error).FirstOrDefault(e => e != 0);
            if (error == 0 && amount > u.Balance)
            {
                error = SaleError.LowBalance;
                foreach (Bet b in bets)
                    b.Error = error;
            }
            if (error != 0)
                return null;
            Sale sale = new Sale { TranNo = nextTranNo++, User = u, Game = g, DrawTime = drawTime, SaleTime = now, Bets = bets, Amount = amount };
            u.TranBal += amount;
            Sales[u.Id].Add(sale);
            return sale;
        }

        static readonly int[] rouletteKinds = { 1, 2, 3, 4, 6, 12, 18 };

        static double[] Limit(Game g, int level, Bet b)
        {
            if (g.Limits.Count == 0)
                return null;
            double[][] row = g.Limits[Math.Min(Math.Max(level, 1), g.Limits.Count) - 1];
            int kind = g.LtType == 'R' ? Math.Max(0, Array.IndexOf(rouletteKinds, b.Tuple)) : 0;
            return row[Math.Min(kind, row.Length - 1)];
        }

        /// <summary>
        /// Draws a random result for the game at drawTime, settles the sales it decides (timer games:
        /// the sales of that draw; spin games: every sale not yet drawn), credits the winnings and
        /// keeps the result.
        /// </summary>
        public Result Draw(Game g, DateTime drawTime)
        {
            Result r = new Result { Game = g, DrawTime = drawTime };
            List<string> slnos = new List<string>();
            List<string> resnos = new List<string>();
            if (g.LtType == 'K')
            {
                r.Numbers = Enumerable.Range(1, 80).OrderBy(n => random.Next()).Take(20).ToArray();
                foreach (int n in r.Numbers)
                    slnos.Add(Slno(n));
            }
            else if (g.LtType == 'N')
            {
                List<string> deck = ("CDHS").SelectMany(s => "123456789TJQK".Select(k => "" + s + k)).OrderBy(c => random.Next()).ToList();
                string joker = deck[0];
                List<string> cards = new List<string>();
                char side = 'B';
                for (int i = 1; i < deck.Count; i++)
                {
                    side = side == 'A' ? 'B' : 'A';
                    cards.Add(side + deck[i] + " ");
                    if (deck[i][1] == joker[1])
                        break;
                }
                slnos.Add(side + joker + " ");
                slnos.AddRange(cards);
                r.Cards = slnos.ToArray();
            }
            else
            {
                r.Numbers = new int[g.Wheels];
                for (int w = 0; w < r.Numbers.Length; w++)
                {
                    r.Numbers[w] = random.Next(37);
                    slnos.Add(Slno(r.Numbers[w]));
                }
            }
            r.Records = new Client.ser_drresult_dtls[slnos.Count];
            for (int i = 0; i < slnos.Count; i++)
            {
                r.Records[i].slno = Bytes(slnos[i], 4);
                r.Records[i].prize_no = Bytes(" 0", 2);
                r.Records[i].res_no = Bytes((i + 1).ToString().PadLeft(4), 4);
                r.Records[i].t_no = Bytes(drawTime.ToString("yyMMddHH"), 8);
            }
            foreach (Sale s in Sales.Values.SelectMany(l => l))
            {
                if (s.Game != g || s.Drawn || s.Cancelled || (g.DrType == 'F' && s.DrawTime != drawTime))
                    continue;
                s.Drawn = true;
                s.Result = r;
                if (g.DrType != 'F')
                    s.DrawTime = drawTime;
                s.Win = 0;
                foreach (Bet b in s.Bets)
                {
                    b.Win = b.Qty * g.Mrp * Payout(g, b, r);
                    s.Win += b.Win;
                }
                s.User.TranBal -= s.Win;
            }
            Dictionary<DateTime, List<Result>> byDay;
            if (!Results.TryGetValue(g.LtCode, out byDay))
                Results[g.LtCode] = byDay = new Dictionary<DateTime, List<Result>>();
            if (!byDay.ContainsKey(drawTime.Date))
                byDay[drawTime.Date] = new List<Result>();
            byDay[drawTime.Date].Add(r);
            return r;
        }

        /// <summary>The multiplier a bet earns on a result, 0 when it loses.</summary>
        public static double Payout(Game g, Bet b, Result r)
        {
            string key = null;
            if (g.LtType == 'K')
                key = b.Numbers.Length + "/" + b.Numbers.Count(n => r.Numbers.Contains(n));
            else if (g.LtType == 'N')
            {
                string win = r.Cards[0];
                char c = b.Code.Length > 0 ? b.Code[0] : ' ';
                char rank = win[2];
                char color = win[1] == 'D' || win[1] == 'H' ? 'r' : 'b';
                char size = rank == '7' ? 'o' : "123456".IndexOf(rank) >= 0 ? 's' : 'l';
                if (c == win[0] || c == win[1] || c == color || c == size || c == rank)
                    key = c.ToString();
            }
            else if (b.Numbers.Any(n => n / 37 < r.Numbers.Length && r.Numbers[n / 37] == n % 37))
                key = b.Tuple.ToString();
            double m;
            return key != null && g.Payouts.TryGetValue(key, out m) ? m : 0;
        }

        /// <summary>Roulette and keno numbers as the client reads them: " 05 ", zero "00".</summary>
        public static string Slno(int n)
        {
            return (" " + n.ToString("00")).PadRight(4);
        }

        public static byte[] Bytes(string s, int len)
        {
            byte[] b = Enumerable.Repeat((byte)' ', len).ToArray();
            byte[] src = Encoding.ASCII.GetBytes(s);
            Array.Copy(src, b, Math.Min(len, src.Length));
            return b;
        }
    }
}
