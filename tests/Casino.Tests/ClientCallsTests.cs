/*
 * Plays Khiladi tables against the test server, then sends Connectivity requests by name. Each
 * test checks the request's effect on a file, on Globals, on the server's state or on the returned
 * text. Played puts one 10 chip on 17 and waits for the server's transaction id before the request
 * under test runs. Each test disposes its session, and the browser test restores the PATH and game
 * index it changes.
 */
using UnityEngine;
using Xunit;

/// <summary>Client's calls that no screen makes, sent as `send Connectivity …` on the Khiladi spin table.</summary>
[Collection("Engine")]
public class ClientCallsTests
{
    // Opens a Khiladi game from the lobby and plays 10 on number 17: on the spin game by Play, on
    // the timer game by the submit at 5 s.
    static TestSession Played(int port, string game = "khiladiRouletteSpin")
    {
        TestSession s = KhiladiTests.Table(port, game);
        Engine.Execute("down Chip10");
        Engine.Execute("click 1,17");
        Engine.Execute("click PlayButton");
        // Steps up to 1000 frames, sleeping 5 ms between them, until the sale's transaction id
        // arrives; the assertion fails if it never does.
        for (int i = 0; i < 1000 && Client.clientObj.trans_id == 0; i++, Thread.Sleep(5))
            Engine.Step(0.05f);
        Assert.NotEqual(0, Client.clientObj.trans_id);
        return s;
    }

    [Fact]
    public void RetailSaleWritesTheTicketCompletesAndReprintMarksItDuplicate()
    {
        string ticket = Path.Combine(Application.persistentDataPath, "Ticket");
        // Deleted first so that the wait below can only see this sale's ticket.
        File.Delete(ticket);
        using var s = KhiladiTests.Table(29951, user: "ticket");
        Engine.Execute("down Chip10");
        Engine.Execute("click 1,17");
        Engine.Execute("click 1,0");
        Engine.Execute("click PlayButton");
        Assert.True(TestSession.StepUntil(() => File.Exists(ticket)));
        // Two bets of 10, on 17 and on 0 (printed as 00), take 20 from the 5000 balance.
        Assert.Equal(20, Globals.tran_bal);
        Assert.Equal(4980, Globals.UserMoney);
        Assert.Single(Globals.listHistory);
        string printed = File.ReadAllText(ticket);
        Assert.Contains("Player Name :- ticket", printed);
        Assert.Equal(new[] { "   17 *   10 ", "   00 *   10 " }, File.ReadAllLines(ticket).Where(line => line.EndsWith("*   10 ")));
        Assert.Contains("N*" + Client.clientObj.trans_id + "*", printed);
        Assert.DoesNotContain("*Duplicate Copy", printed);

        Engine.Execute("send Connectivity ReprintTicketRequest");
        Assert.True(TestSession.StepUntil(() => File.ReadAllText(ticket).Contains("*Duplicate Copy")));
    }

    [Fact]
    public void CancelRefundsTheLastSaleBeforeItsDraw()
    {
        using var s = Played(29955, "khiladiRouletteTimer");
        // Set to -1 as a sentinel, so the poll passes only once Get_Sale has set it to 0.
        Globals.tran_bal = -1;
        Engine.Execute("send Connectivity CancelTranRequest");
        Assert.True(SpinWait.SpinUntil(() => { KRDB.objKrdb.Get_Sale(); return Globals.tran_bal == 0; }, 2000));
    }

    [Fact]
    public void BrowserRequestOpensTheReportPageWithPlayerAndNsec()
    {
        using var s = Played(29957);
        string bin = Path.Combine(Path.GetTempPath(), "casino-browser-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(bin);
        // A shell script named firefox, put first on PATH, writes the arguments it is launched
        // with to the file "opened".
        File.WriteAllText(Path.Combine(bin, "firefox"), "#!/bin/sh\necho \"$@\" > " + bin + "/opened\n");
        File.SetUnixFileMode(Path.Combine(bin, "firefox"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        string path = Environment.GetEnvironmentVariable("PATH");
        int index = Globals.m_gameIndex;
        try
        {
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Globals.m_gameIndex = 2;
            Engine.Execute("send Connectivity setbrowserReq");
            Assert.True(TestSession.StepUntil(() => File.Exists(Path.Combine(bin, "opened"))));
            // Expects the report link with its dots escaped, followed by the player id and a
            // ten-digit nsec.
            Assert.Matches("^" + Globals.ReportLink.Replace(".", "\\.") + "play\\?playerId=1001&&nsec=[0-9]{10}", File.ReadAllText(Path.Combine(bin, "opened")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            Globals.m_gameIndex = index;
            Directory.Delete(bin, true);
        }
    }

    [Fact]
    public void KeepAliveAndStartBetReachTheServer()
    {
        using var s = Played(29959);
        GameServer.Game game = s.Server.State.Game("KERO");
        // Closed first, so only Start_Bet can have opened it again.
        game.BetOpen = false;
        Engine.Execute("send Connectivity Start_Bet");
        Assert.True(SpinWait.SpinUntil(() => game.BetOpen, 2000));
        Assert.True(KRDB.objKrdb.Get_Bet_Status());

        Assert.Equal("Connectivity.Send_Null_Request returned true", Engine.Execute("send Connectivity Send_Null_Request"));
        s.Server.Stop();
        // After the server stops, the keep-alive request is polled for up to 2 s until it fails.
        SpinWait.SpinUntil(() => Engine.Execute("send Connectivity Send_Null_Request").EndsWith("false"), 2000);
        Assert.EndsWith("returned false", Engine.Execute("send Connectivity Send_Null_Request"));
    }
}
