// Stand-in for adb: the adb server (127.0.0.1:5037) and the phone's adbd behind it, answering the
// stubs/phone/adb script from the same state as the phone. Output lines are the ones the PC
// matches (Device.cs CheckExistADM, StartADM, InstallApp, UninstallApp, OsVersion; DeviceUtil's
// "adb devices" reader). Written from the PC code only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace PhoneStandIn
{
    static class Adb
    {
        /// <summary>Local ports the stand-in listens on for "adb forward", by phone port.</summary>
        private static readonly Dictionary<int, int> forwards = new Dictionary<int, int> { { 12068, 12062 }, { 12036, 12065 } };

        /// <summary>The script sends its working folder and argument count, a line each, then
        /// each argument ended by a NUL; it gets the exit code on a line, then the output.</summary>
        public static void Serve(State st, Socket s)
        {
            using (s)
            {
                s.ReceiveTimeout = 10000;
                List<byte> bytes = new List<byte>();
                byte[] buffer = new byte[4096];
                string[] fields;
                while (true)
                {
                    fields = Encoding.UTF8.GetString(bytes.ToArray()).Split('\n');
                    int count;
                    if (fields.Length >= 3 && int.TryParse(fields[1], out count)
                        && string.Join("\n", fields.Skip(2)).Count(c => c == '\0') >= count)
                    {
                        break;
                    }
                    int n = s.Receive(buffer);
                    if (n <= 0)
                    {
                        return;
                    }
                    bytes.AddRange(buffer.Take(n));
                }
                List<string> args = string.Join("\n", fields.Skip(2)).Split('\0').Take(int.Parse(fields[1])).ToList();
                StringBuilder output = new StringBuilder();
                int code = Run(st, fields[0], args, output);
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + "adb " + string.Join(" ", args) + " -> " + code);
                s.Send(Encoding.UTF8.GetBytes(code + "\n" + output));
                s.Shutdown(SocketShutdown.Both);
            }
        }

        private static int Run(State st, string cwd, List<string> args, StringBuilder o)
        {
            string wanted = null;
            if (args.Count >= 2 && args[0] == "-s")
            {
                wanted = args[1];
                args = args.Skip(2).ToList();
            }
            string command = args.Count > 0 ? args[0] : "";
            string serial = st.Fact("serial");
            string usb = st.Fact("usb") == "" ? "device" : st.Fact("usb");
            if (command == "devices")
            {
                o.Append("List of devices attached\n");
                if (usb != "none")
                {
                    o.Append(serial + "\t" + usb + "\n");
                }
                o.Append("\n");
                return 0;
            }
            if (command == "kill-server" || command == "start-server")
            {
                return 0;
            }
            if (command == "version" || command == "")
            {
                o.Append("Android Debug Bridge version 1.0.41 (stand-in)\n");
                return command == "" ? 1 : 0;
            }
            if (usb != "device" || (wanted != null && wanted != serial))
            {
                o.Append(usb == "none" ? "error: no devices/emulators found\n" : wanted != null && wanted != serial
                    ? "error: device '" + wanted + "' not found\n" : "error: device offline\n");
                return 1;
            }
            switch (command)
            {
                case "forward":
                    // forward tcp:<pc> tcp:<phone>: the stand-in already listens on the PC ports.
                    int pc, phone;
                    if (args.Count == 3 && int.TryParse(args[1].Replace("tcp:", ""), out pc) && int.TryParse(args[2].Replace("tcp:", ""), out phone)
                        && forwards.ContainsKey(pc) && forwards[pc] == phone)
                    {
                        return 0;
                    }
                    o.Append("error: cannot bind listener: the stand-in forwards only tcp:12068 tcp:12062 and tcp:12036 tcp:12065\n");
                    return 1;
                case "install":
                    string file = args.Skip(1).LastOrDefault(a => !a.StartsWith("-"));
                    string local = file == null ? null : Path.Combine(cwd, file);
                    if (local == null || !File.Exists(local))
                    {
                        o.Append("can't find '" + file + "' to install\n");
                        return 1;
                    }
                    o.Append("\tpkg: /data/local/tmp/" + Path.GetFileName(local) + "\n");
                    string error;
                    if (Apk.Install(st, local, args.Contains("-r"), out error))
                    {
                        o.Append("Success\n");
                    }
                    else
                    {
                        o.Append("Failure [" + error + "]\n");
                    }
                    return 0;
                case "uninstall":
                    o.Append(args.Count > 1 && Apk.Uninstall(st, args[args.Count - 1]) ? "Success\n" : "Failure\n");
                    return 0;
                case "shell":
                    return Shell(st, string.Join(" ", args.Skip(1)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), o);
            }
            o.Append("adb: unknown command " + command + "\n");
            return 1;
        }

        private static int Shell(State st, string[] a, StringBuilder o)
        {
            string line = string.Join(" ", a);
            if (a.Length == 3 && a[0] == "pm" && a[1] == "path")
            {
                Row app;
                lock (st.Lock)
                {
                    app = st.Table("apps").Rows.FirstOrDefault(r => r.S("package") == a[2]);
                }
                if (app != null)
                {
                    o.Append("package:" + app.S("sourceDir") + "\n");
                }
                return 0;
            }
            if (a.Length == 4 && a[0] == "am" && a[1] == "start" && a[2] == "-n")
            {
                string component = a[3];
                string package = component.Split('/')[0];
                if (!component.Contains("/"))
                {
                    o.Append("Error: Bad component name: " + component + "\n");
                }
                else if (!st.AppInstalled(package))
                {
                    o.Append("Starting: Intent { cmp=" + component + " }\nError: Activity class {" + component + "} does not exist.\n");
                }
                else
                {
                    o.Append("Starting: Intent { cmp=" + component + " }\n");
                }
                return 0;
            }
            if (a.Length == 2 && a[0] == "getprop")
            {
                Dictionary<string, string> props = new Dictionary<string, string>
                {
                    { "ro.build.version.release", st.Fact("osVersion") },
                    { "ro.product.model", st.Fact("model") },
                    { "ro.serialno", st.Fact("serial") },
                };
                o.Append((props.ContainsKey(a[1]) ? props[a[1]] : "") + "\n");
                return 0;
            }
            o.Append("/system/bin/sh: " + (a.Length > 0 ? a[0] : line) + ": not found\n");
            return 0;
        }
    }
}
