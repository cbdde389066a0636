using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Telrilin.DesktopManager.Framework.DeviceManager
{
    partial class USBRemoved
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            lblPrompt = new Label();
            lpLoading = new CSharpWin.LoadingProgress();
            tlpText = new TableLayoutPanel();
            bgwWifiLoad = new BackgroundWorker();
            bgwUSBLoad = new BackgroundWorker();
            tlpText.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            lblPrompt.AutoSize = true;
            lblPrompt.Dock = DockStyle.Fill;
            lblPrompt.Location = new Point(3, 0);
            lblPrompt.Name = "lblPrompt";
            lblPrompt.Size = new Size(227, 58);
            lblPrompt.TabIndex = 0;
            lblPrompt.Text = "The usb connection is lost, reconnect it again, please wait for a few seconds...";
            lblPrompt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lpLoading
            // 
            this.lpLoading.BackColor = Color.Transparent;
            this.lpLoading.BaseColor = Color.WhiteSmoke;
            this.lpLoading.ForeColor = Color.White;
            this.lpLoading.Location = new Point(9, 17);
            this.lpLoading.Margin = new Padding(0);
            this.lpLoading.Name = "lpLoading";
            this.lpLoading.RingThickness = 2;
            this.lpLoading.RotationSpeed = 10;
            this.lpLoading.Size = new Size(59, 38);
            this.lpLoading.SpokeNumber = 40;
            this.lpLoading.SpokeThickness = 3;
            this.lpLoading.TabIndex = 43;
            // 
            // tlpText
            // 
            this.tlpText.ColumnCount = 1;
            this.tlpText.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpText.Controls.Add(this.lblPrompt, 0, 0);
            tlpText.Location = new Point(71, 4);
            tlpText.Name = "tlpText";
            tlpText.RowCount = 1;
            tlpText.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpText.Size = new Size(233, 58);
            tlpText.TabIndex = 44;
            // 
            // bgwWifiLoad
            // 
            bgwWifiLoad.WorkerReportsProgress = true;
            bgwWifiLoad.WorkerSupportsCancellation = true;
            bgwWifiLoad.DoWork += new DoWorkEventHandler(bgwWifiLoad_DoWork);
            bgwWifiLoad.ProgressChanged += new ProgressChangedEventHandler(bgwWifiLoad_ProgressChanged);
            bgwWifiLoad.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwWifiLoad_RunWorkerCompleted);
            // 
            // bgwUSBLoad
            // 
            bgwUSBLoad.WorkerReportsProgress = true;
            bgwUSBLoad.WorkerSupportsCancellation = true;
            bgwUSBLoad.DoWork += new DoWorkEventHandler(bgwUSBLoad_DoWork);
            bgwUSBLoad.ProgressChanged += new ProgressChangedEventHandler(bgwUSBLoad_ProgressChanged);
            bgwUSBLoad.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwUSBLoad_RunWorkerCompleted);
            // 
            // USBRemoved
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.DimGray;
            this.ClientSize = new Size(328, 74);
            this.ControlBox = false;
            this.Controls.Add(this.tlpText);
            this.Controls.Add(this.lpLoading);
            this.ForeColor = Color.WhiteSmoke;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "USBRemoved";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "USBRemoved";
            tlpText.ResumeLayout(false);
            tlpText.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion 
        private Label lblPrompt;
        private CSharpWin.LoadingProgress lpLoading;
        private TableLayoutPanel tlpText;
        private BackgroundWorker bgwWifiLoad;
        private BackgroundWorker bgwUSBLoad;
    }
}
