namespace Telrilin.DesktopManager.Framework.Util
{
    partial class FileTran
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
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pbFile = new System.Windows.Forms.ProgressBar();
            this.pbFiles = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbSource = new System.Windows.Forms.Label();
            this.lbTarget = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bgwSendFile = new System.ComponentModel.BackgroundWorker();
            this.bgwGetFile = new System.ComponentModel.BackgroundWorker();
            this.lbFiles = new System.Windows.Forms.Label();
            this.lbFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbFile
            // 
            this.pbFile.Location = new System.Drawing.Point(28, 59);
            this.pbFile.Name = "pbFile";
            this.pbFile.Size = new System.Drawing.Size(410, 16);
            this.pbFile.TabIndex = 0;
            // 
            // pbFiles
            // 
            this.pbFiles.Location = new System.Drawing.Point(28, 97);
            this.pbFiles.Name = "pbFiles";
            this.pbFiles.Size = new System.Drawing.Size(410, 16);
            this.pbFiles.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "File:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Target:";
            // 
            // lbSource
            // 
            this.lbSource.AutoSize = true;
            this.lbSource.Location = new System.Drawing.Point(73, 17);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(35, 13);
            this.lbSource.TabIndex = 4;
            this.lbSource.Text = "label3";
            // 
            // lbTarget
            // 
            this.lbTarget.AutoSize = true;
            this.lbTarget.Location = new System.Drawing.Point(73, 37);
            this.lbTarget.Name = "lbTarget";
            this.lbTarget.Size = new System.Drawing.Size(35, 13);
            this.lbTarget.TabIndex = 5;
            this.lbTarget.Text = "label4";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(461, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // bgwSendFile
            // 
            this.bgwSendFile.WorkerReportsProgress = true;
            this.bgwSendFile.WorkerSupportsCancellation = true;
            this.bgwSendFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSendFile_DoWork);
            this.bgwSendFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSendFile_RunWorkerCompleted);
            this.bgwSendFile.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSendFile_ProgressChanged);
            // 
            // bgwGetFile
            // 
            this.bgwGetFile.WorkerReportsProgress = true;
            this.bgwGetFile.WorkerSupportsCancellation = true;
            this.bgwGetFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwGetFile_DoWork);
            this.bgwGetFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwGetFile_RunWorkerCompleted);
            this.bgwGetFile.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwGetFile_ProgressChanged);
            // 
            // lbFiles
            // 
            this.lbFiles.AutoSize = true;
            this.lbFiles.Location = new System.Drawing.Point(165, 125);
            this.lbFiles.Name = "lbFiles";
            this.lbFiles.Size = new System.Drawing.Size(35, 13);
            this.lbFiles.TabIndex = 7;
            this.lbFiles.Text = "label3";
            // 
            // lbFile
            // 
            this.lbFile.AutoSize = true;
            this.lbFile.Location = new System.Drawing.Point(165, 78);
            this.lbFile.Name = "lbFile";
            this.lbFile.Size = new System.Drawing.Size(35, 13);
            this.lbFile.TabIndex = 8;
            this.lbFile.Text = "label3";
            // 
            // FileTran
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(576, 151);
            this.ControlBox = false;
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.lbFiles);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbTarget);
            this.Controls.Add(this.lbSource);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbFiles);
            this.Controls.Add(this.pbFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileTran";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FileTran";
            this.Load += new System.EventHandler(this.FileTran_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar pbFile;
        private System.Windows.Forms.ProgressBar pbFiles;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbSource;
        private System.Windows.Forms.Label lbTarget;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.BackgroundWorker bgwSendFile;
        private System.ComponentModel.BackgroundWorker bgwGetFile;
        private System.Windows.Forms.Label lbFiles;
        private System.Windows.Forms.Label lbFile;
    }
}
