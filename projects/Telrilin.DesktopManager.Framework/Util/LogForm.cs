using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Shows one logged error (code, message and where it happened) in a read-only box the user
    /// can copy from. OK closes it.
    /// </summary>
    public class LogForm : Form
    {
        private IContainer components = null;
        private Label lblPrompt;
        private TextBox tbLog;
        private Button btnOK;

        public LogForm(BaseLog log)
        {
            InitializeComponent();
            if (log != null)
            {
                tbLog.Text = "Code: " + log.Code + "\r\n"
                    + "Message: " + log.Msg + "\r\n"
                    + "Where: " + log.Where;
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
            this.tbLog = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(15, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(390, 20);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "An error occurred:";
            // 
            // tbLog
            // 
            this.tbLog.Location = new System.Drawing.Point(15, 40);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLog.Size = new System.Drawing.Size(390, 80);
            this.tbLog.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(320, 130);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // LogForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(420, 170);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.tbLog);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Error";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
