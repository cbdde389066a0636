/*
 * Holds shared desktop state: the UI language, a dictionary of devices, the current device and the
 * connection type. Assigning CurrentDevice drives most of the work. It derives the connection type
 * from the device's Type, and setting that type tears down the network connection. It then picks
 * an APK by the device's OS version. Over USB it installs or reinstalls the app and starts ADM;
 * over other links it only checks the version and may warn or install. Last, it may reload the
 * device through DeviceService. The setter reads and writes ConnType and Devices on
 * SingletonProvider<Common>.Instance, not on this object, so it relies on being called on the
 * shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Exceptions;
using Telrilin.DesktopManager.Framework.Service;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Properties;

namespace Telrilin.DesktopManager.Framework
{
    /// <summary>
    /// Desktop common class
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Connection type labels; the CurrentDevice setter tells them apart with Equals, so the
        /// exact text matters.
        /// </summary>
        public static readonly String CONNTYPE_USB = "USB";
        public static readonly String CONNTYPE_WIFI = "WIFI";
        public static readonly String CONNTYPE_BLUETOOTH = "BLUETOOTH";

        #region Properties
        private String _currentLanguage = "en-us";
        /// <summary>
        /// Keyed by device serial number, as the CurrentDevice setter stores reloaded devices under
        /// value.SerialNumber.
        /// </summary>
        private Dictionary<String, Device> _devices = new Dictionary<String, Device>();
        private Device _currentDevice = null;
        /// <summary>
        /// Starts as USB until a current device is assigned or ConnType is set.
        /// </summary>
        private String connType = CONNTYPE_USB;
 
        public String CurrentLanguage
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                _currentLanguage = value;
            }
        }

        public Dictionary<String, Device> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }

        public String ConnType { get { return connType; } 
            
            // Destroys the existing network connection before storing the new type, even when the
            // value is unchanged.
            set {
                SingletonProvider<Telrilin.DesktopManager.Framework.Network.NetworkFactory>.Instance.DestoryConnection();
                connType = value;
                
            } 
        }

        public Device CurrentDevice
        {
            get {
                return _currentDevice;
            }
            set
            {
                // Stored before the null check, so assigning null just clears the current device
                // and skips everything below.
                _currentDevice = value;
                if (value == null)
                {
                    return;
                }
                FileOPert.Append(Constant.LOG_FILE_NAME, "110000 current device");
                // Type 1 maps to WIFI and also registers the device address in settings, 0 maps to
                // USB, and any other value maps to BLUETOOTH.
                if (value.Type == 1)
                {
                    Setting.Settings.AddIPAddress(value.Address);
                    SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_WIFI;

                }
                else
                    if (value.Type == 0)
                    {
                        
                        SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_USB;
                    }
                    else
                    {
                        SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_BLUETOOTH;
                    }

                try
                {
                    // Value and _currentDevice are the same object here. Forcing "2.0" makes
                    // GetAPKName parse 2.0 and pick Mobisynapse.apk for Bluetooth devices.
                    if (SingletonProvider<Common>.Instance.ConnType.Equals(Common.CONNTYPE_BLUETOOTH))
                    {
                        value.OsVersion = "2.0";
                        _currentDevice.OsVersion = "2.0";
                    }


                     // Set only when the app already exists and the version check returns nothing;
                     // it then skips the second StartADM below.
                     bool installFailure = false;
                    // 获得APK的名字
                     string apkName = GetAPKName(value);

                     if (SingletonProvider<Common>.Instance.ConnType.Equals(Common.CONNTYPE_USB))
                     {
                         FileOPert.Append(Constant.LOG_FILE_NAME, "110002 usb");
                         if (value != null)
                         {
                             FileOPert.Append(Constant.LOG_FILE_NAME, "110004 Check Exist ADM");
                             // If the app is missing it is installed from the startup folder. A
                             // failed install throws, and the catch at the end turns that into a
                             // null current device plus a log line.
                             if (!value.CheckExistADM())
                             {
                                 FileOPert.Append(Constant.LOG_FILE_NAME, "110006 not existed,install App");
                                 if (!value.InstallApp(Path.Combine(Application.StartupPath, apkName), null))
                                 {
                                     throw new ADMException("Install failure. Please power off the Android phone and power it back on.");
                                 }

                             }
                             else 
                             {

                                 // ADM is started here before the version check, so an existing
                                 // app runs even if the later reinstall fails.
                                 value.StartADM();

                                 FileOPert.Append(Constant.LOG_FILE_NAME, "110010 existed,check version");
                                 string versions = value.GetAppVersion(Path.Combine(Application.StartupPath, apkName));
                                 // A non-empty result from GetAppVersion is treated as meaning the
                                 // installed app is older and must be reinstalled; a failed
                                 // reinstall is only logged.
                                 if (!String.IsNullOrEmpty(versions))
                                 {
                                     FileOPert.Append(Constant.LOG_FILE_NAME, "110012, low version, reinstall");
                                     if (!value.ReinstallApp(Path.Combine(Application.StartupPath, apkName), "com.telrilin.mobisynapse"))
                                     {
                                         FileOPert.Append(Constant.LOG_FILE_NAME, "110011, fail to reinstall");                                         
                                     }
                                     else
                                     {
                                         FileOPert.Append(Constant.LOG_FILE_NAME, "110014, succeed to reinstall");
                                     }

                                 }
                                 else
                                 {
                                     installFailure = true;
                                 }

                             }

                             FileOPert.Append(Constant.LOG_FILE_NAME, "110016 StartADM");
                             // After a fresh install installFailure is still false, so this is
                             // where the newly installed app gets started.
                             if (!installFailure)
                             {
                                 value.StartADM();
                             }
                         }
                     }
                     else
                     {
                         // WIFI and BLUETOOTH share this branch; nothing is installed when
                         // GetAppVersion returns empty.
                         FileOPert.Append(Constant.LOG_FILE_NAME, "110020 wifi");
                         string versions = value.GetAppVersion(Path.Combine(Application.StartupPath, apkName));
                         if (!String.IsNullOrEmpty(versions))
                         {
                             FileOPert.Append(Constant.LOG_FILE_NAME, "110022 low version");
                             // The 2.0+ package is not pushed over this link; the user is told to
                             // use USB. The older package is installed directly, with a message on
                             // success.
                             if (apkName.Equals("Mobisynapse.apk"))
                             {
                                 MessageBox.Show("There is a new version of Mobisynapse for Android device, please connect the Android device with usb cable and upgrade.", "Warning");
                             }
                             else
                             {
                                 if (value.InstallApp(Path.Combine(Application.StartupPath, apkName), null))
                                 {

                                     MessageBox.Show(Resources.INSTALL_PHONE);
                                 }
                             }

                         }
                         
                     }
                     FileOPert.Append(Constant.LOG_FILE_NAME, "110030");
                    // When the device reports no applications, it is replaced by the record from
                    // DeviceService. Type and Status are copied from the assigned device. If
                    // getDevice returns null, the current device becomes null.
                    if (value.ApplicationCount == 0)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "110032");
                        _currentDevice = DeviceService.getDevice(value.SerialNumber);
                        if (_currentDevice != null)
                        {
                            _currentDevice.Type = value.Type;
                            _currentDevice.Status = value.Status;
                            if (value.Type != 1)
                            {
                                // Non-WIFI devices still register a stored address so it is known
                                // for later WIFI use.
                                if (_currentDevice != null && !String.IsNullOrEmpty(_currentDevice.Address))
                                {
                                    Setting.Settings.AddIPAddress(_currentDevice.Address);
                                }
                            }
                            FileOPert.Append(Constant.LOG_FILE_NAME, "110034");
                            SingletonProvider<Common>.Instance.Devices[value.SerialNumber] = _currentDevice;

                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure in the steps above leaves no current device; the exception
                    // message is logged after code 110001.
                    _currentDevice = null;
                    FileOPert.Append(Constant.LOG_FILE_NAME, "110001" + e.Message);
                }
            }

        }

        // 获得APK的名称
        private string GetAPKName(Device value)
        {
            // Defaults to 1.5 when OsVersion is null, shorter than three characters or not
            // numeric. Only the first three characters after leading spaces are parsed: "4.0.3"
            // gives 4.0 and Mobisynapse.apk, while "1.6" gives MobisynapseForPrev.apk.
            float version = 1.5f;
            try
            {
                version = Convert.ToSingle(value.OsVersion.TrimStart().Substring(0, 3));
            }
            catch
            {
            }

            string apkName;
            if (version >= 2.0)
            {
                apkName = "Mobisynapse.apk";
            }
            else
            {
                apkName = "MobisynapseForPrev.apk";
            }

            return apkName;
        }

        #endregion
    }
}
