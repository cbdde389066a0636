/*
 * Finds Android devices over USB, Wi-Fi and Bluetooth, shows each as a clickable tile and switches
 * the app to the one the user picks. LoadDevice resets the shared device dictionary on the Common
 * singleton and starts several BackgroundWorkers side by side: USB detection with driver install,
 * probing of stored IP addresses, a TCP listener for incoming device messages, a UDP sweep of the
 * local subnets and Bluetooth discovery. Each worker hands found devices to its ProgressChanged
 * handler, which runs on the UI thread and calls AddDevice to put a UCBaseDevice tile into flpUSB;
 * most paths check the dictionary, keyed by address, before adding so a device is listed once.
 * Clicking a tile cancels the scans and runs bgwLoadCurrent to make it the current device, then
 * raises ConnectReturnStart. The isExistedDialog flag is shared by every path that opens a help
 * dialog or driver installer, so only one runs at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.DeviceManager.Connection;
using System.Net.Sockets;
using System.Net;
using System.IO;
using Telrilin.DesktopManager.Framework.Network.AndroidImpl;
using Telrilin.DesktopManager.Framework.Service;

using System.Management;
using Telrilin.DesktopManager.Framework.Setting;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.Threading;
using Telrilin.DesktopManager.Framework.Updater;
using Telrilin.DesktopManager.Framework.Properties;
using System.Web;

namespace Telrilin.DesktopManager.Framework.DeviceManager
{
    public partial class UCWelcome : UserControl
    {
        /// <summary>
        /// Shown by bgwDirectConnect_ProgressChanged for progress code 1: a device answered at the
        /// entered IP but VerifySecurityCode rejected it.
        /// </summary>
        const  string ERROR_SECURITY = "The security code isn't matching. Please correct it in Mobisynapse on the PC and Mobisynapse system tool app.";
        /// <summary>
        /// Shown for progress code 0, when ConnDeviceByIp reports that no connection to the entered
        /// IP was made.
        /// </summary>
        const string ERROR_ESTABLISH = "The wifi connection can't be established.";
        
        /// <summary>
        /// UDP port each datagram of the subnet sweep in UDPByIp is sent to.
        /// </summary>
        private static int devicePort = 12577;

        /// <summary>
        /// TCP port bgwRecv binds on all local interfaces to accept device messages.
        /// </summary>
        static int revDevicePort = 12193;
        
        /// <summary>
        /// bgwBluetooth_DoWork runs discovery only when this is true; it starts false.
        /// </summary>
        private bool isNeedBlueTooth = false;

        /// <summary>
        /// Holds the most recent WifiConnectFail dialog, opened by from_OpenWifiStart,
        /// bgwUDP_RunWorkerCompleted or bgwLoadHistory_RunWorkerCompleted.
        /// </summary>
        WifiConnectFail form;

        /// <summary>
        /// True while a help dialog is open or about to open; lblUnknown_Click, LoadDriver and
        /// bgwLoadHistory_RunWorkerCompleted check it so a second dialog or installer does not
        /// start, and the dialogs' close and return callbacks set it back to false.
        /// </summary>
        private bool isExistedDialog = false;

        /// <summary>
        /// Set by LoadDevice; when true the USB scan is skipped and an empty result from the
        /// history or UDP search opens WifiConnectFail. AddDevice() resets it to false.
        /// </summary>
        private bool isOnlyWifiConnect = false;

        /// <summary>
        /// Raised once a tile click resolves: true when the clicked device already is the current
        /// one and nothing was rebuilt, false after bgwLoadCurrent created a new current device. It
        /// is invoked directly, so a handler must be attached before any tile can be clicked.
        /// </summary>
        public event ConnectReturnHandler ConnectReturnStart;

        public delegate void ConnectReturnHandler(bool isSameAsOld);

        /// <summary>
        /// Scratch list btnRefresh_Click uses to hold tiles while flpUSB is emptied.
        /// </summary>
        private List<UCBaseDevice> usBaseDeices = new List<UCBaseDevice>();

        /// <summary>
        /// Set by LoadDevice; when false the Wi-Fi, receive, UDP and history loaders return at
        /// once, btnAdd is disabled and USBForm opens in its non-Wi-Fi mode.
        /// </summary>
        private bool isSupportWifiConnect = false;

        /// <summary>
        /// Driver installer started by LoadDriver; kept so a previous handle can be disposed before
        /// a new installer replaces it.
        /// </summary>
        private Process process;

        /// <summary>
        /// Tile whose click started bgwLoadCurrent; its loading indicator is hidden again in
        /// bgwLoadCurrent_RunWorkerCompleted.
        /// </summary>
        private UCBaseDevice uc;

        public UCWelcome()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets the host tell whether a device switch is still running before it acts.
        /// </summary>
        public bool isLoadCurrent()
        {
            return bgwLoadCurrent.IsBusy;
        }

        /// <summary>
        /// Reruns only the USB scan; the device dictionary and existing tiles are left as they are,
        /// and Wi-Fi-only mode is switched off.
        /// </summary>
        public void AddDevice()
        {
            isOnlyWifiConnect = false;
            // The Home button is offered only when there is a current device to return to.
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                btnMain.Visible = false;
            }
            else
            {
                btnMain.Visible = true;
            }
            LoadUSB();
        }

        /// <summary>
        /// Full rescan, to be called on the UI thread since it touches controls directly. The
        /// dictionary is made non-null here before any worker starts, because the ProgressChanged
        /// handlers call ContainsKey and Add on it without creating it.
        /// </summary>
        public void LoadDevice(bool isOnlyWifi, bool isSupportWifi)
        {
            isSupportWifiConnect = isSupportWifi;
            isOnlyWifiConnect = isOnlyWifi;
            // Row 2 holds plSearch with the spinner; 82 shows it, and AddDevice or an empty result
            // collapses it to 0.
            flpUSB.Controls.Clear();
            tlpDevices.RowStyles[2].Height = 82;
            this.lpLoad.Start();
            try
            {
                // The dictionary lives on the Common singleton and is cleared rather than replaced
                // when it exists, so other holders of the same instance see the reset.
                if (SingletonProvider<Common>.Instance.Devices == null)
                {
                    SingletonProvider<Common>.Instance.Devices = new Dictionary<string, Telrilin.DesktopManager.Framework.Domain.Device>();
                }
                else
                {
                    SingletonProvider<Common>.Instance.Devices.Clear();
                }
            }
            catch (Exception e)
            {
            }
            if (isSupportWifiConnect)
            {
                btnAdd.Enabled = true;
            }
            else
            {
                btnAdd.Enabled = false;
            }
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                btnMain.Visible = false;
            }
            else
            {
                btnMain.Visible = true;
            }
            // Start order: stored IPs first, then USB unless Wi-Fi-only, then the Wi-Fi loaders,
            // which all return at once when Wi-Fi is unsupported; LoadBluetooth has no such check.
            ConnectIPHistory();
            if (!isOnlyWifiConnect)
            {
                LoadUSB();
            }
            LoadWifi();
            LoadRecv();
            LoadUDPSender();
            LoadBluetooth();
        }


        /// <summary>
        /// The IsBusy check matters because RunWorkerAsync throws InvalidOperationException on a
        /// worker that is already running.
        /// </summary>
        private void LoadWifi() 
        {
            if (!isSupportWifiConnect)
            {
                return;
            }
            if (bgwWifiLoad.IsBusy)
            {
                return;
            }
            this.bgwWifiLoad.RunWorkerAsync();
        }

        private void bgwWifiLoad_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread and turns a reported BaseDevice into a tile.
        /// </summary>
        private void bgwWifiLoad_ProgressChanged(object sender,ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                AddDevice((BaseDevice)e.UserState);
            }
        }

        /// <summary>
        /// Skips the start when a USB scan is still running, since RunWorkerAsync would throw on a
        /// busy worker.
        /// </summary>
        private void LoadUSB()
        {
            if (bgwUSBLoad.IsBusy)
            {
                return;
            }
            this.bgwUSBLoad.RunWorkerAsync();
        }

        /// <summary>
        /// The dictionary sent as UserState comes from a fresh GetAllDevices call after a
        /// successful connect, not from the one ConnectToDeviceByUSB inspected.
        /// </summary>
        private void bgwUSBLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            if(ConnectToDeviceByUSB()) 
            {
                bgwUSBLoad.ReportProgress(1, DeviceUtil.GetAllDevices());
            }
        }

        /// <summary>
        /// Returns true at once when GetAllDevices already lists a device. Otherwise it escalates
        /// step by step: read the USB driver infos, check again, let CheckDriver inspect drivers,
        /// check again, download and run the driver CheckDriver named, then check a final time.
        /// Cancellation is tested between the slow steps so a tile click or refresh can end the
        /// scan early with false.
        /// </summary>
        private bool ConnectToDeviceByUSB()
        {
            Dictionary<string, Device> devices = DeviceUtil.GetAllDevices();
            bool isSucc = true;
            // Example: a phone plugged in with no driver; GetAllDevices is empty, one driver info
            // is found, the second check is still empty, CheckDriver returns true with
            // successDriver filled, the third check is empty, LoadDriver installs, and the final
            // check finds one device, so the result is true.
            if (devices == null || devices.Count == 0)
            {
                isSucc = false;
                //find hardware id
                //check driver file
                if (bgwUSBLoad.CancellationPending)
                {
                    return false;
                }
                DriverInfo[] driverDownInfos = DriverInfo.GetUSBDeviceDriverInfosByApi();

                // No entries means there is no USB hardware to install for, and the method reports
                // false.
                int usbCount = driverDownInfos.Length;

                if (bgwUSBLoad.CancellationPending)
                {
                    return false;
                }
                if (usbCount > 0)
                {
                    devices = DeviceUtil.GetAllDevices();
                    if (devices != null && devices.Count > 0)
                    {
                        isSucc = true;
                    }
                    else
                    {
                        string successDriver = null;
                        // successDriver is filled through the ref argument and becomes the
                        // comma-separated download list LoadDriver works through.
                        if (DeviceUtil.CheckDriver(ref successDriver, driverDownInfos))
                        {
                            if (bgwUSBLoad.CancellationPending)
                            {
                                return false;
                            }
                            devices = DeviceUtil.GetAllDevices();
                            if (devices != null && devices.Count > 0)
                            {
                                isSucc = true;
                            }
                            else
                            {
                                // true is passed through to DeviceUtil.SetupDriver as its replace
                                // flag.
                                LoadDriver(successDriver, true);

                                if (bgwUSBLoad.CancellationPending)
                                {
                                    return false;
                                }
                                devices = DeviceUtil.GetAllDevices();
                                if (devices != null && devices.Count > 0)
                                {
                                    isSucc = true;
                                }

                            }
                        }
                    }
                }
                else
                {
                    isSucc = false;
                }
            }

            return isSucc;
        }

        /// <summary>
        /// Works through a comma-separated list of download locations inside a new temp folder. An
        /// entry not ending in .zip is downloaded as driver plus its own extension and started, and
        /// the loop stops after the first such download that succeeds; a failed download moves on
        /// to the next entry. Only .zip entries reach DeviceUtil.SetupDriver. The temp folder is
        /// deleted at the end.
        /// </summary>
        private void LoadDriver(string driverDownInfos, bool isReplace)
        {
            // GetRandomFileName gives a fresh folder name per call, so leftovers from an earlier
            // run are not reused.
            string driverDic = Path.GetTempPath() + "adm_tmp_" + Path.GetRandomFileName();
            try
            {
                if (!Directory.Exists(driverDic))
                {
                    Directory.CreateDirectory(driverDic);
                }
            }
            catch (Exception e)
            {
                // Falls back to the working directory when the temp folder can't be created; the
                // cleanup at the end skips deleting it.
                driverDic = ".\\";
            }
            string driverZipFile = driverDic + "\\driver.zip";
            try
            {
                string[] fArr = driverDownInfos.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < fArr.Length; i++)
                {
                    if (!fArr[i].EndsWith(".zip"))
                    {
                        // Keeps the remote extension, e.g. path/setup.exe gives driver.exe, so
                        // Process.Start opens it with the matching handler; an entry with no dot
                        // makes Substring throw and the catch moves to the next entry.
                        string suffixName = fArr[i].Substring(fArr[i].LastIndexOf('.'));

                        string exePath = driverDic + "\\driver" + suffixName;
                        try
                        {
                            WebClient wc = new WebClient();
                            wc.DownloadFile(fArr[i], exePath);
                            wc.Dispose();

                            if (process != null)
                            {
                                process.Dispose();
                            }
                            // While a help dialog is open the installer is not started, but the
                            // download still counts as done and the loop breaks.
                            if (!isExistedDialog)
                            {
                              process= Process.Start(exePath);
                              ConnectConstant.HandleRunningInstance(process);
                              // -1 waits without timeout, so the USB worker stays blocked until
                              // the installer exits.
                              process.WaitForExit(-1);
                              process = null;
                            }
                            break;
                        }
                        catch (Exception e)
                        {
                            process = null;
                            continue;
                        }
                    }
                    // Reached only for .zip entries, because a non-zip entry either breaks or
                    // continues above.
                    DeviceUtil.SetupDriver(bgwUSBLoad, driverDic, fArr[i], driverZipFile, isReplace);
                }
            }
            catch (Exception e) //download zip driver
            {
            }
            try
            {
                // Deletes the folder recursively, with everything downloaded into it; the
                // working-directory fallback is never deleted.
                if (driverDic != ".\\") Directory.Delete(driverDic, true);
            }
            catch
            {
            }


        }

        /// <summary>
        /// Code 1 carries the device dictionary from bgwUSBLoad_DoWork. Each serial number not yet
        /// in the shared dictionary becomes a USB tile and is recorded there, so repeat reports or
        /// devices found another way are not listed twice. The tile name falls back to the serial
        /// number when the device name is empty.
        /// </summary>
        private void bgwUSBLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1 && e.UserState != null)
            {
                try
                {
                    Dictionary<string, Device> devices = (Dictionary<string, Device>)e.UserState;
                    if (devices != null && devices.Count > 0)
                    {
                        int key = 0;
                        foreach (KeyValuePair<string,Device> kv in devices)
                        {
                            if (!SingletonProvider<Common>.Instance.Devices.ContainsKey(kv.Key))
                            {
                                Device d = kv.Value;

                                BaseDevice bd = new BaseDevice(d.Status);
                                bd.Address = d.SerialNumber;
                                bd.OsVersion = d.OsVersion;
                                if (string.IsNullOrEmpty(d.DeviceName))
                                {
                                    bd.DeviceName = d.SerialNumber;
                                }
                                else
                                {
                                    bd.DeviceName = d.DeviceName;
                                }
                                bd.Type = BaseDevice.USB;
                                AddDevice(bd);
                                // The key is the serial number, the same value used as the tile
                                // Address; Dictionary.Add throws on an existing key, which is why
                                // ContainsKey is checked first.
                                SingletonProvider<Common>.Instance.Devices.Add(bd.Address, d);
                                key++;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                int exeIndex = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Rebuilds tiles from the dictionary when the panel is empty; if no device was found at
        /// all, hides the spinner and opens the USB help dialog through lblUnknown_Click.
        /// </summary>
        private void bgwUSBLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadDataWhenNoControl();
            if (SingletonProvider<Common>.Instance.Devices == null || SingletonProvider<Common>.Instance.Devices.Count == 0)
            {
                try
                {
                    tlpDevices.RowStyles[2].Height = 0;
                    this.lpLoad.Stop();
                }
                catch
                {
                }
                // null arguments are passed because the handler does not read sender or e.
                lblUnknown_Click(null, null);
            }
        }

        /// <summary>
        /// Cancels the discovery workers first so scanning stops alongside the switch;
        /// bgwLoadHistory and bgwDirectConnect are not among them. If the click matches the current
        /// device by serial number and that device already has a DeviceId, only the connection type
        /// is updated and ConnectReturnStart(true) is raised. Otherwise the tile shows its loading
        /// state and bgwLoadCurrent builds the device. Clicks while a switch is running are
        /// ignored.
        /// </summary>
        private void device_BaseDevice_Click(UCBaseDevice uc, Telrilin.DesktopManager.Framework.Domain.BaseDevice s)
        {
            try
            {
                bgwBluetooth.CancelAsync();
                bgwWifiLoad.CancelAsync();
                bgwUSBLoad.CancelAsync();
                bgwUDP.CancelAsync();
                bgwRecv.CancelAsync();
            }
            catch
            {

            }
            this.uc = uc;
            if (!this.bgwLoadCurrent.IsBusy)
            {
                if (SingletonProvider<Common>.Instance.CurrentDevice != null && (s.Address.Equals(SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber)
                    && !string.IsNullOrEmpty(SingletonProvider<Common>.Instance.CurrentDevice.DeviceId)))
                {
                    SingletonProvider<Common>.Instance.CurrentDevice.Type = s.Type;
                    // Any type that is neither WIFI nor USB, such as the Bluetooth tiles whose
                    // Type is set to 2, maps to CONNTYPE_BLUETOOTH.
                    if (SingletonProvider<Common>.Instance.CurrentDevice.Type == BaseDevice.WIFI)
                    {
                        SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_WIFI;
                    }
                    else if (SingletonProvider<Common>.Instance.CurrentDevice.Type == BaseDevice.USB)
                    {
                        SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_USB;
                    }
                    else
                    {
                        SingletonProvider<Common>.Instance.ConnType = Common.CONNTYPE_BLUETOOTH;
                    }
                    this.ConnectReturnStart.Invoke(true);
                    return;
                }
                uc.SetLoadVisiable(true);
                this.bgwLoadCurrent.RunWorkerAsync(s);
            }
        }

        /// <summary>
        /// Builds a new current device from the clicked tile's address, OS version and type.
        /// Reporting 9 before the Device constructor and 10 after it makes connectTimer run only
        /// while the constructor executes, and each timer tick kills the adb service. When the
        /// result is null the old device and connection type are put back under the same timer
        /// bracket. Exceptions are swallowed, so the completion handler decides by CurrentDevice
        /// alone.
        /// </summary>
        private void bgwLoadCurrent_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Device oldDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                string oldType = SingletonProvider<Common>.Instance.ConnType;
                BaseDevice device = (BaseDevice)e.Argument;
                // Resets the tick counter so connectTimer_Tick stops after four new ticks.
                iter = 0;
                bgwLoadCurrent.ReportProgress(9);
                SingletonProvider<Common>.Instance.CurrentDevice = new Device(device.Address,
                  device.Address, Device.DEVICE_TYPE_ANDROID, device.OsVersion, device.Type);
                bgwLoadCurrent.ReportProgress(10);
                if (SingletonProvider<Common>.Instance.CurrentDevice == null)
                {
                    SingletonProvider<Common>.Instance.ConnType = oldType;
                    iter = 0;
                    bgwLoadCurrent.ReportProgress(9);
                    SingletonProvider<Common>.Instance.CurrentDevice = oldDevice;
                    bgwLoadCurrent.ReportProgress(10);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread, where the WinForms Timer must be started and stopped.
        /// </summary>
        private void bgwLoadCurrent_ProgressChanged(object sender,ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 9)
                {
                    this.connectTimer.Start();
                }
                else if (e.ProgressPercentage == 10)
                {
                    this.connectTimer.Stop();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops the timer in case progress 10 was never reported because an exception cut the work
        /// short. A non-null current device leads to ConnectReturnStart(false); otherwise
        /// HowConnectToPhoneForm is shown modally.
        /// </summary>
        private void bgwLoadCurrent_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.connectTimer.Stop();
            }
            catch
            {
            }
            if (SingletonProvider<Common>.Instance.CurrentDevice != null)
            {
                this.uc.SetLoadVisiable(false);
                this.ConnectReturnStart.Invoke(false);
            }
            else
            {

                this.uc.SetLoadVisiable(false);
                HowConnectToPhoneForm form = new HowConnectToPhoneForm();
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Same cancellation as a tile click, for when the hosting form closes; bgwLoadHistory and
        /// bgwDirectConnect are not cancelled here.
        /// </summary>
        private void ConnectDevices_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                bgwBluetooth.CancelAsync();
                bgwWifiLoad.CancelAsync();
                bgwUSBLoad.CancelAsync();
                bgwUDP.CancelAsync();
                bgwRecv.CancelAsync();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The UDP sweep runs only with Wi-Fi support and only one sweep at a time.
        /// </summary>
        private void LoadUDPSender()
        {
            if (!isSupportWifiConnect)
            {
                return;
            }
            if (!bgwUDP.IsBusy)
            {
                this.bgwUDP.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Uses a WMI query for every IP-enabled network adapter and sweeps the subnet of each
        /// one's first address and mask. This worker only sends; it reads no replies. Cancellation
        /// is checked per adapter here and per address inside SendUDP.
        /// </summary>
        private void bgwUDP_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
                ManagementObjectCollection mobCollect = searcher.Get();
                foreach (ManagementObject val in mobCollect)
                {
                    if (bgwUDP.CancellationPending)
                    {
                        return;
                    }
                    String ip = ((string[])val["IPAddress"])[0];
                    String subnet = ((string[])val["IPSubnet"])[0];

                    SendUDP(ip, subnet);
                }

            }
             catch
            {

            } 
            
        }

        private void SendUDP(String ip, String subnet)
        {
            String[] ip2Array = ip.Split(".".ToCharArray());
            String[] subIpArray = subnet.Split(".".ToCharArray());
            Byte[] ipbyte = new Byte[ip2Array.Length];
            Byte[] subIpbyte = new Byte[ip2Array.Length];
            for (int j = 0; j < ip2Array.Length; j++)
            {
                ipbyte[j] = Convert.ToByte(ip2Array[j]);
                subIpbyte[j] = Convert.ToByte(subIpArray[j]);
            }
            try
            {
                byte[] startIp = new byte[ipbyte.Length];
                byte[] endIp = new byte[ipbyte.Length];
                for (int k = 0; k < ipbyte.Length; k++)
                {
                    startIp[k] = ((byte)((int)ipbyte[k] & (int)subIpbyte[k]));  //net address
                    // ~ on the int also sets the high bits, but the cast back to byte keeps only
                    // the low eight, e.g. 20 | ~255 stays 20.
                    endIp[k] = (byte)((int)ipbyte[k] | ~(int)subIpbyte[k]); //broadcast address
                }
                // Mask of /24 or narrower: only the last octet differs, so hosts run from
                // network+1 to broadcast-1.
                if (startIp[0] == endIp[0] && startIp[1] == endIp[1] && startIp[2] == endIp[2])
                {
                    String remoteIp = startIp[0] + "." + startIp[1] + "." + startIp[2] + ".";
                    for (int j = startIp[3] + 1; j < endIp[3] && !bgwUDP.CancellationPending; j++)
                    {
                        //split the same network
                        String ipaddress = remoteIp + (j);
                        if (!ip.Equals(ipaddress))
                        {
                            UDPByIp(ipaddress);
                        }
                    }
                }
                else if (startIp[0] == endIp[0] && startIp[1] == endIp[1])
                {
                    String remoteIp = startIp[0] + "." + startIp[1] + ".";
                    for (int m = startIp[2]; m <= endIp[2] && !bgwUDP.CancellationPending; m++)
                    {
                        String remoteIp1 = remoteIp + (m) + ".";
                        for (int n = startIp[3] + 1; n < 255 && !bgwUDP.CancellationPending; n++)
                        {
                            String ipaddress = remoteIp1 + (n);
                            if (!ip.Equals(ipaddress))
                            {
                                UDPByIp(ipaddress);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Opens a new UDP socket per address and sends one datagram of the UTF-8 marker text to
        /// devicePort; any failure only closes the socket and the sweep goes on.
        /// </summary>
        private void UDPByIp(String remoteIp)
        {
            Socket socket = null;
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(remoteIp), devicePort);
                byte[] sendmsg = Encoding.UTF8.GetBytes("Mobisynapse");
                socket.SendTo(sendmsg, remoteEP);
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

        private void bgwUDP_ProgressChanged(object sender,ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Unless cancelled, rebuilds tiles when the panel is empty. In Wi-Fi-only mode with no
        /// tiles, no history probe running and an empty dictionary, it sleeps five seconds, hides
        /// the spinner and opens WifiConnectFail modally, wired to the same IP and close callbacks
        /// as elsewhere.
        /// </summary>
        private void bgwUDP_RunWorkerCompleted(object sender,RunWorkerCompletedEventArgs e)
        {
            if (!bgwUDP.CancellationPending)
            {
                LoadDataWhenNoControl();
                if (isOnlyWifiConnect && !bgwLoadHistory.IsBusy && flpUSB.Controls.Count == 0 )
                {
                    if (SingletonProvider<Common>.Instance.Devices == null || SingletonProvider<Common>.Instance.Devices.Count == 0)
                    {
                        System.Threading.Thread.Sleep(5 * 1000);
                        try
                        {
                            tlpDevices.RowStyles[2].Height = 0;
                            this.lpLoad.Stop();
                        }
                        catch
                        {
                        }
                        form = new WifiConnectFail();
                        form.IPAddressReturnStart += new WifiConnectFail.IPAddressReturnHandler(addIP_IPAddressReturnStart);
                        form.CloseFormStart += new WifiConnectFail.CloseFromHandler(from_CloseFormStart);
                        form.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// The listener starts only with Wi-Fi support and only one instance at a time.
        /// </summary>
        private void LoadRecv()
        {
            if (!isSupportWifiConnect)
            {
                return;
            }
            if (!bgwRecv.IsBusy)
            {
                this.bgwRecv.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Each pass binds a new listening socket on revDevicePort, polls in one-second steps so
        /// cancellation is noticed, accepts one connection, does a single receive of up to 4096
        /// bytes and closes both sockets. A message made of the marker, the password and a colon,
        /// followed by name:version, from an IP not yet in the dictionary becomes a Wi-Fi device.
        /// On any exception the listener is closed and the loop binds again.
        /// </summary>
        private void bgwRecv_DoWork(object sender, DoWorkEventArgs e)
        {
            Socket mySocket = null;
            while (!bgwRecv.CancellationPending)
            {
                try
                {
                    mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                   IPEndPoint localipe = new IPEndPoint(IPAddress.Any, revDevicePort);
                    mySocket.Bind(localipe);

                    mySocket.Listen(10);

                    mySocket.ReceiveTimeout = 1000;
                    // Poll takes microseconds, so 1000 ms times 1000 waits one second per check.
                    while (!mySocket.Poll(mySocket.ReceiveTimeout * 1000, SelectMode.SelectRead))
                    {
                        if (bgwRecv.CancellationPending)
                        {
                            mySocket.Close();
                            return;
                        }
                    }
                    Socket clientSocket = mySocket.Accept();

                    byte[] rec = new byte[4096];
                    EndPoint ipEP = clientSocket.RemoteEndPoint;
                    int length = clientSocket.Receive(rec);
                    string str = Encoding.ASCII.GetString(rec, 0, length);
                   String ipaddress = ((IPEndPoint)ipEP).Address.ToString();
                    string password = "";
                    if (Telrilin.DesktopManager.Framework.Setting.Settings.IsCheckSecurityCode)
                    {
                        password = Telrilin.DesktopManager.Framework.Setting.Settings.WifiPassword;
                        password = password == null ? "" : password;
                    }
                    // With security-code checking on, the configured Wi-Fi password is part of the
                    // expected prefix, so a device sending another code does not match; with it
                    // off, or a null password, the prefix is the marker plus a colon.
                    string sameOldWifi = "Mobisynapse" + password + ":";
                    int wifiLength = sameOldWifi.Length;
                    // Example: with password 42, a message of marker + "42:Phone:11" gives
                    // DeviceName Phone and OsVersion 11, and the Address is the sender's IP.
                    if (str.StartsWith(sameOldWifi) && !SingletonProvider<Common>.Instance.Devices.ContainsKey(ipaddress))
                    {
                        Telrilin.DesktopManager.Framework.Domain.BaseDevice bd = new BaseDevice(BaseDevice.USB);
                        bd.Address = ipaddress;
                        String rec_mess = str.Substring(wifiLength);
                        bd.DeviceName = rec_mess.Substring(0, rec_mess.IndexOf(':'));
                        bd.OsVersion = rec_mess.Substring(rec_mess.IndexOf(':') + 1);
                        bd.Type = BaseDevice.WIFI;
                        Telrilin.DesktopManager.Framework.Domain.Device device = new Device(bd.Address, bd.DeviceName, bd.Address,  Device.DEVICE_TYPE_ANDROID, bd.OsVersion, bd.Type);
                        // Recorded before reporting, so a later message from the same IP fails the
                        // ContainsKey test above.
                        SingletonProvider<Common>.Instance.Devices.Add(bd.Address, device);
                        bgwRecv.ReportProgress(0, bd);
                    }
                     clientSocket.Close();
                     mySocket.Close();
                }
                catch
                {
                    try
                    {
                        if (mySocket != null)
                        {
                            mySocket.Close();
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        private void bgwRecv_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                AddDevice((BaseDevice)e.UserState);                
            }
        }

        /// <summary>
        /// Collapses the spinner row and adds a tile whose click goes to device_BaseDevice_Click. A
        /// Wi-Fi tile disables btnAdd, so no more IPs can be entered by hand. The dictionary is not
        /// touched here; callers record devices themselves.
        /// </summary>
        private void AddDevice(BaseDevice device)
        {
            try
            {
                tlpDevices.RowStyles[2].Height = 0;
                this.lpLoad.Stop();
            }
            catch
            {

            }
            try
            {
                UCBaseDevice ubd = new UCBaseDevice(1, device);
                ubd.BaseDevice_Click += new UCBaseDevice.BaseDeviceGetHander(device_BaseDevice_Click);
                flpUSB.Controls.Add(ubd);
                if (device.Type == BaseDevice.WIFI)
                {
                    btnAdd.Enabled = false;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unlike the Wi-Fi loaders, this one has no isSupportWifiConnect check.
        /// </summary>
        private void LoadBluetooth()
        {
            if (!bgwBluetooth.IsBusy)
            {
                this.bgwBluetooth.RunWorkerAsync();
            }
        }
        /// <summary>
        /// When enabled, loops until cancelled: it waits 100 ms while no radio is present,
        /// otherwise sets the radio connectable and reports every device DiscoverDevices returns.
        /// Any exception ends the worker.
        /// </summary>
        private void bgwBluetooth_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (isNeedBlueTooth)
                {
                    while (!bgwBluetooth.CancellationPending)
                    {
                        BluetoothRadio radio = BluetoothRadio.PrimaryRadio;
                        if (radio == null)
                        {
                            Thread.Sleep(100);
                        }
                        else
                        {
                            radio.Mode = RadioMode.Connectable;
                            BluetoothClient cli = new BluetoothClient();
                            BluetoothDeviceInfo[] dev = cli.DiscoverDevices();
                            foreach (BluetoothDeviceInfo d in dev)
                            {
                                this.bgwBluetooth.ReportProgress(0, d);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
            }
        }

        /// <summary>
        /// A Bluetooth device is keyed by its 64-bit address written as a decimal string, the same
        /// value used as the tile Address, and is added only once. Type is set to 2 directly.
        /// </summary>
        private void bgwBluetooth_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                BluetoothDeviceInfo d = (BluetoothDeviceInfo)e.UserState;
                if (!SingletonProvider<Common>.Instance.Devices.ContainsKey(d.DeviceAddress.ToInt64().ToString()))
                {
                    BaseDevice bd = new BaseDevice(BaseDevice.USB);
                    bd.DeviceName = d.DeviceName;
                    bd.Address = d.DeviceAddress.ToInt64().ToString();
                    bd.Type = 2;
                    SingletonProvider<Common>.Instance.Devices.Add(bd.Address, new Device(bd.Address, bd.Address, Device.DEVICE_TYPE_ANDROID, "", bd.Type));
                    AddDevice(bd);
                }
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
            }
        }
        /// <summary>
        /// Shows the spinner, cancels the discovery workers except bgwRecv, then restarts every
        /// loader. CancelAsync only sets a flag the worker must check, so workers can still be busy
        /// right after it; in that case the dictionary is kept, otherwise it is cleared so every
        /// device is found again.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            flpUSB.Controls.Clear();
            tlpDevices.RowStyles[2].Height = 82;
            this.lpLoad.Start();
            try
            {
                bgwBluetooth.CancelAsync();
                bgwWifiLoad.CancelAsync();
                bgwUSBLoad.CancelAsync();
                bgwUDP.CancelAsync();
            }
            catch
            {

            }
            usBaseDeices.Clear();
            foreach (Control c in flpUSB.Controls)
            {
                usBaseDeices.Add((UCBaseDevice)c);
            }
            flpUSB.Controls.Clear();
            if (bgwUDP.IsBusy || bgwRecv.IsBusy || bgwUSBLoad.IsBusy || bgwWifiLoad.IsBusy)
            {
                foreach (UCBaseDevice item in usBaseDeices)
                {
                    flpUSB.Controls.Add(item);
                }
            }
            else
            {
                SingletonProvider<Common>.Instance.Devices.Clear();
            }
            ConnectIPHistory();
            LoadUSB();
            LoadWifi();
            LoadRecv();
            LoadUDPSender();
            LoadBluetooth();
        }

        /// <summary>
        /// Opens AddIP modally; the entered address arrives through addIP_IPAddressReturnStart.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddIP form = new AddIP();
                form.IPAddressReturnStart += new AddIP.IPAddressReturnHandler(addIP_IPAddressReturnStart);
                form.ShowDialog();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shared callback for AddIP and WifiConnectFail. A non-empty address replaces the pending
        /// list with that one entry and starts bgwDirectConnect when idle; any call resets
        /// isExistedDialog.
        /// </summary>
        void addIP_IPAddressReturnStart(string address)
        {
            try
            {
                isExistedDialog = false;
                if (!string.IsNullOrEmpty(address))
                {
                    try
                    {
                        if (ipAddresses == null)
                        {
                            ipAddresses = new List<string>();
                        }
                        else
                        {
                            ipAddresses.Clear();
                        }
                    }
                    catch
                    {

                    }
                    ipAddresses.Add(address);
                    if (!bgwDirectConnect.IsBusy)
                    {
                        bgwDirectConnect.RunWorkerAsync();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set by bgwVersion_DoWork through PCUpdater.VerifyVersion; true means an update is
        /// available and the version label becomes clickable.
        /// </summary>
        private bool isUpdater=false;
        /// <summary>
        /// The arrow cursor stays until the check shows an update.
        /// </summary>
        private void LoadVersion()
        {
            if (bgwVersion.IsBusy)
            {
                return;
            }
            lblServerVersion.Cursor = Cursors.Arrow;
            this.bgwVersion.RunWorkerAsync();
        }

        /// <summary>
        /// The returned text becomes lblServerVersion's text on completion.
        /// </summary>
        private void bgwVersion_DoWork(object sender, DoWorkEventArgs e)
        {
            isUpdater = false;
            String versionInfo = PCUpdater.VerifyVersion(ref isUpdater);
            e.Result = versionInfo;
        }

        /// <summary>
        /// Runs on the UI thread; when an update is found the label gets the hand cursor and the
        /// click handler that offers the update.
        /// </summary>
        private void bgwVersion_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (isUpdater)
            {
                lblServerVersion.Cursor = Cursors.Hand;
                lblServerVersion.Click += new EventHandler(lblServerVersion_Click);
            }
            
            lblServerVersion.Text = e.Result.ToString();
        }

       

        /// <summary>
        /// Asks before calling PCUpdater.Update and checks isUpdater again.
        /// </summary>
        private void lblServerVersion_Click(object sender, EventArgs e)
        {
            if (isUpdater)
            {
                if (MessageBox.Show("Would you like to update to the latest version now?", "Mobisynapse update", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    PCUpdater.Update();
                }              
            }
        }

        /// <summary>
        /// Opens USBForm modally unless a dialog is already open; its constructor flag follows
        /// isSupportWifiConnect. Its three callbacks return a device, switch to Wi-Fi help or
        /// close.
        /// </summary>
        private void lblUnknown_Click(object sender, EventArgs e)
        {
            if (!isExistedDialog)
            {
                isExistedDialog = true;
                USBForm form = null;
                if (isSupportWifiConnect)
                {
                    form = new USBForm(true);
                }
                else
                {
                    form = new USBForm(false);
                }
                form.ReturnDeviceStart += new USBForm.ReturnDeviceHandler(from_ReturnDeviceStart);
                form.OpenWifiStart += new USBForm.OpenWifiHandler(from_OpenWifiStart);
                form.CloseFormStart += new USBForm.CloseHandler(from_CloseFormStart);
                form.ShowDialog();
            }

        }

        /// <summary>
        /// Closing any help dialog allows the next one to open.
        /// </summary>
        private void from_CloseFormStart()
        {
            isExistedDialog = false;
        }

        /// <summary>
        /// USBForm returned a device: same mapping to a USB BaseDevice as in
        /// bgwUSBLoad_ProgressChanged, but without the dictionary check.
        /// </summary>
        private void from_ReturnDeviceStart(Device device)
        {
            isExistedDialog = false;
            BaseDevice bd = new BaseDevice(device.Status);
            bd.Address = device.SerialNumber;
            bd.OsVersion = device.OsVersion;
            if (string.IsNullOrEmpty(device.DeviceName))
            {
                bd.DeviceName = device.SerialNumber;
            }
            else
            {
                bd.DeviceName = device.DeviceName;
            }
            bd.Type = BaseDevice.USB;
            AddDevice(bd);
        }

        /// <summary>
        /// USBForm asked for Wi-Fi help: isExistedDialog stays true while WifiConnectFail is open
        /// modally.
        /// </summary>
        private void from_OpenWifiStart()
        {
            isExistedDialog = true;
            form = new WifiConnectFail();
            form.IPAddressReturnStart += new WifiConnectFail.IPAddressReturnHandler(addIP_IPAddressReturnStart);
            form.CloseFormStart += new WifiConnectFail.CloseFromHandler(from_CloseFormStart);
            form.ShowDialog();
        }

        public event MainHander To_Main_Click;

        public delegate void MainHander();
        
        /// <summary>
        /// Raises To_Main_Click directly, so a handler must be attached before the Home button is
        /// shown.
        /// </summary>
        private void btnMain_Click(object sender, EventArgs e)
        {
            this.To_Main_Click.Invoke();
        }

        /// <summary>
        /// The version check starts as soon as the control loads.
        /// </summary>
        private void UCWelcome_Load(object sender, EventArgs e)
        {
            LoadVersion();
        }

        //wifi timer

        private int iter = 0;

        /// <summary>
        /// InitializeComponent sets a 10000 ms interval, so each tick comes about ten seconds apart
        /// and kills the adb service; on the fourth tick the timer stops itself, giving at most
        /// four kills in about 40 seconds. bgwLoadCurrent_DoWork resets iter before each start.
        /// </summary>
        private void connectTimer_Tick(object sender, EventArgs e)
        {
            iter++;
            DeviceService.KillAdbService();
            if (iter == 4)
            {
                System.Windows.Forms.Timer tm = (System.Windows.Forms.Timer)sender;
                tm.Stop();

            }
        }

        /// <summary>
        /// Pending manually entered IPs; bgwDirectConnect takes entries from the end.
        /// </summary>
        List<string> ipAddresses = new List<string>();

        /// <summary>
        /// Takes the last pending IP and probes it with ConnDeviceByIp. Connected and passing
        /// VerifySecurityCode reports 2 with a BaseDevice parsed from name:version[:password];
        /// failing the check reports 1; no connection reports 0. Example: Phone:11:abc gives
        /// DeviceName Phone, OsVersion 11, WifiPassword abc. Loops while entries remain and no
        /// cancellation is pending.
        /// </summary>
        private void bgwDirectConnect_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                try
                {
                    if (ipAddresses != null && ipAddresses.Count > 0)
                    {
                        string ip = ipAddresses[ipAddresses.Count - 1];
                        ipAddresses.Remove(ip);
                        bool isTrue = false;
                        String deviceInfo = WifiNetworkConn.ConnDeviceByIp(bgwDirectConnect, ip,ref isTrue);
                        if (isTrue)
                        {
                            bool flag = WifiNetworkConn.VerifySecurityCode(ip);
                            if (!flag)
                            {
                                bgwDirectConnect.ReportProgress(1, ip);
                            }
                            else
                            {
                                BaseDevice d = new BaseDevice(BaseDevice.USB);
                                String[] s = (deviceInfo.Split(new char[] { ':' }));
                                d.Address = ip;
                                d.DeviceName = s[0];
                                d.OsVersion = s[1];
                                if (s.Length > 2)
                                {
                                    d.WifiPassword = s[2];
                                }
                                d.Type = BaseDevice.WIFI;
                                bgwDirectConnect.ReportProgress(2, d);
                            }
                        }
                        else
                        {
                            bgwDirectConnect.ReportProgress(0, ip);
                        }
                    }
                }
                catch
                {
                }
            } while (ipAddresses != null && ipAddresses.Count > 0 && !bgwDirectConnect.CancellationPending);
        }

        /// <summary>
        /// Unlike the history path, the device is not written to the dictionary here, only shown as
        /// a tile.
        /// </summary>
        private void bgwDirectConnect_ProgressChanged(object sender,ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 2)
            {
                BaseDevice bn = (BaseDevice)e.UserState;

                AddDevice(bn);
            }
            if (e.ProgressPercentage == 1)
            {
                MessageBox.Show(ERROR_SECURITY);
                return;
            }
            if (e.ProgressPercentage == 0)
            {
                MessageBox.Show(ERROR_ESTABLISH);
                return;
            }
        }

        private void bgwDirectConnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Stored IPs waiting for bgwLoadHistory, filled in reverse so that taking from the end
        /// probes them in stored order.
        /// </summary>
        List<string> ipHistory = new List<string>();
        private void ConnectIPHistory()
        {
            if (!isSupportWifiConnect)
            {
                return;
            }
            try
            {
                string str = Telrilin.DesktopManager.Framework.Setting.Settings.WifiIPAddress;
                if (str.Length > 4)
                {
                    string[] str1 = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = str1.Length - 1; i >= 0; i--)
                    {
                        ipHistory.Add(str1[i]);
                    }
                }
                if (!bgwLoadHistory.IsBusy)
                {
                    bgwLoadHistory.RunWorkerAsync();
                }                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same probing as bgwDirectConnect, but failures are silent, IPs already in the dictionary
        /// are skipped, and each found device is recorded in the dictionary before it is reported.
        /// </summary>
        private void bgwLoadHistory_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                try
                {
                    if (ipHistory != null && ipHistory.Count > 0)
                    {
                        string ip = ipHistory[ipHistory.Count - 1];
                        ipHistory.Remove(ip);
                        bool isTrue = false;
                        String deviceInfo = WifiNetworkConn.ConnDeviceByIp(bgwLoadHistory, ip,ref isTrue);
                        if (isTrue)
                        {

                            bool flag = WifiNetworkConn.VerifySecurityCode(ip);
                            if (flag && !SingletonProvider<Common>.Instance.Devices.ContainsKey(ip))
                            {
                                Telrilin.DesktopManager.Framework.Domain.BaseDevice d = new BaseDevice(BaseDevice.USB);
                                String[] s = (deviceInfo.Split(new char[] { ':' }));
                                d.Address = ip;
                                d.DeviceName = s[0];
                                d.OsVersion = s[1];
                                if (s.Length > 2)
                                {
                                    d.WifiPassword = s[2];
                                }
                                d.Type = BaseDevice.WIFI;
                                Device device = new Device(d.Address, d.DeviceName, d.Address, Device.DEVICE_TYPE_ANDROID, d.OsVersion, d.Type);
                                SingletonProvider<Common>.Instance.Devices.Add(d.Address, device);
                                bgwLoadHistory.ReportProgress(2, d);
                            }
                        }
                    }
                }
                catch
                {
                }
            } while (ipHistory != null && ipHistory.Count > 0 && !bgwLoadHistory.CancellationPending);
        }

        private void bgwLoadHistory_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 2)
                {
                    BaseDevice bn = (BaseDevice)e.UserState;

                    AddDevice(bn);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds tiles when the panel is empty. In Wi-Fi-only mode with no dialog open, no UDP
        /// sweep running, no tiles and an empty dictionary, it hides the spinner and opens
        /// WifiConnectFail at once.
        /// </summary>
        private void bgwLoadHistory_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadDataWhenNoControl();
            if (isOnlyWifiConnect && !isExistedDialog && !bgwUDP.IsBusy && flpUSB.Controls.Count == 0)
            {
                if (SingletonProvider<Common>.Instance.Devices == null || SingletonProvider<Common>.Instance.Devices.Count == 0)
                {
                    try
                    {
                        tlpDevices.RowStyles[2].Height = 0;
                        this.lpLoad.Stop();
                    }
                    catch
                    {
                    }
                    isExistedDialog = true;
                    form = new WifiConnectFail();
                    form.IPAddressReturnStart += new WifiConnectFail.IPAddressReturnHandler(addIP_IPAddressReturnStart);
                    form.CloseFormStart += new WifiConnectFail.CloseFromHandler(from_CloseFormStart);
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Rebuilds tiles from the dictionary when the panel is empty but devices are known, e.g.
        /// after a refresh emptied the panel while entries were kept. Unlike the USB mapping, each
        /// device keeps its stored Type.
        /// </summary>
        private void LoadDataWhenNoControl()
        {
            if (flpUSB.Controls.Count == 0 && SingletonProvider<Common>.Instance.Devices != null && SingletonProvider<Common>.Instance.Devices.Count > 0)
            {
                foreach (KeyValuePair<string, Device> kv in SingletonProvider<Common>.Instance.Devices)
                {
                    Device d = kv.Value;
                    BaseDevice bd = new BaseDevice(d.Status);
                    bd.Address = d.SerialNumber;
                    bd.OsVersion = d.OsVersion;
                    if (string.IsNullOrEmpty(d.DeviceName))
                    {
                        bd.DeviceName = d.SerialNumber;
                    }
                    else
                    {
                        bd.DeviceName = d.DeviceName;
                    }
                    bd.Type = d.Type;
                    AddDevice(bd);
                }
            }
        }
    }
}
