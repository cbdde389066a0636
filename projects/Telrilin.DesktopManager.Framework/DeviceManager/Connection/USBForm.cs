using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.DeviceManager.Connection
{
    /// <summary>
    /// Shown when the device list found no phone: lists the phones that "adb devices" sees on USB,
    /// searching again on Refresh, and hands back the one chosen. When Wi-Fi connecting is
    /// supported it also offers to connect over Wi-Fi instead. Exactly one event is raised as the
    /// dialog closes: ReturnDeviceStart after Connect, OpenWifiStart after Wi-Fi, else
    /// CloseFormStart.
    /// </summary>
    public class USBForm : Form
    {
        public delegate void ReturnDeviceHandler(Device device);

        public delegate void OpenWifiHandler();

        public delegate void CloseHandler();

        public event ReturnDeviceHandler ReturnDeviceStart;

        public event OpenWifiHandler OpenWifiStart;

        public event CloseHandler CloseFormStart;

        private const string PROMPT_USB = "No phone was found. Connect the phone to this PC with its USB cable, turn on USB debugging on the phone (Settings > Developer options > USB debugging), then click Refresh.";
        private const string PROMPT_WIFI = " To connect over the network instead, click Wi-Fi.";

        private List<Device> devices = new List<Device>();

        private Device chosenDevice;

        private bool isOpenWifi = false;

        private IContainer components = null;
        private Label lblPrompt;
        private ListBox lbDevices;
        private Label lblStatus;
        private Button btnRefresh;
        private Button btnWifi;
        private Button btnConnect;
        private Button btnClose;
        private BackgroundWorker bgwSearch;

        /// <param name="isSupportWifi">true shows the Wi-Fi button.</param>
        public USBForm(bool isSupportWifi)
        {
            InitializeComponent();
            btnWifi.Visible = isSupportWifi;
            lblPrompt.Text = isSupportWifi ? PROMPT_USB + PROMPT_WIFI : PROMPT_USB;
        }

        private void USBForm_Load(object sender, EventArgs e)
        {
            Search();
        }

        private void Search()
        {
            if (bgwSearch.IsBusy)
            {
                return;
            }
            btnRefresh.Enabled = false;
            btnConnect.Enabled = false;
            lblStatus.Text = "Searching for phones on USB...";
            bgwSearch.RunWorkerAsync();
        }

        private void bgwSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = DeviceUtil.GetAllDevices();
        }

        private void bgwSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            devices.Clear();
            lbDevices.Items.Clear();
            Dictionary<string, Device> found = e.Error == null ? (Dictionary<string, Device>)e.Result : null;
            if (found != null)
            {
                foreach (KeyValuePair<string, Device> kv in found)
                {
                    Device d = kv.Value;
                    string name = string.IsNullOrEmpty(d.DeviceName) ? d.SerialNumber : d.DeviceName;
                    if (d.Status == 1)
                    {
                        name += " (offline)";
                    }
                    devices.Add(d);
                    lbDevices.Items.Add(name);
                }
            }
            if (devices.Count == 0)
            {
                lblStatus.Text = "No phone found on USB.";
            }
            else
            {
                lblStatus.Text = devices.Count + " phone(s) found. Choose one and click Connect.";
                lbDevices.SelectedIndex = 0;
            }
            btnRefresh.Enabled = true;
        }

        private void lbDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnConnect.Enabled = lbDevices.SelectedIndex >= 0;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (lbDevices.SelectedIndex < 0 || lbDevices.SelectedIndex >= devices.Count)
            {
                return;
            }
            chosenDevice = devices[lbDevices.SelectedIndex];
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lbDevices_DoubleClick(object sender, EventArgs e)
        {
            btnConnect_Click(sender, e);
        }

        private void btnWifi_Click(object sender, EventArgs e)
        {
            isOpenWifi = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (bgwSearch.IsBusy)
            {
                bgwSearch.CancelAsync();
            }
            if (chosenDevice != null)
            {
                ReturnDeviceHandler handler = this.ReturnDeviceStart;
                if (handler != null)
                {
                    handler(chosenDevice);
                }
            }
            else if (isOpenWifi)
            {
                OpenWifiHandler handler = this.OpenWifiStart;
                if (handler != null)
                {
                    handler();
                }
            }
            else
            {
                CloseHandler handler = this.CloseFormStart;
                if (handler != null)
                {
                    handler();
                }
            }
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
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lbDevices = new System.Windows.Forms.ListBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnWifi = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.bgwSearch = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(15, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(440, 60);
            this.lblPrompt.TabIndex = 0;
            // 
            // lbDevices
            // 
            this.lbDevices.IntegralHeight = false;
            this.lbDevices.Location = new System.Drawing.Point(15, 80);
            this.lbDevices.Name = "lbDevices";
            this.lbDevices.Size = new System.Drawing.Size(440, 110);
            this.lbDevices.TabIndex = 1;
            this.lbDevices.SelectedIndexChanged += new System.EventHandler(this.lbDevices_SelectedIndexChanged);
            this.lbDevices.DoubleClick += new System.EventHandler(this.lbDevices_DoubleClick);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(15, 195);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(440, 20);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(15, 225);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(85, 27);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnWifi
            // 
            this.btnWifi.Location = new System.Drawing.Point(106, 225);
            this.btnWifi.Name = "btnWifi";
            this.btnWifi.Size = new System.Drawing.Size(85, 27);
            this.btnWifi.TabIndex = 4;
            this.btnWifi.Text = "Wi-Fi";
            this.btnWifi.UseVisualStyleBackColor = true;
            this.btnWifi.Click += new System.EventHandler(this.btnWifi_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Enabled = false;
            this.btnConnect.Location = new System.Drawing.Point(279, 225);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(85, 27);
            this.btnConnect.TabIndex = 5;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(370, 225);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 27);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // bgwSearch
            // 
            this.bgwSearch.WorkerSupportsCancellation = true;
            this.bgwSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSearch_DoWork);
            this.bgwSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSearch_RunWorkerCompleted);
            // 
            // USBForm
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(470, 265);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lbDevices);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnWifi);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect a phone by USB";
            this.Load += new System.EventHandler(this.USBForm_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
