/*
 * A WinForms control that syncs videos between an Android device and the desktop library, in
 * either or both directions. LoadDataSource stores the two video lists, loads the saved sync
 * records for the device and fills the checklist. btnSave_Click saves the chosen directions,
 * copies the checkbox states and starts bgwSync. bgwSync_DoWork may first page the device videos
 * in from MediaService, then pulls unrecorded device videos to disk, pushes checked local videos
 * to the device and rewrites the records. Progress reaches the label and bar through
 * ProgressChanged, and the close handler runs on cancel or when the worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.XML;

namespace Telrilin.DesktopManager.Media
{
    public partial class UCVideoSettings : UserControl
    {
        #region field

        /// <summary>
        /// Device folder for pushed videos; AddMediaToDevice joins it directly with the display
        /// name, so it keeps its trailing slash.
        /// </summary>
        private const string Default_Folder = "/sdcard/DCIM/";
        /// <summary>
        /// Both lists keep the caller's list objects, so videos added during a sync also appear in
        /// the caller's lists.
        /// </summary>
        private List<BaseMedia> localVideos = null;
        private IList<BaseMedia> deviceVideos = null;
        private string deviceId = "";
        private MediaService mediaService = new MediaService();
        /// <summary>
        /// Set false by each LoadDataSource and true as soon as the worker starts.
        /// </summary>
        public bool isSync;
        /// <summary>
        /// Highest local video id; reset from WriteXml.GetVideoMax at the start of each sync and
        /// raised by one for each pulled file.
        /// </summary>
        private int maxVideoId = 0;
        /// <summary>
        /// True when the caller supplied the device list; when false, DoWork fetches it from
        /// mediaService first.
        /// </summary>
        private bool isLoadVideo = false;
        public delegate void CloseHander();
        /// <summary>
        /// Subscribed through CloseHanderStart and invoked directly by the cancel, completion and
        /// nothing-to-sync paths.
        /// </summary>
        private CloseHander c;
        /// <summary>
        /// Sync records pairing a LocalId with a PhoneId, read per deviceId in InitLocalVideoList
        /// and written back at the end of DoWork.
        /// </summary>
        private List<SyncInfo> info;
        /// <summary>
        /// Checkbox states copied on the UI thread before the worker starts, so DoWork never reads
        /// lvVideos; entry i belongs to localVideos[i].
        /// </summary>
        private List<bool> checkedApp = new List<bool>();
        /// <summary>
        /// Name of the video being processed; ProgressChanged shows it when a report carries no
        /// text.
        /// </summary>
        private string currentName = "";
        #endregion
        public UCVideoSettings()
        {
            InitializeComponent();
            // Needs the controls built by InitializeComponent, and its Checked assignments fire
            // the designer-wired handlers.
            LoadStatus();
        }


        /// <summary>
        /// Null lists become empty lists, so DoWork can count and add to them without checks.
        /// </summary>
        public void LoadDataSource(List<BaseMedia> localVideos, IList<BaseMedia> deviceVideos, string deviceId)
        {
            isSync = false;
            this.localVideos = localVideos;
            isLoadVideo = true;
            this.deviceVideos = deviceVideos;
            if (this.deviceVideos == null)
            {
                this.deviceVideos = new List<BaseMedia>();
            }
            if (this.localVideos == null)
            {
                this.localVideos = new List<BaseMedia>();
            }
            this.deviceId = deviceId;
            InitLocalVideoList();
        }

        /// <summary>
        /// The device list starts empty and isLoadVideo is false, so DoWork loads the device videos
        /// before syncing.
        /// </summary>
        public void LoadDataSource(List<BaseMedia> localVideos, string deviceId)
        {
            isSync = false;
            this.localVideos = localVideos;
            isLoadVideo = false;
            deviceVideos = new List<BaseMedia>();
            if (this.localVideos == null)
            {
                this.localVideos = new List<BaseMedia>();
            }
            this.deviceId = deviceId;
            InitLocalVideoList();
        }

        /// <summary>
        /// Only requests cancellation; the worker stops at its next CancellationPending check, and
        /// unlike btnCancel_Click the close handler is not called here.
        /// </summary>
        public void CancelSync()
        {
            try
            {
                if (bgwSync.IsBusy)
                {
                    bgwSync.CancelAsync();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds one item per local video in list order, which is what lets checkedApp index
        /// localVideos directly. A video that already has a record for its LocalId starts
        /// unchecked, so by default only unrecorded videos are pushed.
        /// </summary>
        private void InitLocalVideoList()
        {
            lvVideos.Items.Clear();
            info = ReadXml.ReadVideoSyncInfo(deviceId);
            foreach (var app in localVideos)
            {
                var item = lvVideos.Items.Add(app.DisplayName);
                var index = IsExistedSyncInfoForLocal(app, info);
                if (index >= 0)
                {
                    item.Checked = false;
                }
                else
                {
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// In the one-way branch, setting rbOneSync runs DealWith through the radio handlers. If
        /// both saved flags are false, that checks the from-device box before the boxes are
        /// enabled.
        /// </summary>
        private void LoadStatus()
        {
            cbSyncFromDevice.Checked = Settings.IsExportVideoFromDevice;
            cbSyncToDevice.Checked = Settings.IsImportVideoToDevice;
            if (cbSyncFromDevice.Checked && cbSyncToDevice.Checked)
            {
                rbTwoSync.Checked = true;
                cbSyncToDevice.Enabled = false;
                cbSyncFromDevice.Enabled = false;
            }
            else
            {
                rbOneSync.Checked = true;
                cbSyncToDevice.Enabled = true;
                cbSyncFromDevice.Enabled = true;
            }
            if (cbSyncToDevice.Checked)
            {
                lvVideos.Enabled = true;
            }
            else
            {
                lvVideos.Enabled = false;
            }
        }

        /// <summary>
        /// The two settings are saved before the busy check, so clicking during a sync still stores
        /// the new choice.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cbSyncFromDevice.Checked)
            {
                Settings.IsExportVideoFromDevice = true;
            }
            else
            {
                Settings.IsExportVideoFromDevice = false;
            }

            if (cbSyncToDevice.Checked)
            {
                Settings.IsImportVideoToDevice = true;
            }
            else
            {
                Settings.IsImportVideoToDevice = false;
            }

            if (bgwSync.IsBusy)
            {
                return;
            }

            // Reachable in one-way mode after the user clears both boxes; the control then closes
            // without syncing.
            if (!cbSyncFromDevice.Checked && !cbSyncToDevice.Checked)
            {
                c();
                return;
            }
            // States are copied only when pushing, since only the push loop reads checkedApp.
            if (Settings.IsImportVideoToDevice)
            {
                checkedApp.Clear();
                for (int i = 0; i < lvVideos.Items.Count; i++)
                {
                    checkedApp.Add(lvVideos.Items[i].Checked);
                }
            }
            bgwSync.RunWorkerAsync();
        }

        public event CloseHander CloseHanderStart
        {
            add
            {
                c += value;
            }
            remove
            {
                c -= value;
            }
        }

        /// <summary>
        /// Closes at once even while a sync runs. In that case the handler runs here and again from
        /// bgwSync_RunWorkerCompleted once the worker stops.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (bgwSync.IsBusy)
                {
                    bgwSync.CancelAsync();
                }
            }
            catch
            {
            }
            c();
        }

        /// <summary>
        /// Runs on the worker thread; it talks to the UI only through ReportProgress.
        /// </summary>
        private void bgwSync_DoWork(object sender, DoWorkEventArgs e)
        {
            isSync = true;
            bgwSync.ReportProgress(0, "Loading...");
            if (!isLoadVideo)
            {
                // The same type argument 1 is passed to GetMediaCount, GetObjectsByIter and
                // AddObject.
                int count = mediaService.GetMediaCount(1);
                if (count > 0)
                {
                    bgwSync.ReportProgress(1, "Preparing data...");
                    int alreadyInt = 0;
                    int index = 0;
                    int ingoreFlag = 0;//when the numbers of resolving unsuccess are more than 10,quit!
                    // The page index moves on only when a page returns items, so an empty page is
                    // asked for again. Eleven empty pages in a row make ingoreFlag 11 and stop the
                    // loop, and the count check below then ends the sync.
                    while (alreadyInt < count)
                    {
                        if (bgwSync.CancellationPending)
                        {
                            bgwSync.ReportProgress(100, "Cancel");
                            return;
                        }
                        var videos = mediaService.GetObjectsByIter(1, index);
                        int videoCount = videos == null ? 0 : videos.Count;
                        for (int i = 0; i < videoCount; i++)
                        {
                            deviceVideos.Add(videos[i]);
                        }
                        alreadyInt += videoCount;
                        bgwSync.ReportProgress(1, string.Format("Preparing data:{0}/{1}", alreadyInt, count));
                        if (videoCount > 0)
                        {
                            ingoreFlag = 0;
                            index++;
                        }
                        else
                        {
                            ingoreFlag++;
                        }
                        if (ingoreFlag > 10)
                        {
                            break;
                        }
                    }
                    if (alreadyInt < count)
                    {
                        bgwSync.ReportProgress(100, "Fail to load video from the device.");
                        return;
                    }
                }
            }
            // Zero is raised to 1 so the percentage divisions below cannot divide by zero. For
            // example, 3 device and 2 local videos give max 5, and the first pulled video reports
            // 1*98/5 = 19.
            int max = deviceVideos.Count + localVideos.Count;
            if (max == 0)
            {
                max = 1;
            }
            maxVideoId = WriteXml.GetVideoMax();//last id
            // With no records, GetNewVideo treats every device video as new, and the pairings are
            // rebuilt from scratch.
            if (deviceVideos.Count == 0 || localVideos.Count == 0)//In order to avoid each sync the document has updated, edit sync can only be in the media is not empty so clear
            {
                info.Clear();
            }
            int alreadSync = 0;//already sync
            string defaultApp = ReadXml.GetDefaultAppPath();


            if (Settings.IsExportVideoFromDevice)
            {
                // Only device videos whose PhoneId has no record are handled. A cancel here
                // returns before the records are rewritten, although files already pulled stay on
                // disk.
                List<BaseMedia> newDeviceVideos = GetNewVideo(deviceVideos, info);
                string defaultVideo = ReadXml.GetDefaultVideoPath();
                List<BaseMedia> newVideo = new List<BaseMedia>();
                foreach (var v in newDeviceVideos)
                {
                    if (bgwSync.CancellationPending)
                    {
                        return;
                    }
                    alreadSync++;
                    currentName = v.DisplayName;
                    bgwSync.ReportProgress((alreadSync * 98) / max, v.DisplayName);
                    // A match here leads to a pairing record, not a new file.
                    int index = GetLocalMedia(v);/*isExisted*/
                    if (index == -1)
                    {
                        // Null means the device path has a segment that cannot be used as a local
                        // name, and the video is skipped.
                        string path = GetLocalPathByRemotepath(defaultVideo, v.Path);
                        if (path == null)
                        {
                            continue;
                        }
                        try
                        {
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                        }
                        catch
                        { }

                        if (FileService.PullFile(v.Path, path, bgwSync))
                        {
                            SyncInfo st = new SyncInfo();
                            // Increments maxVideoId and uses the result for both the record and
                            // the new entry; for example, 41 becomes 42, and LocalId and lv.Id are
                            // both 42.
                            st.LocalId = maxVideoId = ++maxVideoId;
                            // The phone id is read from the device record, which keeps its own id.
                            st.PhoneId = Convert.ToInt32(v.Id);
                            st.SyncTime = DateTime.Now;
                            info.Add(st);

                            // A separate local entry carries the local id and local path, so the
                            // device record it came from is left as it is.
                            BaseMedia lv = new BaseMedia();
                            lv.Id = maxVideoId.ToString();
                            lv.Path = path;
                            lv.DisplayName = v.DisplayName;
                            lv.Title = v.Title;
                            lv.Size = v.Size;
                            lv.UpdateTime = v.UpdateTime;
                            lv.MimeType = v.MimeType;
                            lv.Duration = v.Duration;
                            lv.Artist = v.Artist;
                            lv.Album = v.Album;
                            newVideo.Add(lv);
                        }
                    }
                    else
                    {
                        // The file is pulled again only if the matched local file is missing. Any
                        // failure is ignored and the pairing is still recorded.
                        try
                        {
                            if (!File.Exists(localVideos[index].Path))
                            {
                                FileService.PullFile(v.Path, localVideos[index].Path, bgwSync);
                            }
                        }
                        catch
                        { }

                        //build a relationship
                        SyncInfo st = new SyncInfo();
                        st.LocalId = Convert.ToInt32(localVideos[index].Id);
                        st.PhoneId = Convert.ToInt32(v.Id);
                        st.SyncTime = DateTime.Now;
                        info.Add(st);
                    }
                }
                // New entries are appended only after the loop, so GetLocalMedia does not match
                // against them. The earlier entries keep their indexes, which checkedApp relies
                // on.
                for (int i = 0; i < newVideo.Count; i++)
                {
                    localVideos.Add(newVideo[i]);
                }
                // Called even when newVideo is empty, with the latest maxVideoId.
                WriteXml.AppendBaseVideoMediaToXml(newVideo, maxVideoId);
            }
            if (Settings.IsImportVideoToDevice)
            {
                // A cancel here only leaves the loop, so the records are still rewritten and the
                // success message is still reported.
                for (int i = 0; i < checkedApp.Count; i++)
                {
                    if (bgwSync.CancellationPending)
                    {
                        break;
                    }
                    if (!checkedApp[i])
                    {
                        continue;
                    }
                    BaseMedia v = localVideos[i];
                    currentName = v.DisplayName;
                    // The counter carries on from the pull phase, so the bar keeps moving forward
                    // across both phases.
                    bgwSync.ReportProgress((++alreadSync * 100) / max, currentName);
                    int index = IsExistedSyncInfoForLocal(v, info);
                    if (index == -1)
                    {
                        if (File.Exists(v.Path))
                        {
                            int id = AddMediaToDevice(v);
                            if (id > 0)
                            {
                                SyncInfo st = new SyncInfo();
                                st.LocalId = Convert.ToInt32(v.Id);
                                st.PhoneId = id;
                                st.SyncTime = DateTime.Now;
                                st.IsSync = true;
                                info.Add(st);
                            }
                        }
                    }
                    else
                    {
                        // A recorded video is pushed again only when its PhoneId is missing from
                        // deviceVideos, and the record then takes the new device id.
                        int phoneId = info[index].PhoneId;
                        if (phoneId > 0)
                        {
                            int mediaIndex = GetDeviceMediaIndexById(phoneId);
                            if (mediaIndex == -1)//don't exist in device,but sync info ok so resync!
                            {
                                if (File.Exists(v.Path))
                                {
                                    int id = AddMediaToDevice(v);
                                    if (id > 0)
                                    {
                                        info[index].PhoneId = id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Saves the records built during this run, replacing the stored records for this
            // device.
            WriteXml.ReWriteVideoSyncInfo(deviceId, info);
            bgwSync.ReportProgress(100, "Sync videos successfully.");
        }

        /// <summary>
        /// Returns the new device id, or 0 when no free path is found, the push fails or anything
        /// throws. Callers treat only values above 0 as success.
        /// </summary>
        private int AddMediaToDevice(BaseMedia localVideo)
        {
            try
            {
                // The free-path search compares against deviceVideos, so adding vd below keeps
                // later pushes from reusing the same path.
                string path = GetPathForDevice(Default_Folder + localVideo.DisplayName, 0);
                if (!string.IsNullOrEmpty(path) && FileService.PushFile(localVideo.Path, path, bgwSync))
                {
                    BaseMedia vd = new BaseMedia();
                    vd.Path = path;
                    vd.DisplayName = localVideo.DisplayName;
                    vd.Title = localVideo.Title;
                    vd.Size = localVideo.Size;
                    vd.UpdateTime = localVideo.UpdateTime;
                    vd.MimeType = localVideo.MimeType;
                    vd.Duration = localVideo.Duration;
                    // Registers the pushed file with the device media store using the same type
                    // argument 1.
                    int id = mediaService.AddObject(vd, 1);
                    vd.Id = id.ToString();
                    // Also lets GetDeviceMediaIndexById find the new id later in the same run.
                    deviceVideos.Add(vd);
                    return id;
                }
            }
            catch
            {
            }
            return 0;
        }

        #region is there sync info in local list

        /// <summary>
        /// -1 no exist
        /// </summary>
        /// <param name="s"></param>
        /// <param name="infos"></param>
        /// <returns></returns>
        private int IsExistedSyncInfoForLocal(BaseMedia s, List<SyncInfo> infos)
        {
            // Returns the first record whose LocalId equals the parsed Id, or -1. Id is parsed
            // again on each comparison, so a non-numeric Id throws.
            int index = -1;
            int result = -1;
            foreach (var info in infos)
            {
                index++;
                if (info.LocalId == Convert.ToInt32(s.Id))
                {
                    result = index;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// get the device media by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private int GetDeviceMediaIndexById(int id)
        {
            // Linear search comparing parsed device ids; returns the first index, or -1.
            int result = -1;
            for (int i = 0; i < deviceVideos.Count; i++)
            {
                if (Convert.ToInt32(deviceVideos[i].Id) == id)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        #region Need to synchronize the media from the phone to the local PC list

        private List<BaseMedia> GetNewVideo(IList<BaseMedia> deviceMedia, List<SyncInfo> infos)
        {
            List<BaseMedia> result = new List<BaseMedia>();
            // With no records, every device video counts as new.
            if (infos == null || infos.Count == 0)
            {
                result.AddRange(deviceMedia);
            }
            else
            {
                foreach (var s in deviceMedia)
                {
                    if (IsExistedSyncInfoForDevice(s, infos) == -1) //no exist
                    {
                        result.Add(s);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// -1 no exist
        /// </summary>
        /// <param name="s"></param>
        /// <param name="infos"></param>
        /// <returns></returns>
        private int IsExistedSyncInfoForDevice(BaseMedia s, List<SyncInfo> infos)
        {
            // Same search as IsExistedSyncInfoForLocal, but matching PhoneId against the device
            // video's Id.
            int index = -1;
            int result = -1;
            foreach (var info in infos)
            {
                index++;
                if (info.PhoneId == Convert.ToInt32(s.Id))
                {
                    result = index;
                    break;
                }
            }
            return result;
        }

        #endregion

        #region whether it exist in the local

        private int GetLocalMedia(BaseMedia s)
        {
            int index = 0;
            int result = -1;
            // A match needs equal Size and then the same display name, the same title, or the same
            // file name. The local path is split at the last backslash and the device path at the
            // last slash. For example, C:\lib\a.mp4 and /sdcard/DCIM/a.mp4 of the same size match.
            foreach (var m in localVideos)
            {
                if (m.Size == s.Size)
                {
                    if (m.DisplayName == s.DisplayName || m.Title == s.Title || m.Path.Substring(m.Path.LastIndexOf('\\') + 1).Equals(s.Path.Substring(s.Path.LastIndexOf('/') + 1)))
                    {
                        result = index;
                        break;
                    }
                }
                index++;
            }
            return result;
        }

        /// <summary>
        /// Mirrors the device folders under the library path. For example, D:\Videos with
        /// /sdcard/DCIM/a.mp4 creates D:\Videos\sdcard and D:\Videos\sdcard\DCIM, then returns
        /// D:\Videos\sdcard\DCIM\a.mp4.
        /// </summary>
        private String GetLocalPathByRemotepath(string defaultLibPath, string path)
        {
            string key = path;
            String[] words = key.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string fileName = path.Substring(path.LastIndexOf('/') + 1);
            foreach (var word in words)
            {
                // A '.' or '..' segment, or one with characters not allowed in a file name,
                // returns null, so no path outside the library folder is built.
                if (!IsPlainName(word))
                {
                    return null;
                }
            }
            if (fileName.Length > 0 && !IsPlainName(fileName))
            {
                return null;
            }
            string tempPath = defaultLibPath;
            // The last segment is the file name, so the loop creates folders only for the segments
            // before it.
            for (int i = 0; i < words.Length - 1; i++)
            {
                tempPath = tempPath + Path.DirectorySeparatorChar + words[i];
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
            }
            return Path.Combine(tempPath, fileName);
        }

        private static bool IsPlainName(string name)
        {
            // Rejects the two relative names and any name containing a character from
            // Path.GetInvalidFileNameChars.
            return name != "." && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        #endregion

        #region create the unique path for the phone file

        /// <summary>
        /// the recurve find fit path(generate next free path)
        /// </summary>
        /// <param name="path"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetPathForDevice(string path, int index)
        {
            // For index n > 0, n is inserted before the last dot: with /sdcard/DCIM/clip.mp4
            // taken, it tries clip1.mp4, then clip2.mp4, recursing once per taken name. A name
            // with no dot makes Substring throw once a suffix is needed, and AddMediaToDevice's
            // catch turns that into 0.
            string tempPath = path;
            if (index > 0)
            {
                var lastIndex = path.LastIndexOf('.');
                tempPath = path.Substring(0, lastIndex) + index + path.Substring(lastIndex);
            }
            for (int i = 0; i < deviceVideos.Count; i++)
            {
                if (deviceVideos[i].Path.Equals(tempPath))
                {
                    index++;
                    tempPath = "";
                    break;
                }
            }
            if (string.IsNullOrEmpty(tempPath))
            {
                return GetPathForDevice(path, index);
            }
            return tempPath;
        }

        #endregion

        #region the event of the background worker

        /// <summary>
        /// Runs on the UI thread. A report without a state shows currentName and the percentage and
        /// leaves the bar as it is; a report with a state shows its text and moves the bar.
        /// Exceptions from the label or bar are ignored.
        /// </summary>
        private void bgwSync_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState == null)
                {
                    lblSync.Text = currentName + ": " + e.ProgressPercentage + "%";
                }
                else
                {
                    lblSync.Text = e.UserState.ToString();
                    pbSync.Value = e.ProgressPercentage;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs after success, failure or cancel, so the control always closes once the worker
        /// ends.
        /// </summary>
        private void bgwSync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            c();
        }

        #endregion

        #endregion

        private void rbTwoSync_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio handler sets the other button to the opposite state; assigning the value
            // it already has raises no event, which ends the chain. DealWith may run more than
            // once per click.
            this.rbOneSync.Checked = !this.rbTwoSync.Checked;
            DealWith();
        }

        private void rbOneSync_CheckedChanged(object sender, EventArgs e)
        {
            this.rbTwoSync.Checked = !this.rbOneSync.Checked;
            DealWith();
        }

        private void DealWith()
        {
            // Two-way forces both directions on and locks them. Switching to one-way unlocks them
            // and keeps only the from-device direction when both were on, or turns it on when
            // neither was.
            if (rbTwoSync.Checked)
            {
                cbSyncToDevice.Checked = true;
                cbSyncFromDevice.Checked = true;
                cbSyncToDevice.Enabled = false;
                cbSyncFromDevice.Enabled = false;
            }
            else if (rbOneSync.Checked)
            {
                cbSyncToDevice.Enabled = true;
                cbSyncFromDevice.Enabled = true;
                if (cbSyncToDevice.Checked && cbSyncFromDevice.Checked)
                {
                    cbSyncToDevice.Checked = false;
                }
                else if (!cbSyncToDevice.Checked && !cbSyncFromDevice.Checked)
                {
                    cbSyncFromDevice.Checked = true;
                }
            }
        }

        /// <summary>
        /// The list only matters when pushing to the device, so it is enabled only while that box
        /// is checked.
        /// </summary>
        private void cbAppToDevice_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSyncToDevice.Checked)
            {
                lvVideos.Enabled = true;
            }
            else
            {
                lvVideos.Enabled = false;
            }
        }
    }
}
