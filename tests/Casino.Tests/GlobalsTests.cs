/*
 * Tests for the static Globals helpers: the draw schedule, money and value conversions, the
 * marshaled wire struct layouts and the loaded settings. The draw tests share Globals' static
 * ServerTimeDiff and DrawTimeArray. ServerAt sets both before each case, and Dispose clears them
 * after each test, because xUnit disposes every test's class instance. The struct tests read each
 * layout through Marshal and reflection, so any change to a field's size or order fails with the
 * whole layout in the message.
 */
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Casino.Tests;

// The draw schedule helpers: the open draw, the round length and the countdown.
public class GlobalsDrawTimeTests : IDisposable
{
    /// <summary>
    /// HHmmss draw rows at 11:30:00, 12:05:00 and 12:30:00. The gaps are 35 minutes, 25 minutes and
    /// 23 hours across midnight, so each case below gets a different round length.
    /// </summary>
    static readonly string[] Rows = { "113000", "120500", "123000" };

    /// <summary>
    /// Globals' fields are static, so a table or clock offset left by one test would otherwise
    /// carry into the next one.
    /// </summary>
    public void Dispose()
    {
        Globals.ServerTimeDiff = 0;
        Globals.DrawTimeArray = null;
    }

    // Server clock at the given time of today (to the second), with rows as the draw table.
    static DateTime ServerAt(int h, int m, string[] rows)
    {
        DateTime target = DateTime.Today.Add(new TimeSpan(h, m, 0));
        // Math.Ceiling rounds a fraction up, so the server clock lands at or just past target and
        // never before it. A target 1.4 s ahead gives 2. That is why later checks allow a couple
        // of seconds of slack.
        Globals.ServerTimeDiff = (int)Math.Ceiling((target - DateTime.Now).TotalSeconds);
        if (rows == null)
        {
            Globals.DrawTimeArray = null;
        }
        else
        {
            // Each row's six characters are stored as their character codes, one byte per digit,
            // in a [rows, 6] table.
            Globals.DrawTimeArray = new byte[rows.Length, 6];
            for (int i = 0; i < rows.Length; i++)
                for (int k = 0; k < 6; k++)
                    Globals.DrawTimeArray[i, k] = (byte)rows[i][k];
        }
        return target;
    }

    [Fact]
    public void OpenDraw_IsTheFirstRowAfterTheServerTime()
    {
        // At 12:00 the first row after the server time is 12:05 (index 1). The round runs from the
        // previous draw at 11:30, which is 35 min or 2100 s.
        DateTime now = ServerAt(12, 0, Rows);

        Globals.GetLastDrawForTime();

        Assert.Equal(now.Date.Add(new TimeSpan(12, 5, 0)), Globals.timeLastDraw);
        Assert.Equal(1, Globals.curDrawIndex);
        Assert.Equal(35 * 60f, Globals.GetDrawTime());
    }

    [Fact]
    public void AfterTheLastDraw_TheOpenDrawIsTomorrowsFirst()
    {
        // At 12:40 every row today is past, so the open draw wraps to tomorrow's 11:30 at index 0.
        // The round from 12:30 to that draw is 23 h, 82800 s.
        DateTime now = ServerAt(12, 40, Rows);

        Globals.GetLastDraw();

        Assert.Equal(now.Date.AddDays(1).Add(new TimeSpan(11, 30, 0)), Globals.timeLastDraw);
        Assert.Equal(0, Globals.curDrawIndex);
        Assert.Equal(23 * 3600f, Globals.GetDrawTime());
    }

    [Fact]
    public void BeforeTheFirstDraw_TheRoundStartsAtYesterdaysLast()
    {
        // At 11:00 the open draw is today's 11:30, and the draw before it is yesterday's 12:30,
        // again 23 h.
        DateTime now = ServerAt(11, 0, Rows);

        Globals.GetLastDrawForTime();

        Assert.Equal(now.Date.Add(new TimeSpan(11, 30, 0)), Globals.timeLastDraw);
        Assert.Equal(23 * 3600f, Globals.GetDrawTime());
    }

    [Fact]
    public void WithoutDrawTable_TheDrawIsNowAndTheRoundNeverZero()
    {
        DateTime now = ServerAt(12, 0, null);

        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();

        // With no table the draw is the server time itself, up to two seconds later because of the
        // rounded-up offset.
        Assert.InRange(Globals.timeLastDraw, now, now.AddSeconds(2));
        Assert.Equal(60f, Globals.GetDrawTime());
        // An empty table with zero rows must fall back to the same 60 s as a null one.
        Globals.DrawTimeArray = new byte[0, 6];
        Globals.GetLastDraw();
        Assert.Equal(60f, Globals.GetDrawTime());
    }

    [Fact]
    public void RemainingTime_CountsDownToTheOpenDrawAsMinutesAndSeconds()
    {
        ServerAt(12, 0, Rows);
        Globals.GetLastDraw();

        string text = Globals.GetRemainingTime();

        TimeSpan left = Globals.timeRemaining;
        // From 12:00 to the 12:05 draw is 300 s, less the time the test takes. The bound of 297
        // allows for that.
        Assert.InRange(left.TotalSeconds, 297, 300);
        Assert.Equal(string.Format("{0:00}:{1:00}", left.Minutes, left.Seconds), text);

        // Two hours ahead the text gains an hour field. Rounding can leave 01:59:59 or 02:00:00,
        // so the pattern takes either hour.
        ServerAt(10, 0, new[] { "120000" });
        Globals.GetLastDraw();
        Assert.Matches(@"^0[12]:\d\d:\d\d$", Globals.GetRemainingTime());
    }

    [Fact]
    public void RemainingTime_GoesNegativeUntilTheNextDrawIsTaken()
    {
        ServerAt(12, 0, Rows);
        // The open draw is set 90 s in the past, as if the next draw had not been taken yet.
        Globals.timeLastDraw = Globals.GetServerTime().AddSeconds(-90);
        DateTime closed = Globals.timeLastDraw;

        string text = Globals.GetRemainingTime();

        // GetRemainingTime must not advance timeLastDraw by itself. The remaining time stays at
        // -90 s, so Minutes is -1 and the text starts "-01:".
        Assert.Equal(closed, Globals.timeLastDraw);
        Assert.Equal(-1, Globals.timeRemaining.Minutes);
        Assert.StartsWith("-01:", text);
    }
}

// Money, limits and the other value conversions.
public class GlobalsConversionTests
{
    [Fact]
    public void Get2Decimal_RoundsHalvesAwayFromZero()
    {
        // 1.125 is exact in binary, so it is a true midpoint. Away-from-zero gives 1.13 and -1.13,
        // where banker's rounding would give 1.12.
        Assert.Equal(1.13, Globals.get2Decimal(1.125));
        Assert.Equal(-1.13, Globals.get2Decimal(-1.125));
        Assert.Equal(3.33, Globals.get2Decimal(10.0 / 3));
    }

    [Fact]
    public void DisplayMoney_HasTwoDecimalsWhateverTheCulture()
    {
        CultureInfo saved = CultureInfo.CurrentCulture;
        // A comma decimal separator proves the output always uses '.'. The finally block restores
        // the thread's culture so later tests are not affected.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Assert.Equal("1250.50", Globals.ConvertToDisplayMoney(1250.5));
            Assert.Equal("0.00", Globals.ConvertToDisplayMoney(0));
            // A float argument must also print exactly two places.
            Assert.Equal("0.10", Globals.ConvertToDisplayMoney(0.1f));
        }
        finally
        {
            CultureInfo.CurrentCulture = saved;
        }
    }

    [Fact]
    public void Limit_IsReadFromThePaddedSevenByteText()
    {
        // Limits arrive as 7-character fields padded with spaces or NULs on either side.
        Assert.Equal(100f, Globals.GetLimit("    100"));
        Assert.Equal(5000f, Globals.GetLimit("5000\0\0\0"));
        Assert.Equal(2.5f, Globals.GetLimit(" 2.5   "));
    }

    [Fact]
    public void CoinAmount_ShortensThousandsAndMillions()
    {
        Assert.Equal("500", Globals.GetCoinAmount(500));
        Assert.Equal("5K", Globals.GetCoinAmount(5000));
        // Thousands that are not whole keep one decimal: 2500 becomes "2.5K".
        Assert.Equal("2.5K", Globals.GetCoinAmount(2500));
        Assert.Equal("100K", Globals.GetCoinAmount(100000));
        Assert.Equal("1M", Globals.GetCoinAmount(1000000));
    }

    [Fact]
    public void ConvertToString_RightAlignsWithSpaces()
    {
        // Client pads roulette numbers to 4 and trims; the player level must be exactly 2 wide.
        Assert.Equal("   7", Globals.ConvertToString(7, 4));
        Assert.Equal(" 2", Globals.ConvertToString(2, 2));
        Assert.Equal("12", Globals.ConvertToString(12, 2));
    }

    [Fact]
    public void NsecToDT_IsTheInverseOfTheClientsServerSeconds()
    {
        DateTime claimed = new DateTime(2026, 12, 13, 10, 15, 30);
        // The seconds since the Unix epoch are computed with no time zone shift, so NsecToDT must
        // give back the same wall-clock value.
        uint nsec = (uint)(claimed - new DateTime(1970, 1, 1)).TotalSeconds;

        Assert.Equal(claimed, Globals.NsecToDT(nsec));
    }

    [Fact]
    public void DerbyHorses_MapToTheWireDigitsAndBack()
    {
        // Wire digit 9 is horse Z, the carts store Z as 0, and the history shows the labels again.
        Assert.Equal(9, Globals.DerbyZCConvert('Z'));
        Assert.Equal(0, Globals.DerbyZCConvert('1'));
        Assert.Equal(Globals.DerbyZCConvert('Z'), Globals.DerbyZCheck(0) - 1);
        Assert.Equal(Globals.DerbyZCConvert('4'), Globals.DerbyZCheck(4) - 1);
        // Every label round-trips: label to digit, digit to its character, then back to the same
        // label.
        foreach (char label in "123456789Z")
            Assert.Equal(label.ToString(), Globals.DerbyConvertToZ((char)('0' + Globals.DerbyZCConvert(label))));
    }
}

// Globals' wire structs: the layouts the servers share, and the buffers the code fits them in.
public class GlobalsWireStructTests
{
    [Theory]
    [InlineData(typeof(Globals.login_str), 40, "outlet_id@0 usr_id@4 usr_pw@19 hwadr@27 Login_Type@39")]
    [InlineData(typeof(Globals.b_date), 4, "day@0 month@1 year@2")]
    [InlineData(typeof(Globals.timeval), 8, "tv_sec@0 tv_usec@4")]
    [InlineData(typeof(Globals.timezone), 8, "tz_minuteswest@0 tz_dsttime@4")]
    [InlineData(typeof(Globals.Version), 8, "MajorVer@0 MinorVer@4")]
    [InlineData(typeof(Globals.lottery), 38, "lt_code@0 lt_type@5 dr_type@6 lt_name@8")]
    [InlineData(typeof(Globals.krdb_getResults), 20, "draw_time@0 slno@6 prize_no@10 res_no@12 t_no@16")]
    [InlineData(typeof(Globals.krdb_win_struct_hdr), 12, "ndetail@0 mrp@4")]
    [InlineData(typeof(Globals.krdb_win_struct_detail), 12, "win_amt@0 nprizes@8 nres@10")]
    public void Struct_HasTheWireLayout(Type type, int size, string offsets)
    {
        // Pairs each public field with its marshaled offset. For example, usr_id@4 and usr_pw@19
        // mean usr_id takes 15 bytes.
        string actual = string.Join(" ", type.GetFields().Select(f => f.Name + "@" + Marshal.OffsetOf(type, f.Name)));
        Assert.Equal(offsets, actual);
        Assert.Equal(size, Marshal.SizeOf(type));
    }

    [Fact]
    public void Requests_FitTheBuffersTheCodeAllocates()
    {
        // lt_code's SizeConst is 5. With it the sums below are 6+4+6+40+2=58 ≤ 60, 2+5-1+4=10 ≤
        // 11, 2+5=7 ≤ 8 and 4+5-1+2=10 ≤ 11.
        int code = SizeConst(typeof(Globals.lottery), "lt_code");
        // KRDB login: a 6-byte tag, the time, the tag again, login_str and short 1 in byte[60].
        Assert.True(6 + 4 + 6 + Marshal.SizeOf<Globals.login_str>() + 2 <= 60);
        // GET_RESULTS and GET_SALE: op, lt_code less its pad byte, b_date in byte[11].
        Assert.True(2 + code - 1 + Marshal.SizeOf<Globals.b_date>() <= 11);
        // GET_PLAYER_LEVEL: op and the whole lt_code in byte[8]; the player level request: machine,
        // lt_code less its pad byte and 2 level digits in byte[11].
        Assert.True(2 + code <= 8);
        // ConvertToString(5, 2) is " 5", so the level always takes 2 bytes.
        Assert.True(4 + code - 1 + Globals.ConvertToString(5, 2).Length <= 11);
        // BroadcastResultHandler compares 5 bytes of the open game's lt_code with the header's.
        Assert.Equal(5, code);
    }

    static int SizeConst(Type type, string field) =>
        type.GetField(field).GetCustomAttribute<MarshalAsAttribute>().SizeConst;
}

// The settings file that socketList is read from.
public class GlobalsSettingsTests
{
    [Fact]
    public void SocketList_PointsEveryBuildVariantAtThisMachine()
    {
        // FileReader indexes socketList (and the exits m_gameName) by m_id with no bounds check.
        int variants = Math.Max(4, (int)GameTypeIndex.RoulleteItalian + 1);
        Assert.True(Globals.socketList.Length >= variants);
        Assert.True(Globals.m_gameName.Length >= variants);
        // Every entry must name the same loopback host the tests run their server on.
        Assert.All(Globals.socketList, s => Assert.Equal("127.0.0.1", s.ip));
    }
}
