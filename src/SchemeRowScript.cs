/*
 * Fills one scheme table row: the matching-ball value, then each cell, with -1 shown as a blank
 * cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class SchemeRowScript : MonoBehaviour
{
    public Text matchingBallText;
    public Text[] cellsText;

    public void UpdateRow(int matchingBallValue, int[] cellsArray)
    {
        matchingBallText.text = matchingBallValue.ToString();
        // cellsText needs at least as many entries as cellsArray.
        for (int i = 0; i < cellsArray.Length; i++)
        {
            if (cellsArray[i] != -1)
            {
                cellsText[i].text = cellsArray[i].ToString();
            }
            else
            {
                cellsText[i].text = "";
            }
        }
    }
}
