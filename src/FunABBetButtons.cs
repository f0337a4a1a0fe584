/*
 * A clickable bet area on a Unity UI board. Left clicks add the current chip value through the
 * base controller's InsertBet, and right clicks remove it through MinusBet. Each accepted change
 * is mirrored into JACKPOT_GAMECONTROLLER.TotalBet and pushed through Globals.ButtonDataPush.
 * Writing SelfBetAmount is the one path that keeps the on-screen chip in step: a positive amount
 * creates or relabels a chip child, and zero destroys it. While enabled, the component listens to
 * Globals actions for clearing, limits, stored-bet replay, delete highlighting and win lights.
 * Awake caches the button Image and takes SendValue and SelfChar from the shared data asset by
 * matching this object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System;

public class FunABBetButtons : BET_CONTROLLER, IButtonData, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Lookup asset scanned in Awake; the entry whose Tag equals this GameObject's name supplies
    /// SendValue and SelfChar.
    /// </summary>
    [SerializeField] SendScriptableData data;
    [SerializeField] string SendValue;
    /// <summary>
    /// Compared in WinLightOn against the characters derived from the winning string.
    /// </summary>
    [SerializeField] char SelfChar;

    [SerializeField] int betvalue;

    int _selfBetAmount;

    [SerializeField] GameObject chipInstance;


    [SerializeField] Sprite _heighlightImage;
    [SerializeField] Sprite _winImage;
    [SerializeField] Sprite _normalImage;



    Image btnImage;
    bool isWinImagesOn;

    /// <summary>
    /// Acts as a 0/1 flag for whether this button is counted in Globals.ChipCount. chipSwapn raises
    /// it to 1 and adds 1; chipDelete lowers it and subtracts 1, so a button counts at most once.
    /// OnPointerClick also reads it to tell whether there is a bet to delete.
    /// </summary>
    [SerializeField] int TempDeletCount;




    /// <summary>
    /// Every write refreshes the chip visuals, so assigning 0 here is also how a chip gets removed.
    /// </summary>
    public int SelfBetAmount
    {
        get => _selfBetAmount; set
        {
            _selfBetAmount = value;
            betvalue = value;
            CheckChipSituation(value);
        }
    }

    /// <summary>
    /// Positive amounts create or relabel the chip; zero or negative amounts remove it.
    /// </summary>
    void CheckChipSituation(int _betamount)
    {
        if (_betamount > 0)
        {
            chipSwapn(_betamount);
            print($"Chip swpan   if   {_betamount}");
        }
        else
        {
            print($"Chip delete{_betamount}");
            chipDelete();
        }


        print($"CHIPP COUNT   {Globals.ChipCount}     ===================================");

    }


    void chipUpdate(int _betamount)
    {
        ChipAnmount(_betamount);
        chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
    }


    void chipDelete()
    {
        if (chipInstance != null)
        {
            print("chip delet");


            // Subtracting only while the flag is 1 keeps repeated clears from lowering the global
            // count twice.
            if (TempDeletCount == 1)
            {
                Globals.ChipCount -= TempDeletCount;
                TempDeletCount--;
                print($"CHIP DELET {Globals.ChipCount}");

            }

            DestroyChip();

        }

    }


    /// <summary>
    /// Picks an index into Globals.GloblaChipImages from the largest denomination that divides the
    /// amount, tested from 100000 downward. For example, 1500 fails 100000, 25000, 5000 and 1000
    /// but passes 500, giving 5. 75 fails 50 but passes 25, giving 2. 7 falls through to 0. Callers
    /// reach this only with a positive amount, so the -1 result is never used as an index.
    /// </summary>
    public int GetChipImage()
    {
        if (SelfBetAmount > 0)
        {
            if (SelfBetAmount % 100000 == 0)
            {
                return 9;
            }
            else if (SelfBetAmount % 25000 == 0)
            {
                return 8;
            }
            else if (SelfBetAmount % 5000 == 0)
            {
                return 7;
            }
            else if (SelfBetAmount % 1000 == 0)
            {
                return 6;
            }
            else if (SelfBetAmount % 500 == 0)
            {
                return 5;
            }
            else if (SelfBetAmount % 100 == 0)
            {
                return 4;
            }
            else if (SelfBetAmount % 50 == 0)
            {
                return 3;
            }
            else if (SelfBetAmount % 25 == 0)
            {
                return 2;
            }
            else if (SelfBetAmount % 10 == 0)
            {
                return 1;
            }
            else if (SelfBetAmount % 1 == 0)
            {
                return 0;
            }
            else
            {
                return -1;
            }







        }
        else
        {
            return -1;
        }



    }

    /// <summary>
    /// The negative report and the TotalBet reduction read SelfBetAmount, so they must run before
    /// ClearBet sets it to zero. ClearBet's own pass through chipDelete then finds the chip already
    /// destroyed, because Unity compares destroyed objects equal to null.
    /// </summary>
    void DeletBet()
    {
        DataCollect(-SelfBetAmount);
        JACKPOT_GAMECONTROLLER.TotalBet -= SelfBetAmount;
        chipDelete();
        ClearBet();
    }

    /// <summary>
    /// DestroyImmediate removes the chip in the same frame, so null checks later in this call chain
    /// already see it gone.
    /// </summary>
    void DestroyChip()
    {
        btnImage.sprite = _normalImage;
        DestroyImmediate(chipInstance.gameObject);
        print($"CHIP Is  {chipInstance.gameObject}");
    }


    /// <summary>
    /// An existing chip is only relabelled. Otherwise a chip is built from Globals.CHIP_PREFAB and
    /// parented with worldPositionStays false, so it keeps its prefab layout inside the button. The
    /// button then switches to the highlight sprite and joins the global chip count once.
    /// </summary>
    void chipSwapn(int _betamount)
    {
        if (chipInstance != null)
        {
            print($"chip update {_betamount}");

            ChipAnmount(_betamount);
            chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
        }
        else
        {
            print($"chip Swapn{_betamount}");

            chipInstance = Instantiate(Globals.CHIP_PREFAB);
            chipInstance.transform.SetParent(transform, false);

            ChipAnmount(_betamount);

            chipInstance.GetComponent<Image>().sprite = Globals.GloblaChipImages[GetChipImage()];
            btnImage.sprite = _heighlightImage;

            if (TempDeletCount == 0)
            {
                TempDeletCount++;
                Globals.ChipCount += TempDeletCount;
            }

        }
    }


    void ChipAnmount(int _betamount)
    {
        print($"chip update ");

        // Expects the chip prefab's first child to carry the amount label as a Text component.
        chipInstance.transform.GetChild(0).GetComponent<Text>().text = _betamount.ToString();
    }


    private void Awake()
    {
        btnImage = GetComponent<Image>();

        // If several entries match, the last one wins; if none match, SendValue and SelfChar keep
        // their Inspector values.
        foreach (var item in data.SendValueDictionry)
        {
            if (string.Compare(item.Tag, name) == 0)
            {
                SendValue = item.SendValue;
                SelfChar = item.CodeName;
            }
        }
    }


    /// <summary>
    /// The limits are broadcast to every button, and only those whose tag equals setlimit.Index
    /// adopt them.
    /// </summary>
    void GetLimits(SetLimit setlimit)
    {
        if (transform.CompareTag(setlimit.Index))
        {
            LowerLimit = setlimit.LowerLimit;
            UpperLimit = setlimit.UpperLimit;
        }
    }

    void OnEnable()
    {
        // Each subscription here is removed in OnDisable, so disabled buttons ignore global
        // actions.
        Globals.ACTION_CEARBET += ClearBet;
        Globals.ACTION_SET_LIMIT += GetLimits;
        Globals.ACTION_STORE_BET += StoreBet;
        Globals.ACTION_DELETBET += HeighLightDeletBet;
        Globals.ACTION_WINIMAGE_OFF += WinLightOff;
        Globals.ACTION_WINIMAGE_ON += WinLightOn;


    }

    void OnDisable()
    {
        Globals.ACTION_CEARBET -= ClearBet;
        Globals.ACTION_SET_LIMIT -= GetLimits;
        Globals.ACTION_STORE_BET -= StoreBet;
        Globals.ACTION_DELETBET -= HeighLightDeletBet;
        Globals.ACTION_WINIMAGE_OFF -= WinLightOff;
        Globals.ACTION_WINIMAGE_ON -= WinLightOn;




    }



    /// <summary>
    /// While delete mode is on, the chip is tinted red to mark it removable; otherwise it is
    /// restored to white.
    /// </summary>
    void HeighLightDeletBet()
    {
        if (chipInstance != null)
        {
            if (Globals.DeletToggle)
            {
                chipInstance.GetComponent<Image>().color = Color.red;
            }
            else
            {
                chipInstance.GetComponent<Image>().color = Color.white;
            }
        }
    }

    public void ClearBet()
    {
        print($"clear Start ==================" + chipInstance );
        SelfBetAmount = 0;
        print($"clear END ==================" + chipInstance );
    }





    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // In delete mode, a left click removes this button's whole bet instead of adding a
            // chip.
            if (Globals.DeletToggle)
            {
                if (TempDeletCount > 0)
                {
                    DeletBet();
                }
                else
                {
                    MessageBox.Show("No Bet for Delete. Please Close The Delete Toggle.");
                }

                return;
            }




            // TotalBet, the data push and the sound happen only when the base controller accepted
            // the insert.
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {

                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
                DataCollect(Globals.CURRENT_CHIP_VALUE);

                Globals.ACTION_BET_BUTTON_SOUNDON();
            }

        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            // Removing chips one at a time is blocked while delete mode is on.
            if (Globals.DeletToggle)
            {
                MessageBox.Show("Delete Toggle is on");
                return;
            }



            if (minusBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= Globals.CURRENT_CHIP_VALUE;

                DataCollect(-Globals.CURRENT_CHIP_VALUE);
                Globals.ACTION_BET_BUTTON_SOUNDON();

            }
        }

    }

    /// <summary>
    /// The returned Amount is written to SelfBetAmount even on error, so the chip shows whatever
    /// the base controller settled on. Any error is shown to the player and reported as false.
    /// </summary>
    bool insertBet(int _curentBoxBet, int _chipValue)
    {
        var _betData = InsertBet(_curentBoxBet, _chipValue);

        print($"Get self Bet{chipInstance}   {_betData.Amount}");

        SelfBetAmount = _betData.Amount;

        if (_betData.IsEroor)
        {
            print(" {this.name}  having   {Data.Error}");
            if (_curentBoxBet < LowerLimit && _betData.Amount == 0)
            {
                MessageBox.Show(_betData.Error);

            }
            else
            {
                MessageBox.Show(_betData.Error);
            }

            return false;
        }

        return true;
    }



    /// <summary>
    /// When MinusBet leaves nothing, the whole remaining bet is withdrawn here. For example, with a
    /// bet of 30 and a result of 0, TotalBet drops by 30, -30 is pushed and the chip is removed. It
    /// returns false so the caller does not subtract the chip value a second time.
    /// </summary>
    bool minusBet(int _curentBoxBet, int _chipValue)
    {
        var _betData = MinusBet(_curentBoxBet, _chipValue);


        if (_betData.Amount <= 0)
        {
            if (SelfBetAmount > 0)
            {
                JACKPOT_GAMECONTROLLER.TotalBet -= SelfBetAmount;
                DataCollect(-SelfBetAmount);
                SelfBetAmount = _betData.Amount;
            }
            return false;
        }

        SelfBetAmount = _betData.Amount;


        if (_betData.IsEroor)
        {
            print(" {this.name}  having   {Data.Error}");
            MessageBox.Show(_betData.Error);
            return false;
        }




        return true;
    }

    /// <summary>
    /// Sends this button and its signed change as single-element parallel arrays.
    /// </summary>
    void DataCollect(int _data)
    {
        Globals.ButtonDataPush(new IButtonData[] { this }, new int[] { _data });
    }



    /// <summary>
    /// Runs on Globals.ACTION_STORE_BET and chooses the store routine from the current global
    /// button action; Undo and unknown actions store nothing.
    /// </summary>
    public void StoreBet()
    {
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

    /// <summary>
    /// Replays a per-button amount according to the same global action selector used by StoreBet.
    /// </summary>
    public void ButtonClickedActions(int bet)
    {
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


    void Odd(int bet)
    {
    }

    void Even(int bet)
    {
    }

    /// <summary>
    /// Subtracting through the property also shrinks or removes the chip.
    /// </summary>
    public void Undo(int bet)
    {
        SelfBetAmount -= bet;
        JACKPOT_GAMECONTROLLER.TotalBet -= bet;
    }

    /// <summary>
    /// Replays the stored bet from an empty box; TotalBet grows only if the insert was accepted.
    /// </summary>
    public void LastBet(int bet)
    {
        print("LAST BET ENTER");
        if (!insertBet(0, bet))
            return;

        JACKPOT_GAMECONTROLLER.TotalBet += SelfBetAmount;
    }

    public void DoubleUp(int bet)
    {
    }



    /// <summary>
    /// Appends to parallel lists, so the same index refers to this button's entry in
    /// lastBetbuttons, lastBetAmount and doubleBetAmount.
    /// </summary>
    void StoreLastBet()
    {

        if (SelfBetAmount > 0)
        {
            Globals.lastBetbuttons.Add(this);
            Globals.lastBetAmount.Add(SelfBetAmount);
            Globals.doubleBetAmount.Add(SelfBetAmount);
            Globals.WriteDataDictionry.Add(SendValue, SelfBetAmount.ToString());
        }
    }

    /// <summary>
    /// Only buttons already listed in doubleBetButtons are doubled, by inserting their own amount
    /// again. After success SelfBetAmount holds the doubled value, so halving it recovers the added
    /// part: 200 becomes 400, and 200 is stored and added to TotalBet. On failure the entry is
    /// removed from both lists at the same index to keep them aligned.
    /// </summary>
    void StoreDoubleUpBet()
    {

        if (SelfBetAmount <= 0)
            return;
        if (Globals.doubleBetButtons.Contains(this))
        {

            int index = Globals.doubleBetButtons.IndexOf(this);

            if (insertBet(SelfBetAmount, SelfBetAmount))
            {


                Globals.doubleBetAmount[index] = SelfBetAmount / 2;
                JACKPOT_GAMECONTROLLER.TotalBet += SelfBetAmount / 2;
            }
            else
            {
                Globals.doubleBetButtons.RemoveAt(index);
                Globals.doubleBetAmount.RemoveAt(index);
            }
            print("C  {GLOBAL.lastBetbuttons.Count} and index is {index}");

        }
    }

    /// <summary>
    /// Only buttons with an even SelfIndex add the current chip value, and each accepted add is
    /// recorded in the paired odd/even lists.
    /// </summary>
    void StoreEvenBets()
    {

        if (SelfIndex % 2 == 0)
        {
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {

                Globals.OddEvenBetButtons.Add(this);
                Globals.OddEvenBetAmounts.Add(Globals.CURRENT_CHIP_VALUE);
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
            }
        }
    }
    /// <summary>
    /// Mirror of StoreEvenBets for odd SelfIndex values.
    /// </summary>
    void StoreOddBets()
    {
        if (SelfIndex % 2 == 1)
        {
            if (insertBet(SelfBetAmount, Globals.CURRENT_CHIP_VALUE))
            {

                Globals.OddEvenBetButtons.Add(this);
                Globals.OddEvenBetAmounts.Add(Globals.CURRENT_CHIP_VALUE);
                JACKPOT_GAMECONTROLLER.TotalBet += Globals.CURRENT_CHIP_VALUE;
            }
        }

    }

    /// <summary>
    /// Hover changes the sprite only when there is no chip, because a placed bet keeps the
    /// highlight sprite.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (chipInstance == null)
            btnImage.sprite = _heighlightImage;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (chipInstance == null)
            btnImage.sprite = _normalImage;
    }

    #region LEDON/LEDOFF

    /// <summary>
    /// Reads at least three characters from WinNumber, and a shorter string throws. Character 0 is
    /// compared as is. Character 1 is compared as is and also mapped to a colour: 'r' for 'D' or
    /// 'H', otherwise 'b'. Character 2 is compared as is and also mapped to a size: 's' for '1' to
    /// '6', 'o' for '7', otherwise 'l'. For example, 'H' then '3' gives 'r' and 's'. The button
    /// lights if SelfChar equals any derived character.
    /// </summary>
    public void WinLightOn(string WinNumber)
    {
        // Reset each round so WinLightOff restores only buttons lit by the latest result.
        isWinImagesOn = false;

        char getAandB = ' ';
        char getSuit = ' ';
        char getColor = ' ';
        char getNumber = ' ';
        char getSmalLarge = ' ';

        char[] _getWinNumber = WinNumber.ToCharArray();

        getAandB = _getWinNumber[0];
        getSuit = _getWinNumber[1];

        getColor = (_getWinNumber[1] == 'D' || _getWinNumber[1] == 'H') ? 'r' : 'b';
        getNumber = _getWinNumber[2];

        getSmalLarge = (_getWinNumber[2] == '1' || _getWinNumber[2] == '2' || _getWinNumber[2] == '3' || _getWinNumber[2] == '4' || _getWinNumber[2] == '5' || _getWinNumber[2] == '6') ? 's' : 'l';
        if (_getWinNumber[2] == '7')
        {
            getSmalLarge = 'o';
        }

        if (SelfChar == getAandB)
        {
            isWinImagesOn = true;

            print($"WIN NUMBER {WinNumber}  game object name {SelfChar}charAndarBahar  {getAandB}");
        }
        else if (SelfChar == getSuit)
        {
            isWinImagesOn = true;
            print($"WIN NUMBER {WinNumber}  game object name {SelfChar}charAndarBahar  {getSuit}");
        }
        else if (SelfChar == getColor)
        {
            isWinImagesOn = true;
            print($"WIN NUMBER {WinNumber}  game object name {SelfChar}charAndarBahar  {getColor}");
        }
        else if (SelfChar == getSmalLarge)
        {
            isWinImagesOn = true;
            print($"WIN NUMBER {WinNumber}  game object name {SelfChar}charAndarBahar  {getSmalLarge}");
        }
        else if (SelfChar == getNumber)
        {
            isWinImagesOn = true;
            print($"WIN NUMBER {WinNumber}  game object name {SelfChar}charAndarBahar  {getAandB}");
        }


        if (isWinImagesOn)
        {
            btnImage.sprite = _winImage;
        }
    }


    /// <summary>
    /// The argument is ignored; only buttons lit by WinLightOn go back to the normal sprite.
    /// </summary>
    public void WinLightOff(string WinNumber)
    {
        if (isWinImagesOn)
        {
            btnImage.sprite = _normalImage;
        }
    }

    #endregion

}
