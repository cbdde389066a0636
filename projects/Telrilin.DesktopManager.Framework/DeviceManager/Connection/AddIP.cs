using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Network;

namespace Telrilin.DesktopManager.Framework.DeviceManager.Connection
{
    /// <summary>
    /// Asks for the IP address of a phone on the Wi-Fi network. OK with a valid address closes the
    /// dialog and raises IPAddressReturnStart with it; Cancel closes it without raising anything.
    /// </summary>
    public class AddIP : Form
    {
        public delegate void IPAddressReturnHandler(string address);

        public event IPAddressReturnHandler IPAddressReturnStart;

        private IContainer components = null;
        private Label lblPrompt;
        private TextBox tbIP;
        private Button btnOK;
        private Button btnCancel;

        public AddIP()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string address = tbIP.Text.Trim();
            if (!NetworkConn.IsAvailableIPAddress(address))
            {
                MessageBox.Show("Please type a valid IP address, such as 192.168.1.100.", this.Text);
                tbIP.Focus();
                tbIP.SelectAll();
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            IPAddressReturnHandler handler = this.IPAddressReturnStart;
            if (this.DialogResult == DialogResult.OK && handler != null)
            {
                handler(tbIP.Text.Trim());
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
            this.tbIP = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(15, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(330, 35);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Type the IP address of the phone. The phone must be on the same Wi-Fi network as this PC.";
            // 
            // tbIP
            // 
            this.tbIP.Location = new System.Drawing.Point(15, 55);
            this.tbIP.MaxLength = 15;
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(330, 20);
            this.tbIP.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(169, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // AddIP
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 130);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.tbIP);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddIP";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add a phone by IP address";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
