using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TwitterDesktop
{
    /// <summary>
    /// Tweets a text, such as a message from the phone: shows the tweet, editable up to 140
    /// characters with the count left. The Twitter service the program used is gone, so Tweet
    /// sends nothing and says so.
    /// </summary>
    public class TwitterForm : Form
    {
        private IContainer components = null;
        private TextBox tbTweet;
        private Label lblLeft;
        private Button btnTweet;
        private Button btnClose;

        public TwitterForm()
        {
            InitializeComponent();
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
            MessageBox.Show("The Twitter service is no longer available, so the tweet was not sent.", Text);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tbTweet = new System.Windows.Forms.TextBox();
            this.lblLeft = new System.Windows.Forms.Label();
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
            // lblLeft
            // 
            this.lblLeft.Location = new System.Drawing.Point(12, 112);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(60, 18);
            this.lblLeft.Text = "140";
            // 
            // btnTweet, btnClose
            // 
            this.btnTweet.Location = new System.Drawing.Point(206, 108);
            this.btnTweet.Name = "btnTweet";
            this.btnTweet.Size = new System.Drawing.Size(80, 27);
            this.btnTweet.TabIndex = 1;
            this.btnTweet.Text = "Tweet";
            this.btnTweet.Click += new System.EventHandler(this.btnTweet_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(292, 108);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            // 
            // TwitterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 147);
            this.Controls.Add(this.tbTweet);
            this.Controls.Add(this.lblLeft);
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
