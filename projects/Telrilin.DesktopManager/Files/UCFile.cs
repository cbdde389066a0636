using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Media;

namespace Telrilin.DesktopManager.Files
{
    /// <summary>
    /// The Files page: the phone's storage, one folder at a time, starting at the memory card.
    /// </summary>
    public partial class UCFile : UserControl
    {
        #region Properties

        /// <summary>
        /// The folder a newly connected device is opened at
        /// </summary>
        private const string rootFolder = "/sdcard";

        /// <summary>
        /// The device folder shown in the list
        /// </summary>
        private string currentFolder = rootFolder;

        private Device currentDevice;

        /// <summary>
        /// revert message
        /// </summary>
        private string revMessage;

        #endregion

        public UCFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the current folder again; another device than the last one starts at /sdcard.
        /// </summary>
        public void LoadDeviceFiles()
        {
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            if (currentDevice == null || currentDevice.SerialNumber != SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                currentFolder = rootFolder;
            }
            LoadStart();
        }

        private void LoadStart()
        {
            if (this.bgwRefresh.IsBusy)
            {
                return;
            }
            lblPath.Text = currentFolder;
            lvFile.Items.Clear();
            lblLoadNum.Text = "0";
            lpLoad.Start();
            this.bgwRefresh.RunWorkerAsync(currentFolder);
        }

        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            string folder = (string)e.Argument;
            int totalCount = FileService.GetDeviceFilesCount(folder);
            int k = 0;
            int iter = 0;
            int continueNodata = 0;
            // The device is read page by page with iter, as the media pages do. After 11 empty
            // pages in a row the loop gives up.
            while (k < totalCount)
            {
                IList<DMFile> files = FileService.GetDeviceFiles(folder, iter);
                int num = files == null ? 0 : files.Count;
                for (int m = 0; m < num; m++)
                {
                    bgwRefresh.ReportProgress(1, files[m]);
                    k++;
                }
                if (num > 0)
                {
                    continueNodata = 0;
                    iter++;
                }
                else
                {
                    continueNodata++;
                }
                if (continueNodata > 10)
                {
                    break;
                }
            }
            if (k < totalCount)
            {
                bgwRefresh.ReportProgress(50);
            }
        }

        private void bgwRefresh_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 50)
            {
                lblLoadNum.Text = "Fail to load files";
                return;
            }
            DMFile file = (DMFile)e.UserState;
            ListViewItem item = new ListViewItem(file.Name);
            item.SubItems.Add(file.IsFile ? FileService.GetFormatSize(file.Size).SizeDisplay : "Folder");
            item.SubItems.Add(file.ModifyTime.ToString("yyyy-MM-dd HH:mm"));
            item.Tag = file;
            lvFile.Items.Add(item);
            lblLoadNum.Text = lvFile.Items.Count.ToString();
        }

        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lpLoad.Stop();
            if (e.Error != null)
            {
                lblLoadNum.Text = "Fail to load files";
            }
        }

        /// <summary>
        /// The device path of a name in the current folder.
        /// </summary>
        private string GetDevicePath(string name)
        {
            return currentFolder.TrimEnd('/') + "/" + name;
        }

        private void lvFile_ItemActivate(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || lvFile.SelectedItems.Count != 1)
            {
                return;
            }
            DMFile file = (DMFile)lvFile.SelectedItems[0].Tag;
            if (!file.IsFile)
            {
                currentFolder = file.FullName;
                LoadStart();
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || currentFolder == "/")
            {
                return;
            }
            int index = currentFolder.TrimEnd('/').LastIndexOf('/');
            currentFolder = index <= 0 ? "/" : currentFolder.Substring(0, index);
            LoadStart();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadStart();
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || ofdFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string[] targets = new string[ofdFile.FileNames.Length];
            for (int i = 0; i < targets.Length; i++)
            {
                targets[i] = GetDevicePath(Path.GetFileName(ofdFile.FileNames[i]));
            }
            FileTran form = new FileTran(ofdFile.FileNames, targets, 0);
            if (form.ShowDialog() == DialogResult.No)
            {
                MessageBoxUtility.Show("Fail to upload the files.");
            }
            LoadStart();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || lvFile.SelectedItems.Count == 0 || fbdFolder.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            IList<DMFile> files = new List<DMFile>();
            foreach (ListViewItem item in lvFile.SelectedItems)
            {
                files.Add((DMFile)item.Tag);
            }
            FileTran form = new FileTran(files, fbdFolder.SelectedPath, 1);
            if (form.ShowDialog() == DialogResult.No)
            {
                MessageBoxUtility.Show("Fail to download the files.");
            }
        }

        private void btnNewFolder_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy)
            {
                return;
            }
            EditFolderForm form = new EditFolderForm("");
            form.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (!FileService.AddDeviceFolder(GetDevicePath(revMessage)))
            {
                MessageBoxUtility.Show("Fail to add a folder.");
                return;
            }
            LoadStart();
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || lvFile.SelectedItems.Count != 1)
            {
                return;
            }
            DMFile file = (DMFile)lvFile.SelectedItems[0].Tag;
            EditFolderForm form = new EditFolderForm("Rename", "New name:", file.Name);
            form.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            if (form.ShowDialog() != DialogResult.OK || revMessage.Equals(file.Name))
            {
                return;
            }
            DMFile newFile = new DMFile();
            newFile.Name = revMessage;
            newFile.FullName = GetDevicePath(revMessage);
            if (!FileService.UpdateDeviceFile(file, newFile))
            {
                MessageBoxUtility.Show("There is an error when renaming the file(or folder).");
                return;
            }
            LoadStart();
        }

        private void editFolder_TextReturnStart(string msg)
        {
            revMessage = msg;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || lvFile.SelectedItems.Count == 0)
            {
                return;
            }
            if (MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            string[] fileNames = new string[lvFile.SelectedItems.Count];
            for (int i = 0; i < fileNames.Length; i++)
            {
                fileNames[i] = ((DMFile)lvFile.SelectedItems[i].Tag).FullName;
            }
            int result = FileService.RemoveDeviceFiles(fileNames);
            if (result == FileService.RESULT_OF_FILE_DELETE_PARTY_SUCCESS)
            {
                MessageBoxUtility.Show("Some of the files could not be deleted.");
            }
            else if (result != FileService.RESULT_OF_FILE_DELETE_SUCCESS)
            {
                MessageBoxUtility.Show("Fail to delete the files.");
            }
            LoadStart();
        }

        private void btnCapture_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy)
            {
                return;
            }
            sfdCapture.FileName = "Screen" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            if (sfdCapture.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (!FileService.CaptureScreen(sfdCapture.FileName, null))
            {
                MessageBoxUtility.Show("Fail to capture the screen.");
            }
        }
    }
}
