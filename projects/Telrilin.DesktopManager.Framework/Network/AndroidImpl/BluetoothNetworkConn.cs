/*
 * Supplies the Bluetooth transport for the socket operations in NetworkConn. Init takes the target
 * address from the shared Common singleton, and Conn turns that address into a connected client
 * socket by setting the configured PIN and connecting to the fixed service UUID, making up to
 * three attempts. The base-class operations then send their commands on the returned socket. Conn
 * returns null when every attempt fails or the address cannot be parsed.
 */
using Telrilin.DesktopManager.Framework.Setting;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace Telrilin.DesktopManager.Framework.Network.AndroidImpl
{
    public class BluetoothNetworkConn : NetworkConn
    {
        public const string UUID_STR = "{7de02c55-7147-4f88-9eb3-71ced7d795f3}";
        private Guid guid = Guid.Empty;
        /// <summary>
        /// Parsed from UUID_STR on first read and cached in guid, with Guid.Empty meaning not
        /// parsed yet.
        /// </summary>
        public Guid Guid
        {
            get
            {
                if (guid.Equals(Guid.Empty))
                {
                    guid = new Guid(UUID_STR);
                }
                return guid;
            }
        }
        private int timeoutMSec = 20000;    // (in milliseconds)
        public override void Init()
        {
            try
            {
                deviceAddress =SingletonProvider<Common>.Instance.CurrentDevice.Address;
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "110401 " + ex.Message);
            }

        }
        private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        private static bool IsConnectionSuccessful = false;
        protected override Socket Conn(String blueAddress)
        {
            int count = 0;
            try
            {
                // Convert.ToInt64 reads a base-10 string, so the address must be the device's
                // numeric address in decimal; a format error skips the loop and null is returned.
                BluetoothAddress victim = new BluetoothAddress(Convert.ToInt64(blueAddress));
                // A fresh client is built on each attempt, and any exception from SetPin or
                // Connect counts as one failed attempt, with no delay between attempts.
                while (count < 3)
                {
                    try
                    {
                        BluetoothClient bluetoothClient = new BluetoothClient();
                        bluetoothClient.SetPin(victim, Telrilin.DesktopManager.Framework.Setting.Settings.BluetoothPin);
                        bluetoothClient.Connect(new BluetoothEndPoint(victim, Guid));
                        return bluetoothClient.Client;
                    }
                    catch
                    {
                        count++;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return null;
        }
    }
}
