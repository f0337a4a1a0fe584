/*
 * Opens the Keno table from the lobby against a test server and checks slips, the cart, the payout
 * scheme and both draw modes. Table also clears Globals and the static KenoMainScript.Bet, since
 * both outlive each test. Slip picks numbers, adds them to the cart and clicks them again to
 * unselect them. Lit reads which of the 80 bet buttons show Globals.onColor, which is how drawn
 * numbers appear.
 */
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
    static int[] Lit() => Enumerable.Range(1, 80).Where(n => KenoMainScript.betButtons[n - 1].GetComponent<Image>().color == Globals.onColor).ToArray();

    static TestSession Table(int port, string game = "KenoSpin", Action<GameServer.Settings> edit = null)
    {
        TestSession s = new TestSession(port, port + 1, edit);
        Globals.ClearAllGlobalsVar();
        KenoMainScript.Bet.Clear();
        s.LogIn("demo", "1234");
        Engine.Step();
        Engine.Execute("click Keno");
        Engine.Execute("click " + game);
        Engine.Advance(0.2f);
        Assert.Equal("Keno", SceneManager.GetActiveScene().name);
        return s;
    }

    // Every spots/hits pays hits + 1, so a slip's win tells how many of its numbers were drawn.
    [Fact]
    public void SpinSaleOfTheCartDrawsItsNumbersAndCreditsTheWin()
    {
        using TestSession s = Table(29781, edit: settings =>
        {
            // For example, a three-number slip with 2 hits pays 3.
            for (int spots = 1; spots <= 10; spots++)
                for (int hits = 0; hits <= spots; hits++)
                    settings.Game("KENO").Payouts[spots + "/" + hits] = hits + 1;
        });
        int[] three = { 5, 12, 40 }, five = { 1, 2, 3, 79, 80 };
        // With an empty cart, Play stays disabled.
        Assert.Equal("Play is not interactable", Engine.Execute("click Play"));
        Slip(three);
        Slip(three);
        double[] wins = new double[2];
        for (int round = 0; round < 2; round++)
        {
            Slip(five);
            // In round 0 the two identical three-number slips merge into one row of quantity 2,
            // next to the five-number slip; round 1 has only the five-number slip.
            Assert.Equal(round == 0 ? new[] { 2, 1 } : new[] { 1 }, KenoMainScript.cartList.Select(c => c.myQuantity));
            Engine.Execute("click Play");
            TestSession.RunUntil(() => KenoMainScript.animatingBallNumber == 1);
            Assert.Empty(KenoMainScript.cartList);
            // Each slip line costs 1, so round 0 takes 3 from 5000, and round 1 takes 1 from 4997
            // plus the first win.
            Assert.Equal((round + 1, round == 0 ? "3" : "1", round == 0 ? 4997.0 : 4996.0 + wins[0]), (Globals.listHistory.Count, Globals.listHistory.Last().total_bet, Globals.UserMoney));
            // Long enough for every drawn number to be lit, as the next assertion expects.
            Engine.Advance(21.5f);
            int[] lit = Lit();
            Assert.Equal(s.Server.State.Results["KENO"].Values.Single().Last().Numbers.OrderBy(n => n), lit);
            // In round 0 the three-number slip pays twice, because its quantity is 2.
            wins[round] = (round == 0 ? 2 * (three.Intersect(lit).Count() + 1) : 0) + five.Intersect(lit).Count() + 1;
            Assert.NotNull(Window("KenoResult(Clone)"));
            if (round == 0)
            {
                Engine.Execute("click CloseResult");
                Engine.Step();
                Assert.Null(Window("KenoResult(Clone)"));
            }
        }
        // Reads the sales again before their wins are compared.
        KRDB.objKrdb.Get_Sale();
        Assert.Equal(wins, Globals.listHistory.Select(h => double.Parse(h.total_win)));
        Assert.Equal(4996 + wins.Sum(), Globals.UserMoney);
        // OnApplicationQuit firing on this probe shows that QuitResult quits the application.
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
    public void TimerDrawPlaysTheBalls()
    {
        using TestSession s = Table(29783, "KenoTimer", settings => settings.Game("KENF").Interval = 5);
        TestSession.RunUntil(() => Lit().Length > 0, 15000);
        // When the wait ends, only the first drawn ball is lit.
        Assert.Single(Lit());
    }

    static void Pick(IEnumerable<int> numbers)
    {
        foreach (int n in numbers)
            Engine.Execute("click " + n);
    }

    // A slip of the numbers picked on their buttons into the cart; clicked again, they are dropped.
    static void Slip(params int[] numbers)
    {
        Pick(numbers);
        Engine.Execute("click Add");
        Engine.Step();
        Pick(numbers);
    }

    [Fact]
    public void CartMergesRemovesAndAddsNothingWithoutNumbers()
    {
        using TestSession s = Table(29785);
        // With no numbers picked, Add only shows the message.
        Engine.Execute("click Add");
        Assert.Equal("Place your BETs please!", Message());
        Engine.Execute("click OK");
        // Ten slots: an eleventh number is not picked.
        Pick(Enumerable.Range(1, 11));
        // Slot10 shows the tenth number, and Bet keeps exactly ten.
        Assert.Equal(("10", 10), (GameObject.Find("KenoMainScript/SelectedBets/Slot10").GetComponent<Text>().text, KenoMainScript.Bet.Count));
        // Clicking them again drops all ten.
        Pick(Enumerable.Range(1, 10));
        Slip(10, 5);
        Slip(5, 10);
        Slip(8);
        Transform content = Window("CartWindow/Scroll View/Viewport/Content").transform;
        // Slips 10,5 and 5,10 merge into one row, listed as 5 and 10 with quantity 2; with the
        // slip of 8 the total is 3. Child 0 is not a slip row, since one child remains after
        // RemoveAll.
        Assert.Equal(("5", "10", "2", 3f), (content.GetChild(1).Find("Bet1").GetComponent<Text>().text, content.GetChild(1).Find("Bet2").GetComponent<Text>().text, content.GetChild(1).Find("Quantity").GetComponent<Text>().text, Globals.TotalBet));
        Engine.Execute("click Row(Clone)/Remove");
        Engine.Step();
        // Removing the merged row leaves only the slip picked by clicking 8, whose myBets holds 7,
        // and a total of 1.
        Assert.Equal((2, 7, 1f), (content.childCount, KenoMainScript.cartList.Single().myBets.Single(), Globals.TotalBet));
        Engine.Execute("click RemoveAll");
        Engine.Step();
        Assert.Empty(KenoMainScript.cartList);
        Assert.Equal(1, content.childCount);
        Assert.False(Window("CartWindow/RemoveAll").GetComponent<Button>().interactable);
        Assert.False(Window("Play").GetComponent<Button>().interactable);
        Engine.Execute("click CloseCart");
        Assert.Null(Window("CartWindow"));
    }

    [Fact]
    public void SchemeWindowListsThePayoutsAndClosesByItsButtonAndByEscape()
    {
        using TestSession s = Table(29787);
        Engine.Execute("click Scheme");
        Engine.Step();
        // A row a number of hits, a cell a number of spots: 1/1=3 ... 10/10=50000.
        Transform rows = Window("SchemeWindow/Content").transform;
        Func<int, int, string> cell = (hits, spots) => rows.GetChild(hits - 1).Find("Cell" + spots).GetComponent<Text>().text;
        // Row 1 shows 1 hit. One hit on two spots has no payout, so that cell is empty.
        Assert.Equal((10, "1", "3", "", "45", "50000"), (rows.childCount, rows.GetChild(0).Find("Matching").GetComponent<Text>().text, cell(1, 1), cell(1, 2), cell(3, 3), cell(10, 10)));
        Engine.Execute("click CloseScheme");
        Assert.Null(Window("SchemeWindow"));
        Engine.Execute("click Scheme");
        // Escape closes the window just as its button does.
        Engine.Execute("key escape");
        Engine.Step();
        Assert.Null(Window("SchemeWindow"));
    }

    [Fact]
    public void RefusedSaleClearsTheCart()
    {
        using TestSession s = Table(29791, edit: settings => settings.Game("KENO").BetOpen = false);
        // Betting is closed on the server for this table, so the sale is refused, the cart is
        // emptied and the message box says so.
        Slip(4, 9);
        Engine.Execute("click Play");
        TestSession.RunUntil(() => KenoMainScript.cartList.Count == 0);
        Engine.Step();
        Assert.Null(GameObject.Find("KenoMainScript/CartWindow/Scroll View/Viewport/Content/Row(Clone)"));
        Assert.Contains("Betting Closed", Message());
    }
}
