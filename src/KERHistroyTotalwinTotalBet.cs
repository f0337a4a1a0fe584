/*
 * Opens a detail popup for one history transaction when its entry is left-clicked. The popup shows
 * the transaction ID and draw time, then gets one row per bet from each Globals.listHistory record
 * whose trans_id matches. Each row shows a dash-joined list of numbers for groups of up to 6, or a
 * named outside bet for larger groups, followed by "stake : return". The return uses the pay rate
 * for the group size when the drawn result is among the bet's numbers, and is 0 otherwise. With
 * boolWinTrans set, losing rows are dropped.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KERHistroyTotalwinTotalBet : MonoBehaviour, IPointerClickHandler {
    public string TranNo;
    /// <summary>
    /// Compared with each record's trans_id after Convert.ToInt32, so a record whose id cannot
    /// convert throws and is reported by the catch below.
    /// </summary>
    public int TransactionID;
    public string DrawTime;
    /// <summary>
    /// When true, rows for bets that missed the result are destroyed right after creation.
    /// </summary>
    public bool boolWinTrans;
    public GameObject objHistoryPopUp;
    public GameObject objHistoryPopUpElement;
    public GameObject objHistoryPopUpParent;
    public GameObject objHistoryPopUpElementParent;
    /// <summary>
    /// Set when any of the current bet's numbers equals the result, and reset before the next bet
    /// is examined.
    /// </summary>
    private bool numberExists;

    public void OPNE() {
        numberExists = false;
        float pay = 0f;
        // Each click instantiates a new popup under HISTORY, so repeated clicks create further
        // copies.
        GameObject clone = Instantiate<GameObject>(objHistoryPopUp);
        clone.transform.SetParent(GameObject.Find("HISTORY").transform, false);
        // Child 1 and child 6 of the popup hold the transaction ID and draw time labels.
        clone.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TransactionID.ToString();
        clone.transform.GetChild(6).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = DrawTime.ToString();
        Debug.Log(DrawTime);
        // Every record is scanned, so several records sharing the trans_id all add rows to the
        // same popup.
        for (int i = 0; i < Globals.listHistory.Count; i++) {
            try {
                if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID) {
                    // nooftupple is the number of bets in the record; row j of nballs, tupple[j]
                    // and nbet[j] describe bet j.
                    for (int j = 0; j < (Globals.listHistory[i].nooftupple); j++) {
                        GameObject clone1 = Instantiate<GameObject>(objHistoryPopUpElement);
                        clone1.transform.SetParent(GameObject.Find("KERHistoryDetailsChildParent").transform, false);
                        // Groups of up to 6 numbers are listed one by one; larger groups are shown
                        // by name.
                        if (Globals.listHistory[i].tupple[j] <= 6) {
                            string bets = "";
                            for (int k = 0; k < (Globals.listHistory[i].nballs.GetLength(1)); k++) {
                                // A match anywhere in the row sets numberExists, and later numbers
                                // cannot clear it.
                                if (Globals.listHistory[i].nballs[j, k] == Convert.ToInt32(Globals.listHistory[i].result) && !numberExists) {
                                    numberExists = true;
                                }
                                // -1 marks the end of the used slots in this row.
                                if (Globals.listHistory[i].nballs[j, k] == -1) { break; }

                                // Number 37 is shown as "00"; for example, row 0, 37, -1 yields
                                // "0-00".
                                if (Globals.listHistory[i].nballs[j, k].ToString() == "37") {
                                    bets += "00";
                                } else {
                                    bets += Globals.listHistory[i].nballs[j, k].ToString();
                                }

                                // A dash is added only when another used number follows, so the
                                // text never ends in a dash; row 5, 8, -1 yields "5-8".
                                if (k < (Globals.listHistory[i].nballs.GetLength(1)) - 1) {
                                    if (Globals.listHistory[i].nballs[j, k + 1] == -1) { break; }
                                    bets += "-";
                                }
                            }
                            // Example: a 2-number bet of 10 that contains the result shows "10 : "
                            // followed by 10 times RDoublePay.
                            if (numberExists) {
                                numberExists = false;
                                switch (Globals.listHistory[i].tupple[j]) {
                                    case 1:
                                        pay = Globals.RSinglePay;
                                        break;
                                    case 2:
                                        pay = Globals.RDoublePay;
                                        break;
                                    case 3:
                                        pay = Globals.RTriplePay;
                                        break;
                                    case 4:
                                        pay = Globals.RQuadruplePay;
                                        break;
                                    case 5:
                                        pay = Globals.RQuintuple;
                                        break;
                                    case 6:
                                        pay = Globals.RHextuplePay;
                                        break;
                                    case 12:
                                        pay = Globals.RDuoDecuplePay;
                                        break;
                                    case 18:
                                        pay = Globals.ROctoDecuplePay;
                                        break;
                                }
                            } else {
                                // A missed bet still gets a row with zero return unless
                                // boolWinTrans asks for winners only.
                                pay = 0;
                                if (boolWinTrans) {
                                    Destroy(clone1);
                                    clone1 = null;
                                }
                            }
                            if (clone1) {
                                clone1.transform.GetChild(0).GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text = bets;
                                // The row reads stake, a colon, then stake times pay; with pay 0
                                // the second figure is 0.
                                clone1.transform.GetChild(1).GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text = Globals.listHistory[i].nbet[j].ToString() + " : " + (Globals.listHistory[i].nbet[j] * pay).ToString();
                            }
                        } else {
                            string bets = "";
                            // Holds one large group's numbers for roulette_index; 18 slots cover
                            // the largest group size handled below, so tupple[j] must not exceed
                            // 18.
                            int[] arrs = new int[18];
                            for (int k = 0; k < Globals.listHistory[i].tupple[j]; k++) {
                                arrs[k] = Globals.listHistory[i].nballs[j, k];
                            }
                            // roulette_index turns the size and numbers into an index; 152 to 164
                            // name the dozens, rows, snake, halves, colours and parity, and any
                            // other index leaves the label empty.
                            int roulette_indexs = RouletteManager.roulette_index(Globals.listHistory[i].tupple[j], arrs);
                            switch (roulette_indexs) {
                                case 152:
                                    bets = "1ST 12";
                                    break;
                                case 153:
                                    bets = "2ND 12";
                                    break;
                                case 154:
                                    bets = "3RD 12";
                                    break;
                                case 155:
                                    bets = "3RD ROW";
                                    break;
                                case 156:
                                    bets = "2ND ROW";
                                    break;
                                case 157:
                                    bets = "1ST ROW";
                                    break;
                                case 158:
                                    bets = "SNAKE";
                                    break;
                                case 159:
                                    bets = "1 TO 18";
                                    break;
                                case 160:
                                    bets = "19 TO 36";
                                    break;
                                case 161:
                                    bets = "RED";
                                    break;
                                case 162:
                                    bets = "BLACK";
                                    break;
                                case 163:
                                    bets = "ODD";
                                    break;
                                case 164:
                                    bets = "EVEN";
                                    break;
                            }
                            // Unlike the small-group path, every slot is scanned here, including
                            // -1 slots.
                            for (int k = 0; k < (Globals.listHistory[i].nballs.GetLength(1)); k++) {
                                if (Globals.listHistory[i].nballs[j, k] == Convert.ToInt32(Globals.listHistory[i].result) && !numberExists) {
                                    numberExists = true;
                                }
                            }
                            if (numberExists) {
                                numberExists = false;
                                switch (Globals.listHistory[i].tupple[j]) {
                                    case 1:
                                        pay = Globals.RSinglePay;
                                        break;
                                    case 2:
                                        pay = Globals.RDoublePay;
                                        break;
                                    case 3:
                                        pay = Globals.RTriplePay;
                                        break;
                                    case 4:
                                        pay = Globals.RQuadruplePay;
                                        break;
                                    case 5:
                                        pay = Globals.RQuintuple;
                                        break;
                                    case 6:
                                        pay = Globals.RHextuplePay;
                                        break;
                                    case 12:
                                        pay = Globals.RDuoDecuplePay;
                                        break;
                                    case 18:
                                        pay = Globals.ROctoDecuplePay;
                                        break;
                                }
                            } else {
                                pay = 0;
                                if (boolWinTrans) {
                                    Destroy(clone1);
                                    clone1 = null;
                                }
                            }

                            if (clone1 != null) {
                                clone1.transform.GetChild(0).GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text = bets;
                                clone1.transform.GetChild(1).GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text = Globals.listHistory[i].nbet[j].ToString() + " : " + (Globals.listHistory[i].nbet[j] * pay).ToString();
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                MonoBehaviour.print("History Details");
                MonoBehaviour.print(ex);
                MonoBehaviour.print(" i = " + i.ToString() + " " + Globals.listHistory[i].trans_id);
            }
        }
    }

    /// <summary>
    /// Only the left button opens the details.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            OPNE();
        }

    }
}
