/*
 * Shows a small progress window while a list of media items is exported into a target folder on a
 * background worker. Loading the form starts the worker. For each item the worker fetches the file
 * into a per-folder cache under the temp folder with FileService.PullFile, unless it is already
 * cached, and then copies it into the destination. Progress reports without a user state drive the
 * per-file bar, and reports that carry the item title drive the name label and the overall
 * counter. When the worker finishes, or Cancel is pressed, the form closes, and closing asks a
 * still-running worker to cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using System.IO;
using System.Drawing;
using System.ComponentModel;

namespace Telrilin.DesktopManager.Framework.Media.ImportExport
{
    public class ExportFilesForm : Form
    {
        private IContainer components;
        private ProgressBar pbImportStatus;
        private Button btnCancel;
        private Label lblStatus;
        private ProgressBar pbFile;
        private Label lblFileStatus;
        private Label lblName;

        protected delegate void ChangeStatusHandle();
        protected delegate void CloseFormHandle();

        private string path;
        /// <summary>
        /// Number of items finished so far, including failed ones. It is written on the worker
        /// thread and read by the progress handler.
        /// </summary>
        private int changeCount;
        /// <summary>
        /// Starts at 1 so the overall percentage never divides by zero before DoWork sets it to the
        /// item count; an empty list leaves it at 1.
        /// </summary>
        private int count = 1;
        /// <summary>
        /// Counts only items whose pull returned false; items that throw are not counted here.
        /// </summary>
        public int failedCount = 0;

        private string tempFolder;
        private IList<BaseMedia> medias;

        private BackgroundWorker download;

        public ExportFilesForm(string path,IList<BaseMedia> medias, string tempFolder)
        {
            InitializeComponent();

            InitLocation();
            this.path = path;
            this.medias = medias;
            this.tempFolder = tempFolder;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbImportStatus = new ProgressBar();
            this.btnCancel = new Button();
            this.lblStatus = new Label();
            this.pbFile = new ProgressBar();
            this.lblFileStatus = new Label();
            this.lblName = new Label();
            this.SuspendLayout();
            // 
            // pbImportStatus
            // 
            this.pbImportStatus.Location = new Point(12, 75);
            this.pbImportStatus.Name = "pbImportStatus";
            this.pbImportStatus.Size = new Size(258, 23);
            this.pbImportStatus.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(97, 107);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(79, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(278, 80);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(24, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "0/1";
            // 
            // pbFile
            // 
            this.pbFile.Location = new Point(12, 42);
            this.pbFile.Name = "pbFile";
            this.pbFile.Size = new Size(258, 23);
            this.pbFile.TabIndex = 3;
            // 
            // lblFileStatus
            // 
            this.lblFileStatus.AutoSize = true;
            this.lblFileStatus.Location = new Point(276, 47);
            this.lblFileStatus.Name = "lblFileStatus";
            this.lblFileStatus.Size = new Size(33, 13);
            this.lblFileStatus.TabIndex = 4;
            this.lblFileStatus.Text = "100%";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(15, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(35, 13);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "label1";
            // 
            // ExportFilesForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(328, 143);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblFileStatus);
            this.Controls.Add(this.pbFile);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pbImportStatus);
            this.ForeColor = Color.FromArgb(31, 31, 31);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportFilesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Export ...";
            this.Load += new EventHandler(this.ExportFilesForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.ExportFilesForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitLocation()
        { 
            // Puts the form in the bottom-right corner of the primary working area, clamped to
            // zero when the form is larger than that area.
            int x = (Screen.PrimaryScreen.WorkingArea.Width - this.Width);
            int y = (Screen.PrimaryScreen.WorkingArea.Height- this.Height);
            if (x < 0) x = 0;
            if (y < 0) y = 0;

            this.Location = new Point(x, y);
        }

        private void ExportFilesForm_Load(object sender, EventArgs e)
        {
            download = new BackgroundWorker();
            download.DoWork += new DoWorkEventHandler(Export_DoWork);

            download.WorkerReportsProgress = true;
            download.ProgressChanged += new ProgressChangedEventHandler(download_ProgressChanged);

            download.RunWorkerCompleted += new RunWorkerCompletedEventHandler(download_RunWorkerCompleted);

            download.WorkerSupportsCancellation = true;

            download.RunWorkerAsync();
        }

        void download_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Shows a full bar and count/count whether the run completed, was cancelled or had
                // failures.
                lblStatus.Text = count + "/" + count;
                pbImportStatus.Value = 100;
            }
            catch { }
            Close();
        }

        void download_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState == null)
            {
                try
                {
                    lblFileStatus.Text = e.ProgressPercentage + "%";
                    pbFile.Value = e.ProgressPercentage;
                }
                catch { }
            }
            else
            {
                // A titled report is sent before its item is processed, so changeCount is the
                // number already done. For the third of four items this shows 2/4.
                lblName.Text = (string)e.UserState;
                try
                {
                    lblStatus.Text = changeCount + "/" + count;
                    // Integer math: 2 * 100 / 4 gives 50.
                    pbImportStatus.Value = changeCount * 100 / count;
                }
                catch { }
            }
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (download.IsBusy)
                {
                    // CancelAsync only sets a flag that the loop checks before each item, so the
                    // current item still runs to its end.
                    download.CancelAsync();
                }
            }
            catch { }
            Close();
        }

        private void Export_DoWork(object sender, DoWorkEventArgs e)
        {
            // With no items the worker ends at once and completion shows 1/1.
            if (medias == null || medias.Count == 0)
                return; 

            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string temp = tempFolder;
                if (!Directory.Exists(temp))
                {
                    Directory.CreateDirectory(temp);
                }

                failedCount = 0;

                count = medias.Count;
                foreach (BaseMedia media in medias)
                {
                    if (download.CancellationPending)
                    {
                        break;
                    }
                    download.ReportProgress(0, media.Title);
                    try
                    {
                        // Keeps the directory part of the media path, slash included. For
                        // "/a/b/c.mp3" this gives "/a/b/", which becomes the cache subfolder
                        // "_a_b_".
                        string tempPath = media.Path.Substring(0, media.Path.LastIndexOf("/") + 1);
                        string tempPath1 = Path.Combine(temp, GetLocalFileName(tempPath.Replace('/', '_')));
                        string tempPath2 = Path.Combine(tempPath1, GetLocalFileName(media.DisplayName));
                        bool okPull = true;
                        // A file already in the cache is reused without pulling it again.
                        if (!File.Exists(tempPath2))
                        { 
                            okPull = FileService.PullFile(media.Path, tempPath2,download);
                        }
                        if (okPull)
                        {
                            string des = Path.Combine(path, GetLocalFileName(media.DisplayName));
                            if (File.Exists(des))
                            {
                                // On a name clash, the whole media path with slashes replaced
                                // names the copy, e.g. "_a_b_c.mp3". If that name also exists,
                                // File.Copy throws and the item is skipped by the catch below.
                                des = Path.Combine(path, GetLocalFileName(media.Path.Replace('/', '_')));
                            }
                            File.Copy(tempPath2, des, false);
                        }
                        else
                        {
                            failedCount++;
                        }
                    }
                    catch { }
                    // Runs for every item that was not cut off by cancellation, whether it
                    // succeeded, failed or threw.
                    changeCount++; 
                }
            }
            catch 
            { 
            }
        }

        /// <summary>
        /// Strips any directory part and rejects empty, "." or "..", throwing ArgumentException. In
        /// the export loop that exception skips just the current item.
        /// </summary>
        private static string GetLocalFileName(string name)
        {
            string fileName = Path.GetFileName(name);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            {
                throw new ArgumentException("Invalid file name: " + name);
            }
            return fileName;
        }

        private void ExportFilesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Also reached after Cancel, which requests cancellation again if the worker is
                // still busy.
                if (download.IsBusy)
                {
                    download.CancelAsync();
                }
            }
            catch { }
        }
    }
}
