// Stand-in for the Android phone and its Mobisynapse app, and for adb: start it with a state
// folder; it answers the desktop manager on loopback until stopped. Files dropped into the
// state's inbox/ make the phone act: *.sms a new message (stored and pushed to the PC), *.syncstart
// and *.synccancel an Outlook sync start or cancel, *.synchost a request for the PC's host info,
// "announce" a Wi-Fi announcement, "relayfind" a call for the PC's sync relay and *.relaystart a
// sync start sent to that relay.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace PhoneStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string folder = args.FirstOrDefault(a => !a.StartsWith("--"));
            if (folder == null)
            {
                Console.Error.WriteLine("usage: mono Phone.exe <state folder> [--announce]");
                Console.Error.WriteLine("  --announce  announce the phone to a PC on 127.0.0.1:12193 every 5 seconds");
                return 2;
            }
            State st = new State(folder);
            Console.WriteLine("phone {0} ({1}, Android {2}), state in {3}", st.Fact("serial"), st.Fact("name"), st.Fact("osVersion"), st.Root);

            Action<System.Net.Sockets.Socket> command = s => Channels.Serve(st, s);
            Channels.Listen(12062, command, "command channel (Wi-Fi)");
            foreach (int port in new[] { 12059, 12052, 12078 })
            {
                Channels.Listen(port, command, "command channel (Wi-Fi fallback)");
            }
            Channels.Listen(12068, command, "command channel (USB, adb forward tcp:12068 tcp:12062)");
            PushChannel push = new PushChannel(st);
            Channels.Listen(5037, s => Adb.Serve(st, s), "adb server (for the adb script)");
            Channels.ListenForCalls(st);

            bool announce = args.Contains("--announce");
            DateTime lastAnnounce = DateTime.MinValue;
            while (true)
            {
                if (announce && (DateTime.Now - lastAnnounce).TotalSeconds >= 5)
                {
                    Channels.Announce(st);
                    lastAnnounce = DateTime.Now;
                }
                foreach (string file in Directory.GetFiles(Path.Combine(st.Root, "inbox")).OrderBy(f => f))
                {
                    Take(st, push, file);
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>Acts on one inbox file, then deletes it; a file that fails gets ".error" added.</summary>
        private static void Take(State st, PushChannel push, string file)
        {
            string kind = Path.GetExtension(file).ToLowerInvariant();
            if (kind != ".sms" && kind != ".syncstart" && kind != ".synccancel" && kind != ".synchost" && kind != ".relaystart"
                && Path.GetFileName(file) != "announce" && Path.GetFileName(file) != "relayfind")
            {
                return;
            }
            try
            {
                Dictionary<string, string> f = Fields(file);
                Func<string, string> v = k => f.ContainsKey(k) ? f[k] : "";
                if (kind == ".sms")
                {
                    Receive(st, push, v("address"), v("body"), v("date"));
                }
                else if (kind == ".syncstart")
                {
                    push.PostSyncStart(v("host"), v("contact"), v("photo"), v("pcip"), v("token") != "" ? v("token") : st.Fact("deviceId"));
                }
                else if (kind == ".synccancel")
                {
                    push.Post("mbforisscs#:", null);
                }
                else if (kind == ".synchost")
                {
                    // The phone asks the PC for its host info: mbforiss#: and the length (3 digits).
                    string info = v("info").Length > 999 ? v("info").Substring(0, 999) : v("info");
                    push.Post("mbforiss#:" + info.Length.ToString("000"), info);
                }
                else if (kind == ".relaystart")
                {
                    Channels.StartRelaySync(st, v("syncid"), v("password"), v("token") != "" ? v("token") : st.Fact("deviceId"));
                }
                else if (Path.GetFileName(file) == "relayfind")
                {
                    Channels.FindRelay();
                }
                else
                {
                    Channels.Announce(st);
                }
                File.Delete(file);
            }
            catch (Exception e)
            {
                Console.WriteLine("inbox {0}: {1}", Path.GetFileName(file), e.Message);
                File.Move(file, file + ".error");
            }
        }

        /// <summary>A message arrives: it goes into the inbox box of the sms table, and the PC is
        /// told, with the sender's name and contact id looked up in the contacts.</summary>
        private static void Receive(State st, PushChannel push, string address, string body, string date)
        {
            if (address == "")
            {
                throw new InvalidDataException("no address= line");
            }
            date = date == "" ? DateTime.Now.ToString(State.Time) : date;
            Row contact;
            lock (st.Lock)
            {
                Table sms = st.Table("sms");
                Row m = sms.Add();
                m["box"] = "1";
                m["address"] = address;
                m["date"] = date;
                m["body"] = body;
                sms.Save();
                contact = new Senders(st).ByNumber(address);
            }
            Console.WriteLine("new message from " + address);
            push.PostSms(address, body, contact == null ? "" : contact.S("name"), date, contact == null ? 0 : contact.I("id"));
        }

        /// <summary>key=value lines; "\n" in a value is a line break.</summary>
        private static Dictionary<string, string> Fields(string file)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    f[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
                }
            }
            return f;
        }
    }
}
