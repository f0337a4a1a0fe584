/*
 * Drives one betting spot on the table. The object's name, such as "2,5-8", gives the count of
 * numbers covered before the comma and the highlight cells after it. Clicks add or remove stake in
 * steps of KERMainScript.chipSelected, within per-count limits read from Globals. Each change is
 * written to KERMainScript.BetButtonDictionary under the object's name and shown by a chip sprite
 * over the spot. AddBet, MinusBet and DeletChip adjust Globals.TotalBet directly, while lastbet
 * and DoubleUp leave the total to KERMainScript.UpdateTotalBet.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KERBetClick : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
    /// <summary>
    /// Smallest and largest stake this spot accepts, chosen in Start from the covered count; a
    /// count other than 1, 2, 3, 4, 6, 12 or 18 leaves the values set in the inspector.
    /// </summary>
    public float LowerLimit;
    public float UpperLimit;
    /// <summary>
    /// Stake currently on this spot; Start resets it to zero, and each change is copied into or
    /// removed from BetButtonDictionary.
    /// </summary>
    public float Amount;
    /// <summary>
    /// Chip shown over the table for this stake, null until the first stake; after Destroy, Unity
    /// compares it equal to null, so the next ChipInstantiate builds a new one.
    /// </summary>
    public GameObject ChipInstace;
    /// <summary>
    /// Prefab copied for each new table chip, taken from KERMainScript.instantiateChip in Start.
    /// </summary>
    private GameObject chip;
    public float temp;
    public GameObject HightLightPanel;
    private int[] gameObjectArray;
    private int touple;

    void Start() {
        HightLightPanel = GameObject.Find("HeightlightTableButtons").gameObject;
        chip = GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().instantiateChip;
        ChipInstace = null;
        Amount = 0f;
        // For a name like "4,1-2-4-5" the part before the comma, "4", selects the quadruple limits
        // below.
        string[] strArray = gameObject.name.Split(',');
        string[] strArray2 = strArray[1].Split('-');
        if (strArray[0] == "1") {
            LowerLimit = Globals.MinSingleValue;
            UpperLimit = Globals.MaxSingleValue;
        } else if (strArray[0] == "2") {
            LowerLimit = Globals.MinDoubleValue;
            UpperLimit = Globals.MaxDoubleValue;
        } else if (strArray[0] == "3") {
            LowerLimit = Globals.MinTripleValue;
            UpperLimit = Globals.MaxTripleValue;
        } else if (strArray[0] == "4") {
            LowerLimit = Globals.MinQuadrupleValue;
            UpperLimit = Globals.MaxQuadrupleValue;
        } else if (strArray[0] == "6") {
            LowerLimit = Globals.MinHextupleValue;
            UpperLimit = Globals.MaxHextupleValue;
        } else if (strArray[0] == "12") {
            LowerLimit = Globals.MinDuoDecupleValue;
            UpperLimit = Globals.MaxDuoDecupleValue;
        } else if (strArray[0] == "18") {
            LowerLimit = Globals.MinOctoDecupleValue;
            UpperLimit = Globals.MaxOctoDecupleValue;
        }
    }

    /// <summary>
    /// A left click adds a chip; a right click removes one chip's worth, but only while the delete
    /// toggle is off.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            AddBet();
        }
        if (eventData.button == PointerEventData.InputButton.Right) {
            if (KERMainScript.DeleteFlagIsOn) {
                MessageBox.Show("Delet Toogle is On");
            } else {
                MinusBet();
            }
        }
    }

    /// <summary>
    /// Checks run in order: a chip must be selected, the chip must not exceed the balance, and the
    /// stake plus chip must stay within UpperLimit; each failure shows its own message and changes
    /// nothing.
    /// </summary>
    public void AddBet() {
        if (KERMainScript.chipSelected > 0f) {
            if (this.CheckBalence()) {
                if (CheckUpperLimit()) {
                    // Example: with LowerLimit 10, Amount 0 and a 5 chip, Chipvalue returns 10, so
                    // the first stake on the spot becomes 10 and TotalBet grows by 10.
                    this.temp = this.Chipvalue();
                    if (KERMainScript.Balance < this.temp) {
                        MessageBox.Show("Low Points");
                        return;
                    }
                    // With the delete toggle on, a left click removes the whole stake instead of
                    // adding.
                    if (KERMainScript.DeleteFlagIsOn) {
                        DeletChip();
                    } else {
                        this.Amount += this.temp;
                        this.ChipInstantiate();
                        // The dictionary holds the full stake for this spot, not the increment.
                        if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name)) {
                            KERMainScript.BetButtonDictionary[gameObject.name] = this.Amount;
                        } else {
                            KERMainScript.BetButtonDictionary.Add(gameObject.name, this.Amount);
                        }
                        Globals.TotalBet += this.temp;
                        GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Betbuttonsoundmethod();
                    }
                } else {
                    Debug.Log(this.Amount.ToString() + "Upper Limit Reached");
                    Globals.Server_Error = " Your selected chip is " + KERMainScript.chipSelected.ToString() + "Your Upper Limt is " + this.UpperLimit.ToString();
                    MessageBox.Show(Globals.Server_Error);
                }
            } else {
                Globals.Server_Error = "Low Points";
                MessageBox.Show(Globals.Server_Error);
            }
        } else {
            Globals.Server_Error = "Please Select Chip";
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// Removes the whole stake: destroys the chip, takes Amount back out of TotalBet, zeroes it and
    /// drops the dictionary entry; with no chip shown it only shows a message.
    /// </summary>
    private void DeletChip() {
        if (ChipInstace == null) {
            MessageBox.Show("Delet Toogle is On");
        } else {
            Destroy(ChipInstace);
            Globals.TotalBet -= Amount;
            Amount = 0;
            KERMainScript.BetButtonDictionary.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// Takes one selected chip off the stake if the remainder stays at or above LowerLimit,
    /// otherwise clears the whole stake. Example with LowerLimit 10 and a 10 chip: Amount 30
    /// becomes 20, while Amount 15 is cleared and all 15 leaves TotalBet.
    /// </summary>
    public void MinusBet() {
        if (CheckLowerLimit()) {
            Amount -= KERMainScript.chipSelected;
            Globals.TotalBet -= KERMainScript.chipSelected;
            ChipInstantiate();
            if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name)) {
                KERMainScript.BetButtonDictionary[gameObject.name] = this.Amount;
            } else {
                KERMainScript.BetButtonDictionary.Add(gameObject.name, this.Amount);
            }
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Betbuttonsoundmethod();
        } else {
            Destroy(ChipInstace);
            Globals.TotalBet -= Amount;
            Amount = 0f;
            KERMainScript.BetButtonDictionary.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// Sets the stake to LastBetAmount outright rather than adding to it, provided it is within
    /// UpperLimit; the total is then recomputed by KERMainScript.UpdateTotalBet instead of being
    /// adjusted here.
    /// </summary>
    public void lastbet(float LastBetAmount) {
        if (LastBetAmount <= this.UpperLimit) {
            this.Amount = LastBetAmount;
            this.ChipInstantiate();
            if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name)) {
                KERMainScript.BetButtonDictionary[gameObject.name] = this.Amount;
            } else {
                KERMainScript.BetButtonDictionary.Add(gameObject.name, this.Amount);
            }
            KERMainScript.UpdateTotalBet();
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
        } else {
            Debug.Log(this.Amount.ToString() + "Upper Limit Reached");
            Globals.Server_Error = " Your selected chip is " + KERMainScript.chipSelected.ToString() + "Your Upper Limt is " + this.UpperLimit.ToString();
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// Doubling is refused when twice the amount would exceed the upper limit. DoubleBet calls it
    /// only for spots that hold a stake.
    /// </summary>
    public void DoubleUp() {
        if ((Amount * 2f) <= UpperLimit) {
            Amount *= 2f;
            ChipInstantiate();
            if (KERMainScript.BetButtonDictionary.ContainsKey(gameObject.name)) {
                KERMainScript.BetButtonDictionary[gameObject.name] = Amount;
            } else {
                KERMainScript.BetButtonDictionary.Add(gameObject.name, Amount);
            }
            // The stake is replaced by its double, so the total is recomputed rather than
            // incremented.
            KERMainScript.UpdateTotalBet();
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
        } else {
            Debug.Log(Amount.ToString() + "Upper Limit Reached");
            Globals.Server_Error = " Your selected chip is " + KERMainScript.chipSelected.ToString() + "Your Upper Limt is " + UpperLimit.ToString();
            MessageBox.Show(Globals.Server_Error);
        }
    }

    /// <summary>
    /// Compares the selected chip alone with KERMainScript.Balance.
    /// </summary>
    public bool CheckBalence() {
        return KERMainScript.chipSelected <= KERMainScript.Balance;
    }

    /// <summary>
    /// Example: LastTotalBet 100, Amt 30 and Balance 80 give 70 &lt;= 80, so the result is true.
    /// </summary>
    public bool CheckBalenceForLastBet(float Amt) {
        return (KERMainScript.LastTotalBet - Amt) <= KERMainScript.Balance;
    }

    public bool CheckUpperLimit() {
        return (Amount + KERMainScript.chipSelected) <= UpperLimit;
    }

    public bool CheckLowerLimit() {
        return (Amount - KERMainScript.chipSelected) >= LowerLimit;
    }

    /// <summary>
    /// Returns the amount to add: the selected chip, or LowerLimit when stake plus chip would still
    /// fall below it, in which case a message names the limit.
    /// </summary>
    public float Chipvalue() {
        if ((Amount + KERMainScript.chipSelected) < this.LowerLimit) {
            MessageBox.Show("Lower Limit is " + this.LowerLimit.ToString());
            return this.LowerLimit;
        }
        return KERMainScript.chipSelected;
    }

    /// <summary>
    /// Creates the table chip on first use and afterwards only refreshes its sprite and label, both
    /// following the denomination ChipObject picks for the current Amount.
    /// </summary>
    public void ChipInstantiate() {
        GameObject obj2 = this.ChipObject();
        if (ChipInstace == null) {
            // The chip starts at this spot's localPosition; SetParent with worldPositionStays
            // false keeps that value as its local position inside TableChipContainer.
            ChipInstace = Instantiate(chip, this.transform.localPosition, Quaternion.identity);
            ChipInstace.transform.SetParent(GameObject.Find("TableChipContainer").transform, false);
            ChipInstace.transform.localScale = Vector3.one * 0.5f;
            ChipInstace.transform.GetComponent<Image>().sprite = obj2.transform.GetChild(0).GetComponent<Image>().sprite;
            ChipInstace.transform.GetChild(0).GetComponent<Text>().text = Amount.ToString();
            // Child 1 is the delete highlight, hidden until HeightLightChipForDelete turns it on.
            ChipInstace.transform.GetChild(1).gameObject.SetActive(false);
        } else {
            ChipInstace.transform.GetComponent<Image>().sprite = obj2.transform.GetChild(0).GetComponent<Image>().sprite;
            ChipInstace.transform.GetChild(0).GetComponent<Text>().text = Amount.ToString();
        }
    }

    public void HeightLightChipForDelete(bool b) {
        if (ChipInstace != null) {
            ChipInstace.transform.GetChild(1).gameObject.SetActive(b);
        }
    }

    /// <summary>
    /// Picks the largest denomination that divides Amount evenly, testing from 3000 down to 1 and
    /// mapping them to Chips[8] through Chips[0]. Example: 1500 skips 3000 and 1000 and matches
    /// 500, giving Chips[6]; 7 falls through to Chips[0]. Zero, negative or fractional amounts
    /// return null.
    /// </summary>
    public GameObject ChipObject() {
        if (Amount > 0f) {
            if ((Amount % 3000) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[8]);
            }
            if ((Amount % 1000) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[7]);
            }
            if ((Amount % 500) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[6]);
            }
            if ((Amount % 100) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[5]);
            }
            if ((Amount % 50) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[4]);
            }
            if ((Amount % 10) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[3]);
            }
            if ((Amount % 5) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[2]);
            }
            if ((Amount % 2) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[1]);
            }
            if ((Amount % 1) == 0f) {
                return (GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().Chips[0]);
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the name again: the count before the comma sets touple, and the first touple
    /// dash-separated indices after it select highlight cells, so the name must list at least that
    /// many. Only cells not already lit are recorded.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData) {
        string[] strArray = gameObject.name.Split(',');
        touple = Convert.ToInt32(strArray[0]);
        string[] strArray2 = strArray[1].Split('-');
        gameObjectArray = new int[strArray2.Length];
        for (int i = 0; i < this.touple; i++) {
            if (!HightLightPanel.transform.GetChild(Convert.ToInt32(strArray2[i])).GetComponent<Image>().enabled) {
                HightLightPanel.transform.GetChild(Convert.ToInt32(strArray2[i])).GetComponent<Image>().enabled = true;
                gameObjectArray[i] = Convert.ToInt32(strArray2[i]);
            }
        }
        updateToolTip();
    }

    /// <summary>
    /// Turns off the first 37 highlight cells, not only those this spot lit, and hides the tooltip.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
        for (int i = 0; i < 0x25; i++) {
            HightLightPanel.transform.GetChild(i).GetComponent<Image>().enabled = false;
        }
        KERMainScript.showTooltip = false;
    }

    /// <summary>
    /// Writes the tooltip fields for this spot's count; the loop body ignores z, so it writes the
    /// same values once per recorded cell and nothing when the array is empty.
    /// </summary>
    public void updateToolTip() {
        for (int z = 0; z < gameObjectArray.Length; z++) {
            KERMainScript.toolTipBet = Amount;
            switch (touple) {
                case 1:
                    KERMainScript.toolTipPays = Amount * Globals.RSinglePay;
                    KERMainScript.toolTipMinBet = Globals.MinSingleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxSingleValue;
                    // With a pay of 36 the ratio text reads "10:350".
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.RSinglePay - 1) * 10);
                    break;
                case 2:
                    KERMainScript.toolTipPays = Amount * Globals.RDoublePay;
                    KERMainScript.toolTipMinBet = Globals.MinDoubleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxDoubleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.RDoublePay - 1) * 10);
                    break;
                case 3:
                    KERMainScript.toolTipPays = Amount * Globals.RTriplePay;
                    KERMainScript.toolTipMinBet = Globals.MinTripleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxTripleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.RTriplePay - 1) * 10);
                    break;
                case 4:
                    KERMainScript.toolTipPays = Amount * Globals.RQuadruplePay;
                    KERMainScript.toolTipMinBet = Globals.MinQuadrupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxQuadrupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.RQuadruplePay - 1) * 10);
                    break;
                case 6:
                    KERMainScript.toolTipPays = Amount * Globals.RHextuplePay;
                    KERMainScript.toolTipMinBet = Globals.MinHextupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxHextupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.RHextuplePay - 1) * 10);
                    break;
                case 12:
                    KERMainScript.toolTipPays = Amount * Globals.RDuoDecuplePay;
                    KERMainScript.toolTipMinBet = Globals.MinDuoDecupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxDuoDecupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.RDuoDecuplePay - 1) * 10);
                    break;
                case 18:
                    KERMainScript.toolTipPays = Amount * Globals.ROctoDecuplePay;
                    KERMainScript.toolTipMinBet = Globals.MinOctoDecupleValue;
                    KERMainScript.toolTipMaxBet = Globals.MaxOctoDecupleValue;
                    KERMainScript.toolTipPayoutsRatio = "10:" + ((Globals.ROctoDecuplePay - 1) * 10);
                    break;
            }
            KERMainScript.showTooltip = true;
        }
    }
}
