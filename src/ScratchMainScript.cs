using UnityEngine;

/// <summary>
/// Main script of the scratch card game, whose screen this version does not hold.
/// </summary>
public class ScratchMainScript : MonoBehaviour
{
    public static ScratchMainScript mainScript;

    void Awake()
    {
        mainScript = this;
    }

    public void SetScratchNumber(string number)
    {
        Globals.scratchNo = number;
    }

    public void ClearBets()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    public void SetTranText(int tranId)
    {
        print("TranID : " + tranId);
    }

    public void ResultBar()
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(true);
    }
}
