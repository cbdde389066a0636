namespace Contacts
{
    partial class UpdateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lpload = new CSharpWin.LoadingProgress();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lpload
            //
            this.lpload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lpload.BaseColor = System.Drawing.SystemColors.Desktop;
            this.lpload.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lpload.Location = new System.Drawing.Point(-1, 3);
            this.lpload.Margin = new System.Windows.Forms.Padding(0);
            this.lpload.Name = "lpload";
            this.lpload.RingThickness = 2;
            this.lpload.RotationSpeed = 40;
            this.lpload.Size = new System.Drawing.Size(64, 45);
            this.lpload.TabIndex = 10;
            this.lpload.Text = "LoadProgressBar";
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(31,31,31);
            this.lblStatus.Location = new System.Drawing.Point(56, 18);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(84, 13);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "Downloading ... ";
            // 
            // UpdateForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(279, 51);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lpload);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Update";
            this.Load += new System.EventHandler(this.ExportForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// 标签
        /// </summary>
        private System.Windows.Forms.Label lblStatus;

        /// <summary>
        /// 下载进度条
        /// </summary>
        private CSharpWin.LoadingProgress lpload;

    }
}
