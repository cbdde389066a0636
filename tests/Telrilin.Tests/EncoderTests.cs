using System.IO;
using System.Reflection;
using Telrilin.DesktopManager.Framework.Setting;
using Xunit;

namespace Telrilin.Tests
{
    public class EncoderTests
    {
        private static readonly string[] Values = { "a#b", "1^2;x@y", "", "Grüße 你好", "=+/&?" };

        [Fact]
        public void EncodersGiveBackTheArrayThroughTheirSeparators()
        {
            string encoded = new Telrilin.Core.DalneLia.Encoder().getEncodingString(Values);
            Assert.Equal(encoded, System.Uri.EscapeDataString(System.Uri.UnescapeDataString(encoded)));
            Assert.Equal(Values, new Telrilin.Core.DalneLia.Encoder().getDecodingString(encoded, 5));
            Assert.Equal(Values, new Telrilin.Core.I8NEncoder.Encoder().getDecodingString(new Telrilin.Core.I8NEncoder.Encoder().getEncodingString(Values), 5u));
            Assert.Equal(Values, new Telrilin.Core.TELDARIAEncoder.Encoder().getDecodingString(new Telrilin.Core.TELDARIAEncoder.Encoder().getEncodingString(Values), 5));
        }

        [Fact]
        public void DecodingPadsShortArraysAndRefusesLongerOnes()
        {
            var encoder = new Telrilin.Core.DalneLia.Encoder();
            string encoded = encoder.getEncodingString(new[] { "one", "two" });
            Assert.Equal(new[] { "one", "two", "" }, encoder.getDecodingString(encoded, 3));
            Assert.Null(encoder.getDecodingString(encoded, 1));
        }

        [Fact]
        public void SettingsSavedAreReadBackFromTheFile()
        {
            string password = Settings.WifiPassword, email = Settings.CustomerEmail, addresses = Settings.WifiIPAddress;
            bool backup = Settings.IsAutoBackupSMS;
            try
            {
                Settings.WifiPassword = "pass#word";
                Settings.CustomerEmail = "user@example.org";
                Settings.IsAutoBackupSMS = true;
                Settings.AddIPAddress("127.0.0.1");

                typeof(Settings).GetField("settings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Settings.LoadSettings();

                Assert.Equal("pass#word", Settings.WifiPassword);
                Assert.Equal("user@example.org", Settings.CustomerEmail);
                Assert.True(Settings.IsAutoBackupSMS);
                Assert.Contains("127.0.0.1;", Settings.WifiIPAddress);
            }
            finally
            {
                Settings.WifiPassword = password;
                Settings.CustomerEmail = email;
                Settings.IsAutoBackupSMS = backup;
                Settings.WifiIPAddress = addresses;
            }
        }
    }
}
