/*
 * Persists the program's settings and a small diagnostic log under the user's roaming
 * application-data folder. SettingsAccessor keeps every setting as one list of strings indexed by
 * the integer constants. Its static constructor loads that list, gives every still-null slot a
 * default and writes it back before any property is used. Each getter reads one slot and converts
 * it, and each setter changes one slot and at once rewrites the whole file through SaveSettings.
 * Errors while loading or saving are appended to the log through LogFileOPert.Append instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Telrilin.Core.I8NEncoder;
using System.Security.Cryptography;
using System.Net;

namespace braraRex.Util
{
    /// <summary>
    /// Stored in its settings slot as the integer value, so renumbering a member changes how
    /// existing settings files are read.
    /// </summary>
    public enum Sync_Direction
    {
        NONE = 0, BOTH = 1, TO_PHONE = 2, TO_OUTLOOK = 3
    };

    /// <summary>
    /// Stored as its integer value; 0 is both the default written by the static constructor and the
    /// getter's fallback for non-numeric text.
    /// </summary>
    public enum Conflict_Preferred
    {
        OULOOK = 0, PHONE = 1, GOOGLE = 2
    };

    /// <summary>
    /// Log相关的数据结构的文件读写
    /// </summary>
    public class LogFileOPert
    {
        /// <summary>
        /// Fixed log path under the roaming application-data folder; Append creates its folder and
        /// file on first use.
        /// </summary>
        private static string LOG_FILE_NAME = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Brinovan\\Brinovan.log";

        /// <summary>
        /// Creates the parent folder when it is missing, then opens the file with OpenOrCreate and
        /// closes it at once. An existing file keeps its content, and a missing one is created
        /// empty. Returns false for a null path or when either step throws.
        /// </summary>
        public static bool CreateDirectoryAndFile(string filePath)
        {
            if (filePath == null)
            {
                return false;
            }

            string directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                File.Open(filePath, FileMode.OpenOrCreate).Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // 写日志

        public static bool Append(string content)
        {
            // Returns false instead of throwing when any file step fails.
            bool result = true;
            try
            {
                FileInfo fi = new FileInfo(LOG_FILE_NAME);
                if (!fi.Exists)  //如果该文件不存在，则创建
                {
                    CreateDirectoryAndFile(LOG_FILE_NAME);
                    // FileInfo caches the state it read when it was created; without Refresh, the
                    // Length below would still see the missing file and throw.
                    fi.Refresh();
                }
                
                Int64 nLen = fi.Length;  //查看文件大小，便于清空

                // Once the log is larger than 40960 bytes it is deleted, and AppendAllText below
                // starts a new file holding only this entry. The size is checked before writing,
                // so the file can pass the limit by one entry.
                if (nLen > 40960)   //如果写入消息已查过最大幅度，自动清空.
                {
                    fi.Delete();
                }

                // The timestamp is appended after the message text, not before it, and each entry
                // ends with a single \n.
                content += System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");  //格式化当前事件

                File.AppendAllText(LOG_FILE_NAME, content + "\n"); //写入文件
            }
            catch ( Exception )
            {
                result = false;
            }
            return result;
        }
    }

    public class SettingsAccessor
    {
        /// <summary>
        /// Full path of the settings file, under the roaming application-data folder.
        /// </summary>
        private static readonly string fiSettings = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\MB4Outlook\\settings";

        private const string SYNC_SETTING_FILE = "settings";
        /// <summary>
        /// Each constant is a slot index in the settings list, and so a position in the stored
        /// file. Changing a value makes a property read a string that was saved for another
        /// setting.
        /// </summary>
        private const int PASSWORD = 0;
        private const int BACKUP_PATH = 1;
        private const int ENABLE_BACKUP = 2;
        private const int ENABLE_IMPORT = 3;

        private const int PROXY_IP = 4;
        private const int PROXY_PORT = 5;
        private const int PROXY_NAME = 6;
        private const int PROXY_PASSWORD = 7;
        private const int ENABLE_PROXY = 8;

        private const int I8N_UNAME = 9;
        private const int I8N_PWD = 10;

        private const int SYNC_TASK = 11;
        private const int SYNC_TASK_DAYS = 12;
        private const int SYNC_COMPLETED_TASK = 13;
        private const int SYNC_CALENDAR = 14;
        private const int SYNC_CALENDAR_DAYS = 15;
        private const int SYNC_NOTE = 16;
        private const int SYNC_CONTACT = 17;

        private const int SYNC_REMINDER = 18;
        private const int WIZARD_RAN = 19;

        private const int PC_ID = 20;
        private const int GMAIL_USERNAME = 21;
        private const int GMAIL_PWD = 22;

        private const int SYNC_TASK_ACCESSTOKEN = 23;
        private const int SYNC_TASK_REFRESHTOKEN = 24;

        private const int DELETED_ERROR_CONTACT_GUID = 25;

        private const int CONTACT_CONFLICT_PREFERRED = 26; //定义联系人冲突优先级设置

        /// <summary>
        /// Number of slots. SaveSettings writes it as the second header byte, and LoadSettings pads
        /// the list with nulls up to it.
        /// </summary>
        private const int SETTINGS_COUNT = 27;

        /// <summary>
        /// Null until LoadSettings runs in the static constructor; from then on it holds at least
        /// SETTINGS_COUNT entries.
        /// </summary>
        private static List<String> settings = null;
        private const int DEFAULT_SYNC_DAYS = 7;


        /// <summary>
        /// File layout: a marker byte 255, a byte holding SETTINGS_COUNT, then the encoder's string
        /// for the whole list as UTF-8. FileMode.Create truncates, so every call replaces the file.
        /// An exception is only logged, and the caller sees no failure.
        /// </summary>
        public static void SaveSettings()
        {
            try
            {
                Telrilin.Core.I8NEncoder.Encoder encoder = new Telrilin.Core.I8NEncoder.Encoder();

                FileStream fs = new FileStream(fiSettings, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                string input = encoder.getEncodingString(settings.ToArray());
                fs.WriteByte((byte)255);
                fs.WriteByte((byte)SETTINGS_COUNT);
                byte[] tempbuf = Encoding.UTF8.GetBytes(input);
                fs.Write(tempbuf, 0, tempbuf.Length);
                fs.Flush();
                fs.Close();
            }
            catch (Exception e)
            {
                LogFileOPert.Append("SaveSetting:" + e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Reads the layout written by SaveSettings and decodes it into settings. A file of two
        /// bytes or fewer, a first byte other than 255, or a null decode result leaves settings as
        /// it was.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                if (!File.Exists(fiSettings))
                {
                    LogFileOPert.CreateDirectoryAndFile(fiSettings);
                }
                FileStream fs = new FileStream(fiSettings, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
                try
                {
                    FileInfo fileInfo = new FileInfo(fiSettings);
                    if (fileInfo.Exists && (fileInfo.Length > 2))
                    {
                        Telrilin.Core.I8NEncoder.Encoder encoder = new Telrilin.Core.I8NEncoder.Encoder();

                        StreamReader srFile = new StreamReader(fs);
                        uint offset = 0;
                        string str = null;
                        // Both header bytes are read from the underlying stream before the reader
                        // has buffered anything, so ReadToEnd starts right after them.
                        if (srFile.BaseStream.ReadByte() == 255)
                        {
                            // The second header byte, which SaveSettings writes as SETTINGS_COUNT,
                            // is passed to the decoder as its offset argument.
                            offset = (uint)srFile.BaseStream.ReadByte();
                            str = srFile.ReadToEnd(); //return encoding string
                        }

                        srFile.Close();

                        if (!String.IsNullOrEmpty(str))
                        {
                            string[] decodeStr = encoder.getDecodingString(str, offset);
                            if (decodeStr != null)
                            {
                                // A successful decode replaces the whole list. A list longer than
                                // SETTINGS_COUNT keeps its extra entries.
                                settings = new List<string>(decodeStr);
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    LogFileOPert.Append("LoadSetting:" + e.Message + "\r\n" + e.StackTrace);
                }
                finally
                {
                    fs.Close();
                }
            }
            catch(Exception e)
            {
                LogFileOPert.Append("LoadSetting:" + e.Message + "\r\n" + e.StackTrace);
            }

            // Even after a failed load, the list ends with at least SETTINGS_COUNT entries, nulls
            // where nothing was read. The static constructor can therefore index every slot and
            // default the nulls.
            if (settings == null)
            {
                settings = new List<string>(SETTINGS_COUNT);
            }
            for (int i = settings.Count; i < SETTINGS_COUNT; ++i)
            {
                settings.Add(null);
            }
        }
        /// <summary>
        /// Hashes the ASCII bytes of value, so any non-ASCII character is hashed as '?'. The
        /// 16-byte digest becomes 32 lowercase hex characters, two per byte; for example, byte 0x0A
        /// gives "0a". A null value throws.
        /// </summary>
        public static string GetMD5(String value)
        {
            MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
            byte[] buf = Encoding.ASCII.GetBytes(value);
            buf = hasher.ComputeHash(buf);
            String ret = "";

            for (int i = 0; i < buf.Length; ++i)
            {
                ret += buf[i].ToString("x2").ToLower();
            }

            return ret;
        }

        public static string DefaultBackupDirectory()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\braraRexBackup";
        }

        /// <summary>
        /// Runs once, before the first use of any member. Only null slots receive defaults, so
        /// values loaded from the file are kept.
        /// </summary>
        static SettingsAccessor()
        {
            LoadSettings();

            if (settings[PASSWORD] == null)
            {
                settings[PASSWORD] = GetMD5("");
            }

            if (settings[BACKUP_PATH] == null)
            {
                string defaultBackupPath = DefaultBackupDirectory();
                settings[BACKUP_PATH] = defaultBackupPath;
                // The default backup folder is created only when the path is being defaulted; a
                // path loaded from the file is not checked here.
                Directory.CreateDirectory(defaultBackupPath);
            }

            if (settings[ENABLE_BACKUP] == null) settings[ENABLE_BACKUP] = "Unavailable";
            if (settings[ENABLE_IMPORT] == null) settings[ENABLE_IMPORT] = "Unavailable";

            if (settings[PROXY_IP] == null) settings[PROXY_IP] = "NULL";
            if (settings[PROXY_PORT] == null) settings[PROXY_PORT] = "80";
            if (settings[PROXY_NAME] == null) settings[PROXY_NAME] = "NULL";
            if (settings[PROXY_PASSWORD] == null) settings[PROXY_PASSWORD] = "NULL";
            if (settings[ENABLE_PROXY] == null) settings[ENABLE_PROXY] = "Unavailable";

            if (settings[I8N_UNAME] == null) settings[I8N_UNAME] = "NULL";
            if (settings[I8N_PWD] == null) settings[I8N_PWD] = "NULL";

            if (settings[SYNC_TASK] == null) settings[SYNC_TASK] = "1";
            if (settings[SYNC_TASK_DAYS] == null) settings[SYNC_TASK_DAYS] = DEFAULT_SYNC_DAYS.ToString();
            if (settings[SYNC_COMPLETED_TASK] == null) settings[SYNC_COMPLETED_TASK] = "0";
            if (settings[SYNC_CALENDAR] == null) settings[SYNC_CALENDAR] = "1";
            if (settings[SYNC_CALENDAR_DAYS] == null) settings[SYNC_CALENDAR_DAYS] = DEFAULT_SYNC_DAYS.ToString();
            if (settings[SYNC_NOTE] == null) settings[SYNC_NOTE] = "1";
            if (settings[SYNC_CONTACT] == null) settings[SYNC_CONTACT] = "1";
            if (settings[SYNC_REMINDER] == null) settings[SYNC_REMINDER] = "0";
            if (settings[WIZARD_RAN] == null) settings[WIZARD_RAN] = "0";
            if (settings[PC_ID] == null) settings[PC_ID] = "NULL";
            if (settings[GMAIL_USERNAME] == null) settings[GMAIL_USERNAME] = "NULL";
            if (settings[GMAIL_PWD] == null) settings[GMAIL_PWD] = "NULL";
            if (settings[SYNC_TASK_ACCESSTOKEN] == null) settings[SYNC_TASK_ACCESSTOKEN] = "NULL";
            if (settings[SYNC_TASK_REFRESHTOKEN] == null) settings[SYNC_TASK_REFRESHTOKEN] = "NULL";
            if (settings[DELETED_ERROR_CONTACT_GUID] == null) settings[DELETED_ERROR_CONTACT_GUID] = "0";
            if (settings[CONTACT_CONFLICT_PREFERRED] == null) settings[CONTACT_CONFLICT_PREFERRED] = 0.ToString();//缺省情况下是采用Outlook优先
            // Writes on every start, even when nothing changed, so a file that failed to decode is
            // replaced by the defaults.
            SaveSettings();
        }

        #region properties

        /// <summary>
        /// Setting null stores an empty string, so the slot never returns to null and the static
        /// constructor will not default it again.
        /// </summary>
        public static string BackupPath
        {
            get { return settings[BACKUP_PATH]; }
            set 
            {
                settings[BACKUP_PATH] = value == null ? "" : value;
                SaveSettings();
            }
        }

        /// <summary>
        /// This method should be called before the settingForm is opened.
        /// Because the host syncing program cannot know when this module open settingForm,
        /// and there is risk that the user modified the host password in its own program.
        /// So this method is to check whether the host password was modified before the form was opened.
        /// </summary>
        public static void ResetHostPassword()
        {
            // Any stored value other than the hash of an empty string is replaced through the
            // Password setter, which also saves the file.
            String newPassword = GetMD5("");
            if (!settings[PASSWORD].Equals(newPassword))
            {
                Password = "";
            }
        }

        /// <summary>
        /// Stores the given string as is. Any hashing is left to callers, as the static constructor
        /// does with GetMD5.
        /// </summary>
        public static string Password
        {
            get 
            {
                return settings[PASSWORD];
            }

            set
            {
                settings[PASSWORD] = value == null ? "" : value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Only the exact text "Available" reads as true; the default "Unavailable" and any other
        /// text read as false.
        /// </summary>
        public static bool BackupModuleAvaliable
        {
            get { return settings[ENABLE_BACKUP].Equals("Available"); }
            set
            {
                if (value)
                    settings[ENABLE_BACKUP] = "Available";
                else
                    settings[ENABLE_BACKUP] = "Unavailable";
                SaveSettings();
            }
        }

        public static bool ImportModuleAvaliable
        {
            get { return settings[ENABLE_IMPORT].Equals("Available"); }
            set
            {
                if (value)
                    settings[ENABLE_IMPORT] = "Available";
                else
                    settings[ENABLE_IMPORT] = "Unavailable";
                SaveSettings();
            }
        }

        public static string ProxyIP
        {
            get { return settings[PROXY_IP]; }
            set 
            {
                settings[PROXY_IP] = value == null ? "" : value;
                SaveSettings();
            }
        }

        /// <summary>
        /// TryParse leaves result at 0 when the text is not a number, so an unparsable port reads
        /// as 0 instead of throwing.
        /// </summary>
        public static int ProxyPort
        {
            get 
            {
                Int32.TryParse(settings[PROXY_PORT], out int result);
                return result;
            }
            
            set
            {
                settings[PROXY_PORT] = value.ToString();
                SaveSettings();
            }
        }

        public static string ProxyName
        {
            get { return settings[PROXY_NAME]; }
            set 
            {
                settings[PROXY_NAME] = value == null ? "" : value;
                SaveSettings();
            }
        }

        public static string ProxyPassword
        {
            get { return settings[PROXY_PASSWORD]; }
            set
            {
                settings[PROXY_PASSWORD] = value == null ? "" : value;
                SaveSettings();
            }
        }

        /// <summary>
        /// This slot is compared with the spelling "Avaliable". Only that exact text reads as true,
        /// so the constructor's default "Unavailable" reads as false.
        /// </summary>
        public static bool EnableProxy
        {
            get { return settings[ENABLE_PROXY].Equals("Avaliable"); }
            set
            {
                if (value)
                    settings[ENABLE_PROXY] = "Avaliable";
                else
                    settings[ENABLE_PROXY] = "Unavaliable";
                SaveSettings();
            }
        }

        /// <summary>
        /// With the proxy enabled, builds a WebProxy from the stored host and port; otherwise uses
        /// the system proxy. If no credential was set either way, the current security context's
        /// credentials are used. DefaultNetworkCredentials is the fallback when that cast
        /// credential has no user name.
        /// </summary>
        public static IWebProxy GetProxy()
        {
            IWebProxy webproxy;
            if (EnableProxy)
            {
                webproxy = new WebProxy(ProxyIP, ProxyPort);
                // ProxyName defaults to "NULL" and not "", so both count as no name entered.
                if (!"".Equals(ProxyName) && !"NULL".Equals(ProxyName))
                {
                    webproxy.Credentials = new NetworkCredential(ProxyName, ProxyPassword);
                }
            }
            else
            {
                webproxy = WebRequest.GetSystemWebProxy();
            }
            if(webproxy.Credentials == null)
            {
                webproxy.Credentials = CredentialCache.DefaultCredentials;
                NetworkCredential credential = (NetworkCredential)webproxy.Credentials;
                if(credential == null || credential.UserName == null || "".Equals(credential.UserName))
                {
                    webproxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            return webproxy;
        }

        /// <summary>
        /// "NULL" marks an absent value. The getter turns it into an empty string, and the setter
        /// stores it for null or empty input. A real user name of NULL therefore reads back as
        /// empty.
        /// </summary>
        public static string I8NUsername
        {
            get { return "NULL".Equals(settings[I8N_UNAME]) ? "" : settings[I8N_UNAME]; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    settings[I8N_UNAME] = "NULL";
                }
                else
                {
                    settings[I8N_UNAME] = value == null ? "" : value;
                }
                SaveSettings();
            }
        }

        public static string I8NPassword
        {
            get { return "NULL".Equals(settings[I8N_PWD]) ? "" : settings[I8N_PWD]; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    settings[I8N_PWD] = "NULL";
                }
                else
                {
                    settings[I8N_PWD] = value == null ? "" : value;
                }
                SaveSettings();
            }
        }

        /// <summary>
        /// Convert.ToInt32 returns 0, which is NONE, for a null slot. Non-numeric text throws and
        /// falls back to BOTH. A number outside the enum, such as "9", is cast without error and
        /// matches no member.
        /// </summary>
        public static Sync_Direction SyncTask
        {
            get
            {
                try
                {
                    return (Sync_Direction)Convert.ToInt32(settings[SYNC_TASK]);
                }
                catch
                {
                    return Sync_Direction.BOTH;
                }
            }
            set
            {
                settings[SYNC_TASK] = ((int)value).ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Unparsable text reads as 0 days; the constructor's default is DEFAULT_SYNC_DAYS, which
        /// is 7.
        /// </summary>
        public static int SyncTaskDays
        {
            get 
            {
                Int32.TryParse(settings[SYNC_TASK_DAYS], out int result);
                return result;
            }
            set
            {
                settings[SYNC_TASK_DAYS] = value.ToString();
                SaveSettings();
            }
        }

        /// <summary>
        /// Only "1" reads as true; the setter writes "1" or "0".
        /// </summary>
        public static bool SyncCompletedTask
        {
            get { return "1".Equals(settings[SYNC_COMPLETED_TASK]); }
            set
            {
                settings[SYNC_COMPLETED_TASK] = value ? "1" : "0";
                SaveSettings();
            }
        }

        /// <summary>
        /// Same conversion and fallbacks as SyncTask.
        /// </summary>
        public static Sync_Direction SyncCalendar
        {
            get
            {
                try
                {
                    return (Sync_Direction)Convert.ToInt32(settings[SYNC_CALENDAR]);
                }
                catch
                {
                    return Sync_Direction.BOTH;
                }
            }
            set
            {
                settings[SYNC_CALENDAR] = ((int)value).ToString();
                SaveSettings();
            }
        }

        public static int SyncCalendarDays
        {
            get 
            {
                Int32.TryParse(settings[SYNC_CALENDAR_DAYS], out int result);
                return result;
            }
            set
            {
                settings[SYNC_CALENDAR_DAYS] = value.ToString();
                SaveSettings();
            }
        }

        public static Sync_Direction SyncNote
        {
            get
            {
                try
                {
                    return (Sync_Direction)Convert.ToInt32(settings[SYNC_NOTE]);
                }
                catch
                {
                    return Sync_Direction.BOTH;
                }
            }
            set
            {
                settings[SYNC_NOTE] = ((int)value).ToString();
                SaveSettings();
            }
        }

        public static Sync_Direction SyncContact
        {
            get
            {
                try
                {
                    return (Sync_Direction)Convert.ToInt32(settings[SYNC_CONTACT]);
                }
                catch
                {
                    return Sync_Direction.BOTH;
                }
            }
            set
            {
                settings[SYNC_CONTACT] = ((int)value).ToString();
                SaveSettings();
            }
        }

        public static bool SyncReminder
        {
            get { return "1".Equals(settings[SYNC_REMINDER]); }
            set { settings[SYNC_REMINDER] = value ? "1" : "0"; SaveSettings(); }
        }

        /// <summary>
        /// A null slot converts to 0, which is OULOOK, and non-numeric text also falls back to
        /// OULOOK.
        /// </summary>
        public static Conflict_Preferred SyncContactConfilctPreferred//联系人优先级设置
        {
            get
            {
                try
                {
                    return (Conflict_Preferred)Convert.ToInt32(settings[CONTACT_CONFLICT_PREFERRED]);
                }
                catch
                {
                    return Conflict_Preferred.OULOOK;
                }
            }
            set
            {
                settings[CONTACT_CONFLICT_PREFERRED] = ((int)value).ToString();
                SaveSettings();
            }
        }

        public static bool WizardRan
        {
            // Defaults to "0", so it reads false until set to true.
            get { return "1".Equals(settings[WIZARD_RAN]); }
            set { settings[WIZARD_RAN] = value ? "1" : "0"; SaveSettings(); }
        }

        /// <summary>
        /// Unlike I8NUsername, the "NULL" marker reads back as null rather than as an empty string.
        /// </summary>
        public static string PCId
        {
            get { return "NULL".Equals(settings[PC_ID]) ? null : settings[PC_ID]; }
            set {
                if (String.IsNullOrEmpty(value))
                {
                    settings[PC_ID] = "NULL";
                }
                else
                {
                    settings[PC_ID] = value == null ? "" : value;
                }
                SaveSettings();
            }
        }

        public static bool DeletedErrorContactGuid
        {
            get { return "1".Equals(settings[DELETED_ERROR_CONTACT_GUID]); }
            set { settings[DELETED_ERROR_CONTACT_GUID] = value ? "1" : "0"; SaveSettings(); }
        }

        /// <summary>
        /// Null or empty input is saved as the marker "NULL", which reads back as null.
        /// </summary>
        public static string GmailUsername
        {
            get
            {
                string s = settings[GMAIL_USERNAME];
                if ("NULL".Equals(s))
                    s = null;
                return s;
            }
            set
            {
                settings[GMAIL_USERNAME] = String.IsNullOrEmpty(value) ? "NULL" : value;
                SaveSettings();
            }
        }

        public static string GmailPassword
        {
            get
            {
                string s = settings[GMAIL_PWD];
                if ("NULL".Equals(s))
                    s = null;
                return s;
            }
            set
            {
                settings[GMAIL_PWD] = String.IsNullOrEmpty(value) ? "NULL" : value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Holds the access token written by BaseGoogleTaskAPI.getToken. As with GmailUsername,
        /// "NULL" reads back as null.
        /// </summary>
        public static string AccessTokenOfTask
        {
            get
            {
                string s = settings[SYNC_TASK_ACCESSTOKEN];
                if ("NULL".Equals(s))
                    s = null;
                return s;
            }
            set
            {
                settings[SYNC_TASK_ACCESSTOKEN] = String.IsNullOrEmpty(value) ? "NULL" : value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Holds the refresh token from getToken. It is changed only when a token reply contains
        /// one.
        /// </summary>
        public static string RefreshTokenOfTask
        {
            get
            {
                string s = settings[SYNC_TASK_REFRESHTOKEN];
                if ("NULL".Equals(s))
                    s = null;
                return s;
            }
            set
            {
                settings[SYNC_TASK_REFRESHTOKEN] = String.IsNullOrEmpty(value) ? "NULL" : value;
                SaveSettings();
            }
        }

        #endregion
    }
}
