/*
 * Finds attached Android devices by running adb and parsing its device list, and fetches and
 * installs USB drivers for the machine's connected hardware. The driver path starts from the
 * VID_PID keys of USB devices and sends them, with the OS version string and bitness, to a web
 * service that answers with a comma-separated list of download addresses. Each archive is unzipped
 * into a temporary folder: .sys files go to the System drivers folder, .dll files go to the System
 * folder, and each .inf is registered with SetupCopyOEMInf before devcon.exe restarts the matching
 * device. All members are static, and many failures are caught and dropped, so callers get partial
 * results rather than exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using Telrilin.DesktopManager.Util;
using System.Collections.Generic;
using Telrilin.DesktopManager.Framework.Domain;
using System.Linq;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Util;
using System.Runtime.InteropServices;
using Telrilin.DesktopManager.Framework.Exceptions;
using System.Net;
using System.ComponentModel;
using System.Threading;
using System.Management;
using System.Security.Principal;
using System.Web;
using Win32;

namespace Telrilin.DesktopManager.Framework.DeviceManager
{
    public class DeviceUtil
    {
        public const String DEVICE_STATUS_NORMAL = "device";
        /// <summary>
        /// Compared with the lower-cased state field from adb; a match marks the Device with Status
        /// 1.
        /// </summary>
        public const String DEVICE_STATUS_OFFLINE = "offline";
        public static bool isExistRoot = false;

        /// <summary>
        /// Polls adb up to three times, one second apart, and stops as soon as any device is found.
        /// For example, nothing on the first try and one phone on the second gives a one-entry
        /// result after about one second. Keys are device serials. An exception ends the polling
        /// and returns what was collected so far, which may be an empty dictionary.
        /// </summary>
        public static Dictionary<String, Device> GetAllDevices()
        {
            Dictionary<string, Device> _devices = new Dictionary<string, Device>();
            try
            {
                int connRetryCount = 0;
                // Sets the shared Common singleton to a USB connection before polling, so code
                // reading ConnType sees USB even when no device is found.
                SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_USB;
                while (_devices.Count == 0 && connRetryCount < 3)
                {
                    if (connRetryCount != 0)
                    {
                        // Waits up to one second on the current thread before each retry, but not
                        // before the first attempt.
                        Thread.CurrentThread.Join(1000);
                    }
                    GetAndroidDevicesByUSB(_devices);
                    connRetryCount++;
                }
            }
            catch
            {
            }
            return _devices;
        }

        public static string GetPhoneTypeByVID()
        {
            return null;
        }

        /// <summary>
        /// Uses the same three-attempt adb polling as GetAllDevices, but leaves Common.ConnType
        /// unchanged and has no outer catch of its own.
        /// </summary>
        public static Dictionary<String, Device> GetAllUSBDevices()
        {
            Dictionary<string, Device> _devices = new Dictionary<string, Device>();
            int connRetryCount = 0;
            while (_devices.Count == 0 && connRetryCount < 3)
            {
                if (connRetryCount != 0)
                {
                    Thread.CurrentThread.Join(1000);
                }
                GetAndroidDevicesByUSB(_devices);
                connRetryCount++;
            }
            return _devices;
        }

        /// <summary>
        /// Downloads one driver archive from downloadUrl to driverZipFilePath, unzips it into
        /// tmpFolder, and installs its files as SetupDriver(bool) does for each archive. Existing
        /// .sys and .dll files are kept unless isReplace is true. The zip and tmpFolder are left in
        /// place; only the .inf files are deleted. The worker must have progress reporting enabled,
        /// or ReportProgress throws and the catch skips the whole install.
        /// </summary>
        public static void SetupDriver(BackgroundWorker bgwCheckDevice, String tmpFolder, String downloadUrl, String driverZipFilePath, bool isReplace)
        {
            try
            {
                WebClient dClient = new WebClient();
                try
                {
                    dClient.DownloadFile(downloadUrl, driverZipFilePath);
                    UnZipUtil.UnZip(driverZipFilePath, tmpFolder, null);

                    string folderName = Environment.GetFolderPath(Environment.SpecialFolder.System);
                    string[] files = Directory.GetFiles(tmpFolder, "*.sys");

                    string[] dlls = Directory.GetFiles(tmpFolder, "*.dll");
                    bgwCheckDevice.ReportProgress(0, "Setup driver...");

                    for (int i = 0; i < files.Length; i++)
                    {
                        // Kernel driver files go to the drivers subfolder of the System folder,
                        // while DLLs go to the System folder itself.
                        String tmp_path = Path.Combine(folderName, @"drivers\");
                        String desFiles = Path.Combine(tmp_path, Path.GetFileName(files[i]));
                        // Copies when the target is missing or when isReplace asks to overwrite. A
                        // failed copy of one file is dropped, and the loop moves on.
                        if (!File.Exists(desFiles) || isReplace)
                        {
                            try
                            {
                                File.Copy(files[i], desFiles, true);
                            }
                            catch (Exception e)
                            {
                                String msg = e.Message;
                            }
                        }
                    }
                    for (int i = 0; i < dlls.Length; i++)
                    {
                        String desFiles = Path.Combine(folderName, Path.GetFileName(dlls[i]));
                        if (!File.Exists(desFiles) || isReplace)
                        {
                            try
                            {
                                File.Copy(dlls[i], desFiles, true);
                            }
                            catch (Exception e)
                            {
                                String msg = e.Message;
                            }
                        }
                    }
                    String[] inffiles = Directory.GetFiles(tmpFolder, "*.inf");
                    for (int i = 0; i < inffiles.Length; i++)
                    {
                        try
                        {
                            if (File.Exists(inffiles[i]))
                            {
                                int retVal = 0;
                                // Registers the INF with Windows; SP_COPY_NEWER asks it not to
                                // replace an existing copy that is newer.
                                Win32.SetupApi.SetupCopyOEMInf(inffiles[i], null, Win32.SetupApi.OemSourceMediaType.SPOST_PATH,
                                Win32.SetupApi.OemCopyStyle.SP_COPY_NEWER, null, 0, ref retVal, null);
                                GetVid(inffiles[i]);
                                File.Delete(inffiles[i]);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch { }
                dClient.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a fresh temporary folder and turns each comma-separated entry of driverDownInfos
        /// into a target path named driver plus the entry's extension. It reports that path to the
        /// worker at progress 99; nothing is downloaded here. The folder is deleted afterwards, and
        /// the method returns true whatever happened.
        /// </summary>
        public static Boolean LoadDriver(BackgroundWorker bgwCheckDevice, String driverDownInfos, bool isReplace)
        {
            // GetTempPath ends with a separator, so this gives a uniquely named adm_tmp_ folder
            // directly under the user's temp directory.
            String tmpFolder = Path.GetTempPath() + "adm_tmp_" + Path.GetRandomFileName();
            try
            {
                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }
            }
            catch (Exception)
            {
                // If the folder cannot be created, the current directory is used instead. The
                // delete at the end checks for this value, so the working directory is never
                // removed.
                tmpFolder = @".\";
            }
            try
            {
                WebClient dClient = new WebClient();
                String[] driverDownInfo = driverDownInfos.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < driverDownInfo.Length; i++)
                {
                    try
                    {
                        // The extension runs from the last dot. For example, an entry ending in
                        // pkg.zip gives .zip and the path tmpFolder\driver.zip. An entry without a
                        // dot makes Substring throw, and the catch skips it.
                        String ext = driverDownInfo[i].Substring(driverDownInfo[i].LastIndexOf('.'));
                        String downFilePath = tmpFolder + @"\driver" + ext;

                        try
                        {
                            // Reporting is wrapped separately, so a worker that rejects progress
                            // reports does not stop the loop.
                            bgwCheckDevice.ReportProgress(99, downFilePath);
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }
                dClient.Dispose();
            }
            catch
            {
            }
            try
            {
                if (tmpFolder != @".\") Directory.Delete(tmpFolder, true);
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// DoWork handler that runs the server-driven install with isReplace false, so driver files
        /// already in the System folders are kept.
        /// </summary>
        private static void installDrivers_DoWork(object sender, DoWorkEventArgs e)
        {
            SetupDriver(false);
        }

        /// <summary>
        /// Runs adb devices with redirected output and adds one Device per listed serial, keyed by
        /// serial. Reading stops at the first empty line. A line is used only when tab-splitting
        /// gives at least two fields, so a heading without a tab is skipped. A serial already in
        /// the dictionary makes Add throw, which ends the read through the catch. Both callers
        /// retry only while the dictionary is empty.
        /// </summary>
        private static void GetAndroidDevicesByUSB(Dictionary<String, Device> _devices)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("adb");
                info.Arguments = "devices";
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = true;
                info.UseShellExecute = false;
                Process adbProc = Process.Start(info);
                StreamReader reader = adbProc.StandardOutput;
                while (!reader.EndOfStream && reader != null)
                {
                    String line = reader.ReadLine();
                    if (line == "")
                    {
                        break;
                    }
                    else
                    {
                        String[] devInfo = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (devInfo.Length >= 2)
                        {
                            if (devInfo[0] != null && !devInfo[0].Equals(""))
                            {
                                // The state is lower-cased, so OFFLINE and offline both match. For
                                // example, serial<tab>offline gives a Device with Status 1, while
                                // serial<tab>device or any other state gives one with the
                                // constructor's default status.
                                String status = devInfo[1].ToLower();
                                if (status.Equals(DEVICE_STATUS_OFFLINE))
                                {
                                    Device dev = new Device(devInfo[0], Device.DEVICE_TYPE_ANDROID, 0);
                                    dev.Status = 1;
                                    _devices.Add(devInfo[0], dev);
                                }
                                else
                                {
                                    _devices.Add(devInfo[0], new Device(devInfo[0], Device.DEVICE_TYPE_ANDROID, 0));
                                }
                            }
                        }
                    }
                }
                // Waits for adb only after its output has been read; reading first keeps adb from
                // blocking on a full output pipe.
                adbProc.WaitForExit();
                adbProc.Close();
                reader.Close();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Counts the USB devices reported by the driver API, minus one for each whose description
        /// contains any listed word in any letter case. A device matching several words is
        /// subtracted once, so five devices with one described as Bluetooth Radio give 4. Devices
        /// with a null description are always counted.
        /// </summary>
        public static int GetUSBInfo()
        {
            DriverInfo[] devices = DriverInfo.GetUSBDeviceDriverInfosByApi();
            int usbDeviceLength = devices.Length;
            foreach (DriverInfo info in devices)
            {
                if (info.Description != null)
                {
                    if (info.Description.ToLower().Contains("bluetooth") || info.Description.ToLower().Contains("radio") || info.Description.ToLower().Contains("video") ||
                         info.Description.ToLower().Contains("printer") || info.Description.ToLower().Contains("xbox") || info.Description.ToLower().Contains("wireless") ||
                         info.Description.ToLower().Contains("imaging"))
                    {
                        usbDeviceLength--;
                    }
                }
            }
            return usbDeviceLength;
        }

        /// <summary>
        /// Asks the driver service whether drivers exist for the given USB devices. Keys are
        /// VID_PID pairs, Unicode-normalized, de-duplicated and comma-joined; two devices with
        /// 1234_0001 and one with 1234_0002 give 1234_0001,1234_0002. A null or empty array returns
        /// false at once and leaves driverDownInfos unchanged. Otherwise a successful request
        /// stores the response in driverDownInfos, and the method returns true only if it is
        /// non-empty.
        /// </summary>
        public static bool CheckDriver(ref String driverDownInfos, DriverInfo[] usbDevices)
        {
            Boolean hasSetupDriver = false;
            if (usbDevices == null || usbDevices.Length == 0)
            {
                return hasSetupDriver;
            }
            List<String> driverKeys = new List<string>(usbDevices.Length);
            foreach (DriverInfo info in usbDevices)
            {
                String key = info.VID + "_" + info.PID;
                driverKeys.Add(key.Normalize());
            }
            driverKeys = driverKeys.Distinct().ToList<String>();
            String pids = String.Join(",", driverKeys.ToArray());

            WebClient dClient = new WebClient();
            String tmpFolder = Path.GetTempPath() + "adm_tmp_" + Path.GetRandomFileName();
            try
            {
                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }
            }
            catch (Exception)
            {
                tmpFolder = @".\";
            }

            String infoUrlTmplate = "{0}/app/check_driver.php?driverKeys={1}&platform={2}&osbit={3}";
            // The OS version string is URL-encoded because it contains spaces; the key list is
            // inserted as is, and osbit comes from GetSysVersion.
            String infoUrl = string.Format(infoUrlTmplate, "http://www.devicehub.example", pids, HttpUtility.UrlEncode(Environment.OSVersion.VersionString), GetSysVersion());
            try
            {
                driverDownInfos = dClient.DownloadString(infoUrl);
                if (!String.IsNullOrEmpty(driverDownInfos))
                {
                    hasSetupDriver = true;
                }
            }
            catch
            {
            }
            return hasSetupDriver;
        }

        /// <summary>
        /// Looks up drivers for every USB device on the machine and installs each archive the
        /// service lists. Each download address is saved over the same driver.zip and unzipped into
        /// one shared temporary folder; its .sys, .dll and .inf files are then handled as in the
        /// other overload. A failure on one archive moves on to the next. The folder is then
        /// deleted, and the method returns true whatever happened.
        /// </summary>
        public static Boolean SetupDriver(bool isReplace)
        {
            DriverInfo[] usbDevices = DriverInfo.GetUSBDeviceDriverInfosByApi();
            List<String> driverKeys = new List<string>(usbDevices.Length);
            foreach (DriverInfo info in usbDevices)
            {
                String key = info.VID + "_" + info.PID;
                driverKeys.Add(key.Normalize());
            }
            driverKeys = driverKeys.Distinct().ToList<String>();
            String pids = String.Join(",", driverKeys.ToArray());

            WebClient dClient = new WebClient();
            String tmpFolder = Path.GetTempPath() + "adm_tmp_" + Path.GetRandomFileName();
            try
            {
                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }
            }
            catch (Exception)
            {
                tmpFolder = @".\";
            }
            // Every archive is saved to this one path, so each download overwrites the previous
            // zip.
            String driverZipFilePath = tmpFolder + @"\driver.zip";

            String infoUrlTmplate = "{0}/app/check_driver.php?driverKeys={1}&platform={2}&osbit={3}";
            String infoUrl = string.Format(infoUrlTmplate, "http://www.devicehub.example", pids, HttpUtility.UrlEncode(Environment.OSVersion.VersionString), GetSysVersion());
            try
            {
                String driverDownInfos = dClient.DownloadString(infoUrl);
                String[] driverDownInfo = driverDownInfos.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < driverDownInfo.Length; i++)
                {
                    try
                    {
                        dClient.DownloadFile(driverDownInfo[i], driverZipFilePath);
                        UnZipUtil.UnZip(driverZipFilePath, tmpFolder, null);

                        string folderName = Environment.GetFolderPath(Environment.SpecialFolder.System);
                        // Files extracted from earlier archives stay in tmpFolder, so these
                        // searches pick up their .sys and .dll files again on later iterations.
                        string[] files = Directory.GetFiles(tmpFolder, "*.sys");

                        string[] dlls = Directory.GetFiles(tmpFolder, "*.dll");

                        for (int m = 0; m < files.Length; m++)
                        {
                            String tmp_path = Path.Combine(folderName, @"drivers\");
                            String desFiles = Path.Combine(tmp_path, Path.GetFileName(files[m]));
                            if (!File.Exists(desFiles) || isReplace)
                            {
                                try
                                {
                                    File.Copy(files[m], desFiles, true);
                                }
                                catch (Exception e)
                                {
                                    String msg = e.Message;
                                }
                            }
                        }
                        for (int m = 0; m < dlls.Length; m++)
                        {
                            String desFiles = Path.Combine(folderName, Path.GetFileName(dlls[m]));
                            if (!File.Exists(desFiles) || isReplace)
                            {
                                try
                                {
                                    File.Copy(dlls[m], desFiles, true);
                                }
                                catch (Exception e)
                                {
                                    String msg = e.Message;
                                }
                            }
                        }
                        String[] inffiles = Directory.GetFiles(tmpFolder, "*.inf");
                        for (int m = 0; m < inffiles.Length; m++)
                        {
                            if (File.Exists(inffiles[m]))
                            {
                                int retVal = 0;
                                Win32.SetupApi.SetupCopyOEMInf(inffiles[m], null, Win32.SetupApi.OemSourceMediaType.SPOST_PATH,
                                Win32.SetupApi.OemCopyStyle.SP_COPY_NEWER, null, 0, ref retVal, null);
                                GetVid(inffiles[m]);
                                // Deleting the INF keeps later iterations, which scan the same
                                // folder, from installing it a second time.
                                File.Delete(inffiles[m]);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                dClient.Dispose();
            }
            catch
            {
            }
            try
            {
                // Skips deletion when the fallback current directory was used.
                if (tmpFolder != @".\") Directory.Delete(tmpFolder, true);
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Takes the first USB\VID_ hardware ID in the INF text and restarts matching devices with
        /// devcon.exe from the application's folder. The ID is cut at the first ampersand within 80
        /// characters, so USB\VID_ABCD&amp;PID_1234 gives USB\VID_ABCD and targets every device
        /// with that VID. If the marker is missing, fewer than 80 characters follow it, or there is
        /// no ampersand, Substring throws and no restart happens.
        /// </summary>
        private static void GetVid(String fileInfo)
        {
            try
            {
                String infData = File.ReadAllText(fileInfo);
                int start = infData.IndexOf(@"USB\VID_");
                String vidPid = infData.Substring(start, 80);
                vidPid = vidPid.Substring(0, vidPid.IndexOf('&'));

                CmdRestart(vidPid, Application.StartupPath + @"\devcon.exe");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 重启设备
        /// </summary>
        private static void CmdRestart(string deviceId, string devconFile)
        {
            try
            {
                ProcessStartInfo process = new ProcessStartInfo(devconFile);
                // Quotes inside deviceId are removed before wrapping. For example, USB\VID_ABCD
                // becomes "@USB\VID_ABCD*", an instance-ID pattern with a trailing wildcard.
                String devArg = "\"@" + deviceId.Replace("\"", "") + "*\"";
                process.Arguments = " restart " + devArg;
                process.CreateNoWindow = true;
                process.UseShellExecute = true;
                process.WindowStyle = ProcessWindowStyle.Hidden;
                // Without administrator rights, the runas verb requests elevation; this works only
                // because UseShellExecute is true. A declined prompt throws, and the catch drops
                // it.
                if (!IsAdmin())
                {
                    process.Verb = "runas";
                }
                Process adbProc = Process.Start(process);
                // Blocks until devcon exits, so one INF's restart finishes before the next INF is
                // processed.
                adbProc.WaitForExit();
                adbProc.Close();
            }
            catch (Exception e)
            {
                String msg = e.Message;
            }
        }

        /// <summary>
        /// True when the current Windows token is in the built-in Administrators role; under UAC, a
        /// non-elevated process gets false.
        /// </summary>
        private static bool IsAdmin()
        {
            System.Security.Principal.WindowsIdentity identity
              = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal principal
              = new System.Security.Principal.WindowsPrincipal(identity);
            return principal.IsInRole(
              System.Security.Principal.WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// PROCESSOR_ARCHITEW6432 is set only for a 32-bit process running on 64-bit Windows, so a
        /// non-empty value gives x64 and an unset one gives x86.
        /// </summary>
        private static String GetSysVersion()
        {
            String osbit;
            bool success = !String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));
            if (success)
            {
                osbit = "x64";
            }
            else
            {
                osbit = "x86";
            }
            return osbit;
        }
    }
}
