using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Media.AttachedMedia.Audio;
using Telrilin.AudioPlayer;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Media.ImportExport;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.XML;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// The Music page: the PC music library (MusicLibrary.xml, tracks and playlists) and the
    /// phone's music and playlists, played in the main window's play bar. Its Sync button opens
    /// the music sync panel and its Ringtones button the phone's ringtones, notification sounds
    /// and alarms, each in place of the list.
    /// </summary>
    public class UCSong : UserControl
    {
        #region Properties

        /// <summary>
        /// Current tab id
        /// </summary>
        private const int currentTabId = 2;

        /// <summary>
        /// Constant of temporary file folder
        /// </summary>
        private string tempFolder = Constant.TEMP_FOLDER;

        /// <summary>
        /// The main window's play bar, given by SetPlayer.
        /// </summary>
        private MusicPlayer player;

        private Device currentDevice;

        /// <summary>
        /// True while the PC library is shown, false while the phone's music is.
        /// </summary>
        private bool isLocal = true;

        /// <summary>
        /// Set once a device load completes; the sync panel then gets the loaded lists.
        /// </summary>
        private bool isLoadDevice = false;

        private List<BaseMedia> localSongs;
        private List<AudioPlaylistMembers> localPlaylists;
        private int maxSongId;
        private int maxPlaylist;

        /// <summary>
        /// The phone's songs and playlists, filled on the worker thread and shown once it completes.
        /// </summary>
        private IList<BaseMedia> mediaObjList;
        private IList<AudioPlaylistMembers> playlists;
        private int totalCount = 0;

        private UCMusicSettings ucMusic;
        private UCRing ucRing;

        #endregion

        public UCSong()
        {
            InitializeComponent();
        }

        public void SetPlayer(MusicPlayer player)
        {
            this.player = player;
        }

        private void UCSong_Load(object sender, EventArgs e)
        {
            LoadLocalMusic();
        }

        /// <summary>
        /// With no device nothing happens. A new device (or isRefresh) goes back to the library;
        /// the library shown is read again each time, so songs the music scan added appear.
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
                isLoadDevice = false;
                CloseSubUI();
                isLocal = true;
            }
            if (isLocal && ucRing == null && ucMusic == null)
            {
                LoadLocalMusic();
            }
        }

        /// <summary>
        /// 过滤名称: selects the rows holding key and shows the first.
        /// </summary>
        public void filter(string key)
        {
            if (bgwRefresh.IsBusy)
                return;
            if (ucRing != null)
            {
                ucRing.filter(key);
                return;
            }
            lvSong.LocationByKey(key);
        }

        #region Load Local

        private void LoadLocalMusic()
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            isLocal = true;
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
            localSongs = new List<BaseMedia>();
            localPlaylists = new List<AudioPlaylistMembers>();
            maxSongId = 0;
            maxPlaylist = 0;
            ReadXml.ReadXmlFromMusicFile(ref localSongs, ref localPlaylists, ref maxSongId, ref maxPlaylist);
            InitPlaylistTree(tvLocal, localSongs.Count, localPlaylists);
            ShowSongs(localSongs);
        }

        #endregion

        #region List

        private void ShowSongs(IEnumerable<BaseMedia> songs)
        {
            lvSong.BeginUpdate();
            lvSong.Items.Clear();
            foreach (BaseMedia temp in songs)
            {
                // Sizes as on the Videos page: KB below 100 KB, MB above.
                double size = (double)temp.Size / 1000;
                string sizeStr;
                if (size < 100)
                {
                    sizeStr = Math.Round(size, 1) + "KB";
                }
                else
                {
                    sizeStr = Math.Round(size / 1024, 1) + "MB";
                }
                string duration = "?????";
                if (temp.Duration > 0)
                {
                    duration = AudioService.DurationToString(temp.Duration);
                }
                ListViewItem item = new ListViewItem(new string[] { temp.Title, temp.Artist, temp.Album, duration, sizeStr });
                item.Tag = temp;
                lvSong.Items.Add(item);
            }
            lvSong.EndUpdate();
            lblLoadNum.Text = lvSong.Items.Count.ToString();
        }

        /// <summary>
        /// Node 0 is all songs; one node a playlist follows, its Tag the playlist.
        /// </summary>
        private void InitPlaylistTree(TreeView treeView, int count, IList<AudioPlaylistMembers> lists)
        {
            treeView.Nodes.Clear();
            treeView.Nodes.Add("All Music(" + count + ")");
            foreach (AudioPlaylistMembers p in lists)
            {
                TreeNode node = treeView.Nodes.Add(p.PlayList.Name + "(" + (p.Members == null ? 0 : p.Members.Count) + ")");
                node.Tag = p;
            }
        }

        /// <summary>
        /// The songs of a playlist in play order; members are song ids (AudioId) of the same side.
        /// </summary>
        private List<BaseMedia> GetPlaylistSongs(AudioPlaylistMembers playlist, IList<BaseMedia> songs)
        {
            List<AudioPlaylistMember> members = new List<AudioPlaylistMember>();
            if (playlist.Members != null)
            {
                members.AddRange(playlist.Members);
            }
            members.Sort(delegate(AudioPlaylistMember a, AudioPlaylistMember b) { return a.PlayOrder.CompareTo(b.PlayOrder); });
            List<BaseMedia> list = new List<BaseMedia>();
            foreach (AudioPlaylistMember member in members)
            {
                foreach (BaseMedia song in songs)
                {
                    if (song.Id == member.AudioId.ToString())
                    {
                        list.Add(song);
                        break;
                    }
                }
            }
            return list;
        }

        private void tvLocal_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            CloseSubUI();
            if (!isLocal)
            {
                LoadLocalMusic();
            }
            if (e.Node.Tag == null)
            {
                ShowSongs(localSongs);
            }
            else
            {
                ShowSongs(GetPlaylistSongs((AudioPlaylistMembers)e.Node.Tag, localSongs));
            }
        }

        private void tvDevice_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh.IsBusy || !isLoadDevice)
            {
                return;
            }
            CloseSubUI();
            isLocal = false;
            if (e.Node.Tag == null)
            {
                ShowSongs(mediaObjList);
            }
            else
            {
                ShowSongs(GetPlaylistSongs((AudioPlaylistMembers)e.Node.Tag, mediaObjList));
            }
        }

        #endregion

        #region Load Device

        private void LoadStart()
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            isLocal = false;
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            lvSong.Items.Clear();
            lblLoadNum.Text = "loading...";
            lpLoadSong.Start();
            bgwRefresh.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread: the phone's songs page by page, then its playlists with
        /// their members.
        /// </summary>
        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            MediaService mediaService = new MediaService();
            totalCount = mediaService.GetMediaCount(currentTabId);
            List<BaseMedia> songs = new List<BaseMedia>();
            int iter = 0;
            int continueNodata = 0;
            // As on the Videos page: after 11 empty pages in a row the loop gives up, so an
            // over-reported count cannot loop forever.
            while (songs.Count < totalCount && continueNodata <= 10)
            {
                IList<BaseMedia> page = mediaService.GetObjectsByIter(currentTabId, iter);
                if (page != null && page.Count > 0)
                {
                    songs.AddRange(page);
                    continueNodata = 0;
                    iter++;
                }
                else
                {
                    continueNodata++;
                }
            }
            List<AudioPlaylistMembers> lists = new List<AudioPlaylistMembers>();
            IList<AudioPlayList> pl = mediaService.GetPlayLists();
            if (pl != null)
            {
                foreach (AudioPlayList p in pl)
                {
                    IList<AudioPlaylistMember> members = mediaService.GetAudiosInPlaylist(p.Id);
                    lists.Add(new AudioPlaylistMembers(p, members == null ? new List<AudioPlaylistMember>() : members));
                }
            }
            mediaObjList = songs;
            playlists = lists;
        }

        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lpLoadSong.Stop();
            if (e.Error != null || mediaObjList == null)
            {
                lblLoadNum.Text = "Fail to load music";
                return;
            }
            isLoadDevice = true;
            InitPlaylistTree(tvDevice, mediaObjList.Count, playlists);
            ShowSongs(mediaObjList);
            // Fewer songs than the phone counted means the paging gave up.
            if (mediaObjList.Count < totalCount)
            {
                lblLoadNum.Text = "Fail to load music";
            }
        }

        private void btnDevice_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            CloseSubUI();
            LoadStart();
        }

        private void btnLib_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            CloseSubUI();
            LoadLocalMusic();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (isLocal)
            {
                LoadLocalMusic();
            }
            else
            {
                LoadStart();
            }
        }

        #endregion

        #region Play

        /// <summary>
        /// Builds the cache path under tempFolder from the phone folder, with '/' replaced by '_',
        /// as the Ringtones page does. The result is kept in LocalFileName.
        /// </summary>
        private string GetLocalByBaseMedia(ref BaseMedia media)
        {
            if (!string.IsNullOrEmpty(media.LocalFileName))
            {
                return media.LocalFileName;
            }
            string path = media.Path;
            string localDir = tempFolder + Path.DirectorySeparatorChar + path.Substring(0, path.LastIndexOf('/') + 1).Replace('/', '_');
            if (!Directory.Exists(localDir))
            {
                Directory.CreateDirectory(localDir);
            }
            media.LocalFileName = localDir + Path.DirectorySeparatorChar + media.DisplayName;
            return media.LocalFileName;
        }

        /// <summary>
        /// Plays the first selected song in the play bar: a library song from its file, a phone
        /// song from its cached copy, pulled first when it is not cached yet.
        /// </summary>
        private void PlaySelected()
        {
            if (player == null || bgwRefresh.IsBusy)
            {
                return;
            }
            if (lvSong.SelectedItems.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            BaseMedia media = (BaseMedia)lvSong.SelectedItems[0].Tag;
            string fileUrl = media.Path;
            if (!isLocal)
            {
                fileUrl = GetLocalByBaseMedia(ref media);
                if (!File.Exists(fileUrl))
                {
                    using (DownAndUploadForm form = new DownAndUploadForm(0, currentTabId, media.Path, fileUrl))
                    {
                        form.ShowDialog();
                    }
                }
            }
            if (!File.Exists(fileUrl))
            {
                MessageBoxUtility.Show("The music file doesn't exist.");
                return;
            }
            player.Play(fileUrl, media.Title);
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            PlaySelected();
        }

        private void lvSong_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PlaySelected();
        }

        private void lvSong_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            lvSong.HandleColumnClick(sender, e);
        }

        #endregion

        #region Sync and Ringtones

        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                if (bgwRefresh.IsBusy)
                {
                    return;
                }
                if (currentDevice == null)
                {
                    currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                }
                // As on the Videos page: the panel is built once until closed, and gets the
                // phone's lists only after a device load has finished.
                if (ucMusic == null)
                {
                    CloseSubUI();
                    if (isLoadDevice)
                    {
                        ucMusic = new UCMusicSettings(currentDevice.DeviceId, mediaObjList, playlists);
                    }
                    else
                    {
                        ucMusic = new UCMusicSettings(currentDevice.DeviceId);
                    }
                    ucMusic.Dock = DockStyle.Fill;
                    ucMusic.CloseHanderStart += new UCMusicSettings.CloseHander(ucMusic_CloseHanderStart);
                    AddSubUI(ucMusic);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The panel raises this on Cancel and again when its sync ends.
        /// </summary>
        private void ucMusic_CloseHanderStart()
        {
            if (ucMusic == null)
            {
                return;
            }
            bool isSync = ucMusic.isSync;
            CloseSubUI();
            if (isSync)
            {
                if (isLoadDevice && !isLocal)
                {
                    LoadStart();
                }
                else
                {
                    LoadLocalMusic();
                }
            }
        }

        private void btnRing_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || ucRing != null)
            {
                return;
            }
            CloseSubUI();
            ucRing = new UCRing();
            ucRing.Dock = DockStyle.Fill;
            AddSubUI(ucRing);
        }

        /// <summary>
        /// Shows the sync panel or the Ringtones page in place of the list.
        /// </summary>
        private void AddSubUI(Control control)
        {
            tlpBack.Controls.Remove(tlpRight);
            tlpBack.Controls.Add(control, 1, 0);
        }

        private void CloseSubUI()
        {
            Control control = ucMusic != null ? (Control)ucMusic : ucRing;
            if (control != null)
            {
                tlpBack.Controls.Remove(control);
                tlpBack.Controls.Add(tlpRight, 1, 0);
                control.Dispose();
                ucMusic = null;
                ucRing = null;
            }
        }

        #endregion

        private void btnRefresh_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseDown(sender, e);
        }

        private void btnRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseUp(sender, e);
        }

        #region Designer

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button NewButton(string name, string text, int tabIndex)
        {
            Button button = new Button();
            button.BackColor = Color.Transparent;
            button.Dock = DockStyle.Fill;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button.FlatStyle = FlatStyle.Flat;
            button.Margin = new Padding(3, 5, 3, 4);
            button.Name = name;
            button.TabIndex = tabIndex;
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            button.MouseDown += new MouseEventHandler(this.btnRefresh_MouseDown);
            button.MouseUp += new MouseEventHandler(this.btnRefresh_MouseUp);
            return button;
        }

        private TreeView NewTree(string name)
        {
            TreeView tree = new TreeView();
            tree.BackColor = Color.WhiteSmoke;
            tree.BorderStyle = BorderStyle.None;
            tree.Dock = DockStyle.Fill;
            tree.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            tree.ForeColor = Color.FromArgb(31, 31, 31);
            tree.FullRowSelect = true;
            tree.ItemHeight = 35;
            tree.Margin = new Padding(0);
            tree.Name = name;
            tree.ShowLines = false;
            return tree;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tlpBack = new TableLayoutPanel();
            this.tlpLeft = new TableLayoutPanel();
            this.tlpLibTop = new TableLayoutPanel();
            this.btnLib = NewButton("btnLib", "Host Library", 2);
            this.tvLocal = NewTree("tvLocal");
            this.btnDevice = NewButton("btnDevice", "Device", 3);
            this.tvDevice = NewTree("tvDevice");
            this.btnRing = NewButton("btnRing", "Ringtones", 4);
            this.tlpRight = new TableLayoutPanel();
            this.tlpRightTop = new TableLayoutPanel();
            this.btnRefresh = NewButton("btnRefresh", "Refresh", 5);
            this.btnPlay = NewButton("btnPlay", "Play", 6);
            this.btnSync = NewButton("btnSync", "Sync", 7);
            this.lpLoadSong = new CSharpWin.LoadingProgress();
            this.lblLoadNum = new Label();
            this.lvSong = new IListView.IListView(this.components);
            this.bgwRefresh = new BackgroundWorker();
            this.tlpBack.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpLibTop.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpRightTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
            this.tlpBack.BackColor = Color.WhiteSmoke;
            this.tlpBack.ColumnCount = 2;
            this.tlpBack.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            this.tlpBack.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBack.Controls.Add(this.tlpLeft, 0, 0);
            this.tlpBack.Controls.Add(this.tlpRight, 1, 0);
            this.tlpBack.Dock = DockStyle.Fill;
            this.tlpBack.Margin = new Padding(0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 1;
            this.tlpBack.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpBack.Size = new Size(965, 556);
            // 
            // tlpLeft: library header and playlists, device header and playlists, ringtones
            // 
            this.tlpLeft.BackColor = Color.WhiteSmoke;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.tlpLibTop, 0, 0);
            this.tlpLeft.Controls.Add(this.tvLocal, 0, 1);
            this.tlpLeft.Controls.Add(this.btnDevice, 0, 2);
            this.tlpLeft.Controls.Add(this.tvDevice, 0, 3);
            this.tlpLeft.Controls.Add(this.btnRing, 0, 4);
            this.tlpLeft.Dock = DockStyle.Fill;
            this.tlpLeft.Margin = new Padding(0, 26, 0, 0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 5;
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            // 
            // tlpLibTop
            // 
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
            this.tlpLibTop.ColumnCount = 1;
            this.tlpLibTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpLibTop.Controls.Add(this.btnLib, 0, 0);
            this.tlpLibTop.Dock = DockStyle.Fill;
            this.tlpLibTop.Margin = new Padding(0);
            this.tlpLibTop.Name = "tlpLibTop";
            this.tlpLibTop.RowCount = 1;
            this.tlpLibTop.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // left buttons
            // 
            foreach (Button button in new Button[] { this.btnLib, this.btnDevice, this.btnRing })
            {
                button.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 134);
                button.ForeColor = Color.FromArgb(64, 64, 64);
                button.Margin = new Padding(0);
                button.TextAlign = ContentAlignment.MiddleLeft;
            }
            this.btnDevice.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.btnRing.BackgroundImage = global::Media.Properties.Resources.left_bg;
            this.btnLib.Click += new EventHandler(this.btnLib_Click);
            this.btnDevice.Click += new EventHandler(this.btnDevice_Click);
            this.btnRing.Click += new EventHandler(this.btnRing_Click);
            this.tvLocal.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvLocal_NodeMouseClick);
            this.tvDevice.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvDevice_NodeMouseClick);
            // 
            // tlpRight
            // 
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.tlpRightTop, 0, 0);
            this.tlpRight.Controls.Add(this.lvSong, 0, 1);
            this.tlpRight.Dock = DockStyle.Fill;
            this.tlpRight.Margin = new Padding(0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // tlpRightTop
            // 
            this.tlpRightTop.BackgroundImage = global::Media.Properties.Resources.btn_bg1;
            this.tlpRightTop.BackgroundImageLayout = ImageLayout.Stretch;
            this.tlpRightTop.ColumnCount = 6;
            this.tlpRightTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpRightTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            this.tlpRightTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tlpRightTop.Controls.Add(this.btnRefresh, 0, 0);
            this.tlpRightTop.Controls.Add(this.btnPlay, 1, 0);
            this.tlpRightTop.Controls.Add(this.btnSync, 2, 0);
            this.tlpRightTop.Controls.Add(this.lpLoadSong, 4, 0);
            this.tlpRightTop.Controls.Add(this.lblLoadNum, 5, 0);
            this.tlpRightTop.Dock = DockStyle.Fill;
            this.tlpRightTop.Margin = new Padding(0);
            this.tlpRightTop.Name = "tlpRightTop";
            this.tlpRightTop.RowCount = 1;
            this.tlpRightTop.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            foreach (Button button in new Button[] { this.btnRefresh, this.btnPlay, this.btnSync })
            {
                button.BackgroundImage = global::Media.Properties.Resources.Button_bg;
                button.BackgroundImageLayout = ImageLayout.Stretch;
            }
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            this.btnSync.Click += new EventHandler(this.btnSync_Click);
            // 
            // lpLoadSong
            // 
            this.lpLoadSong.BackColor = Color.Transparent;
            this.lpLoadSong.BaseColor = Color.White;
            this.lpLoadSong.Dock = DockStyle.Fill;
            this.lpLoadSong.Name = "lpLoadSong";
            this.lpLoadSong.RingThickness = 1;
            this.lpLoadSong.RotationSpeed = 10;
            this.lpLoadSong.SpokeNumber = 40;
            this.lpLoadSong.SpokeThickness = 2;
            // 
            // lblLoadNum
            // 
            this.lblLoadNum.BackColor = Color.Transparent;
            this.lblLoadNum.Dock = DockStyle.Fill;
            this.lblLoadNum.ForeColor = Color.White;
            this.lblLoadNum.Name = "lblLoadNum";
            this.lblLoadNum.Text = "0";
            this.lblLoadNum.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lvSong
            // 
            this.lvSong.BorderStyle = BorderStyle.None;
            this.lvSong.Columns.Add("Title", 220);
            this.lvSong.Columns.Add("Artist", 140);
            this.lvSong.Columns.Add("Album", 140);
            this.lvSong.Columns.Add("Duration", 80);
            this.lvSong.Columns.Add("Size", 80);
            this.lvSong.Dock = DockStyle.Fill;
            this.lvSong.FullRowSelect = true;
            this.lvSong.HideSelection = false;
            this.lvSong.Margin = new Padding(0);
            this.lvSong.Name = "lvSong";
            this.lvSong.View = View.Details;
            this.lvSong.ColumnClick += new ColumnClickEventHandler(this.lvSong_ColumnClick);
            this.lvSong.MouseDoubleClick += new MouseEventHandler(this.lvSong_MouseDoubleClick);
            // 
            // bgwRefresh
            // 
            this.bgwRefresh.DoWork += new DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            // 
            // UCSong
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.tlpBack);
            this.Margin = new Padding(0);
            this.Name = "UCSong";
            this.Size = new Size(965, 556);
            this.Load += new EventHandler(this.UCSong_Load);
            this.tlpRightTop.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpLibTop.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpBack.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tlpBack;
        private TableLayoutPanel tlpLeft;
        private TableLayoutPanel tlpLibTop;
        private Button btnLib;
        private TreeView tvLocal;
        private Button btnDevice;
        private TreeView tvDevice;
        private Button btnRing;
        private TableLayoutPanel tlpRight;
        private TableLayoutPanel tlpRightTop;
        private Button btnRefresh;
        private Button btnPlay;
        private Button btnSync;
        private CSharpWin.LoadingProgress lpLoadSong;
        private Label lblLoadNum;
        private IListView.IListView lvSong;
        private BackgroundWorker bgwRefresh;

        #endregion
    }
}
