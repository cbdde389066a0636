using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CSharpWin;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.DeviceManager;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Network.AndroidImpl;
using Telrilin.DesktopManager.Framework.Setting;

namespace Telrilin.DesktopManager.Core
{
    /// <summary>
    /// The dialog shown at start while a phone is looked for and connected. It tries the phones
    /// plugged in over USB; when there is none (or isDirectWifi was set before showing), and Wi-Fi
    /// is allowed, it tries the phones of the Wi-Fi address history, the latest first. The first
    /// phone that comes up becomes the current device and the dialog ends with OK; when none does,
    /// or the user cancels, it ends with Cancel. Afterwards isDirectWifi tells whether the search
    /// went to Wi-Fi because no phone was on USB.
    /// </summary>
    public class LoadDeviceForm : Form
    {
        /// <summary>
        /// True when the phone is to be (or was) looked for over Wi-Fi only: set by the dialog when
        /// adb showed no phone, or by the caller before showing to skip USB.
        /// </summary>
        public bool isDirectWifi = false;

        private readonly bool isSupportWifi;

        private IContainer components = null;
        private LoadingProgress lpLoad;
        private Label lblStatus;
        private Button btnCancel;
        private BackgroundWorker bgwLoad;

        /// <summary>
        /// isSupportWifi: whether the Wi-Fi address history may be tried. The dialog only starts
        /// working once shown, so it may be made on any thread.
        /// </summary>
        public LoadDeviceForm(bool isSupportWifi)
        {
            this.isSupportWifi = isSupportWifi;
            InitializeComponent();
        }

        private void LoadDeviceForm_Shown(object sender, EventArgs e)
        {
            lpLoad.Start();
            if (!bgwLoad.IsBusy)
            {
                bgwLoad.RunWorkerAsync();
            }
        }

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            Common common = SingletonProvider<Common>.Instance;
            if (!isDirectWifi)
            {
                bgwLoad.ReportProgress(0, "Looking for your phone on the USB connection...");
                Dictionary<string, Device> devices = DeviceUtil.GetAllDevices();
                common.Devices = devices;
                foreach (Device device in devices.Values)
                {
                    if (bgwLoad.CancellationPending)
                    {
                        return;
                    }
                    // adb lists a phone that has not allowed this PC yet as offline; it cannot
                    // be brought up.
                    if (device.Status == Constant.STATUS_OFFLINE)
                    {
                        continue;
                    }
                    bgwLoad.ReportProgress(0, "Connecting to " + device.SerialNumber + "...");
                    if (Connect(device.SerialNumber, device.OsVersion, BaseDevice.USB))
                    {
                        return;
                    }
                }
                // Phones on USB that did not come up are left for the device page to show.
                if (devices.Count > 0)
                {
                    return;
                }
                isDirectWifi = true;
            }
            if (!isSupportWifi)
            {
                return;
            }
            string[] history = Settings.WifiIPAddress.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = history.Length - 1; i >= 0; i--)
            {
                if (bgwLoad.CancellationPending)
                {
                    return;
                }
                string ip = history[i];
                bgwLoad.ReportProgress(0, "Looking for your phone on Wi-Fi at " + ip + "...");
                bool isAnswered = false;
                string deviceInfo = WifiNetworkConn.ConnDeviceByIp(bgwLoad, ip, ref isAnswered);
                if (!isAnswered || bgwLoad.CancellationPending || !WifiNetworkConn.VerifySecurityCode(ip))
                {
                    continue;
                }
                // "name:osVersion[:wifiPassword]"
                string[] info = deviceInfo.Split(':');
                string deviceName = info[0];
                string osVersion = info.Length > 1 ? info[1] : "";
                common.Devices[ip] = new Device(ip, deviceName, ip, Device.DEVICE_TYPE_ANDROID, osVersion, BaseDevice.WIFI);
                bgwLoad.ReportProgress(0, "Connecting to " + deviceName + "...");
                if (Connect(ip, osVersion, BaseDevice.WIFI))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Makes the phone current as the device page does; the CurrentDevice setter brings it up
        /// (connection, phone app, device record) and leaves it null when that fails.
        /// </summary>
        private bool Connect(string address, string osVersion, int type)
        {
            SingletonProvider<Common>.Instance.CurrentDevice = new Device(address, address, Device.DEVICE_TYPE_ANDROID, osVersion, type);
            return SingletonProvider<Common>.Instance.CurrentDevice != null;
        }

        private void bgwLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!IsDisposed && e.UserState != null)
            {
                lblStatus.Text = e.UserState.ToString();
            }
        }

        private void bgwLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closed already by Cancel.
            if (IsDisposed || !Visible)
            {
                return;
            }
            lpLoad.Stop();
            this.DialogResult = SingletonProvider<Common>.Instance.CurrentDevice != null ? DialogResult.OK : DialogResult.Cancel;
            this.Close();
        }

        private void LoadDeviceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel or the close box: the search stops at its next step. A phone being brought
            // up at that moment still finishes.
            if (bgwLoad.IsBusy)
            {
                bgwLoad.CancelAsync();
            }
            lpLoad.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BaseColor = System.Drawing.Color.DimGray;
            this.lpLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.lpLoad.Location = new System.Drawing.Point(15, 18);
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new System.Drawing.Size(41, 35);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(65, 18);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(280, 35);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Loading your phone...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // bgwLoad
            // 
            this.bgwLoad.WorkerReportsProgress = true;
            this.bgwLoad.WorkerSupportsCancellation = true;
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoad.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwLoad_ProgressChanged);
            this.bgwLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoad_RunWorkerCompleted);
            // 
            // LoadDeviceForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 105);
            this.Controls.Add(this.lpLoad);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadDeviceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mobisynapse";
            this.Shown += new System.EventHandler(this.LoadDeviceForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoadDeviceForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
