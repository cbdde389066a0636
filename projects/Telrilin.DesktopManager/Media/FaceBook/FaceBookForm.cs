using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Media.FaceBook
{
    /// <summary>
    /// Shares photos on Facebook: shows the photos, the Facebook account and the caption to post
    /// with them.
    /// </summary>
    public class FaceBookForm : Form
    {
        private IContainer components = null;
        private FlowLayoutPanel flpPhotos;
        private Label lblAccount;
        private TextBox tbAccount;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblCaption;
        private TextBox tbCaption;
        private Button btnPost;
        private Button btnClose;

        private readonly List<string> files;

        public FaceBookForm(List<string> files)
        {
            InitializeComponent();
            this.files = files ?? new List<string>();
            foreach (string file in this.files)
            {
                PictureBox box = new PictureBox();
                box.Size = new System.Drawing.Size(96, 96);
                box.Image = ImageUtil.MakePic(file, 96, 96, "#FFFFFF");
                flpPhotos.Controls.Add(box);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control control in flpPhotos.Controls)
                {
                    PictureBox box = control as PictureBox;
                    if (box != null && box.Image != null)
                    {
                        box.Image.Dispose();
                    }
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void btnPost_Click(object sender, EventArgs e)
        {
            if (tbAccount.Text.Trim() == "" || tbPassword.Text == "")
            {
                MessageBoxUtility.Show(Constant.FACEBOOK_ACCOUNT);
                return;
            }
            try
            {
                PhotoUpload.Post("http://www.facebook.com/photos/upload.php?caption=" + Uri.EscapeDataString(tbCaption.Text), files, tbAccount.Text.Trim(), tbPassword.Text);
            }
            catch (WebException ex)
            {
                MessageBoxUtility.Show(ex.Response == null ? Constant.FACEBOOK_CONNECT : Constant.FAILED_PUSH_FACEBOOK);
                return;
            }
            MessageBoxUtility.Show(files.Count + " photo(s) were posted to Facebook.");
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.flpPhotos = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAccount = new System.Windows.Forms.Label();
            this.tbAccount = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.tbCaption = new System.Windows.Forms.TextBox();
            this.btnPost = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // flpPhotos
            // 
            this.flpPhotos.AutoScroll = true;
            this.flpPhotos.BackColor = System.Drawing.Color.White;
            this.flpPhotos.Location = new System.Drawing.Point(12, 12);
            this.flpPhotos.Size = new System.Drawing.Size(420, 214);
            // 
            // lblAccount, tbAccount, lblPassword, tbPassword, lblCaption, tbCaption
            // 
            this.lblAccount.Location = new System.Drawing.Point(12, 237);
            this.lblAccount.Size = new System.Drawing.Size(100, 18);
            this.lblAccount.Text = "Facebook user:";
            this.tbAccount.Location = new System.Drawing.Point(112, 234);
            this.tbAccount.Name = "tbAccount";
            this.tbAccount.Size = new System.Drawing.Size(140, 20);
            this.tbAccount.TabIndex = 3;
            this.lblPassword.Location = new System.Drawing.Point(260, 237);
            this.lblPassword.Size = new System.Drawing.Size(62, 18);
            this.lblPassword.Text = "Password:";
            this.tbPassword.Location = new System.Drawing.Point(322, 234);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(110, 20);
            this.tbPassword.TabIndex = 4;
            this.lblCaption.Location = new System.Drawing.Point(12, 260);
            this.lblCaption.Size = new System.Drawing.Size(420, 20);
            this.lblCaption.Text = "Caption:";
            this.tbCaption.Location = new System.Drawing.Point(12, 280);
            this.tbCaption.Multiline = true;
            this.tbCaption.Size = new System.Drawing.Size(420, 50);
            this.tbCaption.TabIndex = 0;
            // 
            // btnPost, btnClose
            // 
            this.btnPost.Location = new System.Drawing.Point(266, 338);
            this.btnPost.Size = new System.Drawing.Size(80, 27);
            this.btnPost.TabIndex = 1;
            this.btnPost.Text = "Post";
            this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(352, 338);
            this.btnClose.Size = new System.Drawing.Size(80, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            // 
            // FaceBookForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(444, 377);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.flpPhotos, this.lblAccount, this.tbAccount, this.lblPassword, this.tbPassword, this.lblCaption, this.tbCaption, this.btnPost, this.btnClose});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FaceBookForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Share on Facebook";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
