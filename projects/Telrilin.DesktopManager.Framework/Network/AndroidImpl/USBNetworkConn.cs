using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using Telrilin.DesktopManager.Framework.DeviceManager;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Framework.Network.AndroidImpl
{
    /// <summary>
    /// Reaches the phone over USB: adb forwards the PC's port to the phone's command port, and
    /// the connection goes to the loopback address.
    /// </summary>
    public class USBNetworkConn : NetworkConn
    {
        private string serialNumber;

        public override void Init()
        {
            try
            {
                Forward(SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber);
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "110501 " + ex.Message);
            }
        }

        private void Forward(string serial)
        {
            serialNumber = serial;
            deviceAddress = ip;
            CMDExecute.GetADBExecResultFirstList(string.Format("-s {0} forward tcp:{1} tcp:{2}", serial, pcPort, devicePort));
        }

        /// <summary>
        /// Sends one command to the phone with this serial number before it is the current device.
        /// </summary>
        public string InitUseConn(string serial, string commond)
        {
            Forward(serial);
            return Execute(commond);
        }

        protected override Socket Conn(String remoteIp)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(new IPEndPoint(IPAddress.Parse(remoteIp), pcPort));
            return socket;
        }

        public override string GetDeviceSerialNumber()
        {
            return serialNumber;
        }

        /// <summary>
        /// Reports the phones adb sees, keyed by serial number.
        /// </summary>
        public static void SearchDevices(BackgroundWorker worker)
        {
            worker.ReportProgress(0, DeviceUtil.GetAllUSBDevices());
        }
    }
}
