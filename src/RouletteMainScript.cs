using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main script of the roulette tables whose screens this version does not hold.
/// </summary>
public class RouletteMainScript : MonoBehaviour
{
    public static RouletteMainScript m_roulMainScript;
    public GameObject[] m_imageMasks;
    public Text m_Drtime, m_Drdate, m_DrOltid;
    public Animator m_RouletteGameobjZoom;

    void Awake()
    {
        m_roulMainScript = this;
    }

    public void Reset()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }
}
