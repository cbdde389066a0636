using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Activation;

using CalleDor.Sync;
using CalleDor.User;

namespace EvsaRel
{
    public partial class Form1 : Form
    {
        public const string SERVICE_NAME = "CalleDor";
        private const int broadcastPort = 9053;
        private const string shareSyncStartSyncHead = "mbforissst#:";
        private const string shareSyncCancelSyncHead = "mbforisscs#:";
        private const string MODULE_NAME = "MB4Outlook";
        private static int[] devicePorts = { 11071, 11051, 11053, 11073 };
        private const int UDPPORT = 11777;
        private static string ip = "";
        private string token;
        private int sendFailIters = 0;

        public Form1()
        {
            InitializeComponent();
        }

        #region component event methods

        private void Form1_Load(object sender, EventArgs e)
        {
            try {
                bgwBroadcast.RunWorkerAsync();
                bgwListen.RunWorkerAsync();
            } catch {
            }
        }

        private void bgwBroadcast_DoWork(object sender, DoWorkEventArgs e)
        {
            int i = 0;
            try {
                IPEndPoint broadcastEP = new IPEndPoint(IPAddress.Any, broadcastPort);
                Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                sock.Bind(broadcastEP);

                while (!bgwBroadcast.CancellationPending)
                {
                    Byte[] data = new byte[40960]; // 1024 * 40, 40K

                    EndPoint ep = new IPEndPoint(IPAddress.Any, 0);

                    int recv = sock.ReceiveFrom(data, ref ep);

                    if (recv > 0)
                    {
                        string stringData = Encoding.ASCII.GetString(data, 0, recv);

                        if (!string.IsNullOrEmpty(stringData))
                        {
                            if (stringData.Equals("Brinovan"))
                            {
                                string ipStr = ((IPEndPoint)ep).Address.ToString();
                                
                                bgwBroadcast.ReportProgress(0, ipStr);
                            }

                        }
                    }

                    i++;
                }

                sock.Close();
            } catch {
            }
        }

        private void bgwBroadcast_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string ips = e.UserState.ToString();           

            if (!bgwSendPackage.IsBusy)
            {
                bgwSendPackage.RunWorkerAsync(ips);
            }
        }

        private void bgwListen_DoWork(object sender, DoWorkEventArgs e)
        {
            int portIndex = 0;
            while (portIndex < devicePorts.Length)
            {
                #region tcp init
                try
                {
                    Socket tcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    IPEndPoint listenerEP = new IPEndPoint(IPAddress.Any, devicePorts[portIndex]);
                    tcpSocket.Bind(listenerEP);
                    tcpSocket.Listen(10);

                    tcpSocket.ReceiveTimeout = 30000;
                    while (!bgwListen.CancellationPending)
                    {
                        Socket handler = null;
                        try
                        {
                            handler = tcpSocket.Accept();
                            Byte[] buffer = new Byte[4096];
                            EndPoint clientep = handler.RemoteEndPoint;
                            int recv = handler.Receive(buffer);

                            string xmlOrCmd = Encoding.UTF8.GetString(buffer, 0, recv);

                            string clientIp = ((IPEndPoint)clientep).Address.ToString();

                            if (xmlOrCmd.StartsWith(shareSyncStartSyncHead))
                            {
                                try
                                {
                                    string lenStr = xmlOrCmd.Substring(shareSyncStartSyncHead.Length).Substring(0, 16);
                                    int sumlen = Convert.ToInt32(lenStr.Substring(0, 3)) + Convert.ToInt32(lenStr.Substring(3, 3)) + Convert.ToInt32(lenStr.Substring(6, 3))
                                        + Convert.ToInt32(lenStr.Substring(9, 2)) + Convert.ToInt32(lenStr.Substring(11, 3)) + Convert.ToInt32(lenStr.Substring(14, 2));

                                    int rlen = 0;
                                    string tcpRes = "";
                                    Byte[] tcpBuf = new Byte[40960];
                                    while (sumlen > 0 && rlen < sumlen)
                                    {
                                        int lenBfSync = handler.Receive(tcpBuf);
                                        if (lenBfSync == 0)
                                        {
                                            break;
                                        }
                                        rlen += lenBfSync;
                                        tcpRes += Encoding.UTF8.GetString(tcpBuf, 0, lenBfSync);
                                    }

                                    if (string.IsNullOrEmpty(tcpRes) && xmlOrCmd.Length > shareSyncStartSyncHead.Length + 4)
                                    {
                                        tcpRes = xmlOrCmd.Substring(shareSyncStartSyncHead.Length + 4);
                                    }

                                    tcpRes = tcpRes.TrimEnd("\n".ToCharArray());
                                    if (tcpRes.Contains("\n"))
                                    {
                                        tcpRes = tcpRes.Substring(tcpRes.IndexOf('\n') + 1);
                                    }
                                    #region combile ParamsStringAndRemoteIp
                                    List<string> syncParamsAndIp = new List<string>();
                                    syncParamsAndIp.Add(lenStr);
                                    syncParamsAndIp.Add(tcpRes);
                                    syncParamsAndIp.Add(clientIp);
                                    #endregion
                                    bgwListen.ReportProgress(45, syncParamsAndIp);
                                }
                                catch
                                {
                                }
                            }
                            else if (xmlOrCmd.StartsWith(shareSyncCancelSyncHead))
                            {
                                #region cancel the sync
                                bgwListen.ReportProgress(40);
                                #endregion
                            }

                            handler.Close();
                        }
                        catch
                        {
                            if (handler != null)
                            {
                                handler.Close();
                            }
                        }
                    }
                    tcpSocket.Shutdown(SocketShutdown.Receive);
                    tcpSocket.Close();
                }
                catch
                {
                    portIndex++;
                }
                #endregion
            }
        }

        private void bgwListen_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 45)
                {
                    if (bgwSync.IsBusy)
                    {
                        #region send sync status
                        List<string> syncParamsAndRemoteIp = (List<string>)e.UserState;
                        string remoteip = syncParamsAndRemoteIp[2].ToString();
                        string lenStr = syncParamsAndRemoteIp[0];
                        string tcpRes = syncParamsAndRemoteIp[1];

                        int increaseLen1 = Convert.ToInt32(lenStr.Substring(0, 3));
                        int increaseLen2 = Convert.ToInt32(lenStr.Substring(3, 3));
                        int increaseLen3 = Convert.ToInt32(lenStr.Substring(6, 3));
                        int increaseLen4 = Convert.ToInt32(lenStr.Substring(9, 2));
                        int increaseLen5 = Convert.ToInt32(lenStr.Substring(11, 3));
                        int increaseLen6 = Convert.ToInt32(lenStr.Substring(14, 2));

                        string computerName = tcpRes.Substring(increaseLen1 + increaseLen2 + increaseLen3 + increaseLen4 + increaseLen5, increaseLen6);

                        CalleDor.Sync.SyncService.SendSyncStatus(
                         remoteip, computerName, "-1:Syncing is in process...");
                        #endregion
                    }
                    else
                    {
                        bgwSync.RunWorkerAsync(e.UserState);
                    }
                }
                else if (e.ProgressPercentage == 40)
                {
                    bgwSync.CancelAsync();
                }
            }
            catch
            {
            }
        }

        private void bgwSync_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null)
            {

                return;
            }

            token = null;

            List<string> syncParamsAndRemoteIp = (List<string>)e.Argument;

            if (syncParamsAndRemoteIp == null)
            {
                return;
            }
            ip = "";
            if (syncParamsAndRemoteIp.Count == 3)
            {

                #region subparams
                string lenStr = syncParamsAndRemoteIp[0];
                string syncParams = syncParamsAndRemoteIp[1];

                int increaseLen1 = Convert.ToInt32(lenStr.Substring(0, 3));
                int increaseLen2 = Convert.ToInt32(lenStr.Substring(3, 3));
                int increaseLen3 = Convert.ToInt32(lenStr.Substring(6, 3));
                int increaseLen4 = Convert.ToInt32(lenStr.Substring(9, 2));
                int increaseLen5 = Convert.ToInt32(lenStr.Substring(11, 3));
                int increaseLen6 = Convert.ToInt32(lenStr.Substring(14, 2));


                string syncId = syncParams.Substring(0, increaseLen1);
                string p = syncParams.Substring(increaseLen1, increaseLen2);
                string q = "";
                if (increaseLen3 > 0)
                {
                    q = syncParams.Substring(increaseLen1 + increaseLen2, increaseLen3);
                }
                string r = syncParams.Substring(increaseLen1 + increaseLen2 + increaseLen3, increaseLen4);
                ip = "";//clear variable
                try
                {
                    if (increaseLen5 > 0)
                    {
                        ip = syncParams.Substring(increaseLen1 + increaseLen2 + increaseLen3 + increaseLen4, increaseLen5);
                    }
                }
                catch
                {
                }

                this.token = syncParams.Substring(increaseLen1 + increaseLen2 + increaseLen3 + increaseLen4 + increaseLen5, increaseLen6);
                #endregion

                if (string.IsNullOrEmpty(ip))
                {
                    ip = syncParamsAndRemoteIp[2].ToString();
                }
                try
                {
                    ActivatedUser au = null;
                    int iters = 0;
                    while (iters < 10)
                    {
                        try
                        {
                            au = new ActivatedUser();
                            iters = 10;
                        }
                        catch
                        {
                            iters++;
                        }
                    }

                    if (!string.IsNullOrEmpty(token))
                    {
                        bool res3 = false;

                        if (au.IsDifferentVersion && UserActivation.DecodeModuleInfo(MODULE_NAME))
                        { 
                        res3 = UserActivation.DoCreditActivate();
                        }
                        if (!res3)
                        {
                            string res2 = "";

                            res3 = UserActivation.DoActivate(false, au.CustomerEmail, au.CustomerPwd,
                            false, "", "", p, "", r,
                            ref res2);

                        }


                        if (
                            res3
                            && UserActivation.DecodeModuleInfo(MODULE_NAME)
                            )
                        {
                            sendFailIters = 0;

                            string errMsg = "";
                            bool res2 = CalleDor.Sync.SyncService.StartSync(
                                au.CustomerEmail,
                                bgwSync, token, syncId, ip, p, r, au.IsCheckSecurityCode, q, au.WifiPassword, ref errMsg);

                            int progressPercent = 100;
                            if (!res2)
                            {
                                progressPercent = -1;
                            }

                            CalleDor.Sync.SyncService.SendSyncStatus(ip, token, progressPercent + ":" + errMsg);

                            Telrilin.DesktopManager.Framework.FileOPert.Append(Telrilin.DesktopManager.Framework.Constant.LOG_FILE_NAME, errMsg);
                        }
                        else
                        {
                            CalleDor.Sync.SyncService.SendSyncStatus(ip, token, "-1:The feature is only available in Brinovan premium. Please update to Brinovan premium version or activate Brinovan desktop manager first.");
                        }
                    }
                }
                catch { }
            }
        }

        private void bgwSync_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                #region send progress to Device-side
                int progressF = e.ProgressPercentage;
                if (progressF < 100 && !string.IsNullOrEmpty(token))
                {
                    string progressMsg = progressF + ":" + e.UserState.ToString();
                    try
                    {
                        if (!bgwSendMsg.IsBusy)
                        {
                            bgwSendMsg.RunWorkerAsync(progressMsg);
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion
            }
        }

        #region send package operation
        private void bgwSendPackage_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                #region UDP write
                string ipAdds = e.Argument.ToString();

                UDPByIp(ipAdds, System.Net.Dns.GetHostName());
                #endregion
            }
            catch
            {
            }
        }

        private void UDPByIp(string remoteIp, string hostname)
        {
            Socket socket = null;
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                IPEndPoint serverEP = new IPEndPoint(IPAddress.Parse(remoteIp), UDPPORT);

                string dataStr = "";
                ActivatedUser au;
                try
                {
                    au = new ActivatedUser();
                    if (au.IsCheckSecurityCode)
                    {
                        dataStr = au.WifiPassword;
                    }
                }
                catch 
                {
                }

                Byte[] sendBytes = Encoding.UTF8.GetBytes(dataStr + "|" + hostname);
                socket.SendTo(sendBytes, serverEP);

                socket.Close();
            }
            catch
            {
                try
                {
                    if (socket != null)
                    {
                        socket.Close();
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        #region form events

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (bgwBroadcast.IsBusy)
                {
                    bgwBroadcast.CancelAsync();
                }
                if (bgwListen.IsBusy)
                {
                    bgwListen.CancelAsync();
                }
                if (bgwSendPackage.IsBusy)
                {
                    bgwSendPackage.CancelAsync();
                }
            }
            catch
            {
            }
        }

        #endregion

        #region send message
        private void bgwSendMsg_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string msg = e.Argument.ToString();
                bool sendSucc = CalleDor.Sync.SyncService.SendSyncStatus(ip, token, msg);

                if (!sendSucc)
                {
                    bgwSendMsg.ReportProgress(1);
                }
                else
                {
                    bgwSendMsg.ReportProgress(0);
                }
            }
            catch
            { }
        }

        private void bgwSendMsg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 1)
                {
                    sendFailIters++;
                    if (sendFailIters > 3)
                    {
                        bgwSync.CancelAsync();
                    }

                    Telrilin.DesktopManager.Framework.FileOPert.Append(Telrilin.DesktopManager.Framework.Constant.LOG_FILE_NAME, "sync Cancel: send message failed");
                    
                }
                else
                {
                    sendFailIters = 0;
                }
            }
            catch
            {
            }

        }
        #endregion

        #endregion
    }
}
