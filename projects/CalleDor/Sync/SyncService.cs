/*
 * Runs a sync between a phone reached over Wi-Fi and an Outlook add-in listening on a loopback TCP
 * port, with this class passing data between the two. StartSync first runs requiredCheckForSync
 * (Outlook installed and recent enough, add-in registered, protocol versions, SD card). It then
 * starts Outlook when none runs and stops when several run or the add-in's load setting had to be
 * changed. DoSync connects to the add-in and exchanges version, password, command and sync time,
 * then hands over to SyncTask. SyncTask has the phone export its database, downloads it, gives its
 * path to the add-in, follows the add-in's progress, pushes the file the add-in names back to the
 * phone and polls until the phone finishes. Progress goes out through the caller's
 * BackgroundWorker, and ADDIN_PORT is static state shared by every sync.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Telrilin.DesktopManager.Framework.Util;
using Microsoft.Win32;
using Telrilin.DesktopManager.Framework;
using Constant = Telrilin.DesktopManager.Framework.Constant;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Setting;
using CalleDor.User;
using System.ComponentModel;
using System.Diagnostics;


namespace CalleDor.Sync
{
    public class SyncService
    {
        /// <summary>
        /// The two loopback ports the Outlook add-in may listen on; DoSync alternates between them
        /// on each failed connect.
        /// </summary>
        private static int[] addinSyncPorts = new int[] { 12010, 12130 };
        /// <summary>
        /// Static, so whichever port it holds after one sync, the last one tried or the one that
        /// connected, is where the next sync in the same process starts.
        /// </summary>
        private static int ADDIN_PORT = addinSyncPorts[0];

        /// <summary>
        /// These texts are reported to the worker or returned in rtnMsg; DoSync picks among
        /// sync_success, sync_fail and connect_fail for its final message and filters SyncTask's
        /// msg by its wording.
        /// </summary>
        public static string sync_success = "Sync Successfully.";

        public static string sync_connect_refuse = "Connection refused";
        private static string sync_connect_host = "Connecting to the host...";

        private static string activation_fail = "Activation Failed.";
        private static string start_sync_fail = "Can not Sync with Device, Please Check Network And Device.";
        private static string connect_fail_check = "Can not Connect to Outlook Addin.";
        private static string connect_fail = "Connection Failed.";
        public static string sync_fail = "Sync Failed.";
        private static string version_high_prompt = "MB4Outlook Version is High.";
        private static string version_low_prompt = "MB4Outlook Version is low.";
        private static string host_pwd_warn = "The host password does not match.";

        public static string sync_start = "Start Sync ...";
        private static string prepare_data = "Preparing the data...";

        private static string save_data_fail = "Failed to save the data on the host.";
        private static string file_fail = "Do not open file.";

        /// <summary>
        /// The add-in sends this marker when its work is finished; it ends the progress phase in
        /// SyncTask, and Recv returns it at once when it is left over from a previous read.
        /// </summary>
        private static string SEND_DB_FILE = "SENDDBFILE";

        /// <summary>
        /// Downloads remotePath from the phone into localFileFullName, making up to three attempts
        /// and stopping at the first success; worker_DoWork calls it with a null worker for the
        /// exported database.
        /// </summary>
        public static bool RequestbraraRexDB(string deviceIP, string remotePath, string localFileFullName, BackgroundWorker worker)
        {
            bool success = false;
            for (int i = 0; i < 3 && !success; i++)
            {
                success = WifiService.PullFile(deviceIP, remotePath, localFileFullName, worker);
            }
            return success;
        }

        /// <summary>
        /// Uploads a local file to the phone with METHOD_SEND_ISARESYNC_DB followed by the token,
        /// making up to three attempts. An attempt counts only when the reply is non-empty and
        /// parses to true; a reply that fails XML parsing is swallowed and retried. RecvDb uses it
        /// to push the file the add-in names.
        /// </summary>
        public static bool SendbraraRexDB(string deviceIP, string token, string localFileFullName, string remoteFileName, BackgroundWorker worker)
        {

            bool success = false;

            
            for (int i = 0; i < 3 && !success; i++)
            {
                string rsp = WifiService.PushFile(deviceIP, localFileFullName, remoteFileName, Commond.METHOD_SEND_ISARESYNC_DB + token, worker);
                if (!string.IsNullOrEmpty(rsp))
				{
					try{
						success = DataUtil.XMLToBool(rsp);
					}catch{
					}
                   
                }
            }
            return success;
        }

        /// <summary>
        /// Runs the pre-sync checks in a fixed order and stops at the first failure, putting a
        /// user-facing hint in rtnMsg and logging each step; true comes back only when every check
        /// passes. The Outlook and registry checks are local, while the protocol and SD card checks
        /// each send a request to the phone at ipAddress.
        /// </summary>
        private static bool requiredCheckForSync(string ipAddress, string mOfficeProtocolVersion, ref string rtnMsg)
        {
            bool rtn = false;

            //  validation
            /************
             * 1. PC 
             * 1.1 has installed outlook 2007+
             * 1.2 has installed Brinovan Addin
             * 1.3 has a right mobi synapse protocol version
             * 
             *2. Device
             * 2.1 has inserted sd card
             * 2.2 has a right mob synapse protocol version
             * *********************/

            FileOPert.Append(Constant.LOG_FILE_NAME, "check outlook installed");
            //  has installed outlook
            if (Constant.OUTLOOK_VERSION.Equals(Constant.OUTLOOK_VERSION_NOT_INSTALL))
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "outlook does not installed.");
                rtnMsg = "Please install Microsoft Office Outlook first.";
                return rtn;
            }

            FileOPert.Append(Constant.LOG_FILE_NAME, "check outlook ver");
            //  the protocols of outlook 2007+
            if (Constant.OUTLOOK_VERSION.Equals(Constant.OUTLOOK_VERSION_NOT_SUPPORT))
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "outlook version is low.");
                rtnMsg = "Brinovan supports Outlook 2007 or later version.";
                return rtn;
            }

            FileOPert.Append(Constant.LOG_FILE_NAME, "check MB4Outlook installed");
            //  has installed the outlook add-in
            if (!IsExistedAddin())
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "MB4Outlook add-in does not installed.");
                rtnMsg = "Please install MB4Outlook Outlook add-in first";
                return rtn;
            }

            FileOPert.Append(Constant.LOG_FILE_NAME, "check system tool protocol ver");
            //  check brinovan pc protocol version for system tool
            string ret = CheckMOfficeProtocolVerForSystemTool(ipAddress);
            // The phone answers S when versions match; H and L pick which side needs updating, and
            // "-1" (no reply or an unparsable one) is reported as a lost connection.
            if (!ret.Equals("S"))
            {
                if (ret.Equals("H"))
                {
                    rtnMsg = "Please update Brinovan system tool app first.";
                    FileOPert.Append(Constant.LOG_FILE_NAME, "Please update Brinovan system tool app first.");
                }
                else if (ret.Equals("L"))
                {
                    rtnMsg = "Please update mOffice app first.";
                    FileOPert.Append(Constant.LOG_FILE_NAME, "Please update mOffice app first.");
                }
                else
                {
                    rtnMsg = "Connection is lost, reconnect the phone.";
                    FileOPert.Append(Constant.LOG_FILE_NAME, "check moffice protocol ver for system tool failed");
                }
                return rtn;
            }

            FileOPert.Append(Constant.LOG_FILE_NAME, "check brinovan protocol ver.");
            //  check brinovan pc protocol version for Brinovan 
            ret = CheckMOfficeProtocolVerForBrinovan(mOfficeProtocolVersion);
            if (!ret.Equals("S"))
            {
                if (ret.Equals("H"))
                {
                    rtnMsg = "Please update Brinovan desktop manager first.";
                    FileOPert.Append(Constant.LOG_FILE_NAME, "Please update Brinovan desktop manager first.");
                }
                else if (ret.Equals("L"))
                {
                    rtnMsg = "Please update mOffice app first.";
                    FileOPert.Append(Constant.LOG_FILE_NAME, "Please update mOffice app first.");
                }
                else
                {
                    rtnMsg = "Please save your work first, then restart Outlook.";
                    FileOPert.Append(Constant.LOG_FILE_NAME, "check moffice protocol ver for Brinovan failed");
                }
                return rtn;
            }

            //  check if the sd card is inserted
            FileOPert.Append(Constant.LOG_FILE_NAME, "check sdcard.");
            // Checked last; a failed request counts the same as no card because IsInsertSDCard
            // returns false on any exception.
            if (!IsInsertSDCard(ipAddress))
            {
                rtnMsg = "Please make sure SD card is inserted.";
                FileOPert.Append(Constant.LOG_FILE_NAME, "Please make sure SD card is inserted.");
                return rtn;
            }

            rtn = true;
            return rtn;
        }

        /// <summary>
        /// Copies the phone's own log after a failed sync, with three attempts like
        /// RequestbraraRexDB but without progress reporting.
        /// </summary>
        private static bool getMOfficeLog(string deviceIP, string remotePath, string localFileFullName)
        {
            bool success = false;
            for (int i = 0; i < 3 && !success; i++)
            {
                success = WifiService.PullFile(deviceIP, remotePath, localFileFullName, null);
            }
            return success;
        }

        /// <summary>
        /// Lets the phone compare protocol versions and unwraps its XML reply to a string, which
        /// requiredCheckForSync reads as S, H or L. Any exception from the request or the parse
        /// gives "-1".
        /// </summary>
        public static string CheckMOfficeProtocolVerForSystemTool(string ipAddress)
        {
            try
            {
                string csoXml = WifiService.SendMessageAndReturnXML(ipAddress, Commond.METHOD_CHECKMOFFICEPROTOCOLVER);
                return DataUtil.XMLToString(csoXml);
            }
            catch
            {
            }
            return "-1";
        }

        /// <summary>
        /// Compares the phone's version with Constant.MOFFICE_PROTOCOL_VER in truncated
        /// thousandths, so differences below 0.001 are ignored, and parses with InvariantCulture so
        /// a dot is the decimal mark on any locale. Example: with a constant of 1.2 and a phone
        /// reporting "1.25", 1200 - 1250 = -50 gives H (phone newer). Text that fails TryParse
        /// leaves pcVersion at 0 and compares as version 0.
        /// </summary>
        public static string CheckMOfficeProtocolVerForBrinovan(string mOfficeProtocolVersion)
        {
            string rtn = "-1";

            try
            {
                double pcVersion;
                double.TryParse(mOfficeProtocolVersion, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out pcVersion);
                int ret = (int)(Constant.MOFFICE_PROTOCOL_VER * 1000) - (int)(pcVersion * 1000);
                if (ret == 0)
                {
                    rtn = "S";
                }
                else if (ret < 0)
                {
                    rtn = "H";
                }
                else if (ret > 0)
                {
                    rtn = "L";
                }
            }
            catch (Exception exp)
            {
            }
            return rtn;
        }

        /// <summary>
        /// Asks the phone whether an SD card is present; a failed request or an unparsable reply
        /// counts as no card.
        /// </summary>
        private static bool IsInsertSDCard(string ipAddress)
        {
            try
            {
                string csoXml = WifiService.SendMessageAndReturnXML(ipAddress, Commond.METHOD_ISINSERTSDCARD);
                return DataUtil.XMLToBool(csoXml);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Sends a status text and the sync token to the phone at address, with up to three
        /// attempts until SendStatusMessage reports success; RecvDb passes texts such as "99:Send
        /// the data to device...".
        /// </summary>
        public static bool SendSyncStatus(string address, string token, string message)
        {
            bool success = false;
            for (int i = 0; i < 3 && !success; i++)
            {
				success = WifiService.SendStatusMessage(address, string.Format(Commond.METHOD_ISARESYNC_INFO_TOKEN,Commond.ISARESYNC_INFO_SYNCSTATUS,message,token));
            }
            return success;
        }

        #region the desktop manager's sync with its current device

        /// <summary>
        /// Read on every call, so each helper in this region follows a change of the current
        /// device.
        /// </summary>
        private static string CurrentDeviceAddress()
        {
            return SingletonProvider<Common>.Instance.CurrentDevice.Address;
        }

        /// <summary>
        /// Answers the phone's request for this host with the host info.
        /// </summary>
        public static bool SendHostInfo(string hostInfo)
        {
            // Uses the METHOD_ISARESYNC_INFO format without a token and makes a single attempt,
            // unlike SendSyncStatus.
            return WifiService.SendStatusMessage(CurrentDeviceAddress(), string.Format(Commond.METHOD_ISARESYNC_INFO, Commond.ISARESYNC_INFO_HOSTINFO, hostInfo));
        }

        public static bool SendSyncStatus(string token, string message)
        {
            // The same three attempts as the address overload, aimed at the current device.
            return SendSyncStatus(CurrentDeviceAddress(), token, message);
        }

        /// <summary>
        /// Asks the phone to start a sync: its token, "" while another sync runs, "Error" when it
        /// could not start, null when it did not answer.
        /// </summary>
        public static string StartSyncToDevice(object state, string hostName)
        {
            return WifiService.SendMessage(CurrentDeviceAddress(), Commond.METHOD_START_ISARESYNC + ":" + hostName);
        }

        /// <summary>
        /// The checks before a sync with the current device, then its token; pcIp is filled with
        /// this PC's address on the phone's network when it is empty.
        /// </summary>
        public static bool requiredCheckForSync(ref string pcIp, out string token, out string tip)
        {
            token = null;
            tip = "";
            string address = CurrentDeviceAddress();
            // The phone's app version is fetched first and checked as its protocol version by the
            // private overload.
            if (!requiredCheckForSync(address, WifiService.SendMessage(address, Commond.METHOD_GETMOFFICEVERSION), ref tip))
            {
                return false;
            }
            // Connecting a UDP socket sends no packet but makes the OS pick the local interface
            // that routes to the phone, whose address is then read back as this PC's address on
            // that network.
            if (string.IsNullOrEmpty(pcIp))
            {
                using (Socket udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    udp.Connect(IPAddress.Parse(address), 12062);
                    pcIp = ((IPEndPoint)udp.LocalEndPoint).Address.ToString();
                }
            }
            // True comes back even when the phone answered null, "" or "Error"; callers must check
            // the token, and DoSync rejects only a null or empty one.
            token = StartSyncToDevice(null, Dns.GetHostName());
            return true;
        }

        public static bool StartSync(BackgroundWorker bgwSync, string token, string hostAddress, string contact,
            string pcIp, string photo, out string tip)
        {
            return StartSync(bgwSync, token, hostAddress, CurrentDeviceAddress(), contact, pcIp, photo, out tip);
        }

        /// <summary>
        /// The sync the desktop manager starts with the phone at ipAddress, its current device; the
        /// phone was checked when it was connected, so no Wi-Fi password is asked again.
        /// </summary>
        public static bool StartSync(BackgroundWorker bgwSync, string token, string hostAddress, string ipAddress,
            string contact, string pcIp, string photo, out string tip)
        {
            // Calls the full StartSync with no database path, the current device's id and a
            // freshly requested app version. isCheckPwd false plus a hashed empty phone password
            // makes DoSync hash the same empty input on both sides, so its comparison matches.
            string msg = "";
            bool done = StartSync(Settings.CustomerEmail, bgwSync, token, null, ipAddress,
                SingletonProvider<Common>.Instance.CurrentDevice.DeviceId, WifiService.SendMessage(ipAddress, Commond.METHOD_GETMOFFICEVERSION),
                false, ActivatedUser.GetMD5(""), "", ref msg);
            tip = msg;
            return done;
        }

        #endregion

        /// <summary>
        /// Sends the user's four sync switches (tasks, calendar, contacts, notes, in that order) as
        /// a comma list after the token and a colon. For example, settings cast to 1, 0, 1, 1 send
        /// "1,0,1,1". Returns the phone's raw reply, or null when reading the settings or sending
        /// throws.
        /// </summary>
        private static string SendSyncOption(string token, string ipAddress)
        {
            string res = null;
            try
            {
                int taskVal = (int)braraRex.Util.SettingsAccessor.SyncTask;
                int calVal = (int)braraRex.Util.SettingsAccessor.SyncCalendar;
                int contactVal = (int)braraRex.Util.SettingsAccessor.SyncContact;
                int noteVal = (int)braraRex.Util.SettingsAccessor.SyncNote;
                string syncInfo = taskVal + "," + calVal + "," + contactVal + "," + noteVal;
                res = WifiService.SendMessage(ipAddress, Commond.METHOD_SEND_ISARESYNC_SYNCINFO + token + ":" + syncInfo);
            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "send sync option:" + exp.Message);
            }
            return res;
        }

        /// <summary>
        /// Retries SendSyncOption up to three times until the reply is non-empty. SyncTask uses
        /// that reply as the remote path of the exported database, so null or empty means
        /// preparation failed.
        /// </summary>
        public static string MultiSendSyncOption(string token, string ipAddress)
        {
            string xml = null;
            for (int m = 0; m < 3; m++)
            {
                xml = SendSyncOption(token, ipAddress);
                if (!string.IsNullOrEmpty(xml))
                {
                    break;
                }
            }
            return xml;
        }

        /// <summary>
        /// Asks three times and returns the last reading: the phone's preparation percentage, or -1
        /// for an attempt that threw, so an early failure is overwritten by a later success.
        /// SyncTask treats 100 as done and -1 as failed.
        /// </summary>
        private static int GetDataProgressValue(string token, string ipAddress)
        {
            int value = 0;
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    string xmlDoc = WifiService.SendMessageAndReturnXML(ipAddress, Commond.METHOD_GET_ISARESYNC_DBPROGRESS + token);
                    value = DataUtil.XMLToInteger(xmlDoc);
                }
                catch (Exception exp)
                {
                    value = -1;
                    FileOPert.Append(Constant.LOG_FILE_NAME, "Prepare progress:" + exp.Message);
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the phone's raw reply; DoSync relays it unchanged to the add-in.
        /// </summary>
        public static string GetSyncTime(string address)
        {
            return WifiService.SendMessage(address, Commond.ISARESYNC_SYNC_TIME);
        }

        private static string StartSync(string ipAddress)
        {
            string xml = null;
            try
            {
                if (string.IsNullOrEmpty(ipAddress))
                {
                    xml = WifiService.SendMessageAndReturnXML(ipAddress, Commond.METHOD_START_ISARESYNC);
                }
                if (!string.IsNullOrEmpty(xml))
                {
                    return DataUtil.XMLToString(xml);
                }
            }
            catch
            {
                xml = null;
            }
            return xml;
        }

        /// <summary>
        /// Looks for HKCU\Software\Microsoft\Office\Outlook\AddIns\MB4Outlook. OpenSubKey returns
        /// null for a missing key, so a missing intermediate key makes the next call in the chain
        /// throw, and the catch turns that into false as well.
        /// </summary>
        public static bool IsExistedAddin()
        {
            bool rtn = false;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software").
                    OpenSubKey("Microsoft").
                    OpenSubKey("Office").
                    OpenSubKey("Outlook").
                    OpenSubKey("AddIns").
                    OpenSubKey("MB4Outlook");
                if (key != null)
                {
                    rtn = true;
                }
            }
            catch
            {
            }
            return rtn;
        }

        /// <summary>
        /// True when at least one process named OUTLOOK runs; DoSync will not start without one.
        /// </summary>
        public static bool isStartup()
        {
            Process[] ps = System.Diagnostics.Process.GetProcessesByName("OUTLOOK");
            if (ps != null && ps.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Waits up to 20 rounds of 3 seconds, about a minute, for Outlook to appear. In each round
        /// where it is not running it tries to launch OUTLOOK.EXE from the App Paths registry
        /// entry, swallowing any error, and after the last round it simply returns.
        /// </summary>
        public static void StartOutlook()
        {
            for (int p = 0; p < 20; p++)
            {
				Process[] mps = System.Diagnostics.Process.GetProcessesByName("OUTLOOK");
	            if (mps != null && mps.Length > 0)
	            {
	                return;
	            }

                try
                {
                    RegistryKey mKey = Registry.LocalMachine.OpenSubKey("Software").
                    OpenSubKey("Microsoft").
                    OpenSubKey("Windows").
                    OpenSubKey("CurrentVersion").
                    OpenSubKey("App Paths").
                    OpenSubKey("OUTLOOK.EXE");
                    // The Path value holds the folder, so the executable name is appended to it.
                    string path = System.IO.Path.Combine(mKey.GetValue("Path").ToString(), "OUTLOOK.EXE");
                    System.Diagnostics.Process.Start(path);
                }
                catch
                {
                }

                System.Threading.Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// set LoadBehavior=3
        /// </summary>
        /// <returns>1 changed, 0 unchanged, -1 failed</returns>
        public static int LoadAddinBehavior()
        {
            // The add-in key is opened writable and LoadBehavior is written as a DWORD. StartSync,
            // when Outlook is already running, treats 1 as needing a restart; any exception, such
            // as a missing key, is logged and gives -1.
            try
            {
                RegistryKey mKey1 = Registry.CurrentUser.OpenSubKey("Software").
                    OpenSubKey("Microsoft").
                    OpenSubKey("Office").
                    OpenSubKey("Outlook").
                    OpenSubKey("Addins");
                RegistryKey mKey = mKey1.OpenSubKey("MB4Outlook", true);
                // A stored DWORD 3 gives "3" from ToString; a missing value gives null, which
                // throws here and ends in -1.
                if (!mKey.GetValue("LoadBehavior").ToString().Equals("3"))
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "load behavior != 3");
                    //  set load behavior = 3
                    mKey.SetValue("LoadBehavior", "3", RegistryValueKind.DWord);
                    //  should close outlook....
                    return 1;
                }
                return 0;
            }
            catch (Exception e)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "load behavior:" + e.Message);
            }
            return -1;
        }

        /// <summary>
        /// Number of running processes named OUTLOOK; StartSync uses it to decide between launching
        /// Outlook, continuing and asking for a restart.
        /// </summary>
        public static int OutlookAppCount()
        {
            Process[] procs = System.Diagnostics.Process.GetProcessesByName("OUTLOOK");
            if (procs != null)
            {
                return procs.Length;
            }
            return 0;
        }

        /// <summary>
        /// Kills every OUTLOOK process, then starts OUTLOOK.EXE from the App Paths registry entry.
        /// If a kill throws, it returns without launching, and launch errors are ignored. StartSync
        /// calls it only when no Outlook runs, so there only the launch acts.
        /// </summary>
        public static void CloseAndRestartOutlook()
        {
            //  kill any processes 
            try
            {
                Process[] procs = System.Diagnostics.Process.GetProcessesByName("OUTLOOK");
                if (procs != null && procs.Length > 0)
                {
                    for (int m = 0; m < procs.Length; m++)
                    {
                        Process process = procs[m];
                        process.Kill();
                    }
                }
            }
            catch
            {
                return;
            }

            //  restart outlook
            try
            {
                RegistryKey mKey = Registry.LocalMachine.OpenSubKey("Software").
                    OpenSubKey("Microsoft").
                    OpenSubKey("Windows").
                    OpenSubKey("CurrentVersion").
                    OpenSubKey("App Paths").
                    OpenSubKey("OUTLOOK.EXE");
                string path = System.IO.Path.Combine(mKey.GetValue("Path").ToString(), "OUTLOOK.EXE");
                System.Diagnostics.Process.Start(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Start Sync
        /// </summary>
        public static bool StartSync(string email, BackgroundWorker bgwSync,
            string token, string dbPath,
            string ipAddress, string deviceId, string appVersion,
            bool isCheckPwd, string phonePwd, string pcPwd, 
            ref string rtnMsg)
        {
            // bRtn starts true and only ever turns false; a failure at any stage is also sent to
            // LogToServer with the email and rtnMsg.
            bool bRtn = true;

            // required check
            FileOPert.Append(Constant.LOG_FILE_NAME, "\ndevice sync:required check");
            if (!requiredCheckForSync(ipAddress, appVersion, ref rtnMsg))
            {
                bRtn = false;
            }
            else
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "Start outlook");
                int appActive = OutlookAppCount();
                FileOPert.Append(Constant.LOG_FILE_NAME, "outlook count:" + appActive.ToString());
                int whetherRestart = LoadAddinBehavior();
                // Traced cases: count 0 makes the condition true and Outlook is launched before
                // syncing; count 1 with LoadBehavior just changed (1) fails with a restart
                // request; count 1 with the setting already 3 (0) or unreadable (-1) skips the
                // block; two or more processes always fail with the restart request.
                if ((appActive > 0 && whetherRestart == 1) || appActive != 1)
                {
                    if (appActive == 0)
                    {
                        // No Outlook runs, so this only launches it and does not wait; DoSync then
                        // checks isStartup and retries the connection.
                        CloseAndRestartOutlook();
                    }
                    else
                    {
                        rtnMsg = "Please save your work first, then restart Outlook.";
                        bgwSync.ReportProgress(-1, rtnMsg);
                        bRtn = false;
                    }
                }

                if (bRtn)
                {
                    string strInfo = sync_start;
                    bgwSync.ReportProgress(0, strInfo);

                    // Cancellation is checked once here before DoSync; DoSync's loop also watches
                    // CancellationPending.
                    if (bgwSync.CancellationPending)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "Cancel");
                        rtnMsg = "Cancel...";
                        bRtn = false;
                    }
                    else
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "Start Sync");
                        bRtn = DoSync(bgwSync, token, dbPath, ipAddress, deviceId, appVersion, isCheckPwd, phonePwd, pcPwd, ref  rtnMsg);


                    }
                }
            }

            // LogToServer failures are ignored so they cannot change the result returned.
            if (!bRtn)
            {
                try
                {
                    FileOPert.LogToServer(email, "Sync Error", rtnMsg);
                }
                catch { }

            }
            return bRtn;
        }


        /// <summary>
        /// Connects to the add-in on a loopback port and walks it through a fixed handshake:
        /// version, password, activation, the SYNC command and the phone's sync time, then runs
        /// SyncTask. The while loop repeats only while connecting fails; every path after a
        /// connection ends with break. After the loop rtnMsg is set from rtn, connectSuccess and
        /// msg, and the socket is shut down and closed.
        /// </summary>
        private static bool DoSync(BackgroundWorker bgwSync, string token, string dbPath,
            string ipAddress, string deviceId, string appVersion,
            bool isCheckPwd, string phonePwd, string pcPwd, ref string rtnMsg)
        {
            bool rtn = false;
            string actualMsg = "";
            string msg = "";
            int tryFailCount = 0;
            bool connectSuccess = false;

            Socket clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint ipe = new IPEndPoint(IPAddress.Parse("127.0.0.1"), ADDIN_PORT);

            try
            {
                //  5. start to check 
                if (!isStartup())
                {
                    bgwSync.ReportProgress(-1, "Please first open your Outlook, then start to sync.");
                    return false;
                }

                while (!bgwSync.CancellationPending)
                {
                    // The 180-second receive timeout covers every Receive on this socket,
                    // including those in SyncTask; Recv turns a timeout into null, which SyncTask
                    // reads as failure.
                    clientSocket.SendTimeout = 5000;
                    clientSocket.ReceiveTimeout = 180000;
                    //  connect to outlook addin
                    FileOPert.Append(Constant.LOG_FILE_NAME, "connect");
                    bgwSync.ReportProgress(0, "Try to connect Outlook...");
                    //  find port
                    int i = 0;
                    // Up to 20 attempts 500 ms apart, about 10 seconds per round. Each failed
                    // Connect swaps ADDIN_PORT to the other candidate, so attempts alternate
                    // between the two ports, starting from the one ADDIN_PORT holds.
                    for (i = 0; i < 20; i++)
                    {
                        try
                        {
                            //  started outlook with addin, the port changes everytime.
                            ipe = new IPEndPoint(IPAddress.Parse("127.0.0.1"), ADDIN_PORT);
                            clientSocket.Connect(ipe);
                        }
                        catch
                        {
                            ADDIN_PORT = (ADDIN_PORT == addinSyncPorts[0]) ? addinSyncPorts[1] : addinSyncPorts[0];
                        }
                        if (clientSocket.Connected)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                    FileOPert.Append(Constant.LOG_FILE_NAME, "try connect:" + i);
                    // After four failed rounds (tryFailCount 4) the add-in is reported unreachable
                    // and CancelAsync is called; connectSuccess stays false, so rtnMsg becomes
                    // connect_fail.
                    if (!clientSocket.Connected)
                    {
                        connectSuccess = false;
                        tryFailCount++;
                        if (tryFailCount > 3)
                        {
                            FileOPert.Append(Constant.LOG_FILE_NAME, "unconnect");
                            bgwSync.ReportProgress(0, connect_fail_check);
                            bgwSync.CancelAsync();
                        }
                    }
                    else
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "connected");
                        bgwSync.ReportProgress(1, "Connect to device...");

                        // A null or empty token means the phone did not open a sync session (see
                        // StartSyncToDevice).
                        if (string.IsNullOrEmpty(token))
                        {
                            msg = start_sync_fail;
                            bgwSync.ReportProgress(2, msg);
                            break;
                        }

                        // From here on a failure is reported through msg, or sync_fail, rather
                        // than connect_fail.
                        connectSuccess = true;

                        FileOPert.Append(Constant.LOG_FILE_NAME, "check version");
                        // The add-in compares its own version with appVersion; on a mismatch
                        // actualMsg says which side is out of date.
                        bgwSync.ReportProgress(2, "Check version...");


                        //  version check
                        if (!CheckAddinVersion(clientSocket, appVersion, ref actualMsg))
                        {
                            msg = actualMsg;
                            bgwSync.ReportProgress(2, msg);
                            break;

                        }

                        FileOPert.Append(Constant.LOG_FILE_NAME, "pwd");
                        bgwSync.ReportProgress(3, sync_connect_host);

                        // This step runs only when syncing with a phone. With isCheckPwd set, the
                        // MD5 of pcPwd (null taken as empty) must equal phonePwd; otherwise an
                        // empty string is hashed. On a match pcPwd is replaced by the host
                        // password stored in settings, which is what the add-in receives next.
                        if (!string.IsNullOrEmpty(ipAddress))
                        {
                            string checkStrPass = "";
                            if (isCheckPwd)
                            {
                                checkStrPass = pcPwd;
                                checkStrPass = checkStrPass == null ? "" : checkStrPass;
                            }

                            checkStrPass = ActivatedUser.GetMD5(checkStrPass);

                            if (checkStrPass.Equals(phonePwd))
                            {
                                pcPwd = braraRex.Util.SettingsAccessor.Password;
                            }
                            else
                            {
                                msg = "The wifi password is unavailable.";
                                bgwSync.ReportProgress(3, msg);
                                break;
                            }
                        }

                        // The password is logged as "***"; no reply fails, and a reply of DENY
                        // means the add-in rejected it.
                        if (!SendAndRevMsg(clientSocket, pcPwd, ref actualMsg, false))
                        {
                            msg = host_pwd_warn;
                            bgwSync.ReportProgress(3, msg);
                            break;
                        }

                        if (actualMsg.Equals("DENY"))
                        {
                            msg = host_pwd_warn;
                            bgwSync.ReportProgress(3, msg);
                            break;
                        }

                        FileOPert.Append(Constant.LOG_FILE_NAME, "activation");
                        bgwSync.ReportProgress(4, "Account Activation");
                        if (!CheckActivation(clientSocket, deviceId, ref actualMsg))
                        {
                            msg = activation_fail;
                            bgwSync.ReportProgress(4, msg);
                            break;
                        }

                        if (actualMsg.Equals("DENY"))
                        {
                            bgwSync.ReportProgress(4, "DENY");
                            break;
                        }

                        if (!actualMsg.Equals("OK"))
                        {
                            break;
                        }

                        //  5.2 get command string
                        string commandStr = GetCommandString(0);

                        FileOPert.Append(Constant.LOG_FILE_NAME, commandStr);
                        bgwSync.ReportProgress(5, commandStr);

                        if (string.IsNullOrEmpty(commandStr))
                        {
                            break;
                        }

                        //  send and rev
                        if (!SendAndRevMsg(clientSocket, commandStr, ref actualMsg))
                        {
                            msg = commandStr + ": " + actualMsg;
                            break;
                        }

                        // The add-in must answer the command with a reply starting with OK;
                        // otherwise the loop ends with msg empty, so rtnMsg becomes sync_fail.
                        if (!actualMsg.StartsWith("OK"))
                        {
                            break;
                        }

                        FileOPert.Append(Constant.LOG_FILE_NAME, "check time");
                        bgwSync.ReportProgress(6, "check time");

                        // The phone's sync time is fetched over Wi-Fi and relayed unchanged to the
                        // add-in, which must acknowledge it with a reply starting with OK.
                        var rslt = GetSyncTime(ipAddress);
                        if (string.IsNullOrEmpty(rslt))
                        {
                            msg = "don't connect to your phone.";
                            bgwSync.ReportProgress(6, msg);
                            break;
                        }

                        if (!SendAndRevMsg(clientSocket, rslt, ref actualMsg))
                        {
                            msg = "don't connect to your phone.";
                            bgwSync.ReportProgress(6, msg);
                            break;
                        }

                        if (!actualMsg.StartsWith("OK"))
                        {
                            msg = "don't connect to your phone.";
                            bgwSync.ReportProgress(6, msg);
                            break;
                        }

                        //  5.3 start to sync task
                        msg = null;
                        FileOPert.Append(Constant.LOG_FILE_NAME, "syncTask");
                        // msg was cleared just before, so only text set by SyncTask decides the
                        // final message.
                        rtn = SyncTask(bgwSync, token, ipAddress, dbPath, clientSocket, ref msg);

                        // On failure the phone's log is copied to
                        // Constant.MOFFICE_LOCAL_LOG_FILE_PATH; the outcome is only logged and
                        // does not change the result.
                        if (!rtn)
                        {
                            FileOPert.Append(Constant.LOG_FILE_NAME, "get error log from device");
                            bool bRet = getMOfficeLog(ipAddress, Constant.MOFFICE_DEVICE_LOG_FILE_PATH, Constant.MOFFICE_LOCAL_LOG_FILE_PATH);
                            if (!bRet)
                            {
                                FileOPert.Append(Constant.LOG_FILE_NAME, "get error log from device failed");
                            }
                            else
                            {
                                FileOPert.Append(Constant.LOG_FILE_NAME, "get error log from device ok");
                            }
                        }

                        // SyncTask's last msg is kept when it is empty or reads like an error
                        // (starts with Fail or Unable, or contains not, isn't or don't). Any other
                        // text becomes sync_fail: "Fail to prepare data." and "Do not open file."
                        // are kept, while "Preparing the data..." or "Load data: 3/18" left by an
                        // early return become "Sync Failed.". On success rtnMsg comes from rtn, so
                        // this rewrite has no effect.
                        if (string.IsNullOrEmpty(msg)
                            || msg.StartsWith("Fail")
                            || msg.StartsWith("Unable")
                            || msg.Contains("not")
                            || msg.Contains("isn't")
                            || msg.Contains("don't"))
                        {
                            break;
                        }
                        else
                        {
                            msg = sync_fail;
                            break;
                        }
                    }
                }//end while
            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, exp.Message + "\r\n" + exp.StackTrace);
                rtn = false;
                connectSuccess = false;
                bgwSync.ReportProgress(100, sync_connect_refuse);
            }

            // Success gives sync_success; a failure after connecting gives msg, or sync_fail when
            // msg is empty; a failure without a connection gives connect_fail.
            try
            {
                //  6. set result and close socket
                if (rtn)
                {
                    rtnMsg = sync_success;
                }
                else if (!rtn && connectSuccess != false)
                {
                    if (string.IsNullOrEmpty(msg))
                    {
                        rtnMsg = sync_fail;
                    }
                    else
                    {
                        rtnMsg = msg;
                    }
                }
                else
                {
                    rtnMsg = connect_fail;
                }

                if (clientSocket != null)
                {
                    clientSocket.Shutdown(SocketShutdown.Both);
                    clientSocket.Close();
                    if (!clientSocket.Connected)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "Socket was closed");
                    }
                    clientSocket = null;
                }
            }
            catch (Exception exp)
            {
                // Errors while shutting down or closing are only logged and do not change the
                // value returned.
                FileOPert.Append(Constant.LOG_FILE_NAME, exp.Message + "\r\n" + exp.StackTrace);
            }

            return rtn;
        }

		/// <summary>
		/// Runs the data phase over the open add-in socket while talking to the phone over Wi-Fi.
		/// It sends PREPAREDATA and the sync options, polls until the phone's export reaches 100,
		/// downloads it on a second worker, confirms PrepareOK and sends the local path. It then
		/// answers the add-in's loading replies, reads the totals, follows tags until SENDDBFILE,
		/// acknowledges, pushes the result to the phone through RecvDb and polls the phone again.
		/// msg holds the latest step's text, which DoSync filters.
		/// </summary>
		private static bool SyncTask(BackgroundWorker bgwSync, string token, string ipAddress, string remoteDBPath, Socket socket, ref string msg)
		{
			bool rtn = false;
			if (bgwSync.CancellationPending)
			{
				return rtn;
			}

			msg = prepare_data;
			bgwSync.ReportProgress(7, msg);

			// PREPAREDATA is sent now and again on every poll and every second of the download, so
			// the add-in keeps receiving data while the phone works.
			string prepareData = "PREPAREDATA";
			FileOPert.Append(Constant.LOG_FILE_NAME, "prepare data");
			//  5.3.1 prepare the export data at gui
			socket.Send(Encoding.UTF8.GetBytes(prepareData));

			FileOPert.Append(Constant.LOG_FILE_NAME, "to device sync option");

			//  5.3.1 send sync options
			remoteDBPath = MultiSendSyncOption(token, ipAddress);
			if (string.IsNullOrEmpty(remoteDBPath))
			{
				msg = "Fail to prepare data.";
				FileOPert.Append(Constant.LOG_FILE_NAME, "sync option: fail");
				bgwSync.ReportProgress(7, msg);
				return rtn;
			}
			FileOPert.Append(Constant.LOG_FILE_NAME, "device prepare db");

			int progressValue = 0;
			string synchronouslyDBFilePath = null;

			bgwSync.ReportProgress(7, "Device prepare data");

			int i = 0;
			// Polls every 300 ms. At 100 the export is downloaded and the loop ends; at -1 it ends
			// as a failure; other values keep polling, and "Device prepare data" is reported again
			// every fourth poll, as i is reset once it passes 3.
			while (progressValue >= 0)
			{
				progressValue = GetDataProgressValue(token, ipAddress);
				i++;

				if (progressValue == 100)
				{
					//  get db from device
					synchronouslyDBFilePath = Path.Combine(Path.GetTempPath(), "brararex.sqlite");
					try
					{
						if (File.Exists(synchronouslyDBFilePath))
						{
							File.Delete(synchronouslyDBFilePath);
						}
					}
					catch
					{
						synchronouslyDBFilePath = Path.Combine(Path.GetTempPath(), DateTime.Now.ToBinary().ToString() + "_brararex.sqlite");
					}

					// The download runs on its own worker so this thread can keep sending
					// PREPAREDATA while it waits. The worker's Result is not read; a failed
					// download shows up later as a missing file, because worker_DoWork deletes it.
					BackgroundWorker worker = new BackgroundWorker();
					worker.DoWork += new DoWorkEventHandler(worker_DoWork);
					List<string> args = new List<string>();
					args.Add(ipAddress);
					args.Add(remoteDBPath);
					args.Add(synchronouslyDBFilePath);
					worker.RunWorkerAsync(args);

					bgwSync.ReportProgress(7, "Transfer data...");
					int waitCount = 0;
					// IsBusy is checked once a second, and "Transfer data..." is reported again
					// every 60 seconds when waitCount wraps.
					while (worker.IsBusy)
					{
						socket.Send(Encoding.UTF8.GetBytes(prepareData));
						System.Threading.Thread.Sleep(1000);
						waitCount++;
						if (waitCount == 60)
						{
							waitCount = 0;
							bgwSync.ReportProgress(7, "Transfer data...");
						}
					}
					break;
				}

				if (progressValue == -1)
				{
					break;
				}

				socket.Send(Encoding.UTF8.GetBytes(prepareData));

				if (i > 3)
				{
					i = 0;
					bgwSync.ReportProgress(7, "Device prepare data");
				}
				System.Threading.Thread.Sleep(300);
			}

			//  failed to prepare db on host
			if (progressValue == -1)
			{
				FileOPert.Append(Constant.LOG_FILE_NAME, "device failed to prepare db");
				msg = "Fail to prepare data.";
				bgwSync.ReportProgress(7, msg);
				return rtn;
			}

            // Tells the add-in that the phone's export is ready. The reply must be exactly OK; one
            // ending in byte 0x04 would come back from Recv as "OK," and fail.
            socket.Send(Encoding.UTF8.GetBytes("PrepareOK"));
			string prepareSuccess = Recv(socket);
			if (!string.Equals(prepareSuccess, "OK"))
			{
				return false;
			}

			try
			{
				// The path stays null when polling ended without reaching 100, and the file is
				// missing when worker_DoWork deleted it after a failed download.
				if (string.IsNullOrEmpty(synchronouslyDBFilePath) || !File.Exists(synchronouslyDBFilePath))
				{
					msg = "Fail to load data.";
					bgwSync.ReportProgress(7, msg);
					return false;
				}

				//  5.3.2 send db to Outlook
				FileOPert.Append(Constant.LOG_FILE_NAME, "db path to addin");

				msg = "Open file...";
				bgwSync.ReportProgress(7, msg);

				// The add-in receives the local path of the downloaded database as plain UTF-8
				// text with no terminator.
				int revCount = socket.Send(Encoding.UTF8.GetBytes(synchronouslyDBFilePath));

				if (revCount <= 0)
				{
					msg = file_fail;
					bgwSync.ReportProgress(7, msg);
					return false;
				}

				//  5.3.3 let Outlook sync with phone
				msg = "Load data from device and outlook...";
				FileOPert.Append(Constant.LOG_FILE_NAME, msg);
				bgwSync.ReportProgress(8, msg);

				int dataFilterProgress = 0;
				int dataAllFilterProgress = 18;

				// Each add-in reply of "0" is answered with OK and counted; any other non-empty
				// reply ends the loop, and an empty or failed read fails the sync. The shown count
				// is capped at 18, so a twentieth reply still shows "Load data: 18/18".
				while(true)
				{
					dataFilterProgress++;

					string onceInfo = Recv(socket);
					if (string.IsNullOrEmpty(onceInfo))
					{
						msg = sync_fail;
						bgwSync.ReportProgress(8, msg);
						return false;
					}

					if (dataFilterProgress > dataAllFilterProgress)
						dataFilterProgress = dataAllFilterProgress;
					msg = "Load data: " + dataFilterProgress + "/" + dataAllFilterProgress;
					bgwSync.ReportProgress(8, msg);

					FileOPert.Append(Constant.LOG_FILE_NAME, msg + "; rev:" + onceInfo);

					if (onceInfo.Equals("0"))
					{
						if (socket.Send(Encoding.UTF8.GetBytes("OK")) <= 0)
						{
							return false;
						}
					}
					else
					{
						break;
					}
				}

				msg = "Load data: OK";
				FileOPert.Append(Constant.LOG_FILE_NAME, msg);
				bgwSync.ReportProgress(9, msg);

				// Acknowledges the end of loading; the add-in answers with its totals.
				revCount = socket.Send(Encoding.UTF8.GetBytes("OK"));
				if (revCount <= 0)
				{
					return false;
				}

				int progress = 0;

				FileOPert.Append(Constant.LOG_FILE_NAME, "sync count");
				string countInfo = Recv(socket);
				// Totals arrive as comma-separated numbers; fewer than three characters cannot
				// hold two numbers and a comma.
				if (countInfo == null || countInfo.Length < 3)
				{
					msg = sync_fail;
					bgwSync.ReportProgress(9, msg);
					return false;
				}
				int conCount = 0;
				int progressCount = 0;
				// conCount is the text before the first comma, and progressCount the text between
				// the first and second commas when a second exists. "12,30," gives index 2, the
				// next comma at 5, length 5 - 2 - 1 = 2, so allCount is 12 + 30 = 42. "12,30"
				// gives -1 - 2 - 1 = -4, leaving progressCount 0. No comma at all makes Substring
				// throw, which ends as sync_fail.
				int index = countInfo.IndexOf(',');

				conCount = int.Parse(countInfo.Substring(0, index));
				int commaIndex = countInfo.IndexOf(',', index + 1) - index - 1;
				if (commaIndex > 0)
				{
					progressCount = int.Parse(countInfo.Substring(index + 1, commaIndex));
				}
				int tagCount = 0;
				int allCount = conCount + progressCount;
				if (!Send(socket, "OK"))
				{
					return false;
				}

				FileOPert.Append(Constant.LOG_FILE_NAME, "sync progress");
				// With changes pending, each read is weighed tag by tag until SENDDBFILE appears;
				// with none, the next message must be exactly SENDDBFILE.
				if (allCount > 0)
				{
					bool syncOn = true;
					bgwSync.ReportProgress(10, sync_start);

					string leavingsStr = "";
					while (syncOn && !bgwSync.CancellationPending)
					{
						// leavingsStr carries the unterminated tail of the previous read, so a tag
						// split across reads is joined again: a leftover "A" plus a new read of
						// "U" and 0x04 gives "AU,".
						countInfo = Recv(socket, leavingsStr);
						leavingsStr = "";

						// The loop also ends when the read contains SENDDBFILE anywhere; a null
						// read means the connection broke and fails below.
						if (string.IsNullOrEmpty(countInfo) || countInfo.Contains(SEND_DB_FILE))
						{
							syncOn = false;
							break;
						}

						// Walks the text tag by tag: U, D, C and R add 2 to tagCount; AU, AD and S
						// add 1; other tags add nothing; leading commas are skipped. "U,D,AU,"
						// adds 2, 2 and 1 and stops at "AU," because its comma is the last
						// character. Text after the last comma becomes leavingsStr.
						while (true)
						{
							index = countInfo.IndexOf(",");
							if (string.IsNullOrEmpty(countInfo))
							{
								break;
							}

							if (index == -1)
							{
								leavingsStr = countInfo;
								break;
							}

							if (index == 0)
							{
								countInfo = countInfo.Substring(1);
							}
							else
							{
								string val = countInfo.Substring(0, index);
								if (val.Equals(SEND_DB_FILE))
								{
									syncOn = false;
									break;
								}
								else if (val.Equals("U") || val.Equals("D") || val.Equals("C") || val.Equals("R"))
								{
									tagCount += 2;
								}
								else if (val.Equals("AU") || val.Equals("AD"))
								{
									tagCount += 1;
								}
								else if (val.Equals("S"))
								{
									tagCount += 1;
								}

								if (index + 1 >= countInfo.Length)
								{
									break;
								}

								countInfo = countInfo.Substring(index + 1);
							}
						}

						// Maps tagCount onto 11..95. Example: tagCount 21 of allCount 42 gives 21
						// * 85.0 / 42 = 42.5, truncated to 42, plus 10 = 52.
						progress = (int)(tagCount * 85.0 / allCount) + 10;
						progress = progress < 11 ? 11 : progress;
						if (progress >= 95)
						{
							progress = 95;
						}
						bgwSync.ReportProgress(progress, tagCount + " / " + allCount);
					}

					//  the connection is lost, stop the sync op.
					if (countInfo == null || countInfo.Length == 0)
					{
						FileOPert.Append(Constant.LOG_FILE_NAME, "progress:failed");
						return false;
					}
				}
				else
				{
					countInfo = Recv(socket);
					// Recv returns the raw text only when the reply has no 0x04 byte; a terminated
					// SENDDBFILE would come back with a trailing comma and not match.
					if (!SEND_DB_FILE.Equals(countInfo))
					{
						FileOPert.Append(Constant.LOG_FILE_NAME, "couunt=0; progress:failed");
						return false;
					}
				}

				// Acknowledges SENDDBFILE; RecvDb then reads the add-in's next message as the file
				// to push to the phone.
				if (!Send(socket, "OK"))
				{
					progress = 96;
					FileOPert.Append(Constant.LOG_FILE_NAME, "after sync, rev !=ok");
					return false;
				}
				//  5.4 send db to gui
				if (string.IsNullOrEmpty(ipAddress))
				{
					bgwSync.ReportProgress(96, "Send the data to device...");
				}
				else
				{
					bgwSync.ReportProgress(96, "Send the synchronous result...");
				}

				FileOPert.Append(Constant.LOG_FILE_NAME, "send db to device");

				//  send db back
				bool isSuccess = RecvDb(socket, token, ipAddress, bgwSync);
				if (isSuccess)
				{
					bgwSync.ReportProgress(97, "Detecting Data...");

					//  progress check
					progressValue = 0;
					// Polls the phone every 100 ms, with no limit on rounds, until it reports 100
					// (success) or -1 (it could not take the database back).
					while (progressValue >= 0)
					{
						progressValue = GetDataProgressValue(token, ipAddress);
						if (progressValue == 100 || progressValue == -1)
						{
							break;
						}
						System.Threading.Thread.Sleep(100);
					}

					if (progressValue == -1)
					{
						FileOPert.Append(Constant.LOG_FILE_NAME, "device failed to process back db");
						//  failed to save db on gui
						msg = sync_fail;
						bgwSync.ReportProgress(100, msg);
						rtn = false;
					}
					else
					{
						msg = sync_success;
						bgwSync.ReportProgress(100, msg);
						rtn = true;
					}
				}
				else
				{
					// rtn stays false; save_data_fail starts with Fail, so DoSync keeps it as the
					// final message.
					msg = save_data_fail;
					bgwSync.ReportProgress(100, msg);
				}
			}
			catch (Exception exp)
			{
				// Exceptions anywhere after PrepareOK, such as int.Parse on malformed totals, end
				// here as sync_fail.
				FileOPert.Append(Constant.LOG_FILE_NAME, "Sync Task Function:" + exp.Message);
				msg = sync_fail;
				bgwSync.ReportProgress(100, msg);
				return false;
			}
			return rtn;
		}

        /// <summary>
        /// worker for getDB
        /// </summary>
        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the list SyncTask builds: phone address, remote path and local path,
            // in that order. A failed or thrown download deletes any partial local file, which is
            // how SyncTask detects the failure; e.Result carries the same flag.
            bool success = false;
            string filePath = null;
            try
            {
                List<string> arg = (List<string>)e.Argument;
                filePath = arg[2];
                success = RequestbraraRexDB(arg[0], arg[1], arg[2], null);
            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "Fail to get device db file." + exp.Message);
            }

            if (!success)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "get db file from file: NO.");
                try
                {
                    if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
                catch (Exception exp)
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "Delete db file." + exp.Message);
                }

            }
            e.Result = success;
        }

        /// <summary>
        /// Sends appVersion and reads one reply of up to 40960 bytes, decoded with
        /// Encoding.Default. S passes; L maps to version_high_prompt and H to version_low_prompt.
        /// An empty or unknown reply returns false without touching msg, and an exception sets
        /// connect_fail.
        /// </summary>
        private static bool CheckAddinVersion(Socket socket, string appVersion, ref string msg)
        {
            try
            {
                socket.Send(Encoding.UTF8.GetBytes(appVersion));

                byte[] buffer = new byte[40960];
                int revCount = socket.Receive(buffer);
                string strData = "";
                if (revCount > 0)
                {
                    strData = Encoding.Default.GetString(buffer, 0, revCount);
                }
                FileOPert.Append(Constant.LOG_FILE_NAME, "send:" + appVersion + ";  rev:" + strData);
                if (strData == null || "".Equals(strData))
                {
                    return false;
                }


                if (strData.Equals("S"))
                {
                    return true;
                }
                else if (strData.Equals("L"))
                {
                    msg = version_high_prompt;
                    return false;
                }
                else if (strData.Equals("H"))
                {
                    msg = version_low_prompt;
                    return false;
                }
            }
            catch (Exception exp)
            {
                msg = connect_fail;
                FileOPert.Append(Constant.LOG_FILE_NAME, "send:" + appVersion + ";  rev failed " + exp.Message);
            }
            return false;
        }

        /// <summary>
        /// get command string
        /// </summary>
        /// <param name="type">0 sync; 1 backup; 2 restore; 3 import; 4 google </param>
        private static string GetCommandString(int type)
        {
            // DoSync passes only 0, which gives SYNC; values outside 0..4 give "", which DoSync
            // treats as a reason to stop.
            int m = type;
            switch (m)
            {
                case 0: return "SYNC";
                case 1: return "BACKUP";
                case 2: return "RESTORE";
                case 3: return "IMPORT";
                case 4: return "SYNCWITHGOOGLE";
                default: return "";
            }
        }

        /// <summary>
        /// One send and a single Receive of up to 40960 bytes; the reply is unframed, so it is
        /// whatever arrived in that read. With logCommand false the sent text is logged as "***".
        /// On an empty reply msg is left unchanged and false is returned; on an exception msg
        /// becomes connect_fail.
        /// </summary>
        private static bool SendAndRevMsg(Socket socket, string commandStr, ref string msg, bool logCommand = true)
        {
            try
            {

                socket.Send(Encoding.UTF8.GetBytes(commandStr));

                byte[] buffer = new byte[40960];

                int revCount = socket.Receive(buffer);

                string strData = "";

                if (revCount > 0)
                {
                    strData = Encoding.Default.GetString(buffer, 0, revCount);
                }

                FileOPert.Append(Constant.LOG_FILE_NAME, "send:" + (logCommand ? commandStr : "***") + ";  rev " + strData);

                if (string.IsNullOrEmpty(strData))
                {
                    return false;
                }

                msg = strData;

                return true;
            }
            catch (Exception exp)
            {
                msg = connect_fail;
                FileOPert.Append(Constant.LOG_FILE_NAME, "send:" + (logCommand ? commandStr : "***") + ";  rev failed " + exp.Message);
                return false;
            }
        }

        private static bool CheckActivation(Socket socket, string deviceId, ref string mag)
        {
            return true;
        }

        /// <summary>
        /// Reads at most 128 bytes in one Receive, after the leftover text. Each message ending in
        /// byte 0x04 is appended followed by a comma, and bytes after the last 0x04 are appended
        /// bare so the caller can carry them over: "U", 0x04, "A" gives "U,A". A leftover of
        /// exactly SENDDBFILE is returned without reading. A closed socket or an exception gives
        /// null.
        /// </summary>
        private static string Recv(Socket socket, string leavingsStr)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(leavingsStr))
                {
                    if (leavingsStr.Equals(SEND_DB_FILE))
                    {
                        return leavingsStr;
                    }
                    sb.Append(leavingsStr);
                }

                if (!socket.Connected)
                {
                    return null;
                }

                byte[] buffer = new byte[128];
                int revCount = socket.Receive(buffer);
                int startIndex = 0;
                int lIndex = 0;
                for (int i = 0; i < revCount; i++)
                {
                    if (buffer[i] == 0x04)
                    {
                        lIndex = i;
                        string msg = Encoding.UTF8.GetString(buffer, startIndex, i - startIndex);
                        sb.Append(msg + ",");
                        startIndex = i + 1;
                    }
                }

                if (lIndex < revCount - 1)
                {
                    string s = Encoding.UTF8.GetString(buffer, startIndex, revCount - startIndex);
                    FileOPert.Append(Constant.LOG_FILE_NAME, "leavingsStr:" + s);
                    sb.Append(s);
                }

                string rslt = sb.ToString();
                // When nothing was collected (no 0x04 and no leftover) but bytes arrived, the raw
                // text is returned as is.
                if (revCount > 0 && string.IsNullOrEmpty(rslt))
                {
                    rslt = Encoding.UTF8.GetString(buffer, 0, revCount);
                }

                return rslt;

            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "rev failed b:" + exp.Message);
                return null;
            }
        }


        /// <summary>
        /// A single Receive of up to 4096 bytes that joins each 0x04-terminated message with a
        /// trailing comma and drops bytes after the last 0x04. When no 0x04 arrived the raw text is
        /// returned, so "OK" stays "OK" while "OK" plus 0x04 becomes "OK,". A closed socket or an
        /// exception gives null, which callers treat as a lost connection.
        /// </summary>
        private static string Recv(Socket socket)
        {
            try
            {
                if (!socket.Connected)
                {
                    return null;
                }

                byte[] buffer = new byte[4096];
                int revCount = socket.Receive(buffer);
                StringBuilder sb = new StringBuilder();
                int startIndex = 0;
                for (int i = 0; i < revCount; i++)
                {
                    if (buffer[i] == 0x04)
                    {
                        string msg = Encoding.UTF8.GetString(buffer, startIndex, i - startIndex);
                        sb.Append(msg + ",");
                        startIndex = i + 1;
                    }
                }

                string rslt = sb.ToString();
                if (revCount > 0 && string.IsNullOrEmpty(rslt))
                {
                    rslt = Encoding.UTF8.GetString(buffer, 0, revCount);
                }

                return rslt;

            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "rev failed a:" + exp.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends the text as UTF-8 with no terminator; false only when Send throws, which is
        /// logged.
        /// </summary>
        private static bool Send(Socket socket, string message)
        {
            try
            {
                socket.Send(Encoding.UTF8.GetBytes(message));
            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "send failed" + exp.Message);
                return false;
            }
            return true;
        }

        private static bool SendDb(Socket socket, string dbName)
        {
            FileInfo fi = new FileInfo(dbName);

            try
            {
                //7,send file length                
                byte[] ls = GetBytes(fi.Length);
                if (ls == null || ls.Length < 8)
                {
                    return false;
                }

                try
                {
                    socket.Send(ls);
                }
                catch
                {
                    return false;
                }

                FileStream sendDb = new FileStream(dbName, FileMode.Open, FileAccess.Read);
                //  8, send file data
                byte[] buffer = new byte[40960];
                int conut = 0;

                while ((conut = sendDb.Read(buffer, 0, 40960)) > 0)
                {
                    if (conut == 40960)
                    {
                        try
                        {
                            socket.Send(buffer);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else
                    {
                        byte[] buffer1 = new byte[conut];
                        for (int i = 0; i < conut; i++)
                        {
                            buffer1[i] = buffer[i];
                        }
                        try
                        {
                            socket.Send(buffer1);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
                sendDb.Close();
            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "senddb failed" + exp.Message);
                return false;
            }

            return true;
        }


        private static byte[] GetBytes(long s)
        {

            long mark = 1;
            mark = 0xFF;
            byte[] buffer = new byte[8];
            buffer[0] = (byte)(s & mark);
            buffer[1] = (byte)((s >> 8) & mark);
            buffer[2] = (byte)((s >> 16) & mark);
            buffer[3] = (byte)((s >> 24) & mark);
            buffer[4] = (byte)((s >> 32) & mark);
            buffer[5] = (byte)((s >> 40) & mark);
            buffer[6] = (byte)((s >> 48) & mark);
            buffer[7] = (byte)((s >> 56) & mark);

            return buffer;
        }

        private static long ToInt64(Char[] bytes)
        {
            return bytes[0] | (((Int64)bytes[1]) << 8) | (((Int64)bytes[2]) << 16) | (((Int64)bytes[3]) << 24) | (((Int64)bytes[4]) << 32) | (((Int64)bytes[5]) << 40) | (((Int64)bytes[6]) << 48) | (((Int64)bytes[7]) << 56);
        }

        /// <summary>
        /// Reads the add-in's next message as the local path of the file to upload and pushes it to
        /// the phone at Constant.MOFFICE_SYNCED_TEMP_DB_PATH through SendbraraRexDB, which makes up
        /// to three attempts. Progress 99 is reported first; any exception is logged and gives
        /// false.
        /// </summary>
        private static bool RecvDb(Socket socket, string token, string ipAddress, BackgroundWorker bgwSync)
        {
            try
            {
                string fileName = Recv(socket);

                bgwSync.ReportProgress(99, "Send the data to device...");

                bool connected = true;
                if (bgwSync.CancellationPending)
                {
                    connected = SendSyncStatus(ipAddress, token, "99:Send the data to device...");
                }
                if (connected)
                {
				    return SendbraraRexDB(ipAddress, token, fileName, Constant.MOFFICE_SYNCED_TEMP_DB_PATH, bgwSync);
                }
                return false;
            }
            catch (Exception exp)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "revdb failed" + exp.Message);
                return false;
            }
        }
    }

}
