/*
 * Exercises Client's sale, claim and broadcast handling against the in-process server without
 * going through the lobby. Choose fills Globals as the lobby and KRDB would for one game taken
 * from the server's settings. AtKhiladiTable logs in with one KERF draw a day, loads KhiladiER,
 * writes bets straight into BetButtonDictionary and sends Play to the game holder, so each test
 * begins right after a submission. Waits use StepUntil, and the asserts after it do the checking.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The real Client against the in-process stand-in server, on loopback ports 23711-23722.</summary>
[Collection("Engine")]
public class ProtocolTests
{
    /// <summary>
    /// Returns an empty string when no box is up, so wait conditions can compare without a null
    /// check.
    /// </summary>
    static string Message() => MessageBox.instance == null ? "" : MessageBox.instance.GetComponent<MsgBoxScript>().messageText.text;

    static TestSession LoggedIn(int port, Action<GameServer.Settings> edit = null)
    {
        // The login flag and any message box left by an earlier test are cleared first.
        Globals.isLoggedIn = false;
        MessageBox.instance = null;
        TestSession s = new TestSession(port, port + 1, edit);
        s.LogIn("demo", "1234");
        return s;
    }

    // What the lobby and KRDB set before a game opens: the game, its limits, draw times and money.
    static void Choose(TestSession s, string ltCode)
    {
        GameServer.Game g = s.Server.State.Game(ltCode);
        Globals.GameList = new[]
        {
            new Globals.lottery
            {
                // The code takes six bytes, the name is padded or cut to 21, and each type byte is
                // followed by a zero.
                lt_code = GameServer.GameState.Bytes(g.LtCode, 6),
                lt_name = Encoding.ASCII.GetBytes(g.Name.PadRight(21).Substring(0, 21)),
                lt_type = new[] { (byte)g.LtType, (byte)0 },
                dr_type = new[] { (byte)g.DrType, (byte)0 }
            }
        };
        Globals.CurrentGameNumber = 0;
        Globals.E8Rollete = false;
        Globals.NumberOfButtons = g.Combination;
        Globals.RouletteMrp = (float)g.Mrp;
        // Level 0's pairs give ld0 the lower and ld1 the upper limits, e.g. {5, 10} gives "5" and
        // "10".
        Globals.limit = new[] { new Globals.olet_lmt { ld0 = g.Limits[0].Select(l => l[0].ToString()).ToArray(), ld1 = g.Limits[0].Select(l => l[1].ToString()).ToArray() } };
        // One draw time of six '0' characters, midnight as HHmmss, which is why the sale test
        // expects a play_draw of 00:00:00.
        Globals.DrawTimeArray = new byte[1, 6];
        for (int i = 0; i < 6; i++)
            Globals.DrawTimeArray[0, i] = (byte)'0';
        Globals.MaxDebitBalance = s.Server.State.User("demo").CreditLimit;
        Globals.tran_bal = 0;
        Globals.listHistory.Clear();
        Globals.DrawResultList.Clear();
        Client.blockresult = false;
    }

    // The Khiladi timer table with one draw a day (midnight), so no draw falls inside the test.
    static TestSession AtKhiladiTable(int port, Dictionary<string, float> bets)
    {
        TestSession s = LoggedIn(port, settings => settings.Game("KERF").Interval = 86400);
        Choose(s, "KERF");
        SceneManager.LoadScene("KhiladiER");
        Engine.Step();
        foreach (var bet in bets)
            KERMainScript.BetButtonDictionary[bet.Key] = bet.Value;
        // The dictionary was written directly, so the total is recomputed before Play.
        KERMainScript.UpdateTotalBet();
        Engine.Execute("send KERGAMEHOLDER Play");
        return s;
    }

    [Fact]
    public void KhiladiSaleAddsHistoryAndLowersBalance()
    {
        using TestSession s = AtKhiladiTable(23715, new Dictionary<string, float> { { "1,17", 10 }, { "2,17-20", 20 } });
        TestSession.StepUntil(() => Globals.listHistory.Count > 0);
        Globals.history_struct entry = Assert.Single(Globals.listHistory);
        // 10 plus 20 makes 30, leaving 4970 of 5000; row 1 of nballs is the split, 17 and 20
        // followed by -1.
        Assert.Equal("30", entry.total_bet);
        Assert.Equal("00:00:00", entry.play_draw);
        Assert.Equal(new[] { 17, 20, -1 }, new[] { entry.nballs[1, 0], entry.nballs[1, 1], entry.nballs[1, 2] });
        Assert.Equal(4970, Globals.UserMoney);
        lock (s.Server.State.Sync)
            Assert.Equal(entry.trans_id, s.Server.State.Sales["demo"].Single().TranNo.ToString());
        // The same transaction number shows on the table.
        Assert.Equal(entry.trans_id, GameObject.Find("HandIDText").GetComponent<Text>().text);
    }

    [Fact]
    public void RefusedSaleShowsItsErrorAndClearsTheBoard()
    {
        using TestSession s = AtKhiladiTable(23717, new Dictionary<string, float> { { "1,17", 2000 } });
        // 2000 on one number is refused by the server; the board clears, no history is added and
        // no sale is booked.
        TestSession.StepUntil(() => KERMainScript.BetButtonDictionary.Count == 0);
        Assert.Equal("Bet Above Maximum Limit", Message());
        Assert.Equal(0f, Globals.TotalBet);
        Assert.Empty(Globals.listHistory);
        lock (s.Server.State.Sync)
            Assert.Empty(s.Server.State.Sales["demo"]);
    }

    [Fact]
    public void ClaimPaysOnceThenReportsTheClaim()
    {
        using TestSession s = AtKhiladiTable(23721, new Dictionary<string, float> { { "1,17", 10 } });
        TestSession.StepUntil(() => Globals.listHistory.Count > 0);
        GameServer.Sale sale;
        lock (s.Server.State.Sync)
        {
            sale = s.Server.State.Sales["demo"].Single();
            // The sale's draw is made and broadcast inside the lock, so the claim has a result to
            // pay on.
            s.Server.Broadcast(s.Server.State.Draw(sale.Game, sale.DrawTime));
        }
        // The expected text depends on whether the drawn number won.
        string paid = sale.Win > 0 ? "Winning Amount Is " + sale.Win : "No Gain ! Better Luck Next Time !!";
        Client.clientObj.WinningClaimRequest((uint)sale.TranNo);
        TestSession.StepUntil(() => Message() == paid);
        Assert.Equal(paid, Message());
        // A second claim of the same ticket is answered as already redeemed.
        Client.clientObj.WinningClaimRequest((uint)sale.TranNo);
        TestSession.StepUntil(() => Message().StartsWith("Ticket Alread redeem"));
        Assert.StartsWith("Ticket Alread redeem", Message());
    }

    [Fact]
    public void BroadcastFillsDrawResultList()
    {
        using TestSession s = LoggedIn(23719, settings => settings.Game("KERF").Interval = 1);
        // A one-second interval makes the server draw and broadcast during the wait.
        Choose(s, "KERF");
        TestSession.StepUntil(() => Globals.DrawResultList.Count > 0);
        Globals.krdb_getResults row = Globals.DrawResultList[0];
        GameServer.Game g = s.Server.State.Game("KERF");
        // The first row must match one of today's results by draw time and first record serial.
        lock (s.Server.State.Sync)
            Assert.Contains(s.Server.State.ResultsOn(g, DateTime.Today), r =>
                r.DrawTime.ToString("HHmmss") == Encoding.ASCII.GetString(row.draw_time) && r.Records[0].slno.SequenceEqual(row.slno));
    }
}
