/*
 * This partial MonoBehaviour is the client side of a TCP protocol with a game server.
 * ConnectToServer first calls CnC, which opens the socket, decrypts the welcome header and body,
 * checks the server version and works out the server clock offset. Only after that does it send an
 * encrypted LOGIN request and parse the reply into Globals. Request methods write fixed byte
 * layouts under a transaction code. The matching handlers read ResultData.srv_trno and
 * ResultBuffer, so they must run only after a reply has been stored there. Negative srv_trno
 * values are mapped to message text through two error tables.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using TMPro;
using System.Runtime.InteropServices;

public partial class Client : MonoBehaviour
{
    /// <summary>
    /// System transaction codes, written into chdr.tran_type. CnC compares the welcome reply's
    /// tran_type with LOGOUT to detect that the server is offline.
    /// </summary>
    const ushort WELCOME = 1;
    const ushort WELCOME_VERNO = 2;
    const ushort LOGIN = 3;
    const ushort LOGOUT = 4;
    const ushort CHG_USER = 5;
    const ushort CHG_PW = 6;
    const ushort ADD_USER = 7;
    const ushort CHG_USRLVL = 8;
    const ushort REMOVE_JOBQ = 9;
    const ushort ERROR_MSG = 10;
    const ushort ONLINE_STATUS = 11;
    const ushort TERMBLOCK_SETTING = 12;
    const ushort IMMD_TERMBLOCK = 13;
    const ushort LAST_RESULT = 14;
    const ushort NONE_REQUEST = 15;
    const ushort ALL_RESULT = 16;
    const ushort OTH_CHG_PW = 17;

    /// <summary>
    /// These three priorities have no initializer, so they hold 0 unless assigned elsewhere.
    /// </summary>
    ushort PRIORITY_WELCOME;
    ushort PRIORITY_WELCOME_VNO;
    ushort PRIORITY_ONLINE_STATUS;
    /// <summary>
    /// Sends a WEB_TRAN_TYPE request with no body (null buffer, length 0). setbrowserReqHandler
    /// interprets the reply.
    /// </summary>
    public void setbrowserReq()
    {
        WriteData(null, 0, WEB_TRAN_TYPE);
    }
    public void setbrowserReqHandler()
    {
        // A negative srv_trno is an error number, looked up in the sale error table. The mobile
        // and desktop branches show the same message box.
        if (ResultData.srv_trno < 0)
        {
            Globals.Server_Error = get_sale_error(ResultData.srv_trno);
            if (Globals.isMobile)
                MessageBox.Show(Globals.Server_Error);
            else
                MessageBox.Show(Globals.Server_Error);
            return;
        }
        // The first four reply bytes form the ticket number. BitConverter reads them in platform
        // byte order, so on a little-endian machine 0x10 0x27 0x00 0x00 gives 10000.
        byte[] msgid1 = new byte[4];
        for (int i = 0; i < 4; i++)
            msgid1[i] = ResultBuffer[i];
        uint TicketNo = BitConverter.ToUInt32(msgid1, 0);

        // Game index 0 starts the browser from a fixed absolute path. Other games start it by
        // name, which the OS resolves through its search path. Both pass the same URL built from
        // ReportLink, the machine id and the ticket number.
        if (Globals.m_gameIndex == 0)
        {
            System.Diagnostics.Process.Start("/E-LE/firefox/firefox", Globals.ReportLink + "play?playerId=" + Globals.machine + "&&nsec=" + TicketNo);
        }
        else
        {
            System.Diagnostics.Process.Start("firefox", Globals.ReportLink + "play?playerId=" + Globals.machine + "&&nsec=" + TicketNo);
        }


    }

    /// <summary>
    /// Public transaction codes for sale, result and setting requests. MSG_TYPE reuses SALETRAN,
    /// TICKET_CANCEL and CRWINNING2, so changing a value here also changes that enum. CRWINNING2
    /// sits out of numeric order at 177.
    /// </summary>
    public const ushort TABLE_LIMIT = 100;
    public const ushort SALETRAN = 128;
    public const ushort AUTO_CRWINNING = 133;
    public const ushort REC_PAY_TRAN = 138;
    public const ushort REC_PAY_DEL_TRAN = 139;
    public const ushort SET_LIMIT_BYSVR = 141;
    public const ushort SET_ONLN_AMT = 151;
    public const ushort IMMD_BALANCE_AMT = 152;
    public const ushort TERMINAL = 158;
    public const ushort TICKET_CANCEL = 167;
    public const ushort MLIMIT_SETTING = 169;
    public const ushort SET_LIMIT_BYSVR4S = 170;
    public const ushort MTERMBLOCK_SETTING = 172;
    public const ushort IMMD_MTERMBLOCK4S = 173;

    public const ushort MSG_INFO = 186;
    public const ushort MSG_ENTRY = 187;

    public const ushort CUSTOMER_ONLINE_RATE = 195;
    public const ushort CHG_TERMINAL = 197;
    public const ushort SET_AREA = 198;
    public const ushort TERM_SETTING = 208;
    public const ushort NREC_PAY_TRAN = 209;
    public const ushort WEB_TERMINAL = 212;
    public const ushort NLIMIT_SETTING = 213;
    public const ushort NMLIMIT_SETTING = 214;
    public const ushort BET_STARTSTOP = 215;
    public const ushort SET_PLAYER_LEVEL = 216;
    public const ushort SET_LEVEL_LIMIT = 217;
    public const ushort DRRESULT = 218;
    public const ushort RESULT_ENTRY = 219;
    public const ushort BROADCAST_RESULT = 220;
    public const ushort SPIN_RESULT_ENTRY = 221;
    public const ushort BROADCAST_BET_STARTSTOP = 222;
    public const ushort CRWINNING2 = 177;

    public const ushort WEB_TRAN_TYPE = 225;

    /// <summary>
    /// Per-request priority values for the system codes. Account changes use 2, result queries use
    /// 10, and logout, error message and none-request use 127.
    /// </summary>
    ushort PRIORITY_LOGIN = 2;
    ushort PRIORITY_LOGOUT = 127;
    ushort PRIORITY_CHG_USER = 2;
    ushort PRIORITY_CHG_PW = 2;
    ushort PRIORITY_ADD_USER = 2;
    ushort PRIORITY_CHG_USRLVL = 2;
    ushort PRIORITY_REMOVE_JOBQ = 2;
    ushort PRIORITY_ERROR_MSG = 127;
    ushort PRIORITY_TERMBLOCK_SETTING = 2;
    ushort PRIORITY_IMMD_TERMBLOCK = 2;
    ushort PRIORITY_LAST_RESULT = 10;
    ushort PRIORITY_NONE_REQUEST = 127;
    ushort PRIORITY_ALL_RESULT = 10;
    ushort PRIORITY_OTH_CHG_PW = 2;


    /// <summary>
    /// Priorities for the public codes. Most use 5; SALETRAN and RESULT_ENTRY use 4;
    /// CUSTOMER_ONLINE_RATE and DRRESULT use 6; several settings and messages use 127.
    /// </summary>
    const ushort PRIORITY_SALETRAN = 4;
    const ushort PRIORITY_TABLE_LIMIT = 5;
    const ushort PRIORITY_REC_PAY_TRAN = 5;
    const ushort PRIORITY_IMMD_BALANCE_AMT = 5;
    const ushort PRIORITY_SET_ONLN_AMT = 5;
    const ushort PRIORITY_MLIMIT_SETTING = 5;
    const ushort PRIORITY_SET_LIMIT_BYSVR = 5;
    const ushort PRIORITY_SET_LIMIT_BYSVR4S = 5;
    const ushort PRIORITY_MTERMBLOCK_SETTING = 127;
    const ushort PRIORITY_MSG_INFO = 127;
    const ushort PRIORITY_MSG_ENTRY = 127;
    const ushort PRIORITY_CHG_TERMINAL = 127;
    const ushort PRIORITY_WEB_TERMINAL = 5;
    const ushort PRIORITY_IMMD_MTERMBLOCK4S = 127;

    const ushort PRIORITY_NLIMIT_SETTING = 5;
    const ushort PRIORITY_NMLIMIT_SETTING = 5;
    const ushort PRIORITY_TERM_SETTING = 5;


    const ushort PRIORITY_NREC_PAY_TRAN = 5;
    const ushort PRIORITY_CUSTOMER_ONLINE_RATE = 6;
    const ushort PRIORITY_SET_AREA = 127;
    const ushort PRIORITY_BET_STARTSTOP = 5;
    const ushort PRIORITY_SET_PLAYER_LEVEL = 127;
    const ushort PRIORITY_SET_LEVEL_LIMIT = 127;
    const ushort PRIORITY_DRRESULT = 6;
    const ushort PRIORITY_RESULT_ENTRY = 4;
    const ushort PRIORITY_BROADCAST_RESULT = 5;




    const int BUFFSIZE1 = 32000;

    /// <summary>
    /// Body of the most recent reply. ConnectToServer reads the login reply from it byte by byte,
    /// and setbrowserReqHandler reads the ticket number from its first four bytes.
    /// </summary>
    byte[] ResultBuffer;
    byte[] GameResultBuffer;

    /// <summary>
    /// Each CnC call replaces the socket and stream with new ones. Set_Player_Level_Request reports
    /// boolConnected after writing.
    /// </summary>
    TcpClient clientSocket;
    public NetworkStream serverStream;
    public bool boolConnected = false;

    /// <summary>
    /// Server error numbers as they arrive in srv_trno, from -1 to -45. The lookup functions turn
    /// -n into table index n-1, so -1 is entry 0 and -45 is entry 44.
    /// </summary>
    short OPERATION_FAIL = -1;
    short NO_STOCK = -2;
    short TIME_OUT = -3;
    short INVALID_DRAWTIME = -4;
    short INVALID_LOTTERY = -5;
    short LOTTERY_NOT_PERMITTED = -6;
    short OUTLET_DRAMT_EXCEED = -7;
    short OUTLET_CRAMT_EXCEED = -8;
    short OUTLET_SANC_QTY_EXCEED = -9;
    short OUTLET_DEMAND_QTY_EXCEED = -10;
    short OUTLET_LOOSE_QTY_EXCEED = -11;
    short SUPPLIER_DRAMT_EXCEED = -12;
    short SUPPLIER_CRAMT_EXCEED = -13;
    short SUPPLIER_SANC_QTY_EXCEED = -14;
    short SUPPLIER_DEMAND_QTY_EXCEED = -15;
    short SUPPLIER_LOOSE_QTY_EXCEED = -16;
    short OWN_LOOSE_QTY_EXCEED = -17;
    short SCHEME_NOT_PRESENT = -18;
    short SERIES_NOT_PRESENT = -19;
    short PWT_CLAIMED = -20;
    short PWT_MISMATCH = -21;
    short TKT_NOT_OF_TERMINAL = -22;
    short INVALID_TRANSACTION = -23;
    short RESULT_NOT_PRESENT = -24;
    short TICKET_NOTISSUED = -25;
    short TICKET_CANCELED = -26;
    short MAX_TICKET_CANCELED = -27;
    short INVALID_REQUEST_SIZE = -28;
    short DENY_CANCEL = -29;
    short TIME_TO_DRAW = -30;
    short ALREADY_RESULT = -31;
    short PWT_EXPIRE = -32;
    short SUPPLIER_ISNOTACTIVE = -33;
    short INVALID_STARTSTOP = -34;
    short INVALID_PURCQUOTA = -35;
    short ALREADY_BETSTARTED = -36;
    short INVALID_SUPPLIER = -37;
    short BET_NOT_STARTED = -38;
    short NO_BET_LIMIT = -39;
    short NO_OUTLET_BET_LEVEL = -40;
    short OUTLET_BET_EXCEED = -41;
    short OUTLET_BET_LOW = -42;
    short PARENT_LIMIT = -43;
    short INVALID_PLAYER = -44;
    short TIME_MISMATCH = -45;


    /// <summary>
    /// Maps a negative error number to its text with index -eno-1; for example, -3 reads
    /// sale_err[2]. Zero or a positive eno gives a negative index. So does an eno beyond the table.
    /// The resulting exception from an array or a list is caught, and the number itself is returned
    /// as text, so 0 yields "0".
    /// </summary>
    string get_sale_error(int eno)
    {
        try
        {
            // The log line performs the same lookup first, so an out-of-range number throws here
            // and skips both the log and the second lookup.
            Debug.Log(eno + " " + sale_err[-eno - 1]);
            return sale_err[-eno - 1];
        }
        catch (IndexOutOfRangeException)
        {
            return eno.ToString();
        }
        catch (ArgumentOutOfRangeException)
        {
            return eno.ToString();
        }
    }

    /// <summary>
    /// Same -eno-1 mapping and fallback to the numeric text, but against the system-transaction
    /// table. The login and password-change replies use this table.
    /// </summary>
    private string get_systran_error(int eno)
    {
        try
        {
            return systran_err[-eno - 1];
        }
        catch (IndexOutOfRangeException)
        {
            return eno.ToString();
        }
        catch (ArgumentOutOfRangeException)
        {
            return eno.ToString();
        }
    }



    public int trans_id = 0;
    public GameObject objServerBox;
    /// <summary>
    /// Static handle to the Client set in Start, so other scripts can reach it. If several
    /// instances start, the last one wins.
    /// </summary>
    public static Client clientObj;

    /// <summary>
    /// Header of the current reply. Handlers branch on its srv_trno.
    /// </summary>
    public sheader ResultData = new sheader();
    int tempresult = 0;
    static Dictionary<string, int> mp;

    /// <summary>
    /// Native entry point WriteSaleResult from the library "writeinfile". It takes a byte buffer
    /// and a lottery type byte and returns an int.
    /// </summary>
    [DllImport("writeinfile", EntryPoint = "WriteSaleResult")]
    static extern int WriteSaleResult(byte[] buff, byte lt_type);

    /// <summary>
    /// Cached text of the current game's lt_type and dr_type. Set_Player_Level_Request and
    /// Start_Bet overwrite them on each call.
    /// </summary>
    string lttype = string.Empty;
    string drtype = string.Empty;

    /// <summary>
    /// Events
    /// </summary>
    public event EventHandler<ElsalixEroulleteBallResultArgs> OnBallResult;

    // Start is called before the first frame update
    void Start()
    {
        // Registers this instance as the shared clientObj once Unity starts the component.
        clientObj = this;
    }

    /// <summary>
    /// Responsible for establishing a connection with the server
    /// </summary>
    /// <returns></returns>

    public bool ConnectToServer()
    {
        // Login is attempted only when CnC succeeds and the welcome string received from the
        // server equals the local one. Otherwise the offline message is shown or CnC's own message
        // stands.
        if (CnC())
        {
            if (Globals.Welcome_String_Server == Globals.Welcome_String_Local)
            {
                int i = 0;
                // The user id fills 15 bytes, padded with spaces; "abc" becomes 'a','b','c' and 12
                // spaces. A name longer than 15 bytes skips both loops, leaving the field all
                // zero.
                Globals.login_str requestData = new Globals.login_str();
                requestData.outlet_id = Globals.machine;
                requestData.usr_id = new byte[15];
                byte[] TempArr = ASCIIEncoding.ASCII.GetBytes(Globals.UserName);
                if (TempArr.Length <= 15)
                {
                    for (i = 0; i < TempArr.Length; i++)
                        requestData.usr_id[i] = TempArr[i];
                    for (; i < 15; i++)
                        requestData.usr_id[i] = Convert.ToByte(' ');
                }
                // The password fills 8 bytes, padded with the character '0', so "1234" becomes
                // "12340000". It is then passed through Encrypt. A password longer than 8 bytes
                // leaves the field zero before encryption.
                requestData.usr_pw = new byte[8];

                // The mobile login type is sent as byte 65 and the desktop type as the byte of
                // 'E'.
                if (Globals.isMobile)
                    requestData.Login_Type = 65;
                else
                    requestData.Login_Type = (byte)'E';

                TempArr = ASCIIEncoding.ASCII.GetBytes(Globals.UserPassword);
                if (TempArr.Length <= 8)
                {
                    for (i = 0; i < TempArr.Length; i++)
                        requestData.usr_pw[i] = TempArr[i];
                    for (; i < 8; i++)
                        requestData.usr_pw[i] = Convert.ToByte('0');
                }

                requestData.usr_pw = Encrypt(requestData.usr_pw);
                // The hardware address field is sent as 12 zero bytes; the Repeat result replaces
                // the first allocation.
                requestData.hwadr = new byte[12];
                requestData.hwadr = Enumerable.Repeat((byte)0, 12).ToArray();


                // Current Unix time in seconds goes into chdr.encrypt. The sheader comment
                // describes the header as masked with its time stamp.
                TimeSpan t = (DateTime.UtcNow - new DateTime(1970, 1, 1));
                int secondsSinceEpoch = (int)t.TotalSeconds;
                client_buffer clientMessage = new client_buffer();
                clientMessage.chdr.encrypt = secondsSinceEpoch;
                clientMessage.chdr.tran_type = LOGIN;
                // data_size is the marshalled size of login_str. The amount written is that body
                // size plus the marshalled header size, matching the buffer Encrypt_ClintBF builds
                // from both.
                clientMessage.chdr.data_size = (ushort)Marshal.SizeOf(requestData);
                clientMessage.chdr.iscontinue = 0;
                clientMessage.buffer = StructureToByteArray(requestData);
                byte[] b = Encrypt_ClintBF(clientMessage);
                WriteData(b, clientMessage.chdr.data_size + Marshal.SizeOf(clientMessage.chdr));
                // If ReadData returns false, the method falls through to return false without a
                // message of its own.
                bool flag = ReadData();

                if (flag)
                {
                    // Login reply layout: byte 0 is a user type character, byte 1 is a
                    // password-change flag character, and bytes 2 to 5 are the machine id.
                    int ResultBuffPtr = 0;
                    int q = ResultBuffer[ResultBuffPtr];

                    Globals.TempCh = Convert.ToChar(ResultBuffer[ResultBuffPtr]);
                    ResultBuffPtr++;
                    // 'W', 'R' and 'E' are accepted as user type 0. 'U', 'S' and 'M' are rejected
                    // as an invalid login. Any other character leaves UserType unchanged and login
                    // continues.
                    if (Globals.TempCh == 'W' || Globals.TempCh == 'R' || Globals.TempCh == 'E')
                    {
                        Globals.UserType = 0;
                    }
                    else if (Globals.TempCh == 'U' || Globals.TempCh == 'S' || Globals.TempCh == 'M')
                    {
                        Globals.UserType = 1;
                        Globals.Server_Error = "Invalid Login ";
                        MessageBox.Show(Globals.Server_Error);
                        return false;
                    }
                    q = ResultBuffer[ResultBuffPtr];
                    ResultBuffPtr++;
                    // Only the character '1' clears changePasswd; any other value leaves the
                    // current setting.
                    if (q == '1')
                        Globals.changePasswd = false;

                    byte[] DepositAmt1 = new byte[4];
                    int j = 0;
                    for (; j < 4; j++)
                    {
                        DepositAmt1[j] = ResultBuffer[ResultBuffPtr];
                        ResultBuffPtr++;
                    }

                    // The machine id from the server replaces Globals.machine. Later requests such
                    // as Set_Player_Level_Request send this value.
                    Globals.machine = BitConverter.ToUInt32(DepositAmt1, 0);

                    // The body is parsed before the error check. Globals.UserType and
                    // Globals.machine are therefore already overwritten even when srv_trno reports
                    // a failure.
                    if (ResultData.srv_trno < 0)
                    {
                        Globals.Server_Error = get_systran_error(ResultData.srv_trno);
                        MessageBox.Show(Globals.Server_Error);
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                }
            }
            else
            {
                Globals.Server_Error = "Server is Offline!!\nPlease Try After sometime!!";
                MessageBox.Show(Globals.Server_Error);
            }

        }
        return false;
    }

    /// <summary>
    /// Makes a TCP connection and receives server informations.
    /// This method checks if the socket is still connected. If the it is, checks if the stream on the socket still remain. If it does then stream is read.. 
    /// </summary>
    /// <returns></returns>

    bool CnC()
    {
        // Opens a new connection and reads the welcome message. First it reads a fixed-size header
        // and decrypts its cheader, then a data_size body, which it decrypts as well. Only then
        // are the welcome string, server time, time zone and version taken from the body in that
        // order.
        int q = 0;
        try
        {
            clientSocket = new TcpClient();
            clientSocket.Connect(Globals.IP, Globals.ServerPort);
            serverStream = clientSocket.GetStream();
            sheader response = new sheader();

            if (IsSocketConnected(clientSocket.Client) && serverStream.CanRead)
            {
                byte[] myReadBuffer = new byte[clientSocket.ReceiveBufferSize];

                // Spins until the server sends something. There is no timeout here; Connect and
                // Read can still throw into the catch below.
                while (!serverStream.DataAvailable) { }
                int Size = Marshal.SizeOf(response);
                int bytesRead = serverStream.Read(myReadBuffer, 0, Marshal.SizeOf(response));
                response = ByteArrayToStructure<sheader>(myReadBuffer);
                // The header is decrypted into bytes and reparsed as cheader. Only after that are
                // tran_type and data_size meaningful.
                myReadBuffer = Decrypt_ClientHeader(ref response.chdr);
                response.chdr = ByteArrayToStructure<cheader>(myReadBuffer);
                if (response.chdr.data_size > 0)
                {
                    while (!serverStream.DataAvailable)
                    { }
                    // The receive buffer is reused when it is large enough and reallocated
                    // otherwise. The loop keeps reading until exactly data_size bytes have
                    // arrived, since one Read may return fewer.
                    if (myReadBuffer.Length < response.chdr.data_size)
                        myReadBuffer = new byte[response.chdr.data_size];
                    bytesRead = 0;
                    while (bytesRead < response.chdr.data_size)
                    {
                        int n = serverStream.Read(myReadBuffer, bytesRead, response.chdr.data_size - bytesRead);
                        // A read of zero or fewer bytes means the peer closed. The IOException
                        // lands in the catch and shows "Connection Failed...".
                        if (n <= 0)
                            throw new IOException("Connection closed");
                        bytesRead += n;
                    }
                    myReadBuffer = Decrypt_DataBuffer(response.chdr, myReadBuffer);
                }

                // The welcome text occupies the first Welcome_String_Local.Length bytes, one byte
                // per char. After the loop q equals that length, and the time structures start at
                // offset q.
                char[] charArray = new char[Globals.Welcome_String_Local.Length];

                for (q = 0; q < Globals.Welcome_String_Local.Length; q++)
                {
                    charArray[q] = Convert.ToChar(myReadBuffer[q]);
                }
                Globals.Welcome_String_Server = new string(charArray);

                // A LOGOUT-typed welcome means the server is offline. The check runs after the
                // string is copied, so Welcome_String_Server is still updated.
                if (response.chdr.tran_type == LOGOUT)
                {
                    Globals.Server_Error = "Server is Offline!!\nPlease Try After Sometime!!";
                    MessageBox.Show(Globals.Server_Error);
                    return false;
                }
                Globals.Server_Error = Globals.Welcome_String_Server;

                // The timezone struct follows timeval directly, and the Version struct follows
                // both. The offsets add Marshal.SizeOf of each.
                int sizetimevalRead = Marshal.SizeOf(Globals.ServerTime);

                Globals.ServerTime = ByteArrayToStructure<Globals.timeval>(myReadBuffer.Skip(q).ToArray());
                Globals.ServerTimeZone = ByteArrayToStructure<Globals.timezone>(myReadBuffer.Skip(q + sizetimevalRead).ToArray());

                // Login time is kept in whole seconds since the app started, truncated from
                // Time.realtimeSinceStartup.
                Globals.loginresponseTime = (int)Time.realtimeSinceStartup;
                int LocalSeconds = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                int ClientTimeZone = Convert.ToInt32(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes);
                // ServerTimeDiff is server seconds minus local UTC seconds minus (client offset
                // minutes plus tz_minuteswest) times 60. For a client at +330 minutes and a server
                // with tz_minuteswest -330, the zone term is 0. A server clock 5 s ahead then
                // gives 5, and ServerDateTime is local now plus 5 s.
                int TimeZoneDiff = ClientTimeZone + Globals.ServerTimeZone.tz_minuteswest;
                Globals.ServerTimeDiff = Globals.ServerTime.tv_sec - LocalSeconds - (TimeZoneDiff * 60);
                Globals.ServerDateTime = DateTime.Now.AddSeconds(Globals.ServerTimeDiff);

                sizetimevalRead += Marshal.SizeOf(Globals.ServerTimeZone);

                Globals.m_Version = ByteArrayToStructure<Globals.Version>(myReadBuffer.Skip(q + sizetimevalRead).ToArray());

                // Desktop builds compare the major version with the socketList entry for the
                // current game. On a mismatch they launch Install.exe from the current directory,
                // ignore any launch failure and refuse the connection. Mobile builds compare the
                // minor version instead and show a popup.
                if (!Globals.isMobile)
                {
                    if (Globals.m_Version.MajorVer != Globals.socketList[Globals.m_gameIndex].m_majorVersion)
                    {
                        Globals.Server_Error = "New Updates Founds... Update Starts Shortly... Please Wait...";
                        MessageBox.Show(Globals.Server_Error);
                        try
                        {
                            string UpdPath = Directory.GetCurrentDirectory() + "\\Install.exe";
                            System.Diagnostics.Process.Start(UpdPath);
                        }
                        catch (Exception E)
                        {

                        }
                        return false;
                    }
                }
                else

                {
                    if (Globals.m_Version.MinorVer != Globals.socketList[Globals.m_gameIndex].m_minVersion)
                    {
                        MobilepopUp.MessageBoxIObj1.MsgPopup();
                        return false;
                    }
                }
            }
            else
            {
                // If the socket is not connected or the stream cannot be read, both are closed and
                // the connect fails with a message.
                Globals.Server_Error = "Could not be connect to sever\nPlease check your connection!!";
                MessageBox.Show(Globals.Server_Error);
                clientSocket.Close();
                serverStream.Close();
                return false;
            }
            return true;
        }
        catch (Exception e)
        {
            // The stack trace is logged. The exception message is stored and then immediately
            // replaced by the generic text shown to the user.
            Debug.Log(e.StackTrace);
            Globals.Server_Error = e.Message;
            Globals.Server_Error = "Connection Failed...";
            MessageBox.Show(Globals.Server_Error);
            return false;
        }
    }


    /// <summary>
    /// Converts Unix seconds to a UTC DateTime; 86400 gives one day after the epoch.
    /// </summary>
    public DateTime FromUnixTime(int unixTime)
    {
        return (new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddSeconds(unixTime);
    }

    /// <summary>
    /// Builds an 11-byte SET_PLAYER_LEVEL body: 4 bytes of machine id in platform byte order, the
    /// game's lt_code minus its last byte, then the level text. With a 5-byte lt_code this fills
    /// 4+4+2 bytes if the level text is two characters long. The unused tail stays zero, yet all 11
    /// bytes are always sent.
    /// </summary>
    public bool Set_Player_Level_Request()
    {
        int i = 0;
        int ch = 0;
        byte[] requestData;
        requestData = new byte[11];
        uint machineid = Globals.machine;
        byte[] machine = BitConverter.GetBytes(machineid);
        for (i = 0; i < machine.Length; i++)
        {
            requestData[ch] = machine[i];
            ch++;
        }
        for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1; i++)
        {
            requestData[ch] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
            ch++;
        }
        lttype = ASCIIEncoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        string PlayerLevel = string.Empty;
        if (lttype[0] == 'R' || lttype[0] == 'T' || lttype[0] == 'N'
            || lttype[0] == 'I' || lttype[0] == 'M')
        {
            PlayerLevel = Globals.ConvertToString(Globals.currentGameLevel, 2);
        }

        byte[] def = ASCIIEncoding.ASCII.GetBytes(PlayerLevel);
        for (i = 0; i < def.Length; i++)
        {
            requestData[ch] = def[i];
            ch++;
        }
        // The return value reflects boolConnected after the write, not a server reply.
        WriteData(requestData, (ushort)requestData.Length, SET_PLAYER_LEVEL);
        if (!boolConnected) return false;
        return true;

    }


    /// <summary>
    /// Runs only for games whose dr_type starts with 'O'. The body is lt_code minus its last byte,
    /// followed by a two-byte status of 0. Only the ch bytes actually filled are sent, so a 5-byte
    /// lt_code gives 6 bytes.
    /// </summary>
    public void Start_Bet()
    {
        drtype = ASCIIEncoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (drtype[0] == 'O')
        {
            int i = 0;

            int ch = 0;
            byte[] requestData = new byte[7];
            for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1; i++)
            {
                requestData[ch] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
                ch++;
            }
            short status = 0;
            byte[] Tempstatus = BitConverter.GetBytes(status);
            for (i = 0; i < Tempstatus.Length; i++)
            {
                requestData[ch] = Tempstatus[i];
                ch++;
            }

            WriteData(requestData, (ushort)ch, BET_STARTSTOP);
        }
    }

    #region Memory

    void calculateHistoryClosingBal(Globals.history_struct historyObjEl)
    {
        // Closing balance = open - total bet + total win + credit/debit + rolling commission,
        // rounded by get2Decimal and stored as text. For example, 100 - 30 + 10 + 5 + 1 gives 86.
        historyObjEl.close_bal =
            Globals.get2Decimal(Convert.ToDouble(historyObjEl.open_bal) -
            float.Parse(historyObjEl.total_bet) + float.Parse(historyObjEl.total_win) + Convert.ToDouble(historyObjEl.bal_cr_dr) + Convert.ToDouble(historyObjEl.rolling_com)).ToString();
    }


    #endregion

    #region PasswordReset

    /// <summary>
    /// Builds a chgpw_str1 with a 15-byte space-padded user id and two 8-byte '0'-padded passwords,
    /// each passed through Encrypt. It is sent as CHG_PW with the marshalled length. The reply goes
    /// to ResetpasswordHandler.
    /// </summary>
    public void Resetpassword(string oldpwd, string newpwd)
    {
        int i;
        chgpw_str1 ChgPass = new chgpw_str1();
        ChgPass.usrid = new byte[15];
        ChgPass.oldpassword = new byte[8];
        ChgPass.newpassword = new byte[8];
        byte[] b;

        byte[] TempArr = ASCIIEncoding.ASCII.GetBytes(Globals.UserName);
        print(Globals.UserName);
        if (TempArr.Length <= 15)
        {
            for (i = 0; i < TempArr.Length; i++)
                ChgPass.usrid[i] = TempArr[i];
            for (; i < 15; i++)
                ChgPass.usrid[i] = Convert.ToByte(' ');
        }

        TempArr = ASCIIEncoding.ASCII.GetBytes(oldpwd);
        if (TempArr.Length <= 8)
        {
            for (i = 0; i < TempArr.Length; i++)
                ChgPass.oldpassword[i] = TempArr[i];
            for (; i < 8; i++)
                ChgPass.oldpassword[i] = Convert.ToByte('0');
        }
        ChgPass.oldpassword = Encrypt(ChgPass.oldpassword);

        TempArr = ASCIIEncoding.ASCII.GetBytes(newpwd);
        if (TempArr.Length <= 8)
        {
            for (i = 0; i < TempArr.Length; i++)
                ChgPass.newpassword[i] = TempArr[i];
            for (; i < 8; i++)
                ChgPass.newpassword[i] = Convert.ToByte('0');
        }

        ChgPass.newpassword = Encrypt(ChgPass.newpassword);
        b = StructureToByteArray(ChgPass);
        WriteData(b, (ushort)b.Length, CHG_PW);
    }

    public void ResetpasswordHandler()
    {
        print(ResultData.srv_trno);
        // A negative srv_trno shows the system error text. Otherwise the forced password change is
        // cleared and ispasssetReq is raised.
        if (ResultData.srv_trno < 0)
        {
            Globals.Server_Error = get_systran_error(ResultData.srv_trno);
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        else
        {
            Globals.changePasswd = false;
            Globals.ispasssetReq = true;
        }
    }

    #endregion

    #region Wire structs
    /*
     * Server reply header: the 12-byte cheader (tran_type and data_size masked with its
     * time stamp), then srv_trno and send_count in the clear.
     */
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sheader
    {
        /// <summary>
        /// CnC decrypts this field with Decrypt_ClientHeader before it reads tran_type or
        /// data_size.
        /// </summary>
        public cheader chdr;
        public int srv_trno;        // < 0: error number
        public int send_count;      // 1: duplicate copy
    }

    public enum MSG_TYPE : ushort
    {
        /// <summary>
        /// The other members take their values from the transaction codes, so a cast between
        /// MSG_TYPE and a tran_type value keeps the number.
        /// </summary>
        MSG_SALE_REC_BILL = 1,      // sub-type inside a MSG_BUY request: reprint the last bill
        MSG_BUY = SALETRAN,
        MSG_CANCEL = TICKET_CANCEL,
        MSG_CRUPWIN = CRWINNING2
    }

    //SALETRAN request: sale_header, then per draw time sale_details1 and its records
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_header
    {
        /// <summary>
        /// Pack = 4 aligns fields wider than a byte on at most 4-byte boundaries. The server must
        /// use the same layout, so field order and types here cannot change on one side alone.
        /// </summary>
        public uint oletid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] date;         // Globals.b_date
        public byte isavail;
        public byte istimer;
        public short ndetl;         // no of sale_details1 blocks
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_details3
    {
        public byte nballs;         // no of sale_details4 that follow
        /// <summary>
        /// Because of Pack = 4, qty starts at offset 4, leaving three padding bytes after nballs.
        /// </summary>
        public int qty;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_details4
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] no1;          // "NN  "
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_details5
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] slno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U4)]
        public byte[] no;
        /// <summary>
        /// One record for a bet: serial number, an 8-byte number field and the quantity.
        /// </summary>
        public int qty;
    }

    //SALETRAN reply: sale_result_header, then per draw time sale_result_header1 and its records
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_result_header
    {
        public short ndetl;         // no of sale_result_header1 blocks
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] date;         // Globals.b_date
        /// <summary>
        /// With Pack = 4 the double is aligned to 4 bytes rather than 8.
        /// </summary>
        public double tranamt;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_result_header1
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        public byte[] lt_code;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U4)]
        public byte[] dr_time;      //hhmmss
        /// <summary>
        /// A reader walks the reply by counts: each header1 block is followed by sale_ndetl detail
        /// records.
        /// </summary>
        public short sale_ndetl;    // no of sale_result_detail
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_result_detail
    {
        public int qty;             // < 0: error number of this bet
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] match_pattern;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] slno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U4)]
        public byte[] fno;
        public short ndetl;         // no of sale_result_detail2 that follow
        /// <summary>
        /// Each detail carries its own server transaction number, separate from the header's
        /// srv_trno.
        /// </summary>
        public int srv_trno;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct sale_result_detail2
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] slno;
    }

    //BROADCAST_RESULT: broadcast_reshdr, then ndetl records with the fields of Globals.krdb_getResults
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ser_drresult_dtls
    {
        /// <summary>
        /// Fixed-width byte fields for a result record: slno and res_no and t_no use 4 bytes each,
        /// prize_no uses 2.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] slno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U4)]
        public byte[] prize_no;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] res_no;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        public byte[] t_no;
    }
    #endregion
}
