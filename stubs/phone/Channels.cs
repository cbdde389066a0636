// Stand-in for the Android phone and its Mobisynapse app: its sockets on loopback. The command
// channel (one request a connection: an XML call ending at </call>, or one raw command), the raw
// file flows (addFile:, getFile:, captureScreen and the image replies), the push channel the PC
// waits on for new-SMS and Outlook-sync packets, and the Wi-Fi announcement to the PC's port 12193.
// Framing as NetworkConn, USBNetworkConn/WifiNetworkConn, CalleDor's WifiService and MainForm's
// reader expect it. Written from the PC code only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PhoneStandIn
{
    static class Channels
    {
        private const string ReceiveReady = "RECEIVE_READY";
        private const string PleaseSendCommand = "PLEASE_SEND_COMMOND";

        public static void Listen(int port, Action<Socket> serve, string what)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                Console.WriteLine("port {0} ({1}) not served: {2}", port, what, e.Message);
                return;
            }
            Console.WriteLine("127.0.0.1:{0}  {1}", port, what);
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try
                        {
                            serve(s);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("  port {0}: {1}", port, e.Message);
                            s.Close();
                        }
                    });
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        // ---------------------------------------------------------------- command channel

        /// <summary>One connection of the command channel. Nobody answers while the phone app is
        /// not installed.</summary>
        public static void Serve(State st, Socket s)
        {
            using (s)
            {
                s.ReceiveTimeout = 60000;
                if (!st.AppInstalled(State.AppPackage))
                {
                    Console.WriteLine("  " + State.AppPackage + " is not installed: connection closed");
                    return;
                }
                string text = ReadCommand(s);
                if (text != null)
                {
                    Answer(st, s, text);
                }
                Close(s);
            }
        }

        /// <summary>An XML call is read up to &lt;/call&gt;; anything else is what arrives at once.</summary>
        private static string ReadCommand(Socket s)
        {
            MemoryStream bytes = new MemoryStream();
            byte[] buffer = new byte[8192];
            int n = s.Receive(buffer);
            if (n <= 0)
            {
                return null;
            }
            bytes.Write(buffer, 0, n);
            bool xml = Encoding.UTF8.GetString(bytes.ToArray()).TrimStart().StartsWith("<");
            while (xml ? !Encoding.UTF8.GetString(bytes.ToArray()).Contains("</call>") : s.Poll(50000, SelectMode.SelectRead) && s.Available > 0)
            {
                n = s.Receive(buffer);
                if (n <= 0)
                {
                    break;
                }
                bytes.Write(buffer, 0, n);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static void Answer(State st, Socket s, string text)
        {
            string t = text.Trim();
            string shown = t.StartsWith("<") ? CallName(t) : t.Length > 80 ? t.Substring(0, 80) + "..." : t;
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + shown);
            if (t.StartsWith("addFile:"))
            {
                Push(st, s, t);
                return;
            }
            if (t.StartsWith("getFile:"))
            {
                string local = st.Local(t.Substring("getFile:".Length));
                SendRaw(s, local != null && File.Exists(local) ? File.OpenRead(local) : null);
                return;
            }
            if (t == "captureScreen")
            {
                SendRaw(s, new MemoryStream(Screen(st)));
                return;
            }
            object reply;
            try
            {
                reply = t.StartsWith("<") ? Commands.Handle(st, Request.Parse(t)) : Sync.Handle(st, t);
            }
            catch (Exception e)
            {
                Console.WriteLine("  failed: " + e.Message);
                reply = Reply.Bool(false);
            }
            if (reply == null)
            {
                Console.WriteLine("  not a command this phone knows");
                reply = Reply.Bool(false);
            }
            Blob blob = reply as Blob;
            if (blob != null)
            {
                SendRaw(s, blob.Bytes == null ? null : new MemoryStream(blob.Bytes));
            }
            else
            {
                Send(s, (string)reply);
            }
        }

        /// <summary>The screen: screen.png of the state when there is one, else the home screen,
        /// the wallpaper (device.txt) on a 240x400 display.</summary>
        private static byte[] Screen(State st)
        {
            string screen = Path.Combine(st.Root, "screen.png");
            if (File.Exists(screen))
            {
                return File.ReadAllBytes(screen);
            }
            using (Bitmap display = new Bitmap(240, 400))
            using (Graphics g = Graphics.FromImage(display))
            using (MemoryStream png = new MemoryStream())
            {
                g.Clear(Color.FromArgb(32, 32, 32));
                string wallpaper = st.Local(st.Fact("wallpaper"));
                if (wallpaper != null && File.Exists(wallpaper))
                {
                    try
                    {
                        using (Image image = Image.FromFile(wallpaper))
                        {
                            g.DrawImage(image, 0, 0, 240, 400);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("  wallpaper not drawn: " + e.Message);
                    }
                }
                display.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        private static string CallName(string xml)
        {
            int i = xml.IndexOf("method=\"");
            if (i < 0)
            {
                return "(xml)";
            }
            string method = xml.Substring(i + 8, Math.Max(0, xml.IndexOf('"', i + 8) - i - 8));
            return method.Substring(method.LastIndexOf('.') + 1);
        }

        /// <summary>addFile:&lt;remote&gt;:&lt;length&gt;:&lt;unused&gt;:&lt;True|False&gt;. The phone answers
        /// RECEIVE_READY, takes the bytes, then answers a Boolean, or PLEASE_SEND_COMMOND when the
        /// PC has a follow-up command, and answers that one.</summary>
        private static void Push(State st, Socket s, string header)
        {
            string[] parts = header.Split(':');
            long length;
            if (parts.Length < 5 || !long.TryParse(parts[parts.Length - 3], out length))
            {
                Send(s, Reply.Bool(false));
                return;
            }
            bool hasCommand = parts[parts.Length - 1].Trim().Equals("True", StringComparison.OrdinalIgnoreCase);
            string remote = string.Join(":", parts, 1, parts.Length - 4);
            string local = st.Local(remote);
            Send(s, ReceiveReady);

            bool ok = local != null && !Directory.Exists(local);
            Stream output = Stream.Null;
            if (ok)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                output = File.Create(local);
            }
            using (output)
            {
                byte[] buffer = new byte[8192];
                long got = 0;
                while (got < length)
                {
                    int n = s.Receive(buffer, (int)Math.Min(buffer.Length, length - got), SocketFlags.None);
                    if (n <= 0)
                    {
                        break;
                    }
                    output.Write(buffer, 0, n);
                    got += n;
                }
                ok = ok && got == length;
            }
            Console.WriteLine("  {0} bytes to {1}: {2}", length, remote, ok ? "stored" : "failed");
            if (ok && hasCommand)
            {
                Send(s, PleaseSendCommand);
                string command = ReadCommand(s);
                if (command != null)
                {
                    Answer(st, s, command);
                }
                return;
            }
            Send(s, Reply.Bool(ok));
        }

        /// <summary>The raw reply: the length alone, then, after the PC's RECEIVE_READY, the bytes.
        /// A missing file is length 0 and nothing more.</summary>
        private static void SendRaw(Socket s, Stream data)
        {
            using (data)
            {
                long length = data == null ? 0 : data.Length;
                Send(s, length.ToString());
                if (length == 0)
                {
                    return;
                }
                string got = "";
                byte[] buffer = new byte[8192];
                while (!got.Contains(ReceiveReady))
                {
                    int n = s.Receive(buffer);
                    if (n <= 0)
                    {
                        return;
                    }
                    got += Encoding.UTF8.GetString(buffer, 0, n);
                }
                int read;
                while ((read = data.Read(buffer, 0, buffer.Length)) > 0)
                {
                    s.Send(buffer, read, SocketFlags.None);
                }
            }
        }

        private static void Send(Socket s, string text)
        {
            s.Send(Encoding.UTF8.GetBytes(text));
        }

        private static void Close(Socket s)
        {
            try
            {
                s.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
        }

        // ---------------------------------------------------------------- Wi-Fi announcement

        /// <summary>The phone makes itself known to a PC listening on 12193 (UCWelcome's bgwRecv):
        /// "Mobisynapse&lt;security code&gt;:&lt;device name&gt;:&lt;os version&gt;". Loopback only.</summary>
        public static void Announce(State st)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, 12193);
                    byte[] text = Encoding.ASCII.GetBytes("Mobisynapse" + st.Fact("securityCode") + ":" + st.Fact("name") + ":" + st.Fact("osVersion"));
                    client.GetStream().Write(text, 0, text.Length);
                    Console.WriteLine("announced to 127.0.0.1:12193");
                }
            }
            catch (SocketException)
            {
            }
        }

        // ---------------------------------------------------------------- the sync relay (EvsaRel)

        /// <summary>The phone looks for the PC's sync relay: UDP "Brinovan" to 9053, whose answer
        /// "&lt;security code&gt;|&lt;host name&gt;" comes on UDP 11777. Loopback only.</summary>
        public static void FindRelay()
        {
            using (UdpClient answers = new UdpClient(new IPEndPoint(IPAddress.Loopback, 11777)))
            using (UdpClient call = new UdpClient())
            {
                answers.Client.ReceiveTimeout = 5000;
                byte[] text = Encoding.ASCII.GetBytes("Brinovan");
                call.Send(text, text.Length, "127.0.0.1", 9053);
                IPEndPoint from = null;
                Console.WriteLine("relay answered: " + Encoding.UTF8.GetString(answers.Receive(ref from)));
            }
        }

        /// <summary>The phone asks the relay on 11071 to start a sync: "mbforissst#:" with six
        /// lengths (sync id 3, device id 3, password 3, app version 2, phone address 3, token 2
        /// digits), a line break and the fields. The relay's statuses come on the command channel.</summary>
        public static void StartRelaySync(State st, string syncId, string password, string token)
        {
            string version = st.Fact("mofficeProtocol"), deviceId = st.Fact("deviceId");
            string header = "mbforissst#:" + syncId.Length.ToString("000") + deviceId.Length.ToString("000") + password.Length.ToString("000")
                + version.Length.ToString("00") + "000" + token.Length.ToString("00");
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, 11071);
                byte[] text = Encoding.UTF8.GetBytes(header + "\n" + syncId + deviceId + password + version + token);
                client.GetStream().Write(text, 0, text.Length);
                client.Client.Shutdown(SocketShutdown.Send);
                Console.WriteLine("asked the relay to sync, token " + token);
            }
        }

        /// <summary>The PC's call "Mobisynapse" on UDP 12577 is answered by the announcement.</summary>
        public static void ListenForCalls(State st)
        {
            UdpClient udp;
            try
            {
                udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 12577));
            }
            catch (SocketException e)
            {
                Console.WriteLine("udp 12577 (Wi-Fi search) not served: " + e.Message);
                return;
            }
            Console.WriteLine("127.0.0.1:12577  Wi-Fi search (udp)");
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data = udp.Receive(ref from);
                    if (IPAddress.IsLoopback(from.Address) && Encoding.UTF8.GetString(data).StartsWith("Mobisynapse"))
                    {
                        Announce(st);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }

    /// <summary>
    /// The push channel (phone port 12065, which USB reaches through adb forward tcp:12036): the PC
    /// connects and waits for one packet, its header alone in the first read, the rest after. A
    /// PC left waiting 20 seconds gets the keep-alive "nsnew#:0000000000" (it gives up after 30).
    /// </summary>
    class PushChannel
    {
        private class Waiting
        {
            public Socket Socket;
            public DateTime Since;
        }

        private readonly State st;
        private readonly List<Waiting> waiting = new List<Waiting>();
        private readonly Queue<string[]> packets = new Queue<string[]>();

        public PushChannel(State st)
        {
            this.st = st;
            Channels.Listen(12065, Accept, "push channel (Wi-Fi)");
            Channels.Listen(12036, Accept, "push channel (USB, adb forward tcp:12036 tcp:12065)");
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Accept(Socket s)
        {
            if (!st.AppInstalled(State.AppPackage))
            {
                s.Close();
                return;
            }
            lock (waiting)
            {
                waiting.Add(new Waiting { Socket = s, Since = DateTime.Now });
            }
        }

        /// <summary>Queues a packet (header, then body or null) for the PCs waiting now or next.</summary>
        public void Post(string header, string body)
        {
            lock (waiting)
            {
                packets.Enqueue(new[] { header, body });
            }
        }

        /// <summary>A new SMS: nsnew#: and the lengths of address (2 digits), body (4), name (2)
        /// and date (2); the body is those four, then the sender's contact id and one end char.</summary>
        public void PostSms(string address, string body, string name, string date, int person)
        {
            address = Cut(address, 99);
            body = Cut(body, 9999);
            name = Cut(name, 99);
            date = Cut(date, 99);
            Post("nsnew#:" + address.Length.ToString("00") + body.Length.ToString("0000") + name.Length.ToString("00") + date.Length.ToString("00"),
                address + body + name + date + person + "\n");
        }

        /// <summary>Start an Outlook sync: mbforissst#: and the lengths of host address (3), contact
        /// (3), photo (3), PC IP (2) and device id (2), then the five fields.</summary>
        public void PostSyncStart(string host, string contact, string photo, string pcIp, string token)
        {
            host = Cut(host, 999);
            contact = Cut(contact, 999);
            photo = Cut(photo, 999);
            pcIp = Cut(pcIp, 99);
            token = Cut(token, 99);
            Post("mbforissst#:" + host.Length.ToString("000") + contact.Length.ToString("000") + photo.Length.ToString("000")
                + pcIp.Length.ToString("00") + token.Length.ToString("00"), host + contact + photo + pcIp + token);
        }

        private static string Cut(string s, int max)
        {
            s = s ?? "";
            return s.Length > max ? s.Substring(0, max) : s;
        }

        private void Run()
        {
            while (true)
            {
                Thread.Sleep(200);
                lock (waiting)
                {
                    // A PC that went away shows as readable with nothing to read.
                    waiting.RemoveAll(w =>
                    {
                        bool gone = w.Socket.Poll(0, SelectMode.SelectRead) && w.Socket.Available == 0;
                        if (gone)
                        {
                            w.Socket.Close();
                        }
                        return gone;
                    });
                    while (packets.Count > 0 && waiting.Count > 0)
                    {
                        string[] packet = packets.Dequeue();
                        Console.WriteLine("push to {0} PC(s): {1}", waiting.Count, packet[0]);
                        foreach (Waiting w in waiting)
                        {
                            SendLater(w.Socket, packet[0], packet[1]);
                        }
                        waiting.Clear();
                    }
                    foreach (Waiting w in waiting.Where(w => (DateTime.Now - w.Since).TotalSeconds > 20).ToList())
                    {
                        SendLater(w.Socket, "nsnew#:0000000000", null);
                        waiting.Remove(w);
                    }
                }
            }
        }

        /// <summary>The header alone, a pause so the PC reads it alone, then the body; then the
        /// phone closes and the PC connects anew for the next packet.</summary>
        private static void SendLater(Socket s, string header, string body)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    s.Send(Encoding.UTF8.GetBytes(header));
                    if (body != null)
                    {
                        Thread.Sleep(300);
                        s.Send(Encoding.UTF8.GetBytes(body));
                    }
                    Thread.Sleep(100);
                    s.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                }
                s.Close();
            });
        }
    }
}
