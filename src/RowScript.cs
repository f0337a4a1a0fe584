/*
 * One cart row in the Keno bet table: it shows its picked numbers and quantity and removes itself
 * from the cart on request. Start takes its sound from TableScript.tableScript, so that instance
 * must be set first; rows and cartList are kept as parallel lists, matched here by bet sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RowScript : MonoBehaviour
{
    private AudioSource recycle;
    public int[] bets;
    public int quantity;
    public Text[] betsText;
    public Text quantityText;
    public Button removeButton;

    // Start is called before the first frame update
    private void Start()
    {
        recycle = TableScript.tableScript.recycle;
        removeButton.onClick.AddListener(() => { RemoveRow(); });
        for (int i = 0; i < bets.Length; i++)
        {
            // Bets are stored 0-based, so adding 1 shows number 0 as 1.
            betsText[i].text = (bets[i] + 1).ToString();
        }

    }

    // Update is called once per frame
    private void Update()
    {
        quantityText.text = quantity.ToString();
    }

    public void RemoveRow()
    {
        for (int i = 0; i < KenoMainScript.cartList.Count; i++)
        {
            // A row matches when its bets are equal element by element and in the same order.
            if (KenoMainScript.cartList[i].myBets.SequenceEqual(this.bets))
            {
                KenoMainScript.rows.RemoveAt(i);
                KenoMainScript.cartList.RemoveAt(i);
                KenoMainScript.PlayCount -= quantity;
                Globals.TotalBet -= quantity;
                recycle.Play();
            }
        }

        if (KenoMainScript.cartList.Count == 0)
        {
            KenoMainScript.mainScript.playButton.interactable = false;
            TableScript.tableScript.removeAllButton.interactable = false;
            KenoMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
            KenoMainScript.mainScript.m_lastBet.gameObject.SetActive(true);
            KenoMainScript.lastBet1 = false;
        }
        Destroy(gameObject);
        KenoMainScript.counterCart--;
    }
}
