using UnityEngine;

/// <summary>
/// Main script of the double chance table, whose screen this version does not hold.
/// </summary>
public class DoubleMainSCript : MonoBehaviour
{
    public static DoubleMainSCript objDoubleMainSCript;
    /// <summary>
    /// Colours of a pressed and a released table button (NumberTableZoom's zoom buttons).
    /// </summary>
    public Color PressedbtnColor, ReleasebtnColor;
    public static float totalFsinglebetwin, totalSsinglebetwin, totalDoubleBetWin;
    /// <summary>
    /// True once the wheels have stopped, so a result that came later can be shown.
    /// </summary>
    public static bool boolAnimover;

    void Awake()
    {
        objDoubleMainSCript = this;
    }

    public void ClearBets()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    public void ShowDoubleResult(bool b)
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(b);
    }
}
