/*
 * Shows videos from two sources in one list: a library of PC files kept in an XML file, and the
 * media on the connected device fetched through MediaService. Library mode fills lvVideo directly
 * on the UI thread from localVideos. Device mode goes through LoadStart: bgwRefresh pages media in
 * and reports each item and thumbnail back as progress, then bgwReload retries queued thumbnails,
 * and LoadEnd finishes the load. The flags isLocal, isChanged, isLoadDevice and view, together
 * with the shared folders list and the currentFolder index, decide which path each button, menu
 * and tree click takes. Most handlers return early while either background worker is busy, so only
 * one load runs at a time, and a sync panel can take the right-hand side until it is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Media;
using Telrilin.DesktopManager.Framework.Media.ImportExport;
using System.Diagnostics;
using CSharpWin;
using System.IO;

namespace Telrilin.DesktopManager.Media
{
    public partial class UCVideo : UserControl
    {
        #region Properties

        /// <summary>
        /// Current tab id
        /// </summary>
        private const int currentTabId = 1;

        /// <summary>
        /// Constant of temporary file folder
        /// </summary>
        private string tempFolder = Constant.TEMP_FOLDER;

        /// <summary>
        /// Shared service instance used by LoadImageView, bgwReload_DoWork and the delete, rename
        /// and folder actions; RefreshDate, RefreshDateAndView and AddVedio create their own
        /// instances instead.
        /// </summary>
        private MediaService mediaService = new MediaService();

        /// <summary>
        /// List of media objects
        /// </summary>
        private IList<BaseMedia> mediaObjList;

        /// <summary>
        /// Folder list
        /// </summary>
        private List<FolderUtil> folders;

        /// <summary>
        /// Current folder
        /// </summary>
        private int currentFolder;

        /// <summary>
        /// revert message
        /// </summary>
        string revMessage;

        /// <summary>
        /// Player
        /// </summary>
        private MediaPlayer player;

        /// <summary>
        /// 0- list view, 1- big icon
        /// </summary>
        private int view;

        /// <summary>
        /// Device last seen by ReLoad; comparing its SerialNumber with the current device decides
        /// whether the view is reset, and btnSync_Click passes its DeviceId to the sync panel.
        /// </summary>
        private Device currentDevice;

        /// <summary>
        /// Thumbnails that could not be fetched during bgwRefresh wait here for bgwReload, which
        /// re-appends entries that still fail. Created on the first LoadStart and cleared on each
        /// later one.
        /// </summary>
        private Queue queue;

        /// <summary>
        /// Last queue entry built by LoadImageView on the worker thread; LoadBaseMediaByBGW appends
        /// it when a progress report carries null instead of an image.
        /// </summary>
        private BasicQueue basicQueue;

        /// <summary>
        /// True means the next device load refetches everything from the service and rebuilds the
        /// folder tree; false means it replays mediaObjList. Actions that change the device
        /// contents set it, and LoadEnd clears it.
        /// </summary>
        private bool isChanged = true;

        /// <summary>
        /// Library entries read from, and written back to, the XML library; the list behind library
        /// mode.
        /// </summary>
        private List<BaseMedia> localVideos;

        /// <summary>
        /// Highest library Id; FileToBaseMedia pre-increments it, so it is reread from
        /// WriteXml.GetVideoMax before new entries are made.
        /// </summary>
        private int maxVideoId;

        /// <summary>
        /// True while the library is shown, false while device media are shown; it picks the branch
        /// in play, rename, delete, refresh and context menus.
        /// </summary>
        private bool isLocal = true;

        /// <summary>
        /// Set by LoadEnd once a device load has finished; device tree clicks are ignored until
        /// then, and it decides which data the sync panel and RefreshAll use.
        /// </summary>
        private bool isLoadDevice = false;

        /// <summary>
        /// Media count reported by the service; the paging loop in RefreshDateAndView runs until
        /// this many items are reported.
        /// </summary>
        private int totalCount = 0;

        /// <summary>
        /// Sync panel, created by btnSync_Click and set back to null by CloseSyncUI, so each
        /// opening builds a new one.
        /// </summary>
        private UCVideoSettings ucVideo;

        #endregion


        public UCVideo()
        {
            // Builds the designer controls only; no data is loaded until the Load event.
            InitializeComponent();
        }

        #region Events

        private void UCVideo_Load(object sender, EventArgs e)
        {
            // The library is the first view shown, whether or not a device is attached.
            LoadLocalAndViewChange();
        }

        #region Load Local

        private void LoadLocalAndViewChange()
        {
            // Loading has to come before the view swap, since the swap reads localVideos to choose
            // between the list and the empty-library notice.
            LoadLocalVideo();
            ViewChangeAfterLoadLocal();
        }

        void ViewChangeAfterLoadLocal()
        {
            // Row 1 of tlpRight holds either lvVideo or the tlpLocalNoRes notice; one is removed
            // before the other is added, so the cell ends up with only one of them.
            if (localVideos == null || localVideos.Count == 0)
            {
                tlpRight.Controls.Remove(lvVideo);
                tlpRight.Controls.Add(tlpLocalNoRes, 0, 1);
            }
            else
            {
                tlpRight.Controls.Remove(tlpLocalNoRes);
                tlpRight.Controls.Add(lvVideo, 0, 1);
            }
        }

        private void LoadLocalVideo()
        {
            // Skipped while a device load is running, because that load fills lvVideo and the
            // image lists until it ends.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }

            lvVideo.Items.Clear();
            ilSmallPhoto.Images.Clear();
            // The mode flag is set here as well as by callers, so any path into this method ends
            // in library mode.
            isLocal = true;
            localVideos = new List<BaseMedia>();

            maxVideoId = 0;
            // With no library file yet, the user's Documents folder is scanned and its videos
            // imported, which also writes the first library entries; otherwise the stored XML is
            // read, filling localVideos and maxVideoId through the ref arguments.
            if (!File.Exists(Constant.VIDEO_LIB_PATH))
            {
                GetDefaultPath(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            else
            {
                ReadXml.ReadXmlFromVideoFile(ref localVideos, ref maxVideoId);
                // The counter shows how many entries were read from the XML.
                lblLoadNum.Text = localVideos.Count.ToString();
                foreach (BaseMedia temp in localVideos)
                {
                    LoadVideo(temp);
                }
            }
        }

        /// <summary>
        /// load local file by dom file
        /// </summary>
        /// <param name="temp"></param>
        private void LoadVideo(BaseMedia temp)
        {
            // Bytes are divided by 1000 and shown as KB below 100, else divided again by 1024 and
            // shown as MB with one decimal. For 50,000 bytes, 50 gives 50KB; for 5,000,000 bytes,
            // 5000 / 1024 = 4.88 gives 4.9MB.
            double size = (double)temp.Size / 1000;
            string sizeStr;
            if (size < 100)
            {
                size = Math.Round(size, 1);
                sizeStr = size + "KB";
            }
            else
            {
                size = Math.Round(size / 1024, 1);
                sizeStr = size + "MB";
            }
            // Media without a positive duration show a placeholder string in the Duration column.
            string duration = "?????";
            if (temp.Duration > 0)
            {
                duration = AudioService.DurationToString(temp.Duration);
            }
            //Add new item
            ListViewItem item = new ListViewItem(new string[] { temp.Title, sizeStr, duration, temp.UpdateTime, temp.Size.ToString() });
            // The raw byte count is kept as a fifth subitem with no column of its own, and
            // lvVedio_ColumnClick sorts on it when Size is clicked. The Tag carries the BaseMedia
            // that menus, play and drag read back.
            item.Tag = temp;
            // In list view the small icon only marks whether the file is still on disk: slot 0
            // when present, slot 1 when missing, matching the blank and warning images in
            // ilSmallPhoto.
            if (view == 0)
            {
                if (System.IO.File.Exists(temp.Path))
                {
                    item.ImageIndex = 0;
                }
                else
                {
                    item.ImageIndex = 1;
                }
            }
            else
            {
                // In big-icon view a frame is grabbed into a temp JPEG named after the current
                // time to the second; if no file appears, a loading image stands in, and a missing
                // video gets a warning image. Each branch adds one image, so the item points at
                // the last slot. Any exception is swallowed and leaves the item without a chosen
                // image index.
                try
                {
                    if (System.IO.File.Exists(temp.Path))
                    {
                        string filePath = Path.Combine(Path.GetTempPath(), "thumnail" + string.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + ".jpg");
                        CaptureScreenshot(temp.Path, filePath);
                        if (File.Exists(filePath))
                        {
                            ilPhoto.Images.Add(Image.FromFile(filePath));
                        }
                        else
                        {
                            ilPhoto.Images.Add(ImageUtil.MakePic(global::Media.Properties.Resources.loading, 96, 96, "#FFFFFF"));
                        }
                        item.ImageIndex = ilPhoto.Images.Count - 1;
                    }
                    else
                    {
                        ilPhoto.Images.Add(ImageUtil.MakePic(global::Media.Properties.Resources.warning, 96, 96, "#FFFFFF"));
                        item.ImageIndex = ilPhoto.Images.Count - 1;
                    }
                }
                catch
                {

                }
            }
            // The item is added before AddToGroup, which assigns a group to the last item in the
            // list.
            lvVideo.Items.Add(item);
            //Add to the specific group
            AddToGroup(temp);
        }

        private void LoadMedia(LocalMedia media)
        {
            // Runs on the UI thread for each progress report with code 1. Resolving the local file
            // name stores it on the media, so later play, drag and rename calls find it.
            BaseMedia temp = media.baseMedia;
            GetLocalByBaseMedia(ref temp);
            double size = (double)temp.Size / 1000;
            string sizeStr;
            if (size < 100)
            {
                size = Math.Round(size, 1);
                sizeStr = size + "KB";
            }
            else
            {
                size = Math.Round(size / 1024, 1);
                sizeStr = size + "MB";
            }
            string duration = "?????";
            if (temp.Duration > 0)
            {
                duration = AudioService.DurationToString(temp.Duration);
            }
            //Add new item
            ListViewItem item = new ListViewItem(new string[] { temp.Title, sizeStr, duration, temp.UpdateTime, temp.Size.ToString() });
            item.Tag = temp;
            // The index carried by the LocalMedia is the running position from RefreshDateAndView;
            // in big-icon view each item report is followed by exactly one image report, so that
            // position is also the item's ilPhoto slot.
            item.ImageIndex = media.index;
            lvVideo.Items.Add(item);
            //Add to the specific group
            AddToGroup(temp);
        }

        #endregion

        /// <summary>
        /// reload data
        /// </summary>
        public void ReLoad(bool isRefresh)
        {
            // Acts only when a device is attached. A forced refresh or a device with another
            // serial number resets the view to the library and marks the device data stale, so the
            // next device load refetches.
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            //检查当前的设备和上一次的设备是否相同
            if (isRefresh || currentDevice == null || currentDevice.SerialNumber != SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                isChanged = true;
                this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
                this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
                this.btnDevice.ForeColor = Color.FromArgb(147, 147, 147);
                isLoadDevice = false;
                // The library is reloaded only when the device list was on screen; a library
                // already shown is left untouched.
                if (!isLocal)
                {
                    LoadLocalAndViewChange();
                }
                isLocal = true;

            }
        }


        public void SetVersion(float level)
        {
            // Device levels below 2 disable the list-view button.
            if (level < 2)
            {
                btnListView.Enabled = false;
            }
            else
            {
                btnListView.Enabled = true;
            }
        }

        private string GetLocalByBaseMedia(ref BaseMedia media)
        {
            // A file name already stored on the media is returned as is; otherwise one is built
            // under tempFolder and cached on the media object, which callers share.
            if (media == null)
            {
                return "";
            }
            if (media.LocalFileName != null && !"".Equals(media.LocalFileName))
            {
                return media.LocalFileName;
            }
            else
            {
                string localPath = "";
                // A currentFolder of 0 or out of range means the all-videos entry and is reset to
                // 0. Then the directory comes from the media's own path: /sdcard/video/a.mp4 gives
                // the directory _sdcard_video_ and the name tempFolder/_sdcard_video_/a.mp4 with
                // the platform separator. Only this branch creates the directory here;
                // InitImageList creates the one for a chosen folder.
                if (currentFolder > 0 && currentFolder < folders.Count)
                {
                    localPath = tempFolder + Path.DirectorySeparatorChar + folders[currentFolder].FolderId.Replace('/', '_');
                }
                else
                {
                    currentFolder = 0;
                }
                if (currentFolder == 0)
                {
                    string path = media.Path;
                    localPath = tempFolder + Path.DirectorySeparatorChar + path.Substring(0, path.LastIndexOf('/') + 1).Replace('/', '_');
                    if (!Directory.Exists(localPath))
                    {
                        Directory.CreateDirectory(localPath);
                    }
                }

                media.LocalFileName = localPath + Path.DirectorySeparatorChar + media.DisplayName;
                return media.LocalFileName;
            }
        }


        private void LoadStart()
        {
            // Refused while either worker runs, so a second device load cannot start on top of the
            // first.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // The list and ilPhoto are both emptied so item positions and image slots restart from
            // zero together and stay in step in report order.
            isLocal = false;
            if (queue == null)
            {
                queue = new Queue();
            }
            else
            {
                queue.Clear();
            }
            this.btnDevice.ForeColor = Color.FromArgb(64, 64, 64);
            // SmallImageList is detached in device mode; only library tree clicks attach
            // ilSmallPhoto again.
            lvVideo.SmallImageList = null;
            ilPhoto.Images.Clear();
            this.lvVideo.Items.Clear();
            lpLoadVideo.Start();
            this.UseWaitCursor = true;
            // The load continues in bgwRefresh_DoWork, then bgwRefresh_RunWorkerCompleted, then
            // bgwReload, and ends in LoadEnd.
            this.bgwRefresh.RunWorkerAsync();
        }
        private void LoadEnd()
        {
            // Runs after both workers have finished.
            this.btnDevice.ForeColor = Color.FromArgb(64, 64, 64);

            // Clearing isChanged lets the next LoadStart replay mediaObjList instead of
            // refetching, unless some action sets it again.
            isChanged = false;
            lpLoadVideo.Stop();

            try
            {
                this.Cursor = Cursors.Arrow;

                // Marks the device load as done: the first library node is selected, the sync
                // button shows and device tree clicks are accepted. Exceptions here are swallowed.
                tvLocal.SelectedNode = tvLocal.Nodes[0];
                btnSync.Visible = true;
                isLoadDevice = true;
            }
            catch
            {
            }
            try
            {
                this.lvVideo.Refresh();
            }
            catch
            {

            }
        }

        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; list items and images reach the controls only through
            // ReportProgress and the ProgressChanged handler.
            RefreshDateAndView();
        }
        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // After a full refetch, an all-videos entry with an empty folder id goes in at
                // folders index 0 with the current item count, so tree node indices line up with
                // folders indices, and the device tree is rebuilt.
                if (isChanged)
                {
                    FolderUtil temp = new FolderUtil("", MediaConstant.allFolderName[1], lvVideo.Items.Count);
                    folders.Insert(0, temp);

                    InitMediaFolder(tvDevice);
                }
            }
            catch
            {

            }
            // bgwReload starts only here, so thumbnail retries begin after the first pass is
            // complete; LoadEnd runs when it finishes.
            this.UseWaitCursor = false;

            this.bgwReload.RunWorkerAsync();
        }

        private void LoadBaseMediaByBGW(ProgressChangedEventArgs e)
        {
            // Code 50 means the paging loop stopped short, code 1 carries a LocalMedia to add as a
            // list item, and any other code carries a thumbnail image, a BasicQueue or null.
            if (e.ProgressPercentage == 50)
            {
                lblLoadNum.Text = "Fail to load videos";
            }
            else if (e.ProgressPercentage == 1)
            {
                LocalMedia tempMedia = (LocalMedia)e.UserState;
                LoadMedia(tempMedia);
            }
            else
            {
                // Each branch below adds exactly one image to ilPhoto, which keeps image slots
                // aligned with item positions.
                bool isQueue = false;
                if (e.UserState == null || e.UserState is BasicQueue)
                {
                    isQueue = true;
                }
                else
                {
                    // Mono's ImageList keeps the image itself until it is drawn, so it gets a copy
                    // of this one, which is disposed at the end of the block.
                    using (Image image = ImageUtil.MakePic((Image)e.UserState, 96, 96, "#FFFFFF"))
                    {
                        // If resizing yields nothing, the original image is added unchanged.
                        if (image == null)
                        {
                            if (e.UserState == null)
                            {
                                isQueue = true;
                            }
                            else
                            {
                                ilPhoto.Images.Add((Image)e.UserState);
                            }
                        }
                        else
                        {
                            ilPhoto.Images.Add((Image)image.Clone());
                        }
                    }
                }
                // A loading image fills the slot and the entry is queued, so bgwReload can try
                // again and replace that slot.
                if (isQueue)
                {
                    ilPhoto.Images.Add(global::Media.Properties.Resources.loading);
                    // A report carrying its own BasicQueue queues that entry; a null report falls
                    // back to the basicQueue field last set by LoadImageView.
                    if (e.UserState is BasicQueue)
                    {
                        //当前不可用
                        queue.Append((BasicQueue)e.UserState);
                    }
                    else
                    {
                        //添加到队列里面
                        queue.Append(basicQueue);
                    }
                }
            }
            // The counter follows the number of items added so far.
            lblLoadNum.Text = lvVideo.Items.Count.ToString();
        }

        private void bgwRefresh_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            LoadBaseMediaByBGW(e);
        }

        /// <summary>
        /// Fetches all video media in one call and builds the folder list with a count per folder;
        /// a null result becomes an empty list.
        /// </summary>
        private void RefreshDate()
        {
            MediaService mediaService = new MediaService();
            mediaObjList = mediaService.GetAllObjects(currentTabId);
            if (mediaObjList == null)
            {
                mediaObjList = new BindingFiltering.FilteredBindingList<BaseMedia>();
            }
            //Create folder list for navigation list
            folders = new List<FolderUtil>();
            foreach (BaseMedia media in mediaObjList)
            {
                // The folder id is the path up to and including its last slash:
                // /sdcard/video/a.mp4 gives /sdcard/video/.
                string folderId = media.Path.Substring(0, media.Path.LastIndexOf("/") + 1);
                int flag = 0;
                foreach (FolderUtil folder in folders)
                {
                    if (folderId.Equals(folder.FolderId))
                    {
                        folder.Count += 1;
                        flag = 1;
                        break;
                    }
                }
                // The first media in a new folder creates its entry, named after the last path
                // segment, so /sdcard/video/ shows as video.
                if (flag == 0)
                {
                    string[] fds = folderId.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string displayName = fds[fds.Length - 1];
                    FolderUtil temp = new FolderUtil(folderId, displayName, 1);

                    folders.Add(temp);
                }
            }
        }



        private void RefreshDateAndView()
        {
            // With isChanged the media are paged from the service and the folder list rebuilt;
            // otherwise the cached mediaObjList is replayed, which is how switching to big-icon
            // view redraws without refetching.
            MediaService mediaService = new MediaService();
            if (isChanged)
            {
                //获得多媒体数量
                totalCount = mediaService.GetMediaCount(currentTabId);
                mediaObjList = new BindingFiltering.FilteredBindingList<BaseMedia>();
                folders = new List<FolderUtil>();


                // k counts reported items, iter is the page index passed to the service, and
                // continueNodata counts empty pages in a row.
                int k = 0;
                int iter = 0;
                int continueNodata = 0;
                // Paging stops once totalCount items are reported, or after 11 empty pages in a
                // row since more than 10 breaks the loop. The page index advances only on a
                // non-empty page, so an empty page is requested again.
                while (k < totalCount)
                {
                    IList<BaseMedia> mediaObjListTmp = mediaService.GetObjectsByIter(currentTabId, iter);
                    int num = mediaObjListTmp == null ? 0 : mediaObjListTmp.Count;
                    for (int m = 0; m < num; m++)
                    {
                        BaseMedia media = mediaObjListTmp[m];
                        mediaObjList.Add(media);
                        //生成文件夹列表
                        string folderId = media.Path.Substring(0, media.Path.LastIndexOf("/") + 1);
                        int flag = 0;
                        foreach (FolderUtil folder in folders)
                        {
                            if (folderId.Equals(folder.FolderId))
                            {
                                folder.Count += 1;
                                flag = 1;
                                break;
                            }
                        }
                        if (flag == 0)
                        {
                            string[] fds = folderId.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // A folder id with no segments, as from a path like /a.mp4, gets no
                            // folder entry; continue also skips the progress report and k++ for
                            // that media, though it stays in mediaObjList.
                            if (fds.Length == 0)
                            {
                                continue;
                            }
                            string displayName = fds[fds.Length - 1];
                            FolderUtil temp = new FolderUtil(folderId, displayName, 1);

                            folders.Add(temp);
                        }
                        // The item is reported before its thumbnail, so the UI thread adds the
                        // list item first and its image right after.
                        bgwRefresh.ReportProgress(1, new LocalMedia(media, null, k));
                        string filePath = GetLocalByBaseMedia(ref media);
                        // Thumbnails are fetched only in big-icon view.
                        if (view == 1)
                        {
                            LoadImageView(filePath, media, folderId, k);
                        }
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
                // Fewer reported items than the service count leads to code 50 and the failure
                // text.
                if (k < totalCount)
                {
                    bgwRefresh.ReportProgress(50);
                }
            }
            else
            {
                // Replays the cached media with their list positions as indices, fetching
                // thumbnails again in big-icon view.
                for (int jj = 0; jj < mediaObjList.Count; jj++)
                {
                    BaseMedia media = mediaObjList[jj];
                    bgwRefresh.ReportProgress(1, new LocalMedia(media, null, jj));
                    string filePath = GetLocalByBaseMedia(ref media);
                    if (view == 1)
                    {
                        string folderId = media.Path.Substring(0, media.Path.LastIndexOf("/") + 1);
                        LoadImageView(filePath, media, folderId, jj);
                    }
                }
            }
        }

        private void LoadImageView(string filePath, BaseMedia temp, string path, int position)
        {
            // The entry records the item position, the numeric media Id, the folder id and the
            // local file path, so a retry can put the image in the right slot.
            basicQueue = new BasicQueue(position, Convert.ToInt32(temp.Id), path, filePath);
            try
            {
                Bitmap bitmap = null;
                try
                {
                    // A thumbnail from the device service is tried first; an exception counts as
                    // no thumbnail.
                    bitmap = mediaService.LoadVideoThumnail(Convert.ToInt32(temp.Id));
                }
                catch (Exception)
                {
                    bitmap = null;
                }

                if (bitmap != null)
                {
                    bgwRefresh.ReportProgress(2, bitmap);
                }
                else
                {
                    // Without a device thumbnail or a local copy, the entry is reported for
                    // queuing; with a local copy, a frame is grabbed into a timestamped JPEG in
                    // the same directory, cut at the last backslash, and reported as code 3.
                    if (!System.IO.File.Exists(filePath))
                    {
                        bgwRefresh.ReportProgress(2, basicQueue);
                    }
                    else
                    {
                        int index = filePath.LastIndexOf('\\');
                        string toPath = filePath.Substring(0, index + 1) + "thumnail" + string.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + ".jpg";
                        try
                        {
                            CaptureScreenshot(filePath, toPath);
                            bgwRefresh.ReportProgress(3, Image.FromFile(toPath));
                        }
                        catch
                        {
                            bgwRefresh.ReportProgress(2, basicQueue);
                        }
                    }
                }
            }
            catch (Exception)
            {
                bgwRefresh.ReportProgress(2, basicQueue);
            }
        }


        /// <summary>
        /// Add to a specific group
        /// </summary>
        private void AddToGroup(BaseMedia temp)
        {
            // Groups the last added item by calendar day: UpdateTime is stored as yyyy-MM-dd
            // HH:mm:ss, so its first 10 characters are the date, used as both group key and
            // header, and a new group is made for a date not seen yet.
            int index = lvVideo.Items.Count - 1;
            bool flag = false;
            string group = temp.UpdateTime.Substring(0, 10);
            foreach (ListViewGroup gp in lvVideo.Groups)
            {
                if (gp.Header.Equals(group))
                {
                    lvVideo.Items[index].Group = gp;
                    flag = true;
                }
            }
            if (!flag)
            {
                ListViewGroup gp = lvVideo.Groups.Add(group, group);
                lvVideo.Items[index].Group = gp;
            }
        }


        private void InitImageList(FolderUtil folder)
        {
            // Refills the list from mediaObjList for one folder, or for every media when the
            // folder id is empty, as for the all-videos entry; the folder's cache directory under
            // tempFolder is created if absent.
            lvVideo.Items.Clear();
            string path = tempFolder;
            if (!string.IsNullOrEmpty(folder.FolderId))
            {
                path = path + Path.DirectorySeparatorChar + folder.FolderId.Replace('/', '_');
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            int i = 0;
            int size = mediaObjList.Count;
            for (int j = i; j < size; j++)
            {
                BaseMedia temp = mediaObjList[j];
                string folderId = temp.Path.Substring(0, temp.Path.LastIndexOf("/") + 1);
                //filter folders
                if (string.IsNullOrEmpty(folder.FolderId) || folder.FolderId.Equals(folderId))
                {
                    double size1 = (double)temp.Size / 1000;
                    string sizeStr;
                    if (size1 < 100)
                    {
                        size1 = Math.Round(size1, 1);
                        sizeStr = size1 + "KB";
                    }
                    else
                    {
                        size1 = Math.Round(size1 / 1024, 1);
                        sizeStr = size1 + "MB";
                    }
                    string duration = "?????";
                    if (temp.Duration > 0)
                    {
                        duration = AudioService.DurationToString(temp.Duration);
                    }
                    //Add new item
                    ListViewItem item = new ListViewItem(new string[] { temp.Title, sizeStr, duration, temp.UpdateTime, temp.Size.ToString() });
                    item.Tag = temp;
                    // The image index is the media's position in mediaObjList, not in the filtered
                    // list, because ilPhoto was filled in mediaObjList order during the load.
                    item.ImageIndex = (j - i);
                    lvVideo.Items.Add(item);
                    //Add to the specific group
                    AddToGroup(temp);
                    lblLoadNum.Text = lvVideo.Items.Count.ToString();
                }
            }
        }




        private void InitMediaListUnderOneFolder(int type, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Takes node index plus one as the folder position and skips a repeated click on the
            // same folder when the node is not the first.
            if (e.Node == null || e.Node.Tag == null)
            {
                return;
            }
            //Reture if mediaobj is null 
            //or current folder is already selected
            if (mediaObjList == null || (e.Node.Index > 0 && currentFolder == e.Node.Index + 1))
            {
                return;
            }
            //set current index
            currentFolder = e.Node.Index + 1;
            InitImageList((FolderUtil)e.Node.Tag);
        }

        private void InitMediaFolder(TreeView treeView)
        {
            // Rebuilds every node from folders in order, so a node's index equals its folders
            // index.
            treeView.Nodes.Clear();
            //Add folder node
            for (int i = 0; i < folders.Count; i++)
            {
                AddToTreeView(treeView.Nodes, folders[i]);
            }
            treeView.ExpandAll();
        }
        public static TreeNode AddToTreeView(TreeNodeCollection parent, FolderUtil folder)
        {
            TreeNode node = new TreeNode();
            // The empty folder id of the all-videos entry gets image slot 0; real folders get slot
            // 1, and the tooltip shows the full folder id.
            if (string.IsNullOrEmpty(folder.FolderId))
            {
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
            }
            else
            {
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
            }
            node.ToolTipText = folder.FolderId;
            string displayName;
            // Names longer than 13 characters are cut through ContactService.GetStartN with 10
            // plus an ellipsis; the text ends with the count, for example video(12).
            if (folder.DisplayName.Length > 13)
            {
                displayName = ContactService.GetStartN(folder.DisplayName, 10) + "...";
            }
            else
            {
                displayName = folder.DisplayName;
            }
            string text = displayName + "(" + folder.Count + ")";
            node.Text = text;
            node.Tag = folder;
            parent.Add(node);
            return node;
        }


        private void btnRefreshVideo_Click(object sender, EventArgs e)
        {
            // In library mode the XML is reread; in device mode the selection goes back to all
            // videos and everything is refetched.
            if (isLocal)
            {
                LoadLocalAndViewChange();
            }
            else
            {
                currentFolder = 0;
                isChanged = true;
                LoadStart();
            }
        }

        private void tbFind_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Searching is ignored while a load runs; LocationByKey on the list does the
                // lookup and any exception is swallowed.
                if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
                {
                    return;
                }
                string str = ((TextBox)sender).Text;
                lvVideo.LocationByKey(str);
            }
            catch
            {

            }
        }
        #region Operation event

        private void btnAddVideo_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // A currentFolder of 0 maps to folders index 1; the folder stays null when the list is
            // missing or too short, which AddVedio treats as the default upload target.
            int _currentFolder = currentFolder;
            if (_currentFolder == 0)
            {
                _currentFolder = 1;
            }
            FolderUtil folder = null;
            if (folders != null && _currentFolder < folders.Count)
            {
                folder = folders[_currentFolder];
            }
            AddVedio(folder);
        }

        public void AddVedio(FolderUtil folder)
        {
            // Lets the user pick .3gp or .mp4 files and opens an upload form for them; the target
            // folder comes from the given folder or the default.
            System.Windows.Forms.OpenFileDialog open = new System.Windows.Forms.OpenFileDialog();
            open.InitialDirectory = "c:";
            open.Multiselect = true;
            string folderName = "";
            {
                folderName = "video";
                open.Filter = "Video(*.3gp, *.mp4)|*.3gp;*.mp4|3GPP|*.3gp|MPEG-4|*.mp4";
            }
            open.RestoreDirectory = true;
            open.FilterIndex = 1;
            DialogResult dr = open.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string toURI = null;
                string[] files = open.FileNames;
                DownAndUploadVedioForm form = null;
                if (files == null || files.Length == 0)
                {
                    return;
                }
                // One file gets a full target path with its file name; several files get only the
                // target folder, and the form receives the file count.
                if (files.Length == 1)
                {
                    string fromUri = open.FileName;
                    // An empty folder id, as for the all-videos entry, is handled like no folder.
                    if (folder == null || "".Equals(folder.FolderId))
                    {
                        // Uploads default to /sdcard/video/. If that folder cannot be created they
                        // go to /sdcard/. The file keeps its local name.
                        toURI = "/sdcard/" + folderName + "/";
                        MediaService _mediaService = new MediaService();
                        if (!_mediaService.AddFolder(toURI))
                        {
                            toURI = "/sdcard/";
                        }
                        toURI += Path.GetFileName(fromUri);
                    }
                    else
                    {
                        // Folder ids end in a slash, so the file name is appended directly.
                        toURI = folder.FolderId + Path.GetFileName(fromUri);
                    }
                    form = new DownAndUploadVedioForm(1, 1, toURI, open.FileName);
                    form.ResultReturnStart += new DownAndUploadVedioForm.ResultReturnHandler(downloadForm_ResultReturnStart);
                }
                else
                {
                    if (folder == null || "".Equals(folder.FolderId))
                    {
                        toURI = "/sdcard/" + folderName + "/";
                        MediaService _mediaService = new MediaService();
                        if (!_mediaService.AddFolder(toURI))
                        {
                            toURI = "/sdcard/";
                        }
                    }
                    else
                    {
                        toURI = folder.FolderId;
                    }
                    form = new DownAndUploadVedioForm(1, 1, toURI, files, files.Length);
                    form.ResultReturnStart += new DownAndUploadVedioForm.ResultReturnHandler(downloadForm_ResultReturnStart);

                }
                // The form is shown modeless; downloadForm_ResultReturnStart reloads the device
                // list when it reports success.
                form.Show();
            }
        }

        private void downloadForm_ResultReturnStart(bool isSucceed)
        {
            // Only a successful upload forces a refetch of the device media.
            if (isSucceed)
            {
                isChanged = true;
                LoadStart();
            }
        }



        private void btnPlayVideo_Click(object sender, EventArgs e)
        {
            // Library mode plays the checked items' file paths in a new player window; device mode
            // passes the checked media to MediaService.Play with the temp folder. Both work on
            // checkboxes, not on the selection.
            if (isLocal)
            {
                if (localVideos == null || localVideos.Count == 0)
                {
                    return;
                }
                List<string> paths = new List<string>();
                foreach (ListViewItem item in lvVideo.CheckedItems)
                {
                    BaseMedia media = (BaseMedia)item.Tag;
                    string fromUri = media.Path;
                    paths.Add(fromUri);
                }
                PlayLocalMedias(paths);
            }
            else
            {
                IList<BaseMedia> mediaObjList = GetCheckedItems();
                if (mediaObjList == null || mediaObjList.Count == 0)
                {
                    MessageBoxUtility.Show("Please select an item.");
                    return;
                }
                MediaService.Play(mediaObjList, tempFolder, currentTabId);
            }
        }

        private void PlayLocalMedias(List<string> paths)
        {
            // An empty path list shows a prompt instead of opening a player.
            if (paths.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            MediaPlayer _player = new MediaPlayer(paths);
            _player.Show();
        }

        private void btnExportVideo_Click(object sender, EventArgs e)
        {
            // Exports the checked media into tempFolder through MediaService.Export.
            MediaService.Export(GetCheckedItems(), tempFolder);
        }

        void DoEditBaseMedia(int type) {
            // Type codes follow DoMediaObj; only 1 (delete) and 2 (move) change the device
            // contents, so only they trigger a refetch.
            Boolean result = DoAudioAndVideo(lvVideo, type);
            if (result) {
                //Reload the folder
                if (type == 1 || type == 2)
                {
                    isChanged = true;
                    LoadStart();
                }
            }
        }

        private Boolean DoAudioAndVideo(ListView lv, int type) {
            //Get the selected items.
            ListView.SelectedListViewItemCollection items = lv.SelectedItems;

            // Works on the selected items, not the checked ones, and asks for confirmation before
            // a delete.
            if (items == null || items.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return false;
            }
            //if type is Delete, Confirm by user.
            if (type == 1)
            {
                DialogResult result = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return false;
                }
            }
            //do edit (type)
            foreach (ListViewItem sel in items)
            {
                // The loop stops at the first failed item and returns false; items handled before
                // it stay changed, and the caller does not reload.
                if (sel.Tag != null)
                {
                    if (!DoMediaObj((BaseMedia)sel.Tag, type))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private Boolean DoMediaObj(BaseMedia mediaObj, int type)
        {
            // Unknown type codes do nothing and count as success; for a move, only Cancel on the
            // dialog counts as failure.
            bool isOk = true;
            switch (type)
            {
                case 1:
                    //Delete
                    isOk = mediaService.DeleteObject(currentTabId, mediaObj);
                    break;
                case 5:
                    //Set wall paper
                    isOk = PictureService.SetWallPaper(mediaObj);
                    break;
                case 2:
                    //Move
                    MoveForm form = new MoveForm(currentTabId, folders, mediaObj);
                    DialogResult result = form.ShowDialog();
                    if (result == DialogResult.Cancel)
                    {
                        isOk = false;
                    }

                    break;
                case 6:
                    //Set ring tone
                    isOk = AudioService.SetRingtone(mediaObj);
                    break;
                default:
                    break;
            }
            return isOk;
        }

        private string GetCurrentLocalFile()
        {
            // With nothing selected the result is empty; otherwise the first selected media's
            // local file name is returned, built and cached if needed.
            if (lvVideo.SelectedItems.Count == 0)
            {
                return "";
            }
            BaseMedia media = (BaseMedia)lvVideo.SelectedItems[0].Tag;
            return GetLocalByBaseMedia(ref media);
        }

        private void Play(string fileUrl, bool isVedio)
        {
            // Keeps one player window: the first call creates it, later calls switch its file, and
            // if switching throws, a new window replaces it.
            if (fileUrl == null || "".Equals(fileUrl))
            {
                return;
            }
            if (!System.IO.File.Exists(fileUrl))
            {
                MessageBoxUtility.Show("The media files doesn't exist on your phone.");
                return;
            }
            if (player == null)
            {
                player = new MediaPlayer(fileUrl);
                player.Show();
            }
            else
            {
                try
                {
                    player.SetFileUrl(fileUrl);
                }
                catch
                {
                    player = new MediaPlayer(fileUrl);
                    player.Show();
                }
            }
        }
        #endregion 

        #region TreeView Event

        private void tvDevice_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-click menus on the device tree are refused while a load runs.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                TreeNode node = tvDevice.GetNodeAt(e.X, e.Y);
                // Right-click on empty space or on the first root node shows the menu with only
                // Create enabled, and the second case selects that node. A right-click on any
                // other root node shows no menu; only child nodes get Remove and Export.
                if (node == null)
                {
                    tsmiRemove.Enabled = false;
                    tsmiExport.Enabled = false;
                    cmsTVMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
                    return;
                }
                if (node.Parent == null)
                {
                    if (node.Index == 0)
                    {
                        tsmiRemove.Enabled = false;
                        tsmiExport.Enabled = false;
                        cmsTVMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
                        tvDevice.SelectedNode = tvDevice.Nodes[0];
                        return;
                    }
                }
                else
                {
                    tsmiRemove.Enabled = true;
                    tsmiExport.Enabled = true;
                    tvDevice.SelectedNode = node;
                    cmsTVMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        private void tvDevice_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Ignored while loading, before the first device load has finished, or on a node with
            // no folder attached.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            if (!isLoadDevice)
            {
                return;
            }
            if (e.Node.Tag == null)
            {
                return;
            }
            // Closes any sync panel and puts the list back in row 1 before switching.
            CloseSyncUI();
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            tlpRight.Controls.Remove(tlpLocalNoRes);
            tlpRight.Controls.Add(lvVideo, 0, 1);
            // A click on the folder already shown in device mode changes nothing.
            if (!isLocal && currentFolder == e.Node.Index)
            {
                return;
            }
            // Coming from the library in big-icon view, the whole device load reruns through
            // btnBigView_Click so thumbnails are fetched; isLocal is cleared first so that handler
            // takes its device branch. Otherwise the list is refilled from the cached media for
            // the clicked folder.
            if (isLocal && view == 1)
            {
                isLocal = false;
                btnBigView_Click(tvDevice, null);
            }
            else
            {
                isLocal = false;
                lvVideo.SmallImageList = null;
                currentFolder = e.Node.Index;
                InitImageList((FolderUtil)e.Node.Tag);
            }
            lblLoadNum.Text = lvVideo.Items.Count.ToString();
        }

        #endregion

        #region Right Menu

        private void lvVedio_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-click selects only the item under the cursor, so the menu acts on it; Export
            // is turned off in library mode.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                lvVideo.SelectedItems.Clear();
                ListViewItem item = lvVideo.GetItemAt(e.X, e.Y);
                if (item == null || item.Tag == null)
                {
                    return;
                }
                item.Selected = true;
                if (isLocal)
                {
                    tsmiDGVExport.Enabled = false;
                }
                else
                {
                    tsmiDGVExport.Enabled = true;
                }
                cmsDGVMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void lvVedio_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click selects the item under the cursor and plays just that one.
            lvVideo.SelectedItems.Clear();
            ListViewItem item = lvVideo.GetItemAt(e.X, e.Y);
            if (item == null || item.Tag == null)
            {
                return;
            }
            item.Selected = true;
            IList<BaseMedia> d = new List<BaseMedia>();
            d.Add((BaseMedia)item.Tag);
            PlayOrStop(d, item);
        }

        private void lvVedio_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Dragging is refused while loading or with nothing selected.
            if (lvVideo.SelectedItems.Count == 0)
            {
                return;
            }
            List<string> pathes = new List<string>();
            // count numbers each download form in order.
            int count = 1;
            foreach (ListViewItem item in lvVideo.SelectedItems)
            {
                if (item.Tag != null)
                {
                    BaseMedia temp = (BaseMedia)item.Tag;
                    string filePath = GetLocalByBaseMedia(ref temp);
                    // Device files not yet cached locally are downloaded first through a modal
                    // form; only files that exist afterwards join the drag.
                    if (!File.Exists(filePath))
                    {
                        DownAndUploadForm form = new DownAndUploadForm(0, count, temp.Path, filePath);
                        form.ShowDialog();
                    }
                    count++;
                    //drag
                    if (File.Exists(filePath))
                    {
                        pathes.Add(filePath);
                    }
                }
            }
            if (pathes.Count > 0)
            {
                // The drop data is a file list with the Copy effect, so the target receives copies
                // of the local files.
                DataObject data = new DataObject(DataFormats.FileDrop, pathes.ToArray());
                this.DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        private void PlayOrStop(IList<BaseMedia> mediaObjList, ListViewItem item)
        {
            try
            {
                // Library media play from their own paths; device media go through
                // MediaService.Play. Exceptions are swallowed.
                if (isLocal)
                {
                    List<string> paths = new List<string>();
                    for (int i = 0; i < mediaObjList.Count; i++)
                    {
                        paths.Add(mediaObjList[i].Path);
                    }
                    PlayLocalMedias(paths);
                }
                else
                {
                    MediaService.Play(mediaObjList, tempFolder, currentTabId);
                }
            }
            catch (Exception)
            {

            }
        }

        private void tsmiCreate_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // The dialog hands its text back through TextReturnStart into revMessage before
            // ShowDialog returns.
            EditFolderForm form = new EditFolderForm("");
            form.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            DialogResult dr = form.ShowDialog();
            if (dr != DialogResult.No)
            {
                if (revMessage != null && !"".Equals(revMessage))
                {
                    // New folders are always made directly under /sdcard/; a name matching an
                    // existing entry leaves without a message.
                    string toFolder = "/sdcard/" + revMessage + "/";
                    for (int i = 0; i < folders.Count; i++)
                    {
                        if (toFolder.Equals(folders[i].FolderId))
                        {
                            return;
                        }
                    }
                    bool isOk = mediaService.AddFolder(toFolder);
                    if (!isOk)
                    {
                        MessageBoxUtility.Show("Fail to add a folder.");
                        return;
                    }
                    // The new folder is appended with count 0 and the tree rebuilt; the device
                    // media are not refetched.
                    folders.Add(new FolderUtil(toFolder, revMessage, 0));
                    InitMediaFolder(tvDevice);
                }
            }
        }

        private void editFolder_TextReturnStart(string msg)
        {
            // Shared by the create, rename-folder and rename-file dialogs; each reads revMessage
            // right after its dialog closes.
            revMessage = msg;
        }

        private void tsmiEdit_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // A real folder has to be selected: index 0 is the all-videos entry.
            if (currentFolder == 0 || mediaObjList == null || mediaObjList.Count == 0)
            {
                return;
            }
            string preName = folders[currentFolder].DisplayName;
            EditFolderForm form = new EditFolderForm(preName);
            form.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            DialogResult dr = form.ShowDialog();
            if (dr == DialogResult.OK)
            {
                if (revMessage != null && !"".Equals(revMessage) && !revMessage.Equals(preName))
                {
                    string fromFolder = folders[currentFolder].FolderId;
                    // The old name is cut off the end and the new one appended: /sdcard/video/
                    // trimmed to /sdcard/video is 13 characters, minus 5 for video leaves
                    // /sdcard/, and renaming to clips gives /sdcard/clips/.
                    string toFolder = fromFolder.Substring(0, fromFolder.TrimEnd('/').Length - preName.Length) + revMessage + "/";
                    bool isOk = mediaService.Rename(fromFolder, toFolder);
                    if (!isOk)
                    {
                        MessageBoxUtility.Show("There is an error when renaming the file(or folder).");
                        return;

                    }
                    // Only the cached display name changes; the folder id and the tree text are
                    // left as they were.
                    folders[currentFolder].DisplayName = revMessage;
                }
            }
        }

        private void tsmiRemove_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // The all-videos entry at index 0 cannot be removed, and nothing happens without
            // loaded media.
            if (currentFolder == 0 || mediaObjList == null || mediaObjList.Count == 0)
            {
                return;
            }
            DialogResult result = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
            {
                return;
            }
            // The device folder is deleted first; only on success is the local cache directory,
            // named the same way as in GetLocalByBaseMedia, deleted recursively. A failed local
            // delete is ignored and the list still reloads.
            bool isOk = mediaService.DeleteFolder(currentTabId, folders[currentFolder].FolderId);
            if (!isOk)
            {
                MessageBoxUtility.Show("There is an error weh deleting the folder.");
                return;
            }
            //删除本地
            try
            {
                string path = tempFolder + Path.DirectorySeparatorChar + folders[currentFolder].FolderId.Replace('/', '_');
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch
            {

            }

            isChanged = true;
            LoadStart();
        }


        private void tsmiExport_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Export needs loaded device media.
            if (mediaObjList == null || mediaObjList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            // The folder at currentFolder is the export source; the target is the chosen directory
            // plus that folder's display name, and the whole mediaObjList goes to the export form.
            FolderUtil folderTemp = folders[currentFolder];
            FolderDialog form = new FolderDialog();
            DialogResult dr = form.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string toFolder = form.Path + Path.DirectorySeparatorChar + folderTemp.DisplayName;
                ExportForm dom = new ExportForm(toFolder, this.mediaObjList, folderTemp, tempFolder);
                dom.Show();
            }
        }


        private void playToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(0);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction(1);
        }

        private void exporToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MenuAction(2);
        }

        private void MenuAction(int type)
        {
            // Shared by the list's context menu; refused while loading or with nothing selected.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            if (lvVideo.SelectedItems.Count == 0)
            {
                return;
            }
            // Only the first selected item is acted on: type 0 plays, 1 deletes and 2 exports.
            Object tag = lvVideo.SelectedItems[0].Tag;
            if (tag != null)
            {
                IList<BaseMedia> d = new List<BaseMedia>();
                d.Add((BaseMedia)tag);
                switch (type)
                {
                    case 0:
                        PlayOrStop(d, lvVideo.SelectedItems[0]);
                        break;
                    case 1:
                        if (isLocal)
                        {
                            // Library deletes build a comma-terminated Id list, such as 7, for a
                            // single item, which DeleteLocalVedio matches.
                            string where = "";
                            foreach (BaseMedia photo in d)
                            {
                                where = where + photo.Id + ",";
                            }
                            DeleteLocalVedio(where);
                        }
                        else
                        {
                            // Device deletes refetch only when MediaService.Delete reports
                            // success.
                            if (MediaService.Delete(d, currentTabId))
                            {
                                isChanged = true;
                                LoadStart();
                            }
                        }
                        break;
                    case 2:
                        MediaService.Export(d, tempFolder);
                        break;
                }
            }
        }

        private IList<BaseMedia> GetCheckedItems()
        {
            // Collects the Tag of each checked item in list order; the result is an empty list,
            // not null, when none are checked.
            IList<BaseMedia> paths = new List<BaseMedia>();
            foreach (ListViewItem item in lvVideo.CheckedItems)
            {
                paths.Add((BaseMedia)item.Tag);
            }
            return paths;
        }


        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Renames the first selected item; refused while loading or with nothing selected.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            if (lvVideo.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = lvVideo.SelectedItems[0];
            Rename(item, (BaseMedia)item.Tag);
        }

        private void Rename(ListViewItem item, BaseMedia media)
        {
            // The new title comes back through revMessage; No cancels, and an empty or unchanged
            // title does nothing.
            EditFolderForm form = new EditFolderForm("Rename", "New file name:", media.Title);
            form.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.No)
            {
                return;
            }
            if (revMessage != null && !"".Equals(revMessage) && !media.Title.Equals(revMessage))
            {
                //Renmae locals
                if (isLocal)
                {
                    string oldPath = media.Path;
                    // The extension is kept from the last dot: C:\v\clip.mp4 renamed to trip
                    // becomes C:\v\trip.mp4.
                    string extension = oldPath.Substring(oldPath.LastIndexOf('.'));
                    //new path
                    string newpath = Path.Combine(Path.GetDirectoryName(oldPath), revMessage + extension);
                    // An existing file with the target name stops the rename with a message, so
                    // nothing is overwritten.
                    if (File.Exists(newpath))
                    {
                        MessageBoxUtility.Show("Fail to rename the media file.");
                        return;
                    }
                    System.IO.FileInfo fileInfo = new FileInfo(oldPath);
                    try
                    {
                        // The file is moved, the media fields updated, the XML entry rewritten and
                        // the localVideos entry with the same Id brought in step, so a reload
                        // shows the new name. Exceptions are swallowed, leaving whatever step was
                        // reached.
                        if (fileInfo.Exists)
                        {
                            fileInfo.MoveTo(newpath);
                            media.Path = newpath;
                            media.DisplayName = revMessage + extension;
                            media.Title = revMessage;
                            media.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            WriteXml.UpdateVideo(media);
                            item.Text = media.Title;
                            item.Tag = media;
                            for (int i = 0; i < localVideos.Count; i++)
                            {
                                if (localVideos[i].Id.Equals(media.Id))
                                {
                                    localVideos[i].Path = media.Path;
                                    localVideos[i].Title = media.Title;
                                    localVideos[i].DisplayName = media.DisplayName;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // For device media the service returns the renamed media, or null on failure.
                    BaseMedia temp = mediaService.EditMedia(currentTabId, revMessage, media);
                    if (temp == null)
                    {
                        MessageBoxUtility.Show("Fail to rename the media file.");
                        return;
                    }
                    //传输到本地
                    try
                    {
                        //重命名
                        string oldFileUrl = media.LocalFileName;
                        // Clearing LocalFileName makes GetLocalByBaseMedia build the cache path
                        // from the new name, and any cached copy is moved there; any exception
                        // triggers a full device reload.
                        temp.LocalFileName = "";
                        string localFileName = GetLocalByBaseMedia(ref temp);
                        if (File.Exists(oldFileUrl))
                        {
                            File.Move(oldFileUrl, localFileName);
                        }
                        item.Text = temp.Title;
                        item.Tag = temp;
                    }
                    catch (Exception)
                    {
                        LoadStart();
                    }

                }
            }
        }


        private void CaptureScreenshot(string source, string des)
        {
            // Runs ffmpeg and waits for it: -i reads the source, -y overwrites the target, -ss
            // 00:01:00 seeks one minute in and -vframes 1 writes a single frame as an image. Every
            // failure, including a missing ffmpeg, is swallowed here, so callers check whether the
            // target file exists.
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "ffmpeg";
                p.StartInfo.Arguments = "-i \"" + source + "\" -y -f image2 -ss 00:01:00 -vframes 1 \"" + des + "\"";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                // stderr is redirected and read asynchronously so ffmpeg's log output cannot fill
                // the pipe and stall the process before WaitForExit returns.
                p.BeginErrorReadLine();
                p.WaitForExit();
                p.Close();
                p.Dispose();
            }
            catch
            {

            }
        }

        private void btnListView_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Only the display mode and flag change, without reloading; the flag decides how later
            // loads pick images.
            lvVideo.View = View.Details;
            view = 0;
        }

        private void btnBigView_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Switches to large icons, which read from ilPhoto.
            lvVideo.View = View.LargeIcon;
            view = 1;

            // Library mode rebuilds every item at once, grabbing a frame for each, with the
            // counter following along; device mode reruns the full device load so thumbnails are
            // fetched.
            if (isLocal)
            {
                lvVideo.Items.Clear();
                int k = 0;
                foreach (BaseMedia temp in localVideos)
                {
                    k++;
                    LoadVideo(temp);
                    lblLoadNum.Text = k.ToString();
                }
            }
            else
            {
                LoadStart();
            }
        }

        #endregion

        #endregion

        #region More Menu

        private void tsmiDropEmail_Click(object sender, EventArgs e)
        {
            // Opens the mail form modally with an empty message.
            string msg = "";
            SendEMailForm sendEmailForm = new SendEMailForm(msg);
            sendEmailForm.ShowDialog();
        }

        private void tsmiConvert_Click(object sender, EventArgs e)
        {
            // Opens the converter modally.
            Telrilin.DesktopManager.Media.Video.ConvertorForm form = new Telrilin.DesktopManager.Media.Video.ConvertorForm();
            form.ShowDialog();
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            // The menu opens at offset (2, 27) from the button's corner, just under the
            // 26-pixel-tall button.
            cmsMore.Show(btnMore, 2, 27);
        }

        #endregion

        #region Edit Menu

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // In library mode an empty library leaves the edit menu closed; it is refused during
            // any load.
            if (isLocal)
            {
                if (localVideos == null || localVideos.Count == 0)
                {
                    return;
                }
            }
            cmsEdit.Show(btnEdit, 2, 27);
        }

        private void tsmiDropEdit_Click(object sender, EventArgs e)
        {
            // Renames the first checked item, not the selected one.
            if (lvVideo.CheckedItems.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            ListViewItem item = lvVideo.CheckedItems[0];
            Rename(item, (BaseMedia)item.Tag);
        }


        private void tsmiDropDelete_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Library mode deletes the checked entries by Id from the XML library; device mode
            // deletes them on the device and refetches only on success.
            if (isLocal)
            {
                string where = "";
                foreach (ListViewItem item in lvVideo.CheckedItems)
                {
                    where = where + ((BaseMedia)item.Tag).Id + ",";
                }
                DeleteLocalVedio(where);
            }
            else
            {
                if (MediaService.Delete(GetCheckedItems(), currentTabId))
                {
                    isChanged = true;
                    LoadStart();
                }
            }
        }

        private void DeleteLocalVedio(string where)
        {
            // An empty Id list means nothing was checked, so a prompt is shown instead.
            if (string.IsNullOrEmpty(where))
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            int i = 0;
            for (i = 0; i < localVideos.Count; i++)
            {
                // The list is wrapped in commas so ids match whole: with where = 3,7, the test
                // string is ,3,7, which contains ,3, but not ,13,. After RemoveAt, i steps back so
                // the entry that moved into slot i is checked too.
                if (("," + @where).Contains("," + localVideos[i].Id + ","))
                {
                    localVideos.RemoveAt(i);
                    i--;
                }
            }
            // The shortened list is rewritten to the XML with the stored highest Id, then the view
            // is reloaded from that file.
            int num = WriteXml.GetVideoMax();
            WriteXml.UpdateBaseVideoMedia(localVideos, num);
            LoadLocalVideo();
        }

        private void tsmiDropMove_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Moves the checked media through MoveForm with the folder list; Cancel leaves
            // everything as is, and any other result refetches the device media.
            IList<BaseMedia> medias = GetCheckedItems();
            if (medias == null || medias.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            MoveForm form = new MoveForm(currentTabId, folders, medias);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                return;
            }
            //Reload the folder
            isChanged = true;
            LoadStart();
        }

        private void tsmiSelect_Click(object sender, EventArgs e)
        {
            // Toggles the checkbox of each selected item.
            foreach (ListViewItem item in lvVideo.SelectedItems)
            {
                item.Checked = !item.Checked;
            }
        }

        private void tsmiDropSelAll_Click(object sender, EventArgs e)
        {
            // Checks every item in the list.
            foreach (ListViewItem item in lvVideo.Items)
            {
                item.Checked = true;
            }
        }

        private void tsmiDropInvertSel_Click(object sender, EventArgs e)
        {
            // Flips the checkbox of every item.
            foreach (ListViewItem item in lvVideo.Items)
            {
                item.Checked = !item.Checked;
            }
        }

        private void btnRefresh_MouseDown(object sender, MouseEventArgs e)
        {
            // Press visuals for the toolbar buttons are handled by MouseDownAndUp; the designer
            // wires several buttons to these two handlers.
            MouseDownAndUp.btn_MouseDown(sender, e);
        }

        private void btnRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseUp(sender, e);
        }

        private void lvVedio_Validated(object sender, EventArgs e)
        {
        }

        private void lvVedio_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }

        public void filter(string key)
        {
            // Public search entry; ignored while a load runs.
            if (!bgwRefresh.IsBusy && !bgwReload.IsBusy)
                lvVideo.LocationByKey(key);
        }

        #endregion

        private void lvVedio_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Size column clicks sort on the hidden raw byte count in subitem 4 instead of the
            // KB/MB text; other columns sort on themselves.
            if (e.Column == 1)
            {
                lvVideo.SortColumn = 4;
            }
            else
            {
                lvVideo.SortColumn = e.Column;
            }
            lvVideo.HandleColumnClick(sender, e);

        }
        private void bgwReload_DoWork(object sender, DoWorkEventArgs e)
        {
            // The queue gets twice its length in attempts: with 3 entries, up to 6 pops. Retries
            // run only in big-icon view, and a failed entry goes to the back, so it can be tried
            // again in the same run.
            int k = queue.Count * 2;
            if (view == 1 && queue.Count > 0)
            {
                for (int i = 0; queue.GetTop() != null && i < k; i++)
                {
                    BasicQueue basicQueue = queue.Pop();
                    Bitmap image = null;
                    try
                    {
                        image = mediaService.LoadVideoThumnail(Convert.ToInt32(basicQueue.ID));
                    }
                    catch (Exception)
                    {
                    }

                    if (image != null)
                    {
                        try
                        {
                            // The target slot goes through the currentImagePosition field, which
                            // bgwReload_ProgressChanged reads on the UI thread.
                            currentImagePosition = basicQueue.Position;
                            bgwReload.ReportProgress(2, image);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        queue.Append(basicQueue);
                    }
                }
            }
        }

        /// <summary>
        /// Slot in ilPhoto for the image in the current reload progress report.
        /// </summary>
        private int currentImagePosition;

        private void bgwReload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 2)
                {
                    // The loading image in that slot is replaced and the list redrawn; errors are
                    // ignored.
                    ilPhoto.Images[currentImagePosition] = (Image)e.UserState;
                    lvVideo.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }

        private void bgwReload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The device load ends here, after the retry pass.
            LoadEnd();
        }

        #region left button

        private void btnLibDown_Click(object sender, EventArgs e)
        {
            // Switches to the library and opens the library menu; refused while loading.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            CloseSyncUI();
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            // The library is reloaded only when coming from device mode, and the menu opens under
            // the arrow either way.
            if (!isLocal)
            {
                isLocal = true;
                LoadLocalAndViewChange();
            }
            this.cmsLib.Show(btnLibDown, new Point(2, 12));
        }

        private void tsmiLocate_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Stores the chosen directory as the default video path through WriteXml.
            FolderBrowserDialog form = new FolderBrowserDialog();
            if (form.ShowDialog() == DialogResult.OK)
            {
                string path = form.SelectedPath;
                WriteXml.SetVideoDefaultPath(path);
            }
        }

        private void tsmiAddFolderToLib_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            // Imports the .3gp and .mp4 files directly inside the chosen folder, not in
            // subfolders, then swaps in the list if the library is no longer empty.
            FolderBrowserDialog form = new FolderBrowserDialog();
            if (form.ShowDialog() == DialogResult.OK)
            {
                GetDefaultPath(form.SelectedPath);
                ViewChangeAfterLoadLocal();
            }
        }

        private void tsmiAddFileToLib_Click(object sender, EventArgs e)
        {
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            System.Windows.Forms.OpenFileDialog _FileDialog = new System.Windows.Forms.OpenFileDialog();
            _FileDialog.Title = "Select Videos to Brinovan Video Library";
            _FileDialog.Multiselect = true;
            _FileDialog.Filter = "Video(*.3gp, *.mp4)|*.3gp;*.mp4|3GPP|*.3gp|MPEG-4|*.mp4";
            if (_FileDialog.ShowDialog() == DialogResult.OK)
            {
                // maxVideoId is reread from the XML so new Ids continue after the highest stored
                // one.
                maxVideoId = WriteXml.GetVideoMax();
                string[] files = _FileDialog.FileNames;
                if (files == null || files.Length == 0)
                {
                    return;
                }

                List<BaseMedia> tempList = new List<BaseMedia>();
                for (int j = 0; j < files.Length; j++)
                {
                    System.IO.FileInfo file = new FileInfo(files[j]);
                    // Files already in the library are skipped; new ones get a BaseMedia and a
                    // list item right away.
                    if (!IsExistedInLib(file.FullName))
                    {
                        BaseMedia temp = FileToBaseMedia(file);
                        tempList.Add(temp);
                        //display.
                        LoadVideo(temp);
                    }
                }
                // New entries are appended to the XML with the raised maxVideoId and then to
                // localVideos, so the file and the list in memory match.
                WriteXml.AppendBaseVideoMediaToXml(tempList, maxVideoId);
                if (localVideos == null)
                {
                    localVideos = new List<BaseMedia>();
                }
                localVideos.AddRange(tempList);
                ViewChangeAfterLoadLocal();
            }
        }

        /// <summary>
        /// Check if a file is in the current Lib
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsExistedInLib(string path)
        {
            // A file counts as present when a stored path is equal, or a stored file has the same
            // name and byte length. Any exception, such as a stored file that no longer exists
            // when its length is read, ends the scan and returns the result so far.
            bool existed = false;
            try
            {
                for (int i = 0; i < localVideos.Count; i++)
                {
                    if (localVideos[i].Path.Equals(path))
                    {
                        existed = true;
                        break;
                    }
                    else
                    {
                        System.IO.FileInfo f1 = new FileInfo(path);
                        System.IO.FileInfo f2 = new FileInfo(localVideos[i].Path);
                        if (f1.Length == f2.Length && f2.Name.Equals(f1.Name))
                        {
                            existed = true;
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
            return existed;
        }

        /// <summary>
        /// To BaseMedia
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private BaseMedia FileToBaseMedia(System.IO.FileInfo file)
        {
            // The Id is pre-incremented from maxVideoId: with 7 stored, the new entry gets 8 and
            // the field becomes 8, so each call in a batch takes the next number.
            BaseMedia base_Media = new BaseMedia();
            base_Media.Id = (++maxVideoId).ToString();
            base_Media.Path = file.FullName;
            base_Media.DisplayName = file.Name;
            // The MIME type follows the extension in any letter case, with video/3gp for anything
            // that is not .mp4.
            string minetype = "video/3gp";
            if (file.Extension.Equals(".3gp", StringComparison.InvariantCultureIgnoreCase))
            {
                minetype = "video/3gp";
            }
            else if (file.Extension.Equals(".mp4", StringComparison.InvariantCultureIgnoreCase))
            {
                minetype = "video/mp4";
            }
            base_Media.MimeType = minetype;
            // The title is the file name without its extension: clip.mp4 gives clip.
            base_Media.Title = file.Name.Substring(0, file.Name.Length - file.Extension.Length);
            base_Media.Size = file.Length;
            base_Media.Duration = MediaService.GetVideoDuration(file.FullName);
            // This format is the one AddToGroup and the library date filter rely on.
            base_Media.UpdateTime = file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
            return base_Media;
        }

        /// <summary>
        /// Auto Import
        /// </summary>
        /// <param name="musicPath"></param>
        private void GetDefaultPath(string musicPath)
        {
            // Scans only the top level of the given directory; a missing directory does nothing.
            maxVideoId = WriteXml.GetVideoMax();
            DirectoryInfo folder1 = new DirectoryInfo(musicPath);
            if (!folder1.Exists)
            {
                return;
            }
            System.IO.FileInfo[] files = folder1.GetFiles();
            if (files != null)
            {
                List<BaseMedia> tempList = new List<BaseMedia>();
                for (int j = 0; j < files.Length; j++)
                {
                    System.IO.FileInfo file = files[j];
                    // System-flagged files are skipped; others are kept only with a .3gp or .mp4
                    // extension in any letter case, and only if not already in the library.
                    if ((file.Attributes & System.IO.FileAttributes.System) == System.IO.FileAttributes.System)
                    {

                    }
                    else
                    {
                        if (file.Extension.Equals(".3gp", StringComparison.InvariantCultureIgnoreCase) || file.Extension.Equals(".mp4", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!IsExistedInLib(file.FullName))
                            {
                                BaseMedia temp = FileToBaseMedia(file);
                                tempList.Add(temp);
                                //display.
                                LoadVideo(temp);
                            }
                        }
                    }
                }
                // Nothing is written when no new file was found.
                if (tempList.Count > 0)
                {
                    lblLoadNum.Text = localVideos.Count.ToString();
                    if (localVideos == null)
                    {
                        localVideos = new List<BaseMedia>();
                    }
                    localVideos.AddRange(tempList);
                    WriteXml.AppendBaseVideoMediaToXml(tempList, maxVideoId);
                }
            }
        }

        private void btnDevice_Click(object sender, EventArgs e)
        {
            // Switches to device mode and starts a device load; refused while loading.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            CloseSyncUI();
            isLocal = false;
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            tlpRight.Controls.Remove(tlpLocalNoRes);
            tlpRight.Controls.Add(lvVideo, 0, 1);
            LoadStart();
        }

        private void tsmiReload_Click(object sender, EventArgs e)
        {
            // Reloads the library from the XML and swaps in the list or the empty notice.
            LoadLocalAndViewChange();
        }



        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                // The panel is built once per opening: after a finished device load it gets both
                // the library and the device media, otherwise the library alone, with the device
                // Id either way. Exceptions are swallowed.
                if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
                {
                    return;
                }
                if (currentDevice == null)
                {
                    currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                }

                if (ucVideo == null)
                {
                    ucVideo = new UCVideoSettings();
                    if (isLoadDevice)
                    {
                        ucVideo.LoadDataSource(localVideos, mediaObjList, currentDevice.DeviceId);
                    }
                    else
                    {
                        ucVideo.LoadDataSource(localVideos, currentDevice.DeviceId);
                    }

                    ucVideo.Dock = DockStyle.Fill;
                    ucVideo.CloseHanderStart += new UCVideoSettings.CloseHander(ucVideo_CloseHanderStart);
                }
                AddSyncUI();
            }
            catch
            {

            }
        }



        private void AddSyncUI()
        {
            // The panel takes column 1 of tlpBack in place of tlpRight.
            if (ucVideo != null)
            {
                tlpBack.Controls.Remove(tlpRight);
                tlpBack.Controls.Add(ucVideo, 1, 0);
            }
        }

        private void CloseSyncUI()
        {
            // A running sync is cancelled before the panel is removed and tlpRight restored;
            // dropping the reference makes the next Sync click build a panel with current data.
            if (ucVideo != null)
            {
                ucVideo.CancelSync();
                tlpBack.Controls.Remove(ucVideo);
                tlpBack.Controls.Add(tlpRight, 1, 0);
                ucVideo = null;
            }
        }

        private void ucVideo_CloseHanderStart()
        {
            // The sync flag is read before CloseSyncUI clears the panel; after a finished sync the
            // data are reloaded first.
            if (ucVideo.isSync)
            {
                RefreshAll();
            }
            CloseSyncUI();
        }

        private void RefreshAll()
        {
            // Reload after a sync is skipped while a load is running.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }

            // After a device load, the library XML is reread and the device list refetched from
            // the all-videos entry; before one, only the library is reloaded. Read errors are
            // ignored.
            if (isLoadDevice)
            {
                //Read data
                try
                {
                    localVideos = new List<BaseMedia>();
                    maxVideoId = 0;
                    ReadXml.ReadXmlFromVideoFile(ref localVideos, ref maxVideoId);
                }
                catch
                {

                }
                isLocal = false;
                this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg;
                this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
                this.currentFolder = 0;
                this.isChanged = true;
                LoadStart();
            }
            else
            {
                isLocal = true;
                this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
                this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
                this.currentFolder = 0;
                LoadLocalAndViewChange();
            }
        }

        #endregion

        #region For right TreeView

        private void tvLocal_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Library date filters are refused while loading; a click always ends in library mode
            // with any sync panel closed.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            isLocal = true;
            CloseSyncUI();
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            
                // An empty library shows the notice instead of the list.
                if (localVideos == null || localVideos.Count == 0)
                {
                    ViewChangeAfterLoadLocal();
                    return;
                }
                // The small image list is attached again, since device mode detaches it.
                lvVideo.SmallImageList = ilSmallPhoto;
                // Node Tag 0 lists every library video, tag 2 keeps those updated within the last
                // month, and any other tag those within the last 7 days.
                if ("0".Equals(e.Node.Tag.ToString()))
                {
                    lvVideo.Items.Clear();
                    foreach (BaseMedia temp in localVideos)
                    {
                        LoadVideo(temp);
                    }
                }
                else
                {
                    DateTime time;
                    if ("2".Equals(e.Node.Tag.ToString()))
                    {
                        time = DateTime.Now.Date.AddMonths(-1);
                    }
                    else
                    {
                        time = DateTime.Now.Date.AddDays(-7);
                    }
                    lvVideo.Items.Clear();
                    foreach (BaseMedia temp in localVideos)
                    {
                        // Only dates are compared: a cutoff date not later than the update date
                        // keeps the video, so one updated six days ago passes the 7-day filter and
                        // one updated eight days ago does not.
                        if (time.Date.CompareTo(DateTime.ParseExact(temp.UpdateTime, "yyyy-MM-dd HH:mm:ss", null).Date) <= 0)
                        {
                            LoadVideo(temp);
                        }
                    }
                }
                lblLoadNum.Text = lvVideo.Items.Count.ToString();
        }

        private void btnLib_Click(object sender, EventArgs e)
        {
            // Switches back to the library view and reloads it from the XML; refused while
            // loading.
            if (this.bgwRefresh.IsBusy || this.bgwReload.IsBusy)
            {
                return;
            }
            CloseSyncUI();
            isLocal = true;
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            LoadLocalAndViewChange();
        }
        #endregion

    }
}
