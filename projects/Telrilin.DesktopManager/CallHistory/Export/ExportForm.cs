/*
 * Shows a small progress window at the bottom-right of the primary screen and writes the given
 * call logs to a timestamped .xls file in the given folder on a background worker. The constructor
 * stores the inputs and starts the spinner, Load starts the worker, and the worker uses Invoke to
 * close the form or show errors on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using System.IO;
using CSharpWin;
using System.Drawing;
using System.ComponentModel;

namespace CallHistory.Export
{
    public partial class ExportForm : Form
    {
        #region Delegate
        protected delegate void CloseFormHandle();
        #endregion

        #region Methods
        public ExportForm(string path, IList<CallLog> contacts)
        {
            // Layout must exist first, since InitLocation reads the form's designed Width and
            // Height.
            this.InitializeComponent();
            this.InitLocation();
            this.path = path;
            this.contacts = contacts;
            LoadProgressBar.Start();
        }

        private void InitLocation()
        {
            int left, top;
            Rectangle rect = Screen.PrimaryScreen.WorkingArea;
            // Example: a 200x80 form on a 1920x1040 working area lands at (1720, 960); a form
            // larger than the area is clamped to 0.
            left = rect.Width - this.Width;
            top = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            if (left < 0) { left = 0; }
            if (top < 0) { top = 0; }
            this.Location = new Point(left, top);
        }

        private void ExportForm_Load(object sender, EventArgs e)
        {
            download = new BackgroundWorker();
            download.DoWork += new DoWorkEventHandler(this.Export_DoWork);
            download.WorkerSupportsCancellation = true;
            download.RunWorkerAsync();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // download stays null until Load runs; the empty catch absorbs any failure here.
            try { download.CancelAsync(); }
            catch { }
            this.Close();
        }

        private void Export_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                CloseFormHandle closeFormHandle = new CloseFormHandle(Close);
                // Nothing to export, so the form closes without creating a file.
                if (contacts == null || contacts.Count == 0)
                {
                    this.Invoke(closeFormHandle);
                    return;
                }
                try
                {
                    excelWriter = new ExcelWrite();
                    // Name is "callLog_" plus a yyyyMMddHHmmss stamp, so exports made in different
                    // seconds get distinct files.
                    string fileName = Path.Combine(path, (String.Format("{0}_{1}.xls", "callLog",
                        DateTime.Now.ToString("yyyyMMddHHmmss"))));
                    excelWriter.WriteDateToExcel(fileName, contacts, "A1", "E1");
                }
                catch (Exception ex)
                {
                    // The error is reported, and then the form is still closed below.
                    this.Invoke(new MethodInvoker(delegate { MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                }
                this.Invoke(closeFormHandle);
            }
            catch { excelWriter.DisposeCurrent(); }
        }

        private void ExportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try { download.CancelAsync(); }
            catch { }
        }
        #endregion
    }
}
