/*
 * Drives the Khiladi roulette scene through the engine's text commands ("down", "click", "rclick",
 * "enter", "exit", "show") after a real login to the in-process game server. It checks chips,
 * balance, messages, sounds, history and the saved background. Table builds the session on a port
 * and the next one, logs in, shifts the server clock for timer tables and calls Open, which walks
 * from the lobby to the scene. PlayCovered and NextRound run one full spin round. Globals and
 * KERMainScript are static and outlive a test, so several tests reset fields such as
 * boolInteractable or LastBetButtonDictionary before building the table.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// All five test classes share the "Engine" collection, so xUnit runs them one after another rather
/// than in parallel while they drive one engine and the same static state.
/// </summary>
[Collection("Engine")]
public class KhiladiTests
{
    // Bets that cover every number, so each spin wins exactly one of them.
    static readonly string[] Cover = { "12,1-2-3-4-5-6-7-8-9-10-11-12", "12,13-14-15-16-17-18-19-20-21-22-23-24", "12,25-26-27-28-29-30-31-32-33-34-35-36", "1,0" };

    // Logs in, opens the Roulette category and the Khiladi game from the lobby.
    internal static TestSession Table(int port, string game = "khiladiRouletteSpin", Action<GameServer.Settings> edit = null, string user = "demo")
    {
        // An earlier test may have left the table closed for bets.
        Globals.boolInteractable = true;
        // The KERF interval of 3600 s is set before the caller's edit runs, so an edit can still
        // change it; the session is given port and port + 1, which is why the tests here pick
        // ports two apart.
        var s = new TestSession(port, port + 1, settings => { settings.Game("KERF").Interval = 3600; edit?.Invoke(settings); });
        s.LogIn(user, "1234");
        // Timer draws are an hour apart: the clock is set so the table opens 30 s before one, and
        // the server's own draw of that hour stays out of the test.
        DateTime now = Globals.GetServerTime();
        // Only games whose name ends in "Timer" get the shift. Example: at 10:12:20.5 the offset
        // is 3570 - 720 - 20 - 0.5 = 2829.5 s, which lands on 10:59:30.
        if (game.EndsWith("Timer"))
            Globals.ServerDateTime = Globals.ServerDateTime.AddSeconds(3570 - now.Minute * 60 - now.Second - now.Millisecond / 1000.0);
        Open(game);
        return s;
    }

    static void Open(string game)
    {
        // One frame is stepped before the clicks; the category click shows its game buttons, the
        // game click loads the scene, and 0.2 s of game time passes before the active scene must
        // be KhiladiER.
        Engine.Step();
        Engine.Execute("click Roulette");
        Engine.Execute("click " + game);
        Engine.Advance(0.2f);
        Assert.Equal("KhiladiER", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// GameObject.Find returns only active objects and null otherwise, so these lookups throw when
    /// the named object is absent; Active is the one to use when absence is expected.
    /// </summary>
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static string Message() => GameObject.Find("MsgBox(Clone)").GetComponent<MsgBoxScript>().messageText.text;
    /// <summary>
    /// One string per Text under TableChipContainer, in hierarchy order, so a spot holding two
    /// chips still shows as one label with their sum.
    /// </summary>
    static string[] Chips() => GameObject.Find("TableChipContainer").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    static bool Active(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Looks at the first chip on the table and reports whether its second child is shown; the
    /// delete test expects it on while the toggle is on and off afterwards. It throws when no chip
    /// is placed.
    /// </summary>
    static bool Marked() => GameObject.Find("TableChipContainer").transform.GetChild(0).GetChild(1).gameObject.activeSelf;

    // Places one chip on each covering spot, plays and lets the ball come to rest.
    static void PlayCovered(string chip = "Chip10")
    {
        // With Chip10 the four spots stake 40 in all, the total the history row later reports.
        Engine.Execute("down " + chip);
        foreach (string spot in Cover)
            Engine.Execute("click " + spot);
        Engine.Execute("click PlayButton");
        // The trophy clone is parented to the spot of the winning number, as later tests check,
        // and marks the end of the spin; the assert fails if StepUntil gives up first.
        Assert.True(TestSession.StepUntil(() => Active("Trophy(Clone)")));
    }

    /// <summary>
    /// The trophy being removed marks the start of the next round, when the board is cleared for
    /// new bets.
    /// </summary>
    static void NextRound() => Assert.True(TestSession.StepUntil(() => !Active("Trophy(Clone)")));

    [Fact]
    public void ChosenChipIsWhatAClickStakes()
    {
        // The user starts at 5000, so one 50 chip on the 17-20 split leaves 4950.
        using var s = Table(29861);
        Engine.Execute("down Chip50");
        Engine.Execute("click 2,17-20");
        Assert.Equal(new[] { "50" }, Chips());
        Assert.Equal("50.00", Shown("TotalBetText"));
        Assert.Equal("4950.00", Shown("BalanceText"));
    }

    [Fact]
    public void RightClickTakesOneChipOffThenClearsASpotThatWouldFallUnderTheMinimum()
    {
        using var s = Table(29863);
        Engine.Execute("down Chip10");
        // Two clicks of 10 make 20 on spot 5; one right click takes one chip off, leaving 10.
        Engine.Execute("click 1,5");
        Engine.Execute("click 1,5");
        Engine.Execute("rclick 1,5");
        Assert.Equal(new[] { "10" }, Chips());
        // A second right click would leave 0, so the spot is cleared instead; the chip is gone
        // only after a frame is stepped.
        Engine.Execute("rclick 1,5");
        Engine.Step();
        Assert.Empty(Chips());
        Assert.Equal(0f, Globals.TotalBet);
        // The removal reaches the stake total and the bet dictionary too, not only the display.
        Assert.Empty(KERMainScript.BetButtonDictionary);
    }

    [Fact]
    public void FirstBetIsRaisedToTheLowerLimitAndABetPastTheUpperLimitIsRefused()
    {
        // The spin table plays KERO; its first limit pair becomes lower 5 and upper 10.
        using var s = Table(29865, edit: st => st.Game("KERO").Limits[0][0] = new[] { 5.0, 10.0 });
        // No chip has been chosen, so this click's stake is raised to the lower limit of 5.
        Engine.Execute("click 1,5");
        Assert.Equal("Lower Limit is 5", Message());
        Assert.Equal(new[] { "5" }, Chips());
        Engine.Execute("down Chip10");
        // 5 already on the spot plus 10 makes 15, over the upper limit of 10, so the chip is
        // refused and the total stays 5.
        Engine.Execute("click 1,5");
        Assert.Equal(" Your selected chip is 10Your Upper Limt is 10", Message());
        Assert.Equal(5f, Globals.TotalBet);
    }

    [Fact]
    public void ChipAboveTheBalanceShowsLowPoints()
    {
        using var s = Table(29867);
        // The first 3000 chip fits the 5000 balance; a second would need 6000 in all, so it is
        // refused with "Low Points" and the total stays 3000.
        Engine.Execute("down Chip3k");
        Engine.Execute("click 18,1-2-3-4-5-6-7-8-9-10-11-12-13-14-15-16-17-18");
        Engine.Execute("click 18,1-2-3-4-5-6-7-8-9-10-11-12-13-14-15-16-17-18");
        Assert.Equal("Low Points", Message());
        Assert.Equal(3000f, Globals.TotalBet);
    }

    [Fact]
    public void HoverLightsTheSpotsNumbersAndFillsTheTooltip()
    {
        using var s = Table(29871);
        Engine.Execute("click 2,17-20");
        Engine.Execute("enter 2,17-20");
        // Child n of the highlight grid stands for number n, so the split of 17 and 20 lights
        // those two cells and leaves 18 dark.
        Image cell(int n) => GameObject.Find("HeightlightTableButtons").transform.GetChild(n).GetComponent<Image>();
        Assert.True(cell(17).enabled && cell(20).enabled && !cell(18).enabled);
        // The tooltip box is drawn in a frame, so one step runs before the "show" dump is
        // searched.
        Engine.Step();
        Assert.Contains("GUI box: Payout : 10:170 | Bet : 1 | Pays : 18 | Min : 1 | Max : 2000", Engine.Execute("show"));
        Engine.Execute("exit 2,17-20");
        // Leaving the spot switches the cells off and removes the box after the next frame.
        Engine.Step();
        Assert.False(cell(17).enabled);
        Assert.DoesNotContain("GUI box", Engine.Execute("show"));
    }

    [Fact]
    public void DeleteToggleLocksTheButtonsAndAClickRemovesTheWholeStake()
    {
        using var s = Table(29873);
        // Without a "down" command each click stakes 1, so spot 5 holds 2 and spot 9 holds 1.
        Engine.Execute("click 1,5");
        Engine.Execute("click 1,5");
        Engine.Execute("click 1,9");
        Engine.Execute("click DeleteToggle");
        // While the toggle is on, Clear and Play are not interactable and the first chip is
        // marked.
        Assert.False(KERMainScript.kERMainScript.Clearbtn.interactable || KERMainScript.kERMainScript.Playbtn.interactable);
        Assert.True(Marked());
        // A right click is refused in delete mode; the left click after it takes the whole stake
        // of 2 off spot 5, leaving the single 1 on spot 9.
        Engine.Execute("rclick 1,5");
        Assert.Equal("Delet Toogle is On", Message());
        Engine.Execute("click 1,5");
        Engine.Step();
        Assert.Equal(new[] { "1" }, Chips());
        Assert.Equal(1f, Globals.TotalBet);
        // Switching the toggle off makes Clear interactable again and unmarks the chip.
        Engine.Execute("click DeleteToggle");
        Assert.True(KERMainScript.kERMainScript.Clearbtn.interactable && !Marked());
    }

    [Fact]
    public void ClearGivesTheStakeBack()
    {
        using var s = Table(29875);
        // Two chips of 100 leave 4800; Clear returns both, back to 5000 and a total of 0.
        Engine.Execute("down Chip100");
        Engine.Execute("click 1,5");
        Engine.Execute("click 4,1-2-4-5");
        Engine.Execute("click ClearButton");
        Engine.Step();
        Assert.Empty(Chips());
        Assert.Equal("5000.00", Shown("BalanceText"));
        Assert.Equal("0.00", Shown("TotalBetText"));
    }

    [Fact]
    public void SpinPlaysTheBetsAndShowsTheResultThenStartsTheNextRound()
    {
        using var s = Table(29877);
        // Cover wins every spin, so the "win" sound is expected in the sound order below.
        PlayCovered();
        GameServer.Sale sale = s.Server.State.Sales["demo"].Single();
        int result = sale.Result.Numbers[0];
        Assert.Equal(sale.TranNo.ToString(), Shown("HandIDText"));
        Assert.Equal(result.ToString(), GameObject.Find("Trophy(Clone)").transform.parent.name);
        // The wheel sprite name carries the result with two digits, so 7 gives
        // "Roulette/KERoullete/07".
        Assert.Equal("Roulette/KERoullete/" + result.ToString("00"), KERMainScript.kERMainScript.WheelResultimage.sprite.name);
        Assert.Equal(Globals.ConvertToDisplayMoney(sale.Win), Shown("WinText"));
        // 2.1 s of game time lets the start, result and win sounds play; bet and button sounds are
        // filtered out of the log before the order is compared.
        Engine.Advance(2.1f);
        Assert.Equal(new[] { "audio: play KERSound/roulette start", "audio: play KERSound/result " + result, "audio: play KERSound/win" },
            Engine.Log.Where(l => l.StartsWith("audio: play KERSound/") && !l.EndsWith("bet") && !l.EndsWith("button")));
        // Once the next round starts, the board and the total bet are empty again.
        NextRound();
        Engine.Step();
        Assert.Empty(Chips());
        Assert.Equal("0.00", Shown("TotalBetText"));
    }

    [Fact]
    public void TimerTableSubmitsTheBetsByItselfWhenFiveSecondsAreLeft()
    {
        using var s = Table(29879, "khiladiRouletteTimer");
        // The clock was set 30 s before a draw; the loop steps 0.1 s at a time, at most 700 times,
        // until the mask covers the table.
        Engine.Execute("click 1,5");
        for (int i = 0; i < 700 && !Active("MaskImage"); i++)
            Engine.Step(0.1f);
        // The mask appears with 5 s showing, and the bet of 1 on spot 5 has been copied into
        // LastBetButtonDictionary without any Play click.
        Assert.Equal("5", Shown("TimerText"));
        Assert.Equal(1f, KERMainScript.LastBetButtonDictionary["1,5"]);
        Assert.Contains("audio: play KERSound/no more bets", Engine.Log);
    }

    [Fact]
    public void AfterTheDaysLastDrawTheDrawTimeRunsToTomorrowsFirst()
    {
        using var s = Table(29895, "khiladiRouletteTimer");
        DateTime now = Globals.GetServerTime();
        // 84600 minus the time of day moves the clock to 23:30:00, so the next draw is the first
        // of the next day, 1800 s away; the range allows up to 10 s of time passing.
        Globals.ServerDateTime = Globals.ServerDateTime.AddSeconds(84600 - now.TimeOfDay.TotalSeconds);
        Globals.timeRemaining = TimeSpan.Zero;
        Globals.GetLastDrawForTime();
        Assert.InRange(Globals.GetDrawTime(), 1790, 1800);
    }

    [Fact]
    public void TimerDrawOfThisTableSpinsTheBallToItsNumber()
    {
        using var s = Table(29893, "khiladiRouletteTimer");
        GameServer.Result draw;
        // The draw is made under the server's Sync lock at the table's own timeLastDraw and
        // broadcast; with no bets placed the win shows 0.00.
        lock (s.Server.State.Sync)
            draw = s.Server.State.Draw(s.Server.State.Game("KERF"), Globals.timeLastDraw);
        s.Server.Broadcast(draw);
        Assert.True(TestSession.StepUntil(() => Active("Trophy(Clone)")));
        Assert.Equal(draw.Numbers[0].ToString(), GameObject.Find("Trophy(Clone)").transform.parent.name);
        Assert.Equal("0.00", Shown("WinText"));
    }

    [Fact]
    public void LastBetPutsThePlayedBetsBackUnlessTheBalanceIsLow()
    {
        using var s = Table(29881);
        PlayCovered();
        NextRound();
        // The four 10 chips of the played round come back, and the button hides once used.
        Engine.Execute("click LastBetButton");
        Assert.Equal(new[] { "10", "10", "10", "10" }, Chips());
        Assert.False(Active("LastBetButton"));
        Engine.Execute("click ClearButton");
        lock (s.Server.State.Sync)
            s.Server.State.User("demo").CreditLimit = s.Server.State.User("demo").TranBal + 30;
        KRDB.objKrdb.Get_Sale();
        Engine.Execute("click LastBetButton");
        Assert.Equal("Low Balance", Message());
    }

    [Fact]
    public void DoubleUpDoublesTheRepeatedBets()
    {
        // As in a new session, no bet has been played yet: double-up leaves the stake as it is.
        KERMainScript.LastBetButtonDictionary = null;
        using var s = Table(29883);
        Engine.Execute("down Chip10");
        // One 10 on zero, doubled with no round played, stays 10 and logs no error.
        Engine.Execute("click 1,0");
        Engine.Execute("click DoubleUpButton");
        Assert.Equal(new[] { "10" }, Chips());
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("error"));
        Engine.Execute("click ClearButton");
        PlayCovered();
        NextRound();
        // After a played round the four repeated chips of 10 are doubled to 20 each, 80 in all.
        Engine.Execute("click LastBetButton");
        Engine.Execute("click DoubleUpButton");
        Assert.Equal(new[] { "20", "20", "20", "20" }, Chips());
        Assert.Equal("80.00", Shown("TotalBetText"));
    }

    [Fact]
    public void HistoryListsTheRoundAndItsDetailsShowWinningOrAllBets()
    {
        using var s = Table(29885);
        PlayCovered();
        NextRound();
        GameServer.Sale sale = s.Server.State.Sales["demo"].Single();
        Engine.Execute("click HistoryButton");
        Engine.Step();
        string[] row = GameObject.Find("HistoryRow(Clone)").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        // The row holds its index 1, the transaction number, the two-digit result, the stake of 40
        // and the win.
        Assert.Equal(new[] { "1", sale.TranNo.ToString(), sale.Result.Numbers[0].ToString("00"), "40", sale.Win.ToString() }, row);
        // TotalWin lists only winning bets, and with Cover exactly one of the four wins; TotalBet
        // further down lists all four.
        Engine.Execute("click HistoryRow(Clone)/TotalWin");
        Engine.Step();
        Assert.Single(GameObject.Find("KERHistoryDetailsChildParent").transform.Cast<Transform>());
        Engine.Execute("click CloseButton");
        Engine.Step();
        Engine.Execute("click HistoryRow(Clone)/TotalBet");
        Assert.Equal(4, GameObject.Find("KERHistoryDetailsChildParent").transform.childCount);
        // Closing the history also closes the details panel.
        Engine.Execute("click HistoryCloseButton");
        Engine.Step();
        Assert.False(Active("HISTORY") || Active("KERHistoryDetails(Clone)"));
    }

    [Fact]
    public void GameTakesItsOwnLimitsInACategoryThatListsAnotherTypeFirst()
    {
        // Both globals are cleared so the values checked can only come from this table's own load.
        Globals.NumberOfButtons = 0;
        Globals.limit = null;
        // KENO is put first in the Roulette category, yet the table must still take its own button
        // count of 164 and InMax of 1000.
        using var s = Table(29897, edit: settings => settings.Categories.Find(c => c.Name == "Roulette").Games.Insert(0, settings.Game("KENO")));
        Assert.Equal((164, "1000"), (Globals.NumberOfButtons, Shown("InMax")));
    }

    [Fact]
    public void RulesOpenAndClose()
    {
        using var s = Table(29887);
        Engine.Execute("click RulesButton");
        Assert.True(Active("RULE"));
        Engine.Execute("click RuleCloseButton");
        Assert.False(Active("RULE"));
    }

    [Fact]
    public void ChosenBackgroundIsSavedAndComesBackOnTheNextVisit()
    {
        // The saved file is deleted first so the background choice starts from nothing.
        File.Delete(Path.Combine(Application.dataPath, "txtfile"));
        using var s = Table(29889);
        Engine.Execute("click 2Background");
        // The choice is written to the file at Globals.Path at once.
        Assert.Equal("2", File.ReadAllText(Globals.Path));
        Engine.Execute("click ExitButton");
        // _toggleNumbers is reset so the reopened table has to read the choice back from the file.
        Globals._toggleNumbers = 0;
        Open("khiladiRouletteSpin");
        Assert.True(KERMainScript.kERMainScript.toggleSelect[2].isOn);
        Assert.Equal("KERoullete/BG2", GameObject.Find("BG_Panel").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ExitGoesBackToTheLobby()
    {
        using var s = Table(29891);
        Engine.Execute("click 1,5");
        // Leaving with a bet on the table still resets the game number to -1 and the total bet to
        // 0.
        Engine.Execute("click ExitButton");
        Assert.Equal("CasinoMain", SceneManager.GetActiveScene().name);
        Assert.Equal((-1, 0f), (Globals.CurrentGameNumber, Globals.TotalBet));
    }
}
