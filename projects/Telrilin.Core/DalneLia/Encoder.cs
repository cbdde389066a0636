using System;
using Telrilin.DesktopManager.Framework.Setting;

namespace Telrilin.Core.DalneLia
{
    /// <summary>
    /// Encodes a string array into one URL-safe string (the settings file's array form, escaped)
    /// and decodes it back.
    /// </summary>
    public class Encoder
    {
        public string getEncodingString(string[] source)
        {
            return Uri.EscapeDataString(ArrayEncoder.GetEncodingString(source));
        }

        /// <summary>
        /// Gives back count strings, padded with empty ones; null when the text holds more.
        /// </summary>
        public string[] getDecodingString(string source, int count)
        {
            return ArrayEncoder.GetDecodingArray(Uri.UnescapeDataString(source.Trim()), count);
        }
    }
}
