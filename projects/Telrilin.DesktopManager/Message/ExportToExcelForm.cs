using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CallHistory.Export;
using CSharpWin;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Message
{
    /// <summary>
    /// Writes messages to an Excel workbook file in the background, with a small spinner window
    /// at the lower right of the screen that closes when the file is written.
    /// </summary>
    public class ExportToExcelForm : Form
    {
        private IContainer components = null;
        private LoadingProgress LoadProgressBar;
        private Label lblStatus;
        private BackgroundWorker bgwExport;

        private readonly string fileName;
        private readonly IList<SMS> messages;

        public ExportToExcelForm(string fileName, IList<SMS> messages)
        {
            InitializeComponent();
            this.fileName = fileName;
            this.messages = messages;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(Math.Max(0, area.Right - Width), Math.Max(0, area.Bottom - Height));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadProgressBar.Start();
            bgwExport.RunWorkerAsync();
        }

        private void bgwExport_DoWork(object sender, DoWorkEventArgs e)
        {
            new ExcelWrite().WriteDateToExcel(fileName, messages, "A1", "E1");
        }

        private void bgwExport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            LoadProgressBar.Stop();
            if (e.Error != null)
            {
                MessageBoxUtility.ShowError("The messages could not be exported: " + e.Error.Message);
            }
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.LoadProgressBar = new CSharpWin.LoadingProgress();
            this.lblStatus = new System.Windows.Forms.Label();
            this.bgwExport = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // LoadProgressBar
            // 
            this.LoadProgressBar.BackColor = System.Drawing.Color.Transparent;
            this.LoadProgressBar.BaseColor = System.Drawing.SystemColors.Desktop;
            this.LoadProgressBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.LoadProgressBar.ForeColor = System.Drawing.SystemColors.Highlight;
            this.LoadProgressBar.Name = "LoadProgressBar";
            this.LoadProgressBar.RotationSpeed = 40;
            this.LoadProgressBar.Size = new System.Drawing.Size(60, 52);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(66, 18);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(200, 18);
            this.lblStatus.Text = "Exporting messages...";
            // 
            // bgwExport
            // 
            this.bgwExport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwExport_DoWork);
            this.bgwExport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwExport_RunWorkerCompleted);
            // 
            // ExportToExcelForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(275, 52);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.LoadProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ExportToExcelForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Export";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
