using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Keno table: the numbers picked (Bet) and the quantity make a slip, the cart holds the
/// slips, and a draw plays the 20 resulting balls one after another.
/// </summary>
public class KenoMainScript : MonoBehaviour
{
    public static KenoMainScript mainScript;
    public static List<MyCart> cartList = new List<MyCart>();
    public static List<RowScript> rows = new List<RowScript>();
    public static int PlayCount;
    public static int quantity = 1;
    public static int counterCart;
    public static bool lastBet1;
    public static string drtype = "";
    public static List<int> Bet = new List<int>();
    public static int animatingBallNumber;
    public static GameObject[] betButtons;
    public static int[] resulingBallNumbers = new int[20];
    public static GameObject[] resultingBalls;

    public Button playButton;
    public Button autoButton;
    public Button m_doubleUp;
    public Button m_lastBet;
    public AudioSource kenoFallingBall;
    public GameObject schemeWindow;
    public GameObject kenoResult;
    bool schemeFilled;

    void Awake()
    {
        mainScript = this;
        drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        Globals.GetLastDraw();
    }

    public static int GetQuantity()
    {
        return quantity;
    }

    /// <summary>
    /// The slip of the numbers picked now; false when none is picked.
    /// </summary>
    public static bool SetCart(out MyCart cart)
    {
        cart = new MyCart(Bet.ToArray(), quantity);
        return Bet.Count > 0;
    }

    /// <summary>
    /// Opens the scheme window. The first time, once the window has started, it is filled from
    /// KenoPay: a row a number of hits, with the payouts by spots (-1 where there is none).
    /// </summary>
    public void ShowScheme()
    {
        schemeWindow.SetActive(true);
        if (!schemeFilled)
        {
            schemeFilled = true;
            StartCoroutine(FillScheme());
        }
    }

    IEnumerator FillScheme()
    {
        yield return null;
        for (int hits = 1; hits <= 10; hits++)
        {
            int[] payouts = new int[10];
            for (int spots = 1; spots <= 10; spots++)
            {
                payouts[spots - 1] = Globals.KenoPay[spots, hits] > 0 ? (int)Globals.KenoPay[spots, hits] : -1;
            }
            SchemeTableScript.AddRow(hits, payouts);
        }
    }

    /// <summary>
    /// Plays this draw's result: the timer or spin result array by draw type. The numbers the last
    /// draw lit go back first. Each ball's animation starts the next through ResultingBallScript,
    /// and the last one ends the round.
    /// </summary>
    public IEnumerator StartAnimation()
    {
        foreach (GameObject button in betButtons)
        {
            button.GetComponent<BetButtonScript>().changeToNormalColor();
        }
        int[] result = drtype[0] == 'F' ? Globals.CurrentTimerResultArray : Globals.CurrentSpinResultArray;
        result.CopyTo(resulingBallNumbers, 0);
        animatingBallNumber = 0;
        ResultingBallScript.AnimationIsStop = false;
        yield return null;
        resultingBalls[0].GetComponent<ResultingBallScript>().PlayNextResultingBallAnimation();
    }

    /// <summary>
    /// Ends the round as the other tables do: bets open again, the table is cleared and the result
    /// screen comes up.
    /// </summary>
    void StopAllAnimations()
    {
        Globals.boolKenoAnimation = false;
        Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver(false);
        TableScript.ClearCart();
        Instantiate(kenoResult).transform.SetParent(transform, false);
    }
}
