using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Keno number button.
/// </summary>
public class BetButtonScript : MonoBehaviour
{
    Color normalColor;

    void Awake()
    {
        normalColor = GetComponent<Image>().color;
    }

    /// <summary>
    /// Picks or drops this button's number: its index in KenoMainScript.betButtons, one below the
    /// number shown. At most ten numbers are picked, one for each SelectedBets slot.
    /// </summary>
    public void BetButtonClick()
    {
        int number = System.Array.IndexOf(KenoMainScript.betButtons, gameObject);
        if (KenoMainScript.Bet.Contains(number))
        {
            KenoMainScript.Bet.Remove(number);
        }
        else if (KenoMainScript.Bet.Count < 10)
        {
            KenoMainScript.Bet.Add(number);
        }
        SelectedBetsScript.SelectedBetsUIUpadate();
    }

    public void changeToWinningColor()
    {
        GetComponent<Image>().color = Globals.onColor;
    }

    public void changeToNormalColor()
    {
        GetComponent<Image>().color = normalColor;
    }
}
