namespace EvsaRel {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.bgwBroadcast = new System.ComponentModel.BackgroundWorker();
            this.bgwListen = new System.ComponentModel.BackgroundWorker();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.bgwSendPackage = new System.ComponentModel.BackgroundWorker();
            this.bgwSendMsg = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // bgwBroadcast
            // 
            this.bgwBroadcast.WorkerReportsProgress = true;
            this.bgwBroadcast.WorkerSupportsCancellation = true;
            this.bgwBroadcast.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwBroadcast_DoWork);
            this.bgwBroadcast.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwBroadcast_ProgressChanged);
            // 
            // bgwListen
            // 
            this.bgwListen.WorkerReportsProgress = true;
            this.bgwListen.WorkerSupportsCancellation = true;
            this.bgwListen.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwListen_DoWork);
            this.bgwListen.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwListen_ProgressChanged);
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerReportsProgress = true;
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSync_DoWork);
            this.bgwSync.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSync_ProgressChanged);
            // 
            // bgwSendPackage
            // 
            this.bgwSendPackage.WorkerSupportsCancellation = true;
            this.bgwSendPackage.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSendPackage_DoWork);
            // 
            // bgwSendMsg
            // 
            this.bgwSendMsg.WorkerReportsProgress = true;
            this.bgwSendMsg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSendMsg_DoWork);
            this.bgwSendMsg.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSendMsg_ProgressChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(193, 29);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Brinovan";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.BackgroundWorker bgwBroadcast;
        private System.ComponentModel.BackgroundWorker bgwListen;
        private System.ComponentModel.BackgroundWorker bgwSync;
        private System.ComponentModel.BackgroundWorker bgwSendPackage;
        private System.ComponentModel.BackgroundWorker bgwSendMsg;
    }
}
