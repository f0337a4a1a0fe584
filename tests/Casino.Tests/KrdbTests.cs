/*
 * Calls KRDB's fetch methods directly after a real login and checks what they leave in Globals
 * against the server's settings and state. At logs in, picks the menu holding the game code, loads
 * that menu's games with Get_Games and sets CurrentGameNumber to the game's index, which the later
 * KRDB calls read. Sell puts a single spot into WriteDataDictionry, submits it through Client and
 * polls the server's sale list until the new sale appears. The server's state is read and changed
 * inside lock(Sync).
 */
using System.Diagnostics;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>KRDB on "Connectivity" against the stand-in server's KRDB port, on loopback ports 29801-29820.</summary>
[Collection("Engine")]
public class KrdbTests
{
    /// <summary>
    /// Reads the first five bytes as ASCII and trims, so a four-letter code such as KERF comes back
    /// without its padding.
    /// </summary>
    static string Code(byte[] ltCode) => Encoding.ASCII.GetString(ltCode, 0, 5).Trim();

    // Logs in (the login fetches the menu and the money), then picks the game as the lobby does.
    static TestSession At(int port, string ltCode, Action<GameServer.Settings> edit = null)
    {
        // The login flag and game number are reset because Globals keeps them from earlier tests.
        Globals.isLoggedIn = false;
        Globals.CurrentGameNumber = -1;
        TestSession s = new TestSession(port, port + 1, edit);
        s.LogIn("demo", "1234");
        // First throws if no menu lists the code.
        Globals.game_menu menu = Globals.MenuItems.First(m => m.menuitems.Any(i => Code(i.lt_code) == ltCode));
        KRDB.objKrdb.Get_Games(menu);
        Globals.CurrentGameNumber = menu.menuitems.FindIndex(i => Code(i.lt_code) == ltCode);
        return s;
    }

    // One roulette spot sold through Client.Submit_Data, as a table's Play sends it; returns the booked sale.
    static GameServer.Sale Sell(TestSession s, string spot, int amount)
    {
        List<GameServer.Sale> sales = s.Server.State.Sales["demo"];
        // The count is taken before submitting, so any sale past it is the new one.
        int before;
        lock (s.Server.State.Sync)
            before = sales.Count;
        Globals.WriteDataDictionry.Clear();
        Globals.WriteDataDictionry[spot] = amount.ToString();
        Client.clientObj.Submit_Data(new GameObject("Table"));
        // Polls every 10 ms for up to 5 s, then gives up with a TimeoutException.
        for (Stopwatch clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 5000; Thread.Sleep(10))
            lock (s.Server.State.Sync)
                if (sales.Count > before)
                    return sales.Last();
        throw new TimeoutException("sale not booked");
    }

    [Fact]
    public void GamesFollowTheMenuWithTheirDrawTimes()
    {
        using TestSession s = At(29803, "KERF");
        // GameList keeps the menu's order.
        Assert.Equal(Globals.MenuItems[0].menuitems.Select(i => Code(i.lt_code)), Globals.GameList.Select(g => Code(g.lt_code)));
        Assert.Equal("KERF", Encoding.ASCII.GetString(Globals.GameList[0].lt_code).Trim());
        // KERF draws every 60 s from midnight; KERO spins have no draw times.
        Assert.Equal("000100", Encoding.ASCII.GetString(Enumerable.Range(0, 6).Select(k => Globals.DrawTimeArray3D[0, 1, k]).ToArray()));
        Assert.Equal(0, Globals.DrawTimeArray3D[1, 0, 0]);
    }

    [Fact]
    public void LevelLimitsLeaveUnusedColumnsBlank()
    {
        using TestSession s = At(29805, "FABF", settings => settings.Game("FABF").Limits.Add(new[] { new[] { 20.0, 900.0 } }));
        // Two levels: the game's own and the added one of 20 to 900.
        KRDB.objKrdb.Get_Level_Limit();
        Assert.Equal(2, Globals.NumberOfLevels);
        // Level 0 fills five columns and leaves the last two as empty strings; level 1 fills only
        // its first.
        Assert.Equal(new[] { "10", "10", "10", "10", "10", "", "" }, Globals.limit[0].ld0);
        Assert.Equal("5000", Globals.limit[0].ld1[4]);
        Assert.Equal(("20", "900", ""), (Globals.limit[1].ld0[0], Globals.limit[1].ld1[0], Globals.limit[1].ld0[1]));
    }

    [Fact]
    public void PayoutSchemeSetsRoulettePaysAndEachGamesMrp()
    {
        using TestSession s = At(29809, "KERF", settings => { settings.Game("KERF").Mrp = 2; settings.Game("KENF").Mrp = 5; });
        KRDB.objKrdb.Get_Payout_Scheme();
        // KERF's scheme sets the roulette pays and takes its mrp of 2 as RouletteMrp.
        Assert.Equal((36f, 18f, 3f, 2f, 2f), (Globals.RSinglePay, Globals.RDoublePay, Globals.RDuoDecuplePay, Globals.ROctoDecuplePay, Globals.RouletteMrp));
        // A keno scheme sets only the keno mrp: its "1/1" and the like are no roulette pays.
        KRDB.objKrdb.Get_Games(Globals.MenuItems[2]);
        Globals.CurrentGameNumber = 0;
        KRDB.objKrdb.Get_Payout_Scheme();
        Assert.Equal((5f, 36f, 2f), (Globals.KenoMrp, Globals.RSinglePay, Globals.RouletteMrp));
    }

    [Fact]
    public void SeriesListEveryCodeTheGameTakes()
    {
        using TestSession s = At(29811, "KENF");
        KRDB.objKrdb.Get_Series();
        // The keno keys fill two series records, read one after the other.
        Assert.Equal(("1/1", "10/10"), (Globals.GetGameSeriesList.First(), Globals.GetGameSeriesList.Last()));
    }

    [Fact]
    public void ResultsOfTheDayFillDrawResultList()
    {
        using TestSession s = At(29813, "E8RF", settings => settings.Game("E8RF").Interval = 86400);
        GameServer.Game g = s.Server.State.Game("E8RF");
        GameServer.Result last;
        lock (s.Server.State.Sync)
        {
            // One draw a day keeps the server's own draws out of the way, and the test draws at
            // 1:00 and 2:00 itself.
            s.Server.State.Draw(g, DateTime.Today.AddHours(1));
            last = s.Server.State.Draw(g, DateTime.Today.AddHours(2));
        }
        KRDB.objKrdb.Get_Results();
        // Two draws fill 16 rows; row 15 is the eighth record of the 2:00 draw, with draw time
        // 020000 and res_no 8.
        Assert.Equal(16, Globals.DrawResultList.Count);
        Globals.krdb_getResults row = Globals.DrawResultList[15];
        Assert.Equal("020000", Encoding.ASCII.GetString(row.draw_time));
        Assert.Equal(last.Records[7].slno, row.slno);
        Assert.Equal(8, int.Parse(Encoding.ASCII.GetString(row.res_no)));
    }

    [Fact]
    public void SaleFillsMoneyAndHistoryOfTheGame()
    {
        using TestSession s = At(29815, "KERO");
        KRDB.objKrdb.Get_Payout_Scheme();
        GameServer.Sale sale = Sell(s, "2,17-20", 10);
        Globals.listHistory.Clear();
        KRDB.objKrdb.Get_Sale();
        Globals.history_struct entry = Assert.Single(Globals.listHistory);
        lock (s.Server.State.Sync)
        {
            // tran_bal is the stake minus the win, and UserMoney is 5000 minus tran_bal; with no
            // win they are 10 and 4990.
            Assert.Equal(Globals.get2Decimal(10 - sale.Win), Globals.tran_bal);
            Assert.Equal(5000 - Globals.tran_bal, Globals.UserMoney);
            Assert.Equal((sale.TranNo.ToString(), "10", sale.Win.ToString()), (entry.trans_id, entry.total_bet, entry.total_win));
            Assert.Equal((sale.DrawTime.ToString("HH:mm:ss"), sale.Result.Numbers[0].ToString("00")), (entry.play_draw, entry.result));
        }
        // The closing balance is 4990 plus the win; the 17-20 split is stored as one tuple of 2
        // numbers, followed by -1.
        Assert.Equal(("5000", (4990 + sale.Win).ToString()), (entry.open_bal, entry.close_bal));
        Assert.Equal((1, 2, 17, 20, -1), (entry.nooftupple, entry.tupple[0], entry.nballs[0, 0], entry.nballs[0, 1], entry.nballs[0, 2]));
    }

    [Fact]
    public void GameWinningIsTheWinOfTheSaleWhoseNumberCameUp()
    {
        // One draw a day (midnight), drawn by the test: zero, 1-18 and 19-36 each sold apart, so
        // whatever the number, exactly one of the three wins.
        using TestSession s = At(29817, "KERF", settings => settings.Game("KERF").Interval = 86400);
        KRDB.objKrdb.Get_Payout_Scheme();
        Globals.timeLastDraw = DateTime.Today;
        GameServer.Sale zero = Sell(s, "1,0", 10);
        GameServer.Sale low = Sell(s, "18," + string.Join("-", Enumerable.Range(1, 18)), 10);
        GameServer.Sale high = Sell(s, "18," + string.Join("-", Enumerable.Range(19, 18)), 10);
        // Drawing at the first sale's DrawTime settles the three sales.
        lock (s.Server.State.Sync)
            s.Server.State.Draw(s.Server.State.Game("KERF"), zero.DrawTime);
        double[] wins = { zero.Win, low.Win, high.Win };
        Assert.Single(wins, w => w > 0);
        // GetGameWinning, looked up by transaction number, must give each sale its own win, 0 for
        // the two that lost.
        Assert.Equal(wins, new[] { zero, low, high }.Select(sale => KRDB.objKrdb.GetGameWinning(sale.TranNo)));
    }

    [Fact]
    public void PlayerLevelAndBetStatusFollowTheServer()
    {
        using TestSession s = At(29819, "KERO");
        // Bets are open at first; after the server's level and bet flag change, Get_Player_Level
        // reads 3 and Get_Bet_Status false.
        Assert.True(KRDB.objKrdb.Get_Bet_Status());
        lock (s.Server.State.Sync)
        {
            s.Server.State.User("demo").Level = 3;
            s.Server.State.Game("KERO").BetOpen = false;
        }
        KRDB.objKrdb.Get_Player_Level();
        Assert.Equal(3, Globals.currentGameLevel);
        Assert.False(KRDB.objKrdb.Get_Bet_Status());
    }
}
