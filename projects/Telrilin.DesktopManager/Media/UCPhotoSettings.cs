/*
 * Lets the user either import new photos from an Android device or run a two-way photo sync with
 * the desktop library, and saves those choices to Settings. The transfer runs on the bgwSync
 * BackgroundWorker. The worker can first fetch the device photo list page by page. It then reads
 * the library photos and this device's sync records, where each SyncInfo pairs a library id with a
 * device id and a last sync time. Import only pulls device photos that have no record, while sync
 * also pushes new library photos, removes entries whose counterpart is gone, and copies the newer
 * side of each pair. The fields mediaObjList, localPhotos, info and maxPhotoId are shared by
 * DoWork and its helpers, and info must be loaded in btnSave_Click before the worker starts.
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
    public partial class UCPhotoSettings : UserControl
    {
        /// <summary>
        /// Device folder that new library photos are pushed into, joined with the photo's
        /// DisplayName and made unique by GetPath.
        /// </summary>
        private const string Default_Folder = "/sdcard/DCIM/";
        private MediaService mediaService = new MediaService();

        /// <summary>
        /// Device photo list, either given by the caller or filled by DoWork when isLoadPhoto is
        /// false; pushed photos are added to it so GetPath sees their names as taken.
        /// </summary>
        private IList<BaseMedia> mediaObjList;
        private string deviceId = null;
        /// <summary>
        /// Name of the file being handled, shown by bgwSync_ProgressChanged when a report carries
        /// no text.
        /// </summary>
        private string currentLoadMediaFile = "";
        /// <summary>
        /// Library photos read from XML at the start of each run; both passes of two-way sync add,
        /// change and remove entries before the list is written back.
        /// </summary>
        private List<BaseMedia> localPhotos;
        /// <summary>
        /// Highest library photo id; each newly pulled photo takes the next value, so 41 becomes
        /// 42.
        /// </summary>
        private int maxPhotoId = 0;
        /// <summary>
        /// True when the caller supplied the device list, so DoWork does not fetch it.
        /// </summary>
        private bool isLoadPhoto = false;
        public bool isSync = false;

        /// <summary>
        /// Used when the caller already holds the device photo list; a null list becomes empty, so
        /// that device side then has nothing to offer.
        /// </summary>
        public UCPhotoSettings(string deviceId, IList<BaseMedia> mediaObjList)
        {
            InitializeComponent();
            // LoadStatus must follow InitializeComponent because it sets the check boxes and radio
            // buttons created there.
            LoadStatus();
            this.deviceId = deviceId;
            isLoadPhoto = true;
            this.mediaObjList = mediaObjList;
            if (this.mediaObjList == null)
            {
                this.mediaObjList = new List<BaseMedia>();
            }
        }

        /// <summary>
        /// Used without a device list; DoWork fetches the photos itself before syncing.
        /// </summary>
        public UCPhotoSettings(string deviceId)
        {
            InitializeComponent();
            LoadStatus();
            this.deviceId = deviceId;
            isLoadPhoto = false;
            mediaObjList = new List<BaseMedia>();
        }

        /// <summary>
        /// Asks for cancellation only while a run is active; the worker loops check
        /// CancellationPending before each photo.
        /// </summary>
        public void CancelSync()
        {
            try
            {
                if (this.bgwSync.IsBusy)
                {
                    this.bgwSync.CancelAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies the saved settings into the controls; cbSync is always checked here.
        /// </summary>
        private void LoadStatus()
        {
            this.cbDeleteLib.Checked = Settings.IsDeletePhotoLib;
            this.cbSync.Checked = true;
            this.rbAdd.Checked = !Settings.Is2SyncForPhoto;
            this.rbSync.Checked = Settings.Is2SyncForPhoto;
        }

        /// <summary>
        /// Stores the chosen options, then starts the worker with "Sync" or "Import" as its
        /// argument.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.cbDeleteLib.Checked)
            {
                Settings.IsDeletePhotoLib = true;
            }
            else
            {
                Settings.IsDeletePhotoLib = false;
            }
            // The mode is stored only while cbSync is checked; rbAdd selected means import only.
            if (this.cbSync.Checked)
            {
                if (this.rbAdd.Checked)
                {
                    Settings.Is2SyncForPhoto = false;
                }
                else
                {
                    Settings.Is2SyncForPhoto = true;
                }
            }
            // Options are still saved, but a second run is never started while one is active.
            if (this.bgwSync.IsBusy)
            {
                return;
            }
            // With sync unchecked the options are saved and the control closes without a run.
            if (!this.cbSync.Checked)
            {
                CloseHanderStart();
                return;
            }
            isSync = true;
            // Sync records are read on the UI thread before the worker starts; DoWork replaces a
            // null result with an empty list.
            info = ReadXml.ReadPhotoSyncInfo(this.deviceId);
            if (Settings.Is2SyncForPhoto)
            {
                this.bgwSync.RunWorkerAsync("Sync");
            }
            else
            {
                this.bgwSync.RunWorkerAsync("Import");
            }
            
        }

        /// <summary>
        /// Raised so the host closes the control: on cancel, on saving without sync, and when the
        /// worker completes.
        /// </summary>
        public delegate void CloseHander();
        public event CloseHander CloseHanderStart;

        /// <summary>
        /// Raises the close event at once, without waiting for the worker to stop.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.bgwSync.CancelAsync();
            CloseHanderStart();
        }

        /// <summary>
        /// Sync records for this device; read in btnSave_Click, changed during the run and
        /// rewritten at its end.
        /// </summary>
        private List<SyncInfo> info;

        /// <summary>
        /// Runs on the worker thread. Any exception is caught at the end, so a failure ends the run
        /// quietly and RunWorkerCompleted still runs.
        /// </summary>
        private void bgwSync_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (info == null)
                {
                    info = new List<SyncInfo>();

                }
                this.bgwSync.ReportProgress(1, "Start...");

                // Fetches device photos page by page with an increasing page index until the
                // reported count is reached.
                if (!isLoadPhoto)
                {
                    int photoCount = mediaService.GetMediaCount(0, false);
                    mediaObjList = new List<BaseMedia>();
                    if (photoCount > 0)
                    {
                        // errorTime counts consecutive empty pages and resets after any non-empty
                        // page.
                        int currentCount = 0, begIndex = 0, errorTime = 0;
                        this.bgwSync.ReportProgress(1, "Preparing data...");
                        while (currentCount < photoCount)
                        {
                            if (this.bgwSync.CancellationPending)
                            {
                                this.bgwSync.ReportProgress(100, "Cancel");
                                return;
                            }
                            IList<BaseMedia> mediaObjects = this.mediaService.GetObjectsByIter(0, begIndex, false);
                            int add = (mediaObjects == null ? 0 : mediaObjects.Count);
                            if (add > 0)
                            {
                                errorTime = 0;
                                begIndex++;
                                for (int i = 0; i < add; i++)
                                {
                                    mediaObjList.Add(mediaObjects[i]);
                                }
                                currentCount += add;
                                this.bgwSync.ReportProgress(1, string.Format("Preparing data:{0}/{1}", currentCount, photoCount));
                            }
                            else
                            {
                                errorTime++;
                            }
                            // After 11 empty pages in a row the loop stops; if fewer photos than
                            // the count were gathered, the run reports failure and ends.
                            if (errorTime > 10)
                            {
                                break;
                            }
                        }
                        if (currentCount < photoCount)
                        {
                            this.bgwSync.ReportProgress(100, "Fail to load photo from the device.");
                            return;
                        }
                    }
                }

                localPhotos = new List<BaseMedia>();
                // Fills localPhotos and maxPhotoId from the library XML.
                ReadXml.ReadXmlFromPhotoFile(ref localPhotos, ref maxPhotoId);
                // With no photos on either side the old records pair nothing, so they are dropped
                // and every device photo counts as new.
                if (mediaObjList.Count == 0 || localPhotos.Count == 0)
                {
                    info.Clear();//If there is no any photo for either, need to re-import.
                }
                // Import mode handles only device photos without a record; nothing is pushed or
                // deleted.
                if ("Import".Equals(e.Argument.ToString()))
                {
                    this.bgwSync.ReportProgress(2, "load...");

                    List<BaseMedia> newMedias = GetNewPhoto(mediaObjList, info);
                    string defaultLibPath = ReadXml.GetDefaultPhotoPath();
                    // Rereads the highest id from the writer, replacing the value read with the
                    // library.
                    maxPhotoId = WriteXml.GetPhotoMax();

                    int mediaCount = newMedias.Count;
                    int currentMedia = 0;
                    List<BaseMedia> appendMedia = new List<BaseMedia>();
                    foreach (BaseMedia baseMedia in newMedias)
                    {
                        if (this.bgwSync.CancellationPending)
                        {
                            return;
                        }
                        currentMedia++;
                        this.currentLoadMediaFile = baseMedia.DisplayName;
                        // Progress is scaled to 98 so 100 stays for the end; the 3rd of 6 photos
                        // reports 3*98/6 = 49.
                        this.bgwSync.ReportProgress(currentMedia * 98 / mediaCount, baseMedia.DisplayName);
                        // A device photo that matches a library photo by size and name gets a
                        // record instead of a second download.
                        int localIndex = GetLocalMedia(baseMedia);
                        if (localIndex == -1)
                        {
                            // Mirrors the device folders under the library folder; null means the
                            // path would leave the library, and then nothing is pulled.
                            string localPath = GetLocalPathByRemotepath(defaultLibPath, baseMedia.Path);
                            try
                            {
                                // A file already at the target is deleted before pulling; errors
                                // here are ignored.
                                if (File.Exists(localPath))
                                {
                                    File.Delete(localPath);
                                }
                            }
                            catch { }
                            if (localPath != null && FileService.PullFile(baseMedia.Path, localPath, this.bgwSync))
                            {
                                SyncInfo syncInfo = new SyncInfo();
                                // The new library id is the next maxPhotoId; the device object is
                                // then given that id and the local path so it can be appended to
                                // the library XML.
                                syncInfo.LocalId = maxPhotoId = maxPhotoId + 1;
                                syncInfo.PhoneId = Convert.ToInt32(baseMedia.Id);
                                syncInfo.SyncTime = DateTime.Now;
                                info.Add(syncInfo);
                                baseMedia.Id = maxPhotoId.ToString();
                                baseMedia.Path = localPath;
                                appendMedia.Add(baseMedia);
                            }
                        }
                        else
                        {
                            try
                            {
                                // The device copy is pulled again only if the matched library file
                                // is missing on disk; the record is added either way.
                                if (!File.Exists(localPhotos[localIndex].Path))
                                {
                                    FileService.PullFile(baseMedia.Path, localPhotos[localIndex].Path, this.bgwSync);
                                }
                            }
                            catch { }
                            SyncInfo syncInfo = new SyncInfo();
                            syncInfo.LocalId = Convert.ToInt32(localPhotos[localIndex].Id);
                            syncInfo.PhoneId = Convert.ToInt32(baseMedia.Id);
                            syncInfo.SyncTime = DateTime.Now;
                            info.Add(syncInfo);

                        }
                    }
                    // Only newly pulled photos are appended to the library, while all records, old
                    // and new, are rewritten.
                    WriteXml.AppendBasePhotoMediaToXml(appendMedia, maxPhotoId);
                    WriteXml.ReWritePhotoSyncInfo(this.deviceId, info);

                }
                else
                {
                    // Two-way mode: a pass over device photos, a pass over library photos, then
                    // only records marked IsSync are saved.
                    this.bgwSync.ReportProgress(2, "load...");
                    string defaultLibPath = ReadXml.GetDefaultPhotoPath();
                    maxPhotoId = WriteXml.GetPhotoMax();

                    // Both passes share this count as the progress denominator; with no photos on
                    // either side the run ends here.
                    int mediaCount = mediaObjList.Count + localPhotos.Count;
                    if (mediaCount == 0)
                    {
                        this.bgwSync.ReportProgress(100, "ok");
                        return;
                    }

                    int currentCount = 0;
                    int currentMediaIndex = 0;
                    foreach (BaseMedia deviceBaseMedia in mediaObjList)
                    {
                        if (this.bgwSync.CancellationPending)
                        {
                            return;
                        }

                        currentLoadMediaFile = deviceBaseMedia.DisplayName;
                        currentMediaIndex++;
                        // A device photo without a record is pulled or linked as in import, but
                        // its record is marked IsSync so it survives the final filter.
                        int index = IsExistedSyncInfoForDevice(deviceBaseMedia, info);
                        if (index == -1)
                        {
                            int localIndex = GetLocalMedia(deviceBaseMedia);
                            if (localIndex == -1)
                            {
                                this.bgwSync.ReportProgress(currentMediaIndex * 98 / mediaCount, deviceBaseMedia.DisplayName);
                                string localPath = GetLocalPathByRemotepath(defaultLibPath, deviceBaseMedia.Path);
                                try
                                {
                                    if (File.Exists(localPath))
                                    {
                                        File.Delete(localPath);
                                    }
                                }
                                catch { }
                                if (localPath != null && FileService.PullFile(deviceBaseMedia.Path, localPath, this.bgwSync))
                                {
                                    BaseMedia baseMedia = new BaseMedia();
                                    baseMedia.Id = (maxPhotoId = maxPhotoId + 1).ToString();
                                    baseMedia.Path = localPath;
                                    baseMedia.DisplayName = deviceBaseMedia.DisplayName;
                                    baseMedia.Title = deviceBaseMedia.Title;
                                    baseMedia.Size = deviceBaseMedia.Size;

                                    baseMedia.UpdateTime = deviceBaseMedia.UpdateTime;
                                    baseMedia.IsSync = true;
                                    // The new library entry carries IsSync, so the library pass
                                    // skips it.
                                    localPhotos.Add(baseMedia);
                                    SyncInfo syncInfo = new SyncInfo();
                                    syncInfo.LocalId = Convert.ToInt32(Convert.ToInt32(baseMedia.Id));
                                    syncInfo.PhoneId = Convert.ToInt32(deviceBaseMedia.Id);
                                    syncInfo.SyncTime = DateTime.Now;
                                    syncInfo.IsSync = true;
                                    info.Add(syncInfo);
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (!File.Exists(localPhotos[localIndex].Path))
                                    {
                                        FileService.PullFile(deviceBaseMedia.Path, localPhotos[localIndex].Path, this.bgwSync);
                                    }
                                }
                                catch { }
                                currentMediaIndex++;
                                this.bgwSync.ReportProgress(currentMediaIndex * 98 / mediaCount, deviceBaseMedia.DisplayName);
                                // Marking the matched library photo keeps the library pass from
                                // pushing it back or treating it as deleted.
                                localPhotos[localIndex].IsSync = true;
                                SyncInfo syncInfo = new SyncInfo();
                                syncInfo.LocalId = Convert.ToInt32(localPhotos[localIndex].Id);
                                syncInfo.PhoneId = Convert.ToInt32(deviceBaseMedia.Id);
                                syncInfo.SyncTime = DateTime.Now;
                                syncInfo.IsSync = true;
                                info.Add(syncInfo);
                            }
                        }
                        else
                        {
                            currentMediaIndex++;
                            this.bgwSync.ReportProgress(currentMediaIndex * 98 / mediaCount, deviceBaseMedia.DisplayName);
                            // A device photo with a record is reconciled with its paired library
                            // photo.
                            SyncWithLocalMedia(deviceBaseMedia, index);

                        }
                        deviceBaseMedia.IsSync = true;
                    }
                    // Read once instead of for every photo.
                    bool isDeleteLib = Settings.IsDeletePhotoLib;
                    for (currentCount = 0; currentCount < localPhotos.Count; currentCount++)
                    {
                        if (this.bgwSync.CancellationPending)
                        {
                            return;
                        }
                        BaseMedia baseMedia = localPhotos[currentCount];
                        currentLoadMediaFile = baseMedia.DisplayName;
                        // Only library photos not handled in the device pass are processed here.
                        if (!baseMedia.IsSync)
                        {
                            currentMediaIndex++;
                            // Without a record the photo is new on the desktop and is pushed; with
                            // one, its device photo was not seen in the device pass.
                            int index = IsExistedSyncInfoByLocal(baseMedia, info);
                            if (index == -1)
                            {
                                this.bgwSync.ReportProgress(currentMediaIndex * 98 / mediaCount, baseMedia.DisplayName);
                                // GetPath picks a path in the default device folder that no device
                                // photo uses yet.
                                string filePath = GetPath(Default_Folder + baseMedia.DisplayName, 0);
                                if(!string.IsNullOrEmpty(filePath))
                                {
                                    if(File.Exists(baseMedia.Path))
                                    {
                                          if (FileService.PushFile(baseMedia.Path, filePath, this.bgwSync))
                                          {
                                              BaseMedia deviceBaseMedia = new BaseMedia();
                                              deviceBaseMedia.Path = filePath;
                                              deviceBaseMedia.DisplayName = baseMedia.DisplayName;
                                              deviceBaseMedia.Title = baseMedia.Title;
                                              deviceBaseMedia.Size = baseMedia.Size;
                                              deviceBaseMedia.UpdateTime = baseMedia.UpdateTime;
                                              // Registers the pushed file on the device; a record
                                              // is added only when the returned id is positive.
                                              int phoneId = mediaService.AddObject(deviceBaseMedia, 0);
                                              deviceBaseMedia.Id = phoneId.ToString();
                                              // Adding it to mediaObjList lets later GetPath calls
                                              // see this name as taken.
                                              mediaObjList.Add(deviceBaseMedia);
                                              if (phoneId > 0)
                                              {
                                                  SyncInfo syncInfo = new SyncInfo();
                                                  syncInfo.LocalId = Convert.ToInt32(baseMedia.Id);
                                                  syncInfo.PhoneId = phoneId;
                                                  syncInfo.SyncTime = DateTime.Now;
                                                  syncInfo.IsSync = true;
                                                  info.Add(syncInfo);
                                              }
                                          }
                                    }
                                }                               
                            }
                            else
                            {
                                this.bgwSync.ReportProgress(currentMediaIndex * 98 / mediaCount, baseMedia.DisplayName);

                                // Removes without asking when the delete setting is on, otherwise
                                // asks the user. RemoveAt shifts later items down, so currentCount
                                // is decremented to visit the same index again.
                                if (isDeleteLib || MessageBox.Show("The photo(" + baseMedia.DisplayName + ")has been removed from your Android Device, Whether you want to remove the photo from your Mobisynapse library or not?", "Mobisynapse", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    localPhotos.RemoveAt(currentCount);
                                    info.RemoveAt(index);
                                    currentCount--;
                                }
                                else
                                {
                                    // Keeping the library photo keeps its record by marking it
                                    // IsSync.
                                    info[index].IsSync = true;
                                }
                            }
                        }

                    }
                    // Only records with IsSync set are saved; the rest are dropped.
                    List<SyncInfo> lins = new List<SyncInfo>();
                    for (currentCount = 0; currentCount < info.Count; currentCount++)
                    {
                        if (info[currentCount].IsSync)
                        {
                            lins.Add(info[currentCount]);
                        }
                    }

                    // The whole library is rewritten because entries were added, removed and
                    // changed.
                    WriteXml.UpdateBasePhotoMedia(localPhotos, maxPhotoId);
                    WriteXml.ReWritePhotoSyncInfo(this.deviceId, lins);
                    this.bgwSync.ReportProgress(100, "ok");
                }                
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }
        }

        /// <summary>
        /// Returns the path unchanged if no device photo uses it; otherwise adds a counter before
        /// the extension and tries again. Example: /sdcard/DCIM/a.jpg is taken, index becomes 1,
        /// and the retry checks /sdcard/DCIM/a1.jpg.
        /// </summary>
        private string GetPath(string path, int index)
        {
            string name = path;
            if (index > 0)
            {
                int dot = path.LastIndexOf('.');
                name = path.Substring(0, dot) + index.ToString() + path.Substring(dot);
            }
            for (int i = 0; i < mediaObjList.Count; i++)
            {
                if (mediaObjList[i].Path.Equals(name))
                {
                    index++;
                    name = "";
                    break;
                }
            }
            if (string.IsNullOrEmpty(name))
            {
                return GetPath(path, index);
            }
            return name;
        }

        /// <summary>
        /// Returns the position of the first record whose LocalId equals the photo's id, or -1;
        /// Convert.ToInt32 throws on a non-numeric id.
        /// </summary>
        private int IsExistedSyncInfoByLocal(BaseMedia s, List<SyncInfo> infos)
        {
            int localindex = -1;
            int index = -1;
            foreach (SyncInfo info in infos)
            {
                index++;
                if (info.LocalId == Convert.ToInt32(s.Id))
                {
                    localindex = index;
                    break;
                }
            }
            return localindex;

        }

        /// <summary>
        /// Returns the index of the first library photo with the same size and the same
        /// DisplayName, Title or file name, or -1. Library paths are split on backslash and device
        /// paths on forward slash to get the file names.
        /// </summary>
        private int GetLocalMedia(BaseMedia s)
        {
            int index = -1;
            int currentIndex = 0;
            foreach (BaseMedia baseMedia in localPhotos)
            {
                if (baseMedia.Size == s.Size)
                {

                    if (baseMedia.DisplayName == s.DisplayName || baseMedia.Title == s.Title || baseMedia.Path.Substring(baseMedia.Path.LastIndexOf('\\') + 1).Equals(s.Path.Substring(s.Path.LastIndexOf('/') + 1)))
                    {
                        index = currentIndex;
                        break;
                    }
                }
                currentIndex++;
            }
            return index;
        }

        /// <summary>
        /// Finds the library photo paired by info[index]. If there is none, the library copy is
        /// taken as deleted, the device photo is deleted as well, and the record is removed once
        /// that succeeds. Otherwise the pair is reconciled and its record kept.
        /// </summary>
        private void SyncWithLocalMedia(BaseMedia s, int index)
        {
            int localMedia = -1;
            int currentIndex = 0;
            foreach (BaseMedia baseMedia in localPhotos)
            {
                if (info[index].LocalId == Convert.ToInt32(baseMedia.Id))
                {
                    localMedia = currentIndex;
                    break;
                }
                currentIndex++;
            }
            //if there is no media.
            if (localMedia == -1)
            {
                MediaService mediaService = new MediaService();
                if (mediaService.DeleteObject(0, s))
                {
                    info.RemoveAt(index);
                    s.IsSync = true;
                }
            }
            else
            {
                SyncMedia(s, localMedia, index);
                info[index].IsSync = true;
            }
        }

        /// <summary>
        /// Chooses a direction by comparing both update times with the record's SyncTime: 1 copies
        /// library to device, 2 copies device to library. Example: last sync 10:00, device changed
        /// 11:00, library 09:00 gives 2. If both changed, the later one wins; equal times change
        /// nothing.
        /// </summary>
        private void SyncMedia(BaseMedia device, int localIndex, int index)
        {
            BaseMedia local = localPhotos[localIndex];
            // DateTime.Parse throws on an unreadable time; the exception reaches the catch in
            // DoWork and ends the run.
            DateTime deviceDate = DateTime.Parse(device.UpdateTime);
            DateTime localDate = DateTime.Parse(local.UpdateTime);

            int syncO = 0;
            if (deviceDate.CompareTo(info[index].SyncTime) <= 0)
            {
                if (localDate.CompareTo(info[index].SyncTime) <= 0)
                {
                    localPhotos[localIndex].IsSync = true;
                    return;
                }
                syncO = 1;
            }
            else
            {
                if (localDate.CompareTo(info[index].SyncTime) <= 0)
                {
                    syncO = 2;
                }
                else if (deviceDate.CompareTo(localDate) > 0)
                {
                    syncO = 2;
                }
                else if (localDate.CompareTo(deviceDate) > 0)
                {
                    syncO = 1;
                }
                else
                {
                    localPhotos[localIndex].IsSync = true;
                    return;
                }
            }
            if (syncO == 1)
            {
                // Same size: only names go to the device record, and SyncTime moves only if the
                // update succeeds.
                if (device.Size == local.Size)
                {
                    device.DisplayName = local.DisplayName;
                    device.Title = local.Title;
                    if (MediaService.UpdateObject(device, 0))
                        info[index].SyncTime = DateTime.Now;

                }
                else
                {
                    // Different size: the device file is renamed to .bak first, so it can be
                    // renamed back if the push fails and removed if it succeeds.
                    string backupPath = device.Path + ".bak";
                    mediaService.Rename( device.Path, backupPath);
                    // The new device path keeps the device folder but takes the library file's
                    // name.
                    string newPath = device.Path.Substring(0, device.Path.LastIndexOf('/') + 1) + Path.GetFileName(local.Path);
                    if (FileService.PushFile(local.Path, newPath, this.bgwSync))
                    {
                        device.Path = newPath;
                        device.DisplayName = local.DisplayName;
                        device.Title = local.Title;
                        device.Size = local.Size;
                        device.MimeType = local.MimeType;
                        DateTime upTime = DateTime.Now;
                        // The device time is stamped now in this format, and SyncTime takes the
                        // same moment only if the update succeeds.
                        device.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        if (MediaService.UpdateObject(device, 0))
                        {
                            info[index].SyncTime = upTime;
                        }

                        FileService.RemoveDeviceFile(backupPath);
                    }
                    else
                    {
                        mediaService.Rename( backupPath, device.Path);
                    }
                }
            }
            else
            {
                // Same size: only metadata is copied into the library entry.
                if (local.Size == device.Size)
                {
                    local.DisplayName = device.DisplayName;
                    local.Title = device.Title;
                    local.MimeType = device.MimeType;
                    local.UpdateTime = device.UpdateTime;
                    info[index].SyncTime = DateTime.Now;

                }
                else
                {

                    // The device file name must be a bare name; otherwise the method returns,
                    // leaving the library entry unchanged and unmarked.
                    string deviceFileName = device.Path.Substring(device.Path.LastIndexOf('/') + 1);
                    if (deviceFileName != Path.GetFileName(deviceFileName) || deviceFileName == "." || deviceFileName == "..")
                    {
                        return;
                    }
                    string newPath = local.Path.Substring(0, local.Path.LastIndexOf('\\') + 1) + deviceFileName;
                    // When the pull would overwrite the library file itself, that file is moved to
                    // .bak first so it can be restored.
                    if (newPath.Equals(local.Path) && File.Exists(local.Path))
                    {
                        if (File.Exists(local.Path + ".bak"))
                        {
                            File.Delete(local.Path + ".bak");
                        }
                        File.Move(local.Path, local.Path + ".bak");
                    }
                    // On success the backup is deleted and the entry takes the device's details;
                    // on failure the backup is moved back.
                    if (FileService.PullFile(device.Path, newPath, this.bgwSync))
                    {
                        try { File.Delete(local.Path +".bak"); }
                        catch { }
                        local.Path = newPath;
                        local.Size = device.Size;
                        local.DisplayName = device.DisplayName;
                        local.Title = device.Title;
                        local.MimeType = device.MimeType;
                        local.UpdateTime = device.UpdateTime;
                        info[index].SyncTime = DateTime.Now;
                    }
                    else if (File.Exists(local.Path + ".bak"))
                    {
                        if (File.Exists(local.Path))
                        {
                            File.Delete(local.Path);
                        }
                        File.Move(local.Path +".bak", local.Path);
                    }
                }
            }
            // Marks and stores the entry so the library pass skips it.
            local.IsSync = true;
            localPhotos[localIndex] = local;
        }

        /// <summary>
        /// Returns a new list of device photos without a record; with no records, every device
        /// photo is returned.
        /// </summary>
        private List<BaseMedia> GetNewPhoto(IList<BaseMedia> deviceMedia, List<SyncInfo> infos)
        {
            List<BaseMedia> medias = new List<BaseMedia>();
            if (infos == null || infos.Count == 0)
            {
                medias.AddRange(deviceMedia);
                return medias;
            }
            foreach (BaseMedia s in deviceMedia)
            {
                int index = IsExistedSyncInfoForDevice(s, infos);
                if (index == -1)
                {
                    medias.Add(s);
                }
            }
            return medias;
        }

        /// <summary>
        /// Returns the position of the first record whose PhoneId equals the device photo's id, or
        /// -1.
        /// </summary>
        private int IsExistedSyncInfoForDevice(BaseMedia s, List<SyncInfo> infos)
        {
            int index = -1;
            int localindex = -1;
            foreach (SyncInfo info in infos)
            {
                index++;
                if (info.PhoneId == Convert.ToInt32(s.Id))
                {
                    localindex = index;
                    break;
                }
            }

            return localindex;
        }




        /// <summary>
        /// Runs on the UI thread. A report with text sets both bar and label; one without text
        /// shows the current file name and percent. Exceptions are swallowed.
        /// </summary>
        private void bgwSync_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState == null)
                {
                    this.lblSync.Text = currentLoadMediaFile + ": " + e.ProgressPercentage.ToString() + "%";
                }
                else
                {
                    this.pbSync.Value = e.ProgressPercentage;
                    this.lblSync.Text = e.UserState.ToString();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs after every run, whether finished, cancelled or ended early, and raises the close
        /// event.
        /// </summary>
        private void bgwSync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.lblSync.Text = "Sync: OK";
            maxPhotoId = WriteXml.GetPhotoMax();
            CloseHanderStart();
        }


        #region private methods


        /// <summary>
        /// Maps a device path such as /sdcard/DCIM/a.jpg to the library path plus
        /// sdcard\DCIM\a.jpg, creating each folder on the way. Returns null if any folder or the
        /// file would resolve outside the library folder.
        /// </summary>
        private string GetLocalPathByRemotepath(string defaultLibPath, string path)
        {
            string newPath = path;
            string[] paths = newPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string tempPath = defaultLibPath;
            // The trailing separator keeps a sibling folder whose name starts with the same text
            // from passing the prefix check.
            string baseFolder = Path.GetFullPath(defaultLibPath + Path.DirectorySeparatorChar);
            for (int i = 0; i < paths.Length - 1; i++)
            {
                tempPath += Path.DirectorySeparatorChar + paths[i];
                if (!Path.GetFullPath(tempPath + Path.DirectorySeparatorChar).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
            }
            string fileName = Path.Combine(tempPath, path.Substring(path.LastIndexOf('/') + 1));
            if (!Path.GetFullPath(fileName).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fileName;
        }


        #endregion
    }
}
