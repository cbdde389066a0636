using System;
using System.Text;

namespace CalleDor.User
{
	class Base64Encoder
	{
		public static string EncodeBase64(String s)
		{
			string encode = null;
			if (s == null) return encode;

			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(s);
				encode = Convert.ToBase64String(bytes);
			}
			catch
			{
				encode = s;
			}
			return encode;
		}

		public static string DecodeBase64(String s)
		{
			string decode = null;
			if (s == null) return decode;

			try
			{
				byte[] bytes = Convert.FromBase64String(s);
				decode = Encoding.UTF8.GetString(bytes);
			}
			catch
			{
				decode = s;
			}
			return decode;
		}
	}
}
