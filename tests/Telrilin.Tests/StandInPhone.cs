using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.Tests
{
    /// <summary>
    /// Runs stubs/phone on a copy of its sample state for one test.
    /// </summary>
    public sealed class StandInPhone : IDisposable
    {
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(StandInPhone).Assembly.Location), "../../../../../stubs/phone"));

        private readonly Process process;

        public string State { get; private set; }

        /// <summary>The lines the stand-in printed: the requests it answered.</summary>
        public readonly List<string> Output = new List<string>();

        public StandInPhone()
        {
            State = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(Stubs, "sample-state"), State);
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Stubs, "bin/Debug/net48/Phone.exe") + "\" \"" + State + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            process.OutputDataReceived += (sender, e) =>
            {
                lock (Output)
                {
                    Output.Add(e.Data);
                }
            };
            process.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 12062))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Makes the stand-in the desktop manager's current device over Wi-Fi, as the welcome
        /// page's Wi-Fi connect does; false when the bring-up left no device.
        /// </summary>
        public static bool ConnectOverWifi()
        {
            SingletonProvider<Common>.Instance.CurrentDevice = new Device("127.0.0.1", "127.0.0.1", Device.DEVICE_TYPE_ANDROID, "", BaseDevice.WIFI);
            return SingletonProvider<Common>.Instance.CurrentDevice != null;
        }

        /// <summary>
        /// PATH with the stand-in adb first, for the code that runs adb.
        /// </summary>
        public static void PutAdbFirstOnPath()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(Stubs))
            {
                Environment.SetEnvironmentVariable("PATH", Stubs + ":" + path);
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(from))
            {
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }
}
