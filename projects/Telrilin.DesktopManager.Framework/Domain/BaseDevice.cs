namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A phone found on the welcome page before it is connected: USB (0), Wi-Fi (1) or
    /// Bluetooth (2).
    /// </summary>
    public class BaseDevice
    {
        public const int USB = 0;
        public const int WIFI = 1;

        public BaseDevice(int status)
        {
            Status = status;
        }

        public string Address { get; set; }

        public string DeviceName { get; set; }

        public string OsVersion { get; set; }

        public string WifiPassword { get; set; }

        public int Type { get; set; }

        public int Status { get; set; }
    }
}
