/*
 * Runs a blocking request/reply client for a TCP server from a Unity component and unpacks the
 * replies into the shared Globals state. ConnectToKRDB first calls CnC to open the socket and read
 * a welcome frame, and sends a login frame only when that text matches
 * Globals.Welcome_String_Local. Each query method then builds a payload that starts with a
 * two-byte selection code and hands it to Get_USRRCD, which sends it through WriteData as a
 * KRDB_TRAN frame and collects the reply through ReadData into Globals.DataBytes. The parsers read
 * little-endian 16-bit codes at fixed offsets and marshal packed structs from the reply. Frames in
 * both directions carry a four-byte key in their header, and the other header bytes and the
 * payload are offset by its bytes modulo 256. Methods that index Globals.GameList by
 * Globals.CurrentGameNumber need Get_Games to have filled that list first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

using Kimaya;
using System.Linq;
/// <summary>
/// Holds one connection at a time in clientSocket and krdbStream; every call is synchronous and
/// blocks the calling thread while waiting for the server, so a query returns only after its whole
/// reply has been read.
/// </summary>
public class KRDB : MonoBehaviour {
	public enum KRDB_USERTYPE { PLAYER, DEALER }

	private int		KRDBPort;
	////......... Server Operation calls from client
	private	ushort		KRDB_LOGIN         =	1,			KRDB_CD_DB      =   2,
						KRDB_INIT_DB       =	3,			KRDB_DEL_DB     =   4,	
						KRDB_REOPEN        =	5,			KRDB_OPEN       =   6,
						KRDB_DBPATH        =	7,			KRDB_INSERT     =   8,
						KRDB_FIND          =	9,			KRDB_VERIFY     =   10,
						KRDB_FIRST         =	11,			KRDB_LAST       =   12,
						KRDB_NEXT          =	13,			KRDB_PREV       =   14,
						KRDB_ABOVE         =	15,			KRDB_BELOW      =   16,
						KRDB_GETGE         =	17,			KRDB_GETLE      =   18,
						KRDB_UPDATE        =	19,			KRDB_ERASE      =   20,
						KRDB_CURRENT       =	21,			KRDB_FSEQ       =   22,
						KRDB_SEQ           =	23,			KRDB_PSEQ       =   24,
						KRDB_LSEQ		   =	25,			KRDB_ACTDB      =   26,     
						KRDB_INACTDB       =	27,			KRDB_FLUSHDB    =   28,
						KRDB_DBCLS         =	29,			KRDB_DBFCLS     =   30,
						KRDB_INIT_ONKEY    =	31,			KRDB_RELATE     =   32,
						KRDB_UNRELATE      =	33,			KRDB_OPENREL    =   34,
						SMRCDS_UNREL	   =	35,			RMRCDS_UNREL	=	36,
						KRDB_SUNREL        =	37,			KRDB_RUNREL     =   38,
						KRDB_DIRECT		   =	39,			KRDB_INDEX		=	40,
						KRDB_CREATE		   =	41,			KRDB_UNLINK		=	42, 
						KRDB_ISOPEN		   =	43,			KRDB_PRSCURR	=	44,
						KRDB_RSETCURR      =	45,			KRDB_GETPOS		=	46,
						KRDB_SETPOS		   =	47,			KRDB_FIRSTEXT	=	48,
						KRDB_LASTEXT	   =	49,			KRDB_NEXTEXT	=	50,
						KRDB_PREVEXT	   =	51,			KRDB_INCLUDEEXT	=	52,
						KRDB_ABOVEEXT	   =	53,			KRDB_INCBELEXT	=	54,
						KRDB_BELOWEXT	   =	55,			KRDB_TRAN		=	56,
						KRDB_OPEN_FL	   =	57,			KRDB_REOPEN_FL	=	58,
						KRDB_NONEREQ	   =	59,			KRDB_GETPOSBYKEY=	60,
						KRDB_SETPOSFOR     =    61;	


	private ushort		RD_CONFAIL		   =  100,		RD_INVDBPATH    =	101,  
						RD_INVDBPTR		   =  102,		RD_INVUSER		=	103,
						RD_INVTIME		   =  104,		RD_INVPW		=	105;
	/******************************************************
	Database Operation Codes
	*******************************************************/

	private	const	int			BUFFSIZE = 1024;

	private	ushort		KRDB_SELECT	=	200;			

	/// <summary>
	/// Selection codes placed in the first two bytes of each KRDB_TRAN payload; the reply layout
	/// depends on which one is sent, and each query method below parses the layout for its own
	/// code.
	/// </summary>
	private ushort		INIT_KRDB		   =	1,			GET_BALANCE		=	2,
						GET_GAME		   =	3,			GET_BET_STATUS	=	4,
						GET_PLAYER_LEVEL   =	5,			GET_LEVEL_LIMIT	=	6,
						GET_SALE		   =	7,			DAEMON_LOAD_ALLTYPE	=	8,
						GET_LOTTERY		   =	9,			GET_RESULTS		=	10,
						GET_WINNING		   =	11,			GET_SCHEME		=	12;

	/// <summary>
	/// Outgoing frame: header followed by payload. Only the header is marshalled; Encrypt_ClintBF
	/// reads buffer directly, so buffer may be shorter than BUFFSIZE, or null when hdr.len is 0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct krdb_client_bf
	{
		public krdb_hdr			hdr;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = BUFFSIZE, ArraySubType = UnmanagedType.U4)]
		public byte[]           buffer;
	}

	/// <summary>
	/// Frame header used in both directions. With 4-byte packing, encrypt lies after the other
	/// fields and their padding at offset 8, so the encode and decode routines treat the first 8
	/// bytes as offset by the key and the last four bytes as the plain key.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct krdb_hdr
	{
		public ushort		tran_type;			// communication tran code between client krdb & server krdb
		public ushort		len;				// length of record structure buffer
		public byte			iscontinue;			// more request remaining to be sent/more reply set waitinbg
		public int			encrypt;			// encryption calculated on current time of client
	}
	/// <summary>
	/// Created by CnC and reused by every later exchange; KRDBDisconnect closes it.
	/// </summary>
	private System.Net.Sockets.TcpClient 	clientSocket;
	private System.Net.Sockets.NetworkStream krdbStream ;
	/// <summary>
	/// Set by WriteData when a send throws and checked by ReadData, so a failed send is reported as
	/// a failed read instead of waiting for a reply that was never requested.
	/// </summary>
	private bool writeFailed = false;

	#region Krdb Response Struct

	/// <summary>
	/// One menu record in the Init reply: a fixed-width name followed by the count of
	/// krdb_menu_item records that come right after it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct krdb_menu
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30, ArraySubType = UnmanagedType.U4)]
		public byte[] menu_name;
		public short nDetail;
	};

	/// <summary>
	/// One game entry under a menu; its lt_code bytes are later sent back by Get_Games.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct krdb_menu_item
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
		public byte[]	lt_code;
		public byte		lt_type;
		public byte		dr_type;
		public byte		isrolling;
		public short	totalno;
		public short	combination;
	};

	#endregion

	#region Krdb Winning Result
	/// <summary>
	/// Leads the GET_WINNING reply and gives how many krdb_winnig_result_detail records follow.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct krdb_winnig_result_header
	{
		public short nDetail;
	};

	/// <summary>
	/// Each record's winning is added into the total returned by GetGameWinning.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct krdb_winnig_result_detail
	{
		public uint srv_trno;
		public double winning;
	};
	#endregion

	/// <summary>
	/// Set to the component instance when Unity calls Start, so it stays null until then; if
	/// several instances start, the last one is kept.
	/// </summary>
	public	static	KRDB				objKrdb         =   null;

	private	string						ServerIP		=	string.Empty;

	/// <summary>
	/// Scratch copy of the current game's lt_type text, overwritten by several query methods before
	/// they branch on it.
	/// </summary>
	string 								lttype			=	string.Empty;


	void Start()
	{
		objKrdb = this;
	}

	#region Connect and Disconnect to server
	/// <summary>
	/// Returns true only when the server's welcome text equals the local one and ReadData accepts
	/// the login reply; otherwise false, with the error text in Globals.Server_Error when the
	/// connect or the read threw.
	/// </summary>
	public bool ConnectToKRDB()
	{
		// Wait for Welcome string to Check Server alive and Ready to send Player Level Data
			CnC();
		#region Login with New Structure
		if (Globals.Welcome_String_Server == Globals.Welcome_String_Local)
		{
			// sending krdb first message 
			int		i = 0,	ptr = 0;
			// Fixed 60-byte login payload: the ASCII marker bytes, a 4-byte time value, the marker
			// bytes again, the marshalled login_str, then a 2-byte value of 1. Unused tail bytes
			// stay zero and all 60 bytes are sent.
			byte[]	first_message	=	new byte[60];
			byte[] strbytes         =   System.Text.Encoding.ASCII.GetBytes("Kimaya");
			for (i = 0; i < strbytes.Length; i++)
			{
				first_message[ptr]	=	strbytes[i];
				ptr++;
			}

			// Unix-epoch seconds by the server clock from Globals.GetServerTime, truncated to int;
			// this value goes into the payload, while WriteData puts the local UTC clock into the
			// frame header.
			TimeSpan ts                 = Globals.GetServerTime() - new DateTime(1970, 1, 1);

			int encrypt_time_offset     = (int)(ts.TotalSeconds);

			byte[] timeBytes            = BitConverter.GetBytes(encrypt_time_offset);
			
			for (i = 0; i < timeBytes.Length; i++)
			{
				first_message[ptr]	=	timeBytes[i];
				ptr++;
			}

			for (i = 0; i < strbytes.Length; i++)
			{
				first_message[ptr]	=	strbytes[i];
				ptr++;
			}

			// The outlet id comes from Globals.machine; the remaining fields are fixed-width byte
			// arrays filled below.
			Globals.login_str	login		=	new Globals.login_str();
			login.outlet_id					=	Globals.machine;

			login.usr_id					 =  new byte[15];

			byte[] usrbytes = System.Text.Encoding.ASCII.GetBytes(Globals.UserName);
			// A name of up to 15 ASCII bytes is copied and right-padded with spaces, e.g. a 4-byte
			// name gets 11 spaces; a longer name leaves usr_id as 15 zero bytes.
			if (usrbytes.Length <= 15)
			{
				for (i = 0; i < usrbytes.Length; i++)
				{
					login.usr_id[i] = usrbytes[i];
				}
				for (; i < 15; i++)
				{
					login.usr_id[i] = Convert.ToByte(' ');
				}
			}
			login.usr_pw = new byte[8];
			usrbytes = System.Text.Encoding.ASCII.GetBytes(Globals.UserPassword);
			// The password is padded to 8 bytes with the character '0', not with zero bytes, e.g.
			// 5 characters become those 5 plus three '0' characters; a password longer than 8
			// bytes leaves usr_pw as 8 zero bytes.
			if (usrbytes.Length <= 8)
			{
				for (i = 0; i < usrbytes.Length; i++)
				{
					login.usr_pw[i] = usrbytes[i];
				}
				for (; i < 8; i++)
				{
					login.usr_pw[i] = Convert.ToByte('0');
				}
			}
			// The hardware address field is sent as 12 zero bytes.
			login.hwadr					 =  Enumerable.Repeat((byte)0x0, 12).ToArray();

			if (Globals.isMobile)
			{
				login.Login_Type = (byte)'A';
			}
			else
			{
				login.Login_Type = (byte)'E';
			}
			// The struct is copied with its marshalled layout after the 16 bytes already written,
			// so it must be at most 42 bytes to leave room for the trailing 2 bytes in the 60-byte
			// buffer.
			byte[] len_binary		=	StructureToByteArray(login);
			for (int j = 0; j < len_binary.Length; j++)
			{
				first_message[ptr]	=	len_binary[j];
				ptr++;
			}

			// A 2-byte value of 1 closes the payload.
			short tran_sel			=	1;
			byte[] bytearray		=	BitConverter.GetBytes(tran_sel);
			
			for (i = 0; i < bytearray.Length; i++)
			{
				first_message[ptr]	=	bytearray[i];
				ptr++;
			}
			// Sent as KRDB_LOGIN so that ReadData checks the reply's leading return code instead
			// of storing the reply in Globals.DataBytes.
			WriteData(first_message,(ushort)first_message.Length, KRDB_LOGIN);
			return ReadData();
		}
		#endregion
		return false;
	}
	#endregion

	#region CnC
	/// <summary>
	/// Opens a new TcpClient to Globals.IP and Globals.KRDBPort and reads one framed welcome
	/// message. Any exception is logged and copied to Globals.Server_Error instead of being thrown,
	/// so the caller learns of failure only through the welcome comparison.
	/// </summary>
	private void CnC()
	{
		try
		{
			clientSocket = new System.Net.Sockets.TcpClient();
			// 4096 bytes; the local read buffer below is sized from this value.
			clientSocket.ReceiveBufferSize = 1024 * 4;
			clientSocket.Connect(Globals.IP, Globals.KRDBPort);
			krdbStream = clientSocket.GetStream();
			krdb_hdr	hdr = new krdb_hdr();
			if (krdbStream.CanRead)
			{

				byte[] readBuf = new byte[clientSocket.ReceiveBufferSize];
				while (!krdbStream.DataAvailable) ;

				// After the spin-wait above, the header is read with one Read call, then decoded
				// and marshalled again to get the plain tran_type and len.
				int nRead = krdbStream.Read(readBuf, 0, Marshal.SizeOf(hdr));
				hdr = ByteArrayToStructure<krdb_hdr>(readBuf);
				// Decrypt_ClientHeader returns a BUFFSIZE array holding the decoded header, and
				// that array is reused as the receive buffer for the payload.
				readBuf = Decrypt_ClientHeader(hdr);
				hdr = ByteArrayToStructure<krdb_hdr>(readBuf);
				if (hdr.len != 0)
				{
					while (!krdbStream.DataAvailable) ;
					nRead = 0;
					// Loops until hdr.len payload bytes have arrived, because one Read can return
					// fewer; a zero-byte read means the peer closed and ends the connect through
					// the catch below.
					while (nRead < hdr.len)
					{
						int n = krdbStream.Read(readBuf, nRead, hdr.len - nRead);
						if (n <= 0)
							throw new System.IO.IOException("Connection closed");
						nRead += n;
					}
					readBuf = Decrypt_DataBuffer(hdr, readBuf);
				}

				// Copies exactly as many payload bytes as the local welcome string has characters,
				// one byte per char, so a longer server text is cut to that length.
				char[]	tempStr = new char[Globals.Welcome_String_Local.Length];
				for (int i = 0 ; i < Globals.Welcome_String_Local.Length ; i++)
					tempStr[i] = Convert.ToChar(readBuf[i]);
				Globals.Welcome_String_Server = new string(tempStr);
			}
			else
			{
				// When the stream cannot be read, the socket is closed and Welcome_String_Server
				// keeps its earlier value.
				clientSocket.Close();
				krdbStream.Close();
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			Globals.Server_Error = e.Message;
		}
	}

	#endregion

	#region Krdb API's

	/// <summary>
	/// Sends INIT_KRDB, appends the returned menus to Globals.MenuItems and stores the balance
	/// figures; returns the balance rounded by Globals.get2Decimal, or 0.0 when the exchange fails
	/// or the second return code is non-zero.
	/// </summary>
	public double Init()
	{
		double balance = 0;
		int i = 0, offset = 0, loop = 0;
		byte[] len		=	new byte[2];
		ushort selection	= INIT_KRDB;
		byte[]	tranType		=	BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop]	=	tranType[i];
			loop++;
		}
		Byte[] binary	= Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return 0.0;

		// Here the leading 16-bit little-endian value counts the menus instead of giving a status:
		// bytes 0x03 0x00 mean three krdb_menu records follow.
		short retcode	=	(short)(binary[0] + (binary[1] << 8));
		offset			=	2;
		if (retcode != 0)
		{
			#region Init Menu Structure
			for (loop = 0; loop < retcode; loop++)
			{
				krdb_menu		menu_hdr	=	new krdb_menu();
				// Skip(offset).ToArray() copies the tail so the record is marshalled from its
				// start; offset then advances by the marshalled size.
				menu_hdr		=	ByteArrayToStructure<krdb_menu>(binary.Skip(offset).ToArray());
				offset			+=	Marshal.SizeOf(menu_hdr);
				krdb_menu_item	menu_dtl;
				Globals.game_menu		menu_items	=	new Globals.game_menu();
				menu_items.menu_name				=	Encoding.ASCII.GetString(menu_hdr.menu_name);
				// The name is a fixed-width field, so padding spaces around it are trimmed.
				menu_items.menu_name				=	menu_items.menu_name.Trim();
				menu_items.menuitems				=	new List<Globals.game_menu_item>();
				for (i = 0; i < menu_hdr.nDetail; i++)
				{
					menu_dtl = new krdb_menu_item();
					menu_dtl = ByteArrayToStructure<krdb_menu_item>(binary.Skip(offset).ToArray());
					offset += Marshal.SizeOf(menu_dtl);

					Globals.game_menu_item	item			=	new Globals.game_menu_item();
					item.lt_code							=	menu_dtl.lt_code;
					item.lt_type							=	menu_dtl.lt_type;
					item.dr_type							=	menu_dtl.dr_type;
					item.isrolling							=	menu_dtl.isrolling;
					item.totalno							=	menu_dtl.totalno;
					item.combination						=	menu_dtl.combination;
					menu_items.menuitems.Add(item);
				}
				// Menus are appended and nothing here clears Globals.MenuItems, so each call adds
				// its menus to those already there.
				Globals.MenuItems.Add(menu_items);
			}
			#endregion
		}

		// A second 16-bit code follows the last menu record; 0 means two doubles come next, the
		// balance and then the maximum debit.
		var retcode1		=	(short)(binary[offset] + (binary[offset + 1] << 8));
		offset += 2;
		if (retcode1 == 0)
		{
			balance = BitConverter.ToDouble(binary, offset);

			// Formatting and parsing rounds to two decimals, e.g. 125.456 becomes 125.46.
			string tempBalance = string.Format("{0:0.00}", balance);
			Globals.UserMoney   = double.Parse(tempBalance);          // Adjusting Decimals
			Globals.MaxDebitBalance = BitConverter.ToDouble(binary, (offset + Marshal.SizeOf(balance)));

			// tran_bal is the maximum debit minus the rounded balance, e.g. 500.00 - 125.46 =
			// 374.54.
			tempBalance = string.Format("{0:0.00}", (Globals.MaxDebitBalance - Globals.UserMoney));
			Globals.tran_bal = double.Parse(tempBalance);
		}
		else
		{
			balance = 0.0;
		}
		return Globals.get2Decimal(balance);
	}
	#region Get Balance

	/// <summary>
	/// Returns the double at offset 2 when the reply's 16-bit code is 0, and 0.0 on a non-zero code
	/// or a failed exchange, so a zero balance and a failure give the same result.
	/// </summary>
	public double Get_Balance()
	{
		int i = 0, loop = 0;
		byte[] len = new byte[2];
		ushort selection = GET_BALANCE;
		byte[] tranType = BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop] = tranType[i];
			loop++;
		}
		Byte[] binary = Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return 0.0;

		short retcode = (short)(binary[0] + (binary[1] << 8));
		if (retcode == 0)
		{
			return BitConverter.ToDouble(binary, 2);
		}
		else
		{
			return 0.0;
		}
	}

	#endregion

	#region Get Games
	/// <summary>
	/// Requests game details for every item of one menu and rebuilds Globals.GameList and the
	/// draw-time arrays from the reply.
	/// </summary>
	public void Get_Games(Globals.game_menu obj)
	{
		int i = 0, loop = 0;
		int		ptr = 0;
		// The payload is built in a BUFFSIZE buffer but only the first ptr bytes are sent: 2
		// selection bytes, a 2-byte item count, then each item's lt_code; three items with 5-byte
		// codes give 2 + 2 + 15 = 19 bytes.
		byte[] len = new byte[BUFFSIZE];
		ushort selection	=	GET_GAME;
		byte[] tranType		=	BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[ptr] = tranType[i];
			ptr++;
		}

		byte[] lotterycount		=	BitConverter.GetBytes((short)obj.menuitems.Count);
		for(i = 0 ; i < lotterycount.Length ; i++)
		{
			len[ptr] = lotterycount[i];
			ptr++;
		}

		for (i = 0; i < obj.menuitems.Count; i++)
		{
			for (int j = 0; j < obj.menuitems[i].lt_code.Length; j++)
			{
				len[ptr] = obj.menuitems[i].lt_code[j];
				ptr++;
			}
		}

		Byte[] binary			= Get_USRRCD(len, (ushort)ptr);
		if (binary == null)
			return;
		var retcode = (short)(binary[0] + (binary[1] << 8));

		loop = 0;
		if (retcode == 0)
		{
			// Bytes 2-3 give the number of Globals.lottery records, which start at offset 4.
			short	nlotrtr	=	(short)(binary[2] + (binary[3] << 8));
			Globals.GameList		=	new Globals.lottery[nlotrtr];
			byte[]	struct_bin		=	new byte[Marshal.SizeOf(Globals.GameList[0])];
			ptr						=	4;
			// Each game gets room for 1240 six-byte draw times; a larger count throws
			// IndexOutOfRangeException at the copy below.
			Globals.DrawTimeArray3D = new byte[nlotrtr, 1240, 6];
			for (; loop < nlotrtr; loop++)
			{
				short nDetail		=	0;
				for (i = 0; i < Marshal.SizeOf(Globals.GameList[0]); i++)
				{
					struct_bin[i]	=	binary[ptr + i];
				}
				Globals.GameList[loop] = ByteArrayToStructure<Globals.lottery>(struct_bin);
				ptr						=	ptr + Marshal.SizeOf(Globals.GameList[0]);
				string lt_type			=   Encoding.UTF8.GetString(Globals.GameList[loop].dr_type);
				// Only games whose dr_type text contains "F" carry a draw-time block: a 16-bit
				// count then count × 6 bytes. Other games leave nDetail at 0, so nothing is copied
				// for them and ptr moves straight to the next record.
				if (lt_type.Contains("F"))
				{
					nDetail				=	(short)(binary[ptr] + (binary[ptr + 1] << 8));
					ptr					+=	2;
					// DrawTimeArray is replaced for each such game, so after the loop it holds the
					// last one's times, while DrawTimeArray3D keeps the times of every game.
					Globals.DrawTimeArray		=	new byte[nDetail, 6];
					for (int j = 0; j < nDetail; j++)
					{
						for (int k = 0; k < 6; k++)
						{
							Globals.DrawTimeArray[j, k] = binary[ptr];
							ptr++;
						}
					}
				}
				for (int j = 0; j < nDetail; j++)
				{
					for (int k = 0; k < 6; k++)
					{
						Globals.DrawTimeArray3D[loop, j, k] = Globals.DrawTimeArray[j, k];
					}
				}
			}
		}
	}
	#endregion

	#region Get Level Limit
	/// <summary>
	/// Requests the current game's level limits and fills Globals.NumberOfLevels and Globals.limit.
	/// </summary>
	public void Get_Level_Limit()
	{
		int i = 0, offset = 0, loop = 0;
		// 7-byte payload: 2 selection bytes, then all but the last byte of the current game's
		// lt_code, so that code may be at most 6 bytes long.
		byte[]  len		=   new byte[7];
		ushort  selection	=	GET_LEVEL_LIMIT;
		byte[]  tranType	=	BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop]		=	tranType[i];
			loop++;
		}
		for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1; i++)
		{
			len[loop]		=	Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
			loop++;
		}

		byte[]  binary 		=   Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return;

		var     retcode			=	(short)(binary[0] + (binary[1] << 8));
		int     ptr				=	0;
		// Reading starts at offset 4, after the 16-bit code and the level count.
		int     size			=	4;

		if (retcode == 0)
		{
			Globals.NumberOfLevels =   (short)(binary[2] + (binary[3] << 8));
			Globals.limit		 =   new Globals.olet_lmt[Globals.NumberOfLevels];

			byte[]  structbyte	=   new byte[7];

			// Each level holds 7 pairs of 7-byte texts, ld0 then ld1, so 98 bytes per level; with
			// 2 levels the data runs from byte 4 through byte 199. The texts are decoded as UTF-8
			// without trimming.
			for (i = 0; i < Globals.NumberOfLevels; i++)
			{
				Globals.limit[i].ld0	=	new string[7];
				Globals.limit[i].ld1	=	new string[7];

				for (ptr = 0; ptr < 7; ptr++)
				{
					for (offset = 0; offset < 7; offset++)
					{
						structbyte[offset] = binary[size];
						size++;
					}

					Globals.limit[i].ld0[ptr] = Encoding.UTF8.GetString(structbyte);
					for (offset = 0; offset < 7; offset++)
					{
						structbyte[offset] = binary[size];
						size++;
					}
					Globals.limit[i].ld1[ptr] = Encoding.UTF8.GetString(structbyte);
				}
			}
		}
		else
		{
			Debug.Log("There is no Limit");
		}
	}
	#endregion

	#region Get Payout Scheme
	/// <summary>
	/// Fetches the current game's payout scheme, a krdb_win_struct_hdr with mrp and ndetail
	/// followed by ndetail krdb_win_struct_detail records, and maps it into Globals fields by game
	/// type. Branches are tested in order and only the first whose letter or code appears in
	/// lt_type runs, so a type text containing several of them is handled by the earliest.
	/// </summary>
	public void Get_Payout_Scheme()
	{
		int	i		=	0, offset = 0, loop = 0;
		// Same 7-byte request shape as Get_Level_Limit.
		byte[] len  =   new byte[7];
		ushort selection = GET_SCHEME;
		byte[] tranType = BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop] = tranType[i];
			loop++;
		}
		for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1; i++)
		{
			len[loop] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
			loop++;
		}

		Byte[] binary =   Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return;
		// The header is read from offset 0 and the detail records follow it back to back.
		Globals.krdb_win_struct_hdr hdr = ByteArrayToStructure<Globals.krdb_win_struct_hdr>(binary);
		offset = offset + Marshal.SizeOf(hdr);
		lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);

		if (lttype.Contains("R"))
		{
			Globals.RouletteMrp = (float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail = new Globals.krdb_win_struct_detail();
				detail    =   ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset =    offset + Marshal.SizeOf(detail);

				// Record order depends on the button layout: with TOTAL_BUTTONS_WITH_X8 records
				// 0-7 fill eight pays including RQuintuple, and with TOTAL_BUTTONS_WITHOUT_X8
				// records 0-6 fill seven, leaving RQuintuple as it was. Any other button count
				// leaves all of them unchanged, and extra records are read but ignored.
				if(Globals.NumberOfButtons == Globals.TOTAL_BUTTONS_WITH_X8)
				{
					switch (i)
					{
	                    case 0:
	                       Globals.ROctoDecuplePay = (float)detail.win_amt;
	                        break;
	                    case 1:
	                        Globals.RDuoDecuplePay = (float)detail.win_amt;
	                        break;
	                    case 2:
	                        Globals.RHextuplePay = (float)detail.win_amt;
	                        break;
	                    case 3:
	                        Globals.RQuintuple = (float)detail.win_amt;
	                        break;
	                    case 4:
	                        Globals.RQuadruplePay = (float)detail.win_amt;
	                        break;
	                    case 5:
	                        Globals.RTriplePay = (float)detail.win_amt;
	                        break;
	                    case 6:
	                        Globals.RDoublePay = (float)detail.win_amt;
	                        break;
	                    case 7:
	                        Globals.RSinglePay = (float)detail.win_amt;
	                        break;
	                    default:
							break;
					}
				}
				else if(Globals.NumberOfButtons == Globals.TOTAL_BUTTONS_WITHOUT_X8)
				{
					switch (i)
					{
	                    case 0:
	                       Globals.ROctoDecuplePay = (float)detail.win_amt;
	                        break;
	                    case 1:
	                        Globals.RDuoDecuplePay = (float)detail.win_amt;
	                        break;
	                    case 2:
	                        Globals.RHextuplePay = (float)detail.win_amt;
	                        break;
	                    case 3:
	                        Globals.RQuadruplePay = (float)detail.win_amt;
	                        break;
	                    case 4:
	                        Globals.RTriplePay = (float)detail.win_amt;
	                        break;
	                    case 5:
	                        Globals.RDoublePay = (float)detail.win_amt;
	                        break;
	                    case 6:
	                        Globals.RSinglePay = (float)detail.win_amt;
	                        break;
	                    default:
							break;
					}
				}
			}
		}
		else if (lttype.Contains(Globals.game_type.SINGLE3D) || lttype.Contains(Globals.game_type.SINGLE3DPACK) || lttype.Contains(Globals.game_type.TRIPLE3DPACK) || lttype.Contains(Globals.game_type.DOUBLE3DPACK))
		{
			// Any of the four listed game_type codes lands here; records 0, 1 and 2 set
			// TSinglePay, TDoublePay and TTriplePay, and later records are ignored.
			Globals.TripleMrp	=	(float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
				detail					=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset					=	offset + Marshal.SizeOf(detail);
				switch (i)
				{
					case 0:
						Globals.TSinglePay = (float)detail.win_amt;
						break;
					case 1:
						Globals.TDoublePay = (float)detail.win_amt;
						break;
					case 2:
						Globals.TTriplePay = (float)detail.win_amt;
						break;
					default:
						break;
				}
			}
		}
		else if (lttype.Contains(Globals.game_type.DOUBLE3D))
		{
			Globals.DoubleMrp = (float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail = new Globals.krdb_win_struct_detail();
				detail		=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset		=	offset + Marshal.SizeOf(detail);
				switch (i)
				{
					case 0:
						Globals.FSinglePay = (float)detail.win_amt;
						break;
					case 1:
						Globals.SSinglePay = (float)detail.win_amt;
						break;
					case 2:
						Globals.DoublePay = (float)detail.win_amt;
						break;
					default:
						break;
				}
			}
		}
		else if (lttype.Contains(Globals.game_type.KENO))
		{
			Globals.KenoMrp				=	(float)hdr.mrp;
			// Allocated anew on each call as KenoCount rows by 10 columns. Each record's nres and
			// nprizes are ASCII digit texts made zero-based, e.g. nres "3" and nprizes "2" store
			// win_amt at KenoPay[2, 1]. Text that is not a number throws FormatException, which is
			// not caught here.
			Globals.KenoPay	 =	new float[(int)Globals.KenoCount, 10];
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail = new Globals.krdb_win_struct_detail();
				detail			=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset			=   offset + Marshal.SizeOf(detail);
				int caughtno	=	Convert.ToInt32(Encoding.ASCII.GetString(detail.nprizes)) - 1;
				int nummatches	=	Convert.ToInt32(Encoding.ASCII.GetString(detail.nres)) - 1;
				Globals.KenoPay[nummatches, caughtno]  =   (float)detail.win_amt;
			}
		}
		else if (lttype.Contains(Globals.game_type.DERBY))
		{
			Globals.DerbyMrp			=	(float)hdr.mrp;
			// One pay per record, in record order.
			Globals.DerbyPay			=	new float[hdr.ndetail];
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
				detail		=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset		=	offset + Marshal.SizeOf(detail);
				Globals.DerbyPay[i]		=   (float)detail.win_amt;
			}
		}
		else if (lttype.Contains(Globals.game_type.BACCARAT))
		{

			// Player and banker pays start at 0 because records 8 and 9 are both added to each,
			// e.g. amounts 1.0 and 0.95 give 1.95 to both; record 9 alone is also kept in
			// B_BankerPayWintotal6. Records 0 and 1 are read but not stored.
			Globals.B_PlayerPay			=	0.0f;
			Globals.B_BankerPay			=	0.0f;
			Globals.BaccaratMrp			=	(float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
				detail		=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset		=	offset + Marshal.SizeOf(detail);
				switch (i)
				{
					case 8:
					case 9:
						Globals.B_PlayerPay		+=	(float)detail.win_amt;
						Globals.B_BankerPay		+=	(float)detail.win_amt;
						if (i == 9)
						{
							Globals.B_BankerPayWintotal6 = (float)detail.win_amt;
						}
						break;
					case 7:
						Globals.B_TiePay		=	(float)detail.win_amt;				// TP
						break;
					case 6:
						Globals.B_ADPlayerPay	=	(float)detail.win_amt;				// PAD
						break;
					case 5:
						Globals.B_ADBankerPay	=	(float)detail.win_amt;				// BAD
						break;
					case 4:
						Globals.B_PDPlayerPay		=	(float)detail.win_amt;				// PPD
						break;
					case 3:
						Globals.B_PDBankerPay		=	(float)detail.win_amt;				// BPD
						break;
					case 2:
						Globals.B_AD					=	(float)detail.win_amt;				// AD
						break;
					default:
						break;
				}
			}
		}
		else if (lttype.Contains(Globals.game_type.ANDARBAHAR))
		{
			// PAYOUT_SCHEMA is emptied and this branch adds no entries to it. AB_ABPay is reset
			// because records 4 and 5 are summed into it; record 5 alone is also kept as
			// AB_ABPay1stCard.
			Globals.PAYOUT_SCHEMA.Clear();
			Globals.AB_ABPay			=	0.0f;
			Globals.ABMrp				=	(float)hdr.mrp;
			Globals.GAME_MRP            =   (float)hdr.mrp;

			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
				detail		=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset		=	offset + Marshal.SizeOf(detail);

				switch (i)
				{
					case 0:
						Globals.AB_SixCardPay	=	(float)detail.win_amt;
						break;
					case 1:
						Globals.AB_ColorPay		=	(float)detail.win_amt;
						break;
					case 2:
						Globals.AB_CardTypePay	=	(float)detail.win_amt;
						break;
					case 3:
						Globals.AB_PCardPay		=	(float)detail.win_amt;
						break;
					case 4:
						Globals.AB_ABPay		+=	(float)detail.win_amt;
						break;
					case 5:
						Globals.AB_ABPay		+=	(float)detail.win_amt;
						Globals.AB_ABPay1stCard	=	(float)detail.win_amt;
						break;
					default:
						break;
				}
			}
		}
		else if (lttype.Contains("I"))
		{
			Globals.TDMrp		=	(float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
				detail		=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset		=	offset + Marshal.SizeOf(detail);
				// Records 0-15 map to the fields below; records 12 and 13 both write TD_SMEOPay,
				// so the later one's amount remains.
				switch (i)
				{
					case 0:
						Globals.TD_AnyOne_3Pay		=	(float)detail.win_amt;
						break;
					case 1:
						Globals.TD_AnyOne_2Pay		=	(float)detail.win_amt;
						break;
					case 2:
						Globals.TD_AnyOne_1Pay		=	(float)detail.win_amt;
						break;
					case 3:
						Globals.TD_Total_10_11Pay	=	(float)detail.win_amt;
						break;
					case 4:
						Globals.TD_Total_9_12Pay	=	(float)detail.win_amt;
						break;
					case 5:
						Globals.TD_Total_8_13Pay	=	(float)detail.win_amt;
						break;
					case 6:
						Globals.TD_Total_7_14Pay	=	(float)detail.win_amt;
						break;
					case 7:
						Globals.TD_Total_6_15Pay	=	(float)detail.win_amt;
						break;
					case 8:
						Globals.TD_Total_5_16Pay	=	(float)detail.win_amt;
						break;
					case 9:
						Globals.TD_Total_4_17Pay	=	(float)detail.win_amt;
						break;
					case 10:
						Globals.TD_2DicePay			=	(float)detail.win_amt;
						break;
					case 11:
						Globals.TD_ParDoublePay		=	(float)detail.win_amt;
						break;
					case 12:
					case 13:
						Globals.TD_SMEOPay			=	(float)detail.win_amt;
						break;
					case 14:
						Globals.TD_AnyTrioPay		=	(float)detail.win_amt;
						break;
					case 15:
						Globals.TD_ParTrioPay		=	(float)detail.win_amt;
						break;
					default:						
						break;
				}
			}
		}
		else if (lttype.Contains("M"))
		{
			Globals.MatkaMrp		=	(float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
				detail				=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset				=	offset + Marshal.SizeOf(detail);
				switch (i)
				{
					case 0:
						Globals.MTK_AkdaPay		=	(float)detail.win_amt;
						break;
					case 1:
						Globals.MTK_SPPay		=	(float)detail.win_amt;
						break;
					case 2:
						Globals.MTK_DPPay		=	(float)detail.win_amt;
						break;
					case 3:
						Globals.MTK_TriplePay	=	(float)detail.win_amt;
						break;
					default:
						break;
				}
			}
		}
		else if (lttype.Contains("O") || lttype.Contains("A"))
		{
			// Only record 0 is stored, as SinglePay and as PAYOUT_SCHEMA entry 0; the other
			// records are read only to advance offset, and each pass logs hdr.ndetail.
			Globals.PAYOUT_SCHEMA.Clear();
			Globals.SingleMrp			=	(float)hdr.mrp;
			Globals.GAME_MRP            =   (float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail =	new Globals.krdb_win_struct_detail();
				detail		=	ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset		=	offset + Marshal.SizeOf(detail);
				Debug.Log("hdr.ndetail"+ hdr.ndetail);
				if (i == 0)
				{
					Globals.SinglePay		=	(float)detail.win_amt;
					Globals.PAYOUT_SCHEMA.Add(0,(float)detail.win_amt);
				}
			}
		}
		else if(lttype.Contains("X"))
		{
			// Globals.prize is rebuilt from all detail records in reply order.
			Globals.prize.Clear();
			Globals.scratchMrp = (float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				Globals.krdb_win_struct_detail detail = new Globals.krdb_win_struct_detail();
				detail    =   ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset =    offset + Marshal.SizeOf(detail);
				Globals.prize.Add(detail);
			}
		}
	}
	/// <summary>
	/// Requests a named game's scheme and returns its records as a list, leaving Globals.prize
	/// untouched. Records are parsed only when the current game's lt_type, not the requested
	/// code's, contains "X"; otherwise the list comes back empty.
	/// </summary>
	public List<Globals.krdb_win_struct_detail> Get_Payout_Scheme(string lt_code)
	{
		List<Globals.krdb_win_struct_detail> winList	= new List<Globals.krdb_win_struct_detail>();
		int			i = 0, offset = 0, loop = 0;
		// 7-byte payload: 2 selection bytes then the ASCII code; a code longer than 5 bytes makes
		// Array.Copy throw ArgumentException, and a shorter one leaves trailing zero bytes.
		byte[]		byteArray = new byte[7];

		ushort		selection = GET_SCHEME;
		byte[]		tranType = BitConverter.GetBytes(selection);
		Array.Copy(tranType, 0, byteArray, loop, tranType.Length);
		loop += tranType.Length;

		byte[]		strbytes = Encoding.ASCII.GetBytes(lt_code);
		Array.Copy(strbytes, 0, byteArray, loop, strbytes.Length);
		loop += strbytes.Length;

		byte[]		binary = Get_USRRCD(byteArray, (ushort)byteArray.Length);
		if (binary == null)
			return winList;
		Globals.krdb_win_struct_hdr	hdr = ByteArrayToStructure<Globals.krdb_win_struct_hdr>(binary);
		Globals.krdb_win_struct_detail detail	=	new Globals.krdb_win_struct_detail();
		offset		+=	Marshal.SizeOf(hdr);
		lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		if (lttype.Contains("X"))
		{
			winList.Clear();
			// scratchMrp is still updated from the header.
			Globals.scratchMrp = (float)hdr.mrp;
			for (i = 0; i < hdr.ndetail; i++)
			{
				detail    =   ByteArrayToStructure<Globals.krdb_win_struct_detail>(binary.Skip(offset).ToArray());
				offset =    offset + Marshal.SizeOf(detail);
				winList.Add(detail);
			}
		}
		return winList;
	}

	#endregion

	#region Get Bet Status
	/// <summary>
	/// Returns true only when the exchange succeeds and the reply's 16-bit code is 0.
	/// </summary>
	public bool Get_Bet_Status()
	{
		int i = 0, offset = 0, loop = 0;
		// 12-byte payload: 2 selection bytes, then the current game's whole lt_code, unlike the
		// requests that drop its last byte; unused bytes stay zero.
		byte[]  len =   new byte[12];
		ushort  selection = GET_BET_STATUS;
		byte[]  tranType = BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop] = tranType[i];
			loop++;
		}
		for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length; i++)
		{
			len[loop] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
			loop++;
		}

		Byte[]  binary = Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return false;
		var retcode = (short)(binary[0] + (binary[1] << 8));
		if(retcode != 0)
			return false;
		return true;
	}
	#endregion

	#region Get Player Level
	/// <summary>
	/// Sets Globals.currentGameLevel to -1 when the reply code is non-zero and to the parsed level
	/// for "R" or "T" game types; other types and a failed exchange leave it unchanged.
	/// </summary>
	public void Get_Player_Level()
	{
		int i = 0, offset = 0, loop = 0;
		// 8-byte payload: selection then the full lt_code.
		byte[] len = new byte[8];
		ushort selection = GET_PLAYER_LEVEL;
		byte[] tranType = BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop] = tranType[i];
			loop++;
		}
		for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length; i++)
		{
			len[loop] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
			loop++;
		}

		byte[]		binary	=	Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return;
		var retcode			=	(short)(binary[0] + (binary[1] << 8));
		int			ptr		=	0;
		int			size	=	2;
		if (retcode == 0)
		{
			// The level is two ASCII digits at offset 2, e.g. the text "03" gives level 3 through
			// Convert.ToInt16.
			byte[] structbyte = new byte[2];
			for (ptr = 0; ptr < 2; ptr++)
			{
				structbyte[ptr] = binary[size];
				size++;
			}
			string slevel = Encoding.UTF8.GetString(structbyte);
			lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
			if (lttype.Contains("R"))
			{
				Globals.currentGameLevel = Convert.ToInt16(slevel);
			}
			else if (lttype.Contains("T"))
			{
				Globals.currentGameLevel = Convert.ToInt16(slevel);
			}
		}
		else
		{
			Globals.currentGameLevel = -1;
		}
	}
	#endregion

	#region Get Sale
	/// <summary>
	/// Reads the current day's sale entries for the current game and, for "R" games only, stores
	/// them in RouletteManager.RouletteBets.
	/// </summary>
	public void Get_Sale()
	{
		int i = 0, offset = 0, loop = 0;
		// Payload: selection, lt_code without its last byte, then the marshalled Globals.b_date
		// for the server's current day.
		byte[] len = new byte[12];
		ushort selection = GET_SALE;
		byte[] tranType = BitConverter.GetBytes(selection);
		for (i = 0; i < tranType.Length; i++)
		{
			len[loop] = tranType[i];
			loop++;
		}
		for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1; i++)
		{
			len[loop] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
			loop++;
		}
		// sending krdb first message 
		Globals.b_date date		=	new Globals.b_date();
		date.day				=	Convert.ToByte(Globals.GetServerTime().Date.Day);
		date.month				=	Convert.ToByte(Globals.GetServerTime().Date.Month);
		date.year				=	(short)Globals.GetServerTime().Date.Year;
		byte[] datebyte 		=   new byte[Marshal.SizeOf(date)];
		datebyte				=	StructureToByteArray(date);
		for (i = 0; i < datebyte.Length; i++)
		{
			len[loop]			=	datebyte[i];
			loop++;
		}
		Byte[] binary			=	Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return;

		var retcode				=	(short)(binary[0] + (binary[1] << 8));
		int			ptr			=	2;

		// The 16-bit code counts the entries; each takes 11 bytes, a 4-byte number text and a
		// 7-byte amount text, both with spaces removed. E.g. "  12" and "    500" set
		// RouletteBets[12] = 500. For other game types ptr never moves and nothing is stored.
		if (retcode > 0)
		{
			for (i = 0; i < retcode; i++)
			{
				lttype = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
				if (lttype.Contains("R"))
				{
					string sno =Encoding.UTF8.GetString(binary.Skip(ptr).ToArray(), 0, 4);
					sno = sno.Replace(" ", string.Empty);
					ptr += 4;

                    string sno_value=Encoding.UTF8.GetString(binary.Skip(ptr).ToArray(), 0, 7);
					sno_value = sno_value.Replace(" ", string.Empty);
                    ptr += 7;

					RouletteManager.RouletteBets[Convert.ToInt32(sno)] = Convert.ToInt32(sno_value);
				}
			}
		}
	}
	#endregion

	#region Send NULL REQUEST TO KRDB
	/// <summary>
	/// Sends a header-only KRDB_NONEREQ frame with length 0 and a null payload and reads no reply;
	/// like every send, it resets NullRequest.krdbTimeOut.
	/// </summary>
	public void Send_Null_Request()
	{
		WriteData(null,0,KRDB_NONEREQ);
	}
	#endregion

	#region Get Results
	/// <summary>
	/// Fetches today's results for the current game and files them into the Globals result lists by
	/// game type. Only DrawResultList is cleared first; KenoResultList, BaccaratResultList and
	/// AB_ResultList keep their earlier entries.
	/// </summary>
	public void Get_Results()
	{
		int		i	=	0, offset = 0, loop = 0;

		// 11-byte payload: selection, lt_code without its last byte, and the marshalled server
		// date.
		byte[]	len		=	new byte[11];
		Globals.krdb_getResults			results;
		results = new Globals.krdb_getResults();
		Globals.keno_result				k_results;
		k_results = new Globals.keno_result();
		Globals.baccarat_result			bacc_results;
		bacc_results = new Globals.baccarat_result();
		Globals.ab_result				ab_results;
		ab_results = new Globals.ab_result();
		Globals.DrawResultList.Clear();


		ushort	selection		=	GET_RESULTS;
		byte[]	mytranType		=	BitConverter.GetBytes(selection);
		for (i = 0; i < mytranType.Length; i++)
		{
			len[loop]			=	mytranType[i];
			loop++;
		}
		for (i = 0; i < Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1; i++)
		{
			len[loop]			=	Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
			loop++;
		}
		// sending krdb first message 
		Globals.b_date date		=	new Globals.b_date();
		date.day				=	Convert.ToByte(Globals.GetServerTime().Date.Day);
		date.month				=	Convert.ToByte(Globals.GetServerTime().Month);
		date.year				=	(short)Globals.GetServerTime().Year;
		byte[] datebyte			=   new byte[Marshal.SizeOf(date)];
		datebyte				=	StructureToByteArray(date);
		for (i = 0; i < datebyte.Length; i++)
		{
			len[loop]			=	datebyte[i];
			loop++;
		}
		Byte[] binary			=	Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return;
		var retcode				=	(short)(binary[0] + (binary[1] << 8));

		// Result records start at offset 11, past the 16-bit count and the bytes that follow it.
		offset					=	11;

		if (retcode > 0)
		{
			int position	=	0;

			k_results					=	new Globals.keno_result();
			k_results.ResultArray		=	new int[20];

			bacc_results				=	new Globals.baccarat_result();
			bacc_results.ResultArray	=	new string[6];

			ab_results					=	new Globals.ab_result();
			ab_results.ResultArray		=	new string[1];

			// The count gives the number of krdb_getResults records. Branches use the current
			// game's lt_type and are checked for K, T and N in that order.
			for (i = 0; i < retcode; i++)
			{
				string types = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
                if (types.Contains("K"))
                {
					results = new Globals.krdb_getResults();
					results = ByteArrayToStructure<Globals.krdb_getResults>(binary.Skip(offset).ToArray());
					offset += Marshal.SizeOf(results);

					k_results.draw_time		=	results.draw_time;
					k_results.ResultArray[position]	=	Convert.ToInt32(Encoding.ASCII.GetString(results.slno));
					position++;
					// Keno results arrive as single numbers and are grouped 20 to a draw: every
					// 20th record adds one keno_result with the last draw_time seen. A trailing
					// group of fewer than 20 is dropped when the method returns.
					if (position == 20)
					{
						Globals.KenoResultList.Add(k_results);
						position		=	0;
						k_results						=	new Globals.keno_result();
						k_results.ResultArray			=	new int[20];
					}

                }
                else if (types.Contains("T"))
                {
					results = new Globals.krdb_getResults();
                    results = ByteArrayToStructure<Globals.krdb_getResults>(binary.Skip(offset).ToArray());
                    offset += Marshal.SizeOf(results);
					bacc_results.draw_time			=	results.draw_time;
					bacc_results.ResultArray[position]	=	Encoding.ASCII.GetString(results.slno);
					position++;
					// Baccarat results are grouped six text values per entry in the same way;
					// fewer than six at the end are not added.
					if (position == 6)
					{
						Globals.BaccaratResultList.Add(bacc_results);
						position					=	0;
						bacc_results								=	new Globals.baccarat_result();
						bacc_results.ResultArray					=	new string[6];
					}
				}
                else if (types.Contains("N"))
                {
					results = new Globals.krdb_getResults();
                    results = ByteArrayToStructure<Globals.krdb_getResults>(binary.Skip(offset).ToArray());
                    offset += Marshal.SizeOf(results);
					ab_results.draw_time			=	results.draw_time;
					ab_results.ResultArray[0]		=	Encoding.ASCII.GetString(results.slno);

					int total;
					// Each record is one entry, added only if no stored entry has the same
					// draw_time text, so repeated calls do not add the same draw twice.
					for (total = 0; total < Globals.AB_ResultList.Count; total++)
					{
						if (Encoding.ASCII.GetString(Globals.AB_ResultList[total].draw_time).CompareTo(Encoding.ASCII.GetString(results.draw_time)) == 0)
							break;
					}
					if (total == Globals.AB_ResultList.Count)
						Globals.AB_ResultList.Add(ab_results);
					position					=	0;
					ab_results									=	new Globals.ab_result();
					ab_results.ResultArray						=	new string[1];
				}
				else
				{
					results = new Globals.krdb_getResults();
					results = ByteArrayToStructure<Globals.krdb_getResults>(binary.Skip(offset).ToArray());
					int total;
					// Other game types store whole records in DrawResultList, skipping any whose
					// draw_time text is already present; offset advances whether or not the record
					// is added.
					for (total = 0; total < Globals.DrawResultList.Count; total++)
					{
						if (Encoding.ASCII.GetString(Globals.DrawResultList[total].draw_time).CompareTo(Encoding.ASCII.GetString(results.draw_time)) == 0)
							break;
					}
					if (total == Globals.DrawResultList.Count)
						Globals.DrawResultList.Add(results);
					offset = offset + Marshal.SizeOf(results);
				}

			}
		}
	}
	/// <summary>
	/// Requests results for a given lt_code and returns them as a new list instead of storing them;
	/// parsing happens only when the current game's lt_type contains "X", so other current types
	/// give an empty list.
	/// </summary>
	public List<Globals.krdb_getResults> Get_Results(string lt_code)
	{
		int i = 0, offset = 0, loop = 0;

		byte[] len = new byte[11];
		Globals.krdb_getResults results;
		List<Globals.krdb_getResults> drawresult	=	new List<Globals.krdb_getResults>();

		ushort selection = GET_RESULTS;
		byte[] mytranType = BitConverter.GetBytes(selection);
		Array.Copy(mytranType, len, mytranType.Length);
		loop += mytranType.Length;
		

		// The code is copied as ASCII after the selection; the code and the date together must fit
		// the 11-byte buffer, or Array.Copy throws ArgumentException.
		byte[] lotterycode = Encoding.ASCII.GetBytes(lt_code);
		Array.Copy(lotterycode, 0, len, loop, lotterycode.Length);
		loop += lotterycode.Length;

		Globals.b_date date		=	new Globals.b_date();
		date.day				=	Convert.ToByte(Globals.GetServerTime().Date.Day);
		date.month				=	Convert.ToByte(Globals.GetServerTime().Month);
		date.year				=	(short)Globals.GetServerTime().Year;
		byte[] datebyte			=   new byte[Marshal.SizeOf(date)];
		datebyte				=	StructureToByteArray(date);
		Array.Copy(datebyte,0, len, loop, datebyte.Length);
		loop					+=	datebyte.Length;
		Byte[] binary			=	Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return drawresult;
		var retcode				=	(short)(binary[0] + (binary[1] << 8));

		loop					=	11;
		if (retcode > 0)
		{
			for (i = 0; i < retcode; i++)
			{
				var types = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
				if (types.Contains("X"))
				{
					results = ByteArrayToStructure<Globals.krdb_getResults>(binary.Skip(loop).ToArray());
					drawresult.Add(results);
					loop += Marshal.SizeOf(results);
				}
			}
		}
		return drawresult;
	}
	#endregion

	#region Get Winning
	/// <summary>
	/// Sends GET_WINNING for one server transaction and returns the sum of the winning amounts in
	/// the reply, or 0.0 when the exchange fails; e.g. two detail records of 10.5 and 4.5 return
	/// 15.0.
	/// </summary>
	public double GetGameWinning(int serverTranNo)
	{
		int i = 0, offset = 0, loop = 0, size = 0;
		double winning = 0.0;
		byte[] len = new byte[8];
		ushort selection = GET_WINNING;
		byte[] mytranType = BitConverter.GetBytes(selection);
		for (i = 0; i < mytranType.Length; i++)
		{
			len[loop] = mytranType[i];
			loop++;
		}
		// Payload: 2 selection bytes, a 16-bit count fixed at 1, then the 4-byte transaction
		// number, filling all 8 bytes.
		short sno = 1;
		byte[] snoArray = BitConverter.GetBytes(sno);
		for (i = 0; i < snoArray.Length; i++)
		{
			len[loop] = snoArray[i];
			loop++;
		}
		byte[] serverTran = BitConverter.GetBytes(serverTranNo);
		for (i = 0; i < serverTran.Length; i++)
		{
			len[loop] = serverTran[i];
			loop++;
		}

		Byte[] binary			=	Get_USRRCD(len, (ushort)len.Length);
		if (binary == null)
			return winning;
		krdb_winnig_result_header		header			=	new krdb_winnig_result_header();
		krdb_winnig_result_detail		detail			=	new krdb_winnig_result_detail();
		header					=	ByteArrayToStructure<krdb_winnig_result_header>(binary);
		size					+=	Marshal.SizeOf(header);
		for (i = 0; i < header.nDetail; i++)
		{
			detail				=	ByteArrayToStructure<krdb_winnig_result_detail>(binary.Skip(size).ToArray());
			size				+=	Marshal.SizeOf(detail);
			winning				+=	detail.winning;
		}
		return winning;
	}
	#endregion
	#endregion

	/// <summary>
	/// Closes the socket and stream opened by CnC; called before any connect it throws
	/// NullReferenceException, because both fields are still null.
	/// </summary>
	public void KRDBDisconnect()
	{
		clientSocket.Close();
		krdbStream.Close();
	}

	#region Write / Read From Socket
	#region Write to Socket
	/// <summary>
	/// Frames and sends one message: a header with tran_type, len = size, iscontinue 0 and the
	/// current UTC Unix-epoch seconds as key, followed by size payload bytes. Failures are logged,
	/// stored in Globals.Server_Error and flagged in writeFailed instead of being thrown.
	/// </summary>
	private void WriteData(byte[] data, ushort size, ushort trantype)
	{
		writeFailed = false;
		// Every send resets NullRequest.krdbTimeOut to 0.
		NullRequest.krdbTimeOut = 0;	
		try
		{
			krdb_client_bf clientBuffer = new krdb_client_bf();
			clientBuffer.hdr.tran_type = trantype;
			clientBuffer.hdr.tran_type |= 0;
			clientBuffer.hdr.len = size;
			clientBuffer.hdr.iscontinue = 0;//Conn_Complete;

			TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1);
			int encrypt_time_offset = (int)(ts.TotalSeconds);

			clientBuffer.hdr.encrypt = encrypt_time_offset;
			clientBuffer.buffer = data;

			byte[] newBuffer = Encrypt_ClintBF(clientBuffer);
			// Writes the header size plus size bytes; Encrypt_ClintBF returns a longer array whose
			// extra tail is not sent.
			krdbStream.Write(newBuffer, 0, size + Marshal.SizeOf(clientBuffer.hdr));
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			Globals.Server_Error = e.Message;
			writeFailed = true;
		}
	}
	#endregion

	#region Read From Socket

    /// <summary>
    /// Reads reply frames until one arrives with iscontinue other than 1. For KRDB_LOGIN frames
    /// only the leading 16-bit return code is checked; other payloads are concatenated into
    /// Globals.DataBytes, the first replacing whatever was there. Returns false after a failed
    /// write, a non-zero login code or any exception.
    /// </summary>
    private bool ReadData()
	{
		if (writeFailed)
			return false;
		krdbStream = clientSocket.GetStream();
		krdb_hdr	hdr = new krdb_hdr();
		int i = 0;
		try
		{
			if (krdbStream.CanRead)
			{
				do
				{
					// The header is read in a loop until all its bytes are in, since one Read may
					// return fewer; a zero-byte read throws and ends in the catch below.
					byte[] readBuf = new byte[Marshal.SizeOf(hdr)];
					while (!krdbStream.DataAvailable) ;
					int nRead = 0;
					while (nRead < Marshal.SizeOf(hdr))
					{
						int n = krdbStream.Read(readBuf, nRead, Marshal.SizeOf(hdr) - nRead);
						if (n <= 0)
							throw new System.IO.IOException("Connection closed");
						nRead += n;
					}
					hdr = ByteArrayToStructure<krdb_hdr>(readBuf);
					readBuf = Decrypt_ClientHeader(hdr);
					hdr = ByteArrayToStructure<krdb_hdr>(readBuf);
					// A frame with len 0 adds nothing, but it can still carry iscontinue = 1 to
					// keep the loop going.
					readBuf = new byte[hdr.len];
					if (hdr.len != 0)
					{
						nRead = 0;
						while (nRead < hdr.len)
						{
							while (!krdbStream.DataAvailable) ;
							// Before each payload Read the loop spins until data is available.
							nRead += krdbStream.Read(readBuf, nRead, hdr.len - nRead);
						}
						readBuf = Decrypt_DataBuffer(hdr, readBuf);
						if (hdr.tran_type == KRDB_LOGIN)
						{
							var retCode =   (short)(readBuf[0] + (readBuf[1] << 8));
							if (retCode != 0)
							{
								Globals.Server_Error	=	"KRDB Connection Failed!!";
								return false;
							}
						}
						else
						{
							if (i == 0)
							{
								Globals.DataBytes	=	readBuf;
							}
							else
							{
								// Later frames are appended, e.g. payloads of 1000 and 300 bytes
								// leave a 1300-byte Globals.DataBytes.
								byte[] temp = new byte[Globals.DataBytes.Length + readBuf.Length];
								Globals.DataBytes.CopyTo(temp, 0);
								readBuf.CopyTo(temp, Globals.DataBytes.Length);
								Globals.DataBytes	=	new byte[temp.Length];
								Globals.DataBytes	=	temp;
							}
							i++;
						}
					}
				}
				while (hdr.iscontinue == 1);
			}
			else
			{
				clientSocket.Close();
				krdbStream.Close();
			}
		}
		catch (Exception e)
		{
			MonoBehaviour.print("Krdb ReadData Exception");
			Globals.Server_Error = e.Message;
			Debug.Log(e.StackTrace);
			return false;
		}
		return true;
	}
	#endregion
	#endregion

	/// <summary>
	/// Sends one KRDB_TRAN request and returns Globals.DataBytes itself, not a copy, so the array
	/// is the shared one that the next exchange replaces; returns null when the send or read fails,
	/// and its callers here all test for null before parsing.
	/// </summary>
	public byte[]	Get_USRRCD(byte[] buffer,ushort size)
	{
		WriteData(buffer,size,KRDB_TRAN);
		bool	retcode = ReadData();
		if (retcode)
		{
			return	Globals.DataBytes;
		}
		return	null;
	}
	#region Byte Array Marshalling
	/// <summary>
	/// Pins the array and marshals a struct_type from its first bytes, so the array must hold at
	/// least Marshal.SizeOf(struct_type) bytes; callers pass binary.Skip(offset).ToArray() to read
	/// at an offset.
	/// </summary>
	private struct_type ByteArrayToStructure<struct_type>(byte[] bytes)
	{
		GCHandle handle		=	GCHandle.Alloc(bytes, GCHandleType.Pinned);
		struct_type stuff	=	(struct_type)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(struct_type));
		handle.Free();
		return stuff;
	}

	/// <summary>
	/// Marshals obj through a temporary unmanaged block into a new array of Marshal.SizeOf(obj)
	/// bytes, giving the struct's wire layout with padding included.
	/// </summary>
	private byte[] StructureToByteArray(object obj)
	{
		int			len		=	Marshal.SizeOf(obj);
		byte[]		arr		=	new byte[len];
		IntPtr		ptr		=	Marshal.AllocHGlobal(len);
		Marshal.StructureToPtr(obj,ptr,true);
		Marshal.Copy(ptr,arr,0,len);
		Marshal.FreeHGlobal(ptr);
		return arr;
	}
	#endregion

	#region Cryptography
	/// <summary>
	/// Each header byte before encrypt, padding included, is added modulo 256 to key byte i % 4,
	/// the key being encrypt's four bytes in machine order; the key bytes follow unchanged, then
	/// payload byte j is added to key byte j % 4. E.g. key byte 0xF0 and data 0x20 give 0x10. The
	/// array is BUFFSIZE + len long, but only the header size plus len bytes are meaningful.
	/// </summary>
	public byte[] Encrypt_ClintBF(krdb_client_bf cltbf)
	{
		int         i, j, length1, len;
		byte[]      encbuf = new Byte[4];
		byte[]      retbuf;
		byte[]      udesbuf = BitConverter.GetBytes(cltbf.hdr.encrypt);
		encbuf = udesbuf;
		byte[]      secbuf = StructureToByteArray(cltbf.hdr);
		length1 = Marshal.SizeOf(cltbf.hdr) - Marshal.SizeOf(cltbf.hdr.encrypt);
		len = cltbf.hdr.len;
		retbuf = new byte[BUFFSIZE + len];

		for (i = 0; i < length1; i++)
			retbuf[i] = System.Convert.ToByte((System.Convert.ToInt32(encbuf[i % 4]) + System.Convert.ToInt32(secbuf[i])) % 256);
		retbuf[i++] = encbuf[0];
		retbuf[i++] = encbuf[1];
		retbuf[i++] = encbuf[2];
		retbuf[i++] = encbuf[3];

		for (j = 0; j < len; j++)
		{
			retbuf[i] = System.Convert.ToByte((System.Convert.ToInt32(encbuf[j % 4]) + System.Convert.ToInt32(cltbf.buffer[j])) % 256);
			i++;
		}
		return (retbuf);
	}

	/// <summary>
	///    DECRYPTION OF SERVER HEADER        
	/// </summary>
	/// <param name="c">Encrypted header structure</param>
	private byte[] Decrypt_ClientHeader(krdb_hdr c)
	{
		// Reverses the header step: each offset byte has its key byte subtracted modulo 256, e.g.
		// 0x10 with key byte 0xF0 gives 0x20, and both branches below yield that same difference.
		// The result is a BUFFSIZE array holding the plain header with the key copied back after
		// it, ready for ByteArrayToStructure; on an exception it returns null instead.
		int     i, length1;
		byte[]  encbuf  =   new byte[4];
		byte[]  retbuf  =   new byte[BUFFSIZE];
		byte[]  udesbuf =   BitConverter.GetBytes(c.encrypt);
		encbuf = udesbuf;

		byte[]  strbuf  =   StructureToByteArray(c);
		length1 = Marshal.SizeOf(c) - Marshal.SizeOf(c.encrypt);

		try
		{
			for (i = 0; i < length1; i++)
			{
				int	v1		=	Convert.ToInt32(strbuf[i]) - Convert.ToInt32(encbuf[i % 4]);
				int v2		=	(Convert.ToInt32(strbuf[i]) - Convert.ToInt32(encbuf[i % 4]) + 256);
				if (v2 > 255)
					v2 -= 256;
				if (v1 < 0)
					v1 += 256;
				retbuf[i] = (Convert.ToInt32(strbuf[i]) > (Convert.ToInt32(encbuf[i % 4])) ? Convert.ToByte(v2) : Convert.ToByte(v1));
			}
		}
		catch (Exception e)
		{
			Globals.Server_Error = e.Message;
			Debug.Log(e.StackTrace);
			return null;
		}
		retbuf[i++] = encbuf[0];
		retbuf[i++] = encbuf[1];
		retbuf[i++] = encbuf[2];
		retbuf[i++] = encbuf[3];
		return retbuf;
	}

	/// <summary>
	///    DECRYPTION OF PACKET DATA        
	/// </summary>
	/// <param name="c">Decrypted header of the packet</param>
	/// <param name="buffer">Encrypted packet data</param>
	private byte[] Decrypt_DataBuffer(krdb_hdr c, byte[] buffer)
	{
		// Subtracts key byte i % 4 from each of the first c.len payload bytes modulo 256, undoing
		// the payload step of Encrypt_ClintBF; c must be the already decoded header so that len
		// and encrypt are plain, and buffer must hold at least c.len bytes.
		int i;
		byte[] encbuf = new byte[4];
		byte[] retbuf = new byte[c.len];
		byte[] udesbuf = BitConverter.GetBytes(c.encrypt);
		encbuf = udesbuf;
		for (i = 0; i < c.len; i++)
		{
			int v1		=	(Convert.ToInt32(buffer[i]) - Convert.ToInt32(encbuf[i % 4]));
			int v2		=	(Convert.ToInt32(buffer[i]) - Convert.ToInt32(encbuf[i % 4]) + 256);
			if (v2 > 255)
				v2 -= 256;
			retbuf[i] = Convert.ToInt32(buffer[i]) < (Convert.ToInt32(encbuf[i % 4])) ? Convert.ToByte(v2) : Convert.ToByte(v1);
		}
		return retbuf;
	}
	#endregion
}
