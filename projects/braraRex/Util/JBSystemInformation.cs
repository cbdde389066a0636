/*
 * Collects machine details, namely OS version, computer name, network adapter MAC addresses, an
 * IPv4 or IPv6 address, the ports in use, the CPU name, the baseboard serial and the system volume
 * serial, and turns each into a string or number. The MAC and CPU lookups try WMI first and then
 * fall back to helpers in Telrilin.Core.Utils.SystemInformation. Successful results go into static
 * fields, so later calls skip the queries. MACAddress depends on MACAddressSequenceForActivation's
 * '^'-separated format, and GetGeneralId joins CPUName and DiskSerialNumber the same way. Failures
 * mostly become placeholder strings instead of exceptions.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;

namespace braraRex.Util
{
    public  class JBSystemInformation
    {
        /// <summary>
        /// Only VolumeSerialNumber calls this, passing null name buffers with zero sizes and
        /// reading just the serial number.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern long GetVolumeInformation(string PathName,
        StringBuilder VolumeNameBuffer, uint VolumeNameSize,
        ref uint VolumeSerialNumber, ref uint MaximumComponentLength,
        ref uint FileSystemFlags, StringBuilder FileSystemNameBuffer,
        uint FileSystemNameSize);

        /// <summary>
        /// Get the version of the operating system.
        /// </summary>
        /// <returns>The version of the operating system.</returns>
        public static string operatingSystem()
        {
            return Environment.OSVersion.ToString();
        }

        /// <summary>
        /// Get the system major version.
        /// </summary>
        public static int operatingSystemMajorVersion()
        {
            return Environment.OSVersion.Version.Major;
        }

        /// <summary>
        /// Get the system minor version.
        /// </summary>
        public static int operatingSystemMinorVersion()
        {
            return Environment.OSVersion.Version.Minor;
        }

        /// <summary>
        /// Get the system bug fix version.
        /// </summary>
        public static int operatingSystemBugFixVersion() 
        {
            // Returns the Build component of the OS version.
            return Environment.OSVersion.Version.Build;
        }

        /// <summary>
        /// Get the name of the computer.
        /// </summary>
        /// <returns>The name of the computer.</returns>
        public static string computerName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Caches the first entry of the MAC sequence. A placeholder returned by the sequence
        /// method is cached here too.
        /// </summary>
        private static string mac = null;
        public static string MACAddress()
        {
            try
            {
                if (mac == null)
                {
                    string MACAddressStr=MACAddressSequenceForActivation();
                    // Index 0 is the first address in every format the sequence method produces. A
                    // single address has no '^' and comes back whole.
                    mac = MACAddressStr.Split('^')[0];
                }
                return mac;
            }
            catch
            {
                // Nothing is cached on this path, so the next call tries again.
                return "unknow";
            }


        }

        /// <summary>
        /// Set only when a lookup succeeds. When all three attempts fail, the placeholder is
        /// returned but not stored, so each later call repeats every attempt.
        /// </summary>
        private static string macAddressSequenceForActivation = null;
        public static string MACAddressSequenceForActivation()
        {
            if (macAddressSequenceForActivation == null)
            {
                try
                {
                    ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                    ManagementObjectCollection moc = mc.GetInstances();
                    List<string> list = new List<string>(moc.Count);
                    foreach (ManagementObject mo in moc)
                    {
                        // A missing IPEnabled value makes the cast throw, and the empty catch then
                        // moves on to the next method.
                        if ((bool)mo["IPEnabled"] == true)
                        {
                            string mac = mo["MacAddress"].ToString();
                            list.Add(mac);
                        }
                    }
                    // With one enabled adapter the bare address is stored. With two or more, the
                    // addresses are joined with '^', e.g. A and B give "A^B". With none, no return
                    // happens and the fallbacks run.
                    if (list.Count == 1)
                    {
                        macAddressSequenceForActivation = list[0];
                        return macAddressSequenceForActivation;
                    }
                    else if(list.Count != 0)
                    {
                        macAddressSequenceForActivation = string.Join("^", list.ToArray());
                        return macAddressSequenceForActivation;
                    }

                }
                catch (Exception ex1)
                {
                }

                //尝试另外一种方法
                try
                {
                    string[] addresses = Telrilin.Core.Utils.SystemInformation.GetMacAddresses();
                    if (addresses != null && addresses.Length > 0)
                    {
                        // The first address is repeated in front, so {A,B} gives "A^A^B", and
                        // splitting still puts A at index 0.
                        macAddressSequenceForActivation = addresses[0] + "^" + string.Join("^", addresses);
                        return macAddressSequenceForActivation;
                    }
                }
                catch (Exception ex2)
                {
                }

                try
                {
                    string[] addresses = Telrilin.Core.Utils.SystemInformation.GetMacAddresses2();
                    if (addresses != null && addresses.Length > 0)
                    {
                        macAddressSequenceForActivation = addresses[0] + "^" + string.Join("^", addresses);
                        return macAddressSequenceForActivation;
                    }
                }
                catch (Exception e)
                {
                    // Only this third attempt logs its exception. The earlier two swallow theirs.
                    Rallelia.Util.LogUtil.AppendEncodingLog("MAC EX3:" + e.Message + e.StackTrace);
                }

                return "unknowmacaddress";

            }
            return macAddressSequenceForActivation;
        }
        /// <summary>
        /// Get the Internet Protocol Address.
        /// </summary>
        /// <returns>The Internet Protocol Address.</returns>
        public static string WANIPAddress()
        {
            // Get the name of the computer
            string hostName = System.Net.Dns.GetHostName();
            // Get the host addresses of the computer
            // It should be noted that there may be two cards(WLAN,Ethernet) in the computer, 
            // so here it may returns two addresses.
            System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(hostName);
            // Keeps the longest address that contains ':' as the answer if no usable IPv4 address
            // turns up. The result stays null when neither kind is found.
            string addressReserved = null;
            if (addresses.Length > 0)
            {
                for (int i = 0; i < addresses.Length; i++)
                {
                    String addressText = addresses[i].ToString();
                    // An address without ':' is treated as IPv4. A length of 7–15 characters fits
                    // a dotted quad, and the "127" prefix rules out loopback. The first address
                    // that matches is returned right away.
                    if (addressText.IndexOf(":") == -1)
                    {
                        if (addressText.Length > 6 && addressText.Length < 16 && (!addressText.StartsWith("127")))
                            return addressText;
                    }
                    else
                    {
                        if (addressReserved == null || addressReserved.Length < addressText.Length)
                            addressReserved = addressText;
                    }
                }
            }
            return addressReserved;
        }

        public static string[] findUsedPort(int[] port)
        {
            // Returns null on null or empty input. Nothing is executed in that case.
            if (port == null || port.Length == 0) return null;
            string[] portStr = new string[port.Length];
            for (int i = 0; i < portStr.Length; i++)
            {
                // The leading colon and trailing space keep a port from matching inside a longer
                // number. For port 80 the pattern is ":80 ", which does not occur in ":8080 ".
                portStr[i] = ":" + port[i] + " ";
            }
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.StandardInput.WriteLine(" netstat -an ");
            // "exit" ends the shell, so the output stream reaches its end and the read loop below
            // stops.
            p.StandardInput.WriteLine("exit");

            System.IO.StreamReader reader = p.StandardOutput;
            string line = reader.ReadLine();
            List<string> linelist = new List<string>(100);
            int lineCount = 0;
            while (line != null)
            {
                // Post-increment means the lines counted 0 through 7 are skipped, which is the
                // first eight lines of output. Blank lines are dropped as well.
                if (lineCount++ > 7 && line.Trim().Length > 0)
                {
                    linelist.Add(line);
                }
                line = reader.ReadLine();
            }

            List<string> occupied = new List<string>(port.Length);
            for (int i = 0; i < linelist.Count; i++)
            {
                string s = linelist[i];
                // Only the first 33 characters are searched, so a port appearing only later in the
                // line is not counted. A line matching several requested ports is added once per
                // match.
                if (s.Length > 33)
                {
                    for (int j = 0; j < port.Length; j++)
                    {
                        if (s.Substring(0, 33).IndexOf(portStr[j]) != -1)
                        {
                            occupied.Add(s);

                        }
                    }
                }
                // Any line starting with '[' is added with its brackets stripped, whether or not
                // it matches a port.
                if (s.Trim().StartsWith("["))
                {
                    occupied.Add(s.TrimStart('[').TrimEnd(']'));
                }
            }
            // Returns null instead of an empty array when nothing matched.
            if (occupied.Count == 0) return null;
            return occupied.ToArray();
        }

        /// <summary>
        /// Cache for CPUName. Once set, it is never cleared, and it includes the "NoCPUName"
        /// default.
        /// </summary>
        private static string cpuname = null;
        /// <summary>
        /// Reads the SerialNumber of the first Win32_BaseBoard instance. It returns null when there
        /// are no instances or the property is missing, and "NoDiskSN" on any exception. The result
        /// is not cached.
        /// </summary>
        public static string DiskSerialNumber()
        {
            try
            {
                ManagementClass mc = new
                ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection moc = mc.GetInstances();
                string strHardDisk = null;
                foreach (ManagementObject mo in moc)
                {
                    PropertyData property = mo.Properties["SerialNumber"];
                    if (property == null)
                    {
                        break;
                    }
                    // A null property value throws here, which leads to "NoDiskSN".
                    strHardDisk = property.Value.ToString();
                    break;
                }
                return strHardDisk;
            }
            catch (Exception ex2)
            {
                return "NoDiskSN";
            }


        }


        public static string CPUName()
        {
            if (cpuname != null) return cpuname;
            try
            {
                string str;
                ManagementObjectSearcher searcher;
                ManagementObjectCollection queryCollection;
                str = "Select * from Win32_Processor";
                searcher = new ManagementObjectSearcher(str);
                queryCollection = searcher.Get();
                foreach (ManagementObject mo in queryCollection)
                {
                    try
                    {
                        // Takes the first processor's name. If reading it throws, the loop ends
                        // with cpuname still null, and the default applies below.
                        cpuname = mo["name"].ToString();
                        break;
                    }
                    catch (Exception ex3)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex1)
            {
                //try other method
                try
                {
                    string cpu = Telrilin.Core.Utils.SystemInformation.GetCPUName();
                    if (!string.IsNullOrEmpty(cpu))
                    {
                        cpuname = cpu;
                    }
                }
                catch (Exception e)
                {
                    Rallelia.Util.LogUtil.AppendEncodingLog("CPU EX2:" + e.Message + e.StackTrace);
                }

            }
            // The default is stored, so later calls return it without querying again.
            if (cpuname == null) cpuname = "NoCPUName";

            return cpuname;
        }

        public static string GetGeneralId()
        {
            // Joins the two values with '^', giving for example "X^Y". Either part can be a
            // placeholder, and the disk part can be null, which yields "X^".
            return CPUName() + "^" + DiskSerialNumber();
        }

        public static string VolumeSerialNumber()
        {
            string dirsystem = Environment.SystemDirectory;
            // Keeps the first three characters of the system directory, typically a root such as
            // "C:\", because the API expects a volume root.
            dirsystem = dirsystem.Substring(0, 3);
            uint serialNums = 0;
            uint longFilename = 0;
            uint fs = 0;
            GetVolumeInformation(dirsystem, null, 0, ref serialNums, ref longFilename, ref fs, null, 0);
            // Formats the serial as lowercase hex without padding. If the call fails, the serial
            // stays 0 and "0" is returned.
            return serialNums.ToString("x");
        }
    }
}
