using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Media.ImportExport;
using System.IO;
using XML = Telrilin.DesktopManager.Framework.XML;
using Properties = global::Media.Properties;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// Photo browser for two sources: the local library kept in the photo XML file (isLocal true)
    /// and the connected device (isLocal false). Device work runs on three background workers.
    /// bgwRefresh lists photos and thumbnails, bgwReload retries thumbnails that could not be
    /// fetched, and bgwDelete removes checked photos in batches. Most handlers return early while
    /// any worker is busy, because BackgroundWorker.RunWorkerAsync throws when the worker is
    /// already running, and the shared lists would otherwise be rebuilt while a worker is still
    /// using them.
    /// </summary>
    public class UCPhoto : System.Windows.Forms.UserControl
    {
        private string tempFolder = Constant.TEMP_FOLDER;

        MediaService mediaService = new MediaService();

        private const string Default_Folder = "/sdcard/DCIM/";
        private const string DEVICE_TITLE = "Click to view photos on the device";
        /// <summary>
        /// Page size of the large-icon device view. It is also the full value of pbLoad, whose
        /// Maximum keeps its default of 100.
        /// </summary>
        private const int PageSize = 100;
        /// <summary>
        /// Match the dataType argument of DoPicture and Export: 1 acts on checked items, 0 on
        /// selected items.
        /// </summary>
        private const int DATA_CHECKED = 1;
        private const int DATA_SELECTED = 0;
        /// <summary>
        /// Reused as three limits: the number of empty fetches tolerated in RefreshDateAndView, the
        /// batch step in bgwDelete_DoWork, and the length of the date prefix used as a group
        /// header.
        /// </summary>
        private const int ITER_COUNT = 10;
        /// <summary>
        /// True when the device list must be fetched again instead of being rebuilt from
        /// mediaObjList.
        /// </summary>
        private bool isChanged = true;
        private bool isLocal = true;

        /// <summary>
        /// Device photos as last fetched. Rows are rebuilt from this list when only the view, page
        /// or folder changes.
        /// </summary>
        private IList<BaseMedia> mediaObjList;
        /// <summary>
        /// Device folders. Index 0 is the All Photos entry with an empty FolderId, inserted after
        /// the scan so indexes match tvDevice node indexes.
        /// </summary>
        private List<FolderUtil> folders;
        /// <summary>
        /// Index into folders, where 0 means All Photos.
        /// </summary>
        private int currentFolder;
        private string revMessage;
        /// <summary>
        /// 0 is the Details list and 1 the large-icon thumbnail view.
        /// </summary>
        private int view;
        private Device currentDevice;
        /// <summary>
        /// Thumbnails still to pull from the device. LoadBaseMediaByBGW fills it and bgwReload
        /// drains it.
        /// </summary>
        private Queue queue;
        private List<BaseMedia> localPhotos;
        /// <summary>
        /// Highest library photo Id. FileToBaseMedia increments it, so it must be reloaded from the
        /// XML before new photos are built.
        /// </summary>
        private int maxPhotoId;
        private int iter;
        private int totalCount;
        /// <summary>
        /// Number of rows the current load expects, used as the divisor of the progress bar value.
        /// </summary>
        private int LoadCount;
        private BasicQueue basicQueue;
        /// <summary>
        /// Stays false until a device load completes. Clicks on tvDevice are ignored until then.
        /// </summary>
        private bool isLoadDevice;
        private UCPhotoSettings ucPhoto;

        private delegate void AddMediaToListView(object picture);

        public UCPhoto()
        {
            InitializeComponent();
        }

        private void UCImage_Load(object sender, EventArgs e)
        {
            LoadLocalAndViewChange();
        }

        private void LoadLocalPhoto()
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            lvPicture.Items.Clear();
            this.isLocal = true;
            localPhotos = new List<BaseMedia>();
            maxPhotoId = 0;
            // When the library file does not exist yet, the library is seeded from the user's
            // Pictures folder. GetDefaultPath adds the rows itself, so the loop below is skipped.
            if (!File.Exists(Constant.PHOTO_LIB_PATH))
            {
                GetDefaultPath(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                return;
            }
            // Fills localPhotos and maxPhotoId through the ref arguments.
            XML.ReadXml.ReadXmlFromPhotoFile(ref localPhotos, ref maxPhotoId);
            this.lblLoadNum.Text = "Photos: " + localPhotos.Count;
            foreach (BaseMedia temp in this.localPhotos)
            {
                LoadPhoto(temp);
            }
        }

        /// <summary>
        /// 添加带图片的列表框
        /// 在该方法中无法提供网格视图的“Details”展示效果
        /// </summary>
        private void LoadPhoto(BaseMedia temp)
        {
            // Size is in bytes. Below 100 KB (after dividing by 1000) the value is shown in KB;
            // otherwise it is divided again by 1024. So 56,789 bytes gives "56.8KB", and 2,500,000
            // bytes gives 2500 / 1024 = "2.4MB".
            double size = temp.Size / 1000.0;
            string sizeStr;
            if (size < 100)
            {
                double x = Math.Round(size, 1);
                sizeStr = x + "KB";
            }
            else
            {
                size = Math.Round(size / 1024, 1);
                sizeStr = size + "MB";
            }

            ListViewItem[] item = new ListViewItem[1];
            item[0] = new ListViewItem(new string[] { temp.Title, sizeStr, temp.UpdateTime });
            item[0].Tag = temp;
            
            // In the Details view the icons come from ilSmallPhoto. Index 0 is the blank image,
            // and index 1 is the warning image that marks a library entry whose file is missing.
            if (view == 0)
            {
                if (File.Exists(temp.Path))
                {
                    item[0].ImageIndex = 0;
                }
                else
                {
                    item[0].ImageIndex = 1;
                }
            }
            else
            {
                // In the large-icon view each row appends its own 96x96 thumbnail to ilPhoto and
                // points at the last index, so rows and images must be added in the same order. If
                // this throws, the row keeps its default image index.
                try
                {
                    if (File.Exists(temp.Path))
                    {
                        Image img = ImageUtil.MakePic(temp.Path, 96, 96, "#FFFFFF");
                        if (img == null)
                        {
                            // A file that exists but cannot be decoded still gets the warning
                            // image, so the row keeps a thumbnail of its own.
                            img = ImageUtil.MakePic(Properties.Resources.warning, 96, 96, "#FFFFFF");
                        }
                        this.ilPhoto.Images.Add(img);
                        item[0].ImageIndex = ilPhoto.Images.Count - 1;
                    }
                    else
                    {
                        this.ilPhoto.Images.Add(ImageUtil.MakePic(Properties.Resources.warning, 96, 96, "#FFFFFF"));
                        item[0].ImageIndex = ilPhoto.Images.Count - 1;
                    }
                }
                catch
                {
                }
            }
            lvPicture.Items.AddRange(item);
            // AddToGroup works on the last item, so it must run right after AddRange.
            AddToGroup(temp);
        }

        /// <summary>
        /// Called from outside when the device may have changed. With no device connected, nothing
        /// changes. A new serial number or a forced refresh marks the device list stale and blocks
        /// the device tree until the next load. If the device view was showing, the local library
        /// is shown instead.
        /// </summary>
        public void ReLoad(bool isRefresh)
        {
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            if (isRefresh || currentDevice == null || currentDevice.SerialNumber != SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                this.isChanged = true;
                this.btnDevice.BackgroundImage = Properties.Resources.left_bg;
                this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg_hl;
                this.btnDevice.ForeColor = Color.FromArgb(147, 147, 147);
                isLoadDevice = false;
                if (!isLocal)
                {
                    LoadLocalAndViewChange();
                }
                isLocal = true;
            }

        }
        private void LoadLocalAndViewChange()
        {
            LoadLocalPhoto();
            ViewChangeAfterLoadLocal();
        }

        private void ViewChangeAfterLoadLocal()
        {
            // An empty library shows the hint panel in row 1 of tlpRight instead of the list. Both
            // controls stay alive as fields, so swapping only changes which one is the child.
            if (localPhotos == null || localPhotos.Count == 0)
            {
                tlpRight.Controls.Remove(lvPicture);
                tlpRight.Controls.Add(tlpLocalNoRes, 0, 1);
                return;
            }
            tlpRight.Controls.Remove(tlpLocalNoRes);
            tlpRight.Controls.Add(lvPicture, 0, 1);
        }

        /// <summary>
        /// Starts a device load. ilPhoto is emptied first because the progress handler appends
        /// thumbnails in row order, and each row's ImageIndex is its position in the page.
        /// </summary>
        private void LoadStart()
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            isLocal = false;
            if (this.queue == null)
            {
                this.queue = new Queue();
            }
            else
            {
                queue.Clear();
            }
            this.btnDevice.ForeColor = Color.FromArgb(64, 64, 64);
            lvPicture.SmallImageList = null;
            pbLoad.Visible = true;
            pbLoad.Value = 0;
            this.ilPhoto.Images.Clear();
            lvPicture.Items.Clear();
            this.UseWaitCursor = true;
            bgwRefresh.RunWorkerAsync();
        }

        /// <summary>
        /// Runs when bgwReload finishes, which ends every device load chain (bgwRefresh, then
        /// bgwReload). Setting isChanged to false lets the next view or page switch reuse
        /// mediaObjList.
        /// </summary>
        private void LoadEnd()
        {
            this.btnDevice.ForeColor = Color.FromArgb(64, 64, 64);
            isChanged = false;
            lblLoadNum.Text = "Photos: " + lvPicture.Items.Count;
            pbLoad.Value = PageSize;
            pbLoad.Visible = false;
            try
            {
                this.Cursor = Cursors.Arrow;
                this.tvLocal.SelectedNode = this.tvLocal.Nodes[0];
                this.btnSync.Visible = true;
                isLoadDevice = true;
            }
            catch
            {
            }
            try
            {
                this.lvPicture.Refresh();
            }
            catch
            {
            }
        }

        private void bgwRefresh_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RefreshDateAndView();
        }

        private void bgwRefresh_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            { // temp is for All Photos 
                // The All Photos entry is inserted here, after the worker has filled folders, so
                // folder indexes match tvDevice node indexes. Its count is the number of rows
                // loaded, which in the paged view is only the current page.
                FolderUtil temp = new FolderUtil("", MediaConstant.allFolderName[0], lvPicture.Items.Count);
                folders.Insert(0, temp);
                InitMediaFolder(tvDevice);
            }
            catch (Exception)
            { }
            this.UseWaitCursor = false;
            // Chains the retry pass for the thumbnails the first pass could not get. LoadEnd runs
            // when it completes.
            bgwReload.RunWorkerAsync();
        }

        /// <summary>
        /// Progress protocol of bgwRefresh. Code 50 means the list could not be fetched, and code 1
        /// carries a LocalMedia for one row. Codes 2 and 3 carry either a thumbnail Image, or a
        /// BasicQueue (or null) when no image was available. Every report other than 1 and 50 adds
        /// exactly one image to ilPhoto, which keeps image indexes in step with row positions in
        /// the page.
        /// </summary>
        private void LoadBaseMediaByBGW(System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 50)
            {
                pbLoad.Value = PageSize;
                lblLoadNum.Text = "Fail to load photos";
                return;
            }
            if (e.ProgressPercentage == 1)
            {
                try
                {
                    //添加带图片和小图片的列表框
                    LocalMedia media = (LocalMedia)e.UserState;
                    LoadMedia(media);
                }
                catch (Exception)
                { }
            }
            else
            {
                bool isQueue = false;
                if (e.UserState == null || e.UserState is BasicQueue)
                {
                    isQueue = true;
                }
                else
                {
                    // MakePic scales to 96x96 on a white background. The scaled copy is not
                    // disposed: Mono's ImageList reads an added image only when it makes its handle.
                    Image img = ImageUtil.MakePic((Image)e.UserState, 96, 96, "#FFFFFF");
                    {
                        if (img == null)
                        {
                            if (e.UserState == null)
                            {
                                isQueue = true;
                            }
                            else
                            {
                                this.ilPhoto.Images.Add((Image)e.UserState);
                            }
                        }
                        else
                        {
                            this.ilPhoto.Images.Add(img);
                            // The source, which may hold its cache file open, is no longer needed.
                            ((Image)e.UserState).Dispose();
                        }
                    }
                }
                if (isQueue)
                {
                    // A loading placeholder holds the slot, and the BasicQueue records which slot
                    // bgwReload must fill later. With a null state, the last BasicQueue built by
                    // the worker is queued.
                    this.ilPhoto.Images.Add(Properties.Resources.loading);
                    if (e.UserState is BasicQueue)
                    {
                        this.queue.Append((BasicQueue)e.UserState);
                    }
                    else
                    {
                        this.queue.Append(basicQueue);
                    }
                }
            }
            // Integer math with PageSize as the full bar. 40 rows of a LoadCount of 160 give 40 *
            // 100 / 160 = 25.
            pbLoad.Value = lvPicture.Items.Count * PageSize / LoadCount;
            lblLoadNum.Text = lvPicture.Items.Count.ToString() + " / " + LoadCount.ToString();
        }

        private void bgwRefresh_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            LoadBaseMediaByBGW(e);
        }

        private void RefreshDate()
        {
            MediaService service = new MediaService();
            mediaObjList = service.GetAllObjects(0, false);
            if (this.mediaObjList == null)
            {
                mediaObjList = new BindingFiltering.FilteredBindingList<BaseMedia>();
            }
            this.folders = new List<FolderUtil>();

            foreach (BaseMedia temp in mediaObjList)
            {//add Count
                string path = temp.Path.Substring(0, temp.Path.LastIndexOf("/") + 1);
                int flag = 0;
                foreach (FolderUtil folderUtil in this.folders)
                {
                    if (path.Equals(folderUtil.FolderId))
                    {
                        folderUtil.Count++;
                        flag = 1;
                        break;
                    }
                }
                if (flag == 0)
                {
                    string[] temppath = path.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string name = temppath[temppath.Length - 1];
                    FolderUtil folderUtil = new FolderUtil(path, name, 1);

                    this.folders.Add(folderUtil);
                }
            }
            {//add AllPhoto Count
                FolderUtil temp = new FolderUtil("", MediaConstant.allFolderName[0], mediaObjList.Count);
                folders.Insert(0, temp);
            }
        }

        private int pageTarget = 1;

        /// <summary>
        /// Runs on bgwRefresh's thread. Rows and images reach the list only through ReportProgress,
        /// whose handler runs on the UI thread.
        /// </summary>
        private void RefreshDateAndView()
        {
            MediaService service = new MediaService();
            // Page window of the large-icon view. pageTarget 3 covers items 200 to 299 (position
            // 200, countValue 300), and pageTarget 0 (">500") every item from 500 on.
            int position = pageTarget == 0 ? 500 : (pageTarget - 1) * PageSize;
            int countValue = pageTarget == 0 ? int.MaxValue : pageTarget * PageSize;

            this.folders = new List<FolderUtil>();
            // A stale list is fetched again in batches. Otherwise the rows are rebuilt from
            // mediaObjList without contacting the service.
            if (this.isChanged)
            {
                bool isLocalT = false;
                totalCount = service.GetMediaCount(0, isLocalT);
                LoadCount = totalCount;
                mediaObjList = new BindingFiltering.FilteredBindingList<BaseMedia>();
                int sum = 0;
                iter = 0;
                int tempSum = 0;
                // Batches are requested by number (iter) until totalCount items have arrived. An
                // empty batch does not advance iter. After more than ITER_COUNT empty batches in a
                // row (11), the loop gives up.
                while (sum < totalCount)
                {
                    IList<BaseMedia> list = service.GetObjectsByIter(0, iter, isLocalT);
                    int temp = list == null ? 0 : list.Count;
                    for (int i = 0; i < temp; i++)
                    {
                        BaseMedia baseMedia = list[i];
                        mediaObjList.Add(baseMedia);
                        // Fixes the cache path on the media before its thumbnail is looked up. The
                        // same path is reused later by previews and downloads.
                        string localFile = GetLocalByBaseMedia(ref baseMedia);

                        if (view == 1)
                        {
                            // Only items inside the chosen page get rows and thumbnails. Every
                            // item is still added to mediaObjList, so a page or view change can be
                            // served from memory.
                            if (sum >= position && sum < countValue)
                            {
                                string path1 = baseMedia.Path.Substring(0, baseMedia.Path.LastIndexOf("/") + 1);
                                InitFolder(baseMedia, path1);
                                // The offset within the page (sum - position) is both the row's
                                // ImageIndex and the slot bgwReload refills.
                                basicQueue = new BasicQueue(sum - position, Convert.ToInt32(baseMedia.Id), baseMedia.Path, localFile);
                                //添加带图片和小图片的列表框
                                bgwRefresh.ReportProgress(1, new LocalMedia(baseMedia, null, sum - position));
                                //加载大图片列表框
                                LoadImageView(localFile, baseMedia, path1, sum - position);
                            }
                        }
                        else
                        {
                            string path1 = baseMedia.Path.Substring(0, baseMedia.Path.LastIndexOf("/") + 1);
                            InitFolder(baseMedia, path1);
                            //添加带图片和小图片的列表框
                            bgwRefresh.ReportProgress(1, new LocalMedia(baseMedia, null, sum));
                        }

                        sum++;
                    }
                    if (temp > 0)
                    {
                        tempSum = 0;
                        iter++;
                    }
                    else
                    {
                        tempSum++;
                    }
                    if (tempSum > Convert.ToInt32(ITER_COUNT))
                    {
                        break;
                    }
                }
                // Fewer items than the reported count means the empty batches ended the loop. Code
                // 50 makes the progress handler show the failure text.
                if (sum < totalCount)
                {
                    //错误7，获取一定数量的对象失败
                    bgwRefresh.ReportProgress(50);
                    return;
                }
            }
            else//界面上列表框视图切换重新加载
            {
                if (view == 1)
                {
                    // The page window is clamped to the list. 250 items on page 3 give rows 200 to
                    // 249 and a LoadCount of 50.
                    position = position > 0 ? position : 0;
                    countValue = countValue > mediaObjList.Count ? mediaObjList.Count : countValue;
                    LoadCount = countValue - position;
                    for (int i = position; i < countValue; i++)
                    {
                        BaseMedia baseMedia = mediaObjList[i];
                        string path1 = baseMedia.Path.Substring(0, baseMedia.Path.LastIndexOf("/") + 1);
                        InitFolder(baseMedia, path1);
                        string localFile = GetLocalByBaseMedia(ref baseMedia);
                        //添加带图片和小图片的列表框
                        bgwRefresh.ReportProgress(1, new LocalMedia(baseMedia, null, i - position));

                        basicQueue = new BasicQueue(i - position, Convert.ToInt32(baseMedia.Id), baseMedia.Path, localFile);
                        //加载大图片列表框
                        LoadImageView(localFile, baseMedia, path1, i - position);
                    }
                   
                }
                else
                {
                    LoadCount = mediaObjList.Count;
                    for (int i = 0; i < mediaObjList.Count; i++)
                    {
                        BaseMedia baseMedia = mediaObjList[i];
                        string path1 = baseMedia.Path.Substring(0, baseMedia.Path.LastIndexOf("/") + 1);
                        InitFolder(baseMedia, path1);
                        //添加带图片和小图片的列表框
                        bgwRefresh.ReportProgress(1, new LocalMedia(baseMedia, null, i));

                        // This only sets the cache path, because the Details view loads no
                        // thumbnails.
                        GetLocalByBaseMedia(ref baseMedia);
                    }
                }
            }
        }

        /// <summary>
        /// Counts an item under its directory, creating the folder entry on first sight. The key
        /// keeps the trailing slash: "/sdcard/DCIM/Camera/x.jpg" gives "/sdcard/DCIM/Camera/",
        /// named "Camera". A path without any '/' yields an empty key and is not counted.
        /// </summary>
        private void InitFolder(BaseMedia media, string path)
        {
            int flag = 0;
            foreach (FolderUtil folderUtil in this.folders)
            {
                if (path.Equals(folderUtil.FolderId))
                {
                    folderUtil.Count++;
                    flag = 1;
                    break;
                }
            }
            if (flag == 0)
            {
                string[] temppath = path.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (temppath.Length == 0)
                {
                    return;
                }
                string name = temppath[temppath.Length - 1];
                FolderUtil folderUtil = new FolderUtil(path, name, 1);
                //初始化树形图中的图片类型和个数

                this.folders.Add(folderUtil);
            }
        }

        /// <summary>
        /// 加载大图
        /// </summary>
        private void LoadImageView(string filePath, BaseMedia temp, string path, int position)
        {
            // Sends one image report for the row at position. It tries three sources in order: the
            // cached local file, the device thumbnail from the service, then pulling the full file
            // into the cache. When all of them fail, the BasicQueue is reported, so a placeholder
            // takes the slot and bgwReload tries again. The outer catch also reports the
            // BasicQueue when anything else throws.
            basicQueue = new BasicQueue(position, Convert.ToInt32(temp.Id), path, filePath);
            try
            {
                Bitmap img = null;
                bool flag = false;
                if (System.IO.File.Exists(filePath))
                {
                    try
                    {
                        bgwRefresh.ReportProgress(3, Image.FromFile(filePath));
                        flag = true;
                    }
                    catch (Exception)
                    { }
                }
                if (!flag)
                {
                    try
                    {
                        img = mediaService.LoadImageThumnail(Convert.ToInt32(temp.Id));
                    }
                    catch (Exception)
                    {
                        img = null;
                    }
                    if (img != null)
                    {
                        bgwRefresh.ReportProgress(2, img);
                    }
                    else//用loading图片替代
                    {
                        try
                        {
                            // The pull writes to filePath, the same cache path GetLocalByBaseMedia
                            // gives, so previews and later loads reuse the file.
                            FileService.PullFile(temp.Path, filePath, null);
                        }
                        catch (Exception)
                        { }
                        if (System.IO.File.Exists(filePath))//已将该图下载
                        {
                            bgwRefresh.ReportProgress(3, Image.FromFile(filePath));
                        }
                        else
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

        //加载带图片和小图片的列表框
        private void AddPictureToLV(object picture)
        {
            LocalMedia media = (LocalMedia)picture;
            BaseMedia temp = media.baseMedia;
            double size = temp.Size / 1000.0;
            string sizeStr;
            if (size < 100)
            {
                double x = Math.Round(size, 1);
                sizeStr = x + "KB";
            }
            else
            {
                size = Math.Round(size / 1024, 1);
                sizeStr = size + "MB";
            }
            ListViewItem[] item = new ListViewItem[1];
            item[0] = new ListViewItem(new string[] { temp.DisplayName, sizeStr, temp.UpdateTime });
            item[0].Tag = temp;
            item[0].ImageIndex = media.index;
            lvPicture.Items.AddRange(item);
            AddToGroup(temp);
        }

        /// <summary>
        /// Puts the last row of lvPicture into the group for temp's date, creating the group on
        /// first use. Call it right after adding that row.
        /// </summary>
        private void AddToGroup(BaseMedia temp)
        {
            //将视图添加到组中
            int lvIndex = lvPicture.Items.Count - 1;
            bool isGroup = false;
            // The header is the first 10 characters of UpdateTime, the date part of "yyyy-MM-dd
            // HH:mm:ss". UpdateTime must be at least that long, or Substring throws.
            string header = temp.UpdateTime.Substring(0, Convert.ToInt32(ITER_COUNT));
            foreach (ListViewGroup lvGroup in this.lvPicture.Groups)
            {
                if (lvGroup.Header.Equals(header))
                {
                    lvPicture.Items[lvIndex].Group = lvGroup;
                    isGroup = true;
                }
            }
            if (!isGroup)
            {
                ListViewGroup lvGroup = lvPicture.Groups.Add(header, header);
                lvPicture.Items[lvIndex].Group = lvGroup;
            }
        }

        /// <summary>
        /// 加载小图
        /// </summary>
        private void AddImageToList(object picture)
        {
            try
            {
                string picUrl = picture.ToString();
                if (picUrl == null || "".Equals(picUrl))
                {
                    this.ilPhoto.Images.Add(Properties.Resources.loading);
                }
                else
                {
                    using (System.Drawing.Image img = ImageUtil.MakePic(picUrl, 90, 128, "#FFFFFF"))
                    {
                        if (img == null)
                        {
                            this.ilPhoto.Images.Add(ImageUtil.MakePic(Properties.Resources.warning, 96, 96, "#FFFFFF"));
                        }
                        else
                        {
                            this.ilPhoto.Images.Add(img);
                        }
                    }
                }
            }
            catch (Exception)
            {
                this.ilPhoto.Images.Add(Properties.Resources.loading);
            }
        }

        /// <summary>
        /// 添加带小图片的列表框
        /// 在该方法中无法提供网格视图的“Details”展示效果
        /// </summary>
        private void LoadMedia(LocalMedia media)
        {
            BaseMedia temp = media.baseMedia;
            // Sets the cache path on the media before it becomes the row's Tag.
            GetLocalByBaseMedia(ref temp);
            double size = temp.Size / 1000.0;
            string sizeStr;
            if (size < 100)
            {
                double x = Math.Round(size, 1);
                sizeStr = x + "KB";
            }
            else
            {
                size = Math.Round(size / 1024, 1);
                sizeStr = size + "MB";
            }

            ListViewItem[] item = new ListViewItem[1];
            // The raw byte count is stored as a subitem beyond the three visible columns.
            item[0] = new ListViewItem(new string[] { temp.Title, sizeStr, temp.UpdateTime, temp.Size.ToString() });
            item[0].Tag = temp;
            item[0].ImageIndex = media.index;
            lvPicture.Items.AddRange(item);
            AddToGroup(temp);
        }

        /// <summary>
        /// Rebuilds the rows for one device folder from mediaObjList without fetching. Cache
        /// folders are named after the FolderId with '/' replaced by '_', so "/sdcard/DCIM/"
        /// becomes "_sdcard_DCIM_" under tempFolder.
        /// </summary>
        private void InitImageList(FolderUtil folder)
        {
            lvPicture.Items.Clear();

            string folderPath = this.tempFolder;
            if (!string.IsNullOrEmpty(folder.FolderId))
            {
                folderPath = folderPath + Path.DirectorySeparatorChar + folder.FolderId.Replace('/', '_');
            }
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            int pageStart = 0;
            int end = this.mediaObjList.Count;
            // In the large-icon view only the current page is scanned. pageTarget 2 scans items
            // 100 to 199, and pageTarget 0 (">500") scans from item 500 to the end.
            if (view == 1)
            {
                if (pageTarget == 0)// > 500
                {
                    pageStart = 500;
                }
                else//500以下
                {
                    pageStart = (pageTarget - 1) * PageSize;
                    end = pageStart + PageSize;
                    end = end > this.mediaObjList.Count ? this.mediaObjList.Count : end;
                }
            }
            for (int i = pageStart; i < end; i++)
            {
                BaseMedia temp = this.mediaObjList[i];
                string path = temp.Path.Substring(0, temp.Path.LastIndexOf("/") + 1);
                if (string.IsNullOrEmpty(folder.FolderId) || folder.FolderId.Equals(path))
                {
                    double size = temp.Size / 1000.0;
                    string sizeStr;
                    if (size < 100)
                    {
                        double x = Math.Round(size, 1);
                        sizeStr = x + "KB";
                    }
                    else
                    {
                        size = Math.Round(size / 1024, 1);
                        sizeStr = size + "MB";
                    }

                    ListViewItem[] item = new ListViewItem[1];
                    item[0] = new ListViewItem(new string[] { temp.Title, sizeStr, temp.UpdateTime });
                    item[0].Tag = temp;
                    // ImageIndex is the item's offset in the page, which matches the order
                    // thumbnails were added to ilPhoto during the load, even when the folder
                    // filter skips items.
                    item[0].ImageIndex = i - pageStart;
                    this.lvPicture.Items.AddRange(item);
                    AddToGroup(temp);

                    lblLoadNum.Text = "Photos: " + lvPicture.Items.Count;
                }
            }
        }

        #region init folder and file tree image list

        /// <summary>
        /// 初始化文件夹下的图片视图
        /// </summary>
        private void InitMediaListUnderOneFolder(int type, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null || e.Node.Tag == null)
            {
                return;
            }
            if (mediaObjList == null || (e.Node.Index > 0 && currentFolder == e.Node.Index + 1))
            {
                return;
            }
            currentFolder = e.Node.Index + 1;

            InitImageList((FolderUtil)e.Node.Tag);
        }

        /// <summary>
        /// 初始化树形图中的图片类型和个数
        /// </summary>
        private void InitMediaFolder(TreeView tvMediaTreeView)
        {
            tvMediaTreeView.Nodes.Clear();

            for (int i = 0; i < this.folders.Count; i++)
            {
                AddToTreeView(tvMediaTreeView.Nodes, this.folders[i]);
            }
            tvMediaTreeView.ExpandAll();
        }

        /// <summary>
        /// Node text is the folder name followed by its count, as in "Camera(12)". Names longer
        /// than 13 characters are shortened through GetStartN(name, 10) plus "...". The FolderUtil
        /// goes in Tag, and the click handlers cast it back.
        /// </summary>
        public static TreeNode AddToTreeView(TreeNodeCollection parent, FolderUtil folder)
        {
            TreeNode node = new TreeNode();
            // Icon 0 of ilNodeIcon marks the All Photos entry (empty FolderId), and icon 1 marks a
            // folder.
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
            string DisplayName = "";
            if (folder.DisplayName.Length > 13)
            {
                DisplayName = ContactService.GetStartN(folder.DisplayName, 10) + "...";
            }
            else
            {
                DisplayName = folder.DisplayName;
            }
            string beDisplayName = DisplayName + "(" + folder.Count + ")";

            node.Text = beDisplayName;
            node.Tag = folder;
            parent.Add(node);

            return node;
        }
        #endregion

        private void btnRefreshPicture_Click(object sender, EventArgs e)
        {
            if (isLocal)
            {
                LoadLocalAndViewChange();
                return;
            }
            // A device refresh returns to All Photos and forces a full fetch.
            this.currentFolder = 0;
            this.isChanged = true;
            LoadStart();
        }

        private void btnBigList_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            this.view = 1;
            this.lblLoadNum.Text = "Photos: 0";
            lvPicture.View = View.LargeIcon;
            if (isLocal)
            {
                lvPicture.Items.Clear();
                int num = 0;
                foreach (BaseMedia temp in localPhotos)
                {
                    num++;
                    LoadPhoto(temp);
                    lblLoadNum.Text = "Photos: " + num;
                }
            }
            else
            {
                // Paging is offered only when the device holds more than one page (more than 100
                // items).
                if (mediaObjList.Count > PageSize)
                {
                    btnPage.Enabled = true;
                }
                LoadStart();
            }
        }

        private void btnSampleList_Click(object sender, EventArgs e)
        {
            lvPicture.View = View.Details;
            view = 0;
            if (!isLocal)
            {
                btnPage.Enabled = false;
                LoadStart();
                return;
            }
            LoadLocalPhoto();
        }

        private void tbFind_TextChanged(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            lvPicture.LocationByKey(((TextBox)sender).Text);
        }

        private void SetForeColor()
        {
            foreach (ListViewItem item in lvPicture.Items)
            {
                item.ForeColor = Color.Black;
                item.BackColor = SystemColors.Window;
            }
        }

        private void tvPictureTreeView_DragDrop(object sender, DragEventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

            TreeNode DesNode = ((TreeView)sender).GetNodeAt(p);
            if (DesNode == null)
            {
                return;
            }
            // Node 0 and nodes without a FolderUtil tag are refused.
            if (DesNode.Index == 0 || DesNode.Tag == null)//全部
            {
                return;
            }

            FolderUtil pictureNode = (FolderUtil)DesNode.Tag;
            string srcPath = (string)e.Data.GetData(DataFormats.Text);

            // The destination keeps the file name. "/sdcard/DCIM/a.jpg" dropped on
            // "/sdcard/Pictures/" gives "/sdcard/Pictures/a.jpg". An unchanged path means there is
            // nothing to move.
            string desPath = pictureNode.FolderId + srcPath.Substring(srcPath.LastIndexOf("/") + 1);
            if (desPath.Equals(srcPath))//非所要移动
            {
                return;
            }
            if (!mediaService.MoveFile(0, srcPath, desPath))
            {
                MessageBoxUtility.Show("There is an error when moving the file.");
                return;
            }

            // After the device move succeeds, the cached copy moves between the matching cache
            // folders, so it need not be pulled again.
            string name = srcPath.Substring(srcPath.LastIndexOf("/") + 1);
            string file = this.tempFolder + Path.DirectorySeparatorChar + srcPath.Substring(0, srcPath.LastIndexOf("/") + 1).Replace('/', '_') + Path.DirectorySeparatorChar + name;
            string destFile = this.tempFolder + Path.DirectorySeparatorChar + pictureNode.FolderId.Replace('/', '_') + Path.DirectorySeparatorChar + name;
            if (File.Exists(file))
            {
                File.Move(file, destFile);
            }

            this.isChanged = true;
            LoadStart();
        }

        private void lvPicture_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            if (lvPicture.SelectedItems.Count == 0)
            {
                return;
            }
            // A file drop needs real local paths. Device items missing from the cache are
            // downloaded first through a modal form, and items still missing are left out of the
            // drag. index numbers the downloads for the form.
            List<string> files = new List<string>();
            int index = 1;
            foreach (ListViewItem item in lvPicture.SelectedItems)
            {
                if (item.Tag != null)
                {
                    BaseMedia temp = (BaseMedia)item.Tag;
                    string file = null;
                    if (isLocal)
                    {
                        file = temp.Path;
                    }
                    else//从本地库导入
                    {
                        file = GetLocalByBaseMedia(ref temp);
                        if (!File.Exists(file))
                        {
                            DownAndUploadForm upForm = new DownAndUploadForm(0, index, temp.Path, file);
                            upForm.ShowDialog();
                        }
                    }
                    index++;
                    if (File.Exists(file))
                    {
                        files.Add(file);
                    }
                }
            }
            if (files.Count > 0)
            {
                DataObject data = new DataObject(DataFormats.FileDrop, files.ToArray());
                if (!isLocal)
                {
                    // The device path lets a drop on a tvDevice folder move the photo.
                    data.SetData(DataFormats.Text, ((BaseMedia)lvPicture.SelectedItems[0].Tag).Path);
                }
                this.DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        private void tvPictureTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = GetCurrentLocalFile();
            if (path == null || "".Equals(path))
            {
                return;
            }
            try
            {
                if (!isLocal)
                {
                    if (!File.Exists(path))
                    {
                        try
                        {
                            // The cache folder may not exist yet when the download form writes
                            // into it.
                            DirectoryInfo dirInfo = Directory.GetParent(path);
                            if (!dirInfo.Exists)
                            {
                                dirInfo.Create();
                            }
                        }
                        catch
                        { }
                        BaseMedia baseMedia = (BaseMedia)lvPicture.SelectedItems[0].Tag;
                        DownAndUploadForm form = new DownAndUploadForm(0, 0, baseMedia.Path, path);
                        form.ShowDialog();
                    }
                }
                else
                {
                    File.Exists(path);
                }
                Photo.PreviewPic preForm = new Photo.PreviewPic(path);
                preForm.ShowDialog();
            }
            catch
            {
            }
        }

        private void setToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoEditBaseMedia(5, 0);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            DoEditBaseMedia(1, 0);
        }

        private void exporToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            Export(0);
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            if (lvPicture.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = lvPicture.SelectedItems[0];
            Rename(item, (BaseMedia)item.Tag);
        }

        /// <summary>
        /// Renames one photo. Library photos are renamed on disk and in the XML. Device photos are
        /// renamed through the service, and the cached copy then follows the new name.
        /// </summary>
        private void Rename(ListViewItem item, BaseMedia media)
        {
            EditFolderForm folderForm = new EditFolderForm("Rename", "New file name:", media.Title);
            folderForm.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            DialogResult result = folderForm.ShowDialog();
            if (result == DialogResult.No)
            {
                return;
            }
            if (revMessage != null && !"".Equals(revMessage))
            {
                if (!media.Title.Equals(revMessage))
                {
                    if (isLocal)
                    {
                        media.Title = revMessage;
                        // The extension comes from the old DisplayName. Title "sunset" with
                        // DisplayName "IMG_1.jpg" gives "sunset.jpg". DisplayName must contain a
                        // '.'.
                        media.DisplayName = media.Title + media.DisplayName.Substring(media.DisplayName.LastIndexOf('.'));
                        string path = media.Path;
                        // The directory is cut at the last directory separator, as in the
                        // FileInfo.FullName that FileToBaseMedia stores.
                        string desPath = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1) + media.DisplayName;
                        // An existing file at the new name is never overwritten.
                        if (File.Exists(desPath))
                        {
                            MessageBoxUtility.Show("Fail to rename the media file.");
                            return;
                        }
                        File.Move(path, desPath);
                        media.Path = desPath;
                        media.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        XML.WriteXml.UpdatePhoto(media);
                        item.Text = media.Title;
                        item.Tag = media;
                        // The matching localPhotos entry, found by Id, is updated as well.
                        for (int i = 0; i < this.localPhotos.Count; i++)
                        {
                            if (this.localPhotos[i].Id.Equals(media.Id))
                            {
                                this.localPhotos[i].Path = media.Path;
                                this.localPhotos[i].Title = media.Title;
                                this.localPhotos[i].DisplayName = media.DisplayName;
                                break;
                            }
                        }
                        return;
                    }
                    BaseMedia tem = mediaService.EditMedia(0, revMessage, media);
                    if (tem == null)
                    {
                        MessageBoxUtility.Show("Fail to rename the media file.");
                        return;
                    }
                    try
                    {
                        string olderVideoFile = media.LocalFileName;
                        // Clearing LocalFileName makes GetLocalByBaseMedia build the cache path
                        // from the new DisplayName.
                        tem.LocalFileName = "";
                        string newerVideoFile = GetLocalByBaseMedia(ref tem);
                        if (File.Exists(olderVideoFile))
                        {
                            File.Move(olderVideoFile, newerVideoFile);
                        }
                        // Title is the new DisplayName without its extension.
                        tem.Title = tem.DisplayName.Substring(0, tem.DisplayName.LastIndexOf('.'));
                        item.Text = tem.Title;
                        item.Tag = tem;
                        //根据原内容取得视图中的id
                        for (int i = 0; i < mediaObjList.Count; i++)
                        {
                            if (mediaObjList[i].Id.Equals(media.Id))
                            {
                                mediaObjList[i].Path = tem.Path;
                                mediaObjList[i].Title = tem.Title;
                                mediaObjList[i].DisplayName = tem.DisplayName;
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while moving the cache file or updating the list falls back
                        // to a full device reload.
                        LoadStart();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected. For device photos it returns the cache path
        /// whether or not the file is there yet.
        /// </summary>
        private string GetCurrentLocalFile()
        {
            BaseMedia baseMedia = null;
            if (lvPicture.SelectedItems.Count > 0)
            {
                baseMedia = (BaseMedia)lvPicture.SelectedItems[0].Tag;
            }

            if (baseMedia == null)
            {
                return null;
            }
            if (isLocal)
            {
                return baseMedia.Path;
            }
            return GetLocalByBaseMedia(ref baseMedia);
        }

        private void lvPicture_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (lvPicture.SelectedItems != null && lvPicture.SelectedItems.Count <= 0)
            {
                return;
            }
            if (e.KeyChar == '\r')
            {
                List<string> list = new List<string>();
                foreach (ListViewItem item in lvPicture.SelectedItems)
                {
                    if (item.Tag != null)
                    {
                        BaseMedia media = (BaseMedia)item.Tag;
                        string file = isLocal ? media.Path : GetLocalByBaseMedia(ref media);
                        if (File.Exists(file))
                        {
                            list.Add(file);
                        }
                    }
                }
                Photo.PreviewPic preForm = new Photo.PreviewPic(list);
                preForm.Show();
            }
        }

        private void lvPicture_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click selects only the item under the pointer, so the menu acts on that
                // item alone. Wallpaper and export are device-only.
                lvPicture.SelectedItems.Clear();
                ListViewItem item = lvPicture.GetItemAt(e.X, e.Y);
                if (item == null || item.Tag == null)
                {
                    return;
                }
                item.Selected = true;
                if (isLocal)
                {
                    tsmiSet.Enabled = false;
                    tsmiExportItem.Enabled = false;
                    BaseMedia media = (BaseMedia)item.Tag;
                    if (!File.Exists(media.Path))
                    {
                        LocateMedia(item);
                    }
                }
                else
                {
                    tsmiSet.Enabled = true;
                    tsmiExportItem.Enabled = true;
                }
                this.cmsDGVMenu.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
        }

        private void lvPicture_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            lvPicture.SelectedItems.Clear();
            ListViewItem item = lvPicture.GetItemAt(e.X, e.Y);
            if (item == null || item.Tag == null)
            {
                return;
            }
            if (isLocal)
            {
                LocateMedia(item);
            }
            item.Selected = true;
            viewToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// For a library row whose file is gone, the user may drop the entry from the XML and from
        /// the list. In the Details view, a file that is found gets the blank icon back instead of
        /// the warning.
        /// </summary>
        private void LocateMedia(ListViewItem item)
        {
            try
            {
                BaseMedia media = (BaseMedia)item.Tag;
                if (System.IO.File.Exists(media.Path))
                {
                    if (view == 0)
                    {
                        item.ImageIndex = 0;
                    }
                    return;
                }
                string message = "The image file of \"" + media.DisplayName +
                  "\" could not be found. If you want to add it, please click \"Add Files to Library\" to add it?";
                if (MessageBox.Show(message, "Locate", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    XML.WriteXml.DeletePhoto(Convert.ToInt32(media.Id));
                    lvPicture.Items.Remove(item);
                    for (int i = 0; i < localPhotos.Count; i++)
                    {
                        if (media.Id.Equals(localPhotos[i].Id))
                        {
                            localPhotos.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #region 文件属性
        private void tsmiCreate_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            EditFolderForm editForm = new EditFolderForm("");
            editForm.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            DialogResult result = editForm.ShowDialog();
            if (result != DialogResult.No && revMessage != null && !"".Equals(revMessage))
            {
                // New device folders go directly under "/sdcard/", so the name "Trips" gives
                // "/sdcard/Trips/". If a folder with that id already exists, the method ends
                // silently.
                string newFolder = "/sdcard/" + revMessage + "/";
                for (int i = 0; i < folders.Count; i++)
                {
                    if (newFolder.Equals(folders[i].FolderId))
                    {
                        return;
                    }
                }
                if (!mediaService.AddFolder(newFolder))
                {
                    MessageBoxUtility.Show("Fail to add a folder.");
                    return;
                }
                // The new folder starts with a count of 0 and appears once the tree is rebuilt.
                folders.Add(new FolderUtil(newFolder, revMessage, 0));
                this.InitFolder();
            }
        }

        private void InitFolder()
        {
            TreeView mediaTree = tvLocal;
            InitMediaFolder(mediaTree);
        }

        private void tsmiEdit_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            // Index 0 is All Photos, which cannot be renamed.
            if (currentFolder == 0 || this.mediaObjList == null || this.mediaObjList.Count == 0)
            {
                return;
            }
            string message = folders[currentFolder].DisplayName;
            EditFolderForm editForm = new EditFolderForm(message);
            editForm.TextReturnStart += new EditFolderForm.TextReturnHandler(editFolder_TextReturnStart);
            DialogResult result = editForm.ShowDialog();
            if (result == DialogResult.OK && revMessage != null && !"".Equals(revMessage))
            {
                if (!revMessage.Equals(message))
                {
                    string folderPath = folders[currentFolder].FolderId;
                    string newPath = folderPath.Substring(0, folderPath.TrimEnd('/').Length - message.Length) + revMessage + "/";
                    if (!mediaService.Rename(folderPath, newPath))
                    {
                        MessageBoxUtility.Show("There is an error when renaming the file(or folder).");
                        return;
                    }
                    folders[currentFolder].DisplayName = revMessage;
                }
            }
        }

        private void editFolder_TextReturnStart(string str)
        {
            revMessage = str;
        }

        private void tsmiRemove_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            // Index 0 is All Photos, which cannot be removed.
            if (currentFolder == 0 || this.mediaObjList == null || this.mediaObjList.Count == 0)
            {
                return;
            }
            DialogResult result = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
            {
                return;
            }
            if (!mediaService.DeleteFolder(0, folders[currentFolder].FolderId))
            {
                MessageBoxUtility.Show("There is an error weh deleting the folder.");
                return;
            }
            try
            {
                // The cache directory of the removed folder is deleted with its contents. Failures
                // here are ignored because the device side has already succeeded.
                string file = this.tempFolder + Path.DirectorySeparatorChar + folders[currentFolder].FolderId.Replace('/', '_');
                if (Directory.Exists(file))
                {
                    Directory.Delete(file, true);
                }
            }
            catch
            { }
            this.isChanged = true;
            LoadStart();
        }

        private void tsmiExport_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            if (this.mediaObjList == null || this.mediaObjList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            // When currentFolder is 0, this is the All Photos entry.
            FolderUtil folder = folders[currentFolder];

            FolderDialog dialog = new FolderDialog();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string outPath = dialog.Path + Path.DirectorySeparatorChar + folder.DisplayName;
                ExportForm form = new ExportForm(outPath, this.mediaObjList, folder, this.tempFolder);
                form.Show();
            }
        }
        #endregion

        private void lvPicture_Validated(object sender, EventArgs e)
        {
        }

        private void lvPicture_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns null after a message when nothing is checked. Otherwise it returns the local
        /// paths that exist, downloading device photos into the cache first. The list may be empty,
        /// so callers check both cases.
        /// </summary>
        private List<string> GetAndDownloadFiles()
        {
            if (lvPicture.CheckedItems.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return null;
            }
            List<string> list = new List<string>();
            try
            {
                foreach (ListViewItem item in lvPicture.CheckedItems)
                {
                    BaseMedia media = (BaseMedia)item.Tag;
                    string file = null;
                    if (isLocal)
                    {
                        file = media.Path;
                    }
                    else
                    {
                        file = GetLocalByBaseMedia(ref media);
                        if (!File.Exists(file))
                        {
                            DownAndUploadForm upForm = new DownAndUploadForm(0, 0, media.Path, file);
                            upForm.ShowDialog();
                        }
                    }
                    if (File.Exists(file))
                    {
                        list.Add(file);
                    }
                }
            }
            catch
            {
            }
            return list;
        }

        /// <summary>
        /// Same as GetAndDownloadFiles for the first checked item only, returning "" instead of
        /// null.
        /// </summary>
        private string GetAndDownloadFile()
        {
            if (lvPicture.CheckedItems.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return "";
            }
            BaseMedia media = (BaseMedia)lvPicture.CheckedItems[0].Tag;
            string file = GetLocalByBaseMedia(ref media);
            if (!File.Exists(file))
            {
                DownAndUploadForm upForm = new DownAndUploadForm(0, 0, media.Path, file);
                upForm.ShowDialog();
            }
            if (File.Exists(file))
            {
                return file;
            }
            return "";
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            if (isLocal)
            {
                if (localPhotos == null || localPhotos.Count == 0)
                {
                    return;
                }
                // Wallpaper can only be set from device photos.
                tsmiDropSetWallPaper.Enabled = false;
            }
            else
            {
                tsmiDropSetWallPaper.Enabled = true;
            }
            cmsEdit.Show(btnEdit, 2, 27);
        }

        private void tsmiDropSetWallPaper_Click(object sender, EventArgs e)
        {
            DoPicture(5, 1);
        }

        private void tsmiDropEdit_Click(object sender, EventArgs e)
        {
            if (lvPicture.CheckedItems.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            ListViewItem item = lvPicture.CheckedItems[0];
            Rename(item, (BaseMedia)item.Tag);
        }

        private void tsmiDropDelete_Click(object sender, EventArgs e)
        {
            DoEditBaseMedia(1, 1);
        }

        private void tsmiDropMove_Click(object sender, EventArgs e)
        {
            DoEditBaseMedia(2, 1);
        }

        private void tsmiSelect_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvPicture.SelectedItems)
            {
                item.Checked = true;
            }
        }

        private void tsmiDropSelAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvPicture.Items)
            {
                item.Checked = true;
            }
        }

        private void tsmiDropInvertSel_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvPicture.Items)
            {
                item.Checked = !item.Checked;
            }
        }

        private void btnShare_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            if (isLocal)
            {
                if (localPhotos == null || localPhotos.Count == 0)
                {
                    return;
                }
            }
            cmsMore.Show(btnShare, 2, 27);
        }

        private void tsmiDropEmail_Click(object sender, EventArgs e)
        {
            string filepaths = "";
            SendEMailForm emailForm = new SendEMailForm(filepaths);
            emailForm.ShowDialog();
        }

        private void tsmiTwitter_Click(object sender, EventArgs e)
        {
            List<string> filepaths = this.GetAndDownloadFiles();
            if (filepaths == null || filepaths.Count == 0)
            {
                return;
            }
            string twitterId = Settings.TwitterUserName;
            string password = Settings.TwitterPassword;
            Framework.Twitter.TwitPicForm twitterForm = new Telrilin.DesktopManager.Framework.Twitter.TwitPicForm(filepaths, twitterId, password);
            twitterForm.ShowDialog();
        }

        private void tsmiFacebook_Click(object sender, EventArgs e)
        {
            List<string> filepaths = this.GetAndDownloadFiles();
            if (filepaths == null || filepaths.Count == 0)
            {
                return;
            }
            FaceBook.FaceBookForm faceBookForm = new Telrilin.DesktopManager.Media.FaceBook.FaceBookForm(filepaths);
            faceBookForm.ShowDialog();
        }

        private void btnAddPicture_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            // All Photos (0) is replaced by the first real folder. folderUtil stays null when the
            // device has no folders.
            int folderPosition = this.currentFolder;
            if (folderPosition == 0)
            {
                folderPosition = 1;
            }
            FolderUtil folderUtil = null;
            if (folders != null && folderPosition < folders.Count)
            {
                folderUtil = folders[folderPosition];
            }
            bool value = MediaService.Add(0, folderUtil);
            if (value)
            {
                this.isChanged = true;
                LoadStart();
            }
        }

        /// <summary>
        /// Returns the cache path of a device photo and stores it in LocalFileName, so later calls
        /// return the stored value even after the current folder changes. A null media gives "",
        /// and an out-of-range currentFolder is reset to 0. Under All Photos the cache folder is
        /// taken from the photo's own path and created: "/sdcard/DCIM/Camera/a.jpg" gives
        /// tempFolder\_sdcard_DCIM_Camera_\a.jpg. Under a specific folder, that folder's cache
        /// directory is used, which InitImageList creates.
        /// </summary>
        private string GetLocalByBaseMedia(ref BaseMedia media)
        {
            if (media == null)
            {
                return "";
            }
            if (media.LocalFileName != null && !"".Equals(media.LocalFileName))
            {
                return media.LocalFileName;
            }
            string folderPath = "";
            if (currentFolder >= 0 && currentFolder < folders.Count)
            {
                folderPath = this.tempFolder + Path.DirectorySeparatorChar + folders[currentFolder].FolderId.Replace('/', '_');
            }
            else
            {
                currentFolder = 0;
            }
            if (currentFolder == 0)//all photos
            {
                string path = media.Path;
                folderPath = this.tempFolder + Path.DirectorySeparatorChar + path.Substring(0, path.LastIndexOf('/') + 1).Replace('/', '_');
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            media.LocalFileName = folderPath + Path.DirectorySeparatorChar + media.DisplayName;
            return media.LocalFileName;
        }

        private void btnExportPicture_Click(object sender, EventArgs e)
        {
            if (this.lvPicture.CheckedItems.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            this.Export(1);
        }

        /// <summary>
        /// dataType 0 exports the selected rows and 1 the checked rows. A null from GetDatasByType
        /// ends quietly because that method has already shown a message.
        /// </summary>
        private void Export(int dataType)
        {
            FolderDialog dialog = new FolderDialog();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    string outPath = dialog.Path;
                    List<BaseMedia> photosToExport = GetDatasByType(dataType);
                    if (photosToExport == null)
                    {
                        return;
                    }
                    if (photosToExport.Count > 0)
                    {
                        ExportFilesForm form = new ExportFilesForm(outPath, photosToExport, this.tempFolder);
                        form.Show();
                    }
                }
                catch
                {
                }
            }
        }

        private List<BaseMedia> GetDatasByType(int dataType)
        {
            List<BaseMedia> list = new List<BaseMedia>();
            if (dataType == 0)
            {
                System.Windows.Forms.ListView.SelectedListViewItemCollection items = this.lvPicture.SelectedItems;
                if (items == null || items.Count == 0)
                {
                    MessageBoxUtility.Show("Please select an item.");
                    return null;
                }
                foreach (ListViewItem item in items)
                {
                    if (item.Tag != null)
                    {
                        list.Add((BaseMedia)item.Tag);
                    }
                }
            }
            else
            {
                System.Windows.Forms.ListView.CheckedListViewItemCollection items = this.lvPicture.CheckedItems;
                if (items == null || items.Count == 0)
                {
                    MessageBoxUtility.Show("Please select an item.");
                    return null;
                }
                foreach (ListViewItem item in items)
                {
                    if (item.Tag != null)
                    {
                        list.Add((BaseMedia)item.Tag);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Type codes: 1 delete, 2 move, 5 wallpaper, 6 ringtone (see DoMediaObj). dataType 0 acts
        /// on selected rows and 1 on checked rows. Only device data is reloaded here: a move
        /// fetches the list again, while a delete rebuilds the rows from mediaObjList.
        /// </summary>
        private void DoEditBaseMedia(int type, int dataType)
        {
            if (DoPicture(type, dataType))
            {
                if (!isLocal)
                {
                    if (type == 2)
                    {
                        this.isChanged = true;
                        LoadStart();
                    }
                    else if (type == 1)
                    {
                        LoadStart();
                    }
                }
            }
        }

        private bool DoPicture(int type, int dataType)
        {
            switch (dataType)
            {
                case 1:
                    return DoByCheckedCollection(type, this.lvPicture.CheckedItems);
                case 0:
                    return DoBySelectedCollection(type, this.lvPicture.SelectedItems);
                default:
                    // Any other dataType does nothing and reports success.
                    return true;
            }
        }

        private bool DoBySelectedCollection(int type, System.Windows.Forms.ListView.SelectedListViewItemCollection collection)
        {
            if (collection == null || collection.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return false;
            }
            if (type == 1)//delete
            {
                DialogResult result = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return false;
                }
                if (isLocal)
                {
                    ListViewItem item = collection[0];
                    BaseMedia temp = (BaseMedia)item.Tag;
                    XML.WriteXml.DeletePhoto(Convert.ToInt32(temp.Id));
                    LoadLocalPhoto();
                }
                else
                {
                    // The service gets the ids as a parenthesised list and the paths joined by
                    // ';'. Ids 4 and 9 give "(4,9)" and "/sdcard/a.jpg;/sdcard/b.jpg".
                    string wherestr = "(";
                    string path = "";
                    foreach (ListViewItem item in collection)
                    {
                        BaseMedia temp = (BaseMedia)item.Tag;
                        wherestr += temp.Id + ",";
                        path += temp.Path + ";";
                    }
                    wherestr = wherestr.TrimEnd(',');
                    wherestr += ")";
                    if (mediaService.DeleteObject(0, path.TrimEnd(';'), wherestr))
                    {
                        try
                        {
                            if (collection.Count == 1)
                            {
                                try
                                {
                                    int position = GetPositionById(((BaseMedia)collection[0].Tag).Id);
                                    if (position >= 0)
                                    {
                                        this.mediaObjList.RemoveAt(position);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // Removes the cached copies, using the same folder naming
                            // GetLocalByBaseMedia uses under All Photos.
                            string[] paths = path.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            foreach (string p in paths)
                            {
                                int index = p.LastIndexOf('/');
                                string file = this.tempFolder + Path.DirectorySeparatorChar + p.Substring(0, index + 1).Replace('/', '_') + Path.DirectorySeparatorChar + p.Substring(index + 1);
                                if (File.Exists(file))
                                {
                                    File.Delete(file);
                                }
                            }
                        }
                        catch
                        { }
                        return true;
                    }
                    MessageBoxUtility.Show("Fail to delete the selected photos.");
                    return false;
                }
            }
            else if (type == 2)//move
            {
                List<BaseMedia> photosToMove = new List<BaseMedia>();
                foreach (ListViewItem item in collection)
                {
                    photosToMove.Add((BaseMedia)item.Tag);
                }

                MoveForm moveForm = new MoveForm(0, this.folders, photosToMove);
                DialogResult result = moveForm.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                return true;
            }
            else if (type == 5)//setPicture
            {
                // Only one wallpaper can be set, so the last selected row is used.
                ListViewItem item = collection[collection.Count - 1];
                if (item.Tag != null)
                {
                    DoMediaObj((BaseMedia)item.Tag, type);
                }
            }
            else
            {
                foreach (ListViewItem item in collection)
                {
                    if (item.Tag != null)
                    {
                        DoMediaObj((BaseMedia)item.Tag, type);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Returns the index of the last item with that Id, or -1 if there is none.
        /// </summary>
        private int GetPositionById(string id)
        {
            int position = -1;
            int index = 0;
            foreach (BaseMedia item in this.mediaObjList)
            {
                if (id.Equals(item.Id))
                {
                    position = index;
                }
                index++;
            }
            return position;
        }

        private bool DoByCheckedCollection(int type, System.Windows.Forms.ListView.CheckedListViewItemCollection collection)
        {
            if (collection == null || collection.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return false;
            }
            if (type == 1)//delete
            {
                DialogResult result = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return false;
                }
                if (isLocal)
                {
                    string idGroup = ",";
                    foreach (ListViewItem item in collection)
                    {
                        idGroup += ((BaseMedia)item.Tag).Id + ",";
                    }

                    for (int i = 0; i < localPhotos.Count; i++)
                    {
                        if (idGroup.Contains("," + localPhotos[i].Id + ","))
                        {
                            localPhotos.RemoveAt(i);
                            i--;
                        }
                    }
                    // The remaining entries are written back as the whole library, with the
                    // current highest Id.
                    int position = XML.WriteXml.GetPhotoMax();

                    XML.WriteXml.UpdateBasePhotoMedia(localPhotos, position);
                    LoadLocalPhoto();
                }
                else
                {
                    string wherestr = "(";
                    string path = "";
                    foreach (ListViewItem item in collection)
                    {
                        BaseMedia temp = (BaseMedia)item.Tag;
                        wherestr += temp.Id + ",";
                        path += temp.Path + ";";
                    }
                    wherestr = wherestr.TrimEnd(',');
                    wherestr += ")";
                    // Device deletes run on bgwDelete. The ids and paths are handed over through
                    // fields, since the worker is started without an argument.
                    this.delWhere = wherestr;
                    this.delPaths = path;
                    try
                    {
                        pbLoad.Visible = true;
                        pbLoad.Value = 0;
                        bgwDelete.RunWorkerAsync();
                    }
                    catch
                    {
                    }
                }
                // Returning false keeps DoEditBaseMedia from reloading now.
                // bgwDelete_RunWorkerCompleted reloads once the batches are done.
                return false;
            }
            else if (type == 2)//move
            {
                List<BaseMedia> photosToMove = new List<BaseMedia>();
                foreach (ListViewItem item in collection)
                {
                    photosToMove.Add((BaseMedia)item.Tag);
                }

                MoveForm moveForm = new MoveForm(0, this.folders, photosToMove);
                DialogResult result = moveForm.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                return true;
            }
            else if (type == 5 && collection.Count > 1)
            {
                // With several checked rows, the wallpaper comes from the last one.
                return DoMediaObj((BaseMedia)collection[collection.Count - 1].Tag, type);
            }
            foreach (ListViewItem item in collection)
            {
                if (item.Tag != null)
                {
                    DoMediaObj((BaseMedia)item.Tag, type);
                }
            }
            return true;
        }

        /// <summary>
        /// 对数据进行操作。
        /// </summary>
        private bool DoMediaObj(BaseMedia mediaObj, int type)
        {
            // Type 1 deletes, 5 sets the wallpaper, 2 moves through MoveForm and 6 sets a
            // ringtone. Other types return true.
            bool value = true;
            switch (type)
            {
                case 1:              
                    value = mediaService.DeleteObject(0, mediaObj);
                    break;
                case 5:                    
                    value = PictureService.SetWallPaper(mediaObj); ;
                    break;
                case 2:                    
                    MoveForm moveForm = new MoveForm(0, this.folders, mediaObj);
                    DialogResult result = moveForm.ShowDialog();
                    if (result == DialogResult.Cancel)
                    {
                        value = false;
                    }
                    break;
                case 6:                    
                    value = AudioService.SetRingtone(mediaObj);
                    break;
                default:
                    break;
            }
            return value;
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            if (isLocal)
            {
                if (localPhotos == null || localPhotos.Count == 0)
                {
                    return;
                }
            }
            try
            {
                List<string> path = new List<string>();
                int index = 0;
                foreach (ListViewItem item in lvPicture.CheckedItems)
                {
                    index++;
                    BaseMedia temp = (BaseMedia)item.Tag;
                    string file = null;
                    if (isLocal)
                    {
                        file = temp.Path;
                    }
                    else
                    {
                        file = GetLocalByBaseMedia(ref temp);
                        if (!File.Exists(file))
                        {
                            DownAndUploadForm upForm = new DownAndUploadForm(0, 0, temp.Path, file);
                            // SetNum gives the form the item's position among the checked rows.
                            upForm.SetNum(index);
                            // Declining one download cancels the whole preview.
                            if (upForm.ShowDialog() == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    path.Add(file);
                }
                if (path.Count == 0)
                {
                    MessageBoxUtility.Show("Please select an item.");
                    return;
                }
                Photo.PreviewPic preForm = new Photo.PreviewPic(path);
                preForm.ShowDialog();
            }
            catch
            {
            }
        }

        private void btnRefresh_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseDown(sender, e);
        }

        private void btnRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseUp(sender, e);
        }

        public void filter(string key)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            lvPicture.LocationByKey(key);
        }

        private void lvPicture_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {
                    e.Graphics.FillRectangle(Brushes.Silver, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                }
                else
                {
                    // Columns after the first leave their leftmost pixel unpainted, so a divider
                    // shows between headers.
                    e.Graphics.FillRectangle(Brushes.Silver, e.Bounds.X + 1, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height);
                }
                e.DrawText(System.Windows.Forms.TextFormatFlags.HorizontalCenter | System.Windows.Forms.TextFormatFlags.VerticalCenter);
            }
            catch
            { }
        }

        private void lvPicture_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            Rectangle rc = e.Bounds;
            rc.Offset(-10, 0);
            e.Graphics.FillRectangle(new SolidBrush(e.Item.BackColor), rc);
            e.DrawDefault = true;
        }

        /// <summary>
        /// The ids come back out of delWhere by stripping the parentheses: "(4,9,12)" gives 4, 9
        /// and 12. paths must line up with the ids one for one, which holds because both strings
        /// were built in the same loop.
        /// </summary>
        private void bgwDelete_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string ids = this.delWhere.TrimStart("(".ToCharArray()).TrimEnd("),".ToCharArray());
            string[] idArray = ids.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            string[] paths = this.delPaths.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            int tempIndex = 0;
            int iter = Convert.ToInt32(ITER_COUNT);
            string wherestr = "";
            string path = "";
            int countValue = idArray.Length;

            delResult = true;
            try
            {
                for (int index = 0; index < countValue; index++)
                {
                    // A batch is sent once ITER_COUNT ids are waiting, or at the last id, so each
                    // call carries up to 11 ids. For example, 25 ids go out as 11 (at index 10),
                    // 11 (at index 21) and 3 (at index 24).
                    if (tempIndex == iter || index == countValue - 1)
                    {
                        wherestr = "(" + wherestr + idArray[index] + ")";
                        path += paths[index];
                        tempIndex = 0;
                        this.delResult = mediaService.DeleteObject(0, path, wherestr);
                        wherestr = "";
                        path = "";
                        // Percent done. After index 21 of 25 the bar shows 21 * 100 / 25 = 84.
                        bgwDelete.ReportProgress(index * PageSize / countValue);
                    }
                    else
                    {
                        wherestr += idArray[index] + ",";
                        path += paths[index] + ";";
                        tempIndex++;
                    }
                    // The first failed batch stops the rest, and delResult tells the completion
                    // handler whether to reload.
                    if (!delResult)
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        private string delWhere = "";
        private string delPaths = "";
        private bool delResult = true;

        private void bgwDelete_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbLoad.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// On failure the list is not reloaded. On success the device list is fetched again.
        /// </summary>
        private void bgwDelete_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (!this.delResult)
            {
                MessageBoxUtility.Show("Fail to delete the selected photos.");
                pbLoad.Value = PageSize;
                pbLoad.Visible = false;
                return;
            }
            isChanged = true;
            LoadStart();
        }

        private void btnPage_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            if (!isLocal)
            {
                cmsPage.Show(this.btnPage, 2, 27);
            }
        }

        /// <summary>
        /// The menu pages map to pageTarget 1 to 5 (items 1-100 through 401-500), and choosing the
        /// current page does nothing. The button text drops the spaces, so "101 - 200" shows as
        /// "101-200".
        /// </summary>
        private void tsmiDrop100_Click(object sender, EventArgs e)
        {
            if (this.pageTarget == 1)
            {
                return;
            }
            pageTarget = 1;
            this.btnPage.Text = tsmiDrop100.Text;
            LoadStart();
        }

        private void tsmiDrop200_Click(object sender, EventArgs e)
        {
            if (this.pageTarget == 2)
            {
                return;
            }
            pageTarget = 2;
            this.btnPage.Text = tsmiDrop200.Text.Replace(" - ", "-");
            LoadStart();
        }

        private void tsmiDrop300_Click(object sender, EventArgs e)
        {
            if (this.pageTarget == 3)
            {
                return;
            }
            pageTarget = 3;
            this.btnPage.Text = tsmiDrop300.Text.Replace(" - ", "-");
            LoadStart();
        }

        private void tsmiDrop400_Click(object sender, EventArgs e)
        {
            if (this.pageTarget == 4)
            {
                return;
            }
            pageTarget = 4;
            this.btnPage.Text = tsmiDrop400.Text.Replace(" - ", "-");
            LoadStart();
        }

        private void tsmiDrop500_Click(object sender, EventArgs e)
        {
            if (this.pageTarget == 5)
            {
                return;
            }
            pageTarget = 5;
            this.btnPage.Text = tsmiDrop500.Text.Replace(" - ", "-");
            LoadStart();
        }

        private void tsmiDropOther_Click(object sender, EventArgs e)
        {
            if (this.pageTarget == 0)
            {
                return;
            }
            // pageTarget 0 stands for everything after item 500.
            pageTarget = 0;
            this.btnPage.Text = ">500";
            LoadStart();
        }

        private void lvPicture_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }

        /// <summary>
        /// Tries each queued thumbnail again by pulling the file into the cache. A failed item goes
        /// back to the end of the queue. The total number of pops is capped at twice the starting
        /// length, so 30 queued items allow at most 60 pulls. Only the large-icon view has
        /// thumbnails to retry.
        /// </summary>
        private void bgwReload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int temp = queue.Count * 2;
            if (view == 1 && queue.Count > 0)
            {
                for (int i = 0; queue.GetTop() != null && i < temp; i++)
                {
                    BasicQueue basic = this.queue.Pop();
                    try
                    {
                        FileService.PullFile(basic.Path, basic.LocalPath, null);
                    }
                    catch (Exception)
                    {
                    }
                    if (System.IO.File.Exists(basic.LocalPath))
                    {
                        bgwReload.ReportProgress(3, basic);
                    }
                    else
                    {
                        this.queue.Append(basic);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the loading placeholder in the slot recorded when the item was queued. The
        /// row's ImageIndex already points at that slot.
        /// </summary>
        private void bgwReload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BasicQueue basic = (BasicQueue)e.UserState;
            try
            {
                Image image = ImageUtil.ImageFromFile(basic.LocalPath);
                if (image != null)
                {
                    Image img = ImageUtil.MakePic(image, 96, 96, "#FFFFFF");
                    if (img == null)
                    {
                        img = ImageUtil.MakePic(Properties.Resources.warning, 96, 96, "#FFFFFF");
                    }
                    ilPhoto.Images[basic.Position] = img;
                }
            }
            catch
            {
            }
        }

        private void bgwReload_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            LoadEnd();
        }

        private void btnLibDown_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            // Switches to the library before opening its menu, so the menu actions apply to it.
            CloseSyncUI();
            if (!this.isLocal)
            {
                this.isLocal = true;
                this.LoadLocalAndViewChange();
            }
            btnDevice.BackgroundImage = Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg_hl;
            this.cmsLib.Show(this.btnLibDown, new Point(2, 12));
        }


        private void tsmiLocate_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                string path = folder.SelectedPath;
                XML.WriteXml.SetPhotoDefaultPath(path);
            }
        }

        private void tsmiAddFolderToLib_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                GetDefaultPath(folder.SelectedPath);
                this.ViewChangeAfterLoadLocal();
            }
        }

        private void tsmiAddFileToLib_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            OpenFileDialog selectPathDialog = new OpenFileDialog();
            selectPathDialog.Title = "Select Photos to Brinovan Photo Library";
            //是否选择多个文件
            selectPathDialog.Multiselect = true;
            selectPathDialog.Filter = "Photo(*.png,*.jpg,*.jpeg,*.gif,*.bmp,*.tiff)|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tiff|Bitmap|*.bmp|JPEG|*.jpg;*.jpeg|GIF|*.gif|PNG|*.png";
            if (selectPathDialog.ShowDialog() == DialogResult.OK)
            {
                // FileToBaseMedia numbers new photos from maxPhotoId, so it must start from the
                // library's current highest Id.
                maxPhotoId = XML.WriteXml.GetPhotoMax();
                string[] files = selectPathDialog.FileNames;
                if (files == null || files.Length == 0)
                {
                    return;
                }
                List<BaseMedia> photos = new List<BaseMedia>();
                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo file = new FileInfo(files[i]);
                    // Files already in the library are skipped (see IsExistedInLib).
                    if (!IsExistedInLib(file.FullName))
                    {
                        BaseMedia photo = FileToBaseMedia(file);
                        photos.Add(photo);
                        LoadPhoto(photo);
                    }
                }
                // The rows, the XML and localPhotos all receive the same new entries.
                XML.WriteXml.AppendBasePhotoMediaToXml(photos, maxPhotoId);
                this.localPhotos.AddRange(photos);
                ViewChangeAfterLoadLocal();
            }
        }

        /// <summary>
        /// A file counts as already in the library when its path matches an entry, or when an entry
        /// elsewhere has the same file name and length. Reading the length of a missing file
        /// throws; the catch then ends the scan and returns what was found so far.
        /// </summary>
        private bool IsExistedInLib(string path)
        {
            bool flag = false;
            try
            {
                for (int i = 0; i < localPhotos.Count; i++)
                {
                    if (localPhotos[i].Path.Equals(path))
                    {
                        flag = true;
                        break;
                    }
                    else
                    {
                        FileInfo file = new FileInfo(path);
                        FileInfo f = new FileInfo(localPhotos[i].Path);
                        if (file.Length == f.Length && f.Name.Equals(file.Name))
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            catch { }
            return flag;
        }

        private BaseMedia FileToBaseMedia(FileInfo file)
        {
            BaseMedia temp = new BaseMedia();
            // Ids are strings of increasing numbers taken from maxPhotoId, which is advanced here.
            temp.Id = "" + (++maxPhotoId);
            temp.Path = file.FullName;
            temp.DisplayName = file.Name;
            // Extensions other than png, jpg/jpeg, gif and bmp are typed as TIFF.
            string type = "image/tiff";
            if (file.Extension.Equals(".png", StringComparison.InvariantCultureIgnoreCase))
            {
                type = "image/png";
            }
            else if (file.Extension.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase) || file.Extension.Equals(".jpeg", StringComparison.InvariantCultureIgnoreCase))
            {
                type = "image/jpeg";
            }
            else if (file.Extension.Equals(".gif", StringComparison.InvariantCultureIgnoreCase))
            {
                type = "image/gif";
            }
            else if (file.Extension.Equals(".bmp", StringComparison.InvariantCultureIgnoreCase))
            {
                type = "image/bmp";
            }
            temp.MimeType = type;
            // Title is the file name without its extension, so "cat.JPG" gives "cat".
            temp.Title = file.Name.Substring(0, file.Name.Length - file.Extension.Length);
            temp.Size = file.Length;
            // This is the same format the date filter and the group headers parse.
            temp.UpdateTime = file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
            return temp;
        }

        /// <summary>
        /// Adds the photo files directly inside musicPath (no subfolders) that are not yet in the
        /// library. A missing folder adds nothing. Extensions are compared case-insensitively, and
        /// files marked System are skipped. New entries are appended to the XML, numbered from
        /// maxPhotoId.
        /// </summary>
        private void GetDefaultPath(string musicPath)
        {
            maxPhotoId = XML.WriteXml.GetPhotoMax();

            DirectoryInfo dInfo = new DirectoryInfo(musicPath);
            if (!dInfo.Exists)
            {
                return;
            }

            FileInfo[] infos = dInfo.GetFiles();
            if (infos != null)
            {
                List<BaseMedia> mp3Group = new List<BaseMedia>();
                foreach (FileInfo item in infos)
                {
                    //排除系统隐藏文件
                    if ((item.Attributes & FileAttributes.System) != FileAttributes.System)
                    {
                        if (item.Extension.Equals(".png", StringComparison.InvariantCultureIgnoreCase)
                            || item.Extension.Equals(".bmp", StringComparison.InvariantCultureIgnoreCase)
                            || item.Extension.Equals(".gif", StringComparison.InvariantCultureIgnoreCase)
                            || item.Extension.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase)
                            || item.Extension.Equals(".jpeg", StringComparison.InvariantCultureIgnoreCase)
                            || item.Extension.Equals(".tiff", StringComparison.InvariantCultureIgnoreCase)
                            )
                        {
                            if (!IsExistedInLib(item.FullName))
                            {
                                BaseMedia photo = FileToBaseMedia(item);
                                mp3Group.Add(photo);
                                LoadPhoto(photo);
                            }
                        }
                    }
                }
                if (mp3Group.Count > 0)
                {
                    localPhotos.AddRange(mp3Group);
                    lblLoadNum.Text = "Photos: " + this.localPhotos.Count;
                    XML.WriteXml.AppendBasePhotoMediaToXml(mp3Group, maxPhotoId);
                }
            }
        }

        private void tvLocal_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwReload.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            this.isLocal = true;
            CloseSyncUI();
            btnDevice.BackgroundImage = Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg_hl;
            if (localPhotos == null || localPhotos.Count == 0)
            {
                ViewChangeAfterLoadLocal();
                return;
            }
            // LoadStart cleared the small image list for the device view, so it is restored here.
            this.lvPicture.SmallImageList = ilSmallPhoto;
            // Node tags come from the designer: "0" is all photos, "1" the last 7 days and "2" the
            // last month.
            if ("0".Equals(e.Node.Tag.ToString()))
            {
                lvPicture.Items.Clear();
                foreach (BaseMedia temp in localPhotos)
                {
                    LoadPhoto(temp);
                }
            }
            else
            {
                DateTime date;
                if ("2".Equals(e.Node.Tag.ToString()))
                {
                    date = DateTime.Now.Date.AddMonths(-1);
                }
                else
                {
                    date = DateTime.Now.Date.AddDays(-7);
                }
                lvPicture.Items.Clear();
                foreach (BaseMedia temp in localPhotos)
                {
                    DateTime date1 = date.Date;
                    // Keeps photos modified on or after the cutoff day, comparing dates only.
                    // UpdateTime must be in "yyyy-MM-dd HH:mm:ss", or ParseExact throws.
                    if (date1.CompareTo(DateTime.ParseExact(temp.UpdateTime, "yyyy-MM-dd HH:mm:ss", null).Date) <= 0)
                    {
                        LoadPhoto(temp);
                    }
                }
            }
            lblLoadNum.Text = "Photos: " + this.lvPicture.Items.Count;
        }

        private void tvDevice_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwReload.IsBusy || bgwDelete.IsBusy)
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
            CloseSyncUI();
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg;
            this.btnDevice.BackgroundImage = Properties.Resources.left_bg_hl;
            // Clicking the device folder already shown does nothing.
            if (!isLocal && currentFolder == e.Node.Index)
            {
                return;
            }
            tlpRight.Controls.Remove(tlpLocalNoRes);
            tlpRight.Controls.Add(this.lvPicture, 0, 1);
            // Coming from the library in the large-icon view needs a thumbnail load, so the device
            // list is reloaded through btnBigList_Click instead of being filtered.
            if (this.isLocal && view == 1)
            {
                this.isLocal = false;
                btnBigList_Click(tvDevice, null);
                return;
            }

            this.isLocal = false;
            this.lvPicture.SmallImageList = null;
            // The node index equals the folders index because the tree is built from folders in
            // order.
            currentFolder = e.Node.Index;
            InitImageList((FolderUtil)e.Node.Tag);
        }

        private void btnLib_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwReload.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            CloseSyncUI();
            this.isLocal = true;
            btnDevice.BackgroundImage = Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg_hl;
            this.LoadLocalAndViewChange();
        }

        private void btnDevice_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || bgwReload.IsBusy || bgwDelete.IsBusy)
            {
                return;
            }
            CloseSyncUI();
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg;
            this.btnDevice.BackgroundImage = Properties.Resources.left_bg_hl;
            tlpRight.Controls.Remove(tlpLocalNoRes);
            tlpRight.Controls.Add(this.lvPicture, 0, 1);
            this.isLocal = false;
            this.LoadStart();
        }

        private void tsmiRefresh_Click(object sender, EventArgs e)
        {
            this.currentFolder = 0;
            this.isChanged = true;
            LoadStart();
        }

        private void tsmiSync_Click(object sender, EventArgs e)
        {
        }

        private void ucPhoto_CloseHanderStart()
        {
            // The list is refreshed only when the sync panel reports that a sync took place.
            if (this.ucPhoto.isSync)
            {
                RefreshAll();
            }
            CloseSyncUI();
        }

        //加载同步UI
        private void AddSyncUI()
        {
            if (this.ucPhoto != null)
            {
                this.tlpBack.Controls.Remove(this.tlpRight);
                this.tlpBack.Controls.Add(this.ucPhoto, 1, 0);
            }
        }

        /// <summary>
        /// Cancels any sync, puts the photo list back in column 1 and drops the panel, so the next
        /// Sync click builds a new one.
        /// </summary>
        private void CloseSyncUI()
        {
            if (this.ucPhoto != null)
            {
                ucPhoto.CancelSync();
                this.tlpBack.Controls.Remove(this.ucPhoto);
                this.tlpBack.Controls.Add(this.tlpRight, 1, 0);
                this.ucPhoto = null;
            }
        }

        /// <summary>
        /// After a device load, the library XML is read again and the device list fetched again.
        /// Otherwise only the library is reloaded. Both paths return to All Photos.
        /// </summary>
        private void RefreshAll()
        {
            if (bgwDelete.IsBusy || bgwRefresh.IsBusy || bgwReload.IsBusy)
            {
                return;
            }
            if (isLoadDevice)
            {
                try
                {
                    localPhotos = new List<BaseMedia>();
                    this.maxPhotoId = 0;
                    XML.ReadXml.ReadXmlFromPhotoFile(ref localPhotos, ref maxPhotoId);
                }
                catch { }
                this.isChanged = true;
                this.isLocal = false;
                this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg;
                this.btnDevice.BackgroundImage = Properties.Resources.left_bg_hl;
                this.currentFolder = 0;
                LoadStart();
                return;
            }

            this.isLocal = true;
            btnDevice.BackgroundImage = Properties.Resources.left_bg;
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg_hl;
            this.currentFolder = 0;
            LoadLocalAndViewChange();
        }

        private void tsmiReload_Click(object sender, EventArgs e)
        {
            LoadLocalAndViewChange();
        }

        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                if (bgwRefresh.IsBusy || bgwDelete.IsBusy || bgwReload.IsBusy)
                {
                    return;
                }
                if (currentDevice == null)
                {
                    currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                }

                // The panel is built once and kept until CloseSyncUI. Without a completed device
                // load, it gets no photo list.
                if (this.ucPhoto == null)
                {
                    if (!isLoadDevice)
                    {
                        this.ucPhoto = new UCPhotoSettings(currentDevice.DeviceId);
                    }
                    else
                    {
                        this.ucPhoto = new UCPhotoSettings(currentDevice.DeviceId, mediaObjList);
                    }
                    ucPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.ucPhoto.CloseHanderStart += new UCPhotoSettings.CloseHander(ucPhoto_CloseHanderStart);
                }
                AddSyncUI();
            }
            catch
            {
            }
        }

        private void btnLib_MouseHover(object sender, EventArgs e)
        {
            this.ttTip.SetToolTip(btnLib, Telrilin.DesktopManager.Framework.XML.ReadXml.GetDefaultPhotoPath());
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("All Photos", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("The last 7 days", 2, 2);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("The last 1 month", 2, 2);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCPhoto));
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLibTop = new System.Windows.Forms.TableLayoutPanel();
            this.btnLib = new System.Windows.Forms.Button();
            this.btnLibDown = new System.Windows.Forms.Button();
            this.tvLocal = new System.Windows.Forms.TreeView();
            this.ilNodeIcon = new System.Windows.Forms.ImageList(this.components);
            this.tvDevice = new System.Windows.Forms.TreeView();
            this.tlpDeviceTop = new System.Windows.Forms.TableLayoutPanel();
            this.tlpDevice = new System.Windows.Forms.TableLayoutPanel();
            this.btnDevice = new System.Windows.Forms.Button();
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.lvPicture = new IListView.IListView(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader(0);
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.ilPhoto = new System.Windows.Forms.ImageList(this.components);
            this.ilSmallPhoto = new System.Windows.Forms.ImageList(this.components);
            this.tlpRightTop = new System.Windows.Forms.TableLayoutPanel();
            this.btnSync = new System.Windows.Forms.Button();
            this.tlpListType = new System.Windows.Forms.TableLayoutPanel();
            this.btnBigList = new System.Windows.Forms.Button();
            this.btnSampleList = new System.Windows.Forms.Button();
            this.btnPage = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnShare = new System.Windows.Forms.Button();
            this.btnReload = new System.Windows.Forms.Button();
            this.tlpProgress = new System.Windows.Forms.TableLayoutPanel();
            this.pbLoad = new System.Windows.Forms.ProgressBar();
            this.lblLoadNum = new System.Windows.Forms.Label();
            this.bgwRefresh = new System.ComponentModel.BackgroundWorker();
            this.cmsDGVMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTVMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDropSetWallPaper = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropInvertSel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMore = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDropEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTwitter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFacebook = new System.Windows.Forms.ToolStripMenuItem();
            this.bgwDelete = new System.ComponentModel.BackgroundWorker();
            this.ilListIcon = new System.Windows.Forms.ImageList(this.components);
            this.cmsPage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDrop100 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop200 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop300 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop400 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop500 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropOther = new System.Windows.Forms.ToolStripMenuItem();
            this.bgwReload = new System.ComponentModel.BackgroundWorker();
            this.cmsLib = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiReload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAddFileToLib = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddFolderToLib = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLib = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLocate = new System.Windows.Forms.ToolStripMenuItem();
            this.ttTip = new System.Windows.Forms.ToolTip(this.components);
            this.tlpLocalNoRes = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.tlpBack.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpLibTop.SuspendLayout();
            this.tlpDeviceTop.SuspendLayout();
            this.tlpDevice.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpRightTop.SuspendLayout();
            this.tlpListType.SuspendLayout();
            this.tlpProgress.SuspendLayout();
            this.cmsDGVMenu.SuspendLayout();
            this.cmsTVMenu.SuspendLayout();
            this.cmsEdit.SuspendLayout();
            this.cmsMore.SuspendLayout();
            this.cmsPage.SuspendLayout();
            this.cmsLib.SuspendLayout();
            this.tlpLocalNoRes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
            this.tlpBack.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpBack.ColumnCount = 2;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Controls.Add(this.tlpLeft, 0, 0);
            this.tlpBack.Controls.Add(this.tlpRight, 1, 0);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 1;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Size = new System.Drawing.Size(957, 531);
            this.tlpBack.TabIndex = 0;
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.tlpLibTop, 0, 0);
            this.tlpLeft.Controls.Add(this.tvLocal, 0, 1);
            this.tlpLeft.Controls.Add(this.tvDevice, 0, 3);
            this.tlpLeft.Controls.Add(this.tlpDeviceTop, 0, 2);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 26);
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 4;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.Size = new System.Drawing.Size(220, 505);
            this.tlpLeft.TabIndex = 2;
            // 
            // tlpLibTop
            // 
            this.tlpLibTop.BackgroundImage = Properties.Resources.left_bg_hl;
            this.tlpLibTop.ColumnCount = 2;
            this.tlpLibTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLibTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLibTop.Controls.Add(this.btnLib, 0, 0);
            this.tlpLibTop.Controls.Add(this.btnLibDown, 1, 0);
            this.tlpLibTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLibTop.Location = new System.Drawing.Point(0, 0);
            this.tlpLibTop.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLibTop.Name = "tlpLibTop";
            this.tlpLibTop.RowCount = 1;
            this.tlpLibTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLibTop.Size = new System.Drawing.Size(220, 22);
            this.tlpLibTop.TabIndex = 4;
            // 
            // btnLib
            // 
            this.btnLib.BackColor = System.Drawing.Color.Transparent;
            this.btnLib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLib.FlatAppearance.BorderSize = 0;
            this.btnLib.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLib.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLib.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLib.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnLib.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLib.Location = new System.Drawing.Point(0, 0);
            this.btnLib.Margin = new System.Windows.Forms.Padding(0);
            this.btnLib.Name = "btnLib";
            this.btnLib.Size = new System.Drawing.Size(200, 22);
            this.btnLib.TabIndex = 2;
            this.btnLib.Text = "Host Library";
            this.btnLib.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLib.UseVisualStyleBackColor = false;
            this.btnLib.Click += new System.EventHandler(this.btnLib_Click);
            this.btnLib.MouseHover += new System.EventHandler(this.btnLib_MouseHover);
            // 
            // btnLibDown
            // 
            this.btnLibDown.BackColor = System.Drawing.Color.Transparent;
            this.btnLibDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLibDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLibDown.FlatAppearance.BorderSize = 0;
            this.btnLibDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLibDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLibDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLibDown.Image = Properties.Resources.arrow_down;
            this.btnLibDown.Location = new System.Drawing.Point(203, 3);
            this.btnLibDown.Name = "btnLibDown";
            this.btnLibDown.Size = new System.Drawing.Size(14, 16);
            this.btnLibDown.TabIndex = 3;
            this.btnLibDown.UseVisualStyleBackColor = false;
            this.btnLibDown.Click += new System.EventHandler(this.btnLibDown_Click);
            // 
            // tvLocal
            // 
            this.tvLocal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvLocal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvLocal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvLocal.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tvLocal.FullRowSelect = true;
            this.tvLocal.HideSelection = false;
            this.tvLocal.ImageIndex = 0;
            this.tvLocal.ImageList = this.ilNodeIcon;
            this.tvLocal.ItemHeight = 35;
            this.tvLocal.Location = new System.Drawing.Point(0, 22);
            this.tvLocal.Margin = new System.Windows.Forms.Padding(0);
            this.tvLocal.Name = "tvLocal";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node0";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = "0";
            treeNode1.Text = "All Photos";
            treeNode2.ImageIndex = 2;
            treeNode2.Name = "Node0";
            treeNode2.SelectedImageIndex = 2;
            treeNode2.Tag = "1";
            treeNode2.Text = "The last 7 days";
            treeNode3.ImageIndex = 2;
            treeNode3.Name = "Node1";
            treeNode3.SelectedImageIndex = 2;
            treeNode3.Tag = "2";
            treeNode3.Text = "The last 1 month";
            this.tvLocal.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.tvLocal.SelectedImageIndex = 0;
            this.tvLocal.ShowLines = false;
            this.tvLocal.ShowNodeToolTips = true;
            this.tvLocal.Size = new System.Drawing.Size(220, 106);
            this.tvLocal.TabIndex = 41;
            this.tvLocal.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvLocal_NodeMouseClick);
            // 
            // ilNodeIcon
            // 
            this.ilNodeIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilNodeIcon.ImageStream")));
            this.ilNodeIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.ilNodeIcon.Images.SetKeyName(0, "images.png");
            this.ilNodeIcon.Images.SetKeyName(1, "folder_close.png");
            this.ilNodeIcon.Images.SetKeyName(2, "alarm-icon.png");
            // 
            // tvDevice
            // 
            this.tvDevice.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvDevice.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tvDevice.FullRowSelect = true;
            this.tvDevice.HideSelection = false;
            this.tvDevice.ImageIndex = 0;
            this.tvDevice.ImageList = this.ilNodeIcon;
            this.tvDevice.ItemHeight = 35;
            this.tvDevice.Location = new System.Drawing.Point(0, 150);
            this.tvDevice.Margin = new System.Windows.Forms.Padding(0);
            this.tvDevice.Name = "tvDevice";
            this.tvDevice.SelectedImageIndex = 0;
            this.tvDevice.ShowLines = false;
            this.tvDevice.ShowNodeToolTips = true;
            this.tvDevice.Size = new System.Drawing.Size(220, 355);
            this.tvDevice.TabIndex = 42;
            this.tvDevice.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDevice_NodeMouseClick);
            this.tvDevice.AllowDrop = true;
            this.tvDevice.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvPictureTreeView_DragDrop);
            this.tvDevice.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvPictureTreeView_DragEnter);
            // 
            // tlpDeviceTop
            // 
            this.tlpDeviceTop.BackgroundImage = Properties.Resources.left_bg;
            this.tlpDeviceTop.ColumnCount = 1;
            this.tlpDeviceTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDeviceTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDeviceTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDeviceTop.Controls.Add(this.tlpDevice, 0, 0);
            this.tlpDeviceTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDeviceTop.Location = new System.Drawing.Point(0, 128);
            this.tlpDeviceTop.Margin = new System.Windows.Forms.Padding(0);
            this.tlpDeviceTop.Name = "tlpDeviceTop";
            this.tlpDeviceTop.RowCount = 1;
            this.tlpDeviceTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDeviceTop.Size = new System.Drawing.Size(220, 22);
            this.tlpDeviceTop.TabIndex = 43;
            // 
            // tlpDevice
            // 
            this.tlpDevice.BackColor = System.Drawing.Color.Transparent;
            this.tlpDevice.ColumnCount = 1;
            this.tlpDevice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDevice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpDevice.Controls.Add(this.btnDevice, 0, 0);
            this.tlpDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDevice.Location = new System.Drawing.Point(0, 0);
            this.tlpDevice.Margin = new System.Windows.Forms.Padding(0);
            this.tlpDevice.Name = "tlpDevice";
            this.tlpDevice.RowCount = 1;
            this.tlpDevice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDevice.Size = new System.Drawing.Size(220, 22);
            this.tlpDevice.TabIndex = 1;
            // 
            // btnDevice
            // 
            this.btnDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDevice.BackgroundImage")));
            this.btnDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDevice.FlatAppearance.BorderSize = 0;
            this.btnDevice.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDevice.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDevice.ForeColor = System.Drawing.Color.FromArgb(147, 147, 147);
            this.btnDevice.Location = new System.Drawing.Point(0, 0);
            this.btnDevice.Margin = new System.Windows.Forms.Padding(0);
            this.btnDevice.Name = "btnDevice";
            this.btnDevice.Size = new System.Drawing.Size(220, 22);
            this.btnDevice.TabIndex = 0;
            this.btnDevice.Text = "Device";
            this.btnDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDevice.UseVisualStyleBackColor = true;
            this.btnDevice.Click += new System.EventHandler(this.btnDevice_Click);
            // 
            // tlpRight
            // 
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.lvPicture, 0, 1);
            this.tlpRight.Controls.Add(this.tlpRightTop, 0, 0);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Location = new System.Drawing.Point(223, 0);
            this.tlpRight.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRight.Size = new System.Drawing.Size(734, 531);
            this.tlpRight.TabIndex = 1;
            // 
            // lvPicture
            // 
            this.lvPicture.AutoSort = false;
            this.lvPicture.BackColor = System.Drawing.Color.White;
            this.lvPicture.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPicture.CheckBoxes = true;
            this.lvPicture.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPicture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvPicture.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.lvPicture.FullRowSelect = true;
            this.lvPicture.GridLines = true;
            this.lvPicture.LabelWrap = false;
            this.lvPicture.LargeImageList = this.ilPhoto;
            this.lvPicture.LastSortColumn = -1;
            this.lvPicture.Location = new System.Drawing.Point(0, 35);
            this.lvPicture.Margin = new System.Windows.Forms.Padding(0);
            this.lvPicture.Name = "lvPicture";
            this.lvPicture.ShowItemToolTips = true;
            this.lvPicture.Size = new System.Drawing.Size(734, 496);
            this.lvPicture.SmallImageList = this.ilSmallPhoto;
            this.lvPicture.SortColumn = -1;
            this.lvPicture.TabIndex = 41;
            this.lvPicture.UseCompatibleStateImageBehavior = false;
            this.lvPicture.View = System.Windows.Forms.View.Details;
            this.lvPicture.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvPicture_MouseDoubleClick);
            this.lvPicture.Validated += new System.EventHandler(this.lvPicture_Validated);
            this.lvPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPicture_MouseDown);
            this.lvPicture.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvPicture_ItemSelectionChanged);
            this.lvPicture.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lvPicture_KeyPress);
            this.lvPicture.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvPicture_ItemDrag);
            this.lvPicture.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPicture_ColumnClick);
            this.lvPicture.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lvPicture_DrawColumnHeader);
            this.lvPicture.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lvPicture_DrawItem);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 300;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 257;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Modified Date";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 197;
            // 
            // ilPhoto
            // 
            this.ilPhoto.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilPhoto.ImageSize = new System.Drawing.Size(96, 96);
            this.ilPhoto.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilSmallPhoto
            // 
            this.ilSmallPhoto.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilSmallPhoto.ImageStream")));
            this.ilSmallPhoto.TransparentColor = System.Drawing.Color.Transparent;
            this.ilSmallPhoto.Images.SetKeyName(0, "blank.png");
            this.ilSmallPhoto.Images.SetKeyName(1, "warning.png");
            // 
            // tlpRightTop
            // 
            this.tlpRightTop.BackColor = System.Drawing.Color.Transparent;
            this.tlpRightTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlpRightTop.BackgroundImage")));
            this.tlpRightTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tlpRightTop.ColumnCount = 8;
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpRightTop.Controls.Add(this.btnSync, 4, 0);
            this.tlpRightTop.Controls.Add(this.tlpListType, 6, 0);
            this.tlpRightTop.Controls.Add(this.btnPage, 7, 0);
            this.tlpRightTop.Controls.Add(this.btnView, 1, 0);
            this.tlpRightTop.Controls.Add(this.btnEdit, 2, 0);
            this.tlpRightTop.Controls.Add(this.btnShare, 3, 0);
            this.tlpRightTop.Controls.Add(this.btnReload, 0, 0);
            this.tlpRightTop.Controls.Add(this.tlpProgress, 5, 0);
            this.tlpRightTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRightTop.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.tlpRightTop.Location = new System.Drawing.Point(0, 0);
            this.tlpRightTop.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRightTop.Name = "tlpRightTop";
            this.tlpRightTop.RowCount = 1;
            this.tlpRightTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.Size = new System.Drawing.Size(734, 35);
            this.tlpRightTop.TabIndex = 0;
            // 
            // btnSync
            // 
            this.btnSync.BackColor = System.Drawing.Color.Transparent;
            this.btnSync.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSync.BackgroundImage")));
            this.btnSync.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSync.FlatAppearance.BorderSize = 0;
            this.btnSync.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSync.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSync.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnSync.Location = new System.Drawing.Point(249, 5);
            this.btnSync.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(53, 26);
            this.btnSync.TabIndex = 56;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = false;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // tlpListType
            // 
            this.tlpListType.BackColor = System.Drawing.Color.Transparent;
            this.tlpListType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tlpListType.ColumnCount = 2;
            this.tlpListType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.51546F));
            this.tlpListType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.48454F));
            this.tlpListType.Controls.Add(this.btnBigList, 1, 0);
            this.tlpListType.Controls.Add(this.btnSampleList, 0, 0);
            this.tlpListType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpListType.Location = new System.Drawing.Point(612, 0);
            this.tlpListType.Margin = new System.Windows.Forms.Padding(0);
            this.tlpListType.Name = "tlpListType";
            this.tlpListType.RowCount = 1;
            this.tlpListType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpListType.Size = new System.Drawing.Size(42, 35);
            this.tlpListType.TabIndex = 40;
            // 
            // btnBigList
            // 
            this.btnBigList.BackColor = System.Drawing.Color.Transparent;
            this.btnBigList.BackgroundImage = Properties.Resources.Thumbnail_icon;
            this.btnBigList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBigList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBigList.FlatAppearance.BorderSize = 0;
            this.btnBigList.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBigList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBigList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBigList.Location = new System.Drawing.Point(22, 9);
            this.btnBigList.Margin = new System.Windows.Forms.Padding(1, 9, 3, 9);
            this.btnBigList.Name = "btnBigList";
            this.btnBigList.Size = new System.Drawing.Size(17, 17);
            this.btnBigList.TabIndex = 24;
            this.btnBigList.UseVisualStyleBackColor = false;
            this.btnBigList.Click += new System.EventHandler(this.btnBigList_Click);
            // 
            // btnSampleList
            // 
            this.btnSampleList.BackColor = System.Drawing.Color.Transparent;
            this.btnSampleList.BackgroundImage = Properties.Resources.list_icon;
            this.btnSampleList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSampleList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSampleList.FlatAppearance.BorderSize = 0;
            this.btnSampleList.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSampleList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSampleList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSampleList.Location = new System.Drawing.Point(3, 9);
            this.btnSampleList.Margin = new System.Windows.Forms.Padding(3, 9, 1, 9);
            this.btnSampleList.Name = "btnSampleList";
            this.btnSampleList.Size = new System.Drawing.Size(17, 17);
            this.btnSampleList.TabIndex = 25;
            this.btnSampleList.UseVisualStyleBackColor = false;
            this.btnSampleList.Click += new System.EventHandler(this.btnSampleList_Click);
            // 
            // btnPage
            // 
            this.btnPage.BackColor = System.Drawing.Color.Transparent;
            this.btnPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPage.Enabled = false;
            this.btnPage.FlatAppearance.BorderSize = 0;
            this.btnPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPage.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnPage.Image = Properties.Resources.arrow_down;
            this.btnPage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPage.Location = new System.Drawing.Point(657, 5);
            this.btnPage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnPage.Name = "btnPage";
            this.btnPage.Size = new System.Drawing.Size(74, 26);
            this.btnPage.TabIndex = 54;
            this.btnPage.Text = "1 - 100";
            this.btnPage.UseVisualStyleBackColor = false;
            this.btnPage.Click += new System.EventHandler(this.btnPage_Click);
            // 
            // btnView
            // 
            this.btnView.BackColor = System.Drawing.Color.Transparent;
            this.btnView.BackgroundImage = Properties.Resources.Button_bg;
            this.btnView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnView.FlatAppearance.BorderSize = 0;
            this.btnView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnView.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnView.Location = new System.Drawing.Point(69, 5);
            this.btnView.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(44, 26);
            this.btnView.TabIndex = 53;
            this.btnView.Text = "View";
            this.btnView.UseVisualStyleBackColor = false;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            this.btnView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnEdit
            // 
            this.btnEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEdit.BackgroundImage")));
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnEdit.Image = Properties.Resources.arrow_down;
            this.btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEdit.Location = new System.Drawing.Point(119, 5);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(56, 26);
            this.btnEdit.TabIndex = 51;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnEdit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnShare
            // 
            this.btnShare.BackColor = System.Drawing.Color.Transparent;
            this.btnShare.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnShare.BackgroundImage")));
            this.btnShare.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShare.FlatAppearance.BorderSize = 0;
            this.btnShare.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnShare.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnShare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShare.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnShare.Image = Properties.Resources.arrow_down;
            this.btnShare.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShare.Location = new System.Drawing.Point(181, 5);
            this.btnShare.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnShare.Name = "btnShare";
            this.btnShare.Size = new System.Drawing.Size(62, 26);
            this.btnShare.TabIndex = 52;
            this.btnShare.Text = "Share";
            this.btnShare.UseVisualStyleBackColor = false;
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click);
            this.btnShare.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnShare.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnReload
            // 
            this.btnReload.BackColor = System.Drawing.Color.Transparent;
            this.btnReload.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReload.BackgroundImage")));
            this.btnReload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnReload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnReload.FlatAppearance.BorderSize = 0;
            this.btnReload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReload.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReload.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnReload.Location = new System.Drawing.Point(3, 5);
            this.btnReload.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(60, 26);
            this.btnReload.TabIndex = 31;
            this.btnReload.Text = "Refresh";
            this.btnReload.UseVisualStyleBackColor = false;
            this.btnReload.Click += new System.EventHandler(this.btnRefreshPicture_Click);
            this.btnReload.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnReload.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // tlpProgress
            // 
            this.tlpProgress.BackColor = System.Drawing.Color.Transparent;
            this.tlpProgress.ColumnCount = 4;
            this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpProgress.Controls.Add(this.pbLoad, 1, 0);
            this.tlpProgress.Controls.Add(this.lblLoadNum, 2, 0);
            this.tlpProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpProgress.Location = new System.Drawing.Point(305, 0);
            this.tlpProgress.Margin = new System.Windows.Forms.Padding(0);
            this.tlpProgress.Name = "tlpProgress";
            this.tlpProgress.RowCount = 1;
            this.tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpProgress.Size = new System.Drawing.Size(307, 35);
            this.tlpProgress.TabIndex = 55;
            // 
            // pbLoad
            // 
            this.pbLoad.BackColor = System.Drawing.Color.DimGray;
            this.pbLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbLoad.ForeColor = System.Drawing.Color.LightGray;
            this.pbLoad.Location = new System.Drawing.Point(44, 5);
            this.pbLoad.Margin = new System.Windows.Forms.Padding(3, 5, 5, 4);
            this.pbLoad.Name = "pbLoad";
            this.pbLoad.Size = new System.Drawing.Size(127, 26);
            this.pbLoad.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbLoad.TabIndex = 0;
            this.pbLoad.Visible = false;
            // 
            // lblLoadNum
            // 
            this.lblLoadNum.AutoSize = true;
            this.lblLoadNum.BackColor = System.Drawing.Color.Transparent;
            this.lblLoadNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoadNum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblLoadNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLoadNum.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblLoadNum.Location = new System.Drawing.Point(176, 0);
            this.lblLoadNum.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblLoadNum.Name = "lblLoadNum";
            this.lblLoadNum.Size = new System.Drawing.Size(89, 34);
            this.lblLoadNum.TabIndex = 40;
            this.lblLoadNum.Text = "0";
            this.lblLoadNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bgwRefresh
            // 
            this.bgwRefresh.WorkerReportsProgress = true;
            this.bgwRefresh.WorkerSupportsCancellation = true;
            this.bgwRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            this.bgwRefresh.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRefresh_ProgressChanged);
            // 
            // cmsDGVMenu
            // 
            this.cmsDGVMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsDGVMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiView,
            this.tsmiSet,
            this.toolStripSeparator1,
            this.tsmiDelete,
            this.tsmiExportItem,
            this.toolStripSeparator2,
            this.tsmiEdit});
            this.cmsDGVMenu.Name = "cmsDGVMenu";
            this.cmsDGVMenu.ShowImageMargin = false;
            this.cmsDGVMenu.Size = new System.Drawing.Size(117, 154);
            // 
            // tsmiView
            // 
            this.tsmiView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiView.Name = "tsmiView";
            this.tsmiView.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiView.Size = new System.Drawing.Size(116, 28);
            this.tsmiView.Text = "View";
            this.tsmiView.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // tsmiSet
            // 
            this.tsmiSet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiSet.Name = "tsmiSet";
            this.tsmiSet.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiSet.Size = new System.Drawing.Size(116, 28);
            this.tsmiSet.Text = "Set WallPaper";
            this.tsmiSet.Click += new System.EventHandler(this.setToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(113, 6);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDelete.Size = new System.Drawing.Size(116, 28);
            this.tsmiDelete.Text = "Delete";
            this.tsmiDelete.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // tsmiExportItem
            // 
            this.tsmiExportItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiExportItem.Name = "tsmiExportItem";
            this.tsmiExportItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiExportItem.Size = new System.Drawing.Size(116, 28);
            this.tsmiExportItem.Text = "Export";
            this.tsmiExportItem.Click += new System.EventHandler(this.exporToolStripMenuItem1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(113, 6);
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiEdit.Size = new System.Drawing.Size(116, 26);
            this.tsmiEdit.Text = "Rename";
            this.tsmiEdit.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // cmsTVMenu
            // 
            this.cmsTVMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsTVMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCreate,
            this.toolStripSeparator3,
            this.tsmiRemove,
            this.toolStripSeparator4,
            this.tsmiExport});
            this.cmsTVMenu.Name = "cmsTVMenu";
            this.cmsTVMenu.ShowImageMargin = false;
            this.cmsTVMenu.Size = new System.Drawing.Size(89, 98);
            // 
            // tsmiCreate
            // 
            this.tsmiCreate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiCreate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiCreate.Name = "tsmiCreate";
            this.tsmiCreate.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiCreate.Size = new System.Drawing.Size(88, 28);
            this.tsmiCreate.Text = "Create";
            this.tsmiCreate.Click += new System.EventHandler(this.tsmiCreate_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(85, 6);
            // 
            // tsmiRemove
            // 
            this.tsmiRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiRemove.Name = "tsmiRemove";
            this.tsmiRemove.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiRemove.Size = new System.Drawing.Size(88, 28);
            this.tsmiRemove.Text = "Remove";
            this.tsmiRemove.Click += new System.EventHandler(this.tsmiRemove_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(85, 6);
            // 
            // tsmiExport
            // 
            this.tsmiExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiExport.Name = "tsmiExport";
            this.tsmiExport.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiExport.Size = new System.Drawing.Size(88, 26);
            this.tsmiExport.Text = "Export";
            this.tsmiExport.Click += new System.EventHandler(this.tsmiExport_Click);
            // 
            // cmsEdit
            // 
            this.cmsEdit.BackColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.cmsEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDropSetWallPaper,
            this.tsmiDropEdit,
            this.tsmiDropDelete,
            this.tsmiSelect,
            this.tsmiDropSelAll,
            this.tsmiDropInvertSel});
            this.cmsEdit.Name = "cmsEdit";
            this.cmsEdit.ShowImageMargin = false;
            this.cmsEdit.Size = new System.Drawing.Size(126, 170);
            // 
            // tsmiDropSetWallPaper
            // 
            this.tsmiDropSetWallPaper.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropSetWallPaper.BackgroundImage")));
            this.tsmiDropSetWallPaper.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropSetWallPaper.Name = "tsmiDropSetWallPaper";
            this.tsmiDropSetWallPaper.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropSetWallPaper.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropSetWallPaper.Text = "Set Wallpaper";
            this.tsmiDropSetWallPaper.Click += new System.EventHandler(this.tsmiDropSetWallPaper_Click);
            // 
            // tsmiDropEdit
            // 
            this.tsmiDropEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropEdit.BackgroundImage")));
            this.tsmiDropEdit.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropEdit.Name = "tsmiDropEdit";
            this.tsmiDropEdit.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropEdit.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropEdit.Text = "Rename";
            this.tsmiDropEdit.Click += new System.EventHandler(this.tsmiDropEdit_Click);
            // 
            // tsmiDropDelete
            // 
            this.tsmiDropDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropDelete.BackgroundImage")));
            this.tsmiDropDelete.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropDelete.Name = "tsmiDropDelete";
            this.tsmiDropDelete.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropDelete.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropDelete.Text = "Delete";
            this.tsmiDropDelete.Click += new System.EventHandler(this.tsmiDropDelete_Click);
            // 
            // tsmiSelect
            // 
            this.tsmiSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiSelect.BackgroundImage")));
            this.tsmiSelect.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiSelect.Name = "tsmiSelect";
            this.tsmiSelect.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiSelect.Size = new System.Drawing.Size(125, 28);
            this.tsmiSelect.Text = "Select";
            this.tsmiSelect.Click += new System.EventHandler(this.tsmiSelect_Click);
            // 
            // tsmiDropSelAll
            // 
            this.tsmiDropSelAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropSelAll.BackgroundImage")));
            this.tsmiDropSelAll.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropSelAll.Name = "tsmiDropSelAll";
            this.tsmiDropSelAll.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropSelAll.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropSelAll.Text = "Select All";
            this.tsmiDropSelAll.Click += new System.EventHandler(this.tsmiDropSelAll_Click);
            // 
            // tsmiDropInvertSel
            // 
            this.tsmiDropInvertSel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropInvertSel.BackgroundImage")));
            this.tsmiDropInvertSel.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropInvertSel.Name = "tsmiDropInvertSel";
            this.tsmiDropInvertSel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiDropInvertSel.Size = new System.Drawing.Size(125, 26);
            this.tsmiDropInvertSel.Text = "Invert Selection";
            this.tsmiDropInvertSel.Click += new System.EventHandler(this.tsmiDropInvertSel_Click);
            // 
            // cmsMore
            // 
            this.cmsMore.BackColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.cmsMore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDropEmail,
            this.tsmiTwitter,
            this.tsmiFacebook});
            this.cmsMore.Name = "cmsMore";
            this.cmsMore.ShowImageMargin = false;
            this.cmsMore.Size = new System.Drawing.Size(96, 86);
            // 
            // tsmiDropEmail
            // 
            this.tsmiDropEmail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropEmail.BackgroundImage")));
            this.tsmiDropEmail.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropEmail.Name = "tsmiDropEmail";
            this.tsmiDropEmail.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropEmail.Size = new System.Drawing.Size(95, 28);
            this.tsmiDropEmail.Text = "Email";
            this.tsmiDropEmail.Click += new System.EventHandler(this.tsmiDropEmail_Click);
            // 
            // tsmiTwitter
            // 
            this.tsmiTwitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiTwitter.BackgroundImage")));
            this.tsmiTwitter.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiTwitter.Name = "tsmiTwitter";
            this.tsmiTwitter.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiTwitter.Size = new System.Drawing.Size(95, 28);
            this.tsmiTwitter.Text = "Twitpic";
            this.tsmiTwitter.Click += new System.EventHandler(this.tsmiTwitter_Click);
            // 
            // tsmiFacebook
            // 
            this.tsmiFacebook.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiFacebook.BackgroundImage")));
            this.tsmiFacebook.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiFacebook.Name = "tsmiFacebook";
            this.tsmiFacebook.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiFacebook.Size = new System.Drawing.Size(95, 26);
            this.tsmiFacebook.Text = "FaceBook";
            this.tsmiFacebook.Click += new System.EventHandler(this.tsmiFacebook_Click);
            // 
            // bgwDelete
            // 
            this.bgwDelete.WorkerReportsProgress = true;
            this.bgwDelete.WorkerSupportsCancellation = true;
            this.bgwDelete.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDelete_DoWork);
            this.bgwDelete.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDelete_RunWorkerCompleted);
            this.bgwDelete.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwDelete_ProgressChanged);
            // 
            // ilListIcon
            // 
            this.ilListIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilListIcon.ImageStream")));
            this.ilListIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.ilListIcon.Images.SetKeyName(0, "Check box.png");
            this.ilListIcon.Images.SetKeyName(1, "Check box-selected.png");
            // 
            // cmsPage
            // 
            this.cmsPage.BackColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.cmsPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDrop100,
            this.tsmiDrop200,
            this.tsmiDrop300,
            this.tsmiDrop400,
            this.tsmiDrop500,
            this.tsmiDropOther});
            this.cmsPage.Name = "cmsDGVMenu";
            this.cmsPage.ShowImageMargin = false;
            this.cmsPage.Size = new System.Drawing.Size(96, 172);
            // 
            // tsmiDrop100
            // 
            this.tsmiDrop100.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop100.BackgroundImage")));
            this.tsmiDrop100.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop100.Name = "tsmiDrop100";
            this.tsmiDrop100.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop100.Size = new System.Drawing.Size(95, 28);
            this.tsmiDrop100.Text = "1 - 100";
            this.tsmiDrop100.Click += new System.EventHandler(this.tsmiDrop100_Click);
            // 
            // tsmiDrop200
            // 
            this.tsmiDrop200.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop200.BackgroundImage")));
            this.tsmiDrop200.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop200.Name = "tsmiDrop200";
            this.tsmiDrop200.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop200.Size = new System.Drawing.Size(95, 28);
            this.tsmiDrop200.Text = "101 - 200";
            this.tsmiDrop200.Click += new System.EventHandler(this.tsmiDrop200_Click);
            // 
            // tsmiDrop300
            // 
            this.tsmiDrop300.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop300.BackgroundImage")));
            this.tsmiDrop300.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop300.Name = "tsmiDrop300";
            this.tsmiDrop300.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop300.Size = new System.Drawing.Size(95, 28);
            this.tsmiDrop300.Text = "201 - 300";
            this.tsmiDrop300.Click += new System.EventHandler(this.tsmiDrop300_Click);
            // 
            // tsmiDrop400
            // 
            this.tsmiDrop400.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop400.BackgroundImage")));
            this.tsmiDrop400.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop400.Name = "tsmiDrop400";
            this.tsmiDrop400.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop400.Size = new System.Drawing.Size(95, 28);
            this.tsmiDrop400.Text = "301 - 400";
            this.tsmiDrop400.Click += new System.EventHandler(this.tsmiDrop400_Click);
            // 
            // tsmiDrop500
            // 
            this.tsmiDrop500.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop500.BackgroundImage")));
            this.tsmiDrop500.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop500.Name = "tsmiDrop500";
            this.tsmiDrop500.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop500.Size = new System.Drawing.Size(95, 28);
            this.tsmiDrop500.Text = "401 - 500";
            this.tsmiDrop500.Click += new System.EventHandler(this.tsmiDrop500_Click);
            // 
            // tsmiDropOther
            // 
            this.tsmiDropOther.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropOther.Name = "tsmiDropOther";
            this.tsmiDropOther.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropOther.Size = new System.Drawing.Size(95, 28);
            this.tsmiDropOther.Text = "Other";
            this.tsmiDropOther.Click += new System.EventHandler(this.tsmiDropOther_Click);
            // 
            // bgwReload
            // 
            this.bgwReload.WorkerReportsProgress = true;
            this.bgwReload.WorkerSupportsCancellation = true;
            this.bgwReload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwReload_DoWork);
            this.bgwReload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwReload_RunWorkerCompleted);
            this.bgwReload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwReload_ProgressChanged);
            // 
            // cmsLib
            // 
            this.cmsLib.AllowMerge = false;
            this.cmsLib.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsLib.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiReload,
            this.toolStripSeparator6,
            this.tsmiAddFileToLib,
            this.tsmiAddFolderToLib,
            this.tsmiLib});
            this.cmsLib.Name = "cmsLib";
            this.cmsLib.ShowImageMargin = false;
            this.cmsLib.Size = new System.Drawing.Size(151, 122);
            // 
            // tsmiReload
            // 
            this.tsmiReload.ForeColor = System.Drawing.Color.FromArgb(107, 107, 107);
            this.tsmiReload.Name = "tsmiReload";
            this.tsmiReload.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiReload.Size = new System.Drawing.Size(150, 28);
            this.tsmiReload.Text = "Refresh";
            this.tsmiReload.Click += new System.EventHandler(this.tsmiReload_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(147, 6);
            // 
            // tsmiAddFileToLib
            // 
            this.tsmiAddFileToLib.BackColor = System.Drawing.Color.Transparent;
            this.tsmiAddFileToLib.ForeColor = System.Drawing.Color.FromArgb(107, 107, 107);
            this.tsmiAddFileToLib.Name = "tsmiAddFileToLib";
            this.tsmiAddFileToLib.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiAddFileToLib.Size = new System.Drawing.Size(150, 28);
            this.tsmiAddFileToLib.Text = "Add Files to Library";
            this.tsmiAddFileToLib.Click += new System.EventHandler(this.tsmiAddFileToLib_Click);
            // 
            // tsmiAddFolderToLib
            // 
            this.tsmiAddFolderToLib.BackColor = System.Drawing.Color.Transparent;
            this.tsmiAddFolderToLib.ForeColor = System.Drawing.Color.FromArgb(107, 107, 107);
            this.tsmiAddFolderToLib.Name = "tsmiAddFolderToLib";
            this.tsmiAddFolderToLib.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiAddFolderToLib.Size = new System.Drawing.Size(150, 28);
            this.tsmiAddFolderToLib.Text = "Add Folder to Library";
            this.tsmiAddFolderToLib.Click += new System.EventHandler(this.tsmiAddFolderToLib_Click);
            // 
            // tsmiLib
            // 
            this.tsmiLib.BackColor = System.Drawing.Color.Transparent;
            this.tsmiLib.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLocate});
            this.tsmiLib.ForeColor = System.Drawing.Color.FromArgb(107, 107, 107);
            this.tsmiLib.Name = "tsmiLib";
            this.tsmiLib.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiLib.Size = new System.Drawing.Size(150, 28);
            this.tsmiLib.Text = "Library";
            // 
            // tsmiLocate
            // 
            this.tsmiLocate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiLocate.ForeColor = System.Drawing.Color.FromArgb(107, 107, 107);
            this.tsmiLocate.Name = "tsmiLocate";
            this.tsmiLocate.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiLocate.Size = new System.Drawing.Size(114, 28);
            this.tsmiLocate.Text = "Location";
            this.tsmiLocate.ToolTipText = "The path of my Brinovan Photo Library";
            this.tsmiLocate.Click += new System.EventHandler(this.tsmiLocate_Click);
            // 
            // tlpLocalNoRes
            // 
            this.tlpLocalNoRes.ColumnCount = 1;
            this.tlpLocalNoRes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpLocalNoRes.Controls.Add(this.label1, 0, 0);
            this.tlpLocalNoRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLocalNoRes.Location = new System.Drawing.Point(265, 0);
            this.tlpLocalNoRes.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLocalNoRes.Name = "tlpLocalNoRes";
            this.tlpLocalNoRes.RowCount = 1;
            this.tlpLocalNoRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpLocalNoRes.Size = new System.Drawing.Size(42, 35);
            this.tlpLocalNoRes.TabIndex = 41;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 30);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 5);
            this.label1.TabIndex = 0;
            this.label1.Text = "No photo on your local library on your PC. If you want to view the photo, please click \"Device\" tab on the left panel.";
            // 
            // UCPhoto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCPhoto";
            this.Size = new System.Drawing.Size(957, 531);
            this.Load += new System.EventHandler(this.UCImage_Load);
            this.tlpBack.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpLibTop.ResumeLayout(false);
            this.tlpDeviceTop.ResumeLayout(false);
            this.tlpDevice.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpRightTop.ResumeLayout(false);
            this.tlpListType.ResumeLayout(false);
            this.tlpProgress.ResumeLayout(false);
            this.tlpProgress.PerformLayout();
            this.cmsDGVMenu.ResumeLayout(false);
            this.cmsTVMenu.ResumeLayout(false);
            this.cmsEdit.ResumeLayout(false);
            this.cmsMore.ResumeLayout(false);
            this.cmsPage.ResumeLayout(false);
            this.cmsLib.ResumeLayout(false);
            this.tlpLocalNoRes.ResumeLayout(false);
            this.tlpLocalNoRes.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private System.Windows.Forms.TableLayoutPanel tlpRightTop;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.TableLayoutPanel tlpListType;
        private System.Windows.Forms.Button btnBigList;
        private System.Windows.Forms.Button btnSampleList;
        private System.Windows.Forms.TreeView tvLocal;
        private IListView.IListView lvPicture;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label lblLoadNum;
        protected System.Windows.Forms.ImageList ilPhoto;
        private System.ComponentModel.BackgroundWorker bgwRefresh;
        private System.Windows.Forms.ContextMenuStrip cmsDGVMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiView;
        private System.Windows.Forms.ToolStripMenuItem tsmiSet;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportItem;
        private System.Windows.Forms.ContextMenuStrip cmsTVMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreate;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemove;
        private System.Windows.Forms.ToolStripMenuItem tsmiExport;
        public System.Windows.Forms.ToolStripMenuItem tsmiEdit;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnShare;
        private System.Windows.Forms.ContextMenuStrip cmsEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropSetWallPaper;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropSelAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropInvertSel;
        private System.Windows.Forms.ContextMenuStrip cmsMore;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropEmail;
        private System.Windows.Forms.ToolStripMenuItem tsmiTwitter;
        private System.Windows.Forms.ToolStripMenuItem tsmiFacebook;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.ImageList ilNodeIcon;
        private System.ComponentModel.BackgroundWorker bgwDelete;
        private System.Windows.Forms.ImageList ilListIcon;
        private System.Windows.Forms.Button btnPage;
        private System.Windows.Forms.ContextMenuStrip cmsPage;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop100;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop200;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop300;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop400;
        public System.Windows.Forms.ToolStripMenuItem tsmiDrop500;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropOther;
        private System.ComponentModel.BackgroundWorker bgwReload;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.Button btnDevice;
        private System.Windows.Forms.TableLayoutPanel tlpLibTop;
        private System.Windows.Forms.Button btnLib;
        private System.Windows.Forms.Button btnLibDown;
        private System.Windows.Forms.ContextMenuStrip cmsLib;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddFileToLib;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddFolderToLib;
        private System.Windows.Forms.ToolStripMenuItem tsmiLib;
        private System.Windows.Forms.TreeView tvDevice;
        private System.Windows.Forms.ImageList ilSmallPhoto;
        private System.Windows.Forms.TableLayoutPanel tlpDeviceTop;
        private System.Windows.Forms.ToolStripMenuItem tsmiLocate;
        private System.Windows.Forms.TableLayoutPanel tlpProgress;
        private System.Windows.Forms.ProgressBar pbLoad;
        private System.Windows.Forms.ToolStripMenuItem tsmiReload;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.ToolTip ttTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.TableLayoutPanel tlpDevice;
        private System.Windows.Forms.TableLayoutPanel tlpLocalNoRes;
        private System.Windows.Forms.Label label1;

        #endregion
    }
}
