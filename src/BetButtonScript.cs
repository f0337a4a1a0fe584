using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Keno number button.
/// </summary>
public class BetButtonScript : MonoBehaviour
{
    public void changeToWinningColor()
    {
        GetComponent<Image>().color = Globals.onColor;
    }
}
