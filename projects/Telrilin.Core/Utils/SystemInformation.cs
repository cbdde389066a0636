using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

namespace Telrilin.Core.Utils
{
    /// <summary>
    /// Machine facts read without WMI, for the callers' fallbacks.
    /// </summary>
    public class SystemInformation
    {
        /// <summary>
        /// MAC addresses ("00:1A:2B:3C:4D:5E") of the network adapters that are up.
        /// </summary>
        public static string[] GetMacAddresses()
        {
            return MacAddresses(true);
        }

        /// <summary>
        /// MAC addresses of every adapter that has one, up or not.
        /// </summary>
        public static string[] GetMacAddresses2()
        {
            return MacAddresses(false);
        }

        private static string[] MacAddresses(bool upOnly)
        {
            List<string> addresses = new List<string>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback
                    || (upOnly && adapter.OperationalStatus != OperationalStatus.Up))
                {
                    continue;
                }
                byte[] bytes = adapter.GetPhysicalAddress().GetAddressBytes();
                if (bytes.Length == 0)
                {
                    continue;
                }
                addresses.Add(BitConverter.ToString(bytes).Replace('-', ':'));
            }
            return addresses.ToArray();
        }

        /// <summary>
        /// The processor's name, or "" when this machine does not tell it.
        /// </summary>
        public static string GetCPUName()
        {
            string name = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            if (File.Exists("/proc/cpuinfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                {
                    if (line.StartsWith("model name"))
                    {
                        return line.Substring(line.IndexOf(':') + 1).Trim();
                    }
                }
            }
            return "";
        }
    }
}
