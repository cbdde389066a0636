using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Framework.Network.AndroidImpl
{
    /// <summary>
    /// Reaches the phone over Wi-Fi at its address, on the command port or, when that is taken,
    /// on the fallback ports.
    /// </summary>
    public class WifiNetworkConn : NetworkConn
    {
        private const string BROADCAST_MESSAGE = "Mobisynapse";
        private const int BROADCAST_PORT = 12577;
        private const int ANSWER_PORT = 12193;

        public override void Init()
        {
            try
            {
                deviceAddress = SingletonProvider<Common>.Instance.CurrentDevice.Address;
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "110601 " + ex.Message);
            }
        }

        protected override Socket Conn(String remoteIp)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            int port = devicePort;
            for (int i = 0; !socket.Connected && i <= devicePorts.Length; i++)
            {
                try
                {
                    socket.Connect(new IPEndPoint(IPAddress.Parse(remoteIp), port));
                }
                catch (SocketException)
                {
                    if (i < devicePorts.Length)
                    {
                        port = devicePorts[i];
                    }
                }
            }
            return socket;
        }

        private static string Execute(string ip, string commond)
        {
            WifiNetworkConn conn = new WifiNetworkConn();
            conn.DeviceAddress = ip;
            return conn.Execute(commond);
        }

        /// <summary>
        /// Asks the phone at ip for "name:osVersion[:wifiPassword]"; ok tells whether it answered.
        /// </summary>
        public static string ConnDeviceByIp(BackgroundWorker worker, string ip, ref bool ok)
        {
            string info = "";
            try
            {
                info = DataUtil.XMLToString(Execute(ip, CommondFactory.GenCommond(Commond.SERVICE_DEVICE, Commond.METHOD_DEVICE_BASE_INFO)));
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "110602 " + ex.Message);
            }
            ok = !String.IsNullOrEmpty(info);
            return info;
        }

        /// <summary>
        /// When the PC checks the security code, the phone at ip must confirm the one in the
        /// settings.
        /// </summary>
        public static bool VerifySecurityCode(string ip)
        {
            if (!Setting.Settings.IsCheckSecurityCode)
            {
                return true;
            }
            try
            {
                string code = Setting.Settings.WifiPassword ?? "";
                return DataUtil.XMLToBool(Execute(ip, CommondFactory.GenCommond(Commond.SERVICE_DEVICE, Commond.METHOD_CONFIRM_INFO, code)));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Calls the phones this PC has connected before and reports each that answers on the
        /// announcement port, until the worker is cancelled or ten seconds pass.
        /// </summary>
        public static void SearchDevicesByBroadcast(BackgroundWorker worker)
        {
            TcpListener listener = new TcpListener(IPAddress.Any, ANSWER_PORT);
            try
            {
                listener.Start();
                using (UdpClient udp = new UdpClient())
                {
                    byte[] message = Encoding.ASCII.GetBytes(BROADCAST_MESSAGE);
                    foreach (string address in Setting.Settings.WifiIPAddress.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        udp.Send(message, message.Length, address, BROADCAST_PORT);
                    }
                }
                DateTime end = DateTime.Now.AddSeconds(10);
                while (!worker.CancellationPending && DateTime.Now < end)
                {
                    if (!listener.Pending())
                    {
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    using (Socket client = listener.AcceptSocket())
                    {
                        byte[] buffer = new byte[4096];
                        string answer = Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                        if (answer.StartsWith(BROADCAST_MESSAGE))
                        {
                            string[] fields = answer.Substring(BROADCAST_MESSAGE.Length).Split(':');
                            BaseDevice device = new BaseDevice(BaseDevice.USB);
                            device.Address = ((IPEndPoint)client.RemoteEndPoint).Address.ToString();
                            device.DeviceName = fields.Length > 1 ? fields[1] : "";
                            device.OsVersion = fields.Length > 2 ? fields[2] : "";
                            device.Type = BaseDevice.WIFI;
                            worker.ReportProgress(0, device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "110603 " + ex.Message);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
