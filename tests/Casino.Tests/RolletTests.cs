/*
 * Drives the 8-wheel and 3-wheel roulette tables reached through the Wheel Roulette category:
 * stakes per wheel, limits, undo and clear, wheel toggles, delete mode, results and their grid,
 * last bet and double-up, auto spin, timers, history and exit. Table logs in, clears the last-bet
 * lists and chip value that Globals keeps from earlier tests, and opens the game; Bet picks a chip
 * and clicks spots; PlayRound waits out a whole round. Total counts a spot once per active wheel,
 * so one chip of 10 makes 80 on the 8-wheel table and 30 on the 3-wheel table.
 */
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The 8-wheel and 3-wheel roulette tables opened from the lobby, against the stand-in server on ports 24611-24650.</summary>
[Collection("Engine")]
public class RolletTests
{
    /// <summary>
    /// One spot covering the 18 odd numbers, so a chip on it is a single bet per wheel, unlike the
    /// Odd button, which puts a chip on each odd number.
    /// </summary>
    const string Odd = "18,1-3-5-7-9-11-13-15-17-19-21-23-25-27-29-31-33-35";
    static float Total => Globals.TotalBet;
    /// <summary>
    /// The null-conditional gives null when no message box is open.
    /// </summary>
    static string Message() => GameObject.Find("MsgBox(Clone)")?.GetComponent<MsgBoxScript>().messageText.text;
    /// <summary>
    /// Reads the amount on the chip of the given spot; null when the spot has no chip.
    /// </summary>
    static string Chip(string spot) => GameObject.Find("RolletGameHolder/Table/" + spot + "/Chip(Clone)/Amount")?.GetComponent<Text>().text;
    static GameObject Find(string path) => GameObject.Find("RolletGameHolder/" + path);
    static bool On(string path) => Find(path) != null;
    static bool Interactable(string button) => Find(button).GetComponent<Selectable>().interactable;
    static float Y(string path) => Find(path).transform.localPosition.y;

    // Frames of 50 ms game time while the real clock lets the server answer, until done.
    static void Until(Func<bool> done, int ms = 10000)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < ms)
        {
            Thread.Sleep(2);
            Engine.Step(0.05f);
        }
        // The condition is asserted once more after the loop, so running out of time fails the
        // test.
        Assert.True(done());
    }

    static TestSession Table(int port, string game = "8WheelRolletSpin", Action<GameServer.Settings> edit = null)
    {
        TestSession s = new TestSession(port, port + 1, edit);
        s.LogIn("demo", "1234");
        // Last bets, chip count and chip value are static, so they are cleared for each table.
        Globals.lastBetbuttons.Clear();
        Globals.lastBetAmount.Clear();
        Globals.ChipCount = 0;
        Globals.CURRENT_CHIP_VALUE = 0;
        Engine.Step();
        Engine.Execute("click Wheel Roulette");
        Engine.Execute("click " + game);
        Engine.Advance(0.2f);
        // Names starting with 3 open the 3Rollete scene, the rest 8Rollete.
        Assert.Equal(game.StartsWith("3") ? "3Rollete" : "8Rollete", SceneManager.GetActiveScene().name);
        return s;
    }

    static void Bet(int chip, params string[] spots)
    {
        Engine.Execute("click Chip" + chip);
        foreach (string spot in spots)
            Engine.Execute("click " + spot);
    }

    static int Sales(TestSession s)
    {
        lock (s.Server.State.Sync)
            return s.Server.State.Sales["demo"].Count;
    }

    // Plays and waits until the round has been shown and the table is ready again.
    static void PlayRound(TestSession s)
    {
        int sales = Sales(s);
        Engine.Execute("click Play");
        // A round is over when a new sale is booked, the total is back to 0 and the first wheel
        // toggle can be used again.
        Until(() => Sales(s) > sales && Total == 0 && Interactable("Wheels/0"));
    }

    [Fact]
    public void ChipPanelRisesAndTheChosenChipClosesIt()
    {
        using TestSession s = Table(24611);
        Engine.Execute("click ChipPanelButton");
        Engine.Advance(1);
        // The third argument rounds both positions to one decimal place before comparing.
        Assert.Equal(-200f, Y("ChipPanel"), 1);
        Engine.Execute("click Chip100");
        Engine.Advance(1);
        Assert.Equal(100, Globals.CURRENT_CHIP_VALUE);
        Assert.Equal("100", Find("ChipPanelButton/ChipValue").GetComponent<TMP_Text>().text);
        Assert.Equal(-1021.04f, Y("ChipPanel"), 1);
    }

    [Fact]
    public void BetCountsOnEveryWheelAndRightClickTakesItOff()
    {
        using TestSession s = Table(24613);
        // Two chips of 10 on 17 and one on the 17-20 split make 30 per wheel, 240 on eight wheels,
        // leaving 4760.
        Bet(10, "1,17", "1,17", "2,17-20");
        Assert.Equal("20", Chip("1,17"));
        Assert.Equal(240, Total);
        Assert.Equal(4760.0, Globals.UserMoney);
        // Right click takes one chip off each spot: 17 drops to 10 and the split is cleared, 80 in
        // all.
        Engine.Execute("rclick 1,17");
        Engine.Execute("rclick 2,17-20");
        Assert.Equal("10", Chip("1,17"));
        Assert.Null(Chip("2,17-20"));
        Assert.Equal(80, Total);
    }

    [Fact]
    public void SpotKeepsToItsLimits()
    {
        using TestSession s = Table(24615);
        // Without a chosen chip the stake is raised to the lower limit of 1.
        Engine.Execute("click 1,5");
        Assert.Equal("LOWER LIMIT IS-1", Message());
        Assert.Equal("1", Chip("1,5"));
        // Space leaves a single wheel active, as in the wheel toggle test, so from here each stake
        // counts once.
        Engine.Execute("key Space");
        Engine.Step();
        // The third 500 would make 1500 on 17, so it is refused at the upper limit of 1000.
        Bet(500, "1,17", "1,17", "1,17");
        Assert.Equal("UPPER LIMIT IS-1000", Message());
        Assert.Equal("1000", Chip("1,17"));
        // 1 + 1000 plus three more 1000s make 4001; the fourth would pass the 5000 balance and is
        // refused.
        Bet(1000, "1,18", "1,19", "1,20", "1,21");
        Assert.Equal("LOW BALANCE-", Message());
        Assert.Equal(4001, Total);
    }

    [Fact]
    public void UndoTakesBackTheLastChipThenEmptiesTheTable()
    {
        using TestSession s = Table(24617);
        // Undo goes back one click at a time: first the chip on 5, leaving 80 for 17 on eight
        // wheels, then 17.
        Bet(10, "1,17", "1,5");
        Engine.Execute("click Undo");
        Assert.Null(Chip("1,5"));
        Assert.Equal(80, Total);
        Engine.Execute("click Undo");
        Assert.Null(Chip("1,17"));
        Assert.Equal(0, Total);
        Engine.Execute("click Undo");
        Assert.Equal("Frist Insert Bet Then Undo It.", Message());
    }

    [Fact]
    public void ClearTakesEveryChip()
    {
        using TestSession s = Table(24619);
        Bet(10, "1,17", Odd);
        Engine.Execute("click Clear");
        Assert.Null(Chip("1,17"));
        Assert.Null(Chip(Odd));
        Assert.Equal(0, Total);
        Assert.False(Interactable("Play"));
    }

    [Fact]
    public void OddAndEvenCoverTheirNumbersButZero()
    {
        using TestSession s = Table(24621);
        // Bet with no spots only picks the chip; the Odd button then puts 10 on each of 18 numbers
        // on 8 wheels, 1440.
        Bet(10);
        Engine.Execute("click Odd");
        Assert.Equal("10", Chip("1,35"));
        Assert.Null(Chip("1,2"));
        Assert.Equal(18 * 10 * 8, Total);
        Engine.Execute("click Clear");
        Engine.Execute("click Even");
        Assert.Equal("10", Chip("1,36"));
        Assert.Null(Chip("1,0"));
        Assert.Null(Chip("1,35"));
        // One undo takes off all of the Even chips together.
        Engine.Execute("click Undo");
        Assert.Equal(0, Total);
    }

    [Fact]
    public void WheelTogglesKeepTheStakePerWheel()
    {
        using TestSession s = Table(24623);
        Bet(10, "1,17");
        // Turning wheel 3 off drops one wheel's 10; Space then leaves one wheel.
        Engine.Execute("click Wheels/3");
        Assert.Equal(70, Total);
        Engine.Execute("key Space");
        Engine.Step();
        Assert.Equal(10, Total);
        // Clicking the last active wheel leaves it on, so E8RCount stays 1.
        Engine.Execute("click Wheels/0");
        Assert.True(Find("Wheels/0").GetComponent<Toggle>().isOn);
        Assert.Equal(1, RolletGameHolder.E8RCount);
        Bet(1000, "1,18", "1,19");
        // Adding a second wheel to 2010 is refused for low balance; the toggle stays off and the
        // total is unchanged.
        Engine.Execute("click Wheels/1");
        Assert.Equal("Low Balance", Message());
        Assert.False(Find("Wheels/1").GetComponent<Toggle>().isOn);
        Assert.Equal(2010, Total);
    }

    [Fact]
    public void DeleteToggleTakesWholeSpots()
    {
        using TestSession s = Table(24625);
        Bet(10, "1,17", "1,5");
        // Delete mode disables Clear and turns chips red; a click removes a whole spot, 17 here,
        // leaving 80 for the chip on 5.
        Engine.Execute("click DeleteToggle");
        Assert.False(Interactable("Clear"));
        Assert.Equal(Color.red, Find("Table/1,5/Chip(Clone)").GetComponent<Image>().color);
        Engine.Execute("click 1,17");
        Assert.Null(Chip("1,17"));
        Assert.Equal(80, Total);
        // A click on an empty spot and any right click are refused with a message while the mode
        // is on.
        Engine.Execute("click 1,9");
        Assert.Equal("No Bet for Delete. Please Close The Delete Toggle.", Message());
        Engine.Execute("rclick 1,5");
        Assert.Equal("Delete Toggle is on", Message());
        // Turning it off makes Undo usable and chips white again.
        Engine.Execute("click DeleteToggle");
        Assert.True(Interactable("Undo"));
        Assert.Equal(Color.white, Find("Table/1,5/Chip(Clone)").GetComponent<Image>().color);
    }

    [Fact]
    public void PlayShowsEveryWheelsResultWithTrophiesAndTheColouredGrid()
    {
        using TestSession s = Table(24627);
        Bet(10, Odd);
        Engine.Execute("click Play");
        Until(() => Enumerable.Range(1, 8).All(w => GameObject.Find("Trophy" + w) != null));
        // The latest E8RO result of today; each of its eight numbers must sit under the trophy of
        // its wheel.
        GameServer.Result r = s.Server.State.ResultsOn(s.Server.State.Game("E8RO"), DateTime.Now).Last();
        for (int w = 0; w < 8; w++)
            Assert.Equal("1," + r.Numbers[w], GameObject.Find("Trophy" + (w + 1)).transform.parent.name);
        GameServer.Sale sale = s.Server.State.Sales["demo"][0];
        Assert.Equal("TranID : " + sale.TranNo, Find("TranID").GetComponent<Text>().text);
        Assert.Equal(Globals.ConvertToDisplayMoney(sale.Win), Find("Win").GetComponent<Text>().text);
        // After the round the grid's first row shows each wheel's number: "0" in green for zero,
        // two digits in red for the listed red numbers and in black otherwise.
        Until(() => Total == 0 && GameObject.Find("Trophy1") == null);
        for (int w = 0; w < 8; w++)
        {
            GameObject cell = Find("ResultGrid/W" + (w + 1) + "R0");
            int n = r.Numbers[w];
            Assert.Equal(n == 0 ? "0" : n.ToString("00"), cell.GetComponentInChildren<TMP_Text>().text);
            Assert.Equal(n == 0 ? Color.green : new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 }.Contains(n) ? Color.red : Color.black, cell.GetComponent<Image>().color);
        }
        Assert.True(Interactable("LastBet"));
        // The Odd spot costs 10 on each of 8 wheels, 80, so the balance is 5000 - 80 plus the win.
        Assert.Equal(Globals.ConvertToDisplayMoney(5000 - 80 + sale.Win), Find("Balance").GetComponent<Text>().text);
    }

    [Fact]
    public void LastBetAndDoubleUpRepeatThePlayedBet()
    {
        using TestSession s = Table(24629);
        Bet(10, "1,17");
        PlayRound(s);
        // LastBet restores 10 on 17, 80 on eight wheels; DoubleUp makes it 20 and 160, and LastBet
        // can't be used again.
        Engine.Execute("click LastBet");
        Assert.Equal("10", Chip("1,17"));
        Assert.Equal(80, Total);
        Engine.Execute("click DoubleUp");
        Assert.Equal("20", Chip("1,17"));
        Assert.Equal(160, Total);
        Assert.False(Interactable("LastBet"));
    }

    [Fact]
    public void AutoSpinPlaysItsCount()
    {
        using TestSession s = Table(24631);
        Bet(10, "1,17");
        Engine.Execute("click AutoButton");
        Engine.Execute("type AutoCount 2");
        // AutoStart hides itself once a run begins; the wait allows 20 s for two rounds.
        Engine.Execute("click AutoStart");
        Assert.False(On("AutoSpinObjects/AutoStart"));
        Until(() => Sales(s) == 2 && !On("AutoSpinObjects/AutoStop") && Total == 0, 20000);
        Assert.True(Interactable("AutoSpinObjects/AutoButton"));
    }

    [Fact]
    public void AutoSpinStopsAfterTheRunningRound()
    {
        using TestSession s = Table(24633);
        Bet(10, "1,17");
        Engine.Execute("click AutoButton");
        Engine.Execute("type AutoCount 3");
        Engine.Execute("click AutoStart");
        Until(() => Sales(s) == 1);
        // Stop is pressed during the run; the running round finishes, then 15 s of game time and
        // 300 ms of real time pass with no further sale.
        Engine.Execute("click AutoStop");
        Until(() => Total == 0 && Interactable("Wheels/0"));
        Engine.Advance(15);
        Thread.Sleep(300);
        Assert.Equal(1, Sales(s));
    }

    [Fact]
    public void AutoSpinNeedsTheBalanceForEveryWheel()
    {
        using TestSession s = Table(24635);
        Bet(100, "1,17");
        Engine.Execute("click AutoButton");
        Engine.Execute("type AutoCount 2");
        // The run is refused with a message before any sale is booked.
        Engine.Execute("click AutoStart");
        Assert.Equal("low balance..", Message());
        Assert.Equal(0, Sales(s));
    }

    [Fact]
    public void TimerWarnsAt15AndClosesBetsAt5()
    {
        using TestSession s = Table(24637, "8WheelRolletTimer", g => g.Game("E8RF").Interval = 86400);
        // timeLastDraw is put 17 s ahead; after 4 s, 13 s remain, inside the 15-second warning but
        // not the 5-second one.
        Globals.timeLastDraw = Globals.GetServerTime().AddSeconds(17);
        Engine.Advance(4);
        Assert.Contains("audio: play Last15Sec", Engine.Log);
        Assert.DoesNotContain("audio: play Last5Sec", Engine.Log);
        Assert.False(On("MaskImage"));
        // After 9 more seconds 4 s remain: the last sound plays, the mask covers the table, TranID
        // shows "-" and auto spin is disabled.
        Engine.Advance(9);
        Assert.Contains("audio: play Last5Sec", Engine.Log);
        Assert.True(On("MaskImage"));
        Assert.Equal("TranID : -", Find("TranID").GetComponent<Text>().text);
        Assert.False(Interactable("AutoSpinObjects/AutoButton"));
    }

    [Fact]
    public void ThreeWheelsTurnDownSpinAndRiseWithTheirResults()
    {
        using TestSession s = Table(24639, "3WheelRolletSpin");
        // The wheel panel stands at 1248 while betting and goes down to 0 once the sale is booked.
        Assert.Equal(1248f, Y("WheelPanel"), 1);
        Bet(10, "1,17");
        Assert.Equal(30, Total);
        Engine.Execute("click Play");
        Until(() => Sales(s) == 1);
        Assert.Equal(0f, Y("WheelPanel"), 1);
        Until(() => GameObject.Find("Trophy3") != null);
        GameServer.Result r = s.Server.State.ResultsOn(s.Server.State.Game("E3RO"), DateTime.Now).Last();
        for (int w = 0; w < 3; w++)
            Assert.Equal("1," + r.Numbers[w], GameObject.Find("Trophy" + (w + 1)).transform.parent.name);
        // 1.1 s after the results it rises back and the badge is removed.
        Engine.Advance(1.1f);
        Assert.Equal(1248f, Y("WheelPanel"), 1);
        Assert.False(On("WheelPanel/Badge1"));
    }

    [Fact]
    public void ThreeWheelTimerLowersThePanelAtTheLastSecond()
    {
        using TestSession s = Table(24641, "3WheelRolletTimer", g => g.Game("E3RF").Interval = 86400);
        // With the draw 5 s ahead the panel is still up after 1 s and down after 6.
        Globals.timeLastDraw = Globals.GetServerTime().AddSeconds(5);
        Engine.Advance(1);
        Assert.Equal(1248f, Y("WheelPanel"), 1);
        Engine.Advance(5);
        Assert.Equal(0f, Y("WheelPanel"), 1);
    }

    [Fact]
    public void HistoryOpensOnceThereIsASale()
    {
        using TestSession s = Table(24643);
        // Before any sale there is no history to show.
        Engine.Execute("click History");
        Assert.Equal("No History", Message());
        Assert.False(On("HistoryCanvas"));
        Bet(10, Odd);
        PlayRound(s);
        Engine.Execute("click History");
        GameServer.Sale sale = s.Server.State.Sales["demo"][0];
        string[] row = Find("HistoryCanvas/HistoryElementParent/HistoryRow(Clone)").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        // A row holds transaction number, draw time, stake of 80, win and the eight numbers joined
        // by "-".
        Assert.Equal(new[] { sale.TranNo.ToString(), sale.DrawTime.ToString("HH:mm:ss"), "80", sale.Win.ToString(), string.Join("-", sale.Result.Numbers) }, row);
        Engine.Execute("click CloseHistory");
        Assert.False(On("HistoryCanvas"));
    }

    [Fact]
    public void RuleOpens()
    {
        using TestSession s = Table(24645);
        Engine.Execute("click Rule");
        Assert.True(On("RulePanel"));
    }

    [Fact]
    public void ExitGoesBackToTheLobby()
    {
        using TestSession s = Table(24649);
        Bet(10, "1,17");
        // Leaving with a bet placed returns to the lobby with the game number -1, total 0 and the
        // categories listed again.
        Engine.Execute("click Exit");
        Engine.Advance(0.1f);
        Assert.Equal("CasinoMain", SceneManager.GetActiveScene().name);
        Assert.Equal(-1, Globals.CurrentGameNumber);
        Assert.Equal(0, Total);
        Assert.Equal(new[] { "Roulette", "Andar Bahar", "Keno", "Wheel Roulette" }, GameObject.Find("PanelList").GetComponentsInChildren<Text>().Select(t => t.text));
    }
}
