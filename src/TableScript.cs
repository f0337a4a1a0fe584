/*
 * The Keno cart window, whose static methods add, update and clear bet rows that mirror
 * KenoMainScript.cartList. They keep rows and cartList index-aligned and keep Globals.TotalBet and
 * PlayCount in step. OnEnable publishes the instance and enables the remove-all button only when
 * the cart has entries; Start caches the row prefab and the scroll Content, which AddRow and the
 * clear methods need. AddRow merges a repeated bet into its existing row, otherwise it appends a
 * cart entry and a new RowScript at the same index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TableScript : MonoBehaviour
{
    private static GameObject tableCell;
    public static Transform content;
    public static TableScript tableScript;
    public AudioSource recycle;
    public Button closeButton, removeAllButton;
    public GameObject tableRow;

    private void OnEnable()
    {
        tableScript = this;

        if (KenoMainScript.cartList != null && KenoMainScript.cartList.Count > 0)
        {
            removeAllButton.interactable = true;
        }
        else
        {
            removeAllButton.interactable = false;
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        tableCell = tableRow;
        content = transform.Find("Scroll View").Find("Viewport").Find("Content");
        closeButton.onClick.AddListener(() => { CloseWindow(); });
        removeAllButton.onClick.AddListener(() => { ClearCart(); });
    }

    public static bool AddRow()
    {
        // A quantity of zero or less is rejected before any cart is built.
        if (KenoMainScript.GetQuantity() > 0)
        {
            MyCart tempCart = new MyCart();
            // SetCart must succeed and produce at least one picked number; otherwise the user is
            // asked to place bets.
            if (KenoMainScript.SetCart(out tempCart) && tempCart.myBets.Length != 0)
            {
                // Caps the running total at 100: with 95 already bet, a quantity of 10 gives 105
                // and is refused before anything changes.
                if (100f < Globals.TotalBet + KenoMainScript.quantity)
                {
                    MessageBox.Show("Upper Limit Reached");
                    return false;
                }

                // Totals are raised before the duplicate check, so both the merge path and the
                // new-row path count this quantity.
                KenoMainScript.PlayCount += KenoMainScript.quantity;
                Globals.TotalBet += KenoMainScript.quantity;
                //IF BET IS PRESENT UPDATE QUANTITY OF THE BET
                for (int i = 0; i < KenoMainScript.cartList.Count; i++)
                {
                    if (tempCart.myBets.SequenceEqual(KenoMainScript.cartList[i].myBets))
                    {
                        // Equal bet sequences merge: the existing entry is replaced with its
                        // quantity plus the new one, and no new row is made.
                        KenoMainScript.cartList[i] = new MyCart(KenoMainScript.cartList[i].myBets, KenoMainScript.cartList[i].myQuantity + KenoMainScript.GetQuantity());
                        UpdateRow(i);
                        return true;
                    }
                }
            }
            else
            {
                MessageBox.Show("Place your BETs please!");
                return false;
            }

            // The entry is appended before the row is created so the row lands at the same index,
            // which UpdateRow relies on.
            KenoMainScript.cartList.Add(tempCart);
            try
            {
                //Instantiaing table row
                GameObject row = Instantiate(tableCell);
                row.transform.SetParent(content);      //To add as child of the content instatiated from table by scroll rect
                row.GetComponent<RectTransform>().localScale = new Vector2((float)Screen.width / 1600 * row.GetComponent<RectTransform>().localScale.y, (float)Screen.width / 1600 * row.GetComponent<RectTransform>().localScale.y);
                KenoMainScript.rows.Add(row.GetComponent<RowScript>());
                //assigning row bets
                row.GetComponent<RowScript>().bets = KenoMainScript.cartList[KenoMainScript.cartList.Count - 1].myBets;

                UpdateRow(KenoMainScript.cartList.Count - 1);
                KenoMainScript.counterCart++;
                TableScript.tableScript.removeAllButton.interactable = true;
                KenoMainScript.mainScript.playButton.interactable = true;
                return true;
            }
            catch (System.ArgumentException exception)
            {
                print(exception.Message + " CartWindow Needs to be instantiate first");
                return false;
            }


        }
        else
        {
            MessageBox.Show("The QUANTITY should be more than 0!");
            return false;
        }

    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Update Row on time of row addition and when play initialy called if the row exists with same bet
    /// </summary>
    public static void UpdateRow(int index)
    {
        try
        {
            // Copies the cart quantity into the row, which RowScript shows on its next Update. An
            // index without a row is logged and skipped.
            KenoMainScript.rows[index].quantity = KenoMainScript.cartList[index].myQuantity;
        }
        catch (System.ArgumentOutOfRangeException exception)
        {
            print("Exception: " + exception.ParamName + " index=" + index);
        }
    }

    public static void ClearCart()
    {
        try
        {
            if (KenoMainScript.cartList.Count > 0)
            {
                //destroying rows
                KenoMainScript.counterCart = 0;
                tableScript.recycle.Play();
                tableScript.removeAllButton.interactable = false;
                KenoMainScript.cartList.Clear();
                KenoMainScript.PlayCount = 0;
                Globals.TotalBet = 0;
                KenoMainScript.rows.Clear();
                // Counts down to 1, so the child at index 0 of Content stays while all later rows
                // are destroyed.
                for (int i = content.childCount - 1; i > 0; i--)
                {
                    Destroy(content.GetChild(i).gameObject);
                }
                // The first character of drtype selects the mode: with 'F', or with 'O' while
                // AutoSpinControler.thisObj exists and its spin is 0, the play controls reset to
                // their empty-cart state.
                if (KenoMainScript.drtype[0] == 'F' || (KenoMainScript.drtype[0] == 'O' && AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0))
                {
                    KenoMainScript.mainScript.playButton.interactable = false;
                    tableScript.removeAllButton.interactable = false;
                    KenoMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
                    KenoMainScript.mainScript.m_lastBet.gameObject.SetActive(true);
                    KenoMainScript.lastBet1 = false;
                    KenoMainScript.mainScript.autoButton.interactable = true;
                }
            }
            // In 'O' mode the auto-spin loop flag is cleared, even when the cart was already
            // empty.
            if (KenoMainScript.drtype[0] == 'O' && AutoSpinControler.thisObj != null)
            {
                AutoSpinControler.thisObj.loop = false;
            }
        }
        catch (UnityEngine.UnityException)
        {
        }

    }

    public static void PlayResetFunc()
    {
        // Replaces the lists with new ones instead of clearing them, and leaves PlayCount and
        // counterCart as they are.
        if (KenoMainScript.cartList.Count > 0)
        {
            tableScript.recycle.Play();
            tableScript.removeAllButton.interactable = false;
            KenoMainScript.cartList = new List<MyCart>();
            KenoMainScript.rows = new List<RowScript>();
            Globals.TotalBet = 0;
            for (int i = content.childCount - 1; i > 0; i--)
            {
                Destroy(content.GetChild(i).gameObject);
            }
            KenoMainScript.mainScript.playButton.interactable = false;
        }
    }
}
