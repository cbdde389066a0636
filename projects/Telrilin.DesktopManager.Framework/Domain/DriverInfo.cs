/*
 * Collects the vendor ID, product ID and description of attached USB devices by one of two
 * independent routes. The WMI route reads USB controller associations, parses each device ID and
 * looks up its description in Win32_PnPEntity, skipping root hubs. The API route walks the
 * NativeUsbLib tree from controllers to hubs to devices, recursing into nested hubs and appending
 * to one shared list, then drops entries whose description holds any of a set of keywords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using NativeUsbLib;
using System.Text.RegularExpressions;

namespace Telrilin.DesktopManager.Framework.Domain
{
    public class DriverInfo
    {
        /// <summary>
        /// Captures the text after VID_ and PID_ up to the next non-word character, ignoring case;
        /// "VID_046D&amp;PID_C52B" gives vid 046D and pid C52B.
        /// </summary>
        private static Regex regex = new Regex("VID_(?<vid>[\\w\\d]+)&PID_(?<pid>[\\w\\d]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public String Description { get; set; }
        public String VID { get; set; }
        public String PID { get; set; }

        public static DriverInfo[] GetUSBDeviceDriverInfosBySelect()
        {
            List<DriverInfo> list = new List<DriverInfo>();
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
            foreach (ManagementObject mo in mos.Get())
            {
                String dependent = mo["Dependent"].ToString();
                // Dependent is a WMI object path ending in DeviceID="..."; the text after '=' is
                // the device ID, with its quotes removed next.
                String deviceid = dependent.Split('=')[1];
                deviceid = deviceid.Replace("\"", "");
                // The object path doubles each backslash, so removing empty entries leaves the
                // enumerator, the VID/PID segment at index 1 and the instance ID.
                String[] details = deviceid.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                if (details[1].ToLower().StartsWith("root_hub"))
                    continue;
                Match match = regex.Match(details[1]);

                if (match.Success)
                {
                    DriverInfo info = new DriverInfo();
                    info.PID = match.Groups["pid"].ToString();
                    info.VID = match.Groups["vid"].ToString();

                    // Single quotes are escaped for the WQL literal, and the doubled backslashes
                    // are kept. With no match Description stays null, and with several the last
                    // one wins.
                    ManagementObjectSearcher desMos = new ManagementObjectSearcher(String.Format("SELECT * FROM Win32_PnPEntity Where DeviceID = '{0}'", deviceid.Replace("'", "\\'")));
                    foreach (ManagementObject m in desMos.Get())
                    {
                        info.Description = m["Description"].ToString();
                    }

                    list.Add(info);
                }
            }
            return list.ToArray();
        }

        public static DriverInfo[] GetUSBDeviceDriverInfosByApi()
        {
            List<DriverInfo> list = new List<DriverInfo>();
            UsbBus bus = new UsbBus();

            foreach (UsbController controller in bus.Controller)
            {
                ShowController(controller, ref list);
            }

            // Filtering runs after the whole tree is collected; entries with a null description
            // are kept.
            for (int i = 0; i < list.Count; i++)
            {
                DriverInfo info = list[i];
                if (info.Description != null &&
                    (info.Description.ToLower().Contains("bluetooth") ||
                     info.Description.ToLower().Contains("radio") ||
                     info.Description.ToLower().Contains("video") ||
                     info.Description.ToLower().Contains("printer") ||
                     info.Description.ToLower().Contains("xbox") ||
                     info.Description.ToLower().Contains("wireless") ||
                     info.Description.ToLower().Contains("imaging")))
                {
                    list.RemoveAt(i);
                    // Stepping back keeps the index on the element that shifted into the removed
                    // slot.
                    i--;
                }
            }

            return list.ToArray();
        }

        private static void ShowController(UsbController controller, ref List<DriverInfo> list)
        {
            if (controller == null)
                return;
            foreach (UsbHub hub in controller.Hubs)
            {
                ShowHub(hub, ref list);
            }
        }

        private static void ShowHub(UsbHub hub, ref List<DriverInfo> list)
        {
            if (hub == null)
                return;
            foreach (NativeUsbLib.Device device in hub.Devices)
            {
                ShowDevice(device, ref list);
            }
                
        }

        private static void ShowDevice(NativeUsbLib.Device device, ref List<DriverInfo> list)
        {
            // A hub found among devices is searched for its own devices and is not listed itself.
            if (device == null)
                return;
            else if (device is UsbHub)
            {
                ShowHub(device as UsbHub, ref list);
                return;
            }
            else if (!device.IsConnected)
                return;
            else if (device.DeviceDescription == null)
                return;

            // Lowercase hex without padding, so 0x46D becomes "46d" and then "046d" after
            // NormalizeStr; the WMI route keeps the device ID's original case.
            String vid = device.DeviceDescriptor.idVendor.ToString("x");
            String pid = device.DeviceDescriptor.idProduct.ToString("x");

            //格式化设备的PID和VID
            DriverInfo info = new DriverInfo();
            info.VID = NormalizeStr(vid, 4);
            info.PID = NormalizeStr(pid, 4);
            info.Description = device.DeviceDescription;

            list.Add(info);
        }

        /// <summary>
        /// Prepends zeros until the length reaches len; longer strings come back unchanged.
        /// </summary>
        private static String NormalizeStr(String s, int len)
        {
            for (int i = s.Length; i < len; i = s.Length)
                s = '0' + s;
            return s;
        }
    }
}
