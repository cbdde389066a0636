// Stand-in for the Android phone and its Mobisynapse app: the phone's side of the Outlook sync
// (CalleDor's SyncService and WifiService), raw commands on the command channel. The phone's
// database for that sync is the file at /sdcard/brararex/data/brararex_tmp.sqlite in the state,
// served and replaced through getFile:/addFile:. Each session and status line is written to
// sync.log in the state folder. Written from the PC code only.
using System;
using System.IO;
using System.Linq;

namespace PhoneStandIn
{
    static class Sync
    {
        public const string Database = "/sdcard/brararex/data/brararex_tmp.sqlite";

        /// <summary>The protocol this phone app (the "system tool") speaks with the PC.</summary>
        private const string ToolProtocol = "1.1";

        private static string token;

        /// <summary>When the running session started; it ends with the PC's final status (100 or
        /// -1), or after ten minutes without one.</summary>
        private static DateTime running = DateTime.MinValue;

        /// <summary>The reply to a raw command, or null when the phone knows no such command.</summary>
        public static string Handle(State st, string command)
        {
            lock (st.Lock)
            {
                if (command == "checkMOfficeProtocolVer")
                {
                    // The PC goes on only on "S": the phone's office app (mofficeProtocol in
                    // device.txt) speaks the same protocol as this app; "H" it is newer (update
                    // this app), "L" older (update the office app).
                    double office, tool = double.Parse(ToolProtocol, System.Globalization.CultureInfo.InvariantCulture);
                    if (!double.TryParse(st.Fact("mofficeProtocol"), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out office))
                    {
                        return Reply.Str("E");
                    }
                    return Reply.Str(office == tool ? "S" : office > tool ? "H" : "L");
                }
                if (command == "getMOfficeVersion")
                {
                    // The office app's sync protocol, which the PC compares with its own 1.1.
                    return Reply.Str(st.Fact("mofficeProtocol"));
                }
                if (command == "isInsertSDCard")
                {
                    return Reply.Bool(Directory.Exists(st.Local("/sdcard")));
                }
                if (command == "startbraraRex" || command.StartsWith("startbraraRex:"))
                {
                    // startbraraRex:<PC host name>: a new token; "" while another sync runs,
                    // "Error" when the office app is missing (no mofficeProtocol).
                    if (st.Fact("mofficeProtocol") == "")
                    {
                        return Reply.Str("Error");
                    }
                    if ((DateTime.Now - running).TotalMinutes < 10)
                    {
                        return Reply.Str("");
                    }
                    token = Guid.NewGuid().ToString("N").Substring(0, 8);
                    running = DateTime.Now;
                    Log(st, "session " + token + " started by " + (command.Length > 14 ? command.Substring(14) : "the PC"));
                    return Reply.Str(token);
                }
                if (command == "cancelSyncForbraraRex")
                {
                    // The PC stops the running session: its token is no longer answered.
                    Log(st, "session " + token + " cancelled by the PC");
                    token = null;
                    running = DateTime.MinValue;
                    return Reply.Bool(true);
                }
                if (command == "SyncTimeForbraraRex")
                {
                    return Reply.Str(DateTime.Now.ToString("yyyy-M-d-H-m-s"));
                }
                if (command.StartsWith("sendbraraRexContent"))
                {
                    // <token>:task,calendar,contact,note
                    string rest = command.Substring("sendbraraRexContent".Length);
                    int colon = rest.IndexOf(':');
                    if (colon < 0 || rest.Substring(0, colon) != token)
                    {
                        return Reply.Str("");
                    }
                    Log(st, "session " + token + " options (task,calendar,contact,note) " + rest.Substring(colon + 1));
                    // The PC pulls the database from the path it is given.
                    return Reply.Str(Database);
                }
                if (command.StartsWith("getbraraRexPrepareProgress"))
                {
                    // The database is ready (100) when it is on the storage; -1 for no database or
                    // an unknown session.
                    bool ready = command.Substring("getbraraRexPrepareProgress".Length) == token && File.Exists(st.Local(Database));
                    return Reply.Int(ready ? 100 : -1);
                }
                if (command.StartsWith("sendbraraRexDB"))
                {
                    // Follows the addFile: that replaced the database.
                    bool ok = command.Substring("sendbraraRexDB".Length) == token && File.Exists(st.Local(Database));
                    Log(st, "session " + token + " database received: " + ok);
                    return Reply.Bool(ok);
                }
                if (command.StartsWith("braraRex:1:"))
                {
                    // The PC's answer to the phone's host request (mbforiss#:).
                    Log(st, "host info from PC: " + command.Substring("braraRex:1:".Length));
                    return Reply.Bool(true);
                }
                if (command.StartsWith("braraRex:"))
                {
                    // braraRex:0:<code>:<text>:<token>; codes 0..99 progress, 100 done, -1 failed.
                    string[] parts = command.Split(':');
                    string from = parts.Last();
                    string code = parts.Length > 2 ? parts[2] : "";
                    if (from == token && (code == "100" || code == "-1"))
                    {
                        running = DateTime.MinValue;
                    }
                    Log(st, "status from PC" + (from == token ? "" : " (other session " + from + ")") + ": "
                        + string.Join(":", parts.Skip(2).Take(parts.Length - 3)));
                    return Reply.Bool(true);
                }
                return null;
            }
        }

        private static void Log(State st, string line)
        {
            File.AppendAllText(Path.Combine(st.Root, "sync.log"), DateTime.Now.ToString(State.Time) + " " + line + "\n");
            Console.WriteLine("  " + line);
        }
    }
}
