/*
 * Checks and renews a per-machine product activation with a remote server, and decides from the
 * stored result which modules are enabled. DoActivate builds a payload from account details and
 * hardware fingerprints (adapter addresses, processor ID, system volume serial, product UUID),
 * encodes it with Encoder into a query string, downloads the reply and writes its decoded fields
 * and module line into Settings. DoCreditActivate later rebuilds an MD5 from this machine's
 * fingerprint and the stored trial and expiry values, and accepts the saved success code only when
 * it matches and the expiry passes a time check. DecodeModuleInfo reads the module line saved by
 * DoActivate, and Settings is the state all of these share.
 */
using System;
using System.Net;
using System.Management;
using System.IO;
using System.Collections.Generic;

using Telrilin.Core.DalneLia;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.Core.Utils;

namespace Telrilin.DesktopManager.Framework.Activation
{
    public class UserActivation
    {
        private const String ACTIVATE_URL = "http://www.brinovan.example/app/active.php";
        private const String MESSAGE_INVALID_EMAIL = "Invalid Activation Email.";
        private const String MESSAGE_NETWORK_CONNECTION = "Please make sure you have working internet connection.";

        public const int ACTIVATE_NON_NETWORK = -1;
        public const int ACTIVATE_SUCCEED = 0;
        public const int ACTIVATE_DECODE_FAIL = 1;
        public const int ACTIVATE_OTHER = 2;

        /// <summary>
        /// Returns true only when the stored success code equals the freshly computed hash, so a
        /// code saved on another machine, or edited trial or expiry values, fail the comparison;
        /// any exception leaves the result false.
        /// </summary>
        public static bool DoCreditActivate()
        {
            bool result = false;
            String activateCode = Settings.ActivitedSuccessCode;
            try
            {
                // The pieces and their order must match whatever produced the stored code; the
                // address here is the single first adapter address, not the ^-joined list that
                // DoActivate sends.
                String code = Settings.GetMD5("brinovan+" + GetFirstMacAddress() + "+" + GetUniqueID() + "-+" + Settings.ActivatedTrial + "+" + DateTimeUtil.UTCStringFromDate(Settings.NextActivateTime) + "*telrilin");
                if (code.Equals(activateCode))
                {
                    DateTime insecticideTime = Settings.NextActivateTime;
                    DateTime maker = Settings.ActivateTime;
                    // Both conditions must hold: the expiry is still after the local time, and
                    // ComputeDateDif of expiry and activation time is at most 15, so a difference
                    // of 10 passes and 30 fails, in whatever unit ComputeDateDif returns.
                    if (insecticideTime.CompareTo(DateTime.Now) > 0
                         && DateTimeUtil.ComputeDateDif(insecticideTime, maker) <= 15)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
            }
            return result;
        }

        /// <summary>
        /// Returns true on a stored activation or a skipped random check, false otherwise;
        /// recMessageFromServer receives the server text or an error message for the caller to
        /// show.
        /// </summary>
        public static bool DoActivate(bool isRandom, String email, String pwd,bool isNewUser, String deviceType,String deviceName,String deviceId,String deviceOsVer,String deviceAppVer, ref String recMessageFromServer)
        {
            // Set before any request, so the one-argument DecodeModuleInfo switches to the stored
            // module list even if this call then fails.
            if (isNewUser)
            {
                Settings.IsDifferentVersion = true;
            }

            if (isRandom)
            {
                Random rnd = new Random();
                // Next(1, 10) yields 1 to 9, and only 1, 7 and 9 go on, so a random check contacts
                // the server in 3 of 9 calls and otherwise returns true without touching Settings.
                int rand = rnd.Next(1, 10);
                if (rand != 1 && rand != 7 && rand != 9)
                {
                    return true;
                }
            }
            DateTime now = DateTime.Now;
            String nowTimeStr = DateTimeUtil.UTCStringFromDate(now);
            try
            {
                #region Prepare Send Message
                String version = "V2.1.1.11";
                // Slot positions form the payload layout given to Encoder; reordering or inserting
                // fields changes the encoded query. Empty device fields become "NULL" so no slot
                // is empty.
                String[] messages = new String[15];
                messages[0] = (isNewUser == true ? "0" : "1");
                messages[1] = email;
                messages[2] = pwd;
                messages[3] = (String.IsNullOrEmpty(deviceType)?"NULL":deviceType);
                messages[4] = (String.IsNullOrEmpty(deviceId) ? "NULL" : deviceId);
                messages[5] = (String.IsNullOrEmpty(deviceName) ? "NULL" : deviceName);
                messages[6] = (String.IsNullOrEmpty(deviceOsVer) ? "NULL" : deviceOsVer);
                messages[7] = (String.IsNullOrEmpty(deviceAppVer) ? "NULL" : deviceAppVer);
                // May hold several addresses joined with ^, unlike the single address used in the
                // hash in DoCreditActivate.
                messages[8] = GetMacAddress();
                messages[9] = GetUniqueID();
                String hostName = System.Net.Dns.GetHostName();
                messages[10] = (String.IsNullOrEmpty(hostName) ? "NULL" : hostName);
                messages[11] = System.Environment.OSVersion.ToString();
                messages[12] = version;
                messages[13] = nowTimeStr;
                messages[14] = "brinovan";

                Encoder encoder = new Encoder();
                String cagtegoryStr = encoder.getEncodingString(messages);
                String url = String.Format("{0}?p={1}", ACTIVATE_URL, cagtegoryStr) + "&verCode=30";
                // Only spaces are escaped; every other character stays as Encoder produced it.
                url = url.Replace(" ", "%20");
                #endregion

                #region Download and Decode Message
                WebClient wClient = new WebClient();
                Byte[] recMessageBody = null;
                // Network or HTTP errors throw here and end up in the catch, which reports
                // MESSAGE_NETWORK_CONNECTION.
                recMessageBody = wClient.DownloadData(url);
                #endregion

                if (recMessageBody != null)
                {
                    #region Check And Dispose Message
                    #region Decode Activation Message
                    String recMsg = System.Text.Encoding.ASCII.GetString(recMessageBody);
                    // A reply starting with "Failed:" goes back to the caller verbatim, with false
                    // and no Settings changes.
                    if (recMsg.StartsWith("Failed:"))
                    {
                        recMessageFromServer = recMsg;
                        return false;
                    }
                    // The first line carries the encoded fields and the second the module string
                    // stored at ActivatedModules.
                    String[] recMsgArr = recMsg.Split("\n".ToCharArray());
                    // Expected fields: [0] success code, [1] trial value, [2] next activation time
                    // as a UTC string, [3] password kept for new users, [4] message for the
                    // caller.
                    String[] recMessage = encoder.getDecodingString(recMsgArr[0], 5);
                    #endregion

                    #region Check           
                    // Any other field count resets the failure counter and returns false, leaving
                    // the earlier activation fields in place.
                    if (recMessage.Length != 5)
                    {
                        Settings.FailedActivationIters = 0;
                        recMessageFromServer = "Unknow error.";
                        return false;
                    }
                    #endregion

                    #region Save Message
                    Settings.IsDifferentVersion = true;
                    if (isNewUser)
                    {
                        Settings.CustomerEmail = email;
                        Settings.CustomerPwd = recMessage[3];
                    }
                    //Save the account information
                    Settings.IsDifferentVersion = true;
                    Settings.ActivitedSuccessCode = recMessage[0];
                    Settings.ActivatedTrial = recMessage[1];
                    // The local request time becomes the activation time, which DoCreditActivate
                    // compares against the expiry.
                    Settings.ActivateTime = now;
                    // This expiry feeds both the hash input and the expiry check in
                    // DoCreditActivate.
                    Settings.NextActivateTime = DateTimeUtil.DateFromUTCString(recMessage[2]);
                    recMessageFromServer = recMessage[4];
                    // Stored still encoded; DecodeModuleInfo decodes it each time a module is
                    // checked.
                    Settings.ActivatedModules = recMsgArr[1];
                    Settings.FailedActivationIters = 0;
                    return true;
                    #endregion
                    #endregion
                }
            }
            catch (Exception e)
            {
                recMessageFromServer = MESSAGE_NETWORK_CONNECTION;
                // During random checks, failures are tolerated while the counter is below 3: with
                // the counter at 0, 1 or 2 the call returns true and increments it, and at 3 it
                // returns false. Any successful reply resets the counter to 0. Non-random calls
                // always return false here.
                if (isRandom && Settings.FailedActivationIters < 3)
                {
                    Settings.FailedActivationIters++;
                    return true;
                }
            }
            // Also reached when DownloadData returns null.
            return false;
        }

        /// <summary>
        /// Decodes module as a single field, splits it into entries and finds the first entry that
        /// starts with the MD5 of moduleName. The module is enabled only if that entry ends in "1",
        /// so an entry of hash followed by "1" gives true and hash followed by "0" gives false. A
        /// null or empty module, no matching entry, or a decode error all give false.
        /// </summary>
        public static bool DecodeModuleInfo(String module, String moduleName)
        {
            bool decode = false;
            if (!String.IsNullOrEmpty(module))
            {
                try
                {
                    Encoder encoder = new Encoder();
                    String[] amStrs = encoder.getDecodingString(module, 1);
                    if (amStrs != null && amStrs.Length > 0)
                    {
                        String amStr = amStrs[0];
                        // Each of ';' and '@' is a separator on its own, so "a;@b" splits into
                        // "a", "" and "b".
                        String[] ams = amStr.Split(";@".ToCharArray());
                        if (ams != null && ams.Length > 0)
                        {
                            String m_t = Settings.GetMD5(moduleName);
                            for (int i = 0; i < ams.Length; i++)
                            { 
                                if(ams[i].StartsWith(m_t))
                                {
                                    // Only the first matching entry is checked; its last character
                                    // is the enabled flag.
                                    if(!"1".Equals(ams[i].Substring(ams[i].Length - 1, 1)))
                                    {
                                        break;
                                    }
                                    decode = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                { 
                }
            }
            return decode;
        }

        /// <summary>
        /// While IsDifferentVersion is false, every module counts as enabled; once DoActivate has
        /// set it, the stored module list decides.
        /// </summary>
        public static bool DecodeModuleInfo(String moduleName)
        {
            bool decode = false;

            if (Settings.IsDifferentVersion)
            {
                decode = UserActivation.DecodeModuleInfo(Settings.ActivatedModules, moduleName);
            }
            else
            {
                decode = true;
            }
            return decode;
        }

        #region Utils for getting device information
        /// <summary>
        /// Picks the fixed drive whose root begins the system directory, defaulting to "c:\\", then
        /// returns the VolumeSerialNumber of the WMI logical disk whose DeviceID is contained in
        /// that root; it returns "NULL" if nothing matches or WMI fails.
        /// </summary>
        private static String GetLogicalDisk()
        {
            String volumeSerialNumber = "NULL";
            try
            {
                String localWDir = "c:\\";
                DriveInfo[] dInfos = DriveInfo.GetDrives();
                foreach (DriveInfo d in dInfos)
                {
                    // A drive that throws while being read is skipped without ending the search.
                    try
                    {
                        if (d.DriveType == DriveType.Fixed && Environment.SystemDirectory.StartsWith(d.Name))
                        {
                            localWDir = d.Name;
                            break;
                        }
                    }
                    catch { }
                }

                using (ManagementClass dClazz = new ManagementClass("win32_logicaldisk"))
                {
                    using (ManagementObjectCollection ds = dClazz.GetInstances())
                    {
                        foreach (ManagementObject currObj in ds)
                        {
                            if (localWDir.Contains(currObj["DeviceID"].ToString()))
                            {
                                volumeSerialNumber = currObj.Properties["VolumeSerialNumber"].Value.ToString();
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
            return volumeSerialNumber;
        }

        /// <summary>
        /// Concatenates processor ID, system volume serial and product UUID. Each part falls back
        /// on its own ("NULL", "NULL", then "" or null, which adds nothing), so some ID string is
        /// always returned.
        /// </summary>
        private static String GetUniqueID()
        {
            String uniqueID = "NULL";
            try
            {
                ManagementClass mClazz = new ManagementClass("Win32_Processor");
                ManagementObjectCollection mobs = mClazz.GetInstances();
                // The loop keeps overwriting, so on several processors the last one's ID is kept.
                foreach (ManagementObject curObj in mobs)
                {
                    uniqueID = curObj.Properties["ProcessorId"].Value.ToString();
                }

                mobs = null;
                mClazz = null;
            }
            catch { }

            String lgDisk = GetLogicalDisk();

            return uniqueID + lgDisk + GetUUID();
        }

        /// <summary>
        /// Tries the first IP-enabled adapter from WMI, then the first entry of GetMacAddresses,
        /// then GetMacAddresses2. Each stage runs only while the result is still null or empty, and
        /// "unknowmacaddress" is the final fallback.
        /// </summary>
        private static String GetFirstMacAddress()
        {
            String mac = null;
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection mb = mc.GetInstances();
                foreach (ManagementObject mo in mb)
                {
                    if ((bool)mo["IPEnabled"])
                    {
                        mac = mo["MacAddress"].ToString();
                        break;
                    }
                }
            }
            catch { }

            try
            {
                if (mac == null || "".Equals(mac))
                {
                    String[] mmac = SystemInformation.GetMacAddresses();
                    if (mmac != null && mmac.Length > 0)
                    {
                        mac = mmac[0];
                    }
                }
            }
            catch { }

            try
            {
                if (mac == null || "".Equals(mac))
                {
                    String[] mmac = SystemInformation.GetMacAddresses2();
                    if (mmac != null && mmac.Length > 0)
                    {
                        mac = mmac[0];
                    }
                }
            }
            catch { }

            if (mac == null || "".Equals(mac))
            {
                mac = "unknowmacaddress";
            }
            return mac;
        }

        /// <summary>
        /// From WMI, one IP-enabled adapter gives its address and several give "A^B". With none,
        /// the fallback lists put their first address in front of the full list, so ["A","B"]
        /// becomes "A^A^B"; the WMI result and the fallback result therefore differ in shape.
        /// </summary>
        private static String GetMacAddress()
        {
            String mac;
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection mb = mc.GetInstances();
                List<String> addrs = new List<String>(mb.Count);
                foreach (ManagementObject mo in mb)
                {
                    if ((bool)mo["IPEnabled"])
                    {
                        String cm = mo["MacAddress"].ToString();
                        addrs.Add(cm);
                    }
                }
                if (addrs.Count == 1)
                {
                    mac = addrs[0];
                    return mac;
                }

                if (addrs.Count != 0)
                {
                    mac = String.Join("^", addrs.ToArray());
                    return mac;
                }
               
            }
            catch (Exception)
            {
            }

            try
            {
                String[] mmac = SystemInformation.GetMacAddresses();
                if (mmac != null && mmac.Length > 0)
                {
                    mac = mmac[0] + "^" + String.Join("^", mmac);
                    return mac;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                String[] mmac = SystemInformation.GetMacAddresses2();
                if (mmac != null && mmac.Length > 0)
                {
                    mac = mmac[0] + "^" + String.Join("^", mmac);
                    return mac;
                }
            }
            catch (Exception)
            {
            }

            return "unknowmacaddress";
        }

        /// <summary>
        /// Returns the first product row's trimmed UUID followed by its trimmed IdentifyingNumber,
        /// null when there are no rows, and "" on an exception.
        /// </summary>
        private static String GetUUID()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_ComputerSystemProduct");
                String uniqueID = null;
                foreach (ManagementObject domain in searcher.Get())
                {
                    uniqueID = domain["UUID"].ToString().Trim() + domain["IdentifyingNumber"].ToString().Trim();
                    break;
                }
                return uniqueID;
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion
    }
}
