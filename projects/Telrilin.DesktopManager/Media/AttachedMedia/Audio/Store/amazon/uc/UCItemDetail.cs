/*
 * Shows one store track or album in a user control: header labels, a buy button, a cover picture
 * and a grid of tracks. Each constructor fills the header, then starts background workers: one
 * fetches the cover when no icon is cached, and one looks up the album by its ASIN. When the
 * lookup returns, track mode shows the album name and a button that switches to album mode, while
 * album mode fills the grid with the album's tracks. The control's Tag and the isTrack flag say
 * which object is current, and clicks go out through the public events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Telrilin.DesktopManager.Framework.Service;
using Amazon.Infrastructure.Themes;

namespace Media.AttachedMedia.Audio.Store.amazon.uc
{
    public class UCItemDetail : UserControl
    {
        private IContainer components = null;
        private TableLayoutPanel tlpBack;
        private DataGridView dgvTracks;
        private TableLayoutPanel tlpTop;
        private TableLayoutPanel tlpDetail;
        private Label lblTitle;
        private Label lblArtist;
        private Label lblReleaseDate;
        private Label lblCopyright;
        private Button btnBuy;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewButtonColumn dataGridViewButtonColumn1;
        private PictureBox pbIcon;
        /// <summary>
        /// Fetches the cover image off the UI thread.
        /// </summary>
        private BackgroundWorker bgwLoadImage;
        private DataGridViewImageColumn Play;
        private DataGridViewTextBoxColumn Title;
        private DataGridViewTextBoxColumn Artist;
        private DataGridViewTextBoxColumn Duration;
        private DataGridViewButtonColumn Buy;
        /// <summary>
        /// Looks up an album by ASIN. The result adds the album link in track mode or fills the
        /// grid in album mode.
        /// </summary>
        private BackgroundWorker bgwLoadTrackList;
        private Panel plData;
        private CSharpWin.LoadingProgress lpLoad;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private FlowLayoutPanel flpAlbum;
        private Button btnDetail;
        private TableLayoutPanel tlpBackHome;
        private Button btnBack;
        private Button btnMain;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 160-pixel top row with the back and home buttons, the cover and the detail
        /// labels, then a 2-pixel gap, then the grid filling the rest. Grid columns are added as
        /// Play, Title, Artist, Duration, Buy, and the cell click handler depends on that order:
        /// column 0 plays and the last column buys.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.tlpBack = new TableLayoutPanel();
            this.tlpTop = new TableLayoutPanel();
            this.tlpBackHome = new TableLayoutPanel();
            this.btnBack = new Button();
            this.btnMain = new Button();
            this.tlpDetail = new TableLayoutPanel();
            this.lblTitle = new Label();
            this.lblArtist = new Label();
            this.lblReleaseDate = new Label();
            this.btnBuy = new Button();
            this.flpAlbum = new FlowLayoutPanel();
            this.lblCopyright = new Label();
            this.btnDetail = new Button();
            this.pbIcon = new PictureBox();
            this.plData = new Panel();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.dgvTracks = new DataGridView();
            this.bgwLoadImage = new BackgroundWorker();
            this.bgwLoadTrackList = new BackgroundWorker();
            this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new DataGridViewButtonColumn();
            this.Play = new DataGridViewImageColumn();
            this.Title = new DataGridViewTextBoxColumn();
            this.Artist = new DataGridViewTextBoxColumn();
            this.Duration = new DataGridViewTextBoxColumn();
            this.Buy = new DataGridViewButtonColumn();
            this.tlpBack.SuspendLayout();
            this.tlpTop.SuspendLayout();
            this.tlpBackHome.SuspendLayout();
            this.tlpDetail.SuspendLayout();
            this.flpAlbum.SuspendLayout();
            ((ISupportInitialize)(this.pbIcon)).BeginInit();
            this.plData.SuspendLayout();
            ((ISupportInitialize)(this.dgvTracks)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
            this.tlpBack.ColumnCount = 1;
            this.tlpBack.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBack.Controls.Add(this.tlpTop, 0, 0);
            this.tlpBack.Controls.Add(this.plData, 0, 2);
            this.tlpBack.Dock = DockStyle.Fill;
            this.tlpBack.Location = new Point(0, 0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 3;
            this.tlpBack.RowStyles.Add(new RowStyle(SizeType.Absolute, 160F));
            this.tlpBack.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
            this.tlpBack.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpBack.Size = new Size(813, 530);
            this.tlpBack.TabIndex = 0;
            // 
            // tlpTop
            // 
            this.tlpTop.ColumnCount = 4;
            this.tlpTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 79F));
            this.tlpTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tlpTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tlpTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpTop.Controls.Add(this.tlpBackHome, 0, 0);
            this.tlpTop.Controls.Add(this.tlpDetail, 3, 0);
            this.tlpTop.Controls.Add(this.pbIcon, 1, 0);
            this.tlpTop.Dock = DockStyle.Fill;
            this.tlpTop.Location = new Point(0, 0);
            this.tlpTop.Margin = new Padding(0, 0, 60, 0);
            this.tlpTop.Name = "tlpTop";
            this.tlpTop.RowCount = 1;
            this.tlpTop.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpTop.Size = new Size(753, 160);
            this.tlpTop.TabIndex = 1;
            // 
            // tlpBackHome
            // 
            this.tlpBackHome.BackgroundImage = global::Media.Properties.Resources.btn_bg1;
            this.tlpBackHome.BackgroundImageLayout = ImageLayout.Center;
            this.tlpBackHome.ColumnCount = 2;
            this.tlpBackHome.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpBackHome.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpBackHome.Controls.Add(this.btnBack, 0, 0);
            this.tlpBackHome.Controls.Add(this.btnMain, 1, 0);
            this.tlpBackHome.Location = new Point(3, 3);
            this.tlpBackHome.Name = "tlpBackHome";
            this.tlpBackHome.RowCount = 1;
            this.tlpBackHome.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpBackHome.Size = new Size(68, 25);
            this.tlpBackHome.TabIndex = 51;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = Color.Transparent;
            this.btnBack.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnBack.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Image = global::Media.Properties.Resources.btn2;
            this.btnBack.Location = new Point(0, 0);
            this.btnBack.Margin = new Padding(0);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(34, 25);
            this.btnBack.TabIndex = 20;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnMain
            // 
            this.btnMain.BackColor = Color.Transparent;
            this.btnMain.Dock = DockStyle.Fill;
            this.btnMain.FlatAppearance.BorderSize = 0;
            this.btnMain.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnMain.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnMain.FlatStyle = FlatStyle.Flat;
            this.btnMain.Image = global::Media.Properties.Resources.btn1;
            this.btnMain.Location = new Point(34, 0);
            this.btnMain.Margin = new Padding(0);
            this.btnMain.Name = "btnMain";
            this.btnMain.Size = new Size(34, 25);
            this.btnMain.TabIndex = 0;
            this.btnMain.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnMain.UseVisualStyleBackColor = false;
            this.btnMain.Click += new EventHandler(this.btnMain_Click);
            // 
            // tlpDetail
            // 
            this.tlpDetail.ColumnCount = 1;
            this.tlpDetail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpDetail.Controls.Add(this.lblTitle, 0, 0);
            this.tlpDetail.Controls.Add(this.lblArtist, 0, 1);
            this.tlpDetail.Controls.Add(this.lblReleaseDate, 0, 3);
            this.tlpDetail.Controls.Add(this.btnBuy, 0, 2);
            this.tlpDetail.Controls.Add(this.flpAlbum, 0, 4);
            this.tlpDetail.Dock = DockStyle.Fill;
            this.tlpDetail.Location = new Point(259, 0);
            this.tlpDetail.Margin = new Padding(0);
            this.tlpDetail.Name = "tlpDetail";
            this.tlpDetail.RowCount = 5;
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpDetail.Size = new Size(494, 160);
            this.tlpDetail.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(488, 36);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblArtist
            // 
            this.lblArtist.AutoSize = true;
            this.lblArtist.Cursor = Cursors.Default;
            this.lblArtist.Dock = DockStyle.Left;
            this.lblArtist.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblArtist.Location = new Point(3, 36);
            this.lblArtist.Name = "lblArtist";
            this.lblArtist.Size = new Size(0, 27);
            this.lblArtist.TabIndex = 1;
            this.lblArtist.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblReleaseDate
            // 
            this.lblReleaseDate.AutoSize = true;
            this.lblReleaseDate.Dock = DockStyle.Fill;
            this.lblReleaseDate.Location = new Point(3, 96);
            this.lblReleaseDate.Name = "lblReleaseDate";
            this.lblReleaseDate.Size = new Size(488, 24);
            this.lblReleaseDate.TabIndex = 2;
            this.lblReleaseDate.Text = "Release Date: ";
            this.lblReleaseDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnBuy
            // 
            this.btnBuy.Dock = DockStyle.Left;
            this.btnBuy.Location = new Point(3, 66);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new Size(95, 27);
            this.btnBuy.TabIndex = 4;
            this.btnBuy.Text = "Buy for $18.99";
            this.btnBuy.UseVisualStyleBackColor = true;
            this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
            // 
            // flpAlbum
            // 
            this.flpAlbum.Controls.Add(this.lblCopyright);
            this.flpAlbum.Controls.Add(this.btnDetail);
            this.flpAlbum.Dock = DockStyle.Fill;
            this.flpAlbum.Location = new Point(0, 120);
            this.flpAlbum.Margin = new Padding(0);
            this.flpAlbum.Name = "flpAlbum";
            this.flpAlbum.Size = new Size(494, 40);
            this.flpAlbum.TabIndex = 5;
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Dock = DockStyle.Left;
            this.lblCopyright.Location = new Point(3, 0);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(51, 30);
            this.lblCopyright.TabIndex = 3;
            this.lblCopyright.Text = "Copyright";
            this.lblCopyright.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnDetail
            // 
            this.btnDetail.Location = new Point(60, 3);
            this.btnDetail.Margin = new Padding(3, 3, 3, 0);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new Size(75, 27);
            this.btnDetail.TabIndex = 4;
            this.btnDetail.Text = "View Details";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Visible = false;
            this.btnDetail.Click += new EventHandler(this.btnDetail_Click);
            // 
            // pbIcon
            // 
            this.pbIcon.BackgroundImageLayout = ImageLayout.Zoom;
            this.pbIcon.Dock = DockStyle.Fill;
            this.pbIcon.Location = new Point(79, 0);
            this.pbIcon.Margin = new Padding(0);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new Size(150, 160);
            this.pbIcon.TabIndex = 2;
            this.pbIcon.TabStop = false;
            // 
            // plData
            // 
            this.plData.Controls.Add(this.lpLoad);
            this.plData.Controls.Add(this.dgvTracks);
            this.plData.Dock = DockStyle.Fill;
            this.plData.Location = new Point(0, 162);
            this.plData.Margin = new Padding(0);
            this.plData.Name = "plData";
            this.plData.Size = new Size(813, 368);
            this.plData.TabIndex = 2;
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = Color.White;
            this.lpLoad.BaseColor = Color.DarkGreen;
            this.lpLoad.ForeColor = Color.Transparent;
            this.lpLoad.Location = new Point(1, 2);
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new Size(36, 22);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 49;
            this.lpLoad.Text = "loadingProgress2";
            this.lpLoad.Visible = false;
            // 
            // dgvTracks
            // 
            this.dgvTracks.AllowUserToAddRows = false;
            this.dgvTracks.AllowUserToDeleteRows = false;
            this.dgvTracks.AllowUserToResizeColumns = false;
            this.dgvTracks.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dgvTracks.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTracks.BackgroundColor = Color.White;
            this.dgvTracks.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgvTracks.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTracks.ColumnHeadersHeight = 26;
            this.dgvTracks.Columns.AddRange(new DataGridViewColumn[] {
            this.Play,
            this.Title,
            this.Artist,
            this.Duration,
            this.Buy});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dgvTracks.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTracks.Dock = DockStyle.Fill;
            this.dgvTracks.GridColor = Color.Gainsboro;
            this.dgvTracks.Location = new Point(0, 0);
            this.dgvTracks.Name = "dgvTracks";
            this.dgvTracks.RowHeadersVisible = false;
            this.dgvTracks.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvTracks.RowTemplate.Height = 26;
            this.dgvTracks.Size = new Size(813, 368);
            this.dgvTracks.TabIndex = 0;
            this.dgvTracks.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgvTracks_CellMouseClick);
            // 
            // bgwLoadImage
            // 
            this.bgwLoadImage.DoWork += new DoWorkEventHandler(this.bgwLoadImage_DoWork);
            this.bgwLoadImage.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwLoadImage_RunWorkerCompleted);
            // 
            // bgwLoadTrackList
            // 
            this.bgwLoadTrackList.WorkerSupportsCancellation = true;
            this.bgwLoadTrackList.DoWork += new DoWorkEventHandler(this.bgwLoadTrackList_DoWork);
            this.bgwLoadTrackList.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwLoadTrackList_RunWorkerCompleted);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.FillWeight = 35F;
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = global::Media.Properties.Resources.play_icon;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Width = 35;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Title";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 160F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Artist";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 160;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 160F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Duration";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 160;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.HeaderText = "Buy";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            // 
            // Play
            // 
            this.Play.FillWeight = 35F;
            this.Play.HeaderText = "";
            this.Play.Image = global::Media.Properties.Resources.play_icon;
            this.Play.Name = "Play";
            this.Play.Width = 35;
            // 
            // Title
            // 
            this.Title.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Title.HeaderText = "Title";
            this.Title.Name = "Title";
            // 
            // Artist
            // 
            this.Artist.FillWeight = 160F;
            this.Artist.HeaderText = "Artist";
            this.Artist.Name = "Artist";
            this.Artist.Width = 160;
            // 
            // Duration
            // 
            this.Duration.FillWeight = 160F;
            this.Duration.HeaderText = "Duration";
            this.Duration.Name = "Duration";
            this.Duration.Width = 160;
            // 
            // Buy
            // 
            this.Buy.HeaderText = "Buy";
            this.Buy.Name = "Buy";
            // 
            // UCItemDetail
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
            this.Controls.Add(this.tlpBack);
            this.ForeColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "UCItemDetail";
            this.Size = new Size(813, 530);
            this.tlpBack.ResumeLayout(false);
            this.tlpTop.ResumeLayout(false);
            this.tlpBackHome.ResumeLayout(false);
            this.tlpDetail.ResumeLayout(false);
            this.tlpDetail.PerformLayout();
            this.flpAlbum.ResumeLayout(false);
            this.flpAlbum.PerformLayout();
            ((ISupportInitialize)(this.pbIcon)).EndInit();
            this.plData.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvTracks)).EndInit();
            this.ResumeLayout(false);
        }

        public UCItemDetail(ThemeManager.Track track)
        {
            InitializeComponent();
            LoadTrack(track);
            isTrack = true;
        }

        public UCItemDetail(ThemeManager.Album album)
        {
            InitializeComponent();
            LoadAlbum(album);
            isTrack = false;
        }

        /// <summary>
        /// Puts the track into a single grid row and into the row Tag, where play and buy clicks
        /// find it. Also puts it into the control Tag for the buy button.
        /// </summary>
        private void LoadTrack(ThemeManager.Track track)
        {
            lblTitle.Text = track.Title;
            lblArtist.Text = track.Creator;
            if (!track.IsFree)
            {
                btnBuy.Text = "Buy for " + track.Price;
            }
            else
            {
                btnBuy.Text = "Free";
            }
            // A cached icon is shown at once; otherwise the cover is fetched in the background
            // from the image Uri.
            if (track.Icon == null)
            {
                LoadImage(track.Image);
            }
            else
            {
                this.pbIcon.BackgroundImage = track.Icon;
            }
            btnDetail.Visible = false;
            lblCopyright.Visible = false;
            // If a lookup is already running, none is started, so the album link may not appear.
            if (!bgwLoadTrackList.IsBusy)
            {
                this.UseWaitCursor = true;
                bgwLoadTrackList.RunWorkerAsync(track.AlbumASIN);
            }
            lblReleaseDate.Text = "Release Date:  " + track.ReleaseDate.ToString("M/d/yyyy");
            dgvTracks.Rows.Clear();
            int row = dgvTracks.Rows.Add();
            dgvTracks.Rows[row].Cells["Title"].Value = track.Title;
            dgvTracks.Rows[row].Cells["Artist"].Value = track.Creator;
            long temp= (long)track.Duration;
            dgvTracks.Rows[row].Cells["Duration"].Value = AudioService.DurationToString(temp);
            dgvTracks.Rows[row].Cells["Buy"].Value = "Buy for " + track.Price;
            dgvTracks.Rows[row].Tag = track;
            this.Tag = track;
        }

        /// <summary>
        /// The grid is filled only when the lookup completes, and it uses the looked-up album
        /// rather than this object's TrackList.
        /// </summary>
        private void LoadAlbum(ThemeManager.Album album)
        {
            lblTitle.Text = album.Title;
            lblArtist.Text = album.Creator;
            if (!album.IsFree)
            {
                btnBuy.Text = "Buy for " + album.Price;
            }
            else
            {
                btnBuy.Text = "Free";
            }
            if (album.Icon == null)
            {
                LoadImage(album.Image);
            }
            else
            {
                this.pbIcon.BackgroundImage = album.Icon;
            }
            btnDetail.Visible = false;
            lblReleaseDate.Text = "Release Date:  " + album.ReleaseDate.ToString("M/d/yyyy");
            lblCopyright.Visible = true;
            lblCopyright.Text = "Copyright @ " + album.Copyright;
            this.Tag = album;
            // Returns early only when this album has no tracks yet and a lookup is already
            // running. In every other case the spinner and wait cursor go on and a lookup by the
            // album's ASIN starts.
            if ((album.TrackList == null || album.TrackList.Count == 0))
            {
                if (bgwLoadTrackList.IsBusy) return;
            }
            lpLoad.Visible = true;
            lpLoad.Start();
            this.UseWaitCursor = true;
            bgwLoadTrackList.RunWorkerAsync(album.ASIN);
        }

        private void LoadImage(Uri imageUri)
        {
            // A request made while a fetch is running is dropped, not queued.
            if (bgwLoadImage.IsBusy) return;
            bgwLoadImage.RunWorkerAsync(imageUri);
        }

        private void bgwLoadImage_DoWork(object sender, DoWorkEventArgs e)
        {
            // Swallowing failures leaves Result null and Error unset, so reading e.Result in the
            // completion handler does not rethrow.
            try
            {
                Uri imageUri = (Uri)e.Argument;
                Image image = ThemeUtil.GetThemeImage(imageUri);
                e.Result = image;
            }
            catch
            {

            }
        }

        private void bgwLoadImage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Null means the fetch failed or returned nothing, so the current cover is kept.
            if (e.Result == null) return;
            pbIcon.BackgroundImage = (Image)e.Result;
        }

        public delegate void PlayHander(Uri musicUri, string title);
        public event PlayHander Play_Music_Click;
        private void dgvTracks_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks have RowIndex -1.
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 0)
            {
                ThemeManager.Track track =
                    (ThemeManager.Track)dgvTracks.Rows[e.RowIndex].Tag;
                Uri url = ThemeUtil.Play(track.ASIN);
                Play_Music_Click(url, track.Title);
            }
            else if (e.ColumnIndex == dgvTracks.ColumnCount - 1)
            {
                // Always reports isTrack true, since every grid row holds a Track.
                Buy_Music_Click(true, dgvTracks.Rows[e.RowIndex].Tag);
            }
        }

        private void bgwLoadTrackList_DoWork(object sender, DoWorkEventArgs e)
        {
            // Failures are swallowed so Result stays null, which the completion handler treats as
            // no album.
            try
            {
                string asin = (string)e.Argument;
                ThemeManager.Album album = ThemeManager.LookupAlbum(asin, ThemeManager.AssociateTag);
                e.Result = album;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs on the UI thread. Track mode keeps the album in btnDetail.Tag for the detail
        /// button. Album mode numbers the tracks from 1, so the first row reads "1. " plus its
        /// title.
        /// </summary>
        private void bgwLoadTrackList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null)
            {
                this.UseWaitCursor = false;
                return;
            }
            try
            {
                ThemeManager.Album album = (ThemeManager.Album)e.Result;
                if (isTrack)
                {
                    this.lblCopyright.Visible = true;
                    this.lblCopyright.Text = "Album: " + album.Title;
                    this.btnDetail.Tag = album;
                    this.btnDetail.Visible = true;
                }
                else
                {
                    IList<ThemeManager.Track> tkColl = album.TrackList;
                    if (tkColl == null) return;
                    dgvTracks.Rows.Clear();
                    for (int i = 0; i < tkColl.Count; i++)
                    {
                        int row = dgvTracks.Rows.Add();
                        ThemeManager.Track track = tkColl[i];
                        int index = i + 1;
                        dgvTracks.Rows[row].Cells["Title"].Value = index.ToString() + ". " + track.Title;
                        dgvTracks.Rows[row].Cells["Artist"].Value = track.Creator;
                        dgvTracks.Rows[row].Cells["Duration"].Value = AudioService.DurationToString((long)track.Duration);
                        dgvTracks.Rows[row].Cells["Buy"].Value = "Buy for " + track.Price;
                        dgvTracks.Rows[row].Tag = track;
                    }
                    // From now on, buy and artist clicks use the looked-up album.
                    this.Tag = album;
                }
            }
            catch
            {
            }
            // Runs after both branches, including when filling the grid threw.
            lpLoad.Stop();
            lpLoad.Visible = false;
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Starts true; the album constructor and the detail button set it to false. The completion
        /// handler, the buy button and the artist click use it to tell what Tag holds.
        /// </summary>
        private bool isTrack = true;
        public delegate void BuyHander(bool isTrack, object obj);
        public event BuyHander Buy_Music_Click;
        private void btnBuy_Click(object sender, EventArgs e)
        {
            // Tag holds the Track in track mode and the Album in album mode, replaced by the
            // looked-up Album once its track list has loaded, so the handler receives whichever
            // object is current.
            Buy_Music_Click(isTrack, this.Tag);
        }

        /// <summary>
        /// The back button passes true and the home button passes false.
        /// </summary>
        public delegate void BackHander(bool isOnlyBack);
        public event BackHander Back_Click;
        private void btnBack_Click(object sender, EventArgs e)
        {
            Back_Click(true);
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            // isTrack turns false only after LoadAlbum returns. The new lookup's completion is
            // posted back to the UI thread, so it runs after this handler and already sees album
            // mode.
            LoadAlbum((ThemeManager.Album)btnDetail.Tag);
            isTrack = false;
        }

        public delegate void ArtistHander(ThemeManager.Artist artist);
        public event ArtistHander Find_Artist_Click;
        private void lblArtist_Click(object sender, EventArgs e)
        {
            // isTrack picks the cast on Tag, so the flag and Tag must agree.
            ThemeManager.Artist artist = new ThemeManager.Artist();
            if (isTrack)
            {
                artist.ASIN = ((ThemeManager.Track)this.Tag).ArtistASIN;
                artist.Name = ((ThemeManager.Track)this.Tag).Creator;
            }
            else
            {
                artist.ASIN = ((ThemeManager.Album)this.Tag).ArtistASIN;
                artist.Name = ((ThemeManager.Album)this.Tag).Creator;
            }
            Find_Artist_Click(artist);
        }

        private void btnMain_Click(object sender, EventArgs e)
        {
            Back_Click(false);
        }
    }
}
