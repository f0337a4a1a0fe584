/*
 * Runs one roulette table scene. On startup it loads the betting limits and bet status, then picks
 * timer or spin mode from the game's draw-type string and hands its text and background objects to
 * Globals. In timer mode, Update calls TimerClock every frame; at fixed countdown marks it plays
 * cues, locks the table and submits pending bets through Play. A ball number comes in through the
 * client's OnBallResult event or through OnBallResult(int). AnimationStart turns it into a wheel
 * angle and spins the ball, and AnimationEnd shows the result, trophy and winnings before
 * ResetAllAfterEachAnimation clears the round five seconds later. Pending bets live in the static
 * BetButtonDictionary, keyed by bet-spot object name, and LastBetButtonDictionary keeps a copy of
 * the last submitted set for LastBet and DoubleBet.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Linq;

public class KERMainScript : MonoBehaviour
{
    public static bool FristTimeResultScrollviewonTop;
    /// <summary>
    /// Mirrors the delete toggle. Start sets it false, and BetheightLightOnOff sets it before it
    /// highlights the pending chips.
    /// </summary>
    public static bool DeleteFlagIsOn;
    #region Array Fileds
    [Space]
    [Header("  Array Fileds ")]
    public GameObject[] Chips;
    /// <summary>
    /// Wheel order of the numbers. AnimationStart and FristTimeBallStopPos multiply a number's
    /// position in this list by 9.72973 degrees to place the ball, so position 3 gives about 29.19
    /// degrees.
    /// </summary>
    public List<int> Numbers;
    public Sprite[] BG_Image;
    public Sprite[] BG_CornerImage;
    public Toggle[] toggleSelect;
    #endregion
    StreamWriter Sr;
    StreamReader reader;
    #region Gameobjects Fileds
    [Space]
    [Header("  Gameobjects Fileds ")]
    public GameObject TableChipContainer;
    public GameObject InRotatedBall;
    public GameObject Innerwheel;
    int Toggle_Numbers = 0;
    public GameObject HistoryElementParent;
    public GameObject HISTORY;
    public GameObject TimerClockObj;
    [HideInInspector]
    public Animator BallAnim;
    public GameObject RULE;
    public ScrollRect ResultScrollBar;
    public GameObject ResultBar;
    public GameObject BG_Panel;
    /// <summary>
    /// Timer mode counts down to scheduled draws, while Spin mode waits for the player to press
    /// Play.
    /// </summary>
    public enum EDR_TYPE
    {
        Timer,
        Spin
    };
    #endregion
    #region Prefabs Fileds
    [Space]
    [Header("  Prefabs Fileds ")]
    public GameObject instantiateChip;
    public GameObject instantiateTrophy;
    public GameObject instantiatedHistoryobj;
    #endregion
    #region Text Fileds
    [Space]
    [Header("  Text Fileds ")]
    public Text TimerText;
    public Text BalenceText;
    public Text HandIDText;
    public Text WinText;
    public Text CurentPlayText;
    public Text NameText;
    public Text ServerTime;
    public Text InMin;
    public Text InMax;
    public Text OutMin;
    public Text OutMax;
    public Text LastResult;
    public Text VersionText;
    #endregion
    #region Buttons Fileds 
    [Space]
    [Header(" Buttons Fileds  ")]
    public Button Playbtn;
    public Button Clearbtn;
    public Button Lastbtn;
    public Button Doubleupbtn;
    public Button historybtn;
    public Button Exitbtn;
    public Toggle DeleteToggle;
    #endregion
    #region Bool Fileds 
    [Space]
    [Header(" Bool Fileds  ")]
    public static bool Last15sec;
    public static bool Last10sec;
    public static bool Last5sec;
    public static bool isruningAnimtion;
    bool win;
    #endregion   

    #region Static Fileds 
    [Space]
    [Header("  Static Fileds ")]
    public static Dictionary<string, float> BetButtonDictionary = new Dictionary<string, float>();
    public static int chipSelected = 0;
    /// <summary>
    /// The tooltip values below are read by OnGUI every frame while showTooltip is true.
    /// </summary>
    public static float toolTipBet;
    public static float toolTipPays;
    public static float toolTipMinBet;
    public static float toolTipMaxBet;
    public static string toolTipPayoutsRatio;
    public static bool showTooltip = false;
    /// <summary>
    /// Base width and height of the tooltip box; OnGUI adds 35 to each, so the box is 160 by 115.
    /// </summary>
    static Vector2 tooltipsize = new Vector2(125, 80);
    /// <summary>
    /// Screen-space mouse position in pixels with the origin at the bottom-left, refreshed in each
    /// Update.
    /// </summary>
    static Vector2 tootlTipPosition = new Vector2(0, 0);
    static string tooltipTxt;
    /// <summary>
    /// BallRotateStart sets both speeds to 5 and AnimationEnd sets them to 6.
    /// </summary>
    public static float InnerWheelRotateSpeed = 2f;
    public static float BallAndInnerWheelRotateSpeed = 2f;
    #endregion
    #region Image Fileds 
    [Space]
    [Header(" Image Fileds  ")]
    public Image WheelResultimage;
    public Image MaskImage;
    #endregion

    #region Private Fileds
    [Space]
    [Header("  Private Fileds ")]
    private float DrawTime;
    /// <summary>
    /// Whole seconds left until the draw, built from hours, minutes and seconds of
    /// Globals.timeRemaining.
    /// </summary>
    private int Timer;
    /// <summary>
    /// Ball number of the current round. The result handlers set it, and the animation, sound,
    /// sprite and trophy code read it.
    /// </summary>
    private int result;
    /// <summary>
    /// Position of the result in Numbers. It is -1 when the number is absent, which gives a
    /// negative angle.
    /// </summary>
    private float index;
    private float AngleOFInstantiate;
    public string Version;
    #endregion
    public GUISkin myGUI;
    /// <summary>
    /// Raised from Update once draw results exist and ResultCome is true, then not again until
    /// TrophyInstantiate sets ResultCome back to true.
    /// </summary>
    public event EventHandler OnResultHit;
    public static KERMainScript kERMainScript;
    public static GameObject BallObj;
    public List<Globals.history_struct> templistHistory = new List<Globals.history_struct>();
    string Path = "";
    public static EDR_TYPE DR_TYPE;
    public static Dictionary<string, float> LastBetButtonDictionary;
    /// <summary>
    /// Gates OnResultHit. It is true from Start in timer mode, cleared when the event fires, and
    /// set true again once a result has been shown.
    /// </summary>
    public static bool ResultCome;
    /// <summary>
    /// Draw type decoded from the game list. "F" selects timer mode and "O" selects spin mode; if
    /// both letters are present, the spin block runs second and wins.
    /// </summary>
    public static string drtype;
    /// <summary>
    /// Total of the last submitted bet, which LastBet checks against Balance before replaying.
    /// </summary>
    public static float LastTotalBet;

    /// <summary>
    /// Runs before Start, so Globals.Path is set here before Start calls Globals.FilePathChekaing.
    /// The path is the persistent data folder on mobile and the data folder elsewhere, each with a
    /// "txtfile" subfolder.
    /// </summary>
    void Awake()
    {
        LevelScriptvalue();
        Globals._bgpanel = BG_Panel;
        Globals._BackGroundImage = BG_Image;
        Globals._BGCorenerImage = BG_CornerImage;
        Globals._toggleobject = toggleSelect;
        #region GET PATH FORM FOLDER
        if (Globals.isMobile)
        {
            Globals.Path = Application.persistentDataPath + "/txtfile";
           
        }
        else
        {
            Globals.Path = Application.dataPath + "/txtfile";
        }
        #endregion

    }
  
    void Start()
    {
        Toggle_Numbers = 0;
        Globals.FilePathChekaing();
        DeleteToggle.isOn = false;
        DeleteFlagIsOn = false;
        VersionText.text = Version;
        VersionText.gameObject.SetActive(false);
        // Publishes this instance through the static field so other code can reach the table.
        kERMainScript = this;
        KERMainScript.LastTotalBet = 0;
        LastBetButtonDictionary = new Dictionary<string, float>();
        result = 0;
        // The game's dr_type bytes are decoded as UTF-8 so the mode letters can be checked with
        // Contains.
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type); ;
        Globals.totalBettext = CurentPlayText;
        Globals.balanceText = BalenceText;
        Globals.totalWinText = WinText;
        NameText.text = Globals.UserName;
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        // Resets the transaction id. TrophyInstantiate uses it to fetch winnings, and
        // ResetAllAfterEachAnimation zeroes it again after each round.
        Client.clientObj.trans_id = 0;
        Globals.TotalBet = 0f;
        Globals.TotalWin = 0f;
        Globals.ecount = 0;
        #region Timer/Spin
        BallAnim = InRotatedBall.transform.GetChild(0).GetComponent<Animator>();
        WinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        HISTORY.SetActive(false);
        RULE.SetActive(false);
        MaskImage.gameObject.SetActive(false);
        chipSelected = 1;


        // Timer mode arms all three one-shot countdown flags so that each mark in TimerClock fires
        // once per round.
        if (drtype.Contains("F"))
        {

            DR_TYPE = EDR_TYPE.Timer;
            ResultCome = true;
            TimerText.gameObject.SetActive(true);
            Last15sec = Last5sec = Last10sec = true;
            TimerClockObj.SetActive(true);
            Playbtn.gameObject.SetActive(false);
            Debug.Log("Timer");
            if (Globals.DrawResultList.Count != 0)
            {
                // The last draw's slno bytes are read as ASCII digits. The ball is then placed on
                // that number at load, and int.Parse throws if the bytes are not digits.
                int val = int.Parse(System.Text.Encoding.ASCII.GetString(Globals.DrawResultList[(Globals.DrawResultList.Count) - 1].slno));
                FristTimeBallStopPos(val);
            }
        }

        if (drtype.Contains("O"))
        {
            Playbtn.gameObject.SetActive(true);
            WheelResultimage.sprite = Resources.Load<Sprite>("Roulette/KERoullete/-");
            TimerText.gameObject.SetActive(false);
            DR_TYPE = EDR_TYPE.Spin;
            TimerClockObj.SetActive(false);
            Debug.Log("Spin");
        }
        #endregion

        // The ball object is switched off and back on, and its mesh is hidden, so the ball stays
        // invisible until BallRotateStart shows it again.
        InRotatedBall.transform.GetChild(0).gameObject.SetActive(false);
        InRotatedBall.transform.GetChild(0).gameObject.SetActive(true);
        InRotatedBall.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        Globals.GetLastDrawForTime();
        // DrawTime is the denominator of the clock's fill ratio in TimerClock, so it must be
        // non-zero.
        DrawTime = Globals.GetDrawTime();
        Globals.GetLastDraw();
        Globals.UserMoney = Globals.UserMoney;
        BetButtonDictionary.Clear();
        // Subscribes to the client's ball-result event, which routes results into
        // ClientObj_OnBallResult.
        EventManage();

    }

    void Update()
    {
        tootlTipPosition = Input.mousePosition;
        // Shows server time as day-month-year with a 24-hour clock.
        ServerTime.text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");

        // The event fires once and stays off until the next round re-arms ResultCome.
        if (Globals.DrawResultList.Count > 0 && ResultCome)
        {
            ResultCome = false;
            if (OnResultHit != null)
            {
                OnResultHit(this, EventArgs.Empty);
            }
        }
        if ((int)DR_TYPE == (int)EDR_TYPE.Timer)
        {
            TimerClock();


        }
        // Pins the result scroll view to its bottom on every frame.
        ResultScrollBar.verticalNormalizedPosition = 0.0f;
        
    }
    #region LEVEL_MASTER
    /// <summary>
    /// Shows the level-1 limits: index 0 feeds the inside min and max, and index 6 feeds the
    /// outside min and max. It then requests the player level; if that request fails, only an error
    /// is shown, and neither the per-type limits nor the bet status are loaded.
    /// </summary>
    public void LevelScriptvalue()
    {
        Globals.currentGameLevel = 1;



        InMin.text = Globals.limit[0].ld0[0];
        InMax.text = Globals.limit[0].ld1[0];
        OutMin.text = Globals.limit[0].ld0[6];
        OutMax.text = Globals.limit[0].ld1[6];

        if (!Client.clientObj.Set_Player_Level_Request())
        {
            MessageBox.Show(Globals.Server_Error);
        }
        else
        {
            #region LEVEL BASED VALUE...!!!
            // Only user type 0 gets the seven min/max pairs, from single up to octo-decuple, taken
            // from limit entries 0 through 6.
            if (Globals.UserType == 0)
            {
                Globals.MinSingleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
                Globals.MaxSingleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);

                Globals.MinDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[1]);
                Globals.MaxDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[1]);

                Globals.MinTripleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[2]);
                Globals.MaxTripleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[2]);

                Globals.MinQuadrupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[3]);
                Globals.MaxQuadrupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[3]);

                Globals.MinHextupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[4]);
                Globals.MaxHextupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[4]);

                Globals.MinDuoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[5]);
                Globals.MaxDuoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[5]);

                Globals.MinOctoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[6]);
                Globals.MaxOctoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[6]);
            }
            #endregion
            string type = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
            // The table's bet status is checked only for draw types containing "T" or "O". When
            // the table is closed, boolCanPlaceBets is false and a message is shown.
            if (type.Contains("T") || type.Contains("O"))
            {
                if (KRDB.objKrdb.Get_Bet_Status())
                {
                    Globals.boolCanPlaceBets = true;
                }
                else
                {
                    Globals.boolCanPlaceBets = false;
                    Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                    if (Globals.isMobile)
                        MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
                    else
                        MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
                }
            }
        }
    }
    #endregion
    #region Clock
    public static double Balance
    {
        get
        {
            return Globals.UserMoney;
        }
    }
    /// <summary>
    /// Converts the remaining time to whole seconds and walks a chain of thresholds. A single
    /// one-shot flag covers each mark, and ResetAllAfterEachAnimation re-arms them all. While an
    /// animation is running, none of the marks fire and the clock turns green.
    /// </summary>
    public void TimerClock()
    {
        TimerText.text = Globals.GetRemainingTime();
        // For example, 0 h 1 m 7 s gives 67; any days are ignored.
        Timer = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
        TimerText.text = Timer.ToString();
        if (!Globals.boolAnimRunnig)
        {
            // At zero the every-second tune started at the 5-second mark is stopped.
            if (Timer == 0)
            {

                CancelInvoke("Last_five_to_zero_sec");
            }
            else if (Timer < 6)
            {
                // Below 6 seconds, for example at 5, the table closes once: the clock turns red
                // and the result markers are hidden. The 10-second cue stops and a tune starts
                // every second, open panels close, any pending bets go out through Play, and
                // interaction is switched off.
                LastResult.text = " ";

                if (Last5sec)
                {
                    TimerClockObj.transform.GetChild(0).GetComponent<Image>().color = new Color(0.9245283f, 0.09158063f, 0.11765f, 0.5882353f);
                    for (int i = 0; i < ResultBar.transform.childCount; i++)
                    {
                        ResultBar.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    }
                    CancelInvoke("Last_ten_to_five_sec");
                    InvokeRepeating("Last_five_to_zero_sec", 1, 1);
                    Last5sec = false;
                    GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Nomorebetmethod();
                    Debug.Log("No more Bet");
                    if (RULE.activeSelf)
                        RuleClose();
                    MaskImage.gameObject.SetActive(true);
                    if (HISTORY.activeSelf)
                        CloseHistroyPanel();
                    if (BetButtonDictionary.Count > 0)
                        Play();
                    Globals.boolInteractable = false;
                }
            }
            else if (Timer < 11)
            {
                // Below 11 seconds, for example at 8, a "ten seconds left" cue starts repeating
                // every second until the 5-second mark cancels it.
                if (Last10sec)
                {
                    InvokeRepeating("Last_ten_to_five_sec", 1, 1);
                    Last10sec = false;
                    Debug.Log("last Chance ");
                    GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().tensecondleftmethod();
                }
            }
            else if (Timer < 15)
            {
                // Below 15 seconds the clock turns yellow on every frame, and the ball is hidden
                // once for the coming spin.
                TimerClockObj.transform.GetChild(0).GetComponent<Image>().color = new Color(0.9811321f, 0.9144971f, 0.245283f, 0.5882353f);
                if (Last15sec)
                {
                    Last15sec = false;
                    InRotatedBall.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    InRotatedBall.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            TimerClockObj.transform.GetChild(0).GetComponent<Image>().color = new Color(0.6028091f, 1f, 0.2877358f, 0.5882353f);
        }
        // The fill shows the share of the draw time left, so 30 of 60 seconds gives 0.5.
        TimerClockObj.transform.GetChild(0).GetComponent<Image>().fillAmount = (float)(Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds) / DrawTime;
    }
    /// <summary>
    /// Called every second by InvokeRepeating from the 10-second mark until the 5-second mark
    /// cancels it.
    /// </summary>
    public void Last_ten_to_five_sec()
    {
        Debug.Log("hi");
        GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().tensecondleftmethod(); }
    /// <summary>
    /// Called every second from the 5-second mark until the timer reaches zero.
    /// </summary>
    public void Last_five_to_zero_sec()
    {
         GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().tunemethod(); }
    #endregion

    #region BUTTON

    /// <summary>
    /// Submits pending bets; with none it shows an error instead. Spin mode closes panels and masks
    /// the table here, because TimerClock does this in timer mode. The dictionary copy taken before
    /// submitting is what LastBet and DoubleBet use later.
    /// </summary>
    public void Play()
    {
        if (BetButtonDictionary.Count > 0)
        {
            if (LastBetButtonDictionary != null)
            {
                LastBetButtonDictionary.Clear();
            }
            if (DR_TYPE == EDR_TYPE.Spin)
            {
                LastResult.text = " ";
                MaskImage.gameObject.SetActive(true);
                if (HISTORY.activeSelf)
                    CloseHistroyPanel();
                if (RULE.activeSelf)
                    RuleClose();
                for (int i = 0; i < ResultBar.transform.childCount; i++)
                {
                    ResultBar.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            // Saved so LastBet can check the balance before replaying this bet.
            LastTotalBet = Globals.TotalBet;
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
            LastBetButtonDictionary = new Dictionary<string, float>(KERMainScript.BetButtonDictionary);
            Client.clientObj.Submit_Data(gameObject);
        }
        else
        {
            Debug.Log("Place Bet First   ...!!!");
            Globals.Server_Error = "Place Bet First   ...!!!";
            MessageBox.Show(Globals.Server_Error);
        }

    }
    /// <summary>
    /// Replays each saved amount onto the spot whose object has that name, and hides the button so
    /// it replays only once. The total must fit within Balance. Each key must name an active scene
    /// object, because GameObject.Find only finds active objects.
    /// </summary>
    public void LastBet()
    {
        if (LastBetButtonDictionary != null)
        {
            if (LastBetButtonDictionary.Count > 0)
            {
                if (LastTotalBet <= Balance)
                {
                    foreach (KeyValuePair<string, float> values in LastBetButtonDictionary)
                        GameObject.Find(values.Key).transform.GetComponent<KERBetClick>().lastbet(values.Value);
                    Lastbtn.gameObject.SetActive(false);
                }
                else
                {
                    MessageBox.Show("Low Balance");
                }
            }
            else
            {
                Globals.Server_Error = "No Last Bet Availeble ...!!!";
                MessageBox.Show(Globals.Server_Error);
            }

        }
        else
        {
            Globals.Server_Error = "No Last Bet Availeble ...!!!";
            MessageBox.Show(Globals.Server_Error);
        }
    }
    /// <summary>
    /// Sums all pending amounts; an empty dictionary gives 0.
    /// </summary>
    public static void UpdateTotalBet()
    {
        float temp = 0;
        foreach (KeyValuePair<string, float> values in BetButtonDictionary)
            temp += values.Value;
        Globals.TotalBet = temp;
    }
    /// <summary>
    /// Works out the cost after doubling: spots that also appear in the last bet count twice and
    /// the others count once. For example, current A=10 and B=5, with only A in the last bet, gives
    /// 10×2+5 = 25, which is compared with Balance. Only spots present in both dictionaries are
    /// doubled.
    /// </summary>
    public void DoubleBet()
    {
        Globals.TotalWin = 0f;
        WinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        float currentBalence = 0f;
        foreach (KeyValuePair<string, float> values in BetButtonDictionary)
        {
            if (LastBetButtonDictionary.ContainsKey(values.Key))
            {
                currentBalence = currentBalence + values.Value * 2;
            }
            else
            {
                currentBalence = currentBalence + values.Value;
            }
        }
        if (currentBalence <= Balance)
        {
            foreach (KeyValuePair<string, float> values1 in LastBetButtonDictionary)
                if (BetButtonDictionary.ContainsKey(values1.Key))
                    GameObject.Find(values1.Key).transform.GetComponent<KERBetClick>().DoubleUp();
        }
        else
        {
            Debug.Log("Low Balence");
            Globals.Server_Error = "Low Points";
            MessageBox.Show(Globals.Server_Error);
        }
    }
    /// <summary>
    /// Makes the last-bet button visible again even when nothing is pending. With bets present, it
    /// adds TotalBet back to UserMoney, zeroes the totals, resets each spot's amount and chip
    /// reference, empties the dictionary and destroys every chip under the table container.
    /// </summary>
    public void ClearBet()
    {
        if (!Lastbtn.IsActive())
        {
            Lastbtn.gameObject.SetActive(true);
        }
        if (BetButtonDictionary.Count > 0)
        {
            Globals.UserMoney = Globals.UserMoney + Globals.TotalBet;
            Globals.TotalBet = 0f;
            Globals.TotalWin = 0f;
            HandIDText.text = "";
            WinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
            foreach (KeyValuePair<string, float> values in BetButtonDictionary)
            {
                GameObject.Find(values.Key).transform.GetComponent<KERBetClick>().Amount = 0;
                GameObject.Find(values.Key).transform.GetComponent<KERBetClick>().temp = 0;
                GameObject.Find(values.Key).transform.GetComponent<KERBetClick>().ChipInstace = null;
            }
            BetButtonDictionary.Clear();
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
            foreach (Transform tr in TableChipContainer.transform)
                GameObject.Destroy(tr.gameObject);
        }
        else
        {
            Debug.Log("Place Bet First  then clear it  ...!!!");
        }
    }
    /// <summary>
    /// While deleting is on, the other bet buttons are disabled. Play is touched only in spin mode,
    /// since timer mode hides it. When deleting turns off, the last-bet button reappears if no bets
    /// are left.
    /// </summary>
    public void DeleteToggleOnOff(Toggle t)
    {
        if (t.isOn)
        {
            BetheightLightOnOff(true);

            Lastbtn.interactable = false;
            Clearbtn.interactable = false;
            if (drtype.Contains("O"))
            {
                Playbtn.interactable = false;
            }
            Doubleupbtn.interactable = false;
        }
        else
        {
            BetheightLightOnOff(false);

            Lastbtn.interactable = true;
            Clearbtn.interactable = true;
            if (drtype.Contains("O"))
            {
                Playbtn.interactable = true;
            }
            if (BetButtonDictionary.Count == 0)
            {
                Lastbtn.gameObject.SetActive(true);
            }
            Doubleupbtn.interactable = true;
        }
    }
    /// <summary>
    /// The flag is set before the chips are highlighted, so spots read the new state as each chip's
    /// highlight changes.
    /// </summary>
    void BetheightLightOnOff(bool b)
    {
        print("TOTAL BET INSTANTIATE " + BetButtonDictionary.Count);
        DeleteFlagIsOn = b;
        foreach (KeyValuePair<string, float> values in BetButtonDictionary)
                GameObject.Find(values.Key).transform.GetComponent<KERBetClick>().HeightLightChipForDelete(b);
    }
    #endregion
    #region Event Fileds 
    public void EventManage()
    {
        Client.clientObj.OnBallResult += ClientObj_OnBallResult;
    }

    /// <summary>
    /// The event payload and OnBallResult(int) both set the result, hide the old result image and
    /// start the spin.
    /// </summary>
    private void ClientObj_OnBallResult(object sender, KhiladiEroulleteBallResultArgs e)
    {
        result = e.ballresult;
        WheelResultimage.gameObject.SetActive(false);
        AnimationStart();
    }
    public void OnBallResult(int r)
    {
        Debug.Log("RRRRR" + r);
        result = r;
        WheelResultimage.gameObject.SetActive(false);
        AnimationStart();
    }
    #endregion
    /// <summary>
    /// For example, a result at position 4 in Numbers gives an angle of about 38.92 degrees, which
    /// BallRotateStart applies.
    /// </summary>
    public void AnimationStart()
    {
        WinText.text = "";
        index = Numbers.IndexOf(result);
        AngleOFInstantiate = 9.72973f * index;
        Debug.Log("Result is " + result + " At Index " + index + " At angle " + AngleOFInstantiate);
        BallRotateStart();
         GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().RoulleteStartmethod();
    }
    /// <summary>
    /// The rotation is reset to zero before Rotate, so the angle is absolute and does not add to
    /// the previous round's angle. The ball is made visible, both animators are sped up, and the
    /// running flag is set.
    /// </summary>
    public void BallRotateStart()
    {
        InRotatedBall.transform.GetChild(0).gameObject.SetActive(true);
        InRotatedBall.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        InRotatedBall.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        InRotatedBall.transform.Rotate(0f, AngleOFInstantiate, 0f);
        BallAndInnerWheelRotateSpeed = 5f;
        InnerWheelRotateSpeed = 5f;
        Innerwheel.GetComponent<Animator>().SetFloat("Speed", InnerWheelRotateSpeed);
        BallAnim.SetFloat("Speed", BallAndInnerWheelRotateSpeed);
        BallAnim.Play("ballSpin"); BallAnim.Play("ballSpin 0");
        Debug.Log("Start");
        isruningAnimtion = true;
    }
    /// <summary>
    /// Clears both animation-running flags, so TimerClock's thresholds work again, then shows the
    /// result.
    /// </summary>
    public void AnimationEnd()
    {
        isruningAnimtion = false;
        Globals.boolAnimRunnig = false;
        TrophyInstantiate();
        InnerWheelRotateSpeed = 6f;
        BallAndInnerWheelRotateSpeed = 6f;
    }
    /// <summary>
    /// The sprite name is zero-padded below 10, so 7 loads "07" and 23 loads "23". The trophy is
    /// parented to the scene object named after the number. Winnings are fetched for the current
    /// transaction id, which must happen before the reset zeroes it. A win sound follows after 2
    /// seconds, and the round reset follows after 5.
    /// </summary>
    public void TrophyInstantiate()
    {
        GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Resultmethod(result);

        WheelResultimage.gameObject.SetActive(true);

        if (result < 10)
        {
            WheelResultimage.sprite = Resources.Load<Sprite>("Roulette/KERoullete/0" + result);
        }
        else
        {
            WheelResultimage.sprite = Resources.Load<Sprite>("Roulette/KERoullete/" + result);
        }
       
        GameObject tempTropy = Instantiate(instantiateTrophy);
        tempTropy.transform.SetParent(GameObject.Find("" + result).transform, false);
        ResultCome = true;
        Globals.TotalWin = (float)KRDB.objKrdb.GetGameWinning(Client.clientObj.trans_id);
        WinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        if (Globals.TotalWin > 0)
        {
            win = true;
            Debug.Log("Win");
            if(win)
            Invoke("WinSound",2f);
        }
        Invoke("ResetAllAfterEachAnimation", 5f);
    }

    public void WinSound()
    {
        GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().Winmethod();
        win = false;
    }
    /// <summary>
    /// Rotate here is relative to the current rotation, not reset first, so the starting angle adds
    /// to the ball's scene rotation. The ball stays hidden while the result image shows the number.
    /// </summary>
    public void FristTimeBallStopPos(int LastNumber)
    {
        index = Numbers.IndexOf(LastNumber);
        AngleOFInstantiate = 9.72973f * index;
        InRotatedBall.transform.Rotate(0f, AngleOFInstantiate, 0f);
        if (LastNumber < 10)
        {
            WheelResultimage.sprite = Resources.Load<Sprite>("Roulette/KERoullete/0" + LastNumber);
        }
        else
        {
            WheelResultimage.sprite = Resources.Load<Sprite>("Roulette/KERoullete/" + LastNumber);
        }
        InRotatedBall.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        InRotatedBall.transform.GetChild(0).gameObject.SetActive(false);
    }
    #region Histroy
    /// <summary>
    /// Shares Globals.listHistory rather than copying it. Old rows are removed, then one row is
    /// built per entry. Labels count down from the list size, and each new row is inserted at the
    /// top, so with three entries the labels are 3, 2 and 1 and the panel shows 1, 2, 3 from the
    /// top. int.Parse throws if a trans_id is not numeric.
    /// </summary>
    public void Openhistroy()
    {
        int temp = 0;
        templistHistory = Globals.listHistory;
        if (templistHistory.Count > 0)
        {
            GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().buttonSoundmethod();
            HISTORY.SetActive(true);
            temp = templistHistory.Count;
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("KER_historyElement"))
            {
                Destroy(go);
            }

            foreach (Globals.history_struct history in templistHistory)
            {
                GameObject hisobj = historyObj();
                hisobj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = temp.ToString();
                hisobj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = history.trans_id;
                hisobj.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = history.result;
                hisobj.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = history.total_bet;
                hisobj.transform.GetChild(3).GetComponent<KERHistroyTotalwinTotalBet>().TransactionID = int.Parse(history.trans_id);
                hisobj.transform.GetChild(3).GetComponent<KERHistroyTotalwinTotalBet>().DrawTime = history.play_draw;
                hisobj.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = history.total_win;
                hisobj.transform.GetChild(4).GetComponent<KERHistroyTotalwinTotalBet>().TransactionID = int.Parse(history.trans_id);
                hisobj.transform.GetChild(4).GetComponent<KERHistroyTotalwinTotalBet>().DrawTime = history.play_draw;
                temp--;
            }

        }
        else
        {
            Debug.Log("No histroy   ...!!!");
            Globals.Server_Error = "No histroy   ...!!!";
            MessageBox.Show(Globals.Server_Error);
        }
    }


    #endregion

    #region HistroyGameobjects
    /// <summary>
    /// Parents without keeping the world position, so the prefab keeps its local layout, and puts
    /// the row first among its siblings.
    /// </summary>
    public GameObject historyObj()
    {
        GameObject InstantiateObj = Instantiate(instantiatedHistoryobj);
        InstantiateObj.transform.SetParent(HistoryElementParent.transform, false);
        InstantiateObj.transform.SetSiblingIndex(0);
        return InstantiateObj;
    }
    #endregion

    #region Histroy close 
    /// <summary>
    /// Only detail objects tagged KERHistoryDetails are destroyed; the row objects stay until
    /// Openhistroy clears them on the next open.
    /// </summary>
    public void CloseHistroyPanel()
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("KERHistoryDetails"))
        {
            Destroy(go);
        }
        HISTORY.SetActive(false);
    }
    #endregion
    #region show Rules On Roulette
    public void RuleOpen()
    {
        RULE.SetActive(true);
    }
    public void RuleClose()
    {
        RULE.SetActive(false);
    }
    #endregion

    #region GUI FOR TOOLTIP 
    /// <summary>
    /// The box sits 35 pixels right of and below the cursor; subtracting the y value from
    /// Screen.height turns the bottom-left mouse origin into GUI's top-left origin. A new style is
    /// built on every call.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = myGUI;
        if (showTooltip)
        {
            Rect tooltipRect = new Rect(tootlTipPosition.x + 35, Screen.height - tootlTipPosition.y + 35, tooltipsize.x + 35, tooltipsize.y + 35);
            tooltipTxt = "Payout : " + toolTipPayoutsRatio + "\nBet : " + toolTipBet + "\nPays : " + toolTipPays + "\nMin : " + toolTipMinBet + "\nMax : " + toolTipMaxBet;
            GUIStyle myw = new GUIStyle("box");
            myw.fontSize = 19;
            GUI.Box(tooltipRect, tooltipTxt, myw);

        }
    }
    #endregion








    /// <summary>
    /// Runs 5 seconds after a result is shown. It unmasks the table, reloads the last draw and
    /// re-arms the countdown flags, then re-enables interaction. In spin mode it hides the ball,
    /// since timer mode hides it at the 15-second mark. Finally it removes the trophy, zeroes the
    /// transaction id, refreshes the sale for user type 0 and clears the bets.
    /// </summary>
    public void ResetAllAfterEachAnimation()
    {
        MaskImage.gameObject.SetActive(false);
        Globals.GetLastDraw();
        Last5sec = Last15sec = Last10sec = true;
        Globals.RestartBroadcastReseiver(false);
        Globals.boolInteractable = true;
        if (DR_TYPE == EDR_TYPE.Spin)
        {
            Debug.Log("spinnnn");
            InRotatedBall.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            InRotatedBall.transform.GetChild(0).gameObject.SetActive(false);
        }
        Destroy(GameObject.Find("Trophy(Clone)"));
        Client.clientObj.trans_id = 0;
        if (Globals.UserType == 0)
        {
            KRDB.objKrdb.Get_Sale();
        }

        ClearBet();
    }
    #region for Background colour Changes
    public void BG_ImageChanged(Toggle T)
    {
        Globals.BG_ImageChanged(T);

    }
    #endregion
    #region Exit
    /// <summary>
    /// Resets game globals, drops the UI references, limits and lists, and clears both static bet
    /// dictionaries, which outlive the scene, before loading the scene named at
    /// m_gameName[m_gameIndex].
    /// </summary>
    public void Exit()
    {
        Globals.CurrentGameNumber = -1;
        Globals.valStopRTimer = -1;
        Globals.valStopRSpin = -1;
        Globals.ecount = 0;
        Globals.TotalBet = 0;
        Globals.TotalWin = 0;
        if (BetButtonDictionary != null)
        {
            BetButtonDictionary.Clear();
        }
        if (LastBetButtonDictionary != null)
        {
            LastBetButtonDictionary.Clear();
        }
        Globals.RestartBroadcastReseiver(false);
        Globals.totalBettext = null;
        Globals.balanceText = null;
        Globals.totalWinText = null;
        Globals.DrawTimeArray = null;
        Globals.limit = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.listTimeSelected.Clear();
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
    }
    #endregion

}
