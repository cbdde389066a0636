/*
 * Holds the string names used to address remote services and their operations: each SERVICE_ field
 * is a fully qualified service name, and the METHOD_ fields after it are operation names, with two
 * format patterns and two int values among them. Every member is a public static readonly field,
 * set once when the class's static fields are initialized, so nothing here needs an instance or a
 * particular call order. Because they are readonly rather than const, they can't appear in switch
 * case labels or attribute arguments, and other assemblies read the current value at run time
 * instead of copying it at compile time. Some values repeat across groups, so a value alone
 * doesn't always tell which field produced it.
 */
using System;

namespace Telrilin.DesktopManager.Framework.Command
{
    /// <summary>
    /// No constructor is declared, so C# supplies a public parameterless one, and instances carry
    /// no state of their own since every field is static.
    /// </summary>
    public class Commond
    {
        /// <summary>
        /// These five come before any SERVICE_ field, so unlike the later groups no service name
        /// precedes them in this file.
        /// </summary>
        public static readonly String METHOD_CAPTURE_SCREEN = "captureScreen";
        public static readonly String METHOD_BACKUP_DB = "backupDBForMobisynapse";
        public static readonly String METHOD_RESTORE_DB = "restoreDBForMobisynapse";
        /// <summary>
        /// Built by hand as METHOD_RESTORE_DB plus ":SMS", giving "restoreDBForMobisynapse:SMS".
        /// The next field appends ":Contact" the same way, so renaming the base value without these
        /// two leaves them out of step.
        /// </summary>
        public static readonly String METHOD_RESTORE_DB_SMS = "restoreDBForMobisynapse:SMS";
        public static readonly String METHOD_RESTORE_DB_CONTACT = "restoreDBForMobisynapse:Contact";
        
        
        /// <summary>
        /// The METHOD_ fields from here up to the next SERVICE_ field sit under this service name.
        /// </summary>
        public static readonly String SERVICE_SYNC = "com.telrilin.mobisynapse.service.SyncService";
        /// <summary>
        /// The fragment "braraRex" recurs in most values of this group as plain literal text with
        /// no shared constant, so each copy must keep identical spelling and casing.
        /// </summary>
        public static readonly String METHOD_REQUEST_ISARESYNC_DB = "requestbraraRexDB";
        public static readonly String METHOD_SEND_ISARESYNC_DB = "sendbraraRexDB";
        public static readonly String METHOD_IS_SETUP_ISARESYNC = "isSetupbraraRex";
        public static readonly String METHOD_CANCEL_ISARESYNC_SYNC = "cancelSyncForbraraRex";
        public static readonly String METHOD_SEND_ISARESYNC_SYNCINFO = "sendbraraRexContent";
        public static readonly String METHOD_GET_ISARESYNC_DBPROGRESS = "getbraraRexPrepareProgress";
        public static readonly String METHOD_GET_ISARESYNC_ERROR_MSG = "getbraraRexErrorMSG";
        /// <summary>
        /// String.Format pattern taking three arguments: a, b and c give "braraRex:a:b:c".
        /// Supplying fewer than three throws FormatException.
        /// </summary>
        public static readonly String METHOD_ISARESYNC_INFO_TOKEN = "braraRex:{0}:{1}:{2}";
        /// <summary>
        /// Two-argument form of the pattern above: a and b give "braraRex:a:b". Extra arguments
        /// are ignored, and too few throw FormatException.
        /// </summary>
        public static readonly String METHOD_ISARESYNC_INFO = "braraRex:{0}:{1}";
        /// <summary>
        /// The only int fields in the class, holding 1 and 0. Every other member is a string.
        /// </summary>
        public static readonly int ISARESYNC_INFO_HOSTINFO = 1;
        public static readonly int ISARESYNC_INFO_SYNCSTATUS = 0;

        public static readonly String METHOD_ISARESYNC_PROVER = "getProVersionOfbraraRex";
        public static readonly String METHOD_ISARESYNC_HOSTPWD = "getHostPwdOfbraraRex";
        /// <summary>
        /// Unlike its neighbors, this name carries no METHOD_ prefix, though it holds the same kind
        /// of string.
        /// </summary>
        public static readonly String ISARESYNC_SYNC_TIME = "SyncTimeForbraraRex";
        public static readonly String METHOD_START_ISARESYNC = "startbraraRex";

        /// <summary>
        /// These three values lack the "braraRex" fragment but still fall between SERVICE_SYNC and
        /// SERVICE_DEVICE.
        /// </summary>
        public static readonly String METHOD_GETMOFFICEVERSION = "getMOfficeVersion";
        public static readonly String METHOD_CHECKMOFFICEPROTOCOLVER = "checkMOfficeProtocolVer";
        public static readonly String METHOD_ISINSERTSDCARD = "isInsertSDCard";

        public static readonly String SERVICE_DEVICE = "com.telrilin.mobisynapse.service.DeviceService";
        public static readonly String METHOD_GET_DEVICE = "getDevice";
        public static readonly String METHOD_SAMPLE_DEVICE_INFO = "getSampleDevice";
        public static readonly String METHOD_CONFIRM_INFO = "confirmDevice";
        /// <summary>
        /// The field name and value differ: the value is "getWifiBaseInfo", so searching for the
        /// name's words will not find the value.
        /// </summary>
        public static readonly String METHOD_DEVICE_BASE_INFO = "getWifiBaseInfo";

        public static readonly String SERVICE_APP = "com.telrilin.mobisynapse.service.AppService";
        public static readonly String METHOD_GET_APPLICTION_LIST = "getApps";
        public static readonly String METHOD_GET_NONSYSTEM_APPLICTION_LIST = "getNonSystemApps";
        public static readonly String METHOD_GET_APPLICTION_VERSIONCODE = "getAppVersion";
        /// <summary>
        /// Declared with lowercase string, the C# alias for System.String, so its type is exactly
        /// that of its neighbors.
        /// </summary>
        public static readonly string METHOD_GET_APPLICTION_ICON = "getAppIcon";
        public static readonly String METHOD_ADD_APPLICTION = "addApp";
        public static readonly String METHOD_REMOVE_APPLICTION = "removeApp";
        public static readonly String METHOD_GET_APPLICTION_COUNT= "getAppsCount";
        public static readonly String METHOD_GET_NON_APPLICTION_COUNT = "getNonSystemAppsCount";
        public static readonly String METHOD_GOTO_GM = "gotoGoogleMarket";
        public static readonly String METHOD_INSTALL_APP = "install";
        public static readonly String METHOD_UNINSTALL_APP = "uninstall";
        /// <summary>
        /// Distinct from METHOD_GET_APPLICTION_VERSIONCODE: that one holds "getAppVersion" and this
        /// one "getAppCurrentVersion", so the two must not be swapped.
        /// </summary>
        public static readonly String METHOD_GET_APP_VERSION = "getAppCurrentVersion";

        public static readonly String SERVICE_DMFILE = "com.telrilin.mobisynapse.service.FileService";
        public static readonly String METHOD_GET_DMFILE_LIST = "getDMFiles";
        public static readonly String METHOD_GET_DMFILE = "getDMFile";
        public static readonly String METHOD_ADD_DMFILE = "addDMFile";
        public static readonly String METHOD_CREATE_DMFILE = "createDMFile";
        public static readonly String METHOD_UPDATE_DMFILE = "updateDMFile";
        public static readonly String METHOD_REMOVE_DMFILE = "removeDMFile";
        public static readonly String METHOD_REMOVE_DMFILES = "removeDMFiles";
        public static readonly String METHOD_FILE_EXIST = "fileExist";
        public static readonly String METHOD_FILES_COUNT = "getCount";
        /// <summary>
        /// Holds "addFolder", the same value as METHOD_ADD_FOLDER in the media group, so comparing
        /// a received value with both fields matches both.
        /// </summary>
        public static readonly String METHOD_ADD_APP_FOLDER = "addFolder";

        public static readonly String SERVICE_MEDIA = "com.telrilin.mobisynapse.service.MediaService";
        public static readonly String METHOD_GET_ALLMEDIA_LIST = "getMediaObjInfo";
        public static readonly String METHOD_ADD_OBJ = "addMediaObject";
        public static readonly String METHOD_EDIT_OBJ = "editMediaObject";
        public static readonly String METHOD_DELETE_OBJ = "deleteMediaObject";
        public static readonly String METHOD_SET_WALLPAPER = "setWallpaper";
        public static readonly String METHOD_MOVE_OBJ = "moveMediaObj";
        public static readonly String METHOD_SET_RINGTONES = "setRingTones";
        /// <summary>
        /// Equal to METHOD_ADD_APP_FOLDER; a change to either value splits the two apart.
        /// </summary>
        public static readonly String METHOD_ADD_FOLDER = "addFolder";
        public static readonly String METHOD_RENAME = "editFolderOrFile";
        public static readonly String METHOD_REMOVE_FOLDER = "removeFolder";
        public static readonly String METHOD_UPDATE_OBJ = "updateMediaObject";
        public static readonly String METHOD_GET_PLAYLIST = "getPlayLists";
        public static readonly String METHOD_GET_AUDIOS_IN_PLAYLIST = "getAudioByPlayList";
        public static readonly String METHOD_GET_ARTIST = "getArtists";
        public static readonly String METHOD_REMOVE_PLAYLIST = "deleteAudioPlayList";
        public static readonly String METHOD_CREATE_PLAYLIST = "insertAudioPlayList";
        public static readonly String METHOD_UPDATE_PLAYLIST = "updatePlayList";
        public static readonly String METHOD_REMOVE_AUDIO_PLAYLIST = "deleteAudioInPlayList";
        public static readonly String METHOD_INSERT_AUDIO_PLAYLIST = "insertAudioInPlayList";
        public static readonly String METHOD_ADJUST_AUDIO_PLAYLIST = "adjustPlayList";
        public static readonly String METHOD_LOAD_THUMNAIL = "loadThumbnail";
        public static readonly String METHOD_LOAD_IMAGE_THUMNAIL = "loadImageThumbnail";
        public static readonly String METHOD_MEDIA_COUNT = "getMediaCount";

        /// <summary>
        /// Several method values in this group are bare verbs such as "add", "save", "delete",
        /// "update" and "clear", with nothing in the value itself naming the contact service.
        /// </summary>
        public static readonly String SERVICE_CONTACT = "com.telrilin.mobisynapse.service.ContactService";
        public static readonly String METHOD_GET_ALLCONTACT_LIST = "getAllContact";
        public static readonly String METHOD_GET_ALLCONTACT_DETAIL_LIST = "getAllContactWithDetail";
        public static readonly String METHOD_GET_CONTACT = "getContact";
        public static readonly String METHOD_ADD_CONTACT = "add";
        public static readonly String METHOD_SAVE_CONTACT = "save";
        public static readonly String METHOD_DELETE_CONTACT = "delete";
        public static readonly String METHOD_UPDATE_CONTACT = "update";
        public static readonly String METHOD_GET_PHONES = "getPhones";
        public static readonly String METHOD_GET_EMAILS = "getEMails";
        public static readonly String METHOD_GET_CONTACTS_EMAILS = "getContactsAndEMails";
        public static readonly String METHOD_GET_CONTACTS_PHONES = "getContactsAndPhones";
        public static readonly String METHOD_DELETE_CONTACT_PHOTO = "deletePhoto";
        public static readonly String METHOD_GET_CONTACT_PHOTO = "getPhoto";
        public static readonly String METHOD_GET_GROUPS = "getGroups";
        public static readonly String METHOD_GET_CONTACT_GROUPS = "getContactInGroup";
        public static readonly String METHOD_ADD_CONTACT_TO_GROUP = "addContactToGroup";
        /// <summary>
        /// The field name and value differ: the value sent is "setStarred".
        /// </summary>
        public static readonly String METHOD_ADD_TO_FAVORITE = "setStarred";
        public static readonly String METHOD_GET_ALLCONTACT_COUNT = "getAllContactCount";
        public static readonly string METHOD_GET_MOST_INTEGRAL_CONTACT = "getIntegralContact";
        public static readonly string METHOD_CLEAR = "clear";

        /// <summary>
        /// Starts with an uppercase letter, "SetAllIsDirty", unlike the lower-camel values around
        /// it. String equality in .NET is case-sensitive by default, so this casing must be kept.
        /// </summary>
        public static readonly string METHOD_SET_IS_DIRTY = "SetAllIsDirty";
        public static readonly string METHOD_GET_DIRTY = "getDirty";
        public static readonly string METHOD_GET_ALLBASECONTACT = "getEasyContact";
        public static readonly string METHOD_UPDATE_CONTACT_EMAIL = "updateEmail";
        public static readonly string METHOD_ALL_DIRTY = "getAllDirty";
        /// <summary>
        /// Holds "backup", the same value as METHOD_BACKUP_SMS at the end of the class, so the two
        /// fields compare equal.
        /// </summary>
        public static readonly String METHOD_BACKUP_CONTACT = "backup";
        

        public static readonly String SERVICE_CALLLOG = "com.telrilin.mobisynapse.service.CallLogService";
        public static readonly String METHOD_GET_ALL_CALLLOG_LIST = "getAllCallLog";
        public static readonly String METHOD_DELETE_ONE_CALLLOG = "deleteCallLog";
        public static readonly String METHOD_DELETE_ALL_CALLLOG = "deleteAllCallLog";
        public static readonly String METHOD_DELETE_CALLLOGS = "deleteCallLogs";

        public static readonly String SERVICE_SMS = "com.telrilin.mobisynapse.service.SMSService";
        public static readonly String METHOD_GET_SMS_LIST = "getMessages";
        public static readonly String METHOD_DELETE_ONE_SMS = "deleteSms";
        public static readonly String METHOD_DELETE_ALL_SMS = "deleteAllSms";
        public static readonly String METHOD_INSERT_SMS = "insertSms";
        public static readonly String METHOD_GET_SMS_NUMBER = "getNumbers";
        public static readonly String METHOD_GET_SMS_BY_ADDRESS = "getMessagesByAddress";
        /// <summary>
        /// The value is "deleteBox", not a form of "deleteSms"; that value belongs to
        /// METHOD_DELETE_ONE_SMS instead.
        /// </summary>
        public static readonly String METHOD_DELETE_SMS = "deleteBox";
        public static readonly String METHOD_SEND_SMS = "sendSMS";
        public static readonly String METHOD_GET_SMS_COUNT = "getAllMessageCount";
        /// <summary>
        /// Shares the value "backup" with METHOD_BACKUP_CONTACT, so code that tells these two apart
        /// cannot rely on the string alone.
        /// </summary>
        public static readonly String METHOD_BACKUP_SMS = "backup";
    }
}
