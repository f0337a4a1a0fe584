/*
 * Runs a roulette betting scene in one of two modes, three wheels or eight, chosen in Awake from
 * the active scene name. It extends a base game controller and overrides its hooks for playing
 * results, showing the result history, drawing the timer and resetting the wheel toggles. In
 * three-wheel mode, tweened wheels end in a callback chain that alternates WheelAnmationComplete
 * and ImageShift to reveal one result marker at a time, then raises the panel and places trophies.
 * In eight-wheel mode, each call animates one ball object. Rcount, GetResult and the static wheel
 * count are shared across these callbacks, and ClearWheelElement resets them.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;
using TMPro;

public class RolletGameHolder : JACKPOT_GAMECONTROLLER
{

    #region Validations
    /// <summary>
    /// Static handle to the instance, assigned in Awake.
    /// </summary>
    public static RolletGameHolder _objE8R;
    #endregion Validations

    /// <summary>
    /// Indexed by wheel; child 0 of each entry carries the MeshRenderer, the Animator and the
    /// RStopBall component that AnimationStart drives.
    /// </summary>
    [Space][SerializeField] private GameObject[] InRotatedBall;  //BallObjects

    /// <summary>
    /// Order of numbers around the wheel; the position of a result in this list sets its rotation
    /// angle.
    /// </summary>
    [SerializeField] private List<int> RolletNumbers;
    [SerializeField] private GameObject _chipPrefab;
    [SerializeField] private Image TimerCircle;
    [SerializeField] private List<Sprite> chipimages;
    /// <summary>
    /// Backing store for E8RCount. Because it is static, every instance shares one count; Start and
    /// RolletTableToggleOFf reset it to 3 or 8.
    /// </summary>
    [SerializeField] static int RolletCount = 0;                                                    // RolletCount

    #region  Last results numbers
    /// <summary>
    /// History slots, one array per wheel: A receives entries whose res_no is 1, and so on up to H
    /// for 8. Each array is indexed by the column counter in DisplayResult.
    /// </summary>
    [Space][SerializeField] private GameObject[] Lastreult_A;
    [SerializeField] private GameObject[] Lastreult_B;
    [SerializeField] private GameObject[] Lastreult_C;
    [SerializeField] private GameObject[] Lastreult_D;
    [SerializeField] private GameObject[] Lastreult_E;
    [SerializeField] private GameObject[] Lastreult_F;
    [SerializeField] private GameObject[] Lastreult_G;
    [SerializeField] private GameObject[] Lastreult_H;
    #endregion
    /// <summary>
    /// Indexed by result number; TrophyOn reparents a trophy under the entry for the winning
    /// number.
    /// </summary>
    [SerializeField] private GameObject[] RoulleteNumbers;
    [SerializeField] private GameObject[] Trophis;
    [SerializeField] private Sprite[] ChipImageSprites;
    [SerializeField] private GameObject ChipPanelButton;
    /// <summary>
    /// Set around each change the code makes to a toggle's isOn, so that RolletTolgleSelection
    /// ignores the change instead of recounting.
    /// </summary>
    [SerializeField] private bool IsTableProcessing;
    [SerializeField]public Text PayOutText;


    #region Toltip,convince,animation  work
    [Space] public static float toolTipBet = 0;
    public static float toolTipPays = 0;
    public static float toolTipMinBet = 0;
    public static float toolTipMaxBet = 0;
    /// <summary>
    /// OnGUI reads this payout string together with showTooltip.
    /// </summary>
    public static string toolTipPayoutsRatio;
    public static bool showTooltip;
    private static string tooltipTxt;

    //rect tooltis
    private static Vector2 tooltipsize = new Vector2(0f, 0f);
    private static Vector2 tootlTipPosition = new Vector2(0f, 0f);

    public static float AnimationTimeToReach = 5.0f;
    public static float AnimationMaxValue = 5.0f;
    public static float AnimationMinValue = 1.0f;
    #endregion Toltip,convince,animation  work


    /// <summary>
    /// Hold the interactable state of the last-bet and double buttons while delete mode is on, so
    /// that DeletBet can restore them afterwards.
    /// </summary>
    Boolean forlastbet = false, forDoublebet = false;
    int cardCount;
    int[] dummyResultList;
    /// <summary>
    /// Per-wheel selection toggles; RolletTolgleSelection indexes this array by the toggle's name
    /// parsed as an integer.
    /// </summary>
    public Toggle[] ERToggle;
    /// <summary>
    /// Derives mode settings from the scene name. A scene named "3Rollete" gives 3 result rows, 10
    /// history entries per wheel and a chip panel target of -135.23; any other name gives 8, 5 and
    /// -200.
    /// </summary>
    private void Awake()
    {
        _objE8R = this;
        _SceneName = SceneManager.GetActiveScene().name;
        rolletrsultcnt = _SceneName.Equals("3Rollete") ? 3 : 8;
        getlastresult = _SceneName.Equals("3Rollete") ? 10 : 5;
        Is3Rollet = _SceneName.Equals("3Rollete") ? true : false;
        chipMove = _SceneName.Equals("3Rollete") ? -135.23f : -200f;
        // Records the local positions of the three result markers, WheelGameObject children 4 to
        // 6, before ImageShift moves them, so that ClearWheelElement can put them back.
        if (Is3Rollet)
        {
            int recount = 4;
            for (int i = 0; i < 3; i++)
            {
                OrignalPostion[i] = WheelGameObject.transform.GetChild(recount).localPosition;
                recount++;
            }
        }
        // Hands the background panel, sprites and toggles to Globals, which BG_ImageChanged uses
        // to switch backgrounds.
        Globals._bgpanel = BG_Panel;
        Globals._BackGroundImage = BG_Image;
        Globals._toggleobject = toggleSelect;
        Globals._BGCorenerImage = null;
        Globals._toggleNumbers = 0;


    }
    private void OnEnable()
    {
        // The matching removals in OnDisable stop these events from calling into this object after
        // it is disabled; the base calls keep the parent's subscriptions in step.
        Globals.ACTION_3_RolletPanelDown += GetPanelDown;
        Globals.ACTION_OFF_WINOBJECT += ReadyToNextBet;
        base.OnEnable();
    }
    private void OnDisable()
    {
        Globals.ACTION_3_RolletPanelDown -= GetPanelDown;
        Globals.ACTION_OFF_WINOBJECT -= ReadyToNextBet;
        base.OnDisable();
    }

    /// <summary>
    /// The Space key clears every wheel toggle except the one at index 0, which stays as it is.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            for (int i = 1; i < ERToggle.Length; i++)
            {
                ERToggle[i].isOn = false;
            }
        }
    }

    #region Only Unity Work
    [SerializeField] private UnityEngine.UI.Toggle[] toggleSelect; //Toggle
    #endregion Only Unity Work
    [SerializeField] private Button Rule;
    [SerializeField] private GameObject RuleDetiles;
    [SerializeField] RInnerWheel InnerWheel;

    void Start()
    {
        // On mobile the text file goes under the persistent data path, because the application
        // data folder is not writable on devices.
        if (Globals.isMobile)
        {
            Globals.Path = Application.persistentDataPath + "/txtfile";
        }
        else
        {
            Globals.Path = Application.dataPath + "/txtfile";
        }
       
        // Only the eight-wheel mode runs the file path check.
        if (!Is3Rollet) { Globals.FilePathChekaing(); }
        Rule.onClick.AddListener(() => { showRule(); });
        Globals._Rcount = Is3Rollet.Equals(true) ? 3 : 8;
        MaskImageOnOff(false);
        Globals.CHIP_PREFAB = _chipPrefab;
        Init();
       
        // Copies the inspector chip sprites into the global array so that other code can reach
        // them by index.
        Globals.GloblaChipImages = new Sprite[chipimages.Count];
        for (int i = 0; i < chipimages.Count; i++)
        {
            Globals.GloblaChipImages[i] = chipimages[i];
        }
        RolletCount = Is3Rollet.Equals(true) ? 3 : 8;
        ChipPanelUpDown.onClick.AddListener(delegate { ChipPanelUp(); });
        
    }

    void showRule()
    {
        RuleDetiles.SetActive(true);
    }

    #region Set Chip method
    /// <summary>
    /// Applies the chosen chip first. When the toggle is on, it then shows the chip's sprite and
    /// amount on the panel button and flips the chip panel. The toggle's tag must be a numeric
    /// index into ChipImageSprites, or int.Parse throws.
    /// </summary>
    public void OnclickSetdata(Toggle t)
    {

        SetChip(t);
        if (t.isOn)
        {

            ChipPanelButton.transform.GetComponent<Image>().sprite = ChipImageSprites[int.Parse(t.tag)];
            ChipPanelButton.transform.GetChild(0).GetComponent<TMP_Text>().text = t.GetComponent<ChipAmount>().Amount.ToString();
            ChipPanelUp();
        }
    }
    #endregion Set Chip method

    #region Delet Bet Button
    /// <summary>
    /// Switches delete mode on or off. Turning it on saves the states of the last-bet and double
    /// buttons and disables every bet-editing button. Turning it off re-enables clean and undo.
    /// With no chips on the table, last-bet is enabled only when a previous bet exists, and double
    /// stays off. Otherwise both buttons return to their saved states.
    /// </summary>
    public void DeletBet(Toggle t)
    {
        
        if (t.isOn)
        {
            CleanBtn.interactable = false;
            UndoBtn.interactable = false;
            forlastbet = LastbetBtn.interactable;
            forDoublebet = DoubleUpBtn.interactable;
            LastbetBtn.interactable = false;
            DoubleUpBtn.interactable = false;
            Globals.DeletToggle = true;
            Globals.ACTION_DELETBET();
        }
        else
        {
            CleanBtn.interactable = true;
            UndoBtn.interactable = true;
            Globals.DeletToggle = false;
            Globals.ACTION_DELETBET();
            if (Globals.ChipCount <= 0)
            {
               if( Globals.lastBetbuttons.Count > 0)
                {
                    LastbetBtn.interactable = true;
                    DoubleUpBtn.interactable = false;

                }
                
            }
            else
            {
                LastbetBtn.interactable = forlastbet;
                DoubleUpBtn.interactable = forDoublebet;

            }
            print("Count " + Globals.ChipCount.ToString());
        }
        print("A");
        
    }
    #endregion Delet Bet Button
    [SerializeField] private int AutoCount = 5;
    public List<int> SelectedRoulletList = new List<int>();
    /// <summary>
    /// Copies the results and starts one wheel's animation. Only result[0] is used, and the jackpot
    /// string is parsed as the wheel index, so a non-numeric value throws. All wheel toggles are
    /// locked until RolletTableToggleOFf unlocks them.
    /// </summary>
    public override void PlayAnimtion(int[] result, string jackpot)
    {

        cardCount = 0;
        dummyResultList = new int[result.Length];
        Array.Copy(result, dummyResultList, result.Length);
        if (Is3Rollet)
        {
            THREEWheelAnimationStart(result[0], int.Parse(jackpot));
        }
        else
        {
            AnimationStart(result[0], int.Parse(jackpot));
        }
        foreach (var TOL in ERToggle)
        {
            TOL.interactable = false;
        }
    }

    string AnimationResult = "";

    /// <summary>
    /// Two-digit keys so that results padded with a leading zero match; "00" is excluded from both
    /// arrays and handled as green zero.
    /// </summary>
    private string[] RedColorArray = new string[] { "01", "03", "05", "07", "09", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    private string[] BlackColorArray = new string[] { "02", "06", "04", "08", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    /// <summary>
    /// Reached through ACTION_OFF_WINOBJECT and after the first trophy hides. It clears the
    /// transaction label, closes the rules panel and hands control to the base ReadyToBet.
    /// </summary>
    private void ReadyToNextBet()
    {
        TranIdText.text = "TranID : -";
        if (RuleDetiles.activeSelf) { RuleDetiles.SetActive(false); }
        ReadyToBet();
    }
    private void BallTooff()
    {
        for (int i = 0; i < InRotatedBall.Length; i++)
        {
            InRotatedBall[i].transform.GetChild(0).gameObject.SetActive(false);
            InRotatedBall[i].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public override void ClearFromGame()
    {
        Globals.DeletToggle = false;
    }

    /// <summary>
    /// Treats _f as seconds out of 60. For example, _f = 30 gives a half-filled circle halfway
    /// between red and green; both the fill and the colour lerp clamp values outside 0 to 60.
    /// </summary>
    public override void TimerExstraFunction(float _f)
    {
        TimerCircle.fillAmount = _f / 60;
        TimerCircle.color = Color.Lerp(Color.red, Color.green, _f / 60);
    }

    #region New  Chip panel method

    public override void DisplayResult(bool b)
    {
        // Keeps the newest rolletrsultcnt * getlastresult draws, for example 3 * 10 = 30, newest
        // first; Math.Max stops Skip from going negative when fewer draws exist.
        var _DisplayResult = Globals.DrawResultList.Skip(Math.Max(0, Globals.DrawResultList.Count() - (rolletrsultcnt * getlastresult))).Reverse();

        int count = 0;
        Color result_color = Color.white;

        foreach (var item in _DisplayResult)
        {
            // Characters 1 and 2 of slno hold the two-digit number; res_no holds the wheel number
            // from 1 to 8.
            string resultString = System.Text.Encoding.ASCII.GetString(item.slno).Substring(1, 2);
            int turncount = int.Parse(System.Text.Encoding.ASCII.GetString(item.res_no));
            // Both colour arrays have 18 entries, so a single index scans them in lockstep.
            for (int i = 0; i < RedColorArray.Length; i++)
            {

                if ((resultString == RedColorArray[i]) && (resultString != "00"))
                {
                    result_color = Color.red;
                    break;
                }
                else if ((resultString == BlackColorArray[i]) && resultString != "00")
                {
                    result_color = Color.black;
                    break;
                }
            }
            if (resultString == "00")
            {
                result_color = Color.green;
                resultString = "0";
            }

            switch (int.Parse(System.Text.Encoding.ASCII.GetString(item.res_no)))
            {
                case 1:
                    Lastreult_A[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_A[count].GetComponent<Image>().color = result_color;
                    break;
                case 2:
                    Lastreult_B[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_B[count].GetComponent<Image>().color = result_color;
                    break;
                case 3:
                    Lastreult_C[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_C[count].GetComponent<Image>().color = result_color;
                    break;
                case 4:
                    Lastreult_D[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_D[count].GetComponent<Image>().color = result_color;
                    break;
                case 5:
                    Lastreult_E[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_E[count].GetComponent<Image>().color = result_color;
                    break;
                case 6:
                    Lastreult_F[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_F[count].GetComponent<Image>().color = result_color;
                    break;
                case 7:
                    Lastreult_G[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_G[count].GetComponent<Image>().color = result_color;
                    break;
                case 8:
                    Lastreult_H[count].transform.GetChild(0).GetComponentInChildren<TMP_Text>().text = resultString;
                    Lastreult_H[count].GetComponent<Image>().color = result_color;
                    break;
            }
            // The history column advances only after a wheel-1 entry, so every entry up to and
            // including a wheel-1 entry fills the same column.
            if (turncount == 1) { count++; }

        }
    }
    /// <summary>
    /// Number of currently selected wheels, shared through the static field.
    /// </summary>
    public static int E8RCount { get { return RolletCount; } set { RolletCount = value; } }

    /// <summary>
    /// Keeps the stake per wheel fixed while wheels are added or removed. For example, TotalBet 80
    /// over 8 wheels gives oldAmt 10; turning one wheel off leaves 7, so TotalBet becomes 70. If
    /// adding a wheel would exceed the balance, the toggle and the count are reverted. If the last
    /// wheel is turned off, it is forced back on with a count of 1.
    /// </summary>
    public void RolletTolgleSelection(Toggle t)
    {
        if (IsTableProcessing == false)
        {
            float oldAmt = TotalBet / E8RCount;
            int _getdata = int.Parse(t.name);
            if (t.isOn == true)
            {
                E8RCount++;
                if (oldAmt * E8RCount > JACKPOT_GAMECONTROLLER.Balance)
                {
                    //balance low Messsage Fuction
                    MessageBox.Show("Low Balance");
                    E8RCount--;
                    IsTableProcessing = true;
                    t.isOn = false;
                    IsTableProcessing = false;
                    return;
                }

            }
            else
            {
                E8RCount--;
                if (E8RCount == 0)
                {
                    IsTableProcessing = true;
                    ERToggle[_getdata].isOn = true;
                    E8RCount = 1;
                    IsTableProcessing = false;
                }
            }


            JACKPOT_GAMECONTROLLER.TotalBet = oldAmt * E8RCount;
            Globals._Rcount = E8RCount;
        }
    }


    #region 3 Rollet
    /// <summary>
    /// Serialized, but Awake overwrites it from the scene name.
    /// </summary>
    [Space][Header("3 Rollute")][SerializeField] bool Is3Rollet;
    string _SceneName = "";
    [SerializeField] int rolletrsultcnt = 0;
    [SerializeField] int getlastresult = 0;
    [SerializeField] private Transform[] WheelRotator;
    [SerializeField] private Vector3[] OrignalPostion = new Vector3[3];
    [SerializeField] private Transform WheelGameObject;
    [SerializeField] private Transform[] RefrancePoint;
    private float chipMove;
    [SerializeField] private Sprite[] RSpritre;
    private float CurentSpeed;
    private float SpeedRotaion1;
    private float SpeedRotaion2;
    private float SpeedRotaion3;
    #endregion 
    /// <summary>
    /// Turns the result's position into an angle, for example index 2 gives about 19.46 degrees,
    /// and adds 3600 degrees of extra spin. Wheel 1 spins the opposite way. The durations 6.7, 6.8
    /// and 6.9 seconds make wheel 2 finish last, and only its tween starts the reveal chain. A
    /// result missing from RolletNumbers gives index -1.
    /// </summary>
    private void THREEWheelAnimationStart(int result, int i)
    {
        var index = RolletNumbers.IndexOf(result);
        float deg = 9.72973f * index;

        float WValue2 = RolletNumbers.IndexOf(result);
        float deg2 = 9.72973f * WValue2;
        float WValue3 = RolletNumbers.IndexOf(result);
        float deg3 = 9.72973f * WValue3;
        if (i == 0)
        {
            SpeedRotaion1 = deg + 3600;
            WheelRotator[i].transform.DORotate(new Vector3(0, 0, SpeedRotaion1), 6.7f, RotateMode.FastBeyond360).SetLoops(1);
            GetResult[0] = result;
            print("{Wheel1 ---}" + result.ToString() + "  index--" + index.ToString() + "  ---------- " + i.ToString());
        }
        if (i == 1)
        {
            SpeedRotaion2 = deg2 - 3600;
            WheelRotator[i].transform.DORotate(new Vector3(0, 0, SpeedRotaion2), 6.8f, RotateMode.FastBeyond360).SetLoops(1); ;
            GetResult[1] = result;
            print("{Wheel2 ---}" + result.ToString() + "  index--" + index.ToString() + "  ---------- " + i.ToString());
        }
        if (i == 2)
        {
            SpeedRotaion3 = deg3 + 3600;
            WheelRotator[i].transform.DORotate(new Vector3(0, 0, SpeedRotaion3), 6.9f, RotateMode.FastBeyond360).SetLoops(1).OnComplete(() => { WheelAnmationComplete(); });
            GetResult[2] = result;
            print("{Wheel3 ---}" + result.ToString() + "  index--" + index.ToString() + "  ---------- " + i.ToString());
        };
    }
    [SerializeField] GameObject ChipPanelMOve;
    [SerializeField] Button ChipPanelUpDown;
    /// <summary>
    /// Runs once per marker. It colours and labels child Rcount + 4 and scales it up over 0.5 s,
    /// then ImageShift moves it and calls back here. When Rcount reaches 3, all markers are shown
    /// and the panel-up coroutine starts.
    /// </summary>
    private void WheelAnmationComplete()
    {
        if (Rcount == 3)
        {
            print("retun" + Rcount.ToString() + " ---------------" + (Rcount + 4).ToString());
            StartCoroutine(GetPanelUp());
        }
        else
        {
            string resultString = GetResult[Rcount].ToString();
            // Pads single digits so they match the colour keys; result 0 becomes "00" and takes
            // the green sprite.
            if (resultString.Length == 1)
            {
                resultString = ("0" + resultString);
            }
            for (int i = 0; i < RedColorArray.Length; i++)
            {

                if ((resultString == RedColorArray[i]) && (resultString != "00"))
                {
                    WheelGameObject.transform.GetChild(Rcount + 4).GetComponent<Image>().sprite = RSpritre[0];
                    break;
                }
                else if ((resultString == BlackColorArray[i]) && resultString != "00")
                {
                    WheelGameObject.transform.GetChild(Rcount + 4).GetComponent<Image>().sprite = RSpritre[1];
                    break;
                }
            }
            if (resultString == "00")
            {
                WheelGameObject.transform.GetChild(Rcount + 4).GetComponent<Image>().sprite = RSpritre[2];
                resultString = "0";
            }
            WheelGameObject.transform.GetChild(Rcount + 4).gameObject.SetActive(true);
            WheelGameObject.transform.GetChild(Rcount + 4).GetChild(0).GetComponent<TMP_Text>().text = GetResult[Rcount].ToString();
            WheelGameObject.transform.GetChild(Rcount + 4).DOScale(new Vector3(4, 4, 4), 0.5f).OnComplete(() => { ImageShift(); });

        }
    }
    /// <summary>
    /// Rcount is read when the move starts and only then incremented, so the callback from the
    /// finished move handles the next marker.
    /// </summary>
    private void ImageShift()
    {
        WheelGameObject.transform.GetChild(Rcount + 4).DOLocalMove(RefrancePoint[Rcount].localPosition, 1f, false).OnComplete(() => { WheelAnmationComplete(); });
        Wcount++;
        Rcount++;

    }
    /// <summary>
    /// Places a trophy for each of the three results, using the wheel index as the trophy index,
    /// then resets the reveal state for the next round.
    /// </summary>
    private void GetFinishedGame()
    {
        for (int i = 0; i < GetResult.Length; i++)
        {
            AnimationComplete(GetResult[i], i);

        }

        ClearWheelElement();

    }
    /// <summary>
    /// Waits 3 s before sliding the wheel container away, and finishes the game without waiting for
    /// that 1 s move to end.
    /// </summary>
    public IEnumerator GetPanelUp()
    {
        yield return new WaitForSeconds(3);
        WheelGameObject.transform.DOLocalMoveY(1248, 1f, false);
        GetFinishedGame();
    }
    /// <summary>
    /// Called through ACTION_3_RolletPanelDown; when the slide back finishes, the next play may
    /// start.
    /// </summary>
    private void GetPanelDown()
    {
        WheelGameObject.transform.DOLocalMoveY(0f, 1f, false).OnComplete(() => PlayAginaMethodCall());
    }

    private void PlayAginaMethodCall()
    {
        // The Globals flag is true only while Play runs, so Play can tell that the wheels are back
        // down.
        if (DrType.Contains("O"))
        {
            Globals.Is3WheelDownComplete = true;
            Play();
            Globals.Is3WheelDownComplete = false;
        }
    }
    /// <summary>
    /// ChipSelectcount 0 means the panel is down: this call raises it and sets the counter to 1,
    /// and the next call lowers it again.
    /// </summary>
    public void ChipPanelUp()
    {
        if (ChipSelectcount == 0)
        {
            ChipPanelMOve.transform.DOLocalMoveY(chipMove, 0.8f, false);
            ChipSelectcount = 1;
        }
        else
        {
            ChipPanelMOve.transform.DOLocalMoveY(-1021.04f, 0.8f, false);
            ChipSelectcount = 0;

        }
    }

    /// <summary>
    /// Puts the three markers back where Awake found them, scaled to zero and hidden, so the next
    /// reveal grows them from nothing.
    /// </summary>
    private void ClearWheelElement()
    {
        Wcount = 4;
        Rcount = 0;
        Array.Clear(GetResult, 0, GetResult.Length);
        int _conut = 4;
        for (int i = 0; i < 3; i++)
        {
            WheelGameObject.transform.GetChild(_conut).localPosition = OrignalPostion[i];
            WheelGameObject.transform.GetChild(_conut).localScale = Vector3.zero;
            WheelGameObject.transform.GetChild(_conut).gameObject.SetActive(false);
            _conut++;
        }


    }
    int ChipSelectcount = 0;
    public void BG_ImageChanged(Toggle T)
    {
        Globals.BG_ImageChanged(T);
    }


    #endregion New  Chip panel method

    #region Wheel Animation
    #region Variable 3Rollet
    private int[] GetResult = new int[3];
    private int Wcount = 4;
    private int Rcount = 0;
    private float MaxSpeed = 5.0f;
    private float MinSpeed = 2.0f;
    private float Duration = 5.0f;
    #endregion
    /// <summary>
    /// Resets the ball's rotation and turns it by the result's angle around Y before starting its
    /// spin. It then hands the result and the wheel index to RStopBall. Only wheel 0 starts the
    /// inner wheel.
    /// </summary>
    public void AnimationStart(int result, int i)
    {
        Globals.ACTION_ANIMATION_SOUNDON();
        float index = RolletNumbers.IndexOf(result);
        float deg = 9.72973f * index;
        InRotatedBall[i].transform.GetChild(0).gameObject.SetActive(true);
        InRotatedBall[i].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        InRotatedBall[i].transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        InRotatedBall[i].transform.Rotate(0f, deg, 0f);
        InRotatedBall[i].transform.GetChild(0).GetComponent<Animator>().Play("ballSpin");
        InRotatedBall[i].transform.GetChild(0).GetComponent<Animator>().Play("ballSpin 0");
        InRotatedBall[i].transform.GetChild(0).GetComponent<RStopBall>().Reult = result;
        InRotatedBall[i].transform.GetChild(0).GetComponent<RStopBall>().TrophyIndex = i;
        InRotatedBall[i].transform.GetChild(0).GetComponent<RStopBall>().BallAnimationStart();
        if (i == 0)
        {
            InnerWheel.AnimationStart();
        }
    }
    #region Animation Complated Methods
    /// <summary>
    /// Shows the win amount only when there is a win, then places the trophy for this wheel.
    /// </summary>
    public void AnimationComplete(int WReult, int _trophyIndex)
    {
        #region Trophy Animation
        ///load win text is only have win 
        if (Globals.TotalWin > 0)
        {
            WinTextAssign(Globals.TotalWin);
        }

        //Trop Method
        TrophyOn(WReult, _trophyIndex);
        #endregion
    }

    [SerializeField] private GameObject BG_Panel;

    [SerializeField] private Sprite[] BG_Image;

    #endregion
    #endregion
    private void TrophyOn(int resultNumber, int _trophyIndex)
    {
        // worldPositionStays false makes the trophy take its local transform relative to the
        // winning number's cell.
        Trophis[_trophyIndex].transform.SetParent(RoulleteNumbers[resultNumber].transform, false);
        Trophis[_trophyIndex].SetActive(true);

        // Started by name so that StopCoroutine can target it by the same name.
        StartCoroutine("TrophyOff", _trophyIndex);
    }
    IEnumerator TrophyOff(int trophyindex)
    {
        yield return new WaitForSeconds(5f);
        Trophis[trophyindex].SetActive(false);
        // Only trophy 0 resets the table, the balls and the bet state, so the reset runs once per
        // round and not once per wheel.
        if (trophyindex == 0)
        {
            RolletTableToggleOFf();
            BallTooff();
            ReadyToNextBet();
        }
        if (trophyindex == 8)
        {
            StopCoroutine("TrophyOff");
        }

    }

    /// <summary>
    /// Skipped during auto play. Otherwise it selects and unlocks every wheel toggle under the
    /// guard flag, so RolletTolgleSelection does not recount, and then sets the count to the full
    /// set.
    /// </summary>
    public override void RolletTableToggleOFf()
    {
        if (IsAutoStart) { return; }
        foreach (var TOL in ERToggle)
        {
            IsTableProcessing = true;
            TOL.isOn = true;
            TOL.interactable = true;
            IsTableProcessing = false;
        }
        E8RCount = Is3Rollet.Equals(true) ? 3 : 8;
    }
    /// <summary>
    /// Runs on every GUI event while showTooltip is set, rewriting the payout label each time.
    /// </summary>
    void OnGUI()
    {
        if (showTooltip == true)
        {

            PayOutText.text = "Payout : " + toolTipPayoutsRatio;
        }
    }
    public Texture2D texture;
}
