using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Network;

namespace Telrilin.DesktopManager.Framework.DeviceManager.Connection
{
    /// <summary>
    /// Shown when no phone was found over Wi-Fi. The user may type the phone's IP address and
    /// retry, or close. Exactly one event is raised as the dialog closes: IPAddressReturnStart
    /// with the address after Retry, else CloseFormStart.
    /// </summary>
    public class WifiConnectFail : Form
    {
        public delegate void IPAddressReturnHandler(string ip);

        public delegate void CloseFromHandler();

        public event IPAddressReturnHandler IPAddressReturnStart;

        public event CloseFromHandler CloseFormStart;

        private IContainer components = null;
        private Label lblPrompt;
        private Label lblIP;
        private TextBox tbIP;
        private Button btnRetry;
        private Button btnClose;

        public WifiConnectFail()
        {
            InitializeComponent();
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            string ip = tbIP.Text.Trim();
            if (!NetworkConn.IsAvailableIPAddress(ip))
            {
                MessageBox.Show("Please type a valid IP address, such as 192.168.1.100.", this.Text);
                tbIP.Focus();
                tbIP.SelectAll();
                return;
            }
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (this.DialogResult == DialogResult.Retry)
            {
                IPAddressReturnHandler handler = this.IPAddressReturnStart;
                if (handler != null)
                {
                    handler(tbIP.Text.Trim());
                }
            }
            else
            {
                CloseFromHandler handler = this.CloseFormStart;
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
            this.lblIP = new System.Windows.Forms.Label();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.btnRetry = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(15, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(390, 65);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "No phone was found over Wi-Fi. Make sure the phone and this PC are on the same Wi-Fi network and Mobisynapse is open on the phone. You can also type the phone's IP address and retry.";
            // 
            // lblIP
            // 
            this.lblIP.Location = new System.Drawing.Point(15, 88);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(75, 20);
            this.lblIP.TabIndex = 1;
            this.lblIP.Text = "IP address:";
            this.lblIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbIP
            // 
            this.tbIP.Location = new System.Drawing.Point(95, 88);
            this.tbIP.MaxLength = 15;
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(310, 20);
            this.tbIP.TabIndex = 2;
            // 
            // btnRetry
            // 
            this.btnRetry.Location = new System.Drawing.Point(229, 125);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(85, 27);
            this.btnRetry.TabIndex = 3;
            this.btnRetry.Text = "Retry";
            this.btnRetry.UseVisualStyleBackColor = true;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(320, 125);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 27);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // WifiConnectFail
            // 
            this.AcceptButton = this.btnRetry;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(420, 165);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.tbIP);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WifiConnectFail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wi-Fi connection";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
