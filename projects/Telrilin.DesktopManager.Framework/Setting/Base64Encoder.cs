using System;
using System.Text;

namespace Telrilin.DesktopManager.Framework.Setting
{
    internal class Base64Encoder
    {
        public static string EncodeBase64(string s)
        {
            string retval = null;

            if (s == null)
            {
                return retval;
            }

            try
            {
                byte[] b = Encoding.UTF8.GetBytes(s);
                retval = Convert.ToBase64String(b);
            }
            catch
            {
                retval = s;
            }

            return retval;
        }

        public static string DecodeBase64(string s)
        {
            string retval = null;

            if (s == null)
            {
                return retval;
            }

            try
            {
                byte[] b = Convert.FromBase64String(s);
                retval = Encoding.UTF8.GetString(b);
            }
            catch
            {
                retval = s;
            }

            return retval;
        }
    }
}
