using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CSharpWin;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Activation;

namespace Telrilin.DesktopManager.Core
{
    /// <summary>
    /// Asks for the account's e-mail address and password and activates the desktop manager with
    /// them through UserActivation. The dialog ends with OK only when the activation succeeded; a
    /// refusal shows the server's text and leaves the dialog open, Cancel closes it.
    /// </summary>
    public class AccountForm : Form
    {
        private const string NO_EMAIL_PWD = "The e-mail address and the password are required.";
        private const string BAD_EMAIL = "Please type a valid e-mail address, such as name@example.com.";
        private const string ACTIVATE_FAILED = "The activation failed.";
        private const string REFUSED_PREFIX = "Failed:";

        /// <summary>
        /// Something@something.something, with no spaces and a single @.
        /// </summary>
        private static readonly Regex EMAIL_SHAPE = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly string deviceName;
        private readonly string deviceId;
        private readonly string appVersion;

        private IContainer components = null;
        private Label lblPrompt;
        private Label lblEMail;
        private TextBox tbEMail;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblMessage;
        private LoadingProgress lpActivating;
        private Button btnActivate;
        private Button btnCancel;
        private BackgroundWorker bgwActivate;

        /// <summary>
        /// email and pwd fill the fields; deviceName, deviceId and appVersion go with the
        /// activation as the phone's name and id and this program's version.
        /// </summary>
        public AccountForm(string email, string pwd, string deviceName, string deviceId, string appVersion)
        {
            InitializeComponent();
            tbEMail.Text = email;
            tbPassword.Text = pwd;
            this.deviceName = deviceName;
            this.deviceId = deviceId;
            this.appVersion = appVersion;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            string email = tbEMail.Text.Trim();
            string password = tbPassword.Text.Trim();
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                ShowMessage(NO_EMAIL_PWD);
                (string.IsNullOrEmpty(email) ? tbEMail : tbPassword).Focus();
                return;
            }
            if (!EMAIL_SHAPE.IsMatch(email))
            {
                ShowMessage(BAD_EMAIL);
                tbEMail.Focus();
                tbEMail.SelectAll();
                return;
            }
            if (bgwActivate.IsBusy)
            {
                return;
            }
            ShowMessage("");
            SetBusy(true);
            bgwActivate.RunWorkerAsync(new string[] { email, password });
        }

        /// <summary>
        /// A new activation of this machine for the account (isNewUser), online: no credit is
        /// claimed, so only the server's answer can make it succeed. Result is null on success,
        /// else the text to show.
        /// </summary>
        private void bgwActivate_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] account = (string[])e.Argument;
            string message = "";
            if (UserActivation.DoActivate(false, account[0], account[1], true, "", deviceName, deviceId, "", appVersion, ref message))
            {
                e.Result = null;
            }
            else
            {
                message = (message ?? "").Trim();
                if (message.StartsWith(REFUSED_PREFIX))
                {
                    message = message.Substring(REFUSED_PREFIX.Length).Trim();
                }
                e.Result = string.IsNullOrEmpty(message) ? ACTIVATE_FAILED : message;
            }
        }

        private void bgwActivate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closed with Cancel while the activation ran: nothing is left to show.
            if (IsDisposed || !Visible)
            {
                return;
            }
            SetBusy(false);
            if (e.Error != null)
            {
                ShowMessage(ACTIVATE_FAILED + " " + e.Error.Message);
            }
            else if (e.Result != null)
            {
                ShowMessage(e.Result.ToString());
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void SetBusy(bool busy)
        {
            tbEMail.Enabled = !busy;
            tbPassword.Enabled = !busy;
            btnActivate.Enabled = !busy;
            lpActivating.Visible = busy;
            if (busy)
            {
                lpActivating.Start();
            }
            else
            {
                lpActivating.Stop();
            }
        }

        private void ShowMessage(string message)
        {
            lblMessage.Text = message;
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
            this.lblEMail = new System.Windows.Forms.Label();
            this.tbEMail = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lpActivating = new CSharpWin.LoadingProgress();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bgwActivate = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(15, 15);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(370, 35);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Type the e-mail address and the password of your Mobisynapse account to activate the desktop manager.";
            // 
            // lblEMail
            // 
            this.lblEMail.Location = new System.Drawing.Point(15, 63);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(80, 18);
            this.lblEMail.TabIndex = 1;
            this.lblEMail.Text = "E-mail:";
            // 
            // tbEMail
            // 
            this.tbEMail.Location = new System.Drawing.Point(100, 60);
            this.tbEMail.MaxLength = 100;
            this.tbEMail.Name = "tbEMail";
            this.tbEMail.Size = new System.Drawing.Size(285, 20);
            this.tbEMail.TabIndex = 2;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(15, 93);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(80, 18);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(100, 90);
            this.tbPassword.MaxLength = 50;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(285, 20);
            this.tbPassword.TabIndex = 4;
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = System.Drawing.Color.Firebrick;
            this.lblMessage.Location = new System.Drawing.Point(15, 120);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(370, 45);
            this.lblMessage.TabIndex = 5;
            // 
            // lpActivating
            // 
            this.lpActivating.BackColor = System.Drawing.Color.Transparent;
            this.lpActivating.BaseColor = System.Drawing.Color.Gray;
            this.lpActivating.Location = new System.Drawing.Point(15, 170);
            this.lpActivating.Name = "lpActivating";
            this.lpActivating.RingThickness = 1;
            this.lpActivating.RotationSpeed = 10;
            this.lpActivating.Size = new System.Drawing.Size(27, 27);
            this.lpActivating.SpokeNumber = 40;
            this.lpActivating.SpokeThickness = 2;
            this.lpActivating.TabIndex = 6;
            this.lpActivating.Visible = false;
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new System.Drawing.Point(209, 170);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(85, 27);
            this.btnActivate.TabIndex = 7;
            this.btnActivate.Text = "Activate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(300, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // bgwActivate
            // 
            this.bgwActivate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwActivate_DoWork);
            this.bgwActivate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwActivate_RunWorkerCompleted);
            // 
            // AccountForm
            // 
            this.AcceptButton = this.btnActivate;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 210);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblEMail);
            this.Controls.Add(this.tbEMail);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lpActivating);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mobisynapse account activation";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
