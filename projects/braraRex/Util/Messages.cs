/*
 * Keeps fixed user-facing text and status labels as string constants, so every caller shares one
 * wording.
 */
namespace braraRex.Util
{
    public class Messages
    {
        /// <summary>
        /// Const values are copied into the assemblies that use them, so changing any text here
        /// needs those callers rebuilt.
        /// </summary>
        public const string SYNC_TYPE_WIFI = "WIFI";

        public const string MESSAGE_WARN = "Warn";

        public const string MESSAGE_WARNING = "Warning";

        public const string MESSAGE_ERROR = "Error";

        public const string MESSAGE_SUCCESS = "Success";

        public const string MESSAGE_FAILED = "Failed";

        /// <summary>
        /// Full-sentence messages start here, while the entries above are mostly short labels.
        /// </summary>
        public const string INVALID_EMAIL_ADDRESS = "The email address is invalid.";

        public const string UNKNOW_ERROR = "Unknow error.";

        public const string MESSAGE_INVALID_ACCOUNT = "Account is invalid";

        public const string TITLE_SAVE_FAILED = "Save Failed";

        public const string SINGIN_FAILED = "Singin Failed";

        public const string CONNECTION_FAILED = "Can not connect to the server.";

        /// <summary>
        /// This is a longer wording of MESSAGE_INVALID_ACCOUNT, which it mentions email and
        /// password.
        /// </summary>
        public const string INVALID_ACCOUNT = "The email or password is invalid. Please try again.";

        public const string REQUIRE_USERNAME_PASSWORD = "The username or password is required.";

        public const string INPUT_USERNAME_PASSWORD = "Please input username and password!";


    }
}
