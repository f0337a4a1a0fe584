/*
 * Keeps the program's shared state as static members of one class. This covers the connection
 * profile, the signed-in user and balance, the game list and draw schedule, bet limits, payout
 * tables, bound UI elements, and sequential-layout structs with fixed-size arrays for binary
 * records. Server time comes from a clock captured at login plus elapsed real time. The draw
 * helpers combine it with DrawTimeArray and GameList[CurrentGameNumber], so those must be loaded
 * and CurrentGameNumber set before they run. The TotalBet and UserMoney setters push values into
 * bound labels, and ClearAllGlobalsVar resets the per-game state. The chosen background is saved
 * as one number in the file at Path and restored from it.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.Runtime;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Runtime.CompilerServices;
using Kimaya;
using static Globals;

/// <summary>
/// Every member is static, so the class acts as one shared store: any code can read or replace any
/// field at any time, and nothing here guards concurrent access.
/// </summary>
public class Globals{


	//New Colors

	public static Color onColor = Color.green;
	public static Color offColor = Color.red;

	public static string resultdrawtime, AnimationDrawTime;
    public static string resultDrDate;
    /// <summary>
    /// One selectable server profile: host, game port, KRDB port, report link, expected version
    /// pair and login-type character. The constructor takes the major version before the minor,
    /// while the fields list the minor first, so positional arguments 16, 18 set m_majorVersion to
    /// 16 and m_minVersion to 18.
    /// </summary>
    public struct socketdetl
	{
		public string ip;
		public int server_port;
		public int krdb_port;
		public string reportLink;
        public short m_minVersion;
        public short m_majorVersion;
        public char LogIn_Type;

        public socketdetl(string IP,int SPORT,int KPORT,string link, short major, short min,char c)
		{
			ip = IP;
			server_port = SPORT;
			krdb_port = KPORT;
			reportLink = link;
            m_minVersion = min;
            m_majorVersion = major;
            LogIn_Type = c;
        }
	}

	/// <summary>
	/// Two 16-bit numbers laid out back to back with 4-byte packing, four bytes in all when
	/// marshaled.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct Version
	{
		public short MajorVer;
		public short MinorVer;
	}

	public static Version m_Version;
	public static string IP = "";
    public static string ReportLink = "";
    public static int ServerPort = 0;
	public static int KRDBPort = 0;
	public static string Welcome_String_Local = "";
	public static string Welcome_String_Server = "";
	public static string Server_Error = "";
	public static bool isDataAvailabel = false;
	public static String UserName = "";
	public static String UserPassword = "";
	public static int UserType = -1;
	public static bool isLoggedIn = false;
	public static bool isBack = false;
	public static bool fileread = false;
	public static int tempTest = 6;
	public static int ServerTimeDiff =0;
	public static TimeSpan timeRemaining = new TimeSpan();
    /// <summary>
    /// Raw server clock in the timeval and timezone layouts; GetServerTime does not read these and
    /// works from ServerDateTime instead.
    /// </summary>
    public static timeval ServerTime;
    public static timezone ServerTimeZone;
    public static int timeFormat;
    public static int dateFormat;
	public static bool changePasswd = true;
	
	public static bool ispasssetReq = false;
    /// <summary>
    /// Server clock as captured at one moment; GetServerTime adds the real time elapsed since
    /// loginresponseTime to it.
    /// </summary>
    public static DateTime ServerDateTime;
    /// <summary>
    /// Subtracted from Time.realtimeSinceStartup in GetServerTime, so it must come from that same
    /// clock; being an int, it keeps whole seconds only.
    /// </summary>
    public static int loginresponseTime;


    /// <summary>
    /// Advances the captured server clock by the real seconds elapsed since loginresponseTime.
    /// Example: ServerDateTime 10:00:00, loginresponseTime 50 and realtimeSinceStartup 170.5 give
    /// 10:02:00.5. No network call is made, so repeated calls are cheap and agree with each other.
    /// </summary>
    public static DateTime GetServerTime()
    {
         return ServerDateTime.AddSeconds(Time.realtimeSinceStartup - loginresponseTime);
    }
	public static uint machine = 0;
	/// <summary>
	/// -1 means no game is selected, which GetRemainingTime checks; any other value is used as an
	/// index into GameList.
	/// </summary>
	public static int CurrentGameNumber = -1;
	public static int RunningCurrentGameNumber = 0;
	public static int NumberOfLevels = 0;
	public static int NumberOfButtons = 0;
	public static List<game_menu> MenuItems = new List<game_menu>();
    public static Vector3 PositionOfBall;
    private static AndroidJavaClass systemclockAJO;

	public static double userMoney = 98765432923;
    public static int AndroidUptime
    {
        get
        {
            throw new Exception("AndroidUptime can be accessed from Android platform only!");
        }
    }
    /// <summary>
    /// Setting the balance also rewrites balanceText when one is bound, so assigning through this
    /// property rather than userMoney keeps the label in step.
    /// </summary>
    public static double UserMoney
    {
        get
        {
            return userMoney;
        }
        set
        {
            userMoney = value;
            if(balanceText!= null)
            balanceText.text = ConvertToDisplayMoney(value);
        }
    }

    /// <summary>
    /// Null while no balance label is bound; the UserMoney setter then updates only the field.
    /// </summary>
    public static Text balanceText = null;

	public static int ecount  = 0;

    public static string[] m_gameName = { "CasinoMain", "CasinoRedMain", "CasinoGreenMain", "Mobile1Main", "Mobile2Main" };

	/* Game Constants */

	public const int USRID_LEN = 15;
	public const int USRPW_LEN = 8;
	public const int HWADR_LEN = 12;


	/// <summary>
	/// Login record with sequential 4-byte packing; its fixed array sizes 15, 8 and 12 equal
	/// USRID_LEN, USRPW_LEN and HWADR_LEN, so those constants and the SizeConst values must change
	/// together.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct login_str
	{
		public uint outlet_id;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 15,ArraySubType = UnmanagedType.U4)]
		public byte[] usr_id;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 8,ArraySubType = UnmanagedType.U4)]
		public byte[] usr_pw;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 12,ArraySubType = UnmanagedType.U4)]
		public byte[] hwadr;
        public byte Login_Type;
  }

	/// <summary>
	/// One game entry in GameList. lt_type and dr_type are two-byte fields whose first byte is
	/// compared with the LTTYPE_ and DRTYPE_ constants by selectMinimumCoin and the draw helpers.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct lottery
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] lt_code;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21, ArraySubType = UnmanagedType.U4)]
        public byte[] lt_name;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
		public byte[] lt_type;
		public double max_rate;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
		public byte[] dr_type;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
		public byte[] dr_day;
	    [MarshalAs(UnmanagedType.ByValArray,SizeConst = 4,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_st;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
		public byte[] auto_ld;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
		public byte[] is_paper;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
		public byte[] codedisp;
	}

    /// <summary>
    /// Indexed by CurrentGameNumber without bounds checks in the draw and chip helpers, so a valid
    /// index must be set before they run; GetRemainingTime alone handles -1.
    /// </summary>
    public static lottery[] GameList;
    public static int isrolling;
		[StructLayout(LayoutKind.Sequential, Pack=4)]
		public struct game_menu
		{
			public string menu_name;
			public List<game_menu_item> menuitems ;
		}

		[StructLayout(LayoutKind.Sequential, Pack=4)]
		public struct game_menu_item
		{
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 5,ArraySubType = UnmanagedType.U4)]
			public byte[] lt_code;
			public byte lt_type;
			public byte dr_type;
			public byte isrolling;
			public short totalno;
			public short combination;
		}

		/* for HISTORY*/
		public struct history_struct
		{
			public int trantype;
			public string play_draw;
			public string trans_id;
			public string date;
			public string open_bal;
			public string total_bet;
			public string total_win;
			public string close_bal;
			public string result;
			public int nooftupple;
			public int[] tupple;
			public int[] nbet;
			public int[,] nballs;
			public string[] series ;
		    public bool flag;
			public int[] resultArray;
            public string bal_cr_dr;
            public string rolling_com;
            public string lt_code;
            public string lt_name;
        }

		/* to store time of draw */
		public static byte[,] DrawTimeArray;
        public static byte[,,] DrawTimeArray3D;

    /// <summary>
    /// Same field layout as the C timeval: whole seconds and microseconds as 32-bit ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct timeval
		{
			public int tv_sec;
			public int tv_usec;
		}

    /// <summary>
    /// Same field layout as the C timezone: minutes west of UTC and a daylight-saving flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct timezone
		{
			public int tz_minuteswest;
			public int tz_dsttime;
		}

    public struct b_date
    {
        public byte day;
        public byte month;
        public short year;
    }


		/* to store limit */
		/*******************      Limits For Games      *********************/
		public static int SingleVal;
		public static int DoubleVal;
		public static int TrippleVal;
		public static int PrevDoubleVal;
		public static int PrevTrippleVal;

	/// <summary>
	/// Per-level limits. selectMinimumCoin reads limit[currentGameLevel - 1].ld0[0] as the minimum
	/// bet, so levels count from 1 and ld0[0] must hold an integer string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct olet_lmt
		{
			public int outlet_id;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
			public byte[] lt_code;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 3,ArraySubType = UnmanagedType.U4)]
			public byte[] sr_no;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 7,ArraySubType = UnmanagedType.U4)]
			public string[] ld0;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 7,ArraySubType = UnmanagedType.U4)]
			public string[] ld1;
		}
		public static olet_lmt[] limit;


		/* Last Bet Structure */
		public static byte[] DataBytes ;
		public static double grandbet ;
		public static double grandwin;
		public static char TempCh;
		public static float WaitMultipler;
		/// <summary>
		/// Rounded to two decimals and subtracted from MaxDebitBalance whenever the TotalBet setter
		/// or RestartBroadcastReseiver recomputes the shown balance.
		/// </summary>
		public static double tran_bal;

    /// <summary>
    /// DRTYPE_ codes are matched against dr_type[0] and LTTYPE_ codes against lt_type[0]. The
    /// letter sets overlap ('O' and 'T' appear in both), but they never collide because they test
    /// different fields.
    /// </summary>
    public const char DRTYPE_SPIN = 'O';
    public const char DRTYPE_TIMER = 'F';
    public const char DRTYPE_TABLE = 'T';
    public const char LTTYPE_ROULETTE = 'R';
    public const char LTTYPE_KENO = 'K';
    public const char LTTYPE_BACCARAT = 'T';
    public const char LTTYPE_ANDAR_BAHAR = 'N';
    public const char LTTYPE_TRIPPLE = 'C';
    public const char LTTYPE_TRIPPLE_JP = 'P';
    public const char LTTYPE_DERBY = 'D';
    public const char LTTYPE_THREEDICE = 'I';
    public const char LTTYPE_MATAKA = 'M';
    public const char LTTYPE_SINGLE_JP = 'O';
    public const char LTTYPE_SINGLE = 'A';
    public const char LTTYPE_SCRATCH = 'X';
    public const char LTTYPE_DOUBLE_JP = 'E';
    public const char LTTYPE_JOKER = 'J';

    public static int m_gameIndex;
    public static List<string> fileLines;

		[StructLayout(LayoutKind.Sequential, Pack=4)]
		public struct krdb_get_series
		{
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
			public byte[] lt_code;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 4,ArraySubType = UnmanagedType.U4)]
			public byte[] fdate;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 4,ArraySubType = UnmanagedType.U4)]
			public byte[] ldate;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
			public byte[] ndigit;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 5,ArraySubType = UnmanagedType.U4)]
			public byte[] pre_fix;
			public short nsl1;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
			public byte[] slen;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 16,ArraySubType = UnmanagedType.U4)]
			public byte[] nclevel;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 148,ArraySubType = UnmanagedType.U4)]
			public byte[] tseries;
		}

		[StructLayout(LayoutKind.Sequential, Pack=4)]
		public struct krdb_getResults
		{
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
			public byte[] draw_time;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
			public byte[] prize_no;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 4,ArraySubType = UnmanagedType.U4)]
			public byte[] res_no;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 4,ArraySubType = UnmanagedType.U4)]
			public byte[] slno;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 8,ArraySubType = UnmanagedType.U4)]
			public byte[] t_no;
		}

		[StructLayout(LayoutKind.Sequential, Pack=4)]
		public struct krdb_win_struct_hdr
		{
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 5,ArraySubType = UnmanagedType.U4)]
			public byte[] lt_code;
			public short ndetail;
			public double mrp;
		}

		[StructLayout(LayoutKind.Sequential, Pack=4)]
		public struct krdb_win_struct_detail
		{
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 2,ArraySubType = UnmanagedType.U4)]
			public byte[] prize_no;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 7,ArraySubType = UnmanagedType.U4)]
			public byte[] nprizes;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst = 4,ArraySubType = UnmanagedType.U4)]
			public byte[] nres;
			public double win_amt;
		}

		public struct lastbet_struct
		{
			public int[] tupple;
			public int[] nbet;
			public int[,] nballs;
			public string[] series ;
			public int total;
		}
    /// <summary>
    /// ClearAllGlobalsVar resets this to its default, which leaves every array field null.
    /// </summary>
    public static lastbet_struct objLastBet;








    /*	common 	*/
    public static float AngleToRotateBall = 0;
    public static float AngleToRotateInnerWheel = 0;

    /* RULLETE */
     public static float MinSingleValue = 0F;
    public static float MaxSingleValue = 0F;
    public static float MinDoubleValue = 0F;
    public static float MaxDoubleValue = 0F;
    public static float MinTripleValue = 0F;
    public static float MaxTripleValue = 0F;
    public static float MinQuadrupleValue = 0F;
    public static float MaxQuadrupleValue = 0F;
    public static float MinHextupleValue = 0F;
    public static float MaxHextupleValue = 0F;
    public static float MinDuoDecupleValue = 0F;
    public static float MaxDuoDecupleValue = 0F;
    public static float MinOctoDecupleValue = 0F;
    public static float MaxOctoDecupleValue = 0F;

    public static float RSinglePay = 0F;
    public static float RDoublePay = 0F;
    public static float RTriplePay = 0F;
    public static float RQuadruplePay = 0F;
    public static float RQuintuple = 0F;
    public static float RHextuplePay = 0F;
    public static float RDuoDecuplePay = 0F;
    public static float ROctoDecuplePay = 0F;

    public static float m_trippleSingleMinLimit = 0F;
    public static float m_trippleDoubleMinLimit = 0F;
    public static float m_trippleMinLimit = 0F;
    public static float m_trippleSingleMaxLimit = 0F;
    public static float m_trippleDoubleMaxLimit = 0F;
    public static float m_trippleMaxLimit = 0F;

    public static int m_singleTotalBets = 0;
    public static int m_doubleTotalBets = 0;
    public static int m_trippleTotalBets = 0;

    /*	KENO	    */
    public static InputField currentInputField;
    public static float[,] KenoPay;
    public const float KenoBetUpperLimit = 100.0F;

    /*	DERBY	*/
    public static float[] DerbyPay;
    public static  bool m_derbyLastBet = false;
    public static int m_numCoins = 0;
    public static bool m_clickChip = false;




    /*  BACCARAT			    */
    public static float MinPlayerValue = 0F;
    public static float MaxPlayerValue = 0F;
    public static float MinBankerValue = 0F;
    public static float MaxBankerValue = 0F;
    public static float MinTieValue = 0F;
    public static float MaxTieValue = 0F;
    public static float MinADoublePlayerValue = 0F;
    public static float MaxADoublePlayerValue = 0F;
    public static float MinADoubleBankerValue = 0F;
    public static float MaxADoubleBankerValue = 0F;
    public static float MinPDoublePlayerValue = 0F;
    public static float MaxPDoublePlayerValue = 0F;
    public static float MinPDoubleBankerValue = 0F;
    public static float MaxPDoubleBankerValue = 0F;
    public static string winnerBaccarat;

    /*	ANDAR BAHAR	*/
    public static float AB_MinABValue = 0F;
    public static float AB_MaxABValue = 0F;
    public static float AB_MinSevenCardValue = 0F;
    public static float AB_MaxSevenCardValue = 0F;
    public static float AB_MinCardTypeValue = 0F;
    public static float AB_MaxCardTypeValue = 0F;
    public static float AB_MinColorValue = 0F;
    public static float AB_MaxColorValue = 0F;
    public static float AB_MinPCardValue = 0F;
    public static float AB_MaxPCardValue = 0F;
    public static string winnerAndarBahar;
    public static char[] resultAndarBahar;

    /*	TEENDAR */
    public static float TD_MinAnyTrioValue = 0F;
    public static float TD_MaxAnyTrioValue = 0F;
    public static float TD_MinParTrioValue = 0F;
    public static float TD_MaxParTrioValue = 0F;
    public static float TD_MinParDoubleValue = 0F;
    public static float TD_MaxParDoubleValue = 0F;
    public static float TD_MinAnyDoubleValue = 0F;
    public static float TD_MaxAnyDoubleValue = 0F;
    public static float TD_MinAnyOneValue = 0F;
    public static float TD_MaxAnyOneValue = 0F;
    public static float TD_MinTotalValue = 0F;
    public static float TD_MaxTotalValue = 0F;
    public static float TD_MinSMEOValue = 0F;
    public static float TD_MaxSMEOValue = 0F;

    /*	MATKA  */
    public static float MTK_Akda_MinValue = 0F;
    public static float MTK_Akda_MaxValue = 0F;
    public static float MTK_SP_MinValue = 0F;
    public static float MTK_SP_MaxValue = 0F;
    public static float MTK_DP_MinValue = 0F;
    public static float MTK_DP_MaxValue = 0F;
    public static float MTK_Triple_MinValue = 0F;
    public static float MTK_Triple_MaxValue = 0F;

    /*	SINGLE ON/OFF */
    public static string winnerSinglejp;
    
   

    /*  COMMON FUNCTIONS  and delegates    */
    public static void FilePathChekaing()
    {
        // Restores the saved background when the file at Path exists. Otherwise it turns on the
        // toggle for the current _toggleNumbers (0 unless set earlier), so a default choice is
        // shown. An empty Path counts as a missing file here.
        if (File.Exists(Path))
        {
            BG_DataRetrive();
            return;
        }
        _toggleobject[_toggleNumbers].isOn = true;
    }

    public static void BG_ImageChanged(Toggle T)
    {
        // Only a toggle being switched on changes the background; switch-off calls return at once.
        if (!T.isOn)
        {
            return;
        }
        // The index is the first character of the toggle's name, so names must begin with a digit:
        // "2Bg" gives 2, while a name starting with a letter makes int.Parse throw.
        int imageIndex = int.Parse(T.name.Remove(1));
        _bgpanel.transform.GetComponent<Image>().sprite = _BackGroundImage[imageIndex];
        // Corner images are optional; child 1 of the panel gets the matching corner sprite only
        // when that array is set.
        if (_BGCorenerImage != null)
        {
            _bgpanel.transform.GetChild(1).GetComponent<Image>().sprite = _BGCorenerImage[imageIndex];
        }
        _toggleNumbers = imageIndex;
        // Saves the new choice so BG_DataRetrive can restore it later.
        TextFileCreated();
    }

    public static void TextFileCreated()
    {
        // Overwrites the file at Path with only the index as text, for example "2". Path must be
        // non-empty or the StreamWriter constructor throws.
        Sr = new StreamWriter(Path);
        Sr.Write(_toggleNumbers);
        Sr.Close();
    }

    public static void BG_DataRetrive()
    {
        // An empty file counts as 0; any other content must be a whole number or int.Parse throws.
        reader = new StreamReader(Path);
        _toggleNumbers = reader.EndOfStream ? 0 : int.Parse(reader.ReadToEnd());
        reader.Close();

        // Stored values above 3 fall back to image 0, so both sprite arrays and _toggleobject need
        // at least four entries. _toggleNumbers keeps the raw value: a stored 7 shows image 0 but
        // leaves _toggleNumbers at 7.
        int imageIndex = _toggleNumbers <= 3 ? _toggleNumbers : 0;
        _bgpanel.transform.GetComponent<Image>().sprite = _BackGroundImage[imageIndex];
        if (_BGCorenerImage != null)
        {
            _bgpanel.transform.GetChild(1).GetComponent<Image>().sprite = _BGCorenerImage[imageIndex];
        }
        // Switching this toggle on keeps the toggle row in step with the restored image.
        _toggleobject[imageIndex].isOn = true;
    }

    /// <summary>
    /// Setting the bet refreshes the bet label and, while boolInteractable holds, the balance as
    /// MaxDebitBalance − tran_bal − bet, each rounded to two places. Example: 1000, 250.456 and 100
    /// give 1000 − 250.46 − 100 = 649.54. The balance is recomputed only when totalBettext is
    /// bound. The play button is enabled only for a positive bet and only while the auto-spin
    /// window is closed.
    /// </summary>
    public static float TotalBet
    {
        get
        {
            return totalBet;
        }
        set
        {
            totalBet = value;
            if (totalBettext != null)
            {
                totalBettext.text = ConvertToDisplayMoney(value);
                if (boolInteractable)
                {
                    UserMoney = get2Decimal(MaxDebitBalance - get2Decimal(tran_bal) - value);
                }
            }
            if (playButton != null && AutoSpinControler.thisObj != null && !AutoSpinControler.thisObj.window.activeSelf)
            {
                playButton.interactable = totalBet > 0f;
            }
        }
    }

    /// <summary>
    /// Plain wrapper; unlike TotalBet, it updates no label.
    /// </summary>
    public static float TotalWin
    {
        get
        {
            return totalWin;
        }
        set
        {
            totalWin = value;
        }
    }

    /// <summary>
    /// Maps 0 to 10 and returns every other number unchanged.
    /// </summary>
    public static int DerbyZCheck(int num)
    {
        if (num == 0)
        {
            return 10;
        }

        return num;
    }

    /// <summary>
    /// Turns a shown runner character into a zero-based index: '1' to '9' give 0 to 8 and 'Z' gives
    /// 9. '0' gives -1, and any other non-digit makes Convert.ToInt32 throw.
    /// </summary>
    public static int DerbyZCConvert(char a)
    {
        if(a.ToString().Contains("Z"))
        {
            return 9;
        }
        return Convert.ToInt32(a.ToString()) - 1;

    }

    /// <summary>
    /// Inverse of DerbyZCConvert: index digits '0' to '8' become "1" to "9", and '9' becomes "Z".
    /// </summary>
    public static string DerbyConvertToZ(char a)
    {
        if (a.ToString().Contains("9"))
        {
            return "Z";
        }
        return (Convert.ToInt32(a.ToString()) + 1).ToString();
    }

    /// <summary>
    /// Records one bet action, buttons plus their matching amounts, on ButtonStack. The stack has
    /// no initializer here, so it must be created before the first push.
    /// </summary>
    public static void ButtonDataPush(IButtonData[] Ibuttonlist, int[] bet)
    {
        ButtonDataStruct data = default(ButtonDataStruct);
        data.ButtonCommands = Ibuttonlist;
        data.BetAmount = bet;
        ButtonStack.Push(data);
    }

    public static void selectMinimumCoin()
    {
        // The first ld0 entry of the current level's limits is the minimum bet; currentGameLevel
        // is 1-based here.
        int minimumBet = int.Parse(limit[currentGameLevel - 1].ld0[0]);
        int chipIndex = 0;
        // Matka games have their own chip set, so the scan uses matka_Chipvalue and
        // matka_selectedChipIndex instead of the shared ones.
        if (Encoding.UTF8.GetString(GameList[CurrentGameNumber].lt_type)[0] == LTTYPE_MATAKA)
        {
            // Picks the first chip worth at least the minimum, relying on ascending chip values.
            // With a minimum of 20, the Matka set gives index 4 (25) and m_Chipvalue gives index 2
            // (50). The loop has no upper bound, so the minimum must not exceed the largest chip.
            while (matka_Chipvalue[chipIndex] < minimumBet)
            {
                chipIndex++;
            }
            matka_selectedChipIndex = chipIndex;
            return;
        }
        while (m_Chipvalue[chipIndex] < minimumBet)
        {
            chipIndex++;
        }
        m_selectedChipIndex = chipIndex;
    }

    /// <summary>
    /// Zero and negative amounts return "0.00".
    /// </summary>
    public static string ConvertToDisplayMoney(double val)
    {
        string display = "0.00";
        if (val > 0)
        {
            // Splits the amount into Indian-style groups: the last three digits with any fraction,
            // then two-digit thousands, lakhs, crores and arabs. Example: 1234567 gives units 567,
            // thousands 34, lakhs 12 and zero in the higher groups.
            double units = val % 1000;
            double thousands = (val % 100000 - units) / 1000;
            double lakhs = (val % 1e7 - (thousands * 1000 + units)) / 100000;
            double crores = (val % 1e9 - (lakhs * 100000 + thousands * 1000 + units)) / 1e7;
            double arabs = (val % 1e11 - (crores * 1e7 + lakhs * 100000 + thousands * 1000 + units)) / 1e9;

            // Inner groups are zero-padded, units to three digits and the others to two, so a
            // thousands value of 5 becomes "05" and 1005 keeps "005" for its units.
            string unitsText = units < 10 ? "00" + units : units < 100 ? "0" + units : units.ToString();
            string thousandsText = thousands < 10 ? "0" + thousands : thousands < 100 ? thousands.ToString() : "";
            string lakhsText = lakhs < 10 ? "0" + lakhs : lakhs < 100 ? lakhs.ToString() : "";
            string croresText = crores < 10 ? "0" + crores : crores < 100 ? crores.ToString() : "";
            string arabsText = arabs < 10 ? "0" + arabs : arabs < 100 ? arabs.ToString() : "";

            // The highest non-zero group leads the joined text, so 1234567 joins to "12,34,567".
            if (arabs != 0)
                display = arabsText + "," + croresText + "," + lakhsText + "," + thousandsText + "," + unitsText;
            else if (crores != 0)
                display = croresText + "," + lakhsText + "," + thousandsText + "," + unitsText;
            else if (lakhs != 0)
                display = lakhsText + "," + thousandsText + "," + unitsText;
            else if (thousands != 0)
                display = thousandsText + "," + unitsText;
            else if (units != 0)
                display = unitsText;
            else
                display = "0";

            display = string.Format("{0:0.00}", Convert.ToDouble(display));
        }
        return display;
    }

    /// <summary>
    /// Right-aligns val in a field of len characters by prefixing spaces: 42 with len 5 gives "
    /// 42". A minus sign counts toward the width, and no spaces are added when the number already
    /// has len or more characters.
    /// </summary>
    public static string ConvertToString(short val, short len)
    {
        string padded = "";
        short digits = (short)Convert.ToString(val % 100000).Length;
        len -= digits;
        for (int i = 0; i < len; i++)
        {
            padded += " ";
        }
        padded += val.ToString();
        return padded;
    }

    public static string GetRemainingTime()
    {
        // Only a selected game with a timer draw type has a countdown; in every other case null is
        // returned.
        if (CurrentGameNumber == -1)
        {
            return null;
        }
        if (Encoding.UTF8.GetString(GameList[CurrentGameNumber].dr_type)[0] != DRTYPE_TIMER)
        {
            return null;
        }

        // timeLastDraw is expected to hold the upcoming draw, as GetLastDraw sets it. Once that
        // moment passes, the countdown stays at zero rather than going negative.
        if (timeLastDraw.CompareTo(GetServerTime()) > 0)
        {
            timeRemaining = timeLastDraw - GetServerTime();
        }
        else
        {
            timeRemaining = TimeSpan.Zero;
        }

        // Hours, minutes and seconds are each padded to two digits, so 75 seconds left gives
        // "00:01:15". Whole days are not part of the text.
        string hours = timeRemaining.Hours < 10 ? "0" + timeRemaining.Hours : timeRemaining.Hours.ToString();
        string minutes = timeRemaining.Minutes < 10 ? "0" + timeRemaining.Minutes : timeRemaining.Minutes.ToString();
        string seconds = timeRemaining.Seconds < 10 ? "0" + timeRemaining.Seconds : timeRemaining.Seconds.ToString();
        return hours + ":" + minutes + ":" + seconds;
    }

    /// <summary>
    /// Reads the six character bytes of one DrawTimeArray row and inserts a colon after the second
    /// and fourth, so bytes for "103000" give "10:30:00".
    /// </summary>
    private static string BuildDrawTimeString(int row)
    {
        string drawTime = "";
        for (int col = 0; col < 6; col++)
        {
            drawTime += Convert.ToChar(DrawTimeArray[row, col]).ToString();
            if (col % 2 == 1 && col < 5)
            {
                drawTime += ":";
            }
        }
        return drawTime;
    }

    public static void GetLastDrawForTime()
    {
        string drawType = Encoding.UTF8.GetString(GameList[CurrentGameNumber].dr_type);
        // Spin and table games have no schedule, so their last draw is simply now.
        if (drawType[0] == DRTYPE_SPIN || drawType[0] == DRTYPE_TABLE)
        {
            timeLastDraw = GetServerTime();
            return;
        }

        int drawCount = DrawTimeArray.GetLength(0);
        int index;
        // Walks the sorted rows, keeping each draw that is not later than now and stopping at the
        // first that is. Example: draws 10:00, 10:15, 10:30 at server time 10:20 give 10:15 and
        // curDrawIndex 1. If the first draw is still ahead, nothing is assigned and timeLastDraw
        // keeps its old value.
        for (index = 0; index < drawCount; index++)
        {
            DateTime drawTime = Convert.ToDateTime(BuildDrawTimeString(index));
            // Convert.ToDateTime supplies only the clock time; the date is replaced with the
            // server's date so every comparison uses server time.
            drawTime = new DateTime(GetServerTime().Year, GetServerTime().Month, GetServerTime().Day, drawTime.Hour, drawTime.Minute, drawTime.Second);
            if (drawTime.TimeOfDay.CompareTo(GetServerTime().TimeOfDay) > 0)
            {
                break;
            }
            timeLastDraw = drawTime;
            curDrawIndex = index;
        }

        // When every draw today has passed, the target becomes tomorrow's first draw instead. An
        // empty schedule also lands here: reading row 0 then throws, and the catch turns that into
        // a message box.
        if (index == drawCount)
        {
            try
            {
                DateTime firstDraw = Convert.ToDateTime(BuildDrawTimeString(0));
                DateTime nextDay = GetServerTime().AddDays(1);
                timeLastDraw = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, firstDraw.Hour, firstDraw.Minute, firstDraw.Second);
                curDrawIndex = 0;
            }
            catch (Exception)
            {
                MessageBox.Show("Result Domain Not Started");
            }
        }
    }

    /// <summary>
    /// For timer games this stores the next upcoming draw in timeLastDraw and its row in
    /// curDrawIndex; GetRemainingTime then counts down to it.
    /// </summary>
    public static void GetLastDraw()
    {
        string drawType = Encoding.UTF8.GetString(GameList[CurrentGameNumber].dr_type);
        if (drawType[0] == DRTYPE_SPIN || drawType[0] == DRTYPE_TABLE)
        {
            timeLastDraw = GetServerTime();
            return;
        }

        int drawCount = DrawTimeArray.GetLength(0);
        // An empty schedule leaves timeLastDraw and curDrawIndex unchanged.
        if (drawCount == 0)
        {
            return;
        }

        int index = 0;
        // Only timer games scan the schedule. For any other draw type index stays 0, which differs
        // from the non-zero drawCount, so the block below is skipped and the old values remain.
        if (drawType[0] == DRTYPE_TIMER)
        {
            // Takes the first draw strictly later than now. With draws 10:00, 10:15, 10:30 and
            // time 10:20 it picks 10:30 and index 2; at exactly 10:15:00 it still picks 10:30.
            for (; index < drawCount; index++)
            {
                DateTime drawTime = Convert.ToDateTime(BuildDrawTimeString(index));
                drawTime = new DateTime(GetServerTime().Year, GetServerTime().Month, GetServerTime().Day, drawTime.Hour, drawTime.Minute, drawTime.Second);
                if (drawTime.TimeOfDay.CompareTo(GetServerTime().TimeOfDay) > 0)
                {
                    timeLastDraw = drawTime;
                    curDrawIndex = index;
                    break;
                }
            }
        }

        // After the day's last draw, the first draw is used again: on the next day, except for
        // scratch lotteries, which keep today's date. At 10:45 a normal game gets tomorrow 10:00,
        // while a scratch game gets today 10:00.
        if (index == drawCount)
        {
            DateTime firstDraw = Convert.ToDateTime(BuildDrawTimeString(0));
            char lotteryType = Encoding.ASCII.GetChars(GameList[CurrentGameNumber].lt_type)[0];
            DateTime drawDay = GetServerTime();
            if (lotteryType != LTTYPE_SCRATCH)
            {
                drawDay = GetServerTime().AddDays(1);
            }
            timeLastDraw = new DateTime(drawDay.Year, drawDay.Month, drawDay.Day, firstDraw.Hour, firstDraw.Minute, firstDraw.Second);
            curDrawIndex = 0;
        }
    }

    /// <summary>
    /// Returns the seconds between the next draw today and timeLastDraw, or, when none is left
    /// today, from now to tomorrow's first draw. Spin and table games return 0.
    /// </summary>
    public static float GetDrawTime()
    {
        string drawType = Encoding.UTF8.GetString(GameList[CurrentGameNumber].dr_type);
        if (drawType[0] == DRTYPE_SPIN || drawType[0] == DRTYPE_TABLE)
        {
            timeLastDraw = GetServerTime();
            return 0f;
        }

        int drawCount = DrawTimeArray.GetLength(0);
        int index;
        // The gap is measured from timeLastDraw, not from now. It equals the full draw interval
        // only when timeLastDraw holds the previous draw, as GetLastDrawForTime leaves it:
        // previous 10:15 and next 10:30 give 15 minutes.
        for (index = 0; index < drawCount; index++)
        {
            DateTime drawTime = Convert.ToDateTime(BuildDrawTimeString(index));
            drawTime = new DateTime(GetServerTime().Year, GetServerTime().Month, GetServerTime().Day, drawTime.Hour, drawTime.Minute, drawTime.Second);
            if (drawTime.TimeOfDay.CompareTo(GetServerTime().TimeOfDay) > 0)
            {
                timeRemaining = drawTime.TimeOfDay - timeLastDraw.TimeOfDay;
                break;
            }
        }

        // After the day's last draw, the countdown runs from now to tomorrow's first draw, and
        // timeLastDraw and curDrawIndex move to it. An empty schedule throws on row 0 and shows a
        // message, and whatever timeRemaining held before is returned.
        if (index == drawCount)
        {
            try
            {
                DateTime firstDraw = Convert.ToDateTime(BuildDrawTimeString(0));
                DateTime nextDay = GetServerTime().AddDays(1);
                Debug.Log("1 nxtdt = " + nextDay.ToString());
                timeLastDraw = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, firstDraw.Hour, firstDraw.Minute, firstDraw.Second);
                curDrawIndex = 0;
                timeRemaining = timeLastDraw - GetServerTime();
            }
            catch (Exception)
            {
                MessageBox.Show("Draw Not Found");
            }
        }
        // Only the minutes and seconds parts are used, so the result lies between 0 and 3599: 1 h
        // 5 min remaining yields 300.
        return timeRemaining.Minutes * 60 + timeRemaining.Seconds;
    }

    /// <summary>
    /// Abbreviates a chip amount: 100000 and above in lakhs with an L suffix, 1000 and above in
    /// thousands with a K suffix, and smaller amounts unchanged.
    /// </summary>
    public static string GetCoinAmount(int bet)
    {
        string amount;
        if (bet >= 100000)
        {
            int whole = bet / 100000;
            int rest = bet % 100000;
            if (rest == 0)
                amount = whole + "L";
            else if (rest / 10000 % 1000 != 0)
                amount = whole + "." + rest / 1000 + "L";
            else if (rest / 1000 == 0)
                amount = whole + ".0" + rest / 1000 + "L";
            else
                amount = whole + "." + rest / 10000 + rest / 1000 + "L";
        }
        else if (bet >= 1000)
        {
            // Same scheme in thousands: 1500 gives "1.50K", 1234 gives "1.23K", 1050 gives
            // "1.05K", 1005 gives "1.00K" and 25000 gives "25K".
            int whole = bet / 1000;
            int rest = bet % 1000;
            if (rest == 0)
                amount = whole + "K";
            else if (rest / 100 % 10 != 0)
                amount = whole + "." + rest / 10 + "K";
            else if (rest / 10 == 0)
                amount = whole + ".0" + rest / 10 + "K";
            else
                amount = whole + "." + rest / 100 + rest / 10 + "K";
        }
        else
        {
            amount = bet.ToString();
        }
        return amount;
    }

    /// <summary>
    /// Parses a whole-number limit. Text that is not an integer, including decimals such as "12.5",
    /// yields 0 instead of throwing, and a null string also gives 0.
    /// </summary>
    public static float GetLimit(string sValue)
    {
        float limitValue;
        try
        {
            limitValue = Convert.ToInt32(sValue);
        }
        catch (Exception)
        {
            limitValue = 0f;
        }
        return limitValue;
    }

    /// <summary>
    /// Treats nsec as seconds since the Unix epoch and returns a DateTime of unspecified kind, with
    /// no time-zone shift applied.
    /// </summary>
    public static DateTime NsecToDT(uint nsec)
    {
        return new DateTime(1970, 1, 1).AddSeconds(nsec);
    }

    /// <summary>
    /// Splitting on '\n' alone leaves a trailing '\r' on each line of a CRLF file, and a final
    /// newline adds an empty last entry.
    /// </summary>
    public static void ReadSceneTxt(string filename)
    {
        StreamReader sceneReader = File.OpenText(filename);
        fileLines = sceneReader.ReadToEnd().Split('\n').ToList();
        sceneReader.Close();
    }

    /// <summary>
    /// Passing true blocks interaction and leaves the balance as it is. Passing false re-enables it
    /// and resets the balance to MaxDebitBalance − tran_bal, without subtracting the current bet.
    /// The flag also gates the balance update in the TotalBet setter.
    /// </summary>
    public static void RestartBroadcastReseiver(bool value = false)
    {
        boolInteractable = !value;
        if (boolInteractable)
        {
            UserMoney = get2Decimal(MaxDebitBalance - get2Decimal(tran_bal));
        }
    }

    public static void ClearAllGlobalsVar()
    {
        ecount = 0;
        // With DrawTimeArray and limit set to null, the draw helpers and selectMinimumCoin need
        // them reloaded before they run again.
        DrawTimeArray = null;
        limit = null;
        DrawResultList.Clear();
        listHistory.Clear();
        listTimeSelected.Clear();
        StackTag.Clear();
        stackUndo.Clear();
        stackUndoVal.Clear();
        objLastBet = default(lastbet_struct);
        // TotalBet is zeroed while totalBettext is still bound, so the label, balance and play
        // button update once before the UI references are dropped. After that, the setters no
        // longer touch those labels.
        TotalBet = 0f;
        TotalWin = 0f;
        totalBettext = null;
        totalWinText = null;
        balanceText = null;
        // With CurrentGameNumber at -1, GetRemainingTime returns null until a game is selected
        // again.
        CurrentGameNumber = -1;
        currentGameLevel = -1;
        Client.blockresult = false;
        // Re-enables interaction and recomputes the balance field; balanceText is already null, so
        // no label changes.
        RestartBroadcastReseiver(false);
        // Turns all ten chips back on.
        m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        RouletteStarted = false;
    }

    /// <summary>
    /// Runs one phase of a win blink. It shows or hides child 0 of each win object according to
    /// m_blnk, waits 0.3 s, then flips m_blnk and swaps m_blinkOn and m_blinkOff. The caller must
    /// start it again for each further phase, and the new m_blnk only shows on the next run. With
    /// both flags false nothing flips, so one must be set before the first call.
    /// </summary>
    public static IEnumerator ColorCount(bool blink)
    {
        if (blink)
        {
            foreach (WinObjs winObject in m_winObj)
            {
                winObject.WinObj.transform.GetChild(0).gameObject.SetActive(m_blnk);
            }
            m_timeron = 0.3f;
            m_timerOff = 0.3f;
            if (m_blinkOn)
            {
                yield return new WaitForSeconds(m_timeron);
                m_blnk = true;
                m_timeron = 0f;
                m_blinkOff = true;
                m_blinkOn = false;
            }
            else if (m_blinkOff)
            {
                yield return new WaitForSeconds(m_timerOff);
                m_blnk = false;
                m_timerOff = 0f;
                m_blinkOn = true;
                m_blinkOff = false;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the children stay attached while
    /// this loop walks them.
    /// </summary>
    public static void DestoyAllChilds(Transform parent)
    {
        foreach (Transform child in parent)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Rounds to two places by formatting with "0.00" and parsing back, both in the current
    /// culture: 10.456 gives 10.46.
    /// </summary>
    public static double get2Decimal(double d)
    {
        return double.Parse(string.Format("{0:0.00}", d));
    }

    public static float get2Decimal(float d)
    {
        return float.Parse(string.Format("{0:0.00}", d));
    }

    //Action
    public static Action ACTION_CEARBET;
    /// <summary>
    /// These hooks stay null until other code assigns a handler, so invoking one directly before
    /// that throws NullReferenceException.
    /// </summary>
    public static Action ACTION_DELETBET;
    public static Action ACTION_DOUBLEUP;
    public static Action ACTION_STORE_BET;
    public static Action ACTION_SHOW_LAST_BET;
    public static Action<SetLimit> ACTION_SET_LIMIT;
    public static Action<bool> ACTION_SHOW_RESULT;
    public static Action<int[], string> ACTION_START_ANIMATION;
    public static Action ACTION_START_TIMER;
    public static Action ACTION_OFF_WINOBJECT;
    public static Action<string> ACTION_WINIMAGE_ON;
    public static Action<string> ACTION_WINIMAGE_OFF;
    public static Action ACTION_CLOSE_HISTORY;

    public static Action ACTION_BET_BUTTON_SOUNDON;
    public static Action ACTION_BUTTON_SOUNDON;
    public static Action ACTION_ANIMATION_SOUNDON;
    public static Action ACTION_ANIMATION_SOUNDOFF;
    public static Action ACTION_TIMER_SOUNDLAST15;
    public static Action ACTION_TIMER_SOUNDLAST5;
    public static Action ACTION_TIMER_SOUNDLAST0OFF;

    public static Action ACTION_TIMER_NoMorebets;
    public static Action ACTION_TIMER_YouWin;
    public static Action ACTION_3_RolletPanelDown;

    public static Sprite[] GloblaChipImages;
    public static int ChipCount;
    public static Stack<ButtonDataStruct> ButtonStack;
    public static BetButtonAction buttonClikedAction;

    /// <summary>
    /// Timer Code Start
    /// </summary>	
    public static float m_timeron = 0F;
	public static float m_timerOff = 0F;
	/// <summary>
	/// Visibility that ColorCount applies to each win object's first child; it is flipped at the
	/// end of each phase.
	/// </summary>
	public static bool m_blnk = false;
	/// <summary>
	/// ColorCount keeps alternating only while exactly one of m_blinkOn and m_blinkOff is true;
	/// both start false.
	/// </summary>
	public static bool m_blinkOn = false;
	public static bool m_blinkOff = false;
	/// <summary>
	/// Timer Code End
	/// </summary>

	/// <summary>
	/// Sounds Global variables
	/// </summary>	
	public static float m_bgMusicSliderValue = 1.0f;
	public static bool m_backgroundMusicState = true;

	/// <summary>
	/// Sounds Global Variables End
	/// </summary>	
	public static int m_derbyundestryedObjectCount = 0;
	/// <summary>
	/// OptionPanle GLOBAL VARIBALES
	/// </summary>

	public static int[] m_Chipvalue = {1,10,50,100,500,1000,5000,10000,25000,100000} ;

	/// <summary>
	/// One flag per entry of m_Chipvalue; the chip values above must stay ascending for
	/// selectMinimumCoin, and ClearAllGlobalsVar resets all ten flags to true.
	/// </summary>
	public static bool[] m_chipON_OFF = {true, true, true, true, true,  true, true, true, true,true} ;

	/// <summary>
	/// Starts at -1; selectMinimumCoin sets it to an index into m_Chipvalue.
	/// </summary>
	public static int m_selectedChipIndex = -1;
	/// <summary>
	/// Base of the shown balance, which is computed as MaxDebitBalance − tran_bal − TotalBet.
	/// </summary>
	public static double MaxDebitBalance = 0;
	public static double MaxCreditBalance = 0;

	public static string LevelName = "";
	/// <summary>
	/// 1-based level used to index limit; ClearAllGlobalsVar sets it back to -1.
	/// </summary>
	public static short currentGameLevel = -1;
	public static bool AutoButtonPlayBool = false;

	public static string TestingText = "";

	/// <summary>
	/// _BackGroundImage, _toggleobject and _bgpanel must be assigned before any background method
	/// runs; _BGCorenerImage may stay null.
	/// </summary>
	public static Sprite[] _BackGroundImage;
    public static Sprite[] _BGCorenerImage;
    public static Toggle[] _toggleobject;
	public static GameObject _bgpanel;

	public static int _Rcount =1;
	/// <summary>
	/// Index of the chosen background, which TextFileCreated writes to Path as text.
	/// </summary>
	public static int _toggleNumbers =0;

	public static StreamWriter Sr;
	public static StreamReader reader;
	/// <summary>
	/// File holding the saved background index; empty by default, which File.Exists reports as
	/// missing.
	/// </summary>
	public static string Path="";
	
	/// <summary>
	/// You TOTAL BET TEXT
	/// </summary>
	/// 
	public static float totalBet = 0.0f;
	public static Text totalBettext = null;
	public static Button playButton = null;
    public static string scratchNo;

    public static float totalWin = 0;
	public static Text totalWinText = null;

	public static bool MatkaColliderTriggerBool = true;
	public static bool MatkaColliderTriggerBool1 = false;
	public static bool MatkaColliderTriggerBool2 = false;
	public static int MatkaColliderTriggerNumber = 0;
	/// <summary>
	/// Row in DrawTimeArray of the draw most recently chosen by the draw helpers.
	/// </summary>
	public static int curDrawIndex = 0;
	/// <summary>
	/// Set from GetServerTime when the class is first used, while ServerDateTime still holds its
	/// default, so it only becomes meaningful after one of the draw helpers runs.
	/// </summary>
	public static DateTime timeLastDraw = GetServerTime();
	public static List<krdb_getResults> DrawResultList = new List<krdb_getResults>();

		/* to store History */
	public static List<history_struct> listHistory = new List<history_struct>();

		/* to store selected time */
	public static List<string> listTimeSelected = new List<string>();

  /*
   * Globals for rollete
   *
   **/

	public static bool boolCanPlaceBets = true;
    public static bool updatebalance = true;

    public static String RouletteChipSelected = null;

    public static float RouletteMrp = 0;
    public static bool isAmericanRoullete=false;
	public static bool IsDoublePlay = false;
	/// <summary>
	/// Gates the balance recalculation in the TotalBet setter; RestartBroadcastReseiver sets it to
	/// the opposite of its argument.
	/// </summary>
	public static bool boolInteractable = true;
	public static bool RouletteStarted = false;
    public static bool IsZoomArRoulette = false;
    public static bool IsZoomEuropeanRoulette = false;


	/// <summary>
	/// Rollat WIN REplay
	/// </summary>	
	public static float EuropeanInnerWheelToRotate = 0;
	public static bool Is3WheelDownComplete = false;
	public static Dictionary<string,string> WriteDataDictionry = new Dictionary<string, string>();
	public static bool E8Rollete = false;

	public enum SocketCode : ushort { REPRINT = 135, CRWIN = 177 }

	public enum BetButtonAction
	{
		LastBet,
		Undo,
		DoubleUp,
		Odd,
		Even,
		MouseClicked
	}
    

  

    public static int valStopRTimer = -1;
    public static int valStopRTable = -1;
    public static int valStopRSpin = -1;

    
    public static int DegreeCompunsation = 128;
	public static int AnimationStartCounter = 0;

	

    
	/// <summary>
	/// ClearAllGlobalsVar empties this together with stackUndoVal and StackTag, so the three are
	/// reset as one group.
	/// </summary>
	public static Stack<ButtonMouseEvent> stackUndo = new Stack<ButtonMouseEvent> ();
	public static Stack<int> stackUndoVal = new Stack<int> ();
	public static Stack<String> StackTag = new Stack<string> ();

	//Double Up Start
    /**
    Doublechance Globals
    **/
    public static bool boolAnimRunnig = false;
    public static bool timerBetPlaced = false;
    public static int dcLimitValue = 1000;
    public static int valDoubleTimer = 58;
	public static int valDoubleleSpin = 0;

    public struct DoublechanceUndo
    {
        public string[] prevButtonTags;
        public int[] prevButtonIndices;
        public int[] prevBets;
    };

    public static Stack<DoublechanceUndo> dcUndoStack = new Stack<DoublechanceUndo>();

	public static float TripleMrp = 0;
	public static float scratchMrp = 0;

    public static bool isMobile = false;
    public static int betCount = 0;
    public static int betCountLimit = 1000;

    //Bet Globals
    public static bool rotateWheelFlag = false;

  
    public static int valTripleTimer = 0;
    public static int valTripleSpin = 0;
    public static float TSinglePay = 0;
    public static float TDoublePay = 0;
    public static float TTriplePay = 0;

    public struct TripleUndo
    {
        public string[] prevButtonTag;
        public int[] prevButtonIndices;
        public int[] prevBets;
    }

    public static Stack<TripleUndo> tripleUndoStack = new Stack<TripleUndo>();
	//Triple Up End
	//Keno start 
	public static float KenoMrp = 0;
	public static List<keno_result> KenoResultList= new List<keno_result>();
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct keno_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public int[] ResultArray;
	}
	public static bool boolKenoAnimation = false;
	public static int[] CurrentTimerResultArray = new int[20];
	public static int[] CurrentSpinResultArray = new int[20];
	//Keno End

	//Derby Start

	public static float DerbyMrp = 0;
	public static bool startDerbyAnimation = false;
	public static int valDerbyTimer = 0;
	public static int valDerbySpin = 0;
	public static List<DerbyMyCart> m_savedLsit = new List<DerbyMyCart>();
	public static int valDerbyAnimtationRun = 0;
	public static string DerbyDrawDate = "";
	public static string DerbyDrawTime = "";

	// Derby End

	// Baccarat Multiple  Start

	public static float BaccaratMrp = 0;

	public static bool boolBaccaratInteractable = true;
	public static bool BaccaratStarted = false;
	public static float B_PlayerPay = 0;
	public static float B_BankerPay = 0;
	public static float B_BankerPayWintotal6 = 0;
	public static float B_TiePay = 0;
	public static float B_ADPlayerPay = 0;
	public static float B_ADBankerPay = 0;
	public static float B_AD = 0;
	public static float B_PDPlayerPay = 0;
	public static float B_PDBankerPay = 0;
	public static List<baccarat_result> BaccaratResultList= new List<baccarat_result>();
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct baccarat_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public string[] ResultArray;
	}
	public static bool boolBaccaratAnimation = false;
	public static int[] BaccaratTimerResultArray = new int[6];
	public static int[] BaccaratSpinResultArray = new int[6];
	public static Stack<BaccaratButtonMouseEvent> stackBaccaratUndo = new Stack<BaccaratButtonMouseEvent> ();
	public static Stack<int> stackBaccaratUndoVal = new Stack<int> ();

	// Baccarat Multiple End

	// Andar Bahar Multiple Start
	public static float ABMrp = 0;

	public struct WinObjs
	{
		public GameObject WinObj;
		public float m_sped;
	}

	public struct LooseObjs
	{
		public GameObject LooseObj;
		public float m_sped;
	}

	/// <summary>
	/// Win objects whose first child ColorCount shows and hides.
	/// </summary>
	public static List<WinObjs> m_winObj= new List<WinObjs>();
	public static List<LooseObjs> m_looseObj= new List<LooseObjs>();

	public static List<Image> m_blinkingImages = new List<Image>();
	public static bool boolABInteractable = true;

	public static int Fixmin = 29;


    
    /// <summary>
    /// The last constructor argument sets LogIn_Type; the profiles here use either 'E' or 'A'.
    /// </summary>
    public static socketdetl[] socketList= {

	new socketdetl("127.0.0.1",9751,9752,"https://www.support-host.example/Support/",16,18,'E'),
	new socketdetl("game-host.example",9751,9752,"https://www.support-host.example/Support/",29,29,'E'),
	new socketdetl("127.0.0.1",9751,9752,"https://www.support-host.example/Support/",16,18,'A'),
	new socketdetl("main-host.example",9751,9752,"https://www.support-host.example/Support/",28,29,'A')

};

	public static bool ABStarted = false;
	public static float AB_ABPay = 0;
	public static float AB_ABPay1stCard = 0;
	public static float AB_SixCardPay = 0;
	public static float AB_CardTypePay = 0;
	public static float AB_ColorPay = 0;
	public static float AB_PCardPay = 0;
	public static List<ab_result> AB_ResultList= new List<ab_result>();
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct ab_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public string[] ResultArray;
	}
	public static bool boolABAnimation = false;
	public static int[] AB_TimerResultArray = new int[52];
	public static int[] AB_SpinResultArray = new int[52];
	// Andar Bahar Multiple End

	//#########################################  Tendar  ##########################################
	public static float TDMrp = 0;

	public static bool boolTDInteractable = true;
	public static bool TDStarted = false;
	public static float TD_AnyTrioPay = 0;
	public static float TD_ParTrioPay = 0;
	public static float TD_ParDoublePay = 0;
	public static float TD_2DicePay = 0;
	public static float TD_Total_4_17Pay = 0;
	public static float TD_Total_5_16Pay = 0;
	public static float TD_Total_6_15Pay = 0;
	public static float TD_Total_7_14Pay = 0;
	public static float TD_Total_8_13Pay = 0;
	public static float TD_Total_9_12Pay = 0;
	public static float TD_Total_10_11Pay = 0;
	public static float TD_AnyOne_1Pay = 0;
	public static float TD_AnyOne_2Pay = 0;
	public static float TD_AnyOne_3Pay = 0;
	public static float TD_SMEOPay = 0;
	public static bool boolTDAnimation = false;
	public static int valTDTimer = 0;
	public static int valTDSpin = 0;

	//#########################################  Matka  ############################################

	public static int[] matka_Chipvalue = {1,2,5,10,25,50,100,500,1000,5000};

	/// <summary>
	/// One flag per Matka chip value above; those values must stay ascending for selectMinimumCoin.
	/// </summary>
	public static bool[] matka_chipON_OFF = {true, true, true, true, true,  true, true, true, true,true} ;

	/// <summary>
	/// Set by selectMinimumCoin for Matka games, in place of m_selectedChipIndex.
	/// </summary>
	public static int matka_selectedChipIndex = -1;

	public static float MatkaMrp = 0;

	public static float MTK_AkdaPay = 0;
	public static float MTK_SPPay = 0;
	public static float MTK_DPPay = 0;
	public static float MTK_TriplePay = 0;
	public static int valMTKTimer = 0;
	public static int valMTKSpin = 0;

	public static int valSTTimer = 0;
	public static int valSTSpin = 0;
	public static int valST = 0;
	public static float SingleMrp = 0;

	public static float SinglePay = 0;

	public static float SingleLowerLimitValue = 0;
	public static float SingleUpperLimitValue = 0;

    public static int valJackpotSpin=0;
    public static int valJackpotTimer=0;
    public static int valTrippleJP=0;
	public static float trippleJPMrp = 0;
	public static float trippleJPPay = 0;
    public static int valTrippleJPSpin=0;
    public static int valTrippleJPTimer=0;
	public static int CURRENT_CHIP_VALUE = 0;

	public static GameObject CHIP_PREFAB = null;

	public static float GAME_MRP = 0;

 
	public static Dictionary<int, float> PAYOUT_SCHEMA = new Dictionary<int, float>();

	public static List<IButtonData> lastBetbuttons = new List<IButtonData>();
	public static List<int> lastBetAmount = new List<int>();
	public static List<int> doubleBetAmount = new List<int>();

	public static List<IButtonData> OddEvenBetButtons = new List<IButtonData> ();
	public static List<IButtonData> doubleBetButtons = new List<IButtonData> ();
	public static List<int> OddEvenBetAmounts = new List<int> ();
	public static bool DeletToggle = false;
	public static bool IS_DATA_ADDED = false;
	public static List<IButtonData> ListofIbuttons = new List<IButtonData>();

    // DOUBLE JP
	public static float DoubleMrp = 0;

    public static int doublebetCount = 0;
    public static int doublebetCountLimit = 1000;
    public static bool isbetplace = true;
    
	public static int valdoubleTimer = 0;
	public static int valdoubleSpin = 0;
	public static float FSinglePay = 0;
	public static float SSinglePay = 0;
	public static float DoublePay = 0;

    public static float m_doubleFSingleMinLimit;
    public static float m_doubleFSingleMaxLimit;
    public static float m_doubleSSingleMinLimit;
    public static float m_doubleSSingleMaxLimit;
    public static float m_doubleDoubleMinLimit;
    public static float m_doubleDoubleMaxLimit;

    public struct DoubleUndo
    {
        public string[] prevButtonTag;
        public int[] prevButtonIndices;
        public int[] prevBets;
    }

	public static Stack<DoubleUndo> DoubleUndoStack = new Stack<DoubleUndo> ();


	public static int valDoubleJP=0;
	public static float doubleJPMrp = 0;
	public static float doubleJPPay = 0;
	public static int valDoubleJPSpin=0;
	public static int valDoubleJPTimer=0;
	public static int mrpDivisor=100;

	//  SCRATCH START
	public static int valScratch = 0;
	public static List<krdb_win_struct_detail> prize = new List<krdb_win_struct_detail>();

	//  SCRATCH END

	public static float JokerMrp = 0;
	public static float JokerPay = 0;

    public static List<string> GetGameSeriesList;
    public static List<string> SetGameSeriesList;


	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct Tripplejp_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public string[] ResultArray;
	}

	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct Doublejp_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public string[] ResultArray;
	}

	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct singlejp_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public string[] ResultArray;
	}

	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct Jooker_result
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst = 6,ArraySubType = UnmanagedType.U4)]
		public byte[] draw_time;
		public string[] ResultArray;
	}
	public static string winnerTripplejp;
	public static string winnerDoublejp;
}
