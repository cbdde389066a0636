/*
 * Models one connected Android device: its identity, connection type, storage sizes and content
 * counts, plus operations that run on it. Each install or uninstall picks its path from the
 * connection type held in the Common singleton. Over USB it shells out to adb with the serial
 * number and matches the output against a list of expected strings. Otherwise it copies files
 * through FileService and sends a command built by CommondFactory through DataUtil. Failures
 * surface as a false return, a line in the shared log file or a modal LogForm dialog, depending on
 * the method, and OsVersion is fetched lazily and then cached.
 */
using System;
using System.Diagnostics;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using XMLReader;
using System.ComponentModel;


namespace Telrilin.DesktopManager.Framework.Domain
{
    public class Device
    {
        /// <summary>
        /// The part before '/' is the package name that CheckExistADM queries, and the full value
        /// is the component that StartADM launches.
        /// </summary>
        private const string CmdAndroidDesktopManagerArg = "com.telrilin.mobisynapse/com.telrilin.mobisynapse.MainActivity";
        public static int DEVICE_TYPE_ANDROID;

        #region Private Variable
        private string _serialNumber;
        private string _deviceName;
        private string _osVersion;
        private string _address;
        private int _deviceType;
        private long _internalMemorySize;
        private long _availableInternalMemorySize;
        private long _externalMemorySize;
        private long _availableExternalMemorySize;
        private string _deviceId;

        private int _contactCount;
        private int _smsCount;
        private int _applicationCount;
        private int _videoCount;
        private int _musicCount;
        private int _imageCount;


        /// <summary>
        /// Kept apart from _deviceType; GetAppVersion compares Type with 0 to decide whether to
        /// reset ADB between retries.
        /// </summary>
        private int _type;
        private int _status;
        #endregion

        #region Constructor
        public Device() { }

        /// <summary>
        /// The constructors chain from the shortest to the longest, each adding fields, so every
        /// overload sets the serial number and type.
        /// </summary>
        public Device(string serialNumber, int type)
            : this()
        {
            this._serialNumber = serialNumber;
            this._type = type;
        }
        public Device(string serialNumber, int deviceType, int type)
            : this(serialNumber, type)
        {
            this._deviceType = deviceType;
        }

        public Device(string serialNumber, string address, int deviceType, string osVersion, int type)
            : this(serialNumber, deviceType, type)
        {
            this._address = address;
            this._osVersion = osVersion;
        }
        public Device(string serialNumber, string deviceName, string address, int deviceType, string osVersion, int type)
            : this(serialNumber, address, deviceType, osVersion, type)
        {
            this._deviceName = deviceName;
        }
        #endregion

        #region Property
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public string DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }
        public string DeviceName
        {
            get{ return _deviceName;}
            set { _deviceName = value; }
        }

        public string OsVersion
        {
            get
            {
                // Every read writes a log line, even when the value is already cached.
                FileOPert.Append(Constant.LOG_FILE_NAME, "110102 os version.");
                if (string.IsNullOrEmpty(_osVersion))//target没有设置版本，去连接状态下获得版本
                {
                    try
                    {
                        // The first line of the getprop output is cached in _osVersion, so later
                        // reads skip the shell call. If the call throws, the exception is only
                        // logged and the previous value, possibly null, is returned.
                        _osVersion = CMDExecute.GetADBExecResultFirstList(string.Format("-s {0} shell getprop ro.build.version.release", _serialNumber));
                        FileOPert.Append(Constant.LOG_FILE_NAME, "110104 " + _osVersion);
                    }
                    catch (Exception e)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "110109 " + e.Message);
                    }
                }
                return _osVersion;
            }
            set { _osVersion = value; }
        }

        public int DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }
        public long InternalMemorySize
        {
            get { return _internalMemorySize; }
            set { _internalMemorySize = value; }
        }
        public long AvailableInternalMemorySize
        {
            get { return _availableInternalMemorySize; }
            set { _availableInternalMemorySize = value; }
        }
        public long ExternalMemorySize
        {
            get { return _externalMemorySize; }
            set { _externalMemorySize = value; }
        }
        public long AvailableExternalMemorySize
        {
            get { return _availableExternalMemorySize; }
            set { _availableExternalMemorySize = value; }
        }
        public int ContactCount
        {
            get { return _contactCount; }
            set { _contactCount = value; }
        }
        public int SmsCount
        {
            get { return _smsCount; }
            set { _smsCount = value; }
        }
        public int ApplicationCount
        {
            get { return _applicationCount; }
            set { _applicationCount = value; }
        }
        public int VideoCount
        {
            get { return _videoCount; }
            set { _videoCount = value; }
        }
        public int MusicCount
        {
            get { return _musicCount; }
            set { _musicCount = value; }
        }
        public int ImageCount
        {
            get { return _imageCount; }
            set { _imageCount = value; }
        }
        #endregion
        /// <summary>
        /// 是否存在ADM
        /// </summary>
        public Boolean CheckExistADM()
        {
            // A non-empty device name short-circuits to true without asking the device.
            if (this._deviceName == null || this._deviceName == "")
            {
                string[] ResultProcess = new string[] { "spackage:", "package:/data/app/com.telrilin.mobisynapse.apk" };
                // {1} is the serial and {0} the package, so the query targets this device. Any
                // non-null result counts as installed, whichever entry it points at.
                int? Result = CMDExecute.Exec("adb", string.Format(@" -s {1} shell pm path {0}", CmdAndroidDesktopManagerArg.Split('/')[0], SerialNumber), ResultProcess);
                if (Result != null)
                    return true;
                else
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 启动ADM
        /// </summary>
        public bool StartADM()
        {
            bool bRet = true;
            // As in CheckExistADM, a non-empty device name skips the launch and returns true.
            if (this._deviceName == null || this._deviceName == "")
            {
                string[] ResultPro = new string[] { "sError: Activity class", "sError: Bad component name", "package:/data/app/com.telrilin.mobisynapse.apk" };
                int? Result = CMDExecute.Exec("adb", String.Format(@" -s {1} shell am start -n {0}", CmdAndroidDesktopManagerArg, SerialNumber), ResultPro);
                // Here any non-null result is treated as a failure. The matched output entry is
                // logged with code 110101 and shown in a modal dialog that blocks until it is
                // closed, and false is returned.
                if (null != Result)
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "110101" + ResultPro[Result.Value]);
                    LogForm logForm = new LogForm(new BaseLog("110101", ResultPro[Result.Value], "StartADM"));
                    logForm.ShowDialog();
                    bRet = false;
                }
            }
            return bRet;
        }

        #region Install
        /// <summary>
        /// 安装应用
        /// </summary>
        /// <param name="appPath"></param>
        /// <returns></returns>
        public bool InstallApp(string appPath)
        {
            // Delegates with no BackgroundWorker; the worker is only passed down to
            // FileService.PushFile on the network path.
            return InstallApp(appPath, null);
        }

        /// <summary>
        /// 安装应用
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="worker"></param>
        /// <returns></returns>
        public bool InstallApp(string appPath, BackgroundWorker worker)
        {
            bool bRet = false;
            // The connection type is read from the shared Common singleton on each call, not from
            // this device's own fields.
            if (SingletonProvider<Common>.Instance.ConnType == Common.CONNTYPE_USB)
            {
                // 调用ADB安装应用
                string[] ResultProcess = new string[] { @"eINSTALL_FAILED_ALREADY_EXISTS]", @"sSuccess", @"scan't find", @"sAndroid Debug Bridge version", @"Failure [INSTALL_PARSE_FAILED_INCONSISTENT_CERTIFICATES]" };
                int? Result = CMDExecute.Exec("adb", string.Format(@" -s {1} install -r ""{0}""", appPath, SerialNumber), ResultProcess);
                // Result indexes ResultProcess: 0 or 1 gives true, 2 and above gives false, and
                // null leaves bRet false.
                if (null != Result)
                {
                    if (Result > 1)
                        bRet = false;
                    else
                        bRet = true;
                }
            }
            else
            {
                // 安装应用路径
                string appFolder = "/sdcard/application/";
                string appTempFile;
                // The package goes into the application folder when that folder can be made,
                // otherwise into the storage root, under the path's file name.
                if (FileService.AddDeviceFolder(appFolder))
                {
                    appTempFile = appFolder + System.IO.Path.GetFileName(appPath);
                }
                else
                {
                    appTempFile = "/sdcard/" + System.IO.Path.GetFileName(appPath);
                }

                // 安装中...
                try
                {
                    // Exceptions are swallowed here and inside InstallByWifi, so any failure
                    // surfaces only as false.
                    bRet = InstallByWifi(appPath, appTempFile, worker);
                }
                catch (Exception exc)
                {
                    string strInfo = exc.Message;
                }
            }
            return bRet;
        }

        /// <summary>
        /// 重新安装应用, 不卸载
        /// </summary>
        /// <param name="appPath"></param>
        /// <returns></returns>
        public bool ReinstallAppNotUninstall(string appPath, string package)
        {
            bool bRet = false;
            if (SingletonProvider<Common>.Instance.ConnType == Common.CONNTYPE_USB)
            {
                // 调用ADB安装应用
                string[] ResultProcess = new string[] { @"eINSTALL_FAILED_ALREADY_EXISTS]", @"sSuccess", @"scan't find", @"sAndroid Debug Bridge version", @"Failure [INSTALL_PARSE_FAILED_INCONSISTENT_CERTIFICATES]" };
                int? Result = CMDExecute.Exec("adb", string.Format(@"-s {1} install -r ""{0}""", appPath, SerialNumber), ResultProcess);
                if (null != Result)
                {
                    // Unlike InstallApp, a result past index 1 is logged with code 110105 and
                    // shown in a modal dialog before false is returned.
                    if (Result > 1)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "110105" + ResultProcess[Result.Value]);
                        LogForm logForm = new LogForm(new BaseLog("110105", ResultProcess[Result.Value], "Reinstall App"));
                        logForm.ShowDialog();
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                }
                else
                {
                    bRet = false;
                }
            }
            else
            {
                // 安装应用路径
                string appTempFile = "/sdcard/" + System.IO.Path.GetFileName(appPath);
                bRet = this.InstallByWifi(appPath, appTempFile, null);
            }
            return bRet;
        }

        /// <summary>
        /// 重新安装应用
        /// </summary>
        /// <param name="appPath"></param>
        /// <returns></returns>
        public bool ReinstallApp(string appPath, string package)
        {
            // Uses the same USB command and result handling as ReinstallAppNotUninstall, except
            // when no output entry matches.
            bool bRet = false;
            if (SingletonProvider<Common>.Instance.ConnType == Common.CONNTYPE_USB)
            {
                // 调用ADB安装应用
                string[] ResultProcess = new string[] { @"eINSTALL_FAILED_ALREADY_EXISTS]", @"sSuccess", @"scan't find", @"sAndroid Debug Bridge version", @"Failure [INSTALL_PARSE_FAILED_INCONSISTENT_CERTIFICATES]" };
                int? Result = CMDExecute.Exec("adb", string.Format(@"-s {1} install -r ""{0}""", appPath, SerialNumber), ResultProcess);
                if (null != Result)
                {
                    if (Result > 1)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "110105" + ResultProcess[Result.Value]);
                        LogForm logForm = new LogForm(new BaseLog("110105", ResultProcess[Result.Value], "Reinstall App"));
                        logForm.ShowDialog();
                        bRet = false;
                    }
                    else
                    {
                        bRet = true;
                    }
                }
                else//1光升级不行,需要卸载后再安装
                {
                    // Uninstalls the package and then calls InstallApp, which takes the USB path
                    // again and returns its outcome. Whether the uninstall worked is not checked.
                    UninstallApp(package);
                    bRet = InstallApp(appPath);
                }
            }
            else
            {
                // 安装应用路径
                string appTempFile = "/sdcard/" + System.IO.Path.GetFileName(appPath);
                bRet = this.InstallByWifi(appPath, appTempFile, null);
            }
            return bRet;
        }

        /// <summary>
        /// 获得目标安装包的的版本号
        /// </summary>
        /// <param name="appPath"></param>
        /// <returns></returns>
        public string GetAppVersion(string appPath)
        {
            // Returns the package version only when the device should be updated. The empty string
            // stands for no update, no device version after five tries, or an exception, and
            // callers cannot tell these apart.
            string installedAppVersion = "";
            try
            {
                int k = 0;
                string deviceAppVersion = "";

                // Up to five reads of the installed version; an empty reply is retried.
                for (; k < 5; k++)//一直等到5次
                {
                    deviceAppVersion = AppService.GetAppVersion();
                    if (!string.IsNullOrEmpty(deviceAppVersion))
                    {
                        // Setting k to 5 ends the loop after the first non-empty version.
                        k = 5;
                    }
                    else if (Type == 0)//WIFI状态下安装一般情况下无法获得正确的版本，需要此操作重置
                    {
                        try
                        {
                            DeviceService.KillAdbService();
                        }
                        catch (Exception e)
                        {
                            FileOPert.Append(Constant.LOG_FILE_NAME, "appVersion" + e.Message);
                        }
                        // The network connection is dropped and the thread pauses 10 ms before the
                        // next attempt.
                        SingletonProvider<NetworkFactory>.Instance.DestoryConnection();
                        System.Threading.Thread.Sleep(10);
                    }
                }

                // With no device version after all tries, the empty string is returned before the
                // package file is even read.
                if (string.IsNullOrEmpty(deviceAppVersion))
                {
                    return installedAppVersion;
                }

                // APKInfoGetter reads the version from the local package file at appPath, and it
                // is trimmed before the Beta checks.
                APKInfoGetter.APKInfo appInfo = APKInfoGetter.GetAPKInfo(appPath);

                string installPakVersion = appInfo.Version.Trim();
                bool bChange = false;

                /*
                    Device:Beta version  —> 更新installpackageVersion《Beta version
                    Device:Beta version -->更新installpackageVersion=Beta version and 更新installpackageVersion》Devicebetaversion
                    Device:httpweb最新版版本 --》更新installpackageversion=》COM存在最新版本
                    Device:httpweb最新版版本 --》更新installpackageversion《COM存在最新版本
                    Device:最新版版本  --》更新installpackageversion==》COM存在Beta
                 */

                if (deviceAppVersion.Contains("Beta"))
                {
                    // When the device is on a Beta build and the package is not, an update is
                    // chosen without comparing numbers.
                    if (!installPakVersion.Contains("Beta"))
                    {
                        bChange = true;
                    }else
                {
                    // Dropping the last four characters removes the Beta suffix: "2.1.3 Beta"
                    // becomes "2.1.3 ", and Trim gives 2.1.3. Text that does not parse as a
                    // Version throws and ends in the empty result.
                    Version tempVersion = new Version(installPakVersion.Substring(0, installPakVersion.Length - 4).Trim());
                    Version deviceVersion = new Version(deviceAppVersion.Substring(0, deviceAppVersion.Length - 4).Trim());
                    // An update is chosen only when the device's number is lower, for example
                    // device 2.1.3 against package 2.1.4.
                    if (deviceVersion.CompareTo(tempVersion) < 0)
                        bChange = true;
                }
                }else if(!installPakVersion.Contains("Beta"))
                {
                    // Both versions are non-Beta here, so a plain Version comparison decides. When
                    // the device is not Beta but the package is, neither branch runs and no update
                    // is reported.
                    Version verNormalizationTo = new Version(installPakVersion.Trim());
                    Version verAppToNormal = new Version(deviceAppVersion.Trim());
                    if (verAppToNormal.CompareTo(verNormalizationTo) < 0)
                        bChange = true;
                }

                if (bChange)
                {
                    installedAppVersion = installPakVersion;
                }
             
            }
            catch
            {
            }
            return installedAppVersion;
        }

        private string Normalize(string s)
        {
            string result = s;
            // Expects s to contain a space; the part before the first space is checked for its dot
            // count.
            result = s.Substring(0, s.IndexOf(' '));
            // Equal first and last dot positions mean at most one dot, so ".0" is inserted before
            // the space: "1.2 Beta" becomes "1.2.0 Beta" and "3 Beta" becomes "3.0 Beta".
            if (result.LastIndexOf('.') == result.IndexOf('.'))
            {
                s = result + ".0" + s.Substring(s.IndexOf(' '));
            }
            return s;
        }


        /// <summary>
        /// 卸载应用
        /// </summary>
        /// <param name="appPackageName"></param>
        /// <returns></returns>
        public bool UninstallApp(string appPackageName)
        {
            bool bRet = false;
            if (SingletonProvider<Common>.Instance.ConnType == Common.CONNTYPE_USB)
            {
                // 调用ADB安装应用
                string[] ResultProcess = new string[] { @"sSuccess", @"sFailure" };
                int? Result = CMDExecute.Exec("adb", string.Format(@" -s {1} uninstall ""{0}""", appPackageName, SerialNumber), ResultProcess);
                // Only the first entry counts as success; a match on the second entry, or no
                // match, returns false.
                if (Result != null && Result == 0)
                {
                    bRet = true;
                }
            }
            else
            {
                // Over the network the uninstall is a command sent to the device app rather than
                // an adb call.
                bRet = UninstallByWifi(appPackageName);
            }
            return bRet;
        }
        #endregion

        #region Android WLAN
        private Boolean InstallByWifi(string source, string target, BackgroundWorker worker)
        {
            Boolean bRet = false;
            try
            {
                // Any file already at the target path is removed before the push.
                if (FileService.DeviceFileExist(target))
                {
                    FileService.RemoveFile(target);
                }

                // The install command is sent only after a successful push and names the on-device
                // copy rather than the local path; its result becomes the return value.
                if (FileService.PushFile(source, target, worker))
                {

                    string cmd = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_INSTALL_APP, new object[] { target });
                    bRet = DataUtil.Execute(cmd);
                }
            }
            catch (Exception e)
            {
                string strInfo = e.Message;
            }
            return bRet;
        }


        /// <summary>
        /// 卸载应用
        /// </summary>
        /// <param name="strPackageName"></param>
        /// <returns></returns>
        private Boolean UninstallByWifi(string strPackageName)
        {
            Boolean bRet = false;
            try
            {
                // Sends the package name through the same command channel as InstallByWifi, and
                // any exception yields false.
                string cmd = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_UNINSTALL_APP, new object[] { strPackageName });
                bRet = DataUtil.Execute(cmd);
            }
            catch
            {
            }
            return bRet;
        }
      
        #endregion







    }
}
