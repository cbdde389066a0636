using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Util;

namespace Telrilin.DesktopManager.Message
{
    /// <summary>
    /// Imports messages into the phone from a message backup: the backups under the backup
    /// folder (the zips the automatic backup writes, or the phone's backup files) are listed
    /// newest first, and Import sends every message of the chosen one to the phone. isImport
    /// tells the Messages page afterwards whether any message went in.
    /// </summary>
    public class DataListForm : Form
    {
        /// <summary>True once at least one message has been imported.</summary>
        public bool isImport;

        private IContainer components = null;
        private Label lblBackups;
        private ListBox lbBackups;
        private ProgressBar pbImport;
        private Label lblStatus;
        private Button btnBrowse;
        private Button btnImport;
        private Button btnClose;
        private BackgroundWorker bgwImport;

        public DataListForm()
        {
            InitializeComponent();
            List<FileInfo> backups = new List<FileInfo>();
            try
            {
                DirectoryInfo folder = new DirectoryInfo(Settings.BackupPath);
                if (folder.Exists)
                {
                    backups.AddRange(folder.GetFiles("*.zip", SearchOption.AllDirectories));
                    backups.AddRange(folder.GetFiles("sms_*.xml", SearchOption.AllDirectories));
                }
            }
            catch { }
            backups.Sort(delegate(FileInfo a, FileInfo b) { return b.LastWriteTime.CompareTo(a.LastWriteTime); });
            foreach (FileInfo backup in backups)
            {
                lbBackups.Items.Add(backup.FullName);
            }
            if (lbBackups.Items.Count > 0)
            {
                lbBackups.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Message backup (*.zip, *.xml)|*.zip;*.xml";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lbBackups.Items.Insert(0, dialog.FileName);
                    lbBackups.SelectedIndex = 0;
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (lbBackups.SelectedItem == null)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            btnImport.Enabled = false;
            btnBrowse.Enabled = false;
            lblStatus.Text = "Importing...";
            bgwImport.RunWorkerAsync((string)lbBackups.SelectedItem);
        }

        /// <summary>
        /// Reads the messages of a backup: the phone's list reply saved as XML, alone or zipped
        /// (possibly with other files) by the automatic backup.
        /// </summary>
        private static List<SMS> ReadBackup(string file)
        {
            List<SMS> messages = new List<SMS>();
            if (!file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            {
                AddMessages(messages, file);
                return messages;
            }
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                if (UnZipUtil.UnZip(file, folder, ""))
                {
                    foreach (string xml in Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories))
                    {
                        AddMessages(messages, xml);
                    }
                }
            }
            finally
            {
                try { Directory.Delete(folder, true); }
                catch { }
            }
            return messages;
        }

        private static void AddMessages(List<SMS> messages, string xml)
        {
            IList<SMS> list = DataUtil.XMLToObjectList<SMS>(File.ReadAllText(xml), typeof(SMS).ToString());
            if (list != null)
            {
                messages.AddRange(list);
            }
        }

        private void bgwImport_DoWork(object sender, DoWorkEventArgs e)
        {
            List<SMS> messages = ReadBackup((string)e.Argument);
            int imported = 0;
            for (int i = 0; i < messages.Count; i++)
            {
                if (bgwImport.CancellationPending)
                {
                    break;
                }
                if (DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_INSERT_SMS, messages[i])))
                {
                    imported++;
                }
                bgwImport.ReportProgress((i + 1) * 100 / messages.Count);
            }
            e.Result = new int[] { imported, messages.Count };
        }

        private void bgwImport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbImport.Value = e.ProgressPercentage;
        }

        private void bgwImport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            btnImport.Enabled = true;
            btnBrowse.Enabled = true;
            if (e.Error != null)
            {
                lblStatus.Text = "The backup could not be read.";
                return;
            }
            int[] counts = (int[])e.Result;
            isImport = isImport || counts[0] > 0;
            lblStatus.Text = counts[0] + " of " + counts[1] + " message(s) imported.";
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (bgwImport.IsBusy)
            {
                bgwImport.CancelAsync();
            }
            base.OnFormClosing(e);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblBackups = new System.Windows.Forms.Label();
            this.lbBackups = new System.Windows.Forms.ListBox();
            this.pbImport = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.bgwImport = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblBackups, lbBackups
            // 
            this.lblBackups.Location = new System.Drawing.Point(12, 12);
            this.lblBackups.Size = new System.Drawing.Size(460, 18);
            this.lblBackups.Text = "Message backups:";
            this.lbBackups.HorizontalScrollbar = true;
            this.lbBackups.Location = new System.Drawing.Point(12, 32);
            this.lbBackups.Size = new System.Drawing.Size(460, 160);
            this.lbBackups.TabIndex = 0;
            // 
            // pbImport, lblStatus
            // 
            this.pbImport.Location = new System.Drawing.Point(12, 200);
            this.pbImport.Size = new System.Drawing.Size(460, 16);
            this.lblStatus.Location = new System.Drawing.Point(12, 222);
            this.lblStatus.Size = new System.Drawing.Size(460, 18);
            // 
            // btnBrowse, btnImport, btnClose
            // 
            this.btnBrowse.Location = new System.Drawing.Point(12, 246);
            this.btnBrowse.Size = new System.Drawing.Size(90, 27);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Other file...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnImport.Location = new System.Drawing.Point(306, 246);
            this.btnImport.Size = new System.Drawing.Size(80, 27);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(392, 246);
            this.btnClose.Size = new System.Drawing.Size(80, 27);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // bgwImport
            // 
            this.bgwImport.WorkerReportsProgress = true;
            this.bgwImport.WorkerSupportsCancellation = true;
            this.bgwImport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwImport_DoWork);
            this.bgwImport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwImport_ProgressChanged);
            this.bgwImport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwImport_RunWorkerCompleted);
            // 
            // DataListForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 285);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblBackups, this.lbBackups, this.pbImport, this.lblStatus, this.btnBrowse, this.btnImport, this.btnClose});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Messages";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
