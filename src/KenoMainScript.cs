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
    /// Plays this draw's result: the timer or spin result array by draw type. Each ball's animation
    /// starts the next through ResultingBallScript, and the last one ends the round.
    /// </summary>
    public IEnumerator StartAnimation()
    {
        int[] result = drtype[0] == 'F' ? Globals.CurrentTimerResultArray : Globals.CurrentSpinResultArray;
        result.CopyTo(resulingBallNumbers, 0);
        animatingBallNumber = 0;
        ResultingBallScript.AnimationIsStop = false;
        yield return null;
        resultingBalls[0].GetComponent<ResultingBallScript>().PlayNextResultingBallAnimation();
    }

    /// <summary>
    /// Ends the round as the other tables do: bets open again and the table is cleared.
    /// </summary>
    void StopAllAnimations()
    {
        Globals.boolKenoAnimation = false;
        Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver(false);
        TableScript.ClearCart();
    }
}
