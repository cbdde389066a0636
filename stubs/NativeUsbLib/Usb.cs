// Stand-in for NativeUsbLib: the USB tree (bus -> controllers -> hubs -> ports' devices) with each
// device's description and vendor/product ids, read on this machine from Linux sysfs
// (/sys/bus/usb/devices: usbN root hubs, N-P and X.P devices, their maxchild, bDeviceClass,
// idVendor, idProduct and product files). With no such folder the bus has no controllers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NativeUsbLib
{
    /// <summary>All USB host controllers of the machine, one per root hub (usbN).</summary>
    public class UsbBus
    {
        public const string SysfsDevices = "/sys/bus/usb/devices";

        private readonly List<UsbController> controller = new List<UsbController>();

        public UsbBus()
            : this(SysfsDevices)
        {
        }

        /// <summary>Reads the tree from a sysfs-shaped folder (the real one by default).</summary>
        internal UsbBus(string sysfsRoot)
        {
            if (!Directory.Exists(sysfsRoot))
                return;
            List<string> roots = new List<string>();
            foreach (string dir in Directory.GetDirectories(sysfsRoot, "usb*"))
            {
                int n;
                string name = Path.GetFileName(dir);
                if (int.TryParse(name.Substring(3), NumberStyles.None, CultureInfo.InvariantCulture, out n))
                    roots.Add(name);
            }
            roots.Sort((a, b) => int.Parse(a.Substring(3)).CompareTo(int.Parse(b.Substring(3))));
            foreach (string name in roots)
                controller.Add(new UsbController(sysfsRoot, name));
        }

        public List<UsbController> Controller
        {
            get { return controller; }
        }
    }

    /// <summary>A host controller; its one hub is the root hub.</summary>
    public class UsbController
    {
        private readonly List<UsbHub> hubs = new List<UsbHub>();

        internal UsbController(string sysfsRoot, string rootHubName)
        {
            hubs.Add(new UsbHub(sysfsRoot, rootHubName));
        }

        public List<UsbHub> Hubs
        {
            get { return hubs; }
        }
    }

    /// <summary>The vendor and product ids from a device's descriptor.</summary>
    public class UsbDeviceDescriptor
    {
        public ushort idVendor;
        public ushort idProduct;
    }

    /// <summary>
    /// What sits on one port: a connected device (with its descriptor and description) or, for
    /// an empty port, a Device whose IsConnected is false.
    /// </summary>
    public class Device
    {
        internal Device(string sysfsRoot, string name)
        {
            Name = name;
            DeviceDescriptor = new UsbDeviceDescriptor();
            string dir = Path.Combine(sysfsRoot, name);
            if (!Directory.Exists(dir))
                return;
            IsConnected = true;
            DeviceDescriptor.idVendor = ReadHex(dir, "idVendor");
            DeviceDescriptor.idProduct = ReadHex(dir, "idProduct");
            DeviceDescription = ReadText(dir, "product");
        }

        /// <summary>The sysfs name, e.g. "usb1", "1-2" or "1-2.4".</summary>
        public string Name { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>The device's product string; null when it gives none.</summary>
        public string DeviceDescription { get; private set; }

        public UsbDeviceDescriptor DeviceDescriptor { get; private set; }

        internal static string ReadText(string dir, string file)
        {
            string path = Path.Combine(dir, file);
            try
            {
                if (File.Exists(path))
                {
                    string text = File.ReadAllText(path).Trim();
                    return text.Length == 0 ? null : text;
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return null;
        }

        private static ushort ReadHex(string dir, string file)
        {
            ushort value;
            string text = ReadText(dir, file);
            if (text != null && ushort.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                return value;
            return 0;
        }
    }

    /// <summary>
    /// A hub (a root hub or one on a port). Devices holds one entry per port, 1 to maxchild: the
    /// device on it (a UsbHub when it is a hub itself, bDeviceClass 09) or an empty port.
    /// </summary>
    public class UsbHub : Device
    {
        private readonly List<Device> devices = new List<Device>();

        internal UsbHub(string sysfsRoot, string name)
            : base(sysfsRoot, name)
        {
            int ports;
            string dir = Path.Combine(sysfsRoot, name);
            if (!int.TryParse(ReadText(dir, "maxchild"), NumberStyles.None, CultureInfo.InvariantCulture, out ports))
                return;
            // Root hub usbN names its ports' devices N-P; hub X names them X.P.
            string prefix = name.StartsWith("usb", StringComparison.Ordinal) ? name.Substring(3) + "-" : name + ".";
            for (int port = 1; port <= ports; port++)
            {
                string child = prefix + port.ToString(CultureInfo.InvariantCulture);
                string childDir = Path.Combine(sysfsRoot, child);
                if (Directory.Exists(childDir) && ReadText(childDir, "bDeviceClass") == "09")
                    devices.Add(new UsbHub(sysfsRoot, child));
                else
                    devices.Add(new Device(sysfsRoot, child));
            }
        }

        public List<Device> Devices
        {
            get { return devices; }
        }
    }
}
