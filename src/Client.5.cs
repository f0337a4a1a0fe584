/*
 * Carries the client's traffic with the server: packed record layouts, struct-to-byte conversion,
 * a XOR cipher, socket writes and reads, and the per-frame receive loop. Request stamps a cheader
 * with the send time as seed and hands it to Encrypt_ClintBF, which enciphers the data and then
 * the header fields after encrypt on one keystream. ReadMessage reads each sheader with its
 * data_size bytes, deciphers both and joins parts while iscontinue is set. Update drains waiting
 * messages into ResultBuffer and ResultData and picks a handler by tran_type. A failed write or
 * read clears boolConnected and sets Globals.Server_Error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

public partial class Client : MonoBehaviour
{
    //-----------errors-----------\\
    // A negative sale, claim or reprint code n is sale_err[-n - 1]; a negative login or password code is systran_err[-n - 1].
    public const int INVALID_DRAWTIME = -2;
    /// <summary>
    /// By the rule above, TIME_MISMATCH (-6) maps to sale_err[5] "Time Mismatch" and PWT_CLAIMED
    /// (-9) to sale_err[8] "Ticket Already Claimed".
    /// </summary>
    public const int TIME_MISMATCH = -6;
    public const int PWT_CLAIMED = -9;
    string[] sale_err = { "Invalid Game", "Invalid Draw Time", "Bet Below Minimum Limit", "Bet Above Maximum Limit",
        "Insufficient Balance", "Time Mismatch", "Betting Closed", "Invalid Ticket", "Ticket Already Claimed",
        "Result Not Declared", "Ticket Cannot Be Cancelled" };
    string[] systran_err = { "Invalid User", "Invalid Password", "Password Not Changed" };

    /// <summary>
    /// Set by Submit_Data from the game's ASCII codes; the first character picks the MRP and the
    /// draw-time source.
    /// </summary>
    string lttype;
    string drtype;
    /// <summary>
    /// While true, Update reads and drops broadcast results instead of handling them.
    /// </summary>
    public static bool blockresult;

    /// <summary>
    /// Fixed seed for Encrypt, so its output does not depend on the send time.
    /// </summary>
    const int PASSWORD_SEED = 0x4B494D41;

    //-----------records-----------\\
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cheader
    {
        /// <summary>
        /// The keystream seed; it is never enciphered, since the receiver needs it to decipher the
        /// rest.
        /// </summary>
        public int encrypt;
        public UInt16 tran_type;
        public UInt16 data_size;
        public UInt16 iscontinue;
    }

    /// <summary>
    /// With Pack = 1 there is no padding: cheader is 10 bytes and sheader 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sheader
    {
        public cheader chdr;
        public int srv_trno;
        public short send_count;
    }

    /// <summary>
    /// Holds a managed array, so it is never marshalled whole; Encrypt_ClintBF converts the header
    /// and the buffer separately.
    /// </summary>
    public struct client_buffer
    {
        public cheader chdr;
        public byte[] buffer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct chgpw_str1
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public byte[] usrid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] oldpassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] newpassword;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sale_result_header
    {
        public short ndetl;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] date;
        public double tranamt;
    }

    /// <summary>
    /// 13 bytes: lt_code 5, sale_ndetl 2, dr_time 6.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sale_result_header1
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] lt_code;
        public short sale_ndetl;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] dr_time;
    }

    /// <summary>
    /// 28 bytes, followed on the wire by ndetl sale_result_detail2 records of 4 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sale_result_detail
    {
        public int qty;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] match_pattern;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] slno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] fno;
        public short ndetl;
        public int srv_trno;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sale_result_detail2
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] slno;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct broadcast_reshdr
    {
        public byte lt_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] dr_time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] dr_date;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] lt_code;
        public short ndetl;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ser_drresult_dtls
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] slno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] prize_no;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] res_no;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] t_no;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct crwinning_reshdr2
    {
        public int srv_trno;
        public int errorno1;
        public double Amt;
    }

    //-----------encoding-----------\\
    public static T ByteArrayToStructure<T>(byte[] bytes) where T : struct
    {
        // Input shorter than the struct is zero-padded; past the struct's size only its first
        // bytes are read.
        byte[] buffer = new byte[Math.Max(bytes.Length, Marshal.SizeOf(typeof(T)))];
        Array.Copy(bytes, buffer, bytes.Length);
        // Pinning keeps the buffer's address fixed while PtrToStructure reads from it.
        GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        try
        {
            return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
        }
        finally
        {
            handle.Free();
        }
    }

    public static byte[] StructureToByteArray(object obj)
    {
        int size = Marshal.SizeOf(obj);
        byte[] bytes = new byte[size];
        IntPtr ptr = Marshal.AllocHGlobal(size);
        try
        {
            // Each ByValArray field is copied into its SizeConst-byte slot; PadField output fits,
            // e.g. slno gets exactly 4 bytes.
            Marshal.StructureToPtr(obj, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
        }
        finally
        {
            Marshal.FreeHGlobal(ptr);
        }
        return bytes;
    }

    // XOR with a xorshift keystream started from seed; the first 'skip' keystream bytes are passed over.
    static void Cipher(int seed, byte[] data, int offset, int count, int skip)
    {
        uint x = (uint)seed ^ 0x9E3779B9u;
        // A zero xorshift state would stay zero and produce no keystream.
        if (x == 0)
            x = 1;
        // Starting at -skip advances the state skip times without writing. XOR is its own inverse,
        // so the same call enciphers and deciphers.
        for (int i = -skip; i < count; i++)
        {
            x ^= x << 13;
            x ^= x >> 17;
            x ^= x << 5;
            if (i >= 0)
                data[offset + i] ^= (byte)(x >> 24);
        }
    }

    public static byte[] Encrypt(byte[] data)
    {
        // The input array is left as it was.
        byte[] result = (byte[])data.Clone();
        Cipher(PASSWORD_SEED, result, 0, result.Length, 0);
        return result;
    }

    // Enciphers (or deciphers) the header fields after encrypt, in place. The header's bytes are returned
    // at the start of a receive buffer of BUFFSIZE1 bytes, which the welcome then reads its data into.
    public static byte[] Decrypt_ClientHeader(ref cheader hdr)
    {
        byte[] bytes = StructureToByteArray(hdr);
        // Bytes 0 to 3 (encrypt) stay clear; the other 6 header bytes take keystream bytes 0 to 5.
        Cipher(hdr.encrypt, bytes, 4, bytes.Length - 4, 0);
        hdr = ByteArrayToStructure<cheader>(bytes);
        byte[] buffer = new byte[BUFFSIZE1];
        bytes.CopyTo(buffer, 0);
        return buffer;
    }

    // Enciphers (or deciphers) the first data_size bytes of data with the keystream after the header's.
    public static byte[] Decrypt_DataBuffer(cheader hdr, byte[] data)
    {
        byte[] result = new byte[hdr.data_size];
        Array.Copy(data, result, hdr.data_size);
        // Skipping 10 - 4 = 6 steps continues the keystream where the header's 6 enciphered bytes
        // ended.
        Cipher(hdr.encrypt, result, 0, result.Length, Marshal.SizeOf(typeof(cheader)) - 4);
        return result;
    }

    public static byte[] Encrypt_ClintBF(client_buffer cbuffer)
    {
        cheader hdr = cbuffer.chdr;
        // The data goes first because Decrypt_ClientHeader scrambles hdr.data_size by ref; done
        // afterwards, the data length would be wrong.
        byte[] data = Decrypt_DataBuffer(hdr, cbuffer.buffer ?? new byte[0]);
        // Take keeps the 10 header bytes and drops the rest of the BUFFSIZE1 buffer.
        return Decrypt_ClientHeader(ref hdr).Take(Marshal.SizeOf(typeof(cheader))).Concat(data).ToArray();
    }

    //-----------socket-----------\\
    public bool IsSocketConnected(Socket s)
    {
        // A 1 ms poll: readable with nothing available means the peer closed; no activity counts
        // as connected.
        return !(s.Poll(1000, SelectMode.SelectRead) && s.Available == 0);
    }

    public void WriteData(byte[] data, UInt16 size)
    {
        try
        {
            // Errors are not thrown; callers must check boolConnected after the call.
            serverStream.Write(data, 0, size);
            boolConnected = true;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            boolConnected = false;
            Globals.Server_Error = "Connection Failed...";
        }
    }

    public void WriteData(byte[] data, UInt16 size, UInt16 tran_type)
    {
        // The length sent counts the 10-byte header, e.g. 50 data bytes go out as 60.
        WriteData(Request(data, size, tran_type), (UInt16)(size + Marshal.SizeOf(typeof(cheader))));
    }

    // A request as it is sent: cheader, seeded with the send time, and the data, enciphered.
    public static byte[] Request(byte[] data, UInt16 size, UInt16 tran_type)
    {
        client_buffer buffer = new client_buffer();
        // Whole seconds since the Unix epoch, in UTC.
        buffer.chdr.encrypt = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        buffer.chdr.tran_type = tran_type;
        buffer.chdr.data_size = size;
        // Requests always go as a single part.
        buffer.chdr.iscontinue = 0;
        buffer.buffer = data;
        return Encrypt_ClintBF(buffer);
    }

    bool ReadData()
    {
        try
        {
            // ResultData keeps the last part's header, so its srv_trno is the last part's.
            ResultBuffer = ReadMessage(serverStream, out ResultData);
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            boolConnected = false;
            Globals.Server_Error = "Connection Failed...";
            return false;
        }
    }

    // Reads one server message: sheader and data, joining the parts the server marks with iscontinue.
    public static byte[] ReadMessage(NetworkStream stream, out sheader header)
    {
        List<byte> data = new List<byte>();
        do
        {
            header = ByteArrayToStructure<sheader>(ReadBytes(stream, Marshal.SizeOf(typeof(sheader))));
            // Only chdr is enciphered; srv_trno and send_count arrive in clear. The returned
            // buffer is not used here.
            Decrypt_ClientHeader(ref header.chdr);
            data.AddRange(Decrypt_DataBuffer(header.chdr, ReadBytes(stream, header.chdr.data_size)));
        } while (header.chdr.iscontinue != 0);
        return data.ToArray();
    }

    static byte[] ReadBytes(NetworkStream stream, int count)
    {
        byte[] bytes = new byte[count];
        for (int got = 0; got < count;)
        {
            // A read may return fewer bytes than asked, so it loops; 0 means the stream has
            // closed.
            int n = stream.Read(bytes, got, count - got);
            if (n == 0)
                throw new IOException("Connection closed by server");
            got += n;
        }
        return bytes;
    }

    // The receive step: after login, every message the server has sent is read and handed to its handler.
    void Update()
    {
        // The loop runs once logged in or connected, as long as a stream exists.
        if ((!Globals.isLoggedIn && !boolConnected) || serverStream == null)
            return;
        // Stops at the first failed read; ReadBytes blocks until a whole message is in, even if
        // only part has arrived.
        while (serverStream.DataAvailable && ReadData())
        {
            switch (ResultData.chdr.tran_type)
            {
                case SALETRAN:
                case (UInt16)Globals.SocketCode.REPRINT:
                    GameResultBuffer = ResultBuffer;
                    // An error code still reaches the handler, e.g. -5 sets "Insufficient Balance"
                    // first.
                    if (ResultData.srv_trno < 0)
                        Globals.Server_Error = sale_err[-ResultData.srv_trno - 1];
                    SubmitDataResponseHandler();
                    break;
                case BROADCAST_RESULT:
                    // Results are also dropped while no game is current (CurrentGameNumber < 0).
                    if (!blockresult && Globals.CurrentGameNumber >= 0)
                        BroadcastResultHandler();
                    break;
                case CHG_PW:
                    ResetpasswordHandler();
                    break;
                case WEB_TRAN_TYPE:
                    setbrowserReqHandler();
                    break;
                case (UInt16)Globals.SocketCode.CRWIN:
                    WinningAmountClaim();
                    break;
            }
        }
    }

    //-----------time and quit-----------\\
    public string Get_HDR_Time(byte[] time)
    {
        // Expects six ASCII digits, e.g. "093015" gives "09:30:15"; fewer characters throw.
        string t = Encoding.ASCII.GetString(time);
        return t.Substring(0, 2) + ":" + t.Substring(2, 2) + ":" + t.Substring(4, 2);
    }

    public string Get_HDR_Date(byte[] date)
    {
        string d = Encoding.ASCII.GetString(date);
        // Splits the first eight characters 2/2/4 with slashes; the 8-byte dr_date fits this.
        return d.Substring(0, 2) + "/" + d.Substring(2, 2) + "/" + d.Substring(4, 4);
    }

    IEnumerator ApplicationQuitForce()
    {
        // Must be started with StartCoroutine; the wait is in scaled game time.
        yield return new WaitForSeconds(3f);
        Application.Quit();
    }
}
