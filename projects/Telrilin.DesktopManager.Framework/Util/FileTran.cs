/*
 * Runs a batch copy of files and folders between the local disk and a device in a dialog, sending
 * PC-to-device when direction is 0 and fetching device-to-PC otherwise. The constructor fills
 * paired source and target lists, then the Load handler starts one of two background workers. The
 * workers walk the lists, ask before replacing an existing target, call FileService for each copy
 * and count each success in sentSuccessfulCount. The progress handlers read that count to draw the
 * overall and per-file bars. The completion handlers set DialogResult to OK, No or, from the
 * Cancel button, Cancel, which closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;

namespace Telrilin.DesktopManager.Framework.Util
{
    public partial class FileTran : Form
    {
        #region Field
        /// <summary>
        /// Device entries given to the DMFile constructor; the receive worker expands them into
        /// sourceFiles and targetFiles.
        /// </summary>
        private IList<DMFile> sourceDMFiles;
        /// <summary>
        /// Paired with targetFiles by index; both workers give up at once if the two counts differ.
        /// </summary>
        private IList<string> sourceFiles;
        private IList<string> targetFiles;
        /// <summary>
        /// 0-PCtoPhone 1-PhonetoPC 
        /// </summary>
        private int direction;
        /// <summary>
        /// Total items expected, used as the divisor for the overall percentage; the receive path
        /// sets it, the send path adds calcFile's file count to it.
        /// </summary>
        private int needSendCount;
        /// <summary>
        /// Items copied, or skipped because the user declined to replace them; written by the
        /// worker and read by the progress and completion handlers.
        /// </summary>
        public int sentSuccessfulCount = 0;
        private int sendCancelCount;
        private int sendFailedCount;
        long needSendLength;
        long sentSuccessfulLength;
        private string currentLocalDir = "";
        private bool isDMFile = false;
        /// <summary>
        /// Set when a device folder could not be listed or its local folder could not be created;
        /// it forces a No result.
        /// </summary>
        private bool expandFailed = false;
        #endregion
        #region Constructor
        /// <summary>
        /// Single-file transfer: wraps the one source and target into one-item lists.
        /// </summary>
        public FileTran(string sorceFile, string targetFile, int direction)
        {
            InitializeComponent();
            this.sourceFiles = new List<string>(1);
            this.targetFiles = new List<string>(1);
            this.sourceFiles.Add(sorceFile);
            this.targetFiles.Add(targetFile);
            this.direction = direction;
            this.isDMFile = false;
        }

        /// <summary>
        /// Uses the caller's lists as they are; callers must keep them the same length.
        /// </summary>
        public FileTran(IList<string> sorceFiles, IList<string> targetFiles, int direction)
        {
            InitializeComponent();
            this.sourceFiles = sorceFiles;
            this.targetFiles = targetFiles;
            this.direction = direction;
            this.isDMFile = false;
        }

        /// <summary>
        /// Starts with empty path lists; they are filled during the receive worker by walking the
        /// DMFile tree under currentLocalDir.
        /// </summary>
        public FileTran(IList<DMFile> sorceFiles,string currentLocalDir, int direction)
        {
            InitializeComponent();
            this.sourceFiles = new List<string>(1);
            this.targetFiles = new List<string>(1);
            this.sourceDMFiles = sorceFiles;
            this.direction = direction;
            this.currentLocalDir = currentLocalDir;
            this.isDMFile = true;
        }

        /// <summary>
        /// Copies both arrays into new lists; a length mismatch is caught later when the worker
        /// compares the counts.
        /// </summary>
        public FileTran(string[] sorceFilesArg, string[] targetFilesArg, int direction)
        {
            InitializeComponent();
            this.sourceFiles = new List<string>(sorceFilesArg.Length);
            this.targetFiles = new List<string>(sorceFilesArg.Length);
            foreach (string s in sorceFilesArg)
            {
                sourceFiles.Add(s);
            }
            foreach (string s in targetFilesArg)
            {
                targetFiles.Add(s);
            }
            this.direction = direction;
            this.isDMFile = false;
        }
        #endregion
        /// <summary>
        /// The labels are blanked before the worker starts so the designer placeholder text never
        /// shows; the IsBusy checks keep a worker from being started twice.
        /// </summary>
        private void FileTran_Load(object sender, EventArgs e)
        {
            lbFile.Text = "";
            lbFiles.Text = "";
            if (this.direction == 0)
            {
                if (bgwSendFile.IsBusy)
                {
                    return;
                }
                bgwSendFile.RunWorkerAsync();
            }
            else
            {
                if (bgwGetFile.IsBusy)
                {
                    return;
                }
                bgwGetFile.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Counts every file under the sources first so the overall bar has a total, then pushes
        /// them; nothing is sent if the lists are unpaired.
        /// </summary>
        private void bgwSendFile_DoWork(object sender, DoWorkEventArgs e)
        {
            if (sourceFiles != null && sourceFiles.Count > 0)
            {
                if (sourceFiles.Count != targetFiles.Count)
                {
                    return;
                }
                sentSuccessfulCount = 0;
                object[] obj = calcFile(sourceFiles);
                needSendCount += int.Parse(obj[0].ToString());
                needSendLength += long.Parse(obj[1].ToString());
                PushFiles(sourceFiles, targetFiles, bgwSendFile);
                // Joining the current thread with a timeout blocks it for about 1.5 seconds, so
                // the final progress stays visible before the completion handler closes the
                // dialog.
                Thread.CurrentThread.Join(1500);
            }
        }


        /// <summary>
        /// Requests cancellation of whichever worker is running, then sets DialogResult to Cancel,
        /// which closes the modal dialog without waiting for the worker.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (bgwGetFile.IsBusy)
            {
                bgwGetFile.CancelAsync();
                bgwGetFile.Dispose();
            }
            if (bgwSendFile.IsBusy)
            {
                bgwSendFile.CancelAsync();
                bgwSendFile.Dispose();
            }
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// A UserState carries the index of the pair being handled as a string; a call without it
        /// refreshes only the per-file bar.
        /// </summary>
        private void bgwSendFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    if (needSendCount > 0)
                    {
                        int count = Convert.ToInt32((string)e.UserState);
                        lbSource.Text = sourceFiles[count];
                        lbTarget.Text = targetFiles[count];
                        // Integer percentage of items done, e.g. 3 of 8 gives 300 / 8 = 37.
                        int percent = sentSuccessfulCount * 100 / needSendCount;
                        pbFiles.Value = percent;
                        lbFiles.Text = sentSuccessfulCount + " of " + needSendCount + ", " + percent + "% Finished";
                        Text = lbFiles.Text;
                    }
                }
                // Any exception while updating the controls, such as a bad index or an
                // out-of-range bar value, is swallowed so progress reporting cannot end the
                // worker.
                pbFile.Value = e.ProgressPercentage;
                lbFile.Text = e.ProgressPercentage + "%";
            }
            catch { }
        }

        private void bgwSendFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Setting DialogResult closes the modal dialog. The result is OK only when the success
            // count equals needSendCount for paired lists, and No otherwise.
            if (this.sentSuccessfulCount == needSendCount && sourceFiles.Count == targetFiles.Count)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.No;
            }
        }

        /// <summary>
        /// Counters are reset on every run; needSendCount starts at 1 so the divisor is never zero
        /// before the real total is known.
        /// </summary>
        private void bgwGetFile_DoWork(object sender, DoWorkEventArgs e)
        {
            sentSuccessfulCount = 0;
            expandFailed = false;
            needSendCount = 1;
            if (isDMFile)
            {
                if (sourceDMFiles == null || sourceDMFiles.Count == 0)
                {
                    return;
                }
                // Turns the selected device entries into flat path pairs and creates the matching
                // local folders before any copying.
                GetFiles(sourceDMFiles, currentLocalDir);
            }
            if (sourceFiles != null && sourceFiles.Count > 0)
            {
                if (sourceFiles.Count != targetFiles.Count)
                {
                    return;
                }
                needSendCount = sourceFiles.Count;
                for (int i = 0; i < sourceFiles.Count; i++)
                {
                    // Reports the index before copying so the labels show the current pair while
                    // FileService reports that file's percentage.
                    bgwGetFile.ReportProgress(0, i.ToString());

                    if (File.Exists(targetFiles[i]))
                    {
                        // Declining the replace prompt counts the item as done, so a skipped file
                        // still allows an OK result.
                        if (MessageBox.Show("The file exists, do you want to replace it?" + targetFiles[i], "Mobisynapse",
                                            MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            sentSuccessfulCount++;
                            continue;
                        }
                        try{
                            File.Delete(targetFiles[i]);
                        }
                        catch
                        {
                            // If the existing local file cannot be deleted, the loop stops; the
                            // remaining items stay uncounted, so the result is No.
                            break;
                        }
                    }
                    // A failed copy ends the run at once; the count then falls short of the list
                    // size and the completion handler reports No.
                    if (!FileService.GetDeviceFile(sourceFiles[i], targetFiles[i], bgwGetFile))
                    {
                        return;
                    }
                    else
                    {
                        this.sentSuccessfulCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Expands each entry in turn; a null list, as from an empty device folder, adds nothing.
        /// </summary>
        private void GetFiles(IList<DMFile> source, string currentDir)
        {
            if (source == null)
            {
                return;
            }
            foreach (DMFile sf in source)
            {
                GetFilesByDMFile(sf, currentDir);
            }
        }

        /// <summary>
        /// Files become one pair each; folders recurse with a deeper local path. Example:
        /// currentDir "C:\Out" and folder "Pics" holding "a.jpg" give the target
        /// "C:\Out\Pics\a.jpg" and create "C:\Out\Pics".
        /// </summary>
        private void GetFilesByDMFile(DMFile sf, string currentDir)
        {
            if (sf.IsFile)
            {
                sourceFiles.Add(sf.FullName);
                targetFiles.Add(currentDir + "\\"+sf.Name);
            }
            else
            {
                try
                {
                    currentDir = currentDir + "\\" + sf.Name;
                    if (!Directory.Exists(currentDir))
                    {
                        Directory.CreateDirectory(currentDir);
                    }
                    IList<DMFile> files = FileService.GetDeviceFiles(sf.FullName);
                    GetFiles(files, currentDir);
                }
                catch
                {
                    // The failure is only recorded; the pairs already collected are still copied,
                    // but the final result becomes No.
                    expandFailed = true;
                }
            }
        }

        /// <summary>
        /// Same display logic as the send handler, driven by bgwGetFile's reports.
        /// </summary>
        private void bgwGetFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    if (needSendCount > 0)
                    {
                        int count = Convert.ToInt32((string)e.UserState);
                        lbSource.Text = sourceFiles[count];
                        lbTarget.Text = targetFiles[count];
                        int percent = sentSuccessfulCount * 100 / needSendCount;
                        pbFiles.Value = percent;
                        lbFiles.Text = sentSuccessfulCount + " of " + needSendCount + ", " + percent + "% Finished";
                        Text = lbFiles.Text;
                    }
                }
                pbFile.Value = e.ProgressPercentage;
                lbFile.Text = e.ProgressPercentage + "%";
            }
            catch { }
        }
        /// <summary>
        /// Blocks about 1.5 seconds before closing, then reports OK only when every expanded pair
        /// was copied or skipped and the expansion had no failures.
        /// </summary>
        private void bgwGetFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Thread.CurrentThread.Join(1500);
            if (this.sentSuccessfulCount == sourceFiles.Count && !expandFailed)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.No;
            }
        }



        /// <summary>
        /// A batch push files
        /// </summary>
        /// <param name="sourceFiles"></param>
        /// <param name="targetFiles"></param>
        /// <param name="worker"></param>
        /// <returns></returns>
        private bool PushFiles(IList<string> sourceFiles, IList<string> targetFiles, BackgroundWorker worker)
        {
            // Each top-level pair may be a file or a folder; a folder is copied recursively with
            // device paths joined by "/".
            for (int i = 0; i < sourceFiles.Count; i++)
            {
                string sf = sourceFiles[i];
                string tf = targetFiles[i];

                bgwSendFile.ReportProgress(0, i.ToString());
                // if the file is exist on device, prompt user on replacing the file
                if (File.Exists(sf) && FileService.DeviceFileExist(tf))
                {
                    if (MessageBox.Show("The file exists, do you want to replace it?" + tf, "Mobisynapse",
                                        MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        sentSuccessfulCount++;
                        continue;
                    }
                    else if (!FileService.RemoveFile(tf))
                    {
                        // A failed removal leaves the loop, so the remaining pairs are not pushed
                        // and the success count stays short of the total.
                        break;
                    }
                }
                // Subfolders are pushed before the folder's own files, each through a one-pair
                // recursive call, so a failure anywhere returns false up the chain.
                if (Directory.Exists(sf))
                {
                    DirectoryInfo dir = new DirectoryInfo(sf);
                    DirectoryInfo[] dis = dir.GetDirectories();
                    if (dis != null && dis.Length > 0)
                    {
                        foreach (DirectoryInfo di in dis)
                        {
                            IList<string> source = new List<string>();
                            source.Add(di.FullName);
                            IList<string> target = new List<string>();
                            string des = tf + "/" + di.Name;
                            target.Add(des);
                            if (!PushFiles(source, target, worker))
                            {
                                return false;
                            }
                        }
                    }
                    FileInfo[] files = dir.GetFiles();
                    if (files != null && files.Length > 0)
                    {
                        foreach (FileInfo fi in files)
                        {
                            string targetTemp = tf + "/" + fi.Name;
                            if (!FileService.PushFile(fi.FullName, targetTemp, worker))
                            {
                                return false;
                            }
                            else
                            {
                                this.sentSuccessfulCount++;
                                // A report without UserState only refreshes the per-file bar.
                                bgwSendFile.ReportProgress(0);
                            }
                        }
                    }
                }
                else if (File.Exists(sf))
                {
                    if (!FileService.PushFile(sf, tf, worker))
                    {
                        return false;
                    }
                    else
                    {
                        this.sentSuccessfulCount++;
                        bgwSendFile.ReportProgress(0);
                    }
                }
                else
                {
                    // A source that is neither a file nor a folder stops the batch.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 读取文件大小
        /// </summary>
        /// <param name="localFiles"></param>
        /// <returns></returns>
        private object[] calcFile(IList<string> localFiles)
        {
            // Returns a boxed file count and total byte length for the given paths, recursing into
            // folders. Example: a folder with files of 100 and 50 bytes and a subfolder with one
            // 10-byte file gives {3, 160}.
            int fileCount = 0;
            long fileLength = 0;
            for (int i = 0; localFiles != null && i < localFiles.Count; i++)
            {
                if (Directory.Exists(localFiles[i]))
                {

                    DirectoryInfo dir = new DirectoryInfo(localFiles[i]);
                    DirectoryInfo[] dis = dir.GetDirectories();
                    if (dis != null && dis.Length > 0)
                    {
                        foreach (DirectoryInfo di in dis)
                        {
                            IList<string> source = new List<string>();
                            source.Add(di.FullName);
                            // The boxed result of the recursive call is read back through ToString
                            // and parsed, matching how the send worker reads it.
                            object[] obj = calcFile(source);
                            fileCount += int.Parse(obj[0].ToString());
                            fileLength += long.Parse(obj[1].ToString());
                        }
                    }
                    FileInfo[] files = dir.GetFiles();
                    if (files != null && files.Length > 0)
                    {
                        fileCount += files.Length;
                        foreach (FileInfo fi in files)
                        {
                            fileLength += fi.Length;
                        }
                    }
                }
                else if (File.Exists(localFiles[i]))
                {
                    fileCount++;
                    FileInfo fi = new FileInfo(localFiles[i]);
                    fileLength += fi.Length;
                }
            }
            return new object[] { fileCount, fileLength };
        }
    }
}
