/*
 * Provides static device helpers: two lookups build a device command with CommondFactory and
 * resolve it through DataUtil, one opens a feedback web page, and one ends running adb processes.
 * The class holds no state of its own; the feedback page reads the current device from the shared
 * Common singleton.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Text;
using Telrilin.Core.I8NEncoder;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Util;

namespace Telrilin.DesktopManager.Framework.Service
{
    public class DeviceService
    {
        public static Device getDevice(string serialNumber)
        {
            string service = Commond.SERVICE_DEVICE;
            string method = Commond.METHOD_GET_DEVICE;
            var commond = CommondFactory.GenCommond(service, method, serialNumber);
            return DataUtil.getObject<Device>(commond, typeof(Device).ToString());
        }

        public static Device getDeviceByUSB(string serialNumber)
        {
            string service = Commond.SERVICE_DEVICE;
            string method = Commond.METHOD_GET_DEVICE;
            var commond = CommondFactory.GenCommond(service, method, serialNumber);
            // Sends the same command as getDevice, but through the DataUtil.getObject overload
            // that also takes 0 and the serial number.
            return DataUtil.getObject<Device>(0, serialNumber, commond, typeof(Device).ToString());
        }

        public static void Feedback()
        {
            try
            {
                string ver = "V2.1.1.11";
                // With no current device, the id falls back to "no_device", so the encoded payload
                // still holds device id, app version and PC OS version.
                string[] datas = new string[] { (SingletonProvider<Common>.Instance.CurrentDevice != null) ? SingletonProvider<Common>.Instance.CurrentDevice.DeviceId : "no_device", ver, Environment.OSVersion.ToString() };
                Telrilin.Core.I8NEncoder.Encoder encoder = new Telrilin.Core.I8NEncoder.Encoder();
                string phoneOsVersion = (SingletonProvider<Common>.Instance.CurrentDevice != null) ? SingletonProvider<Common>.Instance.CurrentDevice.OsVersion : "";
                string url = "http://www.support-desk.example/app/ticket.php?p=" + encoder.getEncodingString(datas) + "&phone_os_version=" + phoneOsVersion;
                // Process.Start on a URL hands it to the default handler; any exception here is
                // swallowed.
                Process.Start(url);
            }
            catch
            {
            }
        }

        public static void KillAdbService()
        {
            Process[] processesbyname = System.Diagnostics.Process.GetProcessesByName("adb");
            if (processesbyname == null || processesbyname.Length <= 0)
            {
                return;
            }
            for (int i = 0; i < processesbyname.Length; i++)
            {
                // Each kill has its own try, so one failed kill does not stop the remaining
                // processes.
                try
                {
                    processesbyname[i].Kill();
                }
                catch
                {
                }
            }
        }
    }
}
