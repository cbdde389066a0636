/*
 * Moves media files between the PC and the device on a background worker, while a small dialog
 * shows a spinner, a percentage and a file counter. Loading the form starts the worker. DoWork
 * either pulls or pushes one file, or pushes a list of files into one remote folder; for each
 * upload it adds a media record through MediaService and copies the local file into a temp folder
 * named after the remote folder. Failures are counted in failedNum rather than thrown, and the
 * worker is handed to FileService so transfer progress can reach the status label. The form closes
 * with OK when the work ends, and Cancel returns No.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Util.Music;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Media.ImportExport
{
    public class DownAndUploadForm : Form
    {
        private IContainer components;
        /// <summary>
        /// Counter shown by lblNum. It starts at 1 and grows by one after each file of a batch,
        /// whatever that file's outcome.
        /// </summary>
        private int current = 1;
        protected delegate void CLoseFormHandle();
        protected delegate void ChangeStatusHandle();

        private Label lblStatus;
        private BackgroundWorker bgwLoad;
        private CSharpWin.LoadingProgress LoadProgressBar;
        private Label lblNum;
        private Button btnCancel;

        private string remotePath;
        private String localPath;
        /// <summary>
        /// 2 reads music tags and 1 reads video duration; any other value stores a record with only
        /// the path and name.
        /// </summary>
        private int mediaType;
        /// <summary>
        /// 0 downloads and any other value uploads a single file, while the batch branch runs only
        /// for 1.
        /// </summary>
        private int type;
        private String[] localPaths;
        private int count;

        /// <summary>
        /// Read by the caller after the dialog closes; the result is OK even when this is above
        /// zero.
        /// </summary>
        public int failedNum;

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
            this.lblStatus = new System.Windows.Forms.Label();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.LoadProgressBar = new CSharpWin.LoadingProgress();
            this.lblNum = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.lblStatus.Location = new System.Drawing.Point(88, 20);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(90, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Preparing data...";
            // 
            // bgwLoad
            // 
            this.bgwLoad.WorkerReportsProgress = true;
            this.bgwLoad.WorkerSupportsCancellation = true;
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoad_RunWorkerCompleted);
            this.bgwLoad.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwLoad_ProgressChanged);
            // 
            // LoadProgressBar
            // 
            this.LoadProgressBar.BackColor = System.Drawing.Color.Transparent;
            this.LoadProgressBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LoadProgressBar.BaseColor = System.Drawing.SystemColors.Desktop;
            this.LoadProgressBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.LoadProgressBar.ForeColor = System.Drawing.SystemColors.Highlight;
            this.LoadProgressBar.Location = new System.Drawing.Point(0, 0);
            this.LoadProgressBar.Name = "LoadProgressBar";
            this.LoadProgressBar.RotationSpeed = 40;
            this.LoadProgressBar.Size = new System.Drawing.Size(98, 52);
            this.LoadProgressBar.TabIndex = 10;
            this.LoadProgressBar.Text = "LoadProgressBar";
            // 
            // lblNum
            // 
            this.lblNum.AutoSize = true;
            this.lblNum.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblNum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.lblNum.Location = new System.Drawing.Point(36, 19);
            this.lblNum.Margin = new System.Windows.Forms.Padding(0);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(28, 13);
            this.lblNum.TabIndex = 11;
            this.lblNum.Text = "001";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(206, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(57, 25);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DownAndUploadForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(275, 52);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblNum);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.LoadProgressBar);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownAndUploadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download (or Upload) ...";
            this.Load += new System.EventHandler(this.DownAndUploadForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// No localPaths selects the single-file path in bgwLoad_DoWork.
        /// </summary>
        public DownAndUploadForm(int type, int mediaType, string remotePath, string localPath)
        {
            InitializeComponent();
            this.type = type;
            this.remotePath = remotePath;
            this.localPath = localPath;
            this.count = 1;
            this.mediaType = mediaType;
        }

        /// <summary>
        /// localPaths must hold at least count entries. An index past its end throws inside DoWork,
        /// where the outer catch turns it into one failure and the rest of the batch is skipped.
        /// </summary>
        public DownAndUploadForm(int type, int mediaType, string remotePath, string[] localPaths, int count)
        {
            InitializeComponent();
            this.type = type;
            this.localPaths = localPaths;
            this.remotePath = remotePath;
            this.count = count;
            this.mediaType = mediaType;
        }

        /// <summary>
        /// Pads to three digits for lblNum: 7 gives "007", 42 gives "042" and 150 stays "150".
        /// </summary>
        public void SetNum(int n)
        {
            string tmp = "";
            if (n < 10)
            {
                tmp = "00" + n;
            }
            else if (n < 100)
            {
                tmp = "0" + n;
            }
            else
            {
                tmp = n.ToString();
            }
            this.lblNum.Text = tmp;

        }

        private void bgwLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblStatus.Text = e.ProgressPercentage.ToString() + "%";
        }

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs off the UI thread, so label updates go through this delegate and
            // Form.Invoke.
            ChangeStatusHandle chandle = ChangedDownloadNum;
            try
            {
                MediaService ms = new MediaService();
                bool result = false;
                // A null localPaths means the single-file constructor was used.
                if (localPaths == null)
                {
                    if (type == 0)//down load
                    {
                        // The worker is passed along so the transfer can report percentages to
                        // bgwLoad_ProgressChanged.
                        result = FileService.PullFile(remotePath, localPath, bgwLoad);
                        if (!result)
                        {
                            failedNum++;
                        }
                    }
                    else//upload
                    {
                        result = FileService.PushFile(localPath, remotePath, bgwLoad);
                        if (result)
                        {
                            BaseMedia bm = new BaseMedia();
                            // A music tag error is swallowed here and leaves the empty BaseMedia.
                            // A missing local file makes the video reader return null, which is
                            // replaced below.
                            if (mediaType == 2)
                            {
                                try
                                {
                                    bm = MusicMetaData.GetMusicMetaData(localPath, remotePath);
                                }
                                catch
                                {

                                }
                            }
                            else if (mediaType == 1)
                            {
                                bm = GetVedioMetaData(localPath, remotePath);
                            }
                            if (bm == null)
                            {
                               bm= new BaseMedia();
                            }
                            bm.Path = remotePath;
                            // Takes the name after the last slash: "/sdcard/Music/a.mp3" gives
                            // "a.mp3".
                            bm.DisplayName = remotePath.Substring(remotePath.LastIndexOf('/') + 1);
                            // A positive result from AddObject counts as success; otherwise the
                            // pushed file is removed from the device again and counted as failed.
                            result = ms.AddObject(bm, mediaType) > 0;//add
                            if (!result)
                            {
                                FileService.RemoveFile(remotePath);
                                failedNum++;
                            }
                            else
                            {
                                // For "/sdcard/Music/a.mp3", p is "/sdcard/Music/" and name is
                                // "a.mp3", so the copy lands in TEMP_FOLDER's _sdcard_Music_
                                // folder as a.mp3 and overwrites any earlier copy. Copy errors are
                                // ignored and do not count as failures.
                                String p = remotePath.Substring(0, remotePath.LastIndexOf('/') + 1);
                                String name = this.remotePath.Substring(remotePath.LastIndexOf('/') + 1);

                                try
                                {
                                    String localPathToTimestamp = Constant.TEMP_FOLDER + System.IO.Path.DirectorySeparatorChar + p.Replace('/', '_');
                   
                                    if (!System.IO.Directory.Exists(localPathToTimestamp))
                                        System.IO.Directory.CreateDirectory(localPathToTimestamp);
                   
                                    localPathToTimestamp = localPathToTimestamp + System.IO.Path.DirectorySeparatorChar + name;
                                  
                                   
                                    System.IO.File.Copy(localPath, localPathToTimestamp, true);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            failedNum++;
                        }
                    }
                        
                }
                else
                {
                    // Batch upload. A list passed with any other type does nothing, and the form
                    // still closes with OK.
                    if (type == 1) //批量上传
                    {
                        // remotePath is a folder here and needs a trailing '/', because file names
                        // are appended to it directly. "/sdcard/Music/" maps to the same
                        // _sdcard_Music_ temp folder that the single upload uses.
                        String p = Constant.TEMP_FOLDER + System.IO.Path.DirectorySeparatorChar + remotePath.Replace('/', '_');
                        try
                        {
                            if (!System.IO.Directory.Exists(p))
                                System.IO.Directory.CreateDirectory(p);
                        }
                        catch
                        {
                        }
                        for (int i = 0; i < count; i++)
                        {
                            // The localPath field is overwritten for each file, so after the loop
                            // it holds the last path.
                            localPath = localPaths[i];
                            string name = System.IO.Path.GetFileName(localPath);
                            string p1 = remotePath + name;
                            result = FileService.PushFile(localPath, p1, bgwLoad);
                            if (!result)//上传失败，计数器
                            {
                                failedNum++;
                            }
                            else
                            {
                                BaseMedia bm = new BaseMedia();
                                if (mediaType == 2)
                                {
                                    // Unlike the single upload, a music tag exception here reaches
                                    // the outer catch, which counts one failure and skips the
                                    // remaining files.
                                    bm = MusicMetaData.GetMusicMetaData(localPath, p1);
                                }
                                else if (mediaType == 1)
                                {
                                    bm = GetVedioMetaData(localPath, p1);
                                }
                                if (bm == null)
                                {
                                    bm= new BaseMedia();
                                }
                                bm.Path = p1;
                                bm.DisplayName = name;
                                result = ms.AddObject(bm, mediaType) > 0;//add媒体信息到数据库里

                                if (!result)
                                {
                                    failedNum++;
                                }
                                else
                                {
                                    try
                                    {
                                        System.IO.File.Copy(localPath, p + System.IO.Path.DirectorySeparatorChar + name, true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            current++;
                            // Invoke blocks until ChangedDownloadNum has updated lblNum on the UI
                            // thread.
                            Invoke(chandle);
                        }

                    }
                }
            }
            catch
            {
                // Any exception ends the whole run after adding a single failure, however many
                // files remained.
                failedNum++;
            }
        }

        /// <summary>
        /// Runs on the UI thread. A disposed form is left alone, and after an error or cancellation
        /// the dialog stays open with whatever result it already has.
        /// </summary>
        private void bgwLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (IsDisposed) return;
                UseWaitCursor = false;
                if (e.Error != null || e.Cancelled) return;
            }
            catch
            {
            }
            // OK is set even when failures were counted, so callers must check failedNum.
            DialogResult = DialogResult.OK;
            Close();
        }


        private void DownAndUploadForm_Load(object sender, EventArgs e)
        {
            // The transfer and the spinner start as soon as the form loads, so callers only need
            // to show the dialog.
            bgwLoad.RunWorkerAsync();
            LoadProgressBar.Start();
        }

        #region

        private void ChangedDownloadNum()
        {
            SetNum(current);
        }

        #endregion

        #region get file's duration and other metadata
        /// <summary>
        /// Returns null when the local file is missing. Otherwise Id is "0", Path is the remote
        /// path and Duration is the player's value in milliseconds, as the lists expect (12.6 s
        /// becomes 12600). If the player fails, Duration keeps its default.
        /// </summary>
        public static BaseMedia GetVedioMetaData(string filePath,string remotePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            BaseMedia bm = new BaseMedia();
            bm.Id = "0";
            bm.Path = remotePath;
            try
            {
                WMPLib.WindowsMediaPlayerClass player = new WMPLib.WindowsMediaPlayerClass();
                WMPLib.IWMPMedia wmp = player.newMedia(filePath);
                // duration is a double in seconds, and Convert.ToInt64 rounds to the nearest
                // integer rather than truncating, so 3.0007 s becomes 3001.
                bm.Duration = Convert.ToInt64(wmp.duration * 1000);
            }
            catch
            {
            }
            return bm;
        }

        #endregion

        /// <summary>
        /// CancelAsync only sets CancellationPending, which DoWork never reads, so a running
        /// transfer stops only if FileService checks the worker. Setting No replaces the button's
        /// Cancel result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (bgwLoad.IsBusy)
                {
                    bgwLoad.CancelAsync();
                }
            }
            catch { }
          
            this.DialogResult = DialogResult.No;
            
        }
    }
}
