using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.DeviceManager.Connection
{
    /// <summary>
    /// Shown when a chosen phone could not be connected: tells how to connect a phone by USB or
    /// by Wi-Fi. OK closes it.
    /// </summary>
    public class HowConnectToPhoneForm : Form
    {
        private const string HOW_TO_CONNECT =
            "To connect by USB:\r\n" +
            "1. Connect the phone to this PC with its USB cable.\r\n" +
            "2. On the phone, turn on USB debugging (Settings > Developer options > USB debugging).\r\n" +
            "3. If the phone asks, allow USB debugging for this computer.\r\n" +
            "\r\n" +
            "To connect by Wi-Fi:\r\n" +
            "1. Put the phone and this PC on the same Wi-Fi network.\r\n" +
            "2. Open Mobisynapse on the phone.\r\n" +
            "3. Click Refresh, or click + and type the phone's IP address.\r\n" +
            "\r\n" +
            "Then choose the phone in the list and click Connect again.";

        private IContainer components = null;
        private Label lblHow;
        private Button btnOK;

        public HowConnectToPhoneForm()
        {
            InitializeComponent();
            lblHow.Text = HOW_TO_CONNECT;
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
            this.lblHow = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHow
            // 
            this.lblHow.Location = new System.Drawing.Point(15, 15);
            this.lblHow.Name = "lblHow";
            this.lblHow.Size = new System.Drawing.Size(470, 200);
            this.lblHow.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(400, 225);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // HowConnectToPhoneForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(500, 265);
            this.Controls.Add(this.lblHow);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HowConnectToPhoneForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "How to connect your phone";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
