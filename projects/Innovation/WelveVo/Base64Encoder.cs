/*
 * Converts strings to and from UTF-8 Base64 text. Null input gives null, and the input comes back
 * unchanged whenever conversion throws.
 */
using System;
using System.Text;

namespace Innovation.WelveVo
{
    class Base64Encoder
    {
        public static string EncodeBase64(string s)
        {
            string result = null;
            if (s is null)
            {
                return result;
            }

            try
            {
                var bytes = Encoding.UTF8.GetBytes(s);
                // None omits line breaks, so the output stays on one line however long the input
                // is.
                result = Convert.ToBase64String(bytes, Base64FormattingOptions.None);
            }
            catch
            {
                result = s;
            }

            return result;
        }

        public static string DecodeBase64(string s)
        {
            string result = null;
            if (s is null)
            {
                return result;
            }

            try
            {
                // Invalid Base64, such as "abc" whose length is not a multiple of four, throws
                // here and comes back unchanged.
                var bytes = Convert.FromBase64String(s);
                result = Encoding.UTF8.GetString(bytes);
            }
            catch
            {
                result = s;
            }

            return result;
        }
    }
}
