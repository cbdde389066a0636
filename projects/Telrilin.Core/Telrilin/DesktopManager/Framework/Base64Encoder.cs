using System;
using System.Text;

namespace Telrilin.DesktopManager.Framework
{
    /// <summary>
    /// Round-trips text through UTF-8 Base64; on failure each method hands back its input
    /// unchanged, so callers never get an exception.
    /// </summary>
    public class Base64Encoder
    {
        public static string EncodeBase64(string s)
        {
            string ss = null;

            if (s == null)
            {
                return ss;
            }
            try
            {
                byte[] b = System.Text.Encoding.UTF8.GetBytes(s);
                ss = Convert.ToBase64String(b, Base64FormattingOptions.None);
            }
            catch
            {
                ss = s;
            }
            
            return ss;
        }
        
        /// <summary>
        /// Input that is not valid Base64 comes back as-is, so plain log lines pass through
        /// undecoded.
        /// </summary>
        public static string DecodeBase64(string s)
        {
            string ss = null;

            if (s == null)
            {
                return ss;
            }
            try
            {
                byte[] b = Convert.FromBase64String(s);
                ss = System.Text.Encoding.UTF8.GetString(b);
            }
            catch
            {
                ss = s;
            }

            return ss;
        }
    }
}
