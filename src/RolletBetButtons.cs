/*
 * Makes one bet spot on a roulette-style table. Left clicks add the current chip and right clicks
 * subtract it, both through the inherited BET_CONTROLLER checks. Each accepted change is added to
 * JACKPOT_GAMECONTROLLER.TotalBet, scaled by RolletGameHolder.E8RCount, and pushed to
 * Globals.ButtonDataPush. Assigning SelfBetAmount spawns, relabels or destroys the chip on the
 * spot, so every bet change goes through that property. Global actions hooked in OnEnable clear
 * bets, tint chips in delete mode, store bets for repeat actions and set limits. Hovering parses
 * the object's name to light covered numbers and fill tooltip fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Holds one spot's bet and its chip; the bet rules it calls (InsertBet, MinusBet, CheckChipLimit,
/// CheckBalenceLimit, LowerLimit, UpperLimit, SelfIndex) come from BET_CONTROLLER.
/// </summary>
public class RolletBetButtons : BET_CONTROLLER,IButtonData,IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Buttons  Data controller SO
    /// </summary>
    [SerializeField]
    private SendScriptableData data;
 
    [SerializeField]
    private string SendValue;

    /// <summary>
    /// There is no use i think
    /// </summary>
    [SerializeField]
    private char SelfChar;

    /// <summary>
    /// Kept equal to SelfBetAmount by its setter; updateToolTip multiplies it by the pay factor.
    /// </summary>
    [SerializeField]
    private int betvalue;
    /// <summary>
    /// Backing field; write through SelfBetAmount so the chip stays in step with the amount.
    /// </summary>
    private int _selfBetAmount;
    
    /// <summary>
    /// Null while the spot holds no bet; chipSwapn creates it and chipDelete destroys it.
    /// </summary>
    [SerializeField]
    private GameObject chipInstance;
    private Image btnImage;

    private bool isWinImagesOn;

    private int[] gameObjectArray;
    /// <summary>
    /// Covered-number count taken from the first name segment on hover; it also picks the tooltip's
    /// pay case.
    /// </summary>
    private int touple;
    /// <summary>
    /// Children are indexed by table number; OnPointerExit clears children 0 to 36, so it needs at
    /// least 37.
    /// </summary>
    public GameObject HightLightPanel;

    /// <summary>
    /// There is no use for this variable.
    /// </summary>
    private string[] Tuple;
    /// <summary>
    /// Acts as a 0/1 flag for whether this spot's chip is counted in Globals.ChipCount; delete mode
    /// deletes only when it is 1.
    /// </summary>
    [SerializeField]
    private int TempDeletCount;


    void Awake()
    {
        Tuple = gameObject.name.Split(',');
    }

    /// <summary>
    /// Each of the four handlers added here is removed in OnDisable, so disabled spots get no
    /// global actions.
    /// </summary>
    private void OnEnable()
    {
        Globals.ACTION_CEARBET += ClearBet;
        Globals.ACTION_DELETBET += HeighLightDeletBet;
        Globals.ACTION_STORE_BET += StoreBet;
        Globals.ACTION_SET_LIMIT += GetLimits;
    }

    private void OnDisable()
    {
        Globals.ACTION_CEARBET -= ClearBet;
        Globals.ACTION_DELETBET -= HeighLightDeletBet;
        Globals.ACTION_STORE_BET -= StoreBet;
        Globals.ACTION_SET_LIMIT -= GetLimits;
    }

    // When limits are set, it sets the lowerlimit  and upperlimit based on ID... .
    private void GetLimits(SetLimit setlimit)
    {
        // The object's tag is the limit group key; only spots whose tag matches setlimit.Index
        // take the new limits.
        if (this.transform.CompareTag(setlimit.Index))
        {
            LowerLimit = setlimit.LowerLimit;
            UpperLimit = setlimit.UpperLimit;
        }
    }


    /// <summary>
    /// Every assignment, zero included, updates the chip: a positive amount spawns or relabels it,
    /// zero or less deletes it.
    /// </summary>
    public int SelfBetAmount { get => _selfBetAmount; set {
            _selfBetAmount = value;
            betvalue = value;
            CheckChipSituation(value);
        }
    }

    /// <summary>
    /// Tints an existing chip red while delete mode is on and white otherwise; a spot without a
    /// chip is skipped.
    /// </summary>
    private void HeighLightDeletBet()
    {
        if (chipInstance != null)
        {
            if (Globals.DeletToggle)
                chipInstance.GetComponent<Image>().color = Color.red;
            else
                chipInstance.GetComponent<Image>().color = Color.white;
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // Left adds, right subtracts; other mouse buttons do nothing.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            ADDClick();
        }
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            MinusClick();
        }
    }

    public void ADDClick()
    {
        // In delete mode a left click removes the whole bet instead of adding a chip.
        if (Globals.DeletToggle)
        {
            if (TempDeletCount > 0)
                DeletBet();
            else
                MessageBox.Show("No Bet for Delete. Please Close The Delete Toggle.");
        }
        else
        {
            int _chipValue = Globals.CURRENT_CHIP_VALUE;
            // If the chip fails the limit check, the spot stakes LowerLimit instead; with a lower
            // limit of 50 and a chip of 10, 50 is added.
            if (!CheckChipLimit(SelfBetAmount,_chipValue))
            {
                MessageBox.Show("LOWER LIMIT IS-"+ LowerLimit);
                _chipValue = LowerLimit;
            }
            // Totals and data change only after insertBet succeeds, so a rejected bet leaves them
            // untouched.
            if (insertBet(SelfBetAmount, _chipValue))
            {
                // The stake counts once per E8RCount; a chip of 10 with E8RCount 3 adds 30.
                JACKPOT_GAMECONTROLLER.TotalBet += _chipValue * RolletGameHolder.E8RCount;
                DataCollect(_chipValue);
                Globals.ACTION_BET_BUTTON_SOUNDON.Invoke();
            }
        }
    }

    public void MinusClick()
    {
        if (!Globals.DeletToggle)
        {
            // minusBet returns false when the bet drops to zero or below and does that accounting
            // itself, so this block runs only for a partial removal.
            if (minusBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= Globals.CURRENT_CHIP_VALUE * RolletGameHolder.E8RCount;
                DataCollect(-Globals.CURRENT_CHIP_VALUE);
            }
        }
        else
        {
            MessageBox.Show("Delete Toggle is on");
        }
    }

    private bool insertBet(int _curentBoxBet, int _chipValue)
    {
        
        // The balance is checked for the full cost, chip times E8RCount, before the base InsertBet
        // runs.
        if (!CheckBalenceLimit(_chipValue * RolletGameHolder.E8RCount))
        {
            print("enter");
            MessageBox.Show("LOW BALANCE-");
            return false;
        }

        GetBetBoxData betData = InsertBet(_curentBoxBet, _chipValue);
        // Assigned before the error check, so the chip shows whatever amount InsertBet returned
        // even when it reports an error.
        SelfBetAmount = betData.Amount;
        if (betData.IsEroor)
        {
            MessageBox.Show(betData.Error);
            return false;
        }
        return true; 
    } 

    private bool minusBet(int _curentBoxBet, int _chipValue)
    {
        GetBetBoxData betData = MinusBet(_curentBoxBet, _chipValue);
        // If MinusBet returns 0 or less, the whole remaining bet is taken out of the totals and
        // pushed as negative. With a bet of 10 and E8RCount 2, TotalBet drops by 20 and
        // DataCollect gets -10. The method then returns false so the caller does not subtract
        // again.
        if (betData.Amount <= 0)
        {
            if (SelfBetAmount > 0)
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= SelfBetAmount * RolletGameHolder.E8RCount;
                DataCollect(-SelfBetAmount);
                SelfBetAmount = betData.Amount;
            }
            
            return false;
        }
       
        SelfBetAmount = betData.Amount;
        if (betData.IsEroor)
        {
            MessageBox.Show(betData.Error);
            return false;
        }
        return true;

    }

    void CheckChipSituation(int _betamount)
    {
        if (_betamount > 0)
        {
            chipSwapn(_betamount);
        }
        else
        {
            chipDelete();
        }
    }

    void chipSwapn( int _betamount)
    {
        if (chipInstance != null)
        {
            ChipAnmount(_betamount);
            // GetChipImage reads SelfBetAmount, which the setter has already updated before
            // calling here.
            chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
        }
        else
        {
            chipInstance = Instantiate(Globals.CHIP_PREFAB);
            // Passing false keeps the prefab's local layout under the spot instead of its world
            // position.
            chipInstance.transform.SetParent(gameObject.transform, false);
            chipInstance.transform.rotation = Quaternion.EulerAngles(0, 0, 0);
            ChipAnmount(_betamount);
            chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];

            // Counts this spot's chip in Globals.ChipCount only once; chipDelete undoes it.
            if (TempDeletCount== 0)
            {
                TempDeletCount += 1;
                Globals.ChipCount += TempDeletCount;
            }
        }

    }

    void DataCollect(int _data)
    {
        // Sends a one-element batch holding this spot and its signed change.
        Globals.ButtonDataPush(new IButtonData[] { this },new int[] {_data});
    }

    void DeletBet()
    {
        // The totals are taken from SelfBetAmount before ClearBet sets it to 0.
        DataCollect(-SelfBetAmount);
        JACKPOT_GAMECONTROLLER.TotalBet -= SelfBetAmount * RolletGameHolder.E8RCount;
        chipDelete();
        ClearBet();
    }

    void ChipAnmount(int _betamount)
    {
        // Expects the chip prefab's first child to carry the Text that shows the amount.
        var text = chipInstance.transform.GetChild(0).GetComponent<Text>();
        text.text = _betamount.ToString();
    }

    /// <summary>
    /// Returns the index of the largest chip value that divides the bet exactly. For 1500, the
    /// checks for 100000, 25000, 5000 and 1000 fail and 500 divides it, so 5. Any positive amount
    /// falls through to 0 at worst, and zero or negative gives -1.
    /// </summary>
    public int GetChipImage()
    {
        if (SelfBetAmount > 0)
        {
            if (SelfBetAmount % 100000 == 0)
                return 9;

            if (SelfBetAmount % 25000 == 0)
                return 8;

            if (SelfBetAmount % 5000 == 0)
                return 7;

            if (SelfBetAmount % 1000 == 0)
                return 6;

            if (SelfBetAmount % 500 == 0)
                return 5;

            if (SelfBetAmount % 100 == 0)
                return 4;

            if (SelfBetAmount % 50 == 0)
                return 3;

            if (SelfBetAmount % 25 == 0)
                return 2;

            if (SelfBetAmount % 10 == 0)
                return 1;

            if (SelfBetAmount % 1 == 0)
                return 0;
        }
        return -1;
    }


    void chipDelete()
    {
        if (chipInstance != null)
        {
            // ChipCount drops only if this spot added to it.
            if (TempDeletCount == 1)
            {
                Globals.ChipCount -= TempDeletCount;
                TempDeletCount -= 1;
            }
            DestroyChip();
        }
    }

    void DestroyChip()
    {
        // Destroys the chip at once rather than at frame end.
        DestroyImmediate(chipInstance.gameObject);
    }

    /// <summary>
    /// Removes the chip through the setter but leaves TotalBet and pushed data unchanged.
    /// </summary>
    public void ClearBet()
    {
        SelfBetAmount = 0;
    }

    //=========================== TO  STORE  ALL TYPE OF BETS IN LIST===========================//
    public void StoreBet()
    {
        // Runs on ACTION_STORE_BET and handles each spot according to the current global action;
        // Undo and other values do nothing.
        switch (Globals.buttonClikedAction)
        {
            case Globals.BetButtonAction.LastBet:
                StoreLastBet();
                break;

            case Globals.BetButtonAction.DoubleUp:
                StoreDoubleUpBet();

                break;
            case Globals.BetButtonAction.Even:
                StoreEvenBets();

                break;
            case Globals.BetButtonAction.Odd:
                StoreOddBets();

                break;
            case Globals.BetButtonAction.Undo:

                break;
                default:
                return;
        }
    }

    public void ButtonClickedActions(int bet)
    {
        // Replays a stored amount on this spot for the current action; the DoubleUp, Odd and Even
        // bodies are empty.
        switch (Globals.buttonClikedAction)
        {
            case Globals.BetButtonAction.LastBet:
                
                LastBet(bet);
                break;

            case Globals.BetButtonAction.Undo:
                Undo(bet);
                break;

            case Globals.BetButtonAction.DoubleUp:
                DoubleUp(bet);
                break;
            case Globals.BetButtonAction.Even:
                Even(bet);
                break;
            case Globals.BetButtonAction.Odd:
                Odd(bet);
                break;
            default:
                return;
        }
    }

    void StoreLastBet()
    {
        // Only spots holding a bet are recorded; the three lists grow together and stay
        // index-aligned. WriteDataDictionry.Add throws if the object's name is already a key.
        if (SelfBetAmount > 0)
        {
            Globals.lastBetbuttons.Add(this);
            Globals.lastBetAmount.Add(SelfBetAmount);
            Globals.doubleBetAmount.Add(SelfBetAmount);
            Globals.WriteDataDictionry.Add(gameObject.name, SelfBetAmount.ToString());

        }

    }

    void StoreDoubleUpBet()
    {
        if (SelfBetAmount <= 0)
        {
            return;
        }
        // Only spots already listed in doubleBetButtons are doubled.
        if (Globals.doubleBetButtons.Contains(this))
        {
            var index = Globals.doubleBetButtons.IndexOf(this);
            // Inserting the current amount again doubles it, so SelfBetAmount / 2 afterwards is
            // the added part; 40 becomes 80, 40 is stored, and 40 times E8RCount is added to
            // TotalBet.
            if (insertBet(SelfBetAmount, SelfBetAmount))
            {
                Globals.doubleBetAmount[index] = (SelfBetAmount / 2);
                JACKPOT_GAMECONTROLLER.TotalBet += SelfBetAmount / 2 * RolletGameHolder.E8RCount;
            }
            else
            {
                // On failure, the entry is removed from both lists at the same index so they stay
                // aligned.
                Globals.doubleBetButtons.RemoveAt(index);
                Globals.doubleBetAmount.RemoveAt(index);
            }
        }
    }

    void StoreEvenBets()
    {
        // SelfIndex comes from the base class; index 0 counts as even and gets one chip.
        if (SelfIndex % 2 == 0)
        {
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                Globals.OddEvenBetButtons.Add(this);
                Globals.OddEvenBetAmounts.Add(Globals.CURRENT_CHIP_VALUE);
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE * RolletGameHolder.E8RCount;
            }
        }

    }

    void StoreOddBets()
    {
        // Odd indexes get one current chip, recorded in the same shared lists as the even bets.
        if (SelfIndex % 2 == 1)
        {
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                Globals.OddEvenBetButtons.Add(this);
                Globals.OddEvenBetAmounts.Add(Globals.CURRENT_CHIP_VALUE);
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE * RolletGameHolder.E8RCount;
            }
        }
    }

    public void LastBet(int bet)
    {
        print("LAST BET ENTER "+bet);
        // The bet is inserted as if the spot were empty; if it fails, _objE8R is told through
        // LastBetNotSet and totals are left alone.
        if (!insertBet(0, bet))
        {
            RolletGameHolder._objE8R.LastBetNotSet();
            return;
        }
        // Adds the whole SelfBetAmount, which equals bet only if the spot held nothing before.
        JACKPOT_GAMECONTROLLER.TotalBet += SelfBetAmount * RolletGameHolder.E8RCount;

    }

    public void Undo(int bet)
    {
        // Goes through the setter, so the chip is relabelled or deleted when the bet reaches zero.
        SelfBetAmount -= bet;
        JACKPOT_GAMECONTROLLER.TotalBet -= bet * RolletGameHolder.E8RCount;
    }

    public void DoubleUp(int bet)
    {
    }

    private void Odd(int bet)
    { 
    }

    private void Even(int bet)
    { 
    }

    //==================================PAYOUTS CODE===========

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The name is expected as "count,n1-n2-..."; for "2,17-20", children 17 and 20 of
        // HightLightPanel are lit.
        string[] nameParts = gameObject.name.Split(',');
        touple = int.Parse(nameParts[0]);
        string[] gameObjectStrign = nameParts[1].Split('-');
        gameObjectArray = new int[gameObjectStrign.Length];
        for (int i = 0; i < touple; i++)
        {
            HightLightPanel.transform.GetChild(int.Parse(gameObjectStrign[i])).GetComponent<Image>().enabled = true;
        }
        updateToolTip();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Turns off all 37 number highlights, whichever ones were lit.
        for (int i = 0; i < 37; i++)
        {
            HightLightPanel.transform.GetChild(i).GetComponent<Image>().enabled = false;

        }
        RolletGameHolder.showTooltip = false;
        RolletGameHolder._objE8R.PayOutText.text = "";
    }

    //updates tooltip for each type of odds
    public void updateToolTip()
    {
        // Set for every count, even one with no case below; such a count keeps the earlier pays
        // and limits but still shows the tooltip.
        RolletGameHolder.toolTipBet = SelfBetAmount;
        switch (touple)
        {
            case 1:
                RolletGameHolder.toolTipPays = (betvalue * Globals.RSinglePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                // The ratio shows profit per 10 staked; a single pay factor of 36 gives "10:350".
                RolletGameHolder.toolTipPayoutsRatio = "10:"+((Globals.RSinglePay-1f) * 10f).ToString();
                break;
            case 2:
                RolletGameHolder.toolTipPays = (betvalue * Globals.RDoublePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                RolletGameHolder.toolTipPayoutsRatio = "10:" + ((Globals.RDoublePay - 1f) * 10f).ToString();
                break;
            case 3:
                RolletGameHolder.toolTipPays = (betvalue * Globals.RTriplePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                RolletGameHolder.toolTipPayoutsRatio = "10:" + ((Globals.RTriplePay - 1f) * 10f).ToString();
                break;
            case 4:
                RolletGameHolder.toolTipPays = (betvalue * Globals.RQuadruplePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                RolletGameHolder.toolTipPayoutsRatio = "10:" + ((Globals.RQuadruplePay - 1f) *10f).ToString();
                break;
            case 6:
                RolletGameHolder.toolTipPays = (betvalue * Globals.RHextuplePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                RolletGameHolder.toolTipPayoutsRatio = "10:" + ((Globals.RHextuplePay - 1f) * 10f).ToString();
                break;
            case 12:
                RolletGameHolder.toolTipPays = (betvalue * Globals.RDuoDecuplePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                RolletGameHolder.toolTipPayoutsRatio = "10:" + ((Globals.RDuoDecuplePay - 1f) * 10f).ToString();
                break;
            case 18:
                RolletGameHolder.toolTipPays = (betvalue * Globals.ROctoDecuplePay);
                RolletGameHolder.toolTipMinBet = LowerLimit;
                RolletGameHolder.toolTipMaxBet = UpperLimit;
                RolletGameHolder.toolTipPayoutsRatio = "10:" + ((Globals.ROctoDecuplePay - 1f) * 10f).ToString();
                break;
        }
        RolletGameHolder.showTooltip = true;
    }

}
