/*
 * Runs the client side of a TCP session with the game server and builds several of its requests.
 * ConnectToServer first calls CnC, which opens the socket, reads and decrypts the welcome header
 * and payload, and takes from it the welcome text, server clock, time zone and version. Only when
 * that welcome text matches the local one does ConnectToServer send an encrypted LOGIN record and
 * parse the reply. The other request methods pack fixed-width byte arrays and hand them to
 * WriteData with a transaction code. The handlers read the shared ResultData header and
 * ResultBuffer, and turn negative codes into messages through the sale_err or systran_err tables.
 */
using System.Net.Sockets;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Runtime.InteropServices;
using UnityEngine;
using System.IO;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
public partial class Client : MonoBehaviour
{
    /// <summary>
    /// Transaction codes placed in cheader.tran_type. LOGIN is the login request below, LOGOUT in a
    /// welcome header means the server is offline, and CHG_PW carries the password change.
    /// </summary>
    const UInt16 WELCOME = 1;
    const UInt16 WELCOME_VERNO = 2;
    const UInt16 LOGIN = 3;
    const UInt16 LOGOUT = 4;
    const UInt16 CHG_USER = 5;
    const UInt16 CHG_PW = 6;
    const UInt16 ADD_USER = 7;
    const UInt16 CHG_USRLVL = 8;
    const UInt16 REMOVE_JOBQ = 9;
    const UInt16 ERROR_MSG = 10;
    const UInt16 ONLINE_STATUS = 11;
    const UInt16 TERMBLOCK_SETTING = 12;
    const UInt16 IMMD_TERMBLOCK = 13;
    const UInt16 LAST_RESULT = 14;
    const UInt16 NONE_REQUEST = 15;
    const UInt16 ALL_RESULT = 16;
    const UInt16 OTH_CHG_PW = 17;
    UInt16 PRIORITY_WELCOME;
    UInt16 PRIORITY_WELCOME_VNO;
    UInt16 PRIORITY_ONLINE_STATUS;

    /// <summary>
    /// Public transaction codes; SET_PLAYER_LEVEL, BET_STARTSTOP and WEB_TRAN_TYPE are sent by the
    /// request methods in this class.
    /// </summary>
    public const UInt16 TABLE_LIMIT = 100;
    public const UInt16 SALETRAN = 128;
    public const UInt16 AUTO_CRWINNING = 133;
    public const UInt16 REC_PAY_TRAN = 138;
    public const UInt16 REC_PAY_DEL_TRAN = 139;
    public const UInt16 SET_LIMIT_BYSVR = 141;
    public const UInt16 SET_ONLN_AMT = 151;
    public const UInt16 IMMD_BALANCE_AMT = 152;
    public const UInt16 TERMINAL = 158;
    public const UInt16 TICKET_CANCEL = 167;
    public const UInt16 MLIMIT_SETTING = 169;
    public const UInt16 SET_LIMIT_BYSVR4S = 170;
    public const UInt16 MTERMBLOCK_SETTING = 172;
    public const UInt16 IMMD_MTERMBLOCK4S = 173;
    public const UInt16 MSG_INFO = 186;
    public const UInt16 MSG_ENTRY = 187;

    public const UInt16 CUSTOMER_ONLINE_RATE = 195;

    public const UInt16 CHG_TERMINAL = 197;
    public const UInt16 SET_AREA = 198;
    public const UInt16 TERM_SETTING = 208;
    public const UInt16 NREC_PAY_TRAN = 209;
    public const UInt16 WEB_TERMINAL = 212;
    public const UInt16 NLIMIT_SETTING = 213;
    public const UInt16 NMLIMIT_SETTING = 214;
    public const UInt16 BET_STARTSTOP = 215;
    public const UInt16 SET_PLAYER_LEVEL = 216;
    public const UInt16 SET_LEVEL_LIMIT = 217;
    public const UInt16 DRRESULT = 218;
    public const UInt16 RESULT_ENTRY = 219;
    public const UInt16 BROADCAST_RESULT = 220;
    public const UInt16 SPIN_RESULT_ENTRY = 221;
    public const UInt16 BROADCAST_BET_STARTSTOP = 222;
    public const UInt16 CRWINNING2 = 177;

    public const UInt16 WEB_TRAN_TYPE = 225;

    /********Priority */
    /* 0(zero) is given to the highest priority and 65535 is given to the lowest priority */

    const UInt16 PRIORITY_SALETRAN = 4;
    /// <summary>
    /// Per-transaction priorities where lower numbers rank higher; most trading and limit codes
    /// share 5, and settings and message codes sit at the lower 127.
    /// </summary>
    const UInt16 PRIORITY_TABLE_LIMIT = 5;
    const UInt16 PRIORITY_REC_PAY_TRAN = 5;
    const UInt16 PRIORITY_IMMD_BALANCE_AMT = 5;
    const UInt16 PRIORITY_SET_ONLN_AMT = 5;
    const UInt16 PRIORITY_MLIMIT_SETTING = 5;
    const UInt16 PRIORITY_SET_LIMIT_BYSVR = 5;
    const UInt16 PRIORITY_SET_LIMIT_BYSVR4S = 5;
    const UInt16 PRIORITY_MTERMBLOCK_SETTING = 127;
    const UInt16 PRIORITY_MSG_INFO = 127;
    const UInt16 PRIORITY_MSG_ENTRY = 127;
    const UInt16 PRIORITY_CHG_TERMINAL = 127;
    const UInt16 PRIORITY_WEB_TERMINAL = 5;
    const UInt16 PRIORITY_IMMD_MTERMBLOCK4S = 127;
    const UInt16 PRIORITY_NLIMIT_SETTING = 5;
    const UInt16 PRIORITY_NMLIMIT_SETTING = 5;
    const UInt16 PRIORITY_TERM_SETTING = 5;
    const UInt16 PRIORITY_NREC_PAY_TRAN = 5;

    const UInt16 PRIORITY_CUSTOMER_ONLINE_RATE = 6;

    const UInt16 PRIORITY_SET_AREA = 127;

    const UInt16 PRIORITY_BET_STARTSTOP = 5;
    const UInt16 PRIORITY_SET_PLAYER_LEVEL = 127;
    const UInt16 PRIORITY_SET_LEVEL_LIMIT = 127;
    const UInt16 PRIORITY_DRRESULT = 6;
    const UInt16 PRIORITY_RESULT_ENTRY = 4;
    const UInt16 PRIORITY_BROADCAST_RESULT = 5;




    const Int32 BUFFSIZE1 = 32000;

    /// <summary>
    /// Header of the latest reply. A negative srv_trno is an error number that indexes the error
    /// tables as -srv_trno - 1.
    /// </summary>
    public sheader ResultData;
    /// <summary>
    /// Payload of the latest reply, read from offset 0 by the login parsing and by
    /// setbrowserReqHandler.
    /// </summary>
    byte[] ResultBuffer;
    byte[] GameResultBuffer;


    TcpClient clientSocket;
    public  NetworkStream serverStream;
    public bool boolConnected;
    public int trans_id;
    public GameObject objServerBox;
    /// <summary>
    /// Set in Start to the running instance so other scripts can reach this component through a
    /// static reference.
    /// </summary>
    public static Client clientObj;
    int tempresult = 0;

    string get_sale_error(int eno)
    {
        // Error numbers are negative and map onto sale_err from the front: eno -1 reads index 0,
        // eno -3 reads index 2.
        Debug.Log(eno.ToString() + " " + sale_err[-eno - 1]);
        MessageBox.Show(sale_err[-eno - 1].ToString());

        return sale_err[-eno - 1];



    }
    public event EventHandler<KhiladiEroulleteBallResultArgs> OnBallResult;
    [DllImport("writeinfile")]
    static extern Int32 WriteSaleResult(byte[] buff, Byte lt_type);
    // Use this for initialization
  
    void Start()
    {
        clientObj = this;
    }

    public bool ConnectToServer()
    {

        // CnC shows its own message on failure, so this path returns without showing another.
        if (CnC() == false)
        {
            
            return false;
        }

        {
            // Login is attempted only when the server's welcome text equals the expected local
            // text; otherwise the server is reported offline.
            if (Globals.Welcome_String_Server == Globals.Welcome_String_Local)
            {
                int i;
                Globals.login_str sdomsg = new Globals.login_str();
                sdomsg.outlet_id = Globals.machine;
                sdomsg.usr_id = new byte[15];
                byte[] tempbyte = System.Text.Encoding.ASCII.GetBytes(Globals.UserName);
                // User id is a fixed 15-byte field padded with spaces, e.g. "bob" becomes bob plus
                // 12 spaces; a name over 15 bytes leaves the field as the zero bytes from
                // allocation.
                if (tempbyte.Length <= 15)
                {
                    for (i = 0; i < tempbyte.Length; i++)
                    {
                        sdomsg.usr_id[i] = tempbyte[i];
                    }
                    for (; i < 15; i++)
                    {
                        sdomsg.usr_id[i] = Convert.ToByte(' ');
                    }
                }
                sdomsg.usr_pw = new byte[8];
                // Login_Type is 'A' for mobile builds and 'E' otherwise.
                if (Globals.isMobile)
                {
                    sdomsg.Login_Type = (byte)65; //A
                }
                else
                {
                    sdomsg.Login_Type = (byte)69; //E
                }

                tempbyte = System.Text.Encoding.ASCII.GetBytes(Globals.UserPassword);
                // Password is padded to 8 bytes with the character '0', e.g. "abc" becomes
                // abc00000, and then encrypted as a whole; a longer password stays zero-filled
                // before encryption.
                if (tempbyte.Length <= 8)
                {
                    for (i = 0; i < tempbyte.Length; i++)
                    {
                        sdomsg.usr_pw[i] = tempbyte[i];
                    }
                    for (; i < 8; i++)
                    {
                        sdomsg.usr_pw[i] = Convert.ToByte('0');
                    }
                }
                sdomsg.usr_pw = Encrypt(sdomsg.usr_pw);
                sdomsg.hwadr = new byte[12];
                sdomsg.hwadr = Enumerable.Repeat((byte)0x00, 12).ToArray();
                client_buffer buffer = new client_buffer();
                // The header's encrypt field carries the current Unix time in seconds.
                // Encrypt_ClintBF turns header plus payload into the bytes written, and the length
                // given to WriteData is the cheader size plus the login_str size.
                TimeSpan SinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1);

                int now = (int)SinceEpoch.TotalSeconds;

                buffer.chdr.encrypt = now;
                buffer.chdr.tran_type = Client.LOGIN;
                buffer.chdr.data_size = (UInt16)(Marshal.SizeOf(typeof(Globals.login_str)));
                buffer.chdr.iscontinue = 0;
                buffer.buffer = StructureToByteArray(sdomsg);
                byte[] client_buffer = Encrypt_ClintBF(buffer);
                WriteData(client_buffer, (UInt16)(buffer.chdr.data_size + Marshal.SizeOf(typeof(cheader))));
                // If no reply is read, control falls through to return false without a message.
                if (ReadData() == true)
                {

                    int offset = 0;

                    // Reply layout: byte 0 is a user-type letter, byte 1 a password flag, bytes
                    // 2-5 the outlet id. W, R or E accept the login as type 0, U, S or M reject
                    // it, and any other letter leaves UserType as it was and continues.
                    Globals.TempCh = Convert.ToChar(ResultBuffer[offset]);

                    offset = offset + 1;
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

                    Byte tempbytechar = (ResultBuffer[offset]);
                    offset = offset + 1;
                    // A '1' in byte 1 clears changePasswd; any other value leaves the flag
                    // unchanged.
                    if (tempbytechar == 49)//1
                    {
                        Globals.changePasswd = false;
                    }
                    byte[] temp_outlet_id = new byte[4];

                    for (int i1 = 0; i1 < 4; i1++)
                    {
                        temp_outlet_id[i1] = ResultBuffer[offset];
                        offset = offset + 1;
                    }
                    // The four outlet-id bytes replace Globals.machine in the platform's byte
                    // order; later requests send it back through BitConverter.GetBytes.
                    Globals.machine = System.BitConverter.ToUInt32(temp_outlet_id, 0);
                    // The error code is checked only after machine has been overwritten; e.g.
                    // srv_trno -2 shows systran_err[1].
                    if (ResultData.srv_trno < 0)
                    {
                        Globals.Server_Error = systran_err[(-ResultData.srv_trno) - 1];
                        MessageBox.Show(Globals.Server_Error);
                        return false;
                    }
                    return true;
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
    /// Connects and reads the welcome frame. Returns false when the socket is unusable, the server
    /// signals LOGOUT, the version does not match, or any exception is thrown.
    /// </summary>
    bool CnC()
    {
        try
        {

            int j;


            clientSocket = new TcpClient();
            clientSocket.Connect(Globals.IP, Globals.ServerPort);
            serverStream = clientSocket.GetStream();
            sheader Serverwelcomedata = new sheader();
            Serverwelcomedata.chdr = new cheader();
            if (IsSocketConnected(clientSocket.Client) == true && serverStream.CanRead == true)
            {
                // Buffer sized to the socket's receive buffer and reused for the header and then
                // the payload.
                byte[] server_meg_welcome = new byte[clientSocket.ReceiveBufferSize];
                // This loop has no timeout and keeps polling until the server has sent data.
                do
                {

                } while (serverStream.DataAvailable == false);

                char[] welcomemsg_local = new char[Globals.Welcome_String_Local.Length];
                int temp_size = Marshal.SizeOf(Serverwelcomedata);
                // The fixed-size sheader is read first. Its chdr is decrypted and re-marshalled so
                // that data_size and tran_type can be read in clear.
                serverStream.Read(server_meg_welcome, 0, Marshal.SizeOf(Serverwelcomedata));
                Serverwelcomedata = ByteArrayToStructure<sheader>(server_meg_welcome);
                server_meg_welcome = Decrypt_ClientHeader(ref Serverwelcomedata.chdr);
                Serverwelcomedata.chdr = ByteArrayToStructure<cheader>(server_meg_welcome);

                // With a non-zero data_size, the payload is read over the same buffer and
                // decrypted. With zero, the text below is taken from the decrypted header bytes.
                if (Serverwelcomedata.chdr.data_size != 0)
                {
                    do
                    {
                    } while (serverStream.DataAvailable == false);

                    serverStream.Read(server_meg_welcome, 0, Serverwelcomedata.chdr.data_size);
                    server_meg_welcome = Decrypt_DataBuffer(Serverwelcomedata.chdr, server_meg_welcome);

                }

                // Payload layout: welcome text as long as the local string, then a timeval, then a
                // timezone, then a Version, each located by adding marshalled sizes to j.
                for (j = 0; j < Globals.Welcome_String_Local.Length; j++)
                {
                    welcomemsg_local[j] = Convert.ToChar(server_meg_welcome[j]);

                }

                Globals.Welcome_String_Server = new string(welcomemsg_local);
                // A LOGOUT transaction type in the welcome means the server is not accepting
                // clients.
                if (Serverwelcomedata.chdr.tran_type == Client.LOGOUT)
                {
                    Globals.Server_Error = "Server is Offline!!\nPlease Try After Sometime!!";
                    MessageBox.Show(Globals.Server_Error);
                    return false;
                }

                Globals.Server_Error = Globals.Welcome_String_Server;

                int ServerTimeSize = Marshal.SizeOf(Globals.ServerTime);
                Globals.ServerTime = ByteArrayToStructure<Globals.timeval>(server_meg_welcome.Skip(j).ToArray());
                Globals.ServerTimeZone = ByteArrayToStructure<Globals.timezone>(server_meg_welcome.Skip(j+ ServerTimeSize).ToArray());
                Globals.loginresponseTime = (int)Time.realtimeSinceStartup;

                TimeSpan SinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1);
                int now = (int)SinceEpoch.TotalSeconds;
                // ClientTimeZone adds the local UTC offset in minutes to the server's
                // tz_minuteswest. Example: an offset of +330 and a tz_minuteswest of -330 give 0,
                // so ServerTimeDiff is server seconds minus local Unix seconds, and ServerDateTime
                // is the local time shifted by that.
                int ClientTimeZone = (int)TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).TotalMinutes + Globals.ServerTimeZone.tz_minuteswest;

                Globals.ServerTimeDiff = Globals.ServerTime.tv_sec - now - ClientTimeZone * 60;

                Globals.ServerDateTime = DateTime.Now.AddSeconds(Globals.ServerTimeDiff);
                ServerTimeSize += Marshal.SizeOf(Globals.ServerTimeZone);
                Globals.m_Version = ByteArrayToStructure<Globals.Version>(server_meg_welcome.Skip(j+ ServerTimeSize).ToArray());
                Debug.LogFormat("{0},{1}   ========", Globals.m_Version.MajorVer, Globals.m_Version.MinorVer);

                // Desktop builds compare major versions and, on a mismatch, launch the installer
                // under INSTALLER in the working directory, ignoring launch errors. Mobile builds
                // compare minor versions and show a popup. Both return false, so no login follows.
                if (!Globals.isMobile)
                {
                    if (Globals.m_Version.MajorVer != Globals.socketList[Globals.m_gameIndex].m_majorVersion)
                    {
                        Globals.Server_Error = "New Updates Founds... Update Starts Shortly... Please Wait...";
                        MessageBox.Show(Globals.Server_Error);
                        try
                        {
                            Process p = Process.Start(Directory.GetCurrentDirectory() + "\\INSTALLER\\Install.exe");
                        }
                        catch (Exception)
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
                // When the socket is not connected or not readable, socket and stream are both
                // closed before returning.
                Globals.Server_Error = "Could not be connect to sever\nPlease check your connection!!";
                MessageBox.Show(Globals.Server_Error);
                clientSocket.Close();
                serverStream.Close();
                return false;
            }
            return true;

        }
        catch (Exception f)
        {
            // Only the stack trace is logged. The user sees the fixed text, because Server_Error
            // is overwritten right after the exception message is stored.
            Debug.Log(f.StackTrace);
            Globals.Server_Error = f.Message;
            Globals.Server_Error = "Connection Failed...";
            MessageBox.Show(Globals.Server_Error);
            return false;
        }
    }
    /// <summary>
    /// Adds the given seconds to the Unix epoch in UTC; e.g. 86400 gives one day after the epoch.
    /// </summary>
    public DateTime FromUnixTime(int unixTime)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return epoch.AddSeconds(unixTime);
    }


    public bool Set_Player_Level_Request()
    {
        int i = 0, j = 0;
        Byte[] temp = new Byte[11];
        Byte[] number;
        number = System.BitConverter.GetBytes(Globals.machine);

        for (i = 0; i < number.Length; i++)
        {
            temp[j] = number[i];
            j++;
        }

        for (i = 0; i < (Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1); i++)
        {
            temp[j] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
            j++;
        }

        // lttype and drtype are class fields, so these requests overwrite the stored values.
        lttype = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        string s = "";
        if (lttype[0] == 'R' || lttype[0] == 'T' || lttype[0] == 'N' || lttype[0] == 'I' || lttype[0] == 'M')
        {
            s = Globals.ConvertToString(Globals.currentGameLevel, 2);
        }
        Byte[] qunmber = System.Text.Encoding.ASCII.GetBytes(s);
        for (i = 0; i < qunmber.Length; i++)
        {
            temp[j] = qunmber[i];
            j++;
        }
        WriteData((byte[])temp, (UInt16)temp.Length, Client.SET_PLAYER_LEVEL);
        if (boolConnected == false)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Sends BET_STARTSTOP only for games whose dr_type starts with 'O': lt_code without its last
    /// byte, then a zero Int16 as two bytes. The length sent is j, the count actually written, not
    /// the 7-byte array size; other draw types send nothing.
    /// </summary>
    public void Start_Bet()
    {
        int j = 0;

        Byte[] number;
        Byte[] array = new Byte[7];
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (drtype[0] == 'O')
        {
            int i = 0;
            for (i = 0; i < (Globals.GameList[Globals.CurrentGameNumber].lt_code.Length - 1); i++)
            {
                array[j] = Globals.GameList[Globals.CurrentGameNumber].lt_code[i];
                j++;
            }
            number = System.BitConverter.GetBytes((Int16)0);
            for (i = 0; i < number.Length; i++)
            {
                array[j] = number[i];
                j++;
            }

            WriteData((byte[])array, (UInt16)j, Client.BET_STARTSTOP);
        }


    }

    public void setbrowserReq()
    {

        // Sends WEB_TRAN_TYPE with no payload and zero length.
        WriteData(null, 0, WEB_TRAN_TYPE);
    }

	public void setbrowserReqHandler()
	{
		// A negative srv_trno is mapped through sale_err, and both platform branches show the same
		// message box.
		if (ResultData.srv_trno < 0)
		{
			Globals.Server_Error = get_sale_error(ResultData.srv_trno);
			if (Globals.isMobile)
			{
				MessageBox.Show(Globals.Server_Error);
			}
			else
			{
                MessageBox.Show(Globals.Server_Error);
                
            }
			return;
		}
		// On success, the first 4 bytes of ResultBuffer form an unsigned value passed as nsec,
		// together with the player id, in a URL built from Globals.ReportLink. Game index 0 starts
		// the browser from a fixed path; other indexes rely on the process launcher finding
		// firefox.
		byte[] intValBuff = new byte[4];
		for (int i = 0; i < 4; i++)
			intValBuff[i] = ResultBuffer[i];

		uint nsec = System.BitConverter.ToUInt32(intValBuff, 0);
		if (Globals.m_gameIndex == 0)
			Process.Start(@"/E-LE/firefox/firefox", Globals.ReportLink + "play?playerId=" + Globals.machine + "&&nsec=" + nsec);
		else
			Process.Start("firefox", Globals.ReportLink + "play?playerId=" + Globals.machine + "&&nsec=" + nsec);
	}

    void calculateHistoryClosingBal(Globals.history_struct historyObjEl)
    {
        historyObjEl.close_bal = Globals.get2Decimal(Convert.ToDouble(historyObjEl.open_bal) - float.Parse(historyObjEl.total_bet)
                                + float.Parse(historyObjEl.total_win) + Convert.ToDouble(historyObjEl.bal_cr_dr) + Convert.ToDouble(historyObjEl.rolling_com)).ToString();
    }



    /// <summary>
    /// Builds a chgpw_str1 with the user id space-padded to 15 bytes and the old and new passwords
    /// each '0'-padded to 8 bytes and encrypted separately, then sends it as CHG_PW. An input
    /// longer than its field leaves that field as zero bytes, and a password field is still
    /// encrypted in that case.
    /// </summary>
    public void Resetpassword(string oldpwd, string newpwd)
    {
        int i;
        chgpw_str1 lop = new chgpw_str1();
        lop.usrid = new byte[15];
        lop.oldpassword = new byte[8];
        lop.newpassword = new byte[8];
        print("Password change requested");

        byte[] tempbyte;
        
        tempbyte = System.Text.Encoding.ASCII.GetBytes(Globals.UserName);
        print(Globals.UserName);
        if (tempbyte.Length <= 15)
        {
            for (i = 0; i < tempbyte.Length; i++)
            {
                lop.usrid[i] = tempbyte[i];
            }
            for (; i < 15; i++)
            {
                lop.usrid[i] = Convert.ToByte(' ');
            }
        }
        tempbyte = System.Text.Encoding.ASCII.GetBytes(oldpwd);
        if (tempbyte.Length <= 8)
        {
            for (i = 0; i < tempbyte.Length; i++)
            {
                lop.oldpassword[i] = tempbyte[i];
            }
            for (; i < 8; i++)
            {
                lop.oldpassword[i] = Convert.ToByte('0');
            }
        }
        lop.oldpassword = Encrypt(lop.oldpassword);
        tempbyte = System.Text.Encoding.ASCII.GetBytes(newpwd);
        if (tempbyte.Length <= 8)
        {
            for (i = 0; i < tempbyte.Length; i++)
            {
                lop.newpassword[i] = tempbyte[i];
            }
            for (; i < 8; i++)
            {
                lop.newpassword[i] = Convert.ToByte('0');
            }
        }
        lop.newpassword = Encrypt(lop.newpassword);
        byte[] array = StructureToByteArray(lop);
        WriteData((byte[])array, (UInt16)array.Length, Client.CHG_PW);
    }

    /// <summary>
    /// A negative srv_trno shows the matching systran_err text and leaves the flags untouched.
    /// Success clears changePasswd and sets ispasssetReq.
    /// </summary>
    public void ResetpasswordHandler()
    {
        print(ResultData.srv_trno);
        if (ResultData.srv_trno < 0)
        {
            Globals.Server_Error = systran_err[(-ResultData.srv_trno) - 1];
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        Globals.changePasswd = false;
        Globals.ispasssetReq = true;
    }
}
