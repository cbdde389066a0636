/*
 * Holds the values both sides of the shared-memory contact protocol must agree on: the block name
 * and size, the reply marker, the operation prefixes, and the status and result codes.
 */
namespace Innovation.WelveVo
{
    public class Constant
    {
        public const string HEAD = "honey#:";
        /// <summary>
        /// Size passed to ShareMemory.Init by both the add-in and the client.
        /// </summary>
        public const int m_memSize = 40960;
        public const string MEM_CONTACT_NAME = "BrinovanContactMem";
        public const string OP_QUERY_NUM = "Q1:";
        public const string OP_QUERY_CONTACT = "QC1:";
        public const string OP_CREATE = "C2:";
        public const string OP_SAVE = "S3:";
        public const string OP_DELETE = "D4:";
        public const string END_FOLDER_SIGNAL = "#FLD#";

        public const int STATUS_START = 0;
        public const int STATUS_AFTER_REQUEST = 1;
        public const int STATUS_AFTER_REPONSE = 2;

        public const int RESULT_OK = 0;
        public const int RESULT_INIT_ERROR = 1;
        public const int RESULT_NO_ANSWER = 2;
        public const int RESULT_OUTFLOW_ERROR = 3;

        //Error info
        public const string APP_TITLE_ERROR = "Brinovan Error";
        public const string UPDATE_URL =
            "http://update.brinovan.example/update/version=?";
    }
}
