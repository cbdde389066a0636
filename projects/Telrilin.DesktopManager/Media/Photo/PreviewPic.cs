using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Media.Photo
{
    /// <summary>
    /// Shows pictures from PC files, fitted to the window: one, or a list to step through with
    /// Previous and Next (or the arrow keys).
    /// </summary>
    public class PreviewPic : Form
    {
        private IContainer components = null;
        private PictureBox pbPicture;
        private Panel plButtons;
        private Button btnPrevious;
        private Button btnNext;
        private Label lblIndex;

        private readonly List<string> paths;
        private int current;

        public PreviewPic(string path)
            : this(new List<string>(new string[] { path }))
        {
        }

        public PreviewPic(List<string> paths)
        {
            InitializeComponent();
            this.paths = paths ?? new List<string>();
            plButtons.Visible = this.paths.Count > 1;
            ShowPicture(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pbPicture.Image != null)
                {
                    pbPicture.Image.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void ShowPicture(int index)
        {
            if (paths.Count == 0)
            {
                Text = "Preview";
                return;
            }
            current = (index + paths.Count) % paths.Count;
            Image old = pbPicture.Image;
            // Read into memory, so the cached file stays free to be replaced or deleted.
            pbPicture.Image = ImageUtil.ImageFromFile(paths[current]);
            if (old != null)
            {
                old.Dispose();
            }
            Text = Path.GetFileName(paths[current]) + (pbPicture.Image == null ? " (cannot be shown)" : "");
            lblIndex.Text = (current + 1) + " / " + paths.Count;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            ShowPicture(current - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ShowPicture(current + 1);
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                    ShowPicture(current - 1);
                    return true;
                case Keys.Right:
                    ShowPicture(current + 1);
                    return true;
                case Keys.Escape:
                    Close();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pbPicture = new System.Windows.Forms.PictureBox();
            this.plButtons = new System.Windows.Forms.Panel();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblIndex = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbPicture)).BeginInit();
            this.plButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbPicture
            // 
            this.pbPicture.BackColor = System.Drawing.Color.Black;
            this.pbPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPicture.Name = "pbPicture";
            this.pbPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPicture.TabStop = false;
            // 
            // plButtons
            // 
            this.plButtons.Controls.Add(this.btnPrevious);
            this.plButtons.Controls.Add(this.lblIndex);
            this.plButtons.Controls.Add(this.btnNext);
            this.plButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plButtons.Name = "plButtons";
            this.plButtons.Size = new System.Drawing.Size(640, 36);
            // 
            // btnPrevious, lblIndex, btnNext
            // 
            this.btnPrevious.Location = new System.Drawing.Point(200, 5);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(80, 26);
            this.btnPrevious.TabIndex = 0;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            this.lblIndex.Location = new System.Drawing.Point(285, 10);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(70, 18);
            this.lblIndex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNext.Location = new System.Drawing.Point(360, 5);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 26);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // PreviewPic
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(640, 516);
            this.Controls.Add(this.pbPicture);
            this.Controls.Add(this.plButtons);
            this.Name = "PreviewPic";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preview";
            ((System.ComponentModel.ISupportInitialize)(this.pbPicture)).EndInit();
            this.plButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
