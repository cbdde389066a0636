/*
 * Defines the byte markers exchanged during a sync: short letter codes followed by the LIMIT byte,
 * plus UTF-8 encodings of "OK", "0" and "1".
 */
using System.Text;

namespace braraRex.Util
{
    public class SyncMessageConstants
    {
        public const byte LIMIT = 4;

        //Message flag for sync 

        public static byte[] SYNC_MESSAGE_DO_NOTHING_C = { (byte)'C', LIMIT };

        public static byte[] SYNC_MESSAGE_SKIP_S = { (byte)'S', LIMIT };

        /// <summary>
        /// The two removal markers hold identical bytes, so a receiver can only tell them apart
        /// from context.
        /// </summary>
        public static byte[] SYNC_MESSAGE_REMOVE_FROM_CLIENT_R = { (byte)'R', LIMIT };

        public static byte[] SYNC_MESSAGE_REMOVE_FROM_OUTLOOK_R = { (byte)'R', LIMIT };

        public static byte[] SYNC_MESSAGE_MERGE_TO_CLIENT_D = { (byte)'D', LIMIT };

        public static byte[] SYNC_MESSAGE_MERGE_TO_OUTLOOK_U = { (byte)'U', LIMIT };

        /// <summary>
        /// The add markers are three bytes long, two letters and then LIMIT, so a reader cannot
        /// assume every marker is two bytes.
        /// </summary>
        public static byte[] SYNC_MESSAGE_ADD_TO_CLIENT_AD = { (byte)'A', (byte)'D', LIMIT };

        public static byte[] SYNC_MESSAGE_ADD_TO_OUTLOOK_AU = { (byte)'A', (byte)'U', LIMIT };

        public static byte[] SYNC_MESSAGE_OK = System.Text.Encoding.UTF8.GetBytes("OK");

        public static byte[] SYNC_MESSAGE_0 = System.Text.Encoding.UTF8.GetBytes("0");

        public static byte[] SYNC_MESSAGE_1 = System.Text.Encoding.UTF8.GetBytes("1");

    }
}
