// Stands in for the game server's configuration: reads the plain-text GameServer.settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    public class User
    {
        public string Id;
        public string Password;
        public char LoginType;          // letter the login reply carries ('E', 'R', 'W' ...)
        public uint OutletId;
        public double CreditLimit;      // the client's MaxDebitBalance
        public bool ChangePassword;     // login asks for a new password while set
        public double TranBal;          // sales minus winnings so far; balance = CreditLimit - TranBal
        public int Level = 1;           // player level (SET_PLAYER_LEVEL)
        public double Balance { get { return CreditLimit - TranBal; } }
    }

    public class Game
    {
        public string LtCode;           // four characters
        public char LtType;             // 'R' roulette, 'N' andar bahar, 'K' keno
        public char DrType;             // 'F' timer, 'O' spin
        public short TotalNo;           // 37 single wheel, 111 three wheels, 296 eight wheels, 80 keno
        public short Combination;       // the client's NumberOfButtons
        public int Interval;            // seconds between timer draws (draws at every multiple since midnight)
        public double Mrp;              // money per unit of qty
        public string Name;
        public string Category;
        // limits[level - 1][kind] = (min, max) in money; kind: roulette by tuple 1,2,3,4,6,12,18 -> 0..6, others 0
        public List<double[][]> Limits = new List<double[][]>();
        // roulette: tuple count; andar bahar: spot code character; keno: "spots/hits"
        public Dictionary<string, double> Payouts = new Dictionary<string, double>();
        public bool BetOpen = true;     // BET_STARTSTOP
        public int Wheels { get { return LtType == 'R' ? TotalNo / 37 : 1; } }
    }

    public class Category
    {
        public string Name;
        public List<Game> Games = new List<Game>();
    }

    public class Settings
    {
        public string Welcome = "";
        public short MajorVer, MinorVer;
        public int ClientPort = 9751, KrdbPort = 9752;
        public List<User> Users = new List<User>();
        public List<Category> Categories = new List<Category>();
        public List<Game> Games = new List<Game>();

        public static Settings Load(string path)
        {
            Settings s = new Settings();
            Category category = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#')
                    continue;
                string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                switch (w[0])
                {
                    case "welcome":
                        s.Welcome = line.Substring(line.IndexOf(' ') + 1).Trim();
                        break;
                    case "version":
                        s.MajorVer = short.Parse(w[1]);
                        s.MinorVer = short.Parse(w[2]);
                        break;
                    case "ports":
                        s.ClientPort = int.Parse(w[1]);
                        s.KrdbPort = int.Parse(w[2]);
                        break;
                    case "user":
                        s.Users.Add(new User
                        {
                            Id = w[1], Password = w[2], LoginType = w[3][0], OutletId = uint.Parse(w[4]),
                            CreditLimit = Num(w[5]), ChangePassword = w[6] == "1"
                        });
                        break;
                    case "category":
                        category = new Category { Name = line.Substring(9).Trim() };
                        s.Categories.Add(category);
                        break;
                    case "game":
                        Game g = new Game
                        {
                            LtCode = w[1], LtType = w[2][0], DrType = w[3][0], TotalNo = short.Parse(w[4]),
                            Combination = short.Parse(w[5]), Interval = int.Parse(w[6]), Mrp = Num(w[7]),
                            Name = string.Join(" ", w.Skip(8)), Category = category.Name
                        };
                        category.Games.Add(g);
                        s.Games.Add(g);
                        break;
                    case "limit":
                        Game lg = s.Game(w[1]);
                        int level = int.Parse(w[2]);
                        while (lg.Limits.Count < level)
                            lg.Limits.Add(null);
                        lg.Limits[level - 1] = w.Skip(3).Select(p => p.Split('-').Select(Num).ToArray()).ToArray();
                        break;
                    case "payout":
                        Game pg = s.Game(w[1]);
                        foreach (string p in w.Skip(2))
                            pg.Payouts[p.Substring(0, p.IndexOf('='))] = Num(p.Substring(p.IndexOf('=') + 1));
                        break;
                }
            }
            return s;
        }

        public Game Game(string ltCode)
        {
            return Games.FirstOrDefault(g => g.LtCode == ltCode.Trim());
        }

        static double Num(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
