using System;

namespace Telrilin.DesktopManager.Framework.Setting
{
    class ArrayEncoder
    {
        /// <summary>
        /// Encode a String array into a string.
        /// </summary>
        /// <param name="source">The String array</param>
        /// <returns>The encoding string</returns>
        public static string GetEncodingString(string[] source)
        {
            string tempString = "";

            for (int i = 0; i < source.Length; i++)
            {
                tempString = tempString + Base64Encoder.EncodeBase64(source[i]) + "#";
            }
            tempString = tempString.TrimEnd(new char[] { '#' });

            return Base64Encoder.EncodeBase64(tempString);
        }

        /// <summary>
        /// Decode a encoded string into a string array.
        /// </summary>
        /// <param name="source">The encoded string</param>
        /// <param name="length">The length of the array</param>
        /// <returns>The original array</returns>
        public static string[] GetDecodingArray(string source, int length)
        {
            string base64EncodingString = Base64Encoder.DecodeBase64(source);

            string[] sources = base64EncodingString.Split("#".ToCharArray());

            if (sources.Length <= length)
            {
                string[] decodeSources = new string[length];

                for (int i = 0; i < length; i++)
                {
                    if (i < sources.Length)
                    {
                        decodeSources[i] = Base64Encoder.DecodeBase64(sources[i]);
                    }
                    else
                    {
                        decodeSources[i] = "";
                    }
                }

                return decodeSources;
            }

            return null;
        }
    }
}
