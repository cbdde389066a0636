using System;

namespace CalleDor.User
{
	/// <summary>
	/// ArrayEncoder 数组转换成字符串的编码器
	/// </summary>
	class ArrayEncoder
	{
		public static string GetEncodingString(string[] source)
		{
			string value = "";
			for (int i = 0; i < source.Length; i++)
			{
				value += Base64Encoder.EncodeBase64(source[i]) + "#";
			}
			value = value.TrimEnd('#');
			return Base64Encoder.EncodeBase64(value);
		}

		/// <summary>
		/// 解压数组
		/// </summary>
		/// <param name="source"></param>
		/// <returns>为null,表示数据的组数不对，解析失败</returns>
		public static string[] GetDecodingArray(string source, int length)
		{
			string context = Base64Encoder.DecodeBase64(source);
			string[] array = context.Split("#".ToCharArray());
			if (array.Length <= length)
			{
				string[] destination = new string[length];
				for (int i = 0; i < length; i++)
				{
					if (i < array.Length)
					{
						destination[i] = Base64Encoder.DecodeBase64(array[i]);
					}
					else
					{
						destination[i] = "";
					}
				}
				return destination;
			}
			return null;
		}
	}
}
