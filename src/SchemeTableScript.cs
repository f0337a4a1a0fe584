/*
 * A scheme table window whose static AddRow builds rows from a prefab under its Content child.
 * Start stores the prefab and Content in statics, so AddRow works only after one instance has
 * started. The window hides on Escape or its close button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SchemeTableScript : MonoBehaviour
{
    private static GameObject tableCell;
    private static Transform content;
    public Button closeButton;
    public GameObject tableRow;

    // Start is called before the first frame update
    private void Start()
    {
        tableCell = tableRow;
        content = transform.Find("Content");
        closeButton.onClick.AddListener(() => { CloseWindow(); });

    }

    private void Update()
    {
        if (Input.GetKey("escape"))
        {
            gameObject.SetActive(false);
        }
    }

    public static bool AddRow(int matchingBallValue, int[] cellsArray)
    {
        try
        {
            GameObject row = Instantiate(tableCell);
            row.transform.SetParent(content);
            // Scales by screen width against a 1600-pixel reference, using the prefab's y scale
            // for both axes; for example an 800-pixel-wide screen halves it.
            row.GetComponent<RectTransform>().localScale = new Vector2((float)Screen.width / 1600 * row.GetComponent<RectTransform>().localScale.y, (float)Screen.width / 1600 * row.GetComponent<RectTransform>().localScale.y);
            row.GetComponent<SchemeRowScript>().UpdateRow(matchingBallValue, cellsArray);
            return true;
        }
        catch (ArgumentException exception)
        {
            print(exception.Message + " SchemeWindow Needs to be instantiate first");
            return false;
        }
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

}
