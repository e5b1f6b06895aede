using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The session state shared by every scene: the server addresses, the login, the game list and
/// draw times, limits and pay tables, balance and totals, bet and result state, the event hub
/// (ACTION_*), the wire structs both servers share with the client, and small helpers.
/// </summary>
public static class Globals
{
    #region Connection, login and session

    /// <summary>
    /// One entry of socketList: where a build variant (FileReader.m_id) finds its servers, and
    /// the server version it expects.
    /// </summary>
    public class SocketInfo
    {
        public string ip;
        public int server_port;
        public int krdb_port;
        public string reportLink;
        /// <summary>
        /// Where the updater (CasinoVersionCheck) downloads the new version's zip.
        /// </summary>
        public string updateLink;
        public int m_majorVersion;
        public int m_minVersion;
    }

    /// <summary>
    /// Read from socketList.json beside the program, indexed by m_gameIndex: the variants 0 to 3
    /// and GameTypeIndex's roulette builds.
    /// </summary>
    public static SocketInfo[] socketList = LoadSocketList();

    static SocketInfo[] LoadSocketList()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "socketList.json");
        return JsonSerializer.Deserialize<SocketInfo[]>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
    }

    public static int m_gameIndex;
    /// <summary>
    /// The scene each build variant goes back to when a game is left: the login scene, which holds
    /// the menu.
    /// </summary>
    public static string[] m_gameName = { "Login", "Login", "Login", "Login", "Login", "Login" };
    public static bool fileread;
    public static string IP;
    public static int ServerPort;
    public static int KRDBPort;
    public static string ReportLink;

    /// <summary>
    /// The banner both servers send first; exactly this many bytes of it are read as text.
    /// </summary>
    public static string Welcome_String_Local = "WELCOME TO THE GAME SERVER";
    public static string Welcome_String_Server = string.Empty;
    public static string Server_Error = string.Empty;

    public static uint machine;
    public static string UserName = string.Empty;
    public static string UserPassword = string.Empty;
    public static int UserType;
    public static char TempCh;
    public static bool changePasswd = true;
    public static bool ispasssetReq;
    public static bool isLoggedIn;
    public static bool isMobile;

    public static timeval ServerTime;
    public static timezone ServerTimeZone;
    /// <summary>
    /// Seconds to add to the local clock to get the server's wall clock.
    /// </summary>
    public static int ServerTimeDiff;
    public static DateTime ServerDateTime;
    public static int loginresponseTime;
    public static Version m_Version;

    public static byte[] DataBytes;
    public static bool isDataAvailabel;
    public static string LevelName = string.Empty;
    public static string TestingText = string.Empty;

    public static class USERTYPE
    {
        public const int GUEST = 0;
    }

    public enum Trans_Type
    {
        TT_SETTLE = 128
    }

    #endregion

    #region Money, balance and totals

    public static Text balanceText;
    public static Text totalBettext;
    public static Text totalWinText;

    static double userMoney;
    static float totalBetValue;
    static float totalWinValue;

    /// <summary>
    /// The balance; setting it also writes the scene's balance label.
    /// </summary>
    public static double UserMoney
    {
        get { return userMoney; }
        set
        {
            userMoney = value;
            if (balanceText != null)
            {
                balanceText.text = ConvertToDisplayMoney(value);
            }
        }
    }

    /// <summary>
    /// The stake of the round; setting it also writes the scene's total-bet label.
    /// </summary>
    public static float TotalBet
    {
        get { return totalBetValue; }
        set
        {
            totalBetValue = value;
            if (totalBettext != null)
            {
                totalBettext.text = ConvertToDisplayMoney(value);
            }
        }
    }

    /// <summary>
    /// The win of the round; setting it also writes the scene's total-win label.
    /// </summary>
    public static float TotalWin
    {
        get { return totalWinValue; }
        set
        {
            totalWinValue = value;
            if (totalWinText != null)
            {
                totalWinText.text = ConvertToDisplayMoney(value);
            }
        }
    }

    /// <summary>
    /// The same value as TotalBet.
    /// </summary>
    public static float totalBet
    {
        get { return TotalBet; }
    }

    /// <summary>
    /// The same value as TotalWin.
    /// </summary>
    public static float totalWin
    {
        get { return TotalWin; }
    }

    public static double MaxDebitBalance;
    public static double tran_bal;
    public static double grandbet;
    public static double grandwin;

    #endregion

    #region Game list, menu and levels

    public struct game_menu
    {
        public string menu_name;
        public List<game_menu_item> menuitems;
    }

    public struct game_menu_item
    {
        public byte[] lt_code;
        public byte lt_type;
        public byte dr_type;
        public byte isrolling;
        public short totalno;
        public short combination;
    }

    public static List<game_menu> MenuItems = new List<game_menu>();
    public static lottery[] GameList;
    public static int CurrentGameNumber = -1;
    public static int currentGameLevel = -1;
    public static int NumberOfLevels;
    public static olet_lmt[] limit;

    /// <summary>
    /// Per level, the minimum (ld0) and maximum (ld1) stake of each of 7 bet kinds, as the 7-byte
    /// ASCII texts KRDB sends.
    /// </summary>
    public struct olet_lmt
    {
        public string[] ld0;
        public string[] ld1;
    }

    public static int NumberOfButtons;
    /// <summary>
    /// Roulette bet-spot counts (the menu item's combination): the table with the five-number bet
    /// (0-00-1-2-3), and the single-zero table without it.
    /// </summary>
    public const int TOTAL_BUTTONS_WITH_X8 = 161;
    public const int TOTAL_BUTTONS_WITHOUT_X8 = 157;
    public static int isrolling;

    /// <summary>
    /// lt_type letters of the pay-table groups.
    /// </summary>
    public static class game_type
    {
        public const string SINGLE3D = "C";
        public const string SINGLE3DPACK = "B";
        public const string TRIPLE3DPACK = "P";
        public const string DOUBLE3DPACK = "G";
        public const string DOUBLE3D = "E";
        public const string KENO = "K";
        public const string DERBY = "D";
        public const string BACCARAT = "T";
        public const string ANDARBAHAR = "N";
    }

    public static bool isAmericanRoullete;
    public static bool IsZoomArRoulette;
    public static bool IsZoomEuropeanRoulette;
    public static bool IsDoublePlay;
    public static bool RouletteStarted;
    public static bool BaccaratStarted;
    public static bool ABStarted;
    public static bool TDStarted;
    public static bool boolCanPlaceBets;

    #endregion

    #region Limits

    public static float MinSingleValue, MaxSingleValue, MinDoubleValue, MaxDoubleValue;
    public static float MinTripleValue, MaxTripleValue, MinQuadrupleValue, MaxQuadrupleValue;
    public static float MinHextupleValue, MaxHextupleValue, MinDuoDecupleValue, MaxDuoDecupleValue;
    public static float MinOctoDecupleValue, MaxOctoDecupleValue;

    public static float MinPlayerValue, MaxPlayerValue, MinBankerValue, MaxBankerValue;
    public static float MinTieValue, MaxTieValue;
    public static float MinADoublePlayerValue, MaxADoublePlayerValue, MinADoubleBankerValue, MaxADoubleBankerValue;
    public static float MinPDoublePlayerValue, MaxPDoublePlayerValue, MinPDoubleBankerValue, MaxPDoubleBankerValue;

    public static float AB_MinABValue, AB_MaxABValue, AB_MinSevenCardValue, AB_MaxSevenCardValue;
    public static float AB_MinCardTypeValue, AB_MaxCardTypeValue, AB_MinColorValue, AB_MaxColorValue;
    public static float AB_MinPCardValue, AB_MaxPCardValue;

    public static float TD_MinParTrioValue, TD_MaxParTrioValue, TD_MinAnyTrioValue, TD_MaxAnyTrioValue;
    public static float TD_MinParDoubleValue, TD_MaxParDoubleValue, TD_MinAnyDoubleValue, TD_MaxAnyDoubleValue;
    public static float TD_MinTotalValue, TD_MaxTotalValue, TD_MinSMEOValue, TD_MaxSMEOValue;
    public static float TD_MinAnyOneValue, TD_MaxAnyOneValue;

    public static float MTK_Akda_MinValue, MTK_Akda_MaxValue, MTK_SP_MinValue, MTK_SP_MaxValue;
    public static float MTK_DP_MinValue, MTK_DP_MaxValue, MTK_Triple_MinValue, MTK_Triple_MaxValue;

    public static float m_trippleSingleMinLimit, m_trippleSingleMaxLimit;
    public static float m_trippleDoubleMinLimit, m_trippleDoubleMaxLimit;
    public static float m_trippleMinLimit, m_trippleMaxLimit;

    public static float m_doubleDoubleMinLimit, m_doubleDoubleMaxLimit;
    public static float m_doubleSSingleMinLimit, m_doubleSSingleMaxLimit;
    public static float m_doubleFSingleMinLimit, m_doubleFSingleMaxLimit;

    public static float SingleLowerLimitValue, SingleUpperLimitValue;

    #endregion

    #region Pay tables

    public static float RouletteMrp;
    public static float ROctoDecuplePay, RDuoDecuplePay, RHextuplePay, RQuintuple;
    public static float RQuadruplePay, RTriplePay, RDoublePay, RSinglePay;

    public static float TripleMrp, TSinglePay, TDoublePay, TTriplePay;
    public static float DoubleMrp, FSinglePay, SSinglePay, DoublePay;

    public const int KenoCount = 10;
    public static float KenoMrp;
    public static float[,] KenoPay;

    public static float DerbyMrp;
    public static float[] DerbyPay;

    public static float BaccaratMrp;
    public static float B_PlayerPay, B_BankerPay, B_BankerPayWintotal6, B_TiePay;
    public static float B_ADPlayerPay, B_ADBankerPay, B_PDPlayerPay, B_PDBankerPay, B_AD;

    public static float ABMrp, GAME_MRP;
    public static float AB_SixCardPay, AB_ColorPay, AB_CardTypePay, AB_PCardPay, AB_ABPay, AB_ABPay1stCard;

    public static float TDMrp;
    public static float TD_AnyOne_3Pay, TD_AnyOne_2Pay, TD_AnyOne_1Pay;
    public static float TD_Total_10_11Pay, TD_Total_9_12Pay, TD_Total_8_13Pay, TD_Total_7_14Pay;
    public static float TD_Total_6_15Pay, TD_Total_5_16Pay, TD_Total_4_17Pay;
    public static float TD_2DicePay, TD_ParDoublePay, TD_SMEOPay, TD_AnyTrioPay, TD_ParTrioPay;

    public static float MatkaMrp, MTK_AkdaPay, MTK_SPPay, MTK_DPPay, MTK_TriplePay;

    public static float SingleMrp, SinglePay;
    public static float scratchMrp;

    public static Dictionary<int, float> PAYOUT_SCHEMA = new Dictionary<int, float>();
    public static List<krdb_win_struct_detail> prize = new List<krdb_win_struct_detail>();

    #endregion

    #region Timers, draw schedule and animation state

    /// <summary>
    /// Per game of GameList, its draw times of the day: rows of 6 ASCII bytes "HHMMSS", in order;
    /// a row starting with 0 ends the list.
    /// </summary>
    public static byte[,,] DrawTimeArray3D;
    /// <summary>
    /// The open game's draw times, rows as in DrawTimeArray3D; null outside a game.
    /// </summary>
    public static byte[,] DrawTimeArray;
    /// <summary>
    /// The row of DrawTimeArray that timeLastDraw came from.
    /// </summary>
    public static int curDrawIndex;
    /// <summary>
    /// The draw the screen is waiting on: the next draw after the last GetLastDraw.
    /// </summary>
    public static DateTime timeLastDraw;
    /// <summary>
    /// The draw before timeLastDraw, the start of the round.
    /// </summary>
    static DateTime timePreviousDraw;
    /// <summary>
    /// The time left to timeLastDraw as the last countdown saw it; a spin game runs no countdown,
    /// so it starts as no draw pending (not as 0, which the games read as the last seconds).
    /// </summary>
    public static TimeSpan timeRemaining = TimeSpan.MaxValue;
    public static List<string> listTimeSelected = new List<string>();

    public static string resultdrawtime = string.Empty;
    public static string resultDrDate = string.Empty;
    public static string AnimationDrawTime = string.Empty;
    public static string DerbyDrawDate = string.Empty;
    public static string DerbyDrawTime = string.Empty;

    public static bool timerBetPlaced;
    public static bool boolInteractable = true;
    public static bool boolAnimRunnig;
    public static bool boolKenoAnimation;
    public static bool boolABAnimation;
    public static bool boolTDAnimation;
    public static bool startDerbyAnimation;
    public static int AnimationStartCounter;
    public static float WaitMultipler = 1f;
    public static float AngleToRotateBall;
    public static float AngleToRotateInnerWheel;
    public static float EuropeanInnerWheelToRotate;
    public static bool isbetplace;
    public static bool AutoButtonPlayBool;
    public static bool m_backgroundMusicState = true;
    public static float m_bgMusicSliderValue = 1f;

    #endregion

    #region Bet state, undo stacks and carts

    public static Stack<ButtonMouseEvent> stackUndo = new Stack<ButtonMouseEvent>();
    public static Stack<int> stackUndoVal = new Stack<int>();
    public static Stack<string> StackTag = new Stack<string>();
    public static Stack<BaccaratButtonMouseEvent> stackBaccaratUndo = new Stack<BaccaratButtonMouseEvent>();
    public static Stack<int> stackBaccaratUndoVal = new Stack<int>();

    public struct TripleUndo
    {
        public string[] prevButtonTag;
        public int[] prevButtonIndices;
        public int[] prevBets;
    }

    public struct DoubleUndo
    {
        public string[] prevButtonTag;
        public int[] prevButtonIndices;
        public int[] prevBets;
    }

    public static Stack<TripleUndo> tripleUndoStack = new Stack<TripleUndo>();
    public static Stack<DoubleUndo> DoubleUndoStack = new Stack<DoubleUndo>();

    public static Stack<ButtonDataStruct> ButtonStack = new Stack<ButtonDataStruct>();
    public static List<IButtonData> lastBetbuttons = new List<IButtonData>();
    public static List<int> lastBetAmount = new List<int>();
    public static List<IButtonData> doubleBetButtons = new List<IButtonData>();
    public static List<int> doubleBetAmount = new List<int>();
    public static List<IButtonData> OddEvenBetButtons = new List<IButtonData>();
    public static List<int> OddEvenBetAmounts = new List<int>();
    public static Dictionary<string, string> WriteDataDictionry = new Dictionary<string, string>();

    public enum BetButtonAction
    {
        LastBet,
        Undo,
        DoubleUp,
        Even,
        Odd
    }

    public static BetButtonAction buttonClikedAction;

    public static int betCount;
    /// <summary>
    /// Cells a round may hold: every cell of the triple board (10 + 100 + 1000).
    /// </summary>
    public static int betCountLimit = 1110;
    public static int doublebetCount;
    /// <summary>
    /// Cells a round may hold: every cell of the double board (100 + 10 + 10).
    /// </summary>
    public static int doublebetCountLimit = 120;
    public static int ecount;

    public struct lastbet_struct
    {
        public int total;
        public int[] tupple;
        public int[,] nballs;
        public int[] nbet;
        public string[] series;
    }

    public static lastbet_struct objLastBet;
    public static List<DerbyMyCart> m_savedLsit = new List<DerbyMyCart>();
    public static bool m_derbyLastBet;
    public static bool DeletToggle;
    public static int ChipCount;
    public static InputField currentInputField;
    public static Button playButton;

    #endregion

    #region Chips, colours, sprites and prefabs

    public static bool[] m_chipON_OFF = { true, true, true, true, true, true, true, true, true, true };
    public static bool[] matka_chipON_OFF = { true, true, true, true, true, true, true, true, true, true };
    public static int[] m_Chipvalue = { 1, 10, 50, 100, 500, 1000, 5000, 10000, 25000, 100000 };
    public static int m_selectedChipIndex = -1;
    public static int CURRENT_CHIP_VALUE;
    public static string RouletteChipSelected = string.Empty;
    public static Sprite[] GloblaChipImages;
    public static GameObject CHIP_PREFAB;

    public static Color onColor;
    public static Color offColor;
    public static float m_timeron;
    public static float m_timerOff;
    public static bool m_blnk;
    public static bool m_blinkOn;
    public static bool m_blinkOff;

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

    public static List<WinObjs> m_winObj = new List<WinObjs>();
    public static List<LooseObjs> m_looseObj = new List<LooseObjs>();

    #endregion

    #region History and results

    public struct history_struct
    {
        public int trantype;
        public string trans_id;
        public string date;
        public string play_draw;
        public string open_bal;
        public string total_bet;
        public string total_win;
        public string bal_cr_dr;
        public string rolling_com;
        public string close_bal;
        public string result;
        public int[] resultArray;
        public string lt_code;
        public string lt_name;
        public int nooftupple;
        public int[] tupple;
        public int[,] nballs;
        public int[] nbet;
        public string[] series;
    }

    public static List<history_struct> listHistory = new List<history_struct>();
    public static List<krdb_getResults> DrawResultList = new List<krdb_getResults>();

    public struct keno_result
    {
        public byte[] draw_time;
        public int[] ResultArray;
    }

    public struct baccarat_result
    {
        public byte[] draw_time;
        public string[] ResultArray;
    }

    public struct ab_result
    {
        public byte[] draw_time;
        public string[] ResultArray;
    }

    public struct singlejp_result
    {
        public byte[] draw_time;
        public string[] ResultArray;
    }

    public struct Tripplejp_result
    {
        public byte[] draw_time;
        public string[] ResultArray;
    }

    public struct Doublejp_result
    {
        public byte[] draw_time;
        public string[] ResultArray;
    }

    public static List<keno_result> KenoResultList = new List<keno_result>();
    public static List<baccarat_result> BaccaratResultList = new List<baccarat_result>();
    public static List<ab_result> AB_ResultList = new List<ab_result>();

    public static int[] CurrentTimerResultArray;
    public static int[] CurrentSpinResultArray;
    public static int[] BaccaratTimerResultArray = new int[6];
    public static int[] BaccaratSpinResultArray = new int[6];
    public static int[] AB_TimerResultArray;
    public static int[] AB_SpinResultArray;
    public static string winnerBaccarat = string.Empty;
    public static string winnerAndarBahar = string.Empty;
    public static char[] resultAndarBahar;

    public static int valStopRTimer, valStopRTable, valStopRSpin;
    public static int valTripleTimer, valTripleSpin;
    public static int valTrippleJP, valTrippleJPTimer, valTrippleJPSpin;
    public static int valDoubleJP, valDoubleJPTimer, valDoubleJPSpin, valdoubleTimer;
    public static int valDerbyTimer, valDerbySpin, valDerbyAnimtationRun;
    public static int valTDTimer, valTDSpin;
    public static int valMTKTimer;
    public static int valST, valSTTimer, valSTSpin;
    public static int valJackpotTimer, valJackpotSpin;

    #endregion

    #region Event hub

    public static Action ACTION_BUTTON_SOUNDON = delegate { };
    public static Action ACTION_BET_BUTTON_SOUNDON = delegate { };
    public static Action ACTION_ANIMATION_SOUNDON = delegate { };
    public static Action ACTION_ANIMATION_SOUNDOFF = delegate { };
    public static Action ACTION_STORE_BET = delegate { };
    public static Action ACTION_CEARBET = delegate { };
    public static Action<SetLimit> ACTION_SET_LIMIT = delegate { };
    public static Action<string> ACTION_WINIMAGE_ON = delegate { };
    public static Action<string> ACTION_WINIMAGE_OFF = delegate { };
    public static Action ACTION_DELETBET = delegate { };
    public static Action ACTION_OFF_WINOBJECT = delegate { };
    public static Action<int[], string> ACTION_START_ANIMATION = delegate { };
    public static Action<bool> ACTION_SHOW_RESULT = delegate { };
    public static Action ACTION_CLOSE_HISTORY = delegate { };
    public static Action ACTION_START_TIMER = delegate { };

    #endregion

    #region Wire structs

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct login_str
    {
        public uint outlet_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15, ArraySubType = UnmanagedType.U4)]
        public byte[] usr_id;           // space padded
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U4)]
        public byte[] usr_pw;           // '0' padded
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.U4)]
        public byte[] hwadr;
        public byte Login_Type;         // 'E' desktop, 'A' mobile
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct b_date
    {
        public byte day;
        public byte month;
        public short year;
    }

    //after the welcome banner: timeval, timezone, Version
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct timeval
    {
        public int tv_sec;              // server's seconds since 1970-01-01 UTC
        public int tv_usec;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct timezone
    {
        public int tz_minuteswest;      // minutes west of Greenwich (negative east of it)
        public int tz_dsttime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Version
    {
        public int MajorVer;
        public int MinorVer;
    }

    //KRDB GET_GAME record; for dr_type 'F' it is followed by short nDetail and nDetail "HHMMSS" rows
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct lottery
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        public byte[] lt_code;          // 4 characters and a pad byte
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.U4)]
        public byte[] lt_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U4)]
        public byte[] dr_type;          // 'F' timer, 'O' spin, 'T' table, "ST"
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
        public byte[] lt_name;
    }

    //KRDB GET_RESULTS record, and one result record of a broadcast (Client.ser_drresult_dtls)
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct krdb_getResults
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U4)]
        public byte[] draw_time;        //hhmmss
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] slno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U4)]
        public byte[] prize_no;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] res_no;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] t_no;
    }

    //KRDB GET_SCHEME reply: the header, then ndetail details
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct krdb_win_struct_hdr
    {
        public short ndetail;
        public double mrp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct krdb_win_struct_detail
    {
        public double win_amt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U4)]
        public byte[] nprizes;          // ASCII, e.g. "10"
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U4)]
        public byte[] nres;             // ASCII
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The server's wall clock: the local clock moved by ServerTimeDiff.
    /// </summary>
    public static DateTime GetServerTime()
    {
        return DateTime.Now.AddSeconds(ServerTimeDiff);
    }

    /// <summary>
    /// Sets timeLastDraw (and curDrawIndex) to the first draw of DrawTimeArray after the server
    /// time, tomorrow's first when today's are over, and remembers the draw before it. With no
    /// draw table the draw is now.
    /// </summary>
    public static void GetLastDrawForTime()
    {
        DateTime now = GetServerTime();
        int rows = 0;
        if (DrawTimeArray != null)
        {
            while (rows < DrawTimeArray.GetLength(0) && DrawTimeArray[rows, 0] != 0)
            {
                rows++;
            }
        }
        if (rows == 0)
        {
            curDrawIndex = 0;
            timeLastDraw = timePreviousDraw = now;
            return;
        }
        for (int i = 0; i < rows; i++)
        {
            DateTime draw = now.Date + DrawRowTime(i);
            if (draw > now)
            {
                curDrawIndex = i;
                timeLastDraw = draw;
                timePreviousDraw = i > 0 ? now.Date + DrawRowTime(i - 1) : now.Date.AddDays(-1) + DrawRowTime(rows - 1);
                return;
            }
        }
        curDrawIndex = 0;
        timeLastDraw = now.Date.AddDays(1) + DrawRowTime(0);
        timePreviousDraw = now.Date + DrawRowTime(rows - 1);
    }

    /// <summary>
    /// Moves timeLastDraw on to the next draw, once the round of the last one is over.
    /// </summary>
    public static void GetLastDraw()
    {
        GetLastDrawForTime();
    }

    static TimeSpan DrawRowTime(int row)
    {
        int[] d = new int[6];
        for (int k = 0; k < 6; k++)
        {
            d[k] = DrawTimeArray[row, k] - '0';
        }
        return new TimeSpan(d[0] * 10 + d[1], d[2] * 10 + d[3], d[4] * 10 + d[5]);
    }

    /// <summary>
    /// The length of the current round in seconds: from the draw before timeLastDraw to it; 60
    /// when there is no such draw.
    /// </summary>
    public static float GetDrawTime()
    {
        float seconds = (float)(timeLastDraw - timePreviousDraw).TotalSeconds;
        return seconds > 0 ? seconds : 60f;
    }

    /// <summary>
    /// Sets timeRemaining to the time left until timeLastDraw (negative once it is past) and
    /// returns it as "mm:ss", or "hh:mm:ss" from an hour on.
    /// </summary>
    public static string GetRemainingTime()
    {
        timeRemaining = timeLastDraw - GetServerTime();
        TimeSpan left = timeRemaining.Duration();
        string text = left.TotalHours >= 1
            ? string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds)
            : string.Format("{0:00}:{1:00}", left.Minutes, left.Seconds);
        return timeRemaining < TimeSpan.Zero ? "-" + text : text;
    }

    /// <summary>
    /// Rounds to 2 decimals, halves away from zero as "{0:0.00}" does.
    /// </summary>
    public static double get2Decimal(double value)
    {
        return Math.Round(value, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Money as label text: two decimals, e.g. "1250.50".
    /// </summary>
    public static string ConvertToDisplayMoney(double value)
    {
        return get2Decimal(value).ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A limit text from KRDB (7 bytes, space or NUL padded) as a number.
    /// </summary>
    public static float GetLimit(string limitText)
    {
        return float.Parse(limitText.Trim(' ', '\0'), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The stake on a chip label: thousands as "K" and millions as "M", e.g. 500, "5K", "2.5K",
    /// "1M".
    /// </summary>
    public static string GetCoinAmount(int amount)
    {
        if (amount >= 1000000)
        {
            return (amount / 1000000f).ToString("0.##", CultureInfo.InvariantCulture) + "M";
        }
        if (amount >= 1000)
        {
            return (amount / 1000f).ToString("0.##", CultureInfo.InvariantCulture) + "K";
        }
        return amount.ToString();
    }

    /// <summary>
    /// The number right-aligned in width characters, padded with spaces.
    /// </summary>
    public static string ConvertToString(int value, int width)
    {
        return value.ToString().PadLeft(width);
    }

    /// <summary>
    /// Seconds since 1970-01-01 on the server's clock (as Client.GetN_Sec makes them) as a time.
    /// </summary>
    public static DateTime NsecToDT(uint nsec)
    {
        return new DateTime(1970, 1, 1).AddSeconds(nsec);
    }

    /// <summary>
    /// A horse as the cart stores it (1-9, 0 for Z) to its number 1-10.
    /// </summary>
    public static int DerbyZCheck(int horse)
    {
        return horse == 0 ? 10 : horse;
    }

    /// <summary>
    /// A horse label ('1'-'9', 'Z') to its wire digit (0-8, 9).
    /// </summary>
    public static int DerbyZCConvert(char label)
    {
        return label == 'Z' ? 9 : label - '1';
    }

    /// <summary>
    /// A wire digit ('0'-'8', '9') to its horse label ("1"-"9", "Z").
    /// </summary>
    public static string DerbyConvertToZ(char digit)
    {
        return digit == '9' ? "Z" : ((char)(digit + 1)).ToString();
    }

    /// <summary>
    /// true while a result animation runs: ServerData stops reading the server until it is called
    /// with false (or nothing) again.
    /// </summary>
    public static void RestartBroadcastReseiver(bool animationRunning = false)
    {
        ServerData.boolAnimRunning = animationRunning;
    }

    /// <summary>
    /// Clears the state of the game being left; the session (login, menu, balance, chips and
    /// sound settings) stays.
    /// </summary>
    public static void ClearAllGlobalsVar()
    {
        ButtonStack.Clear();
        WriteDataDictionry.Clear();
        lastBetbuttons.Clear();
        lastBetAmount.Clear();
        doubleBetButtons.Clear();
        doubleBetAmount.Clear();
        OddEvenBetButtons.Clear();
        OddEvenBetAmounts.Clear();
        DeletToggle = false;
        ChipCount = 0;
        DrawTimeArray = null;
        DrawResultList.Clear();
        listHistory.Clear();
        listTimeSelected.Clear();
        stackUndo.Clear();
        stackUndoVal.Clear();
        StackTag.Clear();
        stackBaccaratUndo.Clear();
        stackBaccaratUndoVal.Clear();
        tripleUndoStack.Clear();
        DoubleUndoStack.Clear();
        m_winObj.Clear();
        m_looseObj.Clear();
        valStopRTimer = 0;
        valStopRTable = valStopRSpin = -1;
        valTripleTimer = valTripleSpin = 0;
        valTrippleJP = valTrippleJPTimer = valTrippleJPSpin = 0;
        valDoubleJP = valDoubleJPTimer = valDoubleJPSpin = valdoubleTimer = 0;
        valDerbyTimer = valDerbySpin = valDerbyAnimtationRun = 0;
        valTDTimer = valTDSpin = valMTKTimer = 0;
        valST = valSTTimer = valSTSpin = 0;
        valJackpotTimer = valJackpotSpin = 0;
        TotalBet = TotalWin = 0;
        betCount = doublebetCount = 0;
        ecount = 0;
        objLastBet = default(lastbet_struct);
        CurrentGameNumber = -1;
        currentGameLevel = -1;
        boolAnimRunnig = false;
        timerBetPlaced = false;
    }

    public static void ButtonDataPush(IButtonData[] buttons, int[] amounts)
    {
        ButtonStack.Push(new ButtonDataStruct { ButtonCommands = buttons, BetAmount = amounts });
    }

    /// <summary>
    /// Selects the smallest chip that is switched on (-1 when none is).
    /// </summary>
    public static void selectMinimumCoin()
    {
        m_selectedChipIndex = Array.IndexOf(m_chipON_OFF, true);
    }

    /// <summary>
    /// One frame of the win blink: every half second the winning chips' highlight switches
    /// between onColor and offColor.
    /// </summary>
    public static IEnumerator ColorCount(bool blink)
    {
        if (blink)
        {
            if (m_blnk)
            {
                m_timerOff += Time.deltaTime;
                if (m_timerOff >= 0.5f)
                {
                    m_timerOff = 0;
                    m_blnk = false;
                }
            }
            else
            {
                m_timeron += Time.deltaTime;
                if (m_timeron >= 0.5f)
                {
                    m_timeron = 0;
                    m_blnk = true;
                }
            }
            m_blinkOn = !m_blnk;
            m_blinkOff = m_blnk;
            foreach (WinObjs o in m_winObj)
            {
                if (o.WinObj != null && o.WinObj.transform.childCount > 0)
                {
                    Image highlight = o.WinObj.transform.GetChild(0).GetComponent<Image>();
                    if (highlight != null)
                    {
                        highlight.color = m_blinkOn ? onColor : offColor;
                    }
                }
            }
        }
        yield return null;
    }

    #endregion
}
