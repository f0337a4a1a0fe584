/*
 * Opens the Fun Andar Bahar table from the lobby against a test server and checks bets, limits,
 * undo, clear, delete and the draw through scene object paths. Table logs in as demo, picks the
 * game and advances 0.2 s so the scene can load. The small helpers read chip amounts, spot sprites
 * and the message box, and PlayRound waits until the result card text is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Fun Andar Bahar table opened from the lobby, against the stand-in server on ports 29761-29776.</summary>
[Collection("Engine")]
public class FunABTests
{
    static float Total => Globals.TotalBet;
    static string Message() => GameObject.Find("MsgBox(Clone)").GetComponent<MsgBoxScript>().messageText.text;
    /// <summary>
    /// Returns null when the spot holds no chip, which the undo and delete tests assert.
    /// </summary>
    static string Chip(string spot) => GameObject.Find("FunABGameHolder/Table/" + spot + "/Chip(Clone)/Amount")?.GetComponent<Text>().text;
    static string Sprite(string spot) => GameObject.Find("FunABGameHolder/Table/" + spot).GetComponent<Image>().sprite.name;
    static bool Interactable(string button) => GameObject.Find(button).GetComponent<Button>().interactable;
    static string Card => GameObject.Find("FunABGameHolder/ResultCard/Card").GetComponent<Text>().text;

    static TestSession Table(int port, string game = "FunABSpin", Action<GameServer.Settings> edit = null)
    {
        TestSession s = new TestSession(port, port + 1, edit);
        s.LogIn("demo", "1234");
        Engine.Step();
        Engine.Execute("click Andar Bahar");
        Engine.Execute("click " + game);
        Engine.Advance(0.2f);
        Assert.Equal("FunAB", SceneManager.GetActiveScene().name);
        return s;
    }

    static void Bet(int chip, params string[] spots)
    {
        Engine.Execute("click Chip" + chip);
        foreach (string spot in spots)
            Engine.Execute("click " + spot);
    }

    // Plays the table's bets and waits for the drawn card.
    static string PlayRound()
    {
        Engine.Execute("click Play");
        TestSession.RunUntil(() => Card != "");
        return Card;
    }

    [Fact]
    public void SpotTakesChipsUpToItsLimit()
    {
        using TestSession s = Table(29761);
        // The second 5000 chip is refused because the spot's upper limit is 5000, so the total and
        // the chip both stay at 5000.
        Bet(5000, "Andar", "Andar");
        Assert.Equal(5000, Total);
        Assert.Equal("5000", Chip("Andar"));
        Assert.Equal("UPPER LIMIT IS-5000", Message());
    }

    [Fact]
    public void UndoTakesTheLastChipOffAndClearEmptiesTheTable()
    {
        using TestSession s = Table(29763);
        Bet(100, "Andar", "Red");
        Engine.Execute("click Undo");
        Assert.Equal(100, Total);
        Assert.Null(Chip("Red"));
        Engine.Execute("click Clear");
        Assert.Equal(0, Total);
        Assert.Null(Chip("Andar"));
    }

    [Fact]
    public void DeleteToggleTakesAWholeSpotOff()
    {
        using TestSession s = Table(29765);
        // Andar holds 200 and Bahar 100. Delete mode takes Andar off whole, leaving 100, and then
        // Seven has nothing to delete.
        Bet(100, "Andar", "Andar", "Bahar");
        Engine.Execute("click DeleteToggle");
        // Clear stays disabled while delete mode is on.
        Assert.False(Interactable("Clear"));
        Engine.Execute("click Andar");
        Assert.Equal(100, Total);
        Assert.Null(Chip("Andar"));
        Engine.Execute("click Seven");
        Assert.Equal("No Bet for Delete. Please Close The Delete Toggle.", Message());
        Engine.Execute("click DeleteToggle");
        Assert.True(Interactable("Clear"));
    }

    [Fact]
    public void SpinShowsTheCardLightsItsSpotsAndClearsForTheNextRound()
    {
        using TestSession s = Table(29767);
        Bet(100, "Andar", "Bahar");
        string card = PlayRound();
        // A card starting with A is an Andar win paying 190 on the 100 stake; any other card means
        // Bahar, which pays 200.
        double win = card[0] == 'A' ? 190 : 200;
        Assert.Equal(new[] { "A", "B" }, s.Server.State.Sales["demo"].Last().Bets.Select(b => b.Code));
        Assert.Equal(Globals.ConvertToDisplayMoney(win), GameObject.Find("FunABGameHolder/Win").GetComponent<Text>().text);
        string side = card[0] == 'A' ? "Andar" : "Bahar";
        Assert.Equal("FunAB/SpotWin", Sprite(side));
        Assert.Equal("FunAB/SpotHighlight", Sprite(side == "Andar" ? "Bahar" : "Andar"));
        // After 5.1 s the table resets for the next round: the sprites return to normal and the
        // total and chips are cleared.
        Engine.Advance(5.1f);
        Assert.Equal("FunAB/Spot", Sprite(side));
        Assert.Equal(0, Total);
        Assert.Null(Chip("Andar"));
        // The expected balance is 5000, less the 200 staked, plus the win.
        Assert.Equal(Globals.ConvertToDisplayMoney(5000 - 200 + win), GameObject.Find("FunABGameHolder/Balance").GetComponent<Text>().text);
    }

    [Fact]
    public void TimerDrawShowsTheCard()
    {
        using TestSession s = Table(29775, "FunABTimer", edit: settings => settings.Game("FABF").Interval = 5);
        // This table draws every 5 s, so the wait needs no bet.
        TestSession.RunUntil(() => Card != "", 15000);
        // Opened again, the table has the day's draws, and the next broadcast follows on from them.
        Engine.Execute("click Exit");
        Engine.Advance(0.1f);
        Engine.Execute("click Andar Bahar");
        Engine.Execute("click FunABTimer");
        // Log entries written before this point are skipped, so only errors from the reopened
        // table count.
        int logged = Engine.Log.Count;
        TestSession.RunUntil(() => Card != "", 15000);
        // The card text is the side letter A or B, followed by suit and rank letters.
        Assert.Matches("^[AB][CDHS][1-9TJQK]$", Card);
        Assert.DoesNotContain(Engine.Log.Skip(logged), l => l.StartsWith("error"));
    }
}
