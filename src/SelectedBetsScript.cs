/*
 * Shows up to ten sorted selected Keno numbers in text fields and blanks the rest. Start copies
 * the field array into a static so the static update can reach it, so Start must run before any
 * update.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class SelectedBetsScript : MonoBehaviour
{
    public Text[] selectedBets = new Text[10];
    private static Text[] selectedBetsCopy;

    // Start is called before the first frame update
    private void Start()
    {
        selectedBetsCopy = selectedBets.Clone() as Text[];
    }

    public static void SelectedBetsUIUpadate()
    {
        KenoMainScript.Bet.Sort();
        for (int i = 0; i < 10; i++)
        {
            if (KenoMainScript.Bet != null && i < KenoMainScript.Bet.Count)
            {
                selectedBetsCopy[i].text = (KenoMainScript.Bet[i] + 1).ToString();
            }
            else
            {
                selectedBetsCopy[i].text = "";
            }
        }
    }
}
