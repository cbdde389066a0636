/*
 * Holds shared configuration values: server endpoint addresses, network ports, multicast
 * addresses, a day limit, a log file location and a receive buffer size. All of them are static
 * members read directly by other code.
 */
using System;

namespace braraRex.Util
{
    public class Constants
    {
        public static readonly double HOST_PROTOCOL_VER = 1.1;
        public static readonly string SERVER_URL = "http://www.app-vendor.example/app/";
        /// <summary>
        /// Static readonly initializers run in declaration order, so SERVER_URL must stay above the
        /// URLs built from it, or they would be joined with null.
        /// </summary>
        public static readonly string VALIDATE_URL = Constants.SERVER_URL + "active.php";
        public static readonly string GET_APP_URL = Constants.SERVER_URL + "update.php";
        public static readonly string GET_VERSION_URL = Constants.SERVER_URL + "check_update.php";
        /// <summary>
        /// Resolves to the same address as VALIDATE_URL.
        /// </summary>
        public static readonly string HOST_ACTIVE_URL = Constants.SERVER_URL + "active.php";
        public const int NETWORK_BROADCAST_PORT = 9051;
        public const int NETWORK_SYNC_PORT = 12010;
        public const int NETWORK_SYNC_PORT2 = 12130;
        public const string MULTICAST_ADDRESS = "ff02::1";
        public const string MULTICAST_ADDRESS1 = "224.0.0.1";
        public const double MAX_VALID_DAYS = 15.0;
        /// <summary>
        /// Computed once, on first use of the class, as a backslash-joined path under the current
        /// user's roaming application data folder.
        /// </summary>
        public static readonly string LOG_FILE_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\MB4Outlook\\MB4Outlook.log";
        public static readonly int RECV_BUFF_SIZE = 40960;
    }
}
