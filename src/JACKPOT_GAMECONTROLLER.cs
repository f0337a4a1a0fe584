/*
 * Runs one betting table of a timed or on-demand draw game. Init reads the draw type from the
 * current game entry, loads the bet limits and wires the buttons; for timed draws it also starts a
 * one-second countdown that locks the table and submits the bets near zero. Bets travel through
 * shared Globals state and actions: bet handlers listen to ACTION_STORE_BET and ACTION_CEARBET,
 * and each group of bets is pushed as one entry on Globals.ButtonStack so Undo and LastBet can
 * replay it. Results arrive through ACTION_START_ANIMATION and ReadyToBet, which resets the table
 * for the next round. Subclasses supply the animation, result and cleanup hooks, and an optional
 * auto-spin panel repeats the last bet for a chosen number of rounds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;


public class JACKPOT_GAMECONTROLLER : MonoBehaviour
{
    /// <summary>
    /// Set in Init; the TotalBet setter dereferences it, so it must be assigned before the first
    /// TotalBet write.
    /// </summary>
    public static JACKPOT_GAMECONTROLLER instance;

    [Header("     Texts    ")]
    [Space]
    [SerializeField] private Text TMP_TotalBet;
    [SerializeField] private Text TMP_Balence;
    [SerializeField] private Text WinText;
    [SerializeField] protected Text TranIdText;
    [SerializeField] private Text PlayerIDText;
    [SerializeField] private Text DrawdateText;
    [SerializeField] private Text DrawTimeText;
    /// <summary>
    /// Found at run time as the first child of TimerObject, and only for draw types containing "F";
    /// Timer writes to it, and only those draws start Timer.
    /// </summary>
    private Text TimerText;

    [Header("     Buttons    ")]
    [Space]
    [SerializeField] protected Button CleanBtn;
    [SerializeField] protected Button UndoBtn;
    [SerializeField] protected Button PlayBtn;
    [SerializeField] protected Button LastbetBtn;
    [SerializeField] protected Button DoubleUpBtn;
    [SerializeField] protected Button OddBtn;
    [SerializeField] protected Button EvenBtn;
    [SerializeField] protected Button ExitBtn;
    [SerializeField] protected Button HistoryBtn;

    [Header("     GameObjects    ")]
    [Space]
    [SerializeField] GameObject TimerObject;
    [SerializeField] GameObject MaskImage;
    [SerializeField] GameObject HistoryCanvas;
    [SerializeField] Transform HistoryElementParent;
    [SerializeField] GameObject HistoryElement;
    /// <summary>
    /// Transaction id whose win was last fetched, so StartAnimtion asks the server for a win only
    /// once per sale.
    /// </summary>
    int winTransId;
    [SerializeField] internal GameObject AutoFeild;


    /// <summary>
    /// Draw type text from the game list; it is tested for "ST", "F", "O" and "T", mostly with
    /// Contains.
    /// </summary>
    internal string DrType= "";


    internal List<SetLimit> limitList = new List<SetLimit>();

    /// <summary>
    /// True while the auto-spin input and start button are hidden; AutobuttonPressed flips it
    /// together with their visibility.
    /// </summary>
    public bool Ison;//GetbyAutoSpin
    private InputField ip1;
    /// <summary>
    /// Rounds left to request; StopCloseSpin sets it to 0, which Autostart reads as the signal to
    /// stop after the current round.
    /// </summary>
    public int Spin;//GetbyAutoSpin
    public int Count; // To check Spincount and gather after SpinComplete
    /// <summary>
    /// Held true by Autostart while a round is in progress; Clear, and StopCloseSpin when
    /// boolInteractable is set, release it.
    /// </summary>
    public bool loop;
    /// <summary>
    /// Total bet captured when auto-spin starts and checked against the balance before each round.
    /// </summary>
    public float bet;
    private string AutoSpinButtonName = "";
    public bool IsAutoStart;
    protected bool IslastbetUsed, IsDoublebetUsed;

    //start of timer
    private int counter = 1000;
    private int TimerCount;

    string scnemname = "";
    /// <summary>
    /// One-shot flags reset by TimerStart, so the 15 and 5 second steps of Timer fire once per
    /// countdown.
    /// </summary>
    private bool under15;
    private bool under5;

    internal int WinNumber;
    internal int JackpotNumber;

    /// <summary>
    /// Order matters: instance is set before LevelSelect and before TotalBet = 0, whose setter
    /// reads instance.DrType. LevelSelect must run before the branches below because every one of
    /// them tests DrType.
    /// </summary>
    public void Init()
    {
        scnemname = SceneManager.GetActiveScene().name;
        // Only the "3Rollete" scene starts with the wheel panel not yet down, so Play there first
        // lowers the panel instead of betting.
        Globals.Is3WheelDownComplete = scnemname.Equals("3Rollete") ? false : true;
        instance = this;
        LevelSelect();
        Globals.totalBettext = TMP_TotalBet;
        Globals.balanceText = TMP_Balence;


      
        PlayerIDText.text = Globals.machine.ToString();
        TranIdText.text = "";
        Globals.UserMoney = Globals.UserMoney;
        Globals.ecount = 0;
        Globals.grandbet = Globals.grandwin =  0.0;
        Globals.ButtonStack = new Stack<ButtonDataStruct>();

        CleanBtn.onClick.AddListener(Clear);
        UndoBtn.onClick.AddListener(Undo);
        PlayBtn.onClick.AddListener(Play);
        LastbetBtn.onClick.AddListener(LastBet);
        DoubleUpBtn.onClick.AddListener(DoubleUp);
        OddBtn.onClick.AddListener(Odd);
        EvenBtn.onClick.AddListener(Even);
        ExitBtn.onClick.AddListener(ExitGame);
        HistoryBtn.onClick.AddListener(OpenHistory);
        DoubleUpBtn.interactable = LastbetBtn.interactable = false;
        MaskImageOnOff(false);

        // "ST" draws skip the draw fetch and timer setup; other types fetch the last draw and then
        // branch on "F" (timed) or "O" (played on demand).
        if (DrType != "ST")
        {
            Globals.GetLastDrawForTime();

            Globals.GetLastDraw();
            if (DrType.Contains("F"))
            {
                // For user type 0, a timed draw is played only by the countdown: the Play button
                // is hidden and the wheel check is marked done, so Timer's call to Play goes
                // through.
                if (Globals.UserType == 0)
                {
                    PlayBtn.gameObject.SetActive(false);
                    Globals.Is3WheelDownComplete = true;
                   
                }
                TimerObject.SetActive(true);
                TimerText = TimerObject.transform.GetChild(0).GetComponent<Text>();

                // Invoking the action directly needs a subscriber; DisplayResult is added in
                // OnEnable.
                Globals.ACTION_SHOW_RESULT(true);

                TimerStart();
            }
            else if (DrType.Contains("O"))
            {
                TimerObject.SetActive(false);
                PlayBtn.gameObject.SetActive(true);
            }
        }
        TotalBet = 0;
        WinTextAssign(0);
        DrawdateText.text = Globals.GetServerTime().ToString("dd-MM-yyyy");
        // Refreshes the clock text five times a second until ClearAllGlobals cancels it.
        InvokeRepeating("ManualUpdate", 0f, 0.2f);
        // The auto-spin panel is optional, and its children are used by index: 0 toggles the
        // panel, 1 is the round count input, 2 starts and 3 stops.
        AutoSpinButtonName = AutoFeild == null ? "" : "AutoSpinObjects";
        if(AutoSpinButtonName == "AutoSpinObjects")
        {
            // The stop button stays hidden until a run starts.
            AutoFeild.transform.GetChild(3).gameObject.SetActive(false);
            Ison = true;
            AutoFeild.transform.GetChild(0).transform.GetComponent<Button>().onClick.AddListener(() => { AutobuttonPressed(); });
            ip1 = AutoFeild.transform.GetChild(1).GetComponent<InputField>();
            AutoFeild.transform.GetChild(2).transform.GetComponent<Button>().onClick.AddListener(() => { StartButtonPressed(); });
            AutoFeild.transform.GetChild(3).transform.GetComponent<Button>().onClick.AddListener(() => { StopCloseSpin(); });
        }
    }

    void OpenHistory()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // With no sales on record, a message is shown and the panel stays closed.
        if (Globals.listHistory.Count <= 0)
        {
            MessageBox.Show("No History");
            return;
        }
        print(Globals.listHistory.Count);
        // The rows are rebuilt on every opening, one a sale, the newest on top.
        foreach (Transform row in HistoryElementParent)
            Destroy(row.gameObject);
        foreach (Globals.history_struct history in Globals.listHistory)
        {
            Transform row = Instantiate(HistoryElement).transform;
            row.SetParent(HistoryElementParent, false);
            row.SetSiblingIndex(0);
            // Column order matches the row prefab's first five children, each of which needs a
            // Text.
            string[] columns = { history.trans_id, history.play_draw, history.total_bet, history.total_win, history.result };
            for (int i = 0; i < columns.Length; i++)
                row.GetChild(i).GetComponent<Text>().text = columns[i];
        }
        HistoryCanvas.SetActive(true);
    }

    void CloseHistory()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        HistoryCanvas.SetActive(false);
    }


    /// <summary>
    /// Resets and reloads the bet limits and the betting status. When the level request fails, it
    /// returns early, leaving limitList empty and boolCanPlaceBets as it was.
    /// </summary>
    private void LevelSelect()
    {
        limitList.Clear();
        DrType = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        // Single-level games always use level 1, since the limit table is indexed by level minus
        // 1.
        if (Globals.NumberOfLevels == 1)
            Globals.currentGameLevel = 1;

        if (!Client.clientObj.Set_Player_Level_Request())
            return;

        if (Globals.UserType == 0)
        {
            for (int i = 0; i < Globals.limit[Globals.currentGameLevel - 1].ld0.Length; i++)
            {
                // Blank slots in ld0 are skipped. For the rest, ld0 and ld1 at the same index are
                // parsed as lower and upper limit, so a non-numeric entry throws FormatException;
                // e.g. ld0[2] "10" and ld1[2] "500" give limit "2" from 10 to 500.
                if (!string.IsNullOrEmpty(Globals.limit[Globals.currentGameLevel - 1].ld0[i].ToString().Trim()))
                {
                    limitset(i.ToString(), int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld0[i]), int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[i]));
                }
            }
        }

        DrType = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        // When the table is closed, the message is shown only for "T" or "O" draws; other draws
        // just block bets.
        if (KRDB.objKrdb.Get_Bet_Status())
        {
            Globals.boolCanPlaceBets = true;
        }
        else
        {
            Globals.boolCanPlaceBets = false;
            if (DrType.Contains("T") || DrType.Contains("O"))
            {
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
            }
        }
    }


    /// <summary>
    /// The subscriptions must mirror OnDisable exactly, or a disabled or destroyed controller would
    /// still receive result, timer and history events.
    /// </summary>
    internal void OnEnable()
    {
        print("Enable");
        Globals.ACTION_SHOW_RESULT += DisplayResult;
        Globals.ACTION_START_ANIMATION += StartAnimtion;
        Globals.ACTION_START_TIMER += TimerStart;
        Globals.ACTION_CLOSE_HISTORY += CloseHistory;
    }


    internal void OnDisable()
    {
        print("desable");
        Globals.ACTION_SHOW_RESULT -= DisplayResult;
        Globals.ACTION_START_ANIMATION -= StartAnimtion;
        Globals.ACTION_START_TIMER -= TimerStart;
        Globals.ACTION_CLOSE_HISTORY -= CloseHistory;

    }
   

    /// <summary>
    /// Resets the table after a round: it shows the result, refreshes sales and the last draw,
    /// restarts the countdown and unlocks the table. Clear also releases an auto-spin run waiting
    /// on loop.
    /// </summary>
    internal void ReadyToBet()
    {
        Globals.ACTION_SHOW_RESULT(true);
        Globals.RestartBroadcastReseiver();
        // The server's balance, with the round's win credited, and its sales for the history.
        KRDB.objKrdb.Get_Sale();

        Globals.GetLastDraw();
        TimerStart();
        MaskImageOnOff(false);
        Clear();
    }

    public virtual void AnimationObjectOnOff() { }
    
    /// <summary>
    /// The two lists are emptied first so they hold only what the ACTION_STORE_BET handlers add for
    /// this press; if nothing was added, no undo entry is pushed.
    /// </summary>
    void Even()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        Globals.OddEvenBetButtons.Clear();
        Globals.OddEvenBetAmounts.Clear();

        Globals.buttonClikedAction = Globals.BetButtonAction.Even;
        Globals.ACTION_STORE_BET();
        if (Globals.OddEvenBetButtons.Count == 0) return;
        // The whole group goes in as one stack entry, which RetriveData replays as a unit.
        Globals.ButtonDataPush(Globals.OddEvenBetButtons.ToArray(), Globals.OddEvenBetAmounts.ToArray());
    }

    void Odd()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        Globals.OddEvenBetButtons.Clear();
        Globals.OddEvenBetAmounts.Clear();

        Globals.buttonClikedAction = Globals.BetButtonAction.Odd;
        Globals.ACTION_STORE_BET();
        if (Globals.OddEvenBetButtons.Count == 0) return;
        Globals.ButtonDataPush(Globals.OddEvenBetButtons.ToArray(), Globals.OddEvenBetAmounts.ToArray());
    }

    /// <summary>
    /// Replays the previous round's bet once more through the store handlers, using copies of the
    /// last-bet lists.
    /// </summary>
    void DoubleUp()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        Globals.buttonClikedAction = Globals.BetButtonAction.DoubleUp;
        Globals.doubleBetButtons.Clear();
        Globals.doubleBetAmount.Clear();

        Globals.doubleBetAmount.AddRange(Globals.lastBetAmount);
        Globals.doubleBetButtons.AddRange(Globals.lastBetbuttons);
        print(" GLOBA: {GLOBAL.lastBetbuttons.Count} ,  {GLOBAL.lastBetAmount.Count}");

        Globals.ACTION_STORE_BET();
        if (Globals.doubleBetButtons.Count == 0) return;
        Globals.ButtonDataPush(Globals.doubleBetButtons.ToArray(), Globals.doubleBetAmount.ToArray());

        // After doubling, LastBet is locked but DoubleUp stays enabled, so the bet can be added
        // again.
        LastbetBtn.interactable = false;
        DoubleUpBtn.interactable = true;
    }

    /// <summary>
    /// Clears the table and stack, pushes the previous round's bet as the only entry and replays it
    /// through RetriveData. Because the action is LastBet, RetriveData leaves the entry on the
    /// stack for a later Undo.
    /// </summary>
    internal void LastBet()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        print("Clear");
        Clear();

        Globals.ButtonDataPush(Globals.lastBetbuttons.ToArray(), Globals.lastBetAmount.ToArray());

        Globals.buttonClikedAction = Globals.BetButtonAction.LastBet;
        print("retivedata");
        LastbetBtn.interactable = false;
        DoubleUpBtn.interactable = true;

        RetriveData();
    }

    /// <summary>
    /// Restores the buttons for a round where the last bet is offered but not yet placed.
    /// </summary>
    internal void LastBetNotSet()
    {
        Globals.buttonClikedAction = Globals.BetButtonAction.LastBet;
        LastbetBtn.interactable = true;
        DoubleUpBtn.interactable = false;
    }

    internal void Play()
    {
        // Until the wheel panel is down, Play does nothing except lower it for "O" draws; the
        // player or Timer must call Play again to bet.
        if (!Globals.Is3WheelDownComplete)
        {
            if (DrType.Contains("O"))
                Globals.ACTION_3_RolletPanelDown();
            return;
        }

        Globals.ACTION_BUTTON_SOUNDON();
        MaskImageOnOff(true);

        // The last-bet lists are emptied before ACTION_STORE_BET runs under the LastBet action, so
        // whatever those handlers record replaces the previous round rather than adding to it. The
        // undo stack is dropped because these bets are being committed.
        Globals.WriteDataDictionry.Clear();

        Globals.ButtonStack.Clear();
        Globals.lastBetbuttons.Clear();
        Globals.lastBetAmount.Clear();
        Globals.doubleBetAmount.Clear();

        Globals.buttonClikedAction = Globals.BetButtonAction.LastBet;

        Globals.ACTION_STORE_BET();

        LastbetBtn.interactable = true;

        // Only a positive total is sent to the server.
        if (TotalBet > 0)
            Client.clientObj.Submit_Data(gameObject);
    }


    void Undo()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        Globals.buttonClikedAction = Globals.BetButtonAction.Undo;
        RetriveData();
    }

    /// <summary>
    /// Replays the top stack entry by calling each button with its amount. BetAmount is read at the
    /// same index, so it must be at least as long as ButtonCommands. With two entries, Undo replays
    /// and pops the top one and one remains; with one entry, the stack empties and Clear resets the
    /// table.
    /// </summary>
    void RetriveData()
    {
        // An empty stack gives a message and a full Clear instead of a replay.
        if (Globals.ButtonStack.Count <= 0)
        {
          print("return");
          MessageBox.Show("Frist Insert Bet Then Undo It.");
          Clear();
          return;
        }

        ButtonDataStruct bets = Globals.ButtonStack.Peek();

        for (int i = 0; i < bets.ButtonCommands.Length; i++)
        {
            IButtonData button = bets.ButtonCommands[i];
            int amount = bets.BetAmount[i];
            button.ButtonClickedActions(amount);
        }

        if (Globals.buttonClikedAction == Globals.BetButtonAction.Undo)
        {
            Globals.ButtonStack.Pop();
        }

        if (Globals.ButtonStack.Count <= 0)
        {
            print("EMPTY");
            Clear();
        }
    }

    void ManualUpdate()
    {          
        DrawTimeText.text = Globals.GetServerTime().ToString("HH:mm:ss");
    }

    /// <summary>
    /// Resets the table's bets and totals. Setting TotalBet through the property also disables Play
    /// in "O" draws, and loop = false ends any auto-spin wait.
    /// </summary>
    internal void Clear()
    {
        // LastBet is offered only when a previous round's bet is stored.
        if (Globals.lastBetbuttons.Count > 0)
            LastbetBtn.interactable = true;
        DoubleUpBtn.interactable = false;

        Globals.ACTION_CEARBET();
        Globals.TotalBet = Globals.TotalWin = TotalBet = 0;
        WinTextAssign(0);
        Globals.ButtonStack.Clear();
        loop = false;
        if(AutoSpinButtonName == "AutoSpinObjects")
        {
            AutoFeild.transform.GetChild(0).transform.GetComponent<Button>().interactable = true;
        }
    }


    /// <summary>
    /// Only the toggle being switched on sets the chip; the toggle needs a ChipAmount component.
    /// </summary>
    public void SetChip(Toggle _t)
    {
        if (_t.isOn)
        {
            Globals.CURRENT_CHIP_VALUE = _t.GetComponent<ChipAmount>().Amount;
        }
    }


    /// <summary>
    /// With no bet this round, the transaction id shows "-" and TotalWin is left as it is; either
    /// way the subclass animation runs next.
    /// </summary>
    public void StartAnimtion(int[] winNumber , string JackpotNumber)
    {
        if (Globals.TotalBet > 0)
        {
            TranIdText.text = "TranID : " + Client.clientObj.trans_id.ToString();
            // The wheel tables come here once a wheel: the win of the sale is asked for once.
            if (winTransId != Client.clientObj.trans_id)
            {
                winTransId = Client.clientObj.trans_id;
                Globals.TotalWin = (float)KRDB.objKrdb.GetGameWinning(winTransId);
            }
        }
        else
        {
            TranIdText.text = "TranID : -";
        }
        print("Win Number "+ winNumber + " Jackpot" + JackpotNumber + "  Win  " + Globals.TotalWin);
        PlayAnimtion(winNumber, JackpotNumber);
    }

    /// <summary>
    /// Only "F" draws count down. The flags are reset so the 15 and 5 second steps fire once per
    /// round, and Timer runs every second, starting at once, until it cancels itself at 0.
    /// </summary>
    internal void TimerStart()
    {
        if (DrType.Contains("F"))
        {
            under15 = true;
            under5 = true;
            InvokeRepeating("Timer", 0f, 1f);
        }
    }

    internal void WinTextAssign(double v)
    {
        WinText.text = Globals.ConvertToDisplayMoney(v);
    }

    public virtual void TimerExstraFunction(float f) { }

    public void Timer()
    {
        TimerText.text = Globals.GetRemainingTime();
        // Remaining time in whole seconds; e.g. 0 h 1 min 7 s gives 67. Days are not counted.
        counter = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;

        TimerText.text = counter.ToString();
        TimerExstraFunction(counter);
        // Fires once, in the 6 to 15 second window.
        if (counter <= 15 && counter > 5 && under15)
        {
            under15 = false;
            print("15 Sec Remening"+ under15);
            Globals.ACTION_TIMER_SOUNDLAST15();
        }
        // Since counter is whole, this means exactly 1: the 3Rollete wheel panel is lowered one
        // second before the draw.
        if (counter > 0 && counter < 2 && scnemname.Equals("3Rollete"))
        {
            Globals.ACTION_3_RolletPanelDown();
        }
        // Fires once when 1 to 5 seconds remain. The table is locked, auto-spin toggling is
        // disabled, history is closed, and any bets on the table are submitted through Play.
        if (counter <= 5 && counter > 0 && under5)
        {
            if (AutoSpinButtonName == "AutoSpinObjects")
            {
                AutoFeild.transform.GetChild(0).transform.GetComponent<Button>().interactable = false;
            }
            Globals.ACTION_TIMER_SOUNDLAST5();
            print("5 Sec Remening");
            TranIdText.text = "TranID : -";
            under5 = false;
            if (Globals.boolInteractable)
            {
                Globals.boolInteractable = false;
            }
            if (HistoryCanvas.activeSelf)
            {
                HistoryCanvas.SetActive(false);
            }
            if (MaskImage.activeSelf)
            {
                MaskImageOnOff(true);
            }
            if (TotalBet > 0)
            {
                Play();
            }
        }
        // After the 5-second step, every tick keeps the table masked and history closed, so
        // neither can be reopened before the draw.
        if (under5 == false)
        {
            MaskImageOnOff(true);
            HistoryCanvas.SetActive(false);
                
            if (Globals.boolInteractable)
            {
                Globals.boolInteractable = false;
            }
        }
        // Only an exact 0 stops the repeat and the ticking sound; the TimerStart in ReadyToBet
        // begins the next countdown.
        if (counter == 0)
        {
            print("0 Sec Remening");
            MaskImageOnOff(true);
            Globals.ACTION_TIMER_SOUNDLAST0OFF();
            CancelInvoke("Timer");
        }
    }

    internal void MaskImageOnOff(bool b)
    {
        MaskImage.SetActive(b);
    }

    public virtual void PlayAnimtion(int[] result, string jackpot) { }
    public virtual void DisplayResult(bool b) { }

    #region Properties
    public static double Balance { get { return Globals.UserMoney; } }
    /// <summary>
    /// Writes through to Globals.TotalBet; in "O" draws, Play is enabled only while the total is
    /// above zero. The setter reads instance, so it throws if Init has not run.
    /// </summary>
    public static float TotalBet
    {
        get { return Globals.TotalBet; }
        set
        {
            Globals.TotalBet = value;

            if (instance.DrType.Contains("O"))
            {
                instance.PlayBtn.interactable = value > 0 ? true : false;
            }
        }
    }

    #endregion
    /// <summary>
    /// Keeps the limit in limitList and broadcasts it through ACTION_SET_LIMIT, which throws if
    /// nothing has subscribed.
    /// </summary>
    private void limitset(string _index, int _lowerlimit, int _upperlimit)
    {
        SetLimit _sl = new SetLimit();
        _sl.Index = _index;
        _sl.LowerLimit = _lowerlimit;
        _sl.UpperLimit = _upperlimit;
        limitList.Add(_sl);
        Globals.ACTION_SET_LIMIT(_sl);
    }


    /// <summary>
    /// Shared state is cleared and the subclass hook runs before the scene at m_gameIndex is
    /// loaded.
    /// </summary>
    void ExitGame()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        ClearAllGlobals();
        ClearFromGame();
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver();
    }

    //this method is called on onExit and overriden by childrens
    public virtual void ClearFromGame() { }

    /// <summary>
    /// Resets the shared betting, draw and history state so the next game starts empty.
    /// CurrentGameNumber becomes -1, so it must be set again before any Init indexes GameList.
    /// </summary>
    void ClearAllGlobals()
    {
        Globals.ButtonStack.Clear();
        limitList.Clear();
        Globals.DeletToggle = false;

        Globals.WriteDataDictionry.Clear();
        Globals.ButtonStack.Clear();
        Globals.lastBetbuttons.Clear();
        Globals.lastBetAmount.Clear();
        Globals.doubleBetAmount.Clear();
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.listTimeSelected.Clear();
        Globals.valTripleSpin = Globals.valTripleTimer = 0;
        Globals.TotalWin = TotalBet = 0;
        Globals.CurrentGameNumber = -1;
        Globals.betCount = 0;
        Globals.ecount = 0;
        Globals.boolAnimRunnig = false;
        CancelInvoke("ManualUpdate");
    }

    /// <summary>
    /// Shows or hides the round count input and start button together, and clears the input each
    /// time.
    /// </summary>
    void AutobuttonPressed()
    {
        if (Ison)
        {
            AutoFeild.transform.GetChild(1).gameObject.SetActive(true);
            AutoFeild.transform.GetChild(2).gameObject.SetActive(true);
            Ison = false;
        }
        else
        {
            AutoFeild.transform.GetChild(1).gameObject.SetActive(false);
            AutoFeild.transform.GetChild(2).gameObject.SetActive(false);
            Ison = true;
        }
        ip1.text = "";
    }

    /// <summary>
    /// Validates before starting. Empty input is ignored and non-numeric text throws from
    /// int.Parse; a zero bet, a bet above the balance or a count below 1 each show a message. E.g.
    /// input "3" with a bet of 20 and balance 100 starts three rounds.
    /// </summary>
    void StartButtonPressed()
    {
        if (ip1.text.Equals(""))
            return;

        Count = int.Parse(ip1.text);
        if (Globals.totalBet == 0)
        {
            MessageBox.Show("Please Select bet");
            return;
        }
        bet = Globals.TotalBet;
        if(bet > Balance)
        {
            MessageBox.Show("Low Balance");
            return;
        }
        if (Count <= 0)
        {
            MessageBox.Show("Please Enter Valid Numbers");
            return;
        }
        else
        {
            Spin = Count;
        }
        StartCoroutine(Autostart());
    }
    /// <summary>
    /// Counts down from Spin, showing the rounds left in the locked input (3, 2, 1 for a count of
    /// 3). Each round is started by Play in "O" draws or by Timer's 5-second call in timed draws;
    /// the coroutine then polls loop once a second until the round ends.
    /// </summary>
    IEnumerator Autostart()
    {
        IsAutoStart = true;
        print("Calllllllssssss");

        string lt_type = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        string drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        for (int i = Spin; i > 0; i--)
        {
            MaskImageOnOff(true);
            AutoFeild.transform.GetChild(2).gameObject.SetActive(false);
            AutoFeild.transform.GetChild(3).gameObject.SetActive(true);
            AutoFeild.transform.GetChild(0).transform.GetComponent<Button>().interactable = false;
            ip1.interactable = false;
            ip1.text = i.ToString();
            Debug.Log("again calling--- " + Globals._Rcount.ToString() + "   -----   " + bet.ToString());
            // The check already stops the run on low balance, so the loop only needs to exit.
            if (BalanceChekForAutostart())
            {
                break;
            }
            loop = true;
            Debug.Log("drtype--" + drtype[0].ToString());
            if (drtype[0] == 'O')
            {
                Play();
            }
            while (loop)
            {
                yield return new WaitForSeconds(1f);
            }
            // Spin is 0 only after StopCloseSpin; otherwise LastBet places the same bets for the
            // next round. LastBet also runs after the final round, and the Clear below removes
            // those bets again.
            if (Spin == 0)
            {
                Debug.Log("spin00000");
                break;
            }
            else if(Spin != 0)
            {
                LastBet();
                print("LAst BEt call");
            }
        }
        Debug.Log("loop break");
        StopCloseSpin();
        Clear();
        yield return null;
    }

    /// <summary>
    /// Returns the panel to idle: input and both buttons hidden, Ison true to match, and the input
    /// showing "0". Spin = 0 makes a running Autostart exit after its wait; the wait itself is
    /// released here only when boolInteractable is set, and otherwise by the next Clear.
    /// </summary>
    void StopCloseSpin()
    {
        AutoFeild.transform.GetChild(0).transform.GetComponent<Button>().interactable = true;
        IsAutoStart = false;
        MaskImageOnOff(false);
        Debug.Log("-=-==--");
        RolletTableToggleOFf();
        AutoFeild.transform.GetChild(2).gameObject.SetActive(true);
        AutoFeild.transform.GetChild(3).gameObject.SetActive(false);
        ip1.text = "";
        Ison = true;
        Spin = 0;
        ip1.text = Spin.ToString();
        ip1.interactable = true;
        AutoFeild.transform.GetChild(1).gameObject.SetActive(false);
        AutoFeild.transform.GetChild(2).gameObject.SetActive(false);
        if (Globals.boolInteractable)
        {
            print("Aa");
            loop = false;
        }
    }

    /// <summary>
    /// E.g. a bet of 10 with _Rcount 3 needs 30; with a balance of 25, the run stops and true is
    /// returned.
    /// </summary>
    bool BalanceChekForAutostart()
    {
        if (bet * Globals._Rcount > Balance)
        {
            print("---" + Globals._Rcount.ToString());
            MessageBox.Show("low balance..");
            StopCloseSpin();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Hook for subclasses, called whenever an auto-spin run stops.
    /// </summary>
    public virtual void RolletTableToggleOFf() { }
}
