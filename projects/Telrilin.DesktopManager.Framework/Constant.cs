/*
 * Shared settings for the desktop application: server endpoints, file names, user-facing message
 * texts (several are string.Format templates with a {0} slot) and small integer codes for tabs,
 * menus, connection types and transfer directions. Path values come in two kinds: static fields
 * computed once when the type is first used, and properties that rebuild the path on every read
 * and create any missing folders as a side effect. Each folder-creating property catches
 * file-system errors and falls back to the special folder it started from, so for the library-file
 * properties the fallback is a folder rather than a file path. Three properties read the Windows
 * registry to detect the mail client, its install folder and the add-in version, returning
 * sentinel or empty strings when keys are absent.
 */
using System;
using System.IO;
using Microsoft.Win32;


namespace Telrilin.DesktopManager.Framework
{
    /// <summary>
    /// Instances carry no state; every member is const or static, so it is reached through the type
    /// name.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Endpoints are compile-time constants; C# copies const values into each calling assembly,
        /// so changing one means rebuilding every project that reads it.
        /// </summary>
        public const  string LOG_URL = "http://www.syncsuite.example/feedback.php";

        public const string UPDATE_PRE_URL = "https://www.syncsuite.example/shopping/list.php";
      
        public const string PROJECT_NAME = "Mobisynapse";

        /// <summary>
        /// Bare file names, not paths; callers combine them with a folder before use.
        /// </summary>
        public const string PROJECT_FILE_NAME = "Mobisynapse.apk";

        public const string PROJECT_FILE_PRE_NAME = "MobisynapseForPrev.apk";

        public const string MOFFICE_FILE_NAME = "mOffice.apk";


        /// <summary>
        /// Both add-in endpoints sit under the same host as SERVER_BASE_URL; MB4OUTLOOKVERSION
        /// below supplies the version that is installed locally.
        /// </summary>
        public const string MB4OUTLOOK_GET_APP_URL = "http://www.syncsuite.example/app/plugins/MB4Outlook/update.php";
        public const string MB4OUTLOOK_GET_VERSION_URL = "http://www.syncsuite.example/app/plugins/MB4Outlook/check_update.php";

        public const string SERVER_BASE_URL = "http://www.syncsuite.example";
        /// <summary>
        /// Holds the same value as SERVER_BASE_URL but is a separate constant, so the help address
        /// can change without moving the base address.
        /// </summary>
        public const string SERVER_HELP_URL = "http://www.syncsuite.example";
        public const string SERVER_TICKET_URL = "http://www.syncsuite.example/app/ticket.php";

        public const string DESCRYPT_KEY = "YOUR_DECRYPT_KEY";

        /// <summary>
        /// Evaluated once, in the type initializer, from the roaming ApplicationData folder; unlike
        /// the properties below this field does not create its subfolder, which APP_SYNC_PATH
        /// creates when read.
        /// </summary>
        public static string sysDbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Mobisynapse\\Mobisynapse.sqlite";
        public static string LOG_FILE_NAME = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Mobisynapse\\Mobisynapse.log";
        /// <summary>
        /// Device-side paths use forward slashes because they name files on the phone's file
        /// system, not the desktop's; both begin with the same prefix as ROOT_FOLDER.
        /// </summary>
        public static string MOFFICE_SYNCED_TEMP_DB_PATH = "/sdcard/brararex/data/brararex_tmp.sqlite";
        public static string MOFFICE_DEVICE_LOG_FILE_PATH = "/sdcard/brararex/log/moffice_log.txt";
        /// <summary>
        /// Local copy of the device log, kept in the same ApplicationData subfolder as the database
        /// and the main log file.
        /// </summary>
        public static string MOFFICE_LOCAL_LOG_FILE_PATH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Mobisynapse\\moffice.log";
        /// <summary>
        /// Declared static readonly rather than const, so the value is read from this assembly at
        /// run time instead of being copied into callers when they compile.
        /// </summary>
        public static readonly double MOFFICE_PROTOCOL_VER = 1.1;
        /// <summary>
        /// Sentinel values returned by OUTLOOK_VERSION; they are mutable static fields, so
        /// assigning a new value here also changes what that property returns on later reads.
        /// </summary>
        public static string OUTLOOK_VERSION_NOT_INSTALL = "not_install";
        public static string OUTLOOK_VERSION_NOT_SUPPORT = "not_support";
        public static string BRARAREX_NO_ADDIN = "MB4Outlook Outlook add-in is required. Click“OK”, download and install it prior to syncing";

        public const string VERSION_LOW = "There is a new version of Mobisynapse for Android device, please connect the Android device with usb cable and upgrade.";

        public const string AndroidPackageName = "com.telrilin.mobisynapse";

        public const string PROJECT_VERSION = "V2.1.1.11";

        /// <summary>
        /// The version code is held as text, so a numeric comparison against another code needs
        /// parsing first.
        /// </summary>
        public const string PROJECT_VERSIONCODE = "30";

        public const string APP_NAME = "mobisynapse";

        public const string PROJECT_VERSION_LATEST = "It is the latest version of the program";

        /// <summary>
        /// Template whose {0} receives the version text; string.Format with no argument throws
        /// FormatException.
        /// </summary>
        public const String PROJECT_SERVER_VERSION = "The latest version is: {0}";

        public const string UPDATE_APP_NAME = "Updater.exe";

        public const string COPYRIGHT = "Copyright © 2011 Sample Works Ltd. All Rights Reserved.";
        /// <summary>
        /// Template with one {0} slot for the name of what is being restored.
        /// </summary>
        public const string RESTORE_CANCEL = "Restoring {0} is in the process, if clicking on “Yes”, the restore will be terminated, otherwise, it will continue.";

        public const string USB_REMOVED = "The usb connection is lost, reconnect it again, please wait for a few seconds...";

        //update mOffice app

        public const string INSTALL_MOFFICE = "Please open your android phone, and click \"Install\" to update mOffice. After successful installation, please make sure to click \"Run\" to start mOffice on your android phone.";


        //warning alert messages
        public const string OUTLOOK_NOT_INSTALL_WARNING = "Please install Microsoft Office Outlook first.";
        public const string OUTLOOK_VERSION_NOT_SUPPORT_WARNING = "Mobisynapse supports Outlook 2007 or later version.";
        //File transfer direction
        public const int FILE_TRAN_DIRECTTION_UPLOAD = 0;
        public const int FILE_TRAN_DIRECTTION_DOWNLOAD = 1;

        public const int TOP_BUTTON_HEIGHT = 27;

        /// <summary>
        /// Twelve-hour format with an AM/PM designator: a time of 15:05:09 renders as "03:05:09
        /// PM"; in .NET custom formats the "/" and the "tt" designator follow the current culture.
        /// </summary>
        public const string DATE_FORMAT = "MM/dd/yyyy hh:mm:ss tt";


        /// <summary>
        /// Twenty-four-hour, year-first format, so strings sort in time order as plain text: the
        /// same moment renders its time part as "15:05:09".
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Recomputed on every read, with no caching, so an install or removal is seen by the next
        /// access.
        /// </summary>
        public static string OUTLOOK_VERSION
        {
            get
            {
                // Starts at the not-installed sentinel, which is what the property returns
                // whenever any registry step below throws.
                string outlookVersion = OUTLOOK_VERSION_NOT_INSTALL;
                try
                {
                    // Walks the machine-wide App Paths entry one key at a time; a missing key
                    // makes OpenSubKey return null and the next call throws
                    // NullReferenceException, which the empty catch turns into the not-installed
                    // result. Lowercasing lets an upper-case folder such as "OFFICE12" match the
                    // lower-case markers.
                    string outlookPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("App Paths").OpenSubKey("Outlook.exe").GetValue("Path").ToString().ToLower();
                    // Branches are tried in order and only the first match counts: a path such as
                    // "c:\program files\microsoft office\office14\" fails the first two tests and
                    // takes the third.
                    if (outlookPath.Contains("office11"))
                    {
                        outlookVersion = "2003";
                    }
                    else if (outlookPath.Contains("office12"))
                    {
                        outlookVersion = "2007";
                    }
                    else if (outlookPath.Contains("office14"))
                    {
                        outlookVersion = "2010";
                    }
                    else
                    {
                        // The key exists but names none of the three known folders, so the result
                        // is the not-supported sentinel, which callers can tell apart from not
                        // installed.
                        outlookVersion = OUTLOOK_VERSION_NOT_SUPPORT;
                    }

                }
                catch
                {
                }

                return outlookVersion;
            }
        }


        /// <summary>
        /// Checks the per-user hive, whereas OUTLOOK_VERSION reads the machine-wide hive, so the
        /// two properties can disagree for a given user.
        /// </summary>
        public static bool IS_OUTLOOK_INSTALLED
        {
            get
            {
                try
                {
                    // Only the existence of the final key matters; no value is read from it. A
                    // missing intermediate key throws on the next OpenSubKey and lands in the
                    // catch.
                    Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Office").OpenSubKey("Outlook");
                    if (registryKey != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds the documents folder, then the PROJECT_NAME folder, then "Screens", creating each
        /// level in turn; TEMP_FOLDER shares the same first two levels.
        /// </summary>
        public static string MOBI_SCREEN_FOLDER
        {
            get
            {
                string mobisynapseScreenFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                    + System.IO.Path.DirectorySeparatorChar + Constant.PROJECT_NAME;
                try
                {
                    if (!System.IO.Directory.Exists(mobisynapseScreenFolder))
                    {
                        System.IO.Directory.CreateDirectory(mobisynapseScreenFolder);
                    }
                    // The parent level is known to exist at this point, so only the last level can
                    // still be missing.
                    mobisynapseScreenFolder = mobisynapseScreenFolder + System.IO.Path.DirectorySeparatorChar + "Screens";
                    if (!System.IO.Directory.Exists(mobisynapseScreenFolder))
                    {
                        System.IO.Directory.CreateDirectory(mobisynapseScreenFolder);
                    }
                    return mobisynapseScreenFolder;
                }
                catch
                {
                    // Any failure yields the documents folder itself, so files saved through this
                    // property then land directly in it.
                    return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
            }
        }

        /// <summary>
        /// Returns the path of an XML library file and creates only its folder; the file itself is
        /// not created here.
        /// </summary>
        public static string MUSIC_LIB_PATH
        {
            get
            {
                string libPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic) + "\\Mobisynapse\\MusicLibrary.xml";
                try
                {
                    FileInfo fi = new FileInfo(libPath);
                    // fi.Directory is the subfolder under the music folder; Create builds it along
                    // with any missing parents.
                    if (!fi.Directory.Exists)
                    {
                        fi.Directory.Create();
                    }
                    return libPath;
                }
                catch
                {
                    // On failure the result is the music folder, which is a folder path and not
                    // the XML file path returned on success.
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
                }
            }
        }
        /// <summary>
        /// Same pattern as MUSIC_LIB_PATH, rooted in the pictures folder, with the same
        /// folder-instead-of-file fallback.
        /// </summary>
        public static string PHOTO_LIB_PATH
        {
            get
            {
                string libPath = System.Environment.GetFolderPath(System.
                             Environment.SpecialFolder.MyPictures) + "\\Mobisynapse\\PhotoLibrary.xml";
                try
                {
                    FileInfo fi = new FileInfo(libPath);
                    if (!fi.Directory.Exists)
                    {
                        fi.Directory.Create();
                    }
                    return libPath;
                }
                catch
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                }
            }
        }
        /// <summary>
        /// Builds "My Videos" under the documents folder instead of asking for a video special
        /// folder. The library file sits inside the folder VIDEO_SYNC_PATH returns, and
        /// VIDEO_DEFAULT_DIR is that folder's parent.
        /// </summary>
        public static string VIDEO_LIB_PATH
        {
            get
            {
                string libPath = System.Environment.
                    GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\My Videos\\Mobisynapse\\VideoLibrary.xml";
                try
                {
                    FileInfo fi = new FileInfo(libPath);
                    if (!fi.Directory.Exists)
                    {
                        // Creates the "My Videos" level first, then the subfolder under it.
                        if (!fi.Directory.Parent.Exists)
                        {
                            fi.Directory.Parent.Create();
                        }
                        fi.Directory.Create();
                    }
                    return libPath;
                }
                catch
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
            }
        }

        /// <summary>
        /// The returned path ends with a backslash, so callers can append a file name directly.
        /// </summary>
        public static string VIDEO_SYNC_PATH
        {
            get
            {
                string syncPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\My Videos\\Mobisynapse\\";
                try
                {
                    DirectoryInfo fi = new DirectoryInfo(syncPath);
                    if (!fi.Exists)
                    {
                        // Parent before child, matching the order used in VIDEO_LIB_PATH.
                        if (!fi.Parent.Exists)
                        {
                            fi.Parent.Create();
                        }
                        fi.Create();
                    }
                    return syncPath;
                }
                catch
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
            }
        }

        /// <summary>
        /// The top of the video folder tree; as with VIDEO_SYNC_PATH, the returned path ends with a
        /// separator.
        /// </summary>
        public static string VIDEO_DEFAULT_DIR
        {
            get
            {
                string defaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\My Videos\\";
                try
                {
                    DirectoryInfo fi = new DirectoryInfo(defaultPath);
                    if (!fi.Exists)
                    {
                        fi.Create();
                    }
                    return defaultPath;
                }
                catch
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
            }
        }



        /// <summary>
        /// A static field, not a property, so reading it never creates the folder; APP_SYNC_PATH
        /// creates that folder.
        /// </summary>
        public static string APP_LIB_PATH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Mobisynapse\\ApplicationLibrary.xml";

        /// <summary>
        /// Reading this property creates the ApplicationData subfolder that sysDbPath,
        /// LOG_FILE_NAME, MOFFICE_LOCAL_LOG_FILE_PATH and APP_LIB_PATH point into; the path ends
        /// with a separator.
        /// </summary>
        public static string APP_SYNC_PATH
        {
            get
            {
                string syncPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Mobisynapse\\";
                try
                {
                    if (!Directory.Exists(syncPath))
                    {
                        Directory.CreateDirectory(syncPath);
                    }
                    return syncPath;
                }
                catch
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                }
            }
        }

        /// <summary>
        /// Unlike its siblings, this property returns after the try/catch: the catch only swaps in
        /// the fallback and the single return at the end hands back whichever value is left.
        /// </summary>
        public static string APP_DEFAULT_DIR
        {
            get
            {
                // Same root as MOBI_SCREEN_FOLDER and TEMP_FOLDER but spelled with a literal
                // folder name instead of PROJECT_NAME, so the three agree only while the two names
                // match; this one also ends with a separator.
                string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\Mobisynapse\\";
                try
                {
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                }
                catch
                {
                    filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
                return filePath;
            }
        }


        /// <summary>
        /// Has no try/catch: OpenSubKey with a full path returns null for a missing key, giving an
        /// empty string when the add-in is not registered or has no Version value.
        /// </summary>
        public static string MB4OUTLOOKVERSION
        {
            get
            {
                string version = "";
                // ADDIN_NAME is declared further down, but because it is a const, declaration
                // order does not matter; renaming it changes which registry key is read.
                RegistryKey AddIn = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\" + Telrilin.DesktopManager.Framework.Constant.ADDIN_NAME);
                if (AddIn != null)
                {
                    // GetValue returns null when the value is absent; ToString then turns a string
                    // or numeric registry value into text.
                    object versionValue = AddIn.GetValue("Version");
                    if (versionValue != null)
                    {
                        version = versionValue.ToString();
                    }
                }
                return version;
            }
        }
        
        /// <summary>
        /// Creates the PROJECT_NAME folder and its "temp" child under documents, alongside the
        /// "Screens" folder made by MOBI_SCREEN_FOLDER.
        /// </summary>
        public static string TEMP_FOLDER
        {
            get
            {
                string tempFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                    + System.IO.Path.DirectorySeparatorChar + Constant.PROJECT_NAME;
                try
                {
                    if (!System.IO.Directory.Exists(tempFolder))
                    {
                        System.IO.Directory.CreateDirectory(tempFolder);
                    }
                    // Same two-step creation as MOBI_SCREEN_FOLDER, so the parent exists before
                    // the child is checked.
                    tempFolder = tempFolder + System.IO.Path.DirectorySeparatorChar + "temp";
                    if (!System.IO.Directory.Exists(tempFolder))
                    {
                        System.IO.Directory.CreateDirectory(tempFolder);
                    }
                    return tempFolder;
                }
                catch (System.Exception)
                {
                    return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
            }
        }


        //AlertMessage content
        public const string UPDATE_MOBISYNAPSE_WARNING = "Please update Mobisynapse desktop manager first.";
        public const string UPDATE_MOBISYNAPSE_SYSTEM_TOOL_WARNING = "Please update Mobisynapse system tool app first.";
        public const string CONNECTION_LOST = "Connection is lost, reconnect the phone.";
        public const string UPDATE_MOFFICE_WARNING = "Please update mOffice app first.";

        //OutlookAddin content
        public const string UPDATE_MB4OUTLOOK_WARNING = "Please update MB4Outlook add-in first.";

        public const string NO_SDCARD_WARNING = "Please make sure SD card is inserted.";

        /// <summary>
        /// Failed-send allowance held as a count, three.
        /// </summary>
        public const int ALLOW_SYNC_SEND_TO_DEVICE_FAILED_COUNT = 3;

        /// <summary>
        /// Package identifier of the companion app; AndroidPackageName above names the main app,
        /// and this package's last segment matches the folder used in the MOFFICE device paths.
        /// </summary>
        public const string MOFFICE_PACKAGENAME = "com.telrilin.brararex";

        #region Messages defination

        #region EMAIL Messages
        public const string EXIT = "Are you sure that you want to exit?";
        /// <summary>
        /// Templates with a {0} slot take exactly one argument.
        /// </summary>
        public const string SELECT_REQUIRE = "Please select {0} first!";
        public const string DELETE_CONFIRM = "Are you sure to delete {0}?";
        public const string CANCEL_CONFIRM = "Are you sure that you want to cancel?";
        public const string MESSAGE_FILE_EXIST_QUESTION = "The file exists, do you want to replace it?";
        public const string DRAG_DROPEMAIL = "Please simply drag and drop photos, or music, or videos as the attachments.";
        /// <summary>
        /// Near-twin of DELETE_CONFIRM without a placeholder: DELETE_CONFIRM needs an argument,
        /// while this one is shown as is and ignores any passed to string.Format.
        /// </summary>
        public const string DELETE_COMFIRM = "Are you sure that you want to delete?";
        public const string SELECT_NULL = "Please select an item.";
        #endregion

        #region SMS messages
        public const string SELECT_CONTACT_NO_PHONE = " Please at least select a contact, and the contact should have at least one phone number.";

        //exporting and exporting sms for android phone
        public const string IMPORT_MSG_FAILED = "Fail to import all the messages.";
        public const string IMPORT_MSG_SUCCESS = "Exporting the sms messages is successful.";
        public const string IMPORT_SMS_FILE_FAILED = "The file importing failed, please make sure the file contains sms content, sender(or recipient).";
        public const string IMPORT_MSGS_FAILED = "The messages importing failed";

        //deleting sms messages
        public const string DELETE_CHECKED_SMS_FAILED = "Fail to delete the checked message(s).";
        public const string DELETE_SMS_FAILED = "Fail to delete message(s).";

        //sending sms messages
        public const string SEND_SMS_FAILED = "There is an error when sending sms messages to your friends, some of sms messages weren't sent out properly.";
        public const string CONTACT_NO_PHONE = "Please make sure there is a cell phone number in the contact when sending sms messages";
        #endregion


        #region Contact messages
        public const string CONTACT_UPDATE_FAILED = "Fail to add or update a contact.";
        public const string CONTACT_DELETE_FAILED = "Fail to delete contact(s).";
        public const string CONTACT_ADD_FAVORITE_FAILED = "Fail to add the contact to favorites group.";
        public const string CONTACT_NUM_ZERO = "Please at least add one contact.";


        //import contacts in Android
        public const string IMPORT_CONTACT_FAILED = "Fail to import all the contacts.";
        public const string IMPORT_CONTACT_SUCCESS = "Importing all the contacts is successful.";
        public const string LOAD_CONTACT_FAILED = "Fail to load the contact files.";
        #endregion


        #region Call Logs messages
        public const string FAILED_DELETE_ONE_LOG = "Fail to delete the call log.";
        public const string FAILED_DELETE_ALL_LOG = "Fail to delete all call logs.";
        public const string FAILED_DELETE_LOGS = "Fail to delete these call logs.";
        public const string FAILED_DELETE_CHECKED_LOGS = "Fail to delete the checked call log(s).";
        #endregion

        #region Media messages
         public const string FAILED_MOVE_MEDIAS = "There is an error in moving the media files.";
        public const string FAILED_EXPORT_MEDIAS = "There is an error in exporting media files.";
        public const string FAILED_SET_RINGTONE = "Fail to set the selected music as your ring tone.";
        public const string FAILED_OUTLOOK = "Sorry, unable to send the email. Please make sure that you have Microsoft Office Outlook.";

        public const string MEDIA_FILE_UNEXISTED = "The media files doesn't exist on your phone.";

        public const string CREATE_MEDIA_PLATLIST = "Please input the playlist name:";
        public const string FAILED_DELETED_SEL_IMAGES = "Fail to delete the selected photos.";
        public const string FAILED_CREATE_PALYLIST = "Fail to add(or edit) the playList.";
        public const string FAILED_PUSH_FACEBOOK = "Fail to upload the photos to your Facebook account.";


        public const string ADD_FOLDER_FAILED = "Fail to add a folder.";
        public const string DEL_FOLDER_FAILED = "There is an error weh deleting the folder.";
        public const string IMPORT_NUM_FILE_FAILED = "There is an error when importing files.";
        public const string IMPORT_FILE_FAILED = "There is an error when importing the file(s).";
        public const string EXPORT_FILE_FAILED = "There is an error when exporting the file(s).";


        public const string RENAME_FAILED = "There is an error when renaming the file(or folder).";
        public const string MOVE_FAILED = "There is an error when moving the file.";

        //media list
        public const string FAILED_EDIT_ONE = "Fail to rename the media file.";
        public const string FAILED_DELETE_ONE = "Fail to delete the media file.";
        public const string FAILED_DELETE_ALL = "Fail to delete all media files.";
        public const string FAILED_DELETE = "Fail to delete these media files.";
        public const string FAILED_SET_RING = "Fail to set the ringtone.";

        //play list
        public const string CREAT_PLAYLIST_BEFORE_OTHER = "Please first create a playlist, and then add your musics to it.";
        public const string FAILED_ADD_MUSIC_TO_PLAYLIST = "Fail to add the music to the playlist.";
        public const string FAILED_ADD_MUSICS_TO_PLAYLIST = "There is an error when adding music to the playlist.";
        public const string FAILED_REMOVE_MUSIC_FROM_PLAYLIST = "Fail to remove the music from the playlist.";
        public const string FAILED_ADD_MUSIC_TO_PHONE = "Fail to add the music to your phone.";
        public const string FAILED_REMOVE_PLAYLIST = "Fail to remove the playlist.";


        public const string TWITTER_ACCOUNT = "Please make sure that you input your Twitter account and the password correctly";

        #region social network messages
        public const string FACEBOOK_CONNECT = "Fail to connect to Facebook online. Please make sure you have a working internet connection.";
        public const string FACEBOOK_ACCOUNT = "Please make sure that you input Facebook username and password correctly?";
        #endregion
        #endregion

        #region backup and restore
        //backup messages
        public const string BACKUP_SUCCESS = "The backup is successful";
        /// <summary>
        /// From here to the end of the region, every restore and backup text except BACKUP_SUCCESS
        /// and RESTORE_START_TOTAL takes one {0} naming the data kind; formatting them without an
        /// argument throws FormatException.
        /// </summary>
        public const string START_BACKUP = "Start backing up {0}...";
        public const string BACKUP_FAILED = "Fail to backup the {0}...";

        //restore messages
        public const string RESTORE_START_TOTAL = "Start restoring...";
        public const string RESTORE_START = "Start restoring {0}...";
        public const string RESTORE_SUCCESS = "The restore of {0} is successful.";
        public const string RESTORE_FAILED = "Fail to restore {0}...";
        public const string RESTORE_CLEAR_FAILED = "Fail to clear the {0}...";
        public const string RESTORE_BACKUP = "Backup current {0}...";
        public const string RESTORE_CLEAR = "Clear all {0}...";
        public const string RESTORE_REALSTART = "Restore {0}...";
        #endregion


    //Outlook Addin messages
        public const string ADDIN_NAME = "MB4Outlook";
    #region contact sync messages
    #region PC
    /// <summary>
    /// CONTACT_NO_ADDIN and CONTACT_SYNC_NO_ADDIN carry the same text but are separate constants,
    /// so either can be reworded on its own.
    /// </summary>
    public const string CONTACT_NO_ADDIN = "MBForOutlook Outlook add-in is required. Click“OK”, download and install it prior to syncing";

    public const string CONTACT_SYNC_OUTLOOK = "Please first install Microsoft Outlook, and then start to sync.";
    public const string CONTACT_SYNC_NO_ADDIN = "MBForOutlook Outlook add-in is required. Click“OK”, download and install it prior to syncing";
    public const string CONTACT_SYNC_OUTLOOK_VERSION = "MBForOutlook supports Outlook 2007 and 2010.";
    #endregion
    #endregion
        public const string PHONE_UPDATE = "Please plug-in your Android phone to the PC with usb connection. Please open Mobisynapse on the PC and click on \"i\" icon on the right top corner, run \"Update\"";
        public const string PHONE_UPDATE_FAILURE = "Please power off the Android phone and power back on. If still a problem, please submit a support ticket to: support@syncsuite.example.";
        public const string PHONE_REPOWER = "Please power off the Android phone and power back on.";


        public const string WIFI_PWD_FAILED = "The wifi password is unavailable.";

		/// <summary>
		/// Ends with a slash, so a relative device path can be appended directly.
		/// </summary>
		public const string ROOT_FOLDER = "/sdcard/";

        /// <summary>
        /// Download is 0 and upload is 1 here, the reverse of the FILE_TRAN_DIRECTTION pair above.
        /// </summary>
        public const int DOWNLOAD_TYPE = 0;
        public const int UPLOAD_TYPE = 1;

        /// <summary>
        /// Context-menu action codes, numbered from 0 with no gaps.
        /// </summary>
        public const int MENU_PLAY = 0;
        public const int MENU_DELETE = 1;
        public const int MENU_EXPORT = 2;

        /// <summary>
        /// Tab positions run from 0 to 5 in display order; adding or moving a tab means renumbering
        /// every later entry.
        /// </summary>
        public const int IMAGE_TAB_INDEX = 0;
        public const int VIDEO_TAB_INDEX = 1;
        public const int MUSIC_TAB_INDEX = 2;
        public const int RING_TAB_INDEX = 3;
        public const int NOTIFICATION_TAB_INDEX = 4;
        public const int ALARM_TAB_INDEX = 5;

		/// <summary>
		/// Takes one {0} for the folder being scanned; AUTO_SYNC_CONTACT_ERROR on the next line has
		/// no placeholder.
		/// </summary>
		public const string SCAN_MUSIC_ERROR = "Loading the music under {0} folder, do you want to cancel the operation? If \"Yes\", the loading music operation will be cancelled. If \"No\", it will keep loading the music data."; 
		public const string AUTO_SYNC_CONTACT_ERROR = "Syncing contact data now, do you want to cancel the operation? If \"Yes\", the syncing operation will be cancelled. If \"No\", please wait for the contact data to be synced."; 

		#endregion

        #region Enumerations
        /// <summary>
        /// Connection kinds as plain integers; nothing here stops a caller from passing an unlisted
        /// value.
        /// </summary>
        public const int TYPE_USB = 0;
        public const int TYPE_WIFI = 1;
        public const int TYPE_BLUETOOTH = 2;

        /// <summary>
        /// Two-value status code: 0 for normal, 1 for offline.
        /// </summary>
        public const int STATUS_NORMAL = 0;
        public const int STATUS_OFFLINE = 1;
#endregion

        #region Alert Message
        public const string SEND_SMS_ADD_PHONE = "Click \"Add\" button to add a phone number";
        public const string SEND_SMS_NO_PHONE = "Please at least to choose a phone number before you send out the SMS.";

        public const string CONTACT_AUTOSYNC_COMPLETE = "The contact syncing is finished, do you want to open \"Contact\" page?";
        public const string MUSIC_SCAN_COMPLETE = "Importing music to \"Library\" is finished, do you want to open \"Music\" page?";
        #endregion

        /// <summary>
        /// Operation codes numbered 0 to 4 with no gaps; the Google sync variant is 4, separate
        /// from plain sync at 0.
        /// </summary>
        public const int COMMUNICATE_SYNC = 0;
        public const int COMMUNICATE_BACKUP = 1;
        public const int COMMUNICATE_RESTORE = 2;
        public const int COMMUNICATE_IMPORT = 3;
        public const int COMMUNICATE_SYNC_GOOGLE = 4;

        public const string SYNC_PC_ING = "Syncing is in process...";
        public const string SYNC_NEED_ADDIN = "Please install MB4Outlook Outlook add-in first";
        public const string SYNC_NEED_PHONE_APK = "Please install mOffice on Android phone first";
        public const string SYNC_NO = "There is another sync in process, please try later";

        public const string SYNC_START_OUTLOOK = "Please first open your Outlook, then start to sync.";
        public const string FREE_VERSION = "The feature is only available in Mobisynapse premium. Please update to Mobisynapse premium version.";
        public const string MB_VERSION_LOW = "The feature is only available in Mobisynapse premium. Please update to Mobisynapse premium version or activate Mobisynapse desktop manager first.";
        public const string MB_SERVICE_CLOSE = "Please make sure CalleDor is running properly on the Android device.";

        public const string ADDIN_CLOSE_QUERY = "Please save your work first, then click \"OK\" to restart Outlook.";
        public const string ADDIN_CLOSE_MSG = "Please save your work first, then restart Outlook.";
        public const string CONNECT_FAIL_WIFI = "Connection Failed. Please make sure the Android phone is not in sleep mode.";

        /// <summary>
        /// Plain texts with no placeholders, so they can be used without string.Format.
        /// </summary>
        public const string CHECK_MOFFICE_PROTOCOLVER_FOR_SYSTEMTOOL_FAILED = "check moffice protocol ver for system tool failed";
        public const string CHECK_MOFFICE_PROTOCOLVER_FOR_MOBISYNAPSE_FAILED = "check moffice protocol ver for Mobisynapse failed";

    }
}
