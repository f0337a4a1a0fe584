// Stands in for the casino game server: the client port (welcome, login, sales, results, claims) on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        // Transaction types, as Client names them.
        const ushort WELCOME = 1, LOGIN = 3, CHG_PW = 6, NONE_REQUEST = 15, SALETRAN = 128, REPRINT = 135,
            TICKET_CANCEL = 167, CRWIN = 177, BET_STARTSTOP = 215, SET_PLAYER_LEVEL = 216, BROADCAST_RESULT = 220,
            WEB_TRAN_TYPE = 225;
        const int CHUNK = 32000;        // the client's BUFFSIZE1: longer replies go in parts marked iscontinue

        public GameState State;
        public int ClientPort, KrdbPort;
        TcpListener listener;
        readonly List<Connection> connections = new List<Connection>();
        readonly Dictionary<Game, DateTime> nextDraw = new Dictionary<Game, DateTime>();
        volatile bool running;

        class Connection
        {
            public TcpClient Tcp;
            public NetworkStream Stream;
            public User User;
        }

        public Server(string settingsPath, int clientPort = 0, int krdbPort = 0)
            : this(Settings.Load(settingsPath), clientPort, krdbPort)
        {
        }

        public Server(Settings settings, int clientPort = 0, int krdbPort = 0)
        {
            State = new GameState(settings);
            ClientPort = clientPort != 0 ? clientPort : settings.ClientPort;
            KrdbPort = krdbPort != 0 ? krdbPort : settings.KrdbPort;
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, ClientPort);
            listener.Start();
            running = true;
            // KRDB port: started here, on KrdbPort, over the same State.
            StartKrdb();
            new Thread(() => AcceptLoop(listener, true, Handle)) { IsBackground = true }.Start();
            new Thread(DrawLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            running = false;
            listener.Stop();
            // KRDB port: stopped here.
            StopKrdb();
            lock (connections)
            {
                foreach (Connection c in connections)
                    c.Tcp.Close();
                connections.Clear();
            }
        }

        // Serves each connection of a port on a thread of its own: the client port greets with the
        // welcome, the KRDB port does not; a KRDB connection never logs in, so no broadcast reaches it.
        void AcceptLoop(TcpListener from, bool welcome, Action<Connection, ushort, byte[]> handle)
        {
            while (running)
            {
                TcpClient tcp;
                try
                {
                    tcp = from.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Connection c = new Connection { Tcp = tcp, Stream = tcp.GetStream() };
                lock (connections)
                    connections.Add(c);
                new Thread(() => Serve(c, welcome, handle)) { IsBackground = true }.Start();
            }
        }

        void Serve(Connection c, bool welcome, Action<Connection, ushort, byte[]> handle)
        {
            try
            {
                if (welcome)
                    SendWelcome(c);
                while (running)
                {
                    Client.cheader hdr = Client.ByteArrayToStructure<Client.cheader>(ReadBytes(c.Stream, Marshal.SizeOf(typeof(Client.cheader))));
                    Client.Decrypt_ClientHeader(ref hdr);
                    byte[] data = Client.Decrypt_DataBuffer(hdr, ReadBytes(c.Stream, hdr.data_size));
                    lock (State.Sync)
                        handle(c, hdr.tran_type, data);
                }
            }
            catch (Exception e)
            {
                if (running && !(e is IOException))
                    Console.Error.WriteLine((welcome ? "client: " : "krdb: ") + e);
            }
            lock (connections)
                connections.Remove(c);
            c.Tcp.Close();
        }

        static byte[] ReadBytes(Stream s, int count)
        {
            byte[] bytes = new byte[count];
            for (int got = 0; got < count;)
            {
                int n = s.Read(bytes, got, count - got);
                if (n == 0)
                    throw new IOException("closed");
                got += n;
            }
            return bytes;
        }

        /// <summary>sheader (its chdr enciphered) and the enciphered data, in parts of CHUNK bytes.</summary>
        void Send(Connection c, ushort tranType, int srvTrno, byte[] data, short sendCount = 0)
        {
            data = data ?? new byte[0];
            int seed = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            List<byte> message = new List<byte>();
            int offset = 0;
            do
            {
                int n = Math.Min(CHUNK, data.Length - offset);
                Client.sheader sh = new Client.sheader { srv_trno = srvTrno, send_count = sendCount };
                sh.chdr = new Client.cheader { encrypt = seed, tran_type = tranType, data_size = (ushort)n, iscontinue = (ushort)(offset + n < data.Length ? 1 : 0) };
                byte[] body = Client.Decrypt_DataBuffer(sh.chdr, data.Skip(offset).Take(n).ToArray());
                Client.Decrypt_ClientHeader(ref sh.chdr);
                message.AddRange(Client.StructureToByteArray(sh));
                message.AddRange(body);
                offset += n;
            } while (offset < data.Length);
            lock (c)
                c.Stream.Write(message.ToArray(), 0, message.Count);
        }

        void SendWelcome(Connection c)
        {
            DateTime utc = DateTime.UtcNow;
            Globals.timeval tv = new Globals.timeval { tv_sec = (int)(utc - new DateTime(1970, 1, 1)).TotalSeconds };
            Globals.timezone tz = new Globals.timezone { tz_minuteswest = -(int)TimeZoneInfo.Local.GetUtcOffset(utc).TotalMinutes };
            Globals.Version v = new Globals.Version { MajorVer = State.Settings.MajorVer, MinorVer = State.Settings.MinorVer };
            byte[] data = Encoding.ASCII.GetBytes(State.Settings.Welcome)
                .Concat(Client.StructureToByteArray(tv)).Concat(Client.StructureToByteArray(tz)).Concat(Client.StructureToByteArray(v)).ToArray();
            Send(c, WELCOME, 0, data);
        }

        void Handle(Connection c, ushort tranType, byte[] data)
        {
            if (c.User == null && tranType != LOGIN && tranType != CHG_PW)
                return;
            switch (tranType)
            {
                case LOGIN:
                    Login(c, data);
                    break;
                case CHG_PW:
                    ChangePassword(c, data);
                    break;
                case SET_PLAYER_LEVEL:
                    int level;
                    if (int.TryParse(Encoding.ASCII.GetString(data, 9, data.Length - 9).Trim('\0', ' '), out level))
                        c.User.Level = level;
                    break;
                case BET_STARTSTOP:
                    Game g = State.Game(Encoding.ASCII.GetString(data, 0, 5));
                    if (g != null)
                        g.BetOpen = BitConverter.ToInt16(data, 5) == 0;
                    break;
                case SALETRAN:
                    Sale(c, data);
                    break;
                case CRWIN:
                    Claim(c, BitConverter.ToUInt32(data, 0));
                    break;
                case REPRINT:
                    int tranNo = BitConverter.ToInt32(data, 2);
                    Sale last = State.Sales[c.User.Id].LastOrDefault(s => !s.Cancelled && (tranNo == -1 || s.TranNo == tranNo));
                    if (last == null)
                        Send(c, REPRINT, SaleError.InvalidTicket, null);
                    else
                        Send(c, REPRINT, last.TranNo, last.Reply, 1);
                    break;
                case TICKET_CANCEL:
                    Sale open = State.Sales[c.User.Id].LastOrDefault(s => !s.Cancelled);
                    if (open == null || open.Drawn)
                    {
                        Send(c, TICKET_CANCEL, SaleError.NoCancel, null);
                        break;
                    }
                    open.Cancelled = true;
                    c.User.TranBal -= open.Amount;
                    Send(c, TICKET_CANCEL, open.TranNo, null);
                    break;
                case WEB_TRAN_TYPE:
                    Send(c, WEB_TRAN_TYPE, 0, BitConverter.GetBytes((uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds));
                    break;
                case NONE_REQUEST:
                    Send(c, NONE_REQUEST, 0, null);
                    break;
            }
        }

        // The password as the client sends it: up to 8 characters padded with '0', then Client.Encrypt.
        static byte[] Password(string password)
        {
            return Client.Encrypt(Encoding.ASCII.GetBytes(password.Length < 8 ? password.PadRight(8, '0') : password));
        }

        void Login(Connection c, byte[] data)
        {
            Globals.login_str login = Client.ByteArrayToStructure<Globals.login_str>(data);
            User u = State.User(Encoding.ASCII.GetString(login.usr_id).Trim('\0', ' '));
            byte[] reply = new byte[6];
            if (u == null || !Password(u.Password).SequenceEqual(login.usr_pw))
            {
                // 'U' is the letter the client takes for an invalid login.
                reply[0] = (byte)'U';
                reply[1] = (byte)'0';
                Send(c, LOGIN, u == null ? -1 : -2, reply);
                return;
            }
            c.User = u;
            reply[0] = (byte)u.LoginType;
            reply[1] = (byte)(u.ChangePassword ? '0' : '1');
            BitConverter.GetBytes(u.OutletId).CopyTo(reply, 2);
            Send(c, LOGIN, 0, reply);
        }

        void ChangePassword(Connection c, byte[] data)
        {
            Client.chgpw_str1 req = Client.ByteArrayToStructure<Client.chgpw_str1>(data);
            User u = State.User(Encoding.ASCII.GetString(req.usrid).Trim('\0', ' '));
            int code = 0;
            if (u == null)
                code = -1;
            else if (!Password(u.Password).SequenceEqual(req.oldpassword))
                code = -2;
            else
            {
                u.Password = Encoding.ASCII.GetString(Client.Encrypt(req.newpassword));
                u.ChangePassword = false;
            }
            Send(c, CHG_PW, code, null);
        }

        /// <summary>
        /// A sale comes in the records of its reply (header, game header, details with their numbers).
        /// The reply carries them back with srv_trno filled in, or with each refused bet's qty set to
        /// its negative error code and srv_trno set to the first error.
        /// </summary>
        void Sale(Connection c, byte[] data)
        {
            int offset = 0;
            Client.sale_result_header res = Read<Client.sale_result_header>(data, ref offset);
            Client.sale_result_header1 hdr1 = Read<Client.sale_result_header1>(data, ref offset);
            Globals.b_date d = Client.ByteArrayToStructure<Globals.b_date>(res.date);
            List<Bet> bets = new List<Bet>();
            for (int j = 0; j < hdr1.sale_ndetl; j++)
            {
                Client.sale_result_detail det = Read<Client.sale_result_detail>(data, ref offset);
                Bet b = new Bet { Qty = det.qty, Code = Encoding.ASCII.GetString(det.slno).Trim(), Numbers = new int[det.ndetl] };
                int.TryParse(Encoding.ASCII.GetString(det.match_pattern).Trim(), out b.Tuple);
                for (int k = 0; k < det.ndetl; k++)
                    b.Numbers[k] = int.Parse(Encoding.ASCII.GetString(Read<Client.sale_result_detail2>(data, ref offset).slno));
                bets.Add(b);
            }
            string ltCode = Encoding.ASCII.GetString(hdr1.lt_code);
            DateTime clientDate;
            try
            {
                clientDate = new DateTime(d.year, d.month, d.day);
            }
            catch (ArgumentOutOfRangeException)
            {
                clientDate = DateTime.MinValue;
            }
            int error;
            Sale sale = State.Sell(c.User, ltCode, Encoding.ASCII.GetString(hdr1.dr_time), clientDate, bets, out error);
            int trno = sale != null ? sale.TranNo : error;

            DateTime now = DateTime.Now;
            List<byte> reply = new List<byte>();
            reply.AddRange(Client.StructureToByteArray(new Client.sale_result_header
            {
                ndetl = 1,
                date = Client.StructureToByteArray(new Globals.b_date { day = (byte)now.Day, month = (byte)now.Month, year = (short)now.Year }),
                tranamt = c.User.TranBal
            }));
            reply.AddRange(Client.StructureToByteArray(new Client.sale_result_header1
            {
                lt_code = hdr1.lt_code,
                sale_ndetl = (short)bets.Count,
                dr_time = Encoding.ASCII.GetBytes((sale != null ? sale.DrawTime : now).ToString("HHmmss"))
            }));
            foreach (Bet b in bets)
            {
                reply.AddRange(Client.StructureToByteArray(new Client.sale_result_detail
                {
                    qty = b.Error != 0 ? b.Error : b.Qty,
                    match_pattern = GameState.Bytes(b.Tuple.ToString().PadLeft(4), 4),
                    slno = GameState.Bytes(b.Code, 4),
                    fno = GameState.Bytes("", 10),
                    ndetl = (short)(b.Error != 0 ? 0 : b.Numbers.Length),
                    srv_trno = trno
                }));
                if (b.Error == 0)
                    foreach (int n in b.Numbers)
                        reply.AddRange(GameState.Bytes(GameState.Slno(n), 4));
            }
            if (sale != null)
                sale.Reply = reply.ToArray();
            Send(c, SALETRAN, trno, reply.ToArray());
            if (sale != null && sale.Game.DrType != 'F')
                Broadcast(State.Draw(sale.Game, now));
        }

        static T Read<T>(byte[] data, ref int offset) where T : struct
        {
            T t = Client.ByteArrayToStructure<T>(data.Skip(offset).ToArray());
            offset += Marshal.SizeOf(typeof(T));
            return t;
        }

        void Claim(Connection c, uint tranNo)
        {
            Sale s = State.FindSale((int)tranNo);
            Client.crwinning_reshdr2 info = new Client.crwinning_reshdr2();
            byte[] claimTime = new byte[0];
            if (s == null || s.User != c.User || s.Cancelled)
                info.srv_trno = info.errorno1 = SaleError.InvalidTicket;
            else if (!s.Drawn)
                info.srv_trno = info.errorno1 = SaleError.NotDeclared;
            else if (s.Claimed)
            {
                info.srv_trno = info.errorno1 = SaleError.Claimed;
                claimTime = BitConverter.GetBytes((uint)(s.ClaimTime - new DateTime(1970, 1, 1)).TotalSeconds);
            }
            else
            {
                s.Claimed = true;
                s.ClaimTime = DateTime.Now;
                info.Amt = s.Win;
            }
            Send(c, CRWIN, info.srv_trno, Client.StructureToByteArray(info).Concat(claimTime).ToArray());
        }

        /// <summary>Sends a draw to every logged-in client.</summary>
        public void Broadcast(Result r)
        {
            List<byte> data = new List<byte>(Client.StructureToByteArray(new Client.broadcast_reshdr
            {
                lt_type = (byte)r.Game.LtType,
                dr_time = Encoding.ASCII.GetBytes(r.DrawTime.ToString("HHmmss")),
                dr_date = Encoding.ASCII.GetBytes(r.DrawTime.ToString("ddMMyyyy")),
                lt_code = GameState.Bytes(r.Game.LtCode, 5),
                ndetl = (short)r.Records.Length
            }));
            foreach (Client.ser_drresult_dtls rec in r.Records)
                data.AddRange(Client.StructureToByteArray(rec));
            Connection[] all;
            lock (connections)
                all = connections.Where(c => c.User != null).ToArray();
            foreach (Connection c in all)
            {
                try
                {
                    Send(c, BROADCAST_RESULT, 0, data.ToArray());
                }
                catch (Exception)
                {
                }
            }
        }

        // Timer games draw at every multiple of their interval and broadcast the result.
        void DrawLoop()
        {
            while (running)
            {
                lock (State.Sync)
                {
                    DateTime now = DateTime.Now;
                    foreach (Game g in State.Games.Where(g => g.DrType == 'F'))
                    {
                        if (!nextDraw.ContainsKey(g))
                            nextDraw[g] = State.NextDraw(g, now);
                        if (now >= nextDraw[g])
                        {
                            Broadcast(State.Draw(g, nextDraw[g]));
                            nextDraw[g] = State.NextDraw(g, nextDraw[g]);
                        }
                    }
                }
                Thread.Sleep(100);
            }
        }
    }
}
