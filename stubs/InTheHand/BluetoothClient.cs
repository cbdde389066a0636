// Stand-in for 32feet.NET's InTheHand.Net.Sockets.BluetoothClient and BluetoothDeviceInfo. This
// machine has no Bluetooth radio: discovery finds no device and every connect fails with a
// SocketException, as a client with no reachable device does.
using System;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    /// <summary>A device found by discovery.</summary>
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address, string name)
        {
            DeviceAddress = address;
            DeviceName = name;
        }

        public BluetoothAddress DeviceAddress { get; private set; }

        public string DeviceName { get; set; }
    }

    /// <summary>An RFCOMM client. With no radio, it never connects.</summary>
    public class BluetoothClient
    {
        /// <summary>The connected socket; null, since no connect succeeds here.</summary>
        public Socket Client
        {
            get { return null; }
        }

        /// <summary>Devices in range: none, with no radio to search with.</summary>
        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            return new BluetoothDeviceInfo[0];
        }

        /// <summary>The PIN to pair with device on the next connect.</summary>
        public void SetPin(BluetoothAddress device, string pin)
        {
            if (device == null)
                throw new ArgumentNullException("device");
        }

        /// <summary>Always fails: there is no radio to reach remoteEP with.</summary>
        public void Connect(BluetoothEndPoint remoteEP)
        {
            if (remoteEP == null)
                throw new ArgumentNullException("remoteEP");
            // SocketError.NetworkDown: no Bluetooth radio on this machine.
            throw new SocketException((int)SocketError.NetworkDown);
        }
    }
}
