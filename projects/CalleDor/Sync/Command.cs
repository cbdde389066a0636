/*
 * Holds the fixed command names, a format string and two integer selectors as public static
 * read-only fields of one class, so every caller uses the same spelling of each value. None of the
 * members changes after the class loads.
 */
namespace CalleDor.Sync
{
    public class Command
    {
        public static readonly string METHOD_REQUEST_ISARESYNC_DB = "requestbraraRexDB";

        public static readonly string METHOD_SEND_ISARESYNC_DB = "sendbraraRexDB";

        public static readonly string METHOD_IS_SETUP_ISARESYNC = "isSetupbraraRex";

        public static readonly string METHOD_CANCEL_ISARESYNC_SYNC = "cancelSyncForbraraRex";

        public static readonly string METHOD_SEND_ISARESYNC_SYNCINFO = "sendbraraRexContent";

        public static readonly string METHOD_GET_ISARESYNC_DBPROGRESS = "getbraraRexPrepareProgress";

        /// <summary>
        /// A composite format with three placeholders joined by colons; formatting it with fewer
        /// than three arguments makes string.Format throw a FormatException.
        /// </summary>
        public static readonly string METHOD_ISARESYNC_INFO_TOKEN = "braraRex:{0}:{1}:{2}";

        /// <summary>
        /// Paired with the zero-valued field below; the two fields hold different integers so code
        /// that receives one can tell which was meant.
        /// </summary>
        public static readonly int ISARESYNC_INFO_HOSTINFO = 1;

        public static readonly int ISARESYNC_INFO_SYNCSTATUS = 0;

        public static readonly string METHOD_ISARESYNC_PROVER = "getProVersionOfbraraRex";

        public static readonly string METHOD_ISARESYNC_HOSTPWD = "getHostPwdOfbraraRex";

        public static readonly string ISARESYNC_SYNC_TIME = "SyncTimeForbraraRex";

        public static readonly string METHOD_START_ISARESYNC = "startbraraRex";

        public static readonly string METHOD_CHECKMOFFICEPROTOCOLVER = "checkMOfficeProtocolVer";

        public static readonly string METHOD_ISINSERTSDCARD = "isInsertSDCard";
    }
}
