using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Setting;

namespace TwitterDesktop
{
    /// <summary>
    /// Tweets a text, such as a message from the phone: shows the tweet, editable up to 140
    /// characters with the count left, and the Twitter account it is sent under, kept in the
    /// settings once a tweet is sent.
    /// </summary>
    public class TwitterForm : Form
    {
        private IContainer components = null;
        private TextBox tbTweet;
        private Label lblLeft;
        private Label lblAccount;
        private TextBox tbAccount;
        private Label lblPassword;
        private TextBox tbPassword;
        private Button btnTweet;
        private Button btnClose;

        public TwitterForm()
        {
            InitializeComponent();
            tbAccount.Text = Settings.TwitterUserName;
            tbPassword.Text = Settings.TwitterPassword;
        }

        public void SetMessage(string message)
        {
            tbTweet.Text = message ?? "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void tbTweet_TextChanged(object sender, EventArgs e)
        {
            lblLeft.Text = (tbTweet.MaxLength - tbTweet.TextLength).ToString();
        }

        private void btnTweet_Click(object sender, EventArgs e)
        {
            if (tbAccount.Text.Trim() == "" || tbPassword.Text == "")
            {
                MessageBox.Show(Constant.TWITTER_ACCOUNT, Text);
                return;
            }
            try
            {
                // The text goes in the query string and the account by HTTP sign-in, as
                // UCMessage.sendDirectMessage sends a direct message.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://twitter.com/statuses/update.xml?status=" + Uri.EscapeDataString(tbTweet.Text));
                request.Method = "POST";
                request.Credentials = new NetworkCredential(tbAccount.Text.Trim(), tbPassword.Text);
                request.ContentLength = 0;
                request.ContentType = "application/x-www-form-urlencoded";
                request.GetResponse().Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Response == null ? "Fail to connect to Twitter. Please make sure you have a working internet connection."
                    : "Fail to post the tweet to your Twitter account.", Text);
                return;
            }
            Settings.TwitterUserName = tbAccount.Text.Trim();
            Settings.TwitterPassword = tbPassword.Text;
            MessageBox.Show("1 tweet was posted.", Text);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tbTweet = new System.Windows.Forms.TextBox();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.tbAccount = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnTweet = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbTweet
            // 
            this.tbTweet.Location = new System.Drawing.Point(12, 12);
            this.tbTweet.MaxLength = 140;
            this.tbTweet.Multiline = true;
            this.tbTweet.Name = "tbTweet";
            this.tbTweet.Size = new System.Drawing.Size(360, 90);
            this.tbTweet.TabIndex = 0;
            this.tbTweet.TextChanged += new System.EventHandler(this.tbTweet_TextChanged);
            // 
            // lblAccount, tbAccount, lblPassword, tbPassword
            // 
            this.lblAccount.Location = new System.Drawing.Point(12, 111);
            this.lblAccount.Size = new System.Drawing.Size(60, 18);
            this.lblAccount.Text = "Account:";
            this.tbAccount.Location = new System.Drawing.Point(72, 108);
            this.tbAccount.Name = "tbAccount";
            this.tbAccount.Size = new System.Drawing.Size(120, 20);
            this.tbAccount.TabIndex = 1;
            this.lblPassword.Location = new System.Drawing.Point(200, 111);
            this.lblPassword.Size = new System.Drawing.Size(62, 18);
            this.lblPassword.Text = "Password:";
            this.tbPassword.Location = new System.Drawing.Point(262, 108);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(110, 20);
            this.tbPassword.TabIndex = 2;
            // 
            // lblLeft
            // 
            this.lblLeft.Location = new System.Drawing.Point(12, 142);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(60, 18);
            this.lblLeft.Text = "140";
            // 
            // btnTweet, btnClose
            // 
            this.btnTweet.Location = new System.Drawing.Point(206, 138);
            this.btnTweet.Name = "btnTweet";
            this.btnTweet.Size = new System.Drawing.Size(80, 27);
            this.btnTweet.TabIndex = 3;
            this.btnTweet.Text = "Tweet";
            this.btnTweet.Click += new System.EventHandler(this.btnTweet_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(292, 138);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 27);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            // 
            // TwitterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 177);
            this.Controls.Add(this.tbTweet);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.tbAccount);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.btnTweet);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TwitterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Twitter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
