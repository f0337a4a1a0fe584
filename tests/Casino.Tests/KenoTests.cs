using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Keno table opened from the lobby, against the stand-in server on ports 29781-29794.</summary>
[Collection("Engine")]
public class KenoTests
{
    static string Message() => GameObject.Find("MsgBox(Clone)").GetComponent<MsgBoxScript>().messageText.text;
    static GameObject Window(string name) => GameObject.Find("KenoMainScript/" + name);
    static int Lit() => KenoMainScript.betButtons.Count(b => b.GetComponent<Image>().color == Globals.onColor);

    static TestSession Table(int port, string game = "KenoSpin", Action<GameServer.Settings> edit = null)
    {
        TestSession s = new TestSession(port, port + 1, edit);
        s.LogIn("demo", "1234");
        Engine.Step();
        Engine.Execute("click Keno");
        Engine.Execute("click " + game);
        Engine.Advance(0.2f);
        Assert.Equal("Keno", SceneManager.GetActiveScene().name);
        return s;
    }

    [Fact]
    public void SpinDrawPlaysTheTwentyBallsAndEndsTheRound()
    {
        using TestSession s = Table(29781);
        Engine.Execute("click Play");
        TestSession.RunUntil(() => KenoMainScript.animatingBallNumber == 1);
        Engine.Advance(10.5f);
        Assert.Equal(10, Lit());
        Engine.Advance(11f);
        Assert.Equal(20, Lit());
        Assert.False(Globals.boolKenoAnimation);
        Assert.True(ResultingBallScript.AnimationIsStop);
    }

    [Fact]
    public void TimerDrawPlaysTheBalls()
    {
        using TestSession s = Table(29783, "KenoTimer", settings => settings.Game("KENF").Interval = 5);
        TestSession.RunUntil(() => Lit() > 0, 15000);
        Assert.Equal(1, Lit());
    }

    // A slip of the picked numbers in the cart, as the number buttons would leave it.
    static void Slip(params int[] numbers)
    {
        KenoMainScript.Bet = numbers.ToList();
        Engine.Execute("click Add");
        Engine.Step();
        KenoMainScript.Bet = new List<int>();
    }

    [Fact]
    public void CartAddsNothingWithoutNumbersRemovesAllAndCloses()
    {
        using TestSession s = Table(29785);
        Engine.Execute("click Add");
        Assert.Equal("Place your BETs please!", Message());
        Engine.Execute("click OK");
        Slip(4, 9);
        Assert.Equal("5", GameObject.Find("KenoMainScript/CartWindow/Scroll View/Viewport/Content/Row(Clone)/Bet1").GetComponent<Text>().text);
        Engine.Execute("click RemoveAll");
        Engine.Step();
        Assert.Empty(KenoMainScript.cartList);
        Assert.Null(GameObject.Find("KenoMainScript/CartWindow/Scroll View/Viewport/Content/Row(Clone)"));
        Assert.False(GameObject.Find("KenoMainScript/CartWindow/RemoveAll").GetComponent<Button>().interactable);
        Engine.Execute("click CloseCart");
        Assert.Null(Window("CartWindow"));
    }

    [Fact]
    public void SchemeWindowClosesByItsButtonAndByEscape()
    {
        using TestSession s = Table(29787);
        Engine.Execute("click Scheme");
        Engine.Step();
        Engine.Execute("click CloseScheme");
        Assert.Null(Window("SchemeWindow"));
        Engine.Execute("click Scheme");
        Engine.Execute("key escape");
        Engine.Step();
        Assert.Null(Window("SchemeWindow"));
    }

    [Fact]
    public void ResultScreenClosesAndItsQuitQuits()
    {
        using TestSession s = Table(29789);
        Engine.Execute("click CloseResult");
        Engine.Step();
        Assert.Null(Window("KenoResult"));
        SceneManager.LoadScene("Keno");
        QuitProbe probe = new GameObject("Probe").AddComponent<QuitProbe>();
        Engine.Execute("click QuitResult");
        Assert.True(probe.quit);
    }

    class QuitProbe : MonoBehaviour
    {
        public bool quit;
        void OnApplicationQuit() => quit = true;
    }

    [Fact]
    public void RefusedSaleClearsTheCart()
    {
        using TestSession s = Table(29791, edit: settings => settings.Game("KENO").BetOpen = false);
        Slip(4, 9);
        Engine.Execute("click Play");
        TestSession.RunUntil(() => KenoMainScript.cartList.Count == 0);
        Engine.Step();
        Assert.Null(GameObject.Find("KenoMainScript/CartWindow/Scroll View/Viewport/Content/Row(Clone)"));
        Assert.Contains("Betting Closed", Message());
    }
}
