using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Telrilin.DesktopManager.Framework.Util;
using System.Security.Cryptography;

namespace Telrilin.DesktopManager.Framework.Setting
{
    public class Settings
    {
        /// <summary>
        /// The name of file which stores settings
        /// </summary>
        private const string SETTINGS_FILE = "settings";

        private const int TWITTER_USERNAME = 0;
        private const int TWITTER_PASSWORD = 1;
        private const int GMAIL_USERNAME = 3;
        private const int GMAIL_PASSWORD = 4;
        private const int WIFI_PASSWORD = 5;
        private const int PHOTO_LIST_IS_DCIM = 6;
        private const int PHOTO_DELET_LIB = 7;
        private const int PHOTO_SYNC_DOUBLE = 8;
        private const int PHOTO_AUTO_SYNC = 9;
        private const int MUSIC_SYNC_PLAYLIST = 10;
        private const int MUSIC_DELET_LIB = 11;
        private const int MUSIC_SYNC_DOUBLE = 12;
        private const int MUSIC_AUTO_SYNC = 13;
        private const int APP_FROM_DEVICE = 14;
        private const int APP_TO_DEVICE = 15;
        private const int APP_AUTO_SYNC = 16;
        private const int BLUETOOTH_PIN = 17;
        private const int VIDEO_FROM_DEVICE = 18;
        private const int VIDEO_TO_DEVICE = 19;
        private const int CONTACT_AUTO_SYNC = 20;
        private const int SMS_AUTO_BACKUP = 21;
        private const int BACKUP_PATH = 22;
        private const int AUTO_SCAN_MUSIC = 23;
        private const int AUTO_SCAN_MUSIC_PATH = 24;
        private const int IS_CHECK_SECURITYCODE = 25;
        private const int ACCOUNT_EMAIL = 26;
        private const int ACCOUNT_PWD = 27;
        private const int ACTIVATE_TIME = 28;
        private const int NEXT_ACTIVATE_TIME = 29;
        private const int ACTIVATE_SUCCESS_CODE = 30;
        private const int ACTIVATE_ITERS = 31;
        private const int ACTIVATE_MODULE = 32;
        private const int ACTIVATE_TRIAL = 33;
        private const int IPADDRESS_HISTORY = 34;
        private const int IS_ACTIVATE_MODULE = 35;
        private const int IS_AUTO_WITH_OUTLOOK = 36;

        private const int SETTINGS_COUNT = 37;

        private static readonly string fileSettings;

        /// <summary>
        /// The array for storing setting parameters
        /// </summary>
        private static List<string> settings;

        static Settings()
        {
            //The settings file is stored in the directory "Mobisynapse" under the application data directory.
            fileSettings = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Mobisynapse\" + SETTINGS_FILE;

            LoadSettings();

            if (settings[0] == null)
                settings[0] = "";
            if (settings[1] == null)
                settings[1] = "";          
            if (settings[BLUETOOTH_PIN] == null)
                settings[BLUETOOTH_PIN] = "";
            if (settings[3] == null)
                settings[3] = "";
            if (settings[4] == null)
                settings[4] = "";
            if (settings[5] == null)
                settings[5] = "";
            if (settings[6] == null)
                settings[6] = "";
            if (settings[7] == null)
                settings[7] = "";
            if (settings[8] == null)
                settings[8] = "";
            if (settings[9] == null)
                settings[9] = "";
            if (settings[MUSIC_DELET_LIB] == null)
                settings[MUSIC_DELET_LIB] = "";
            if (settings[MUSIC_SYNC_DOUBLE] == null)
                settings[MUSIC_SYNC_DOUBLE] = "";
            if (settings[MUSIC_AUTO_SYNC] == null)
                settings[MUSIC_AUTO_SYNC] = "";
            if (settings[MUSIC_SYNC_PLAYLIST] == null)
                settings[MUSIC_SYNC_PLAYLIST] = "";
            if (settings[APP_FROM_DEVICE] == null)
                settings[APP_FROM_DEVICE] = "";
            if (settings[APP_TO_DEVICE] == null)
                settings[APP_TO_DEVICE] = "";
            if (settings[APP_AUTO_SYNC] == null)
                settings[APP_AUTO_SYNC] = "";
            if (settings[VIDEO_FROM_DEVICE] == null)
                settings[VIDEO_FROM_DEVICE] = "";
            if (settings[VIDEO_TO_DEVICE] == null)
                settings[VIDEO_TO_DEVICE] = "";
            if (settings[CONTACT_AUTO_SYNC] == null)
                settings[CONTACT_AUTO_SYNC] = "";
            if (settings[SMS_AUTO_BACKUP] == null)
                settings[SMS_AUTO_BACKUP] = "";
            if (settings[BACKUP_PATH] == null)
                settings[BACKUP_PATH] = "";
            if (settings[AUTO_SCAN_MUSIC] == null)
                settings[AUTO_SCAN_MUSIC] = "";
            if (settings[AUTO_SCAN_MUSIC_PATH] == null)
                settings[AUTO_SCAN_MUSIC_PATH] = "";

            if (settings[IS_CHECK_SECURITYCODE] == null)
                settings[IS_CHECK_SECURITYCODE] = "";

            if (settings[ACCOUNT_EMAIL] == null)
                settings[ACCOUNT_EMAIL] = "";
            if (settings[ACCOUNT_PWD] == null)
                settings[ACCOUNT_PWD] = "";

            if (settings[ACTIVATE_TIME] == null)
                settings[ACTIVATE_TIME] = "";
            if (settings[NEXT_ACTIVATE_TIME] == null)
                settings[NEXT_ACTIVATE_TIME] = "";
            if (settings[ACTIVATE_SUCCESS_CODE] == null)
                settings[ACTIVATE_SUCCESS_CODE] = "";
            if (settings[ACTIVATE_ITERS] == null)
                settings[ACTIVATE_ITERS] = "0";
            if (settings[ACTIVATE_MODULE] == null)
                settings[ACTIVATE_MODULE] = "";
            if (settings[ACTIVATE_TRIAL] == null)
                settings[ACTIVATE_TRIAL] = "";
            if (settings[IPADDRESS_HISTORY] == null)
                settings[IPADDRESS_HISTORY] = "";


            if (settings[IS_ACTIVATE_MODULE] == null)
                settings[IS_ACTIVATE_MODULE] = "";
            if (settings[IS_AUTO_WITH_OUTLOOK] == null)
                settings[IS_AUTO_WITH_OUTLOOK] = "";

            SaveSettings();

        }

        /// <summary>
        /// Save settings
        /// </summary>
        public static void SaveSettings()
        {
            FileStream stream = new FileStream(fileSettings, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            string encodeString = ArrayEncoder.GetEncodingString(settings.ToArray());
            stream.WriteByte(0xFF);
            stream.WriteByte((byte)SETTINGS_COUNT);
            byte[] info = new UTF8Encoding(true).GetBytes(encodeString);

            stream.Write(info, 0, info.Length);
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// Load settings
        /// </summary>
        public static void LoadSettings()
        {
            FileInfo file = new FileInfo(fileSettings);
            if (!file.Exists && !file.Directory.Exists)
            {
                file.Directory.Create();
            }
            FileStream input = new FileStream(fileSettings, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);

            if (file.Exists && file.Length > 2)
            {
                StreamReader reader = new StreamReader(input);
                int length = 0;
                String fileValue = null;

                if (reader.BaseStream.ReadByte() == 0xFF)
                {
                    length = reader.BaseStream.ReadByte();
                    fileValue = reader.ReadToEnd();
                }

                reader.Close();

                if (!string.IsNullOrEmpty(fileValue))
                {
                    String[] names = ArrayEncoder.GetDecodingArray(fileValue, length);
                    if (names != null)
                    {
                        settings = new List<string>(names);
                    }
                }
            }

            if (settings == null)
            {
                settings = new List<string>(SETTINGS_COUNT);
            }

            for (int i = settings.Count; i < SETTINGS_COUNT; i++)
            {
                settings.Add(null);
            }

            input.Close();
        }

        /// <summary>
        /// The number of failed activation attempts
        /// </summary>
        public static int FailedActivationIters
        {
            get
            {
                try
                {
                    return Convert.ToInt32(settings[ACTIVATE_ITERS]);
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                settings[ACTIVATE_ITERS] = value.ToString();
                SaveSettings();
            }
        }

        public static bool IsAutoSyncForOutlook
        {
            get
            {
                if (string.IsNullOrEmpty(settings[IS_AUTO_WITH_OUTLOOK]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[IS_AUTO_WITH_OUTLOOK]);
            }
            set
            {
                settings[IS_AUTO_WITH_OUTLOOK] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates the user should sync DCIM directory data only
        /// </summary>
        public static bool IsOnlySyncDCIM
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The path where backup data are stored
        /// </summary>
        public static string BackupPath
        {
            get
            {
                //Backup is in the directory "Mobisynapse/backup" under personal data directory by default.
                if (string.IsNullOrEmpty(settings[BACKUP_PATH]))
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Mobisynapse\" + "backup";
                }
                return settings[BACKUP_PATH];
            }
            set
            {
                settings[BACKUP_PATH] = value.ToString();
                SaveSettings();
            }
        }

        public static string WifiIPAddress
        {
            get
            {
                if (string.IsNullOrEmpty(settings[IPADDRESS_HISTORY]))
                {
                    return "";
                }
                return settings[IPADDRESS_HISTORY];
            }
            set
            {
                settings[IPADDRESS_HISTORY] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// The Application is Different Version
        /// </summary>
        public static bool IsDifferentVersion
        {
            get
            {
                if (string.IsNullOrEmpty(settings[IS_ACTIVATE_MODULE]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[IS_ACTIVATE_MODULE]);
            }
            set
            {
                settings[IS_ACTIVATE_MODULE] = value.ToString();
                SaveSettings();
            }
        }

        public static void AddIPAddress(string address)
        {
            try
            {
                string temp = ";" + WifiIPAddress;
                string tA = ";" + address + ";";
                if (temp.Contains(tA))
                {
                    //remove same one
                    string[] items = WifiIPAddress.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    string newItems = "";
                    for (int i = items.Length - 1; i >= 0; i--)
                    {
                        if (!items[i].Equals(address))
                            newItems = newItems + items[i] + ";";
                    }
                    WifiIPAddress = newItems;
                }
                WifiIPAddress = WifiIPAddress + address + ";";
            }
            catch { }
        }


        /// <summary>
        /// The path which is scanned for music automatically
        /// </summary>
        public static string AutoScanMusicPath
        {
            get
            {
                if (string.IsNullOrEmpty(settings[AUTO_SCAN_MUSIC_PATH]))
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                }
                return settings[AUTO_SCAN_MUSIC_PATH];
            }
            set
            {
                settings[AUTO_SCAN_MUSIC_PATH] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates music should be scanned automatically
        /// </summary>
        public static bool IsAutoScanMusic
        {
            get
            {
                if (string.IsNullOrEmpty(settings[AUTO_SCAN_MUSIC]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[AUTO_SCAN_MUSIC]); 
            }
            set {
                settings[AUTO_SCAN_MUSIC] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates the application should reencrypt the device gesture code
        /// </summary>
        public static bool IsCheckSecurityCode
        {
            get
            {
                if (string.IsNullOrEmpty(settings[IS_CHECK_SECURITYCODE]))
                {
                    if (string.IsNullOrEmpty(WifiPassword))
                        return false;
                    return true;
                }
                return Convert.ToBoolean(settings[IS_CHECK_SECURITYCODE]);
            }
            set
            {
                settings[IS_CHECK_SECURITYCODE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates the user should delete all local photo library
        /// </summary>
        public static bool IsDeletePhotoLib
        {
            get
            {
                if (string.IsNullOrEmpty(settings[PHOTO_DELET_LIB]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[PHOTO_DELET_LIB]);
            }
            set
            {
                settings[PHOTO_DELET_LIB] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates the user should sync photos between Sony Ericsson device and PC
        /// </summary>
        public static bool Is2SyncForPhoto
        {
            get
            {
                if (string.IsNullOrEmpty(settings[PHOTO_SYNC_DOUBLE]))
                {
                    return true;
                }
                return Convert.ToBoolean(settings[PHOTO_SYNC_DOUBLE]);
            }
            set
            {
                settings[PHOTO_SYNC_DOUBLE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Decide if automatically sync photo in SE phone with PC
        /// </summary>
        public static bool IsAutoSyncForPhoto
        {
            get
            {
                if (string.IsNullOrEmpty(settings[PHOTO_AUTO_SYNC]))
                {
                    return false;
                }

                return Convert.ToBoolean(settings[PHOTO_AUTO_SYNC]);
            }
            set
            {
                settings[PHOTO_AUTO_SYNC] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Indicate if the contact data in Outlook is synched to the device automatically
        /// </summary>
        public static bool IsAutoSyncForContact
        {
            get
            {
                if (string.IsNullOrEmpty(settings[CONTACT_AUTO_SYNC]))
                {
                    return false;
                }

                return Convert.ToBoolean(settings[CONTACT_AUTO_SYNC]);
            }
            set
            {
                settings[CONTACT_AUTO_SYNC] = value.ToString();
                SaveSettings();
            }
        }


        /// <summary>
        /// Flag that indicates the user should delete local music library
        /// </summary>
        public static bool IsDeleteMusicLib
        {
            get
            {
                if (string.IsNullOrEmpty(settings[MUSIC_DELET_LIB]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[MUSIC_DELET_LIB]);
            }
            set
            {
                settings[MUSIC_DELET_LIB] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates the user should sync music files between Sony Ericsson device and PC
        /// </summary>
        public static bool Is2SyncForMusic
        {
            get
            {
                if (string.IsNullOrEmpty(settings[MUSIC_SYNC_DOUBLE]))
                {
                    return true;
                }
                return Convert.ToBoolean(settings[MUSIC_SYNC_DOUBLE]);
            }
            set
            {
                settings[MUSIC_SYNC_DOUBLE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Decide if automatically sync Music in SE phone with PC
        /// </summary>
        public static bool IsAutoSyncForMusic
        {
            get
            {
                if (string.IsNullOrEmpty(settings[MUSIC_AUTO_SYNC]))
                {
                    return false;
                }

                return Convert.ToBoolean(settings[MUSIC_AUTO_SYNC]);
            }
            set
            {
                settings[MUSIC_AUTO_SYNC] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates the music files' playlist should be inclulded when the music files are synched to PC
        /// </summary>
        public static bool IsSyncPlaylist
        {
            get
            {
                if (string.IsNullOrEmpty(settings[MUSIC_SYNC_PLAYLIST]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[MUSIC_SYNC_PLAYLIST]);
            }
            set { settings[MUSIC_SYNC_PLAYLIST] = value.ToString(); SaveSettings();}
        }

        /// <summary>
        /// Flag that indicates applications should be export from device
        /// </summary>
        public static bool IsExportNewAppFromPhone
        {
            get
            {
                if (string.IsNullOrEmpty(settings[APP_FROM_DEVICE]))
                {
                    return true;
                }
                return Convert.ToBoolean(settings[APP_FROM_DEVICE]);
            }
            set
            {
                settings[APP_FROM_DEVICE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Indicate if the application need to be install on device from library in PC
        /// </summary>
        public static bool IsInstallAppFromLib
        {
            get
            {
                if (string.IsNullOrEmpty(settings[APP_TO_DEVICE]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[APP_TO_DEVICE]);
            }
            set
            {
                settings[APP_TO_DEVICE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates video files should be export from device
        /// </summary>
        public static bool IsExportVideoFromDevice
        {
            get
            {
                if (string.IsNullOrEmpty(settings[VIDEO_FROM_DEVICE]))
                {
                    return true;
                }
                return Convert.ToBoolean(settings[VIDEO_FROM_DEVICE]);
            }
            set
            {
                settings[VIDEO_FROM_DEVICE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates video files should be import to device
        /// </summary>
        public static bool IsImportVideoToDevice
        {
            get
            {
                if (string.IsNullOrEmpty(settings[VIDEO_TO_DEVICE]))
                {
                    return false;
                }
                return Convert.ToBoolean(settings[VIDEO_TO_DEVICE]);
            }
            set
            {
                settings[VIDEO_TO_DEVICE] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Decide if automatically sync Application in SE phone with PC
        /// </summary>
        public static bool IsAutoSyncForApp
        {
            get
            {
                if (string.IsNullOrEmpty(settings[APP_AUTO_SYNC]))
                {
                    return false;
                }

                return Convert.ToBoolean(settings[APP_AUTO_SYNC]);
            }
            set
            {
                settings[APP_AUTO_SYNC] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Flag that indicates SMS/MMS should be auto backup
        /// </summary>
        public static bool IsAutoBackupSMS
        {
            get
            {
                if (string.IsNullOrEmpty(settings[SMS_AUTO_BACKUP]))
                {
                    return false;
                }

                return Convert.ToBoolean(settings[SMS_AUTO_BACKUP]);
            }
            set
            {
                settings[SMS_AUTO_BACKUP] = value.ToString();
                SaveSettings();
            }
        }

        public static string GmailUserName
        {
            get { return settings[GMAIL_USERNAME]; }
            set { settings[GMAIL_USERNAME] = value ?? "";  SaveSettings(); }
        }

        public static string GmailPassword
        {
            get { return settings[GMAIL_PASSWORD]; }
            set { settings[GMAIL_PASSWORD] = value ?? ""; SaveSettings(); }
        }

        public static string WifiPassword
        {
            get { return settings[WIFI_PASSWORD]; }
            set { settings[WIFI_PASSWORD] = value ?? ""; SaveSettings(); }
        }
        public static string TwitterUserName
        {
            get { return settings[TWITTER_USERNAME]; }
            set { settings[TWITTER_USERNAME] = value ?? ""; SaveSettings(); }
        }
        public static string TwitterPassword
        {
            get { return settings[TWITTER_PASSWORD]; }
            set { settings[TWITTER_PASSWORD] = value ?? ""; SaveSettings(); }
        }
        public static string BluetoothPin
        {
            get {
                string pin = settings[BLUETOOTH_PIN];
                if (string.IsNullOrEmpty(pin))
                {
                    pin = "0";
                }
                return pin; 
            }
            set { settings[BLUETOOTH_PIN] = value ?? "0"; SaveSettings(); }
        }

        #region Path for activation
        public static string CustomerEmail
        {
            get { return settings[ACCOUNT_EMAIL] ?? ""; }
            set { settings[ACCOUNT_EMAIL] = value ?? ""; SaveSettings(); }
        }

        public static string CustomerPwd
        {
            get { return settings[ACCOUNT_PWD] ?? ""; }
            set { settings[ACCOUNT_PWD] = value ?? ""; SaveSettings(); }
        }

        public static string ActivitedSuccessCode
        {
            get { return settings[ACTIVATE_SUCCESS_CODE] ?? ""; }
            set { settings[ACTIVATE_SUCCESS_CODE] = value ?? ""; SaveSettings(); }
        }

        public static DateTime NextActivateTime
        {
            get
            {
                return DateTimeUtil.DateFromUTCString(settings[NEXT_ACTIVATE_TIME]);
            }
            set
            {
                if (("").Equals(value))
                {
                    settings[NEXT_ACTIVATE_TIME] = "";
                }
                else
                {
                    settings[NEXT_ACTIVATE_TIME] = DateTimeUtil.UTCStringFromDate(value);
                }
                SaveSettings();
            }
        }

        public static DateTime ActivateTime
        {
            get
            {
                return DateTimeUtil.DateFromUTCString(settings[ACTIVATE_TIME]);
            }
            set
            {
                if (("").Equals(value))
                {
                    settings[ACTIVATE_TIME] = "";
                }
                else
                {
                    settings[ACTIVATE_TIME] = DateTimeUtil.UTCStringFromDate(value);
                }
                SaveSettings();
            }
        }

        public static string ActivatedModules
        {
            get { return settings[ACTIVATE_MODULE]; }
            set { settings[ACTIVATE_MODULE] = value ?? ""; SaveSettings(); }
        }

        public static string ActivatedTrial
        {
            get { return settings[ACTIVATE_TRIAL]; }
            set { settings[ACTIVATE_TRIAL] = value ?? ""; SaveSettings(); }
        }
        #endregion

        /// <summary>
        /// 获取传入字符串的md5摘要
        /// </summary>
        /// <param name="value"></param>
        /// <returns>返回md5摘要</returns>
        public static string GetMD5(string value)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.ASCII.GetBytes(value);

            bytes = md5.ComputeHash(bytes);
            string retVal = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                retVal += bytes[i].ToString("x2").ToLower();
            }
            return retVal;
        }

    }
}
