using UnityEngine;

/// <summary>
/// Main script of the Matka table, whose screen this version does not hold.
/// </summary>
public class MatkaMainScript : MonoBehaviour
{
    public static MatkaMainScript mainScript;
    /// <summary>
    /// Value of the chip picked with the chip toggles.
    /// </summary>
    public static int ChipSelected;

    void Awake()
    {
        mainScript = this;
    }

    public void ClearBets()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    public void PlayAnimation()
    {
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { Globals.valMTKTimer }, "");
    }

    public void ResultBar(bool b)
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(b);
    }
}
