namespace Telrilin.DesktopManager.Core
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpHome = new System.Windows.Forms.TabPage();
            this.tlpHomeBack = new System.Windows.Forms.TableLayoutPanel();
            this.ucMain = new UCMain();
            this.tpApp = new System.Windows.Forms.TabPage();
            this.ucApp = new Telrilin.DesktopManager.Apps.UCApplication();
            this.tpFile = new System.Windows.Forms.TabPage();
            this.ucFile = new Telrilin.DesktopManager.Files.UCFile();
            this.tpMedia = new System.Windows.Forms.TabPage();
            this.ucVideo1 = new Telrilin.DesktopManager.Media.UCVideo();
            this.tpContact = new System.Windows.Forms.TabPage();
            this.ucContact1 = new Telrilin.DesktopManager.Contacts.UCContact();
            this.tpMessage = new System.Windows.Forms.TabPage();
            this.ucMessage1 = new Telrilin.DesktopManager.Message.UCMessage();
            this.tpCallHistory = new System.Windows.Forms.TabPage();
            this.ucCallLog1 = new Telrilin.DesktopManager.CallHistory.UCCallLog();
            this.tpMusic = new System.Windows.Forms.TabPage();
            this.tlpMusic = new System.Windows.Forms.TableLayoutPanel();
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.mpMusicPlayer = new Telrilin.AudioPlayer.MusicPlayer();
            this.pbCorner = new System.Windows.Forms.PictureBox();
            this.ucSong1 = new Telrilin.DesktopManager.Media.UCSong();
            this.tpPhoto = new System.Windows.Forms.TabPage();
            this.ucPhoto1 = new Telrilin.DesktopManager.Media.UCPhoto();
            this.tpWelcome = new System.Windows.Forms.TabPage();
            this.ucWelcome1 = new Telrilin.DesktopManager.Framework.DeviceManager.UCWelcome();
            this.tpShareSync = new System.Windows.Forms.TabPage();
            this.ucShareSync1 = new Telrilin.DesktopManager.Sync.UCShareSync();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.mainIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayIconMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOpenOrHidden = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTool = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.ddddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiApkInstaller = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPreference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.bgwReceive = new System.ComponentModel.BackgroundWorker();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bgwInstall = new System.ComponentModel.BackgroundWorker();
            this.bgwAuto = new System.ComponentModel.BackgroundWorker();
            this.bgwScanMusic = new System.ComponentModel.BackgroundWorker();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.bgwRemoveDevice = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadDevices = new System.ComponentModel.BackgroundWorker();
            this.btnWelcome = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.imageBtnSearch = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnFile = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnImage = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnMuisic = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnApp = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnCallHistory = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnContacts = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnMessage = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.imageBtnClose = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnVideo = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.btnHome = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.imageBtnMax = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.imageBtnMin = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.imageBtnHelp = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.deviceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bgwVersion = new System.ComponentModel.BackgroundWorker();
            this.ibbraraRex = new Telrilin.DesktopManager.Framework.Util.ImageButton();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.bgwDoActivation = new System.ComponentModel.BackgroundWorker();
            this.bgwSendMsg = new System.ComponentModel.BackgroundWorker();
            this.bgwArriveDevice = new System.ComponentModel.BackgroundWorker();
            this.tcMain.SuspendLayout();
            this.tpHome.SuspendLayout();
            this.tlpHomeBack.SuspendLayout();
            this.tpApp.SuspendLayout();
            this.tpFile.SuspendLayout();
            this.tpMedia.SuspendLayout();
            this.tpContact.SuspendLayout();
            this.tpMessage.SuspendLayout();
            this.tpCallHistory.SuspendLayout();
            this.tpMusic.SuspendLayout();
            this.tlpMusic.SuspendLayout();
            this.tlpBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).BeginInit();
            this.tpPhoto.SuspendLayout();
            this.tpWelcome.SuspendLayout();
            this.tpShareSync.SuspendLayout();
            this.trayIconMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnWelcome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMuisic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnApp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCallHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnContacts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ibbraraRex)).BeginInit();
            this.SuspendLayout();
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpHome);
            this.tcMain.Controls.Add(this.tpApp);
            this.tcMain.Controls.Add(this.tpFile);
            this.tcMain.Controls.Add(this.tpMedia);
            this.tcMain.Controls.Add(this.tpContact);
            this.tcMain.Controls.Add(this.tpMessage);
            this.tcMain.Controls.Add(this.tpCallHistory);
            this.tcMain.Controls.Add(this.tpMusic);
            this.tcMain.Controls.Add(this.tpPhoto);
            this.tcMain.Controls.Add(this.tpWelcome);
            this.tcMain.Controls.Add(this.tpShareSync);
            this.tcMain.Location = new System.Drawing.Point(7, 86);
            this.tcMain.Margin = new System.Windows.Forms.Padding(0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(971, 504);
            this.tcMain.TabIndex = 4;
            // 
            // tpHome
            // 
            this.tpHome.BackColor = System.Drawing.Color.FromArgb(245, 246, 246);
            this.tpHome.Controls.Add(this.tlpHomeBack);
            this.tpHome.Location = new System.Drawing.Point(4, 22);
            this.tpHome.Name = "tpHome";
            this.tpHome.Padding = new System.Windows.Forms.Padding(3);
            this.tpHome.Size = new System.Drawing.Size(963, 478);
            this.tpHome.TabIndex = 0;
            this.tpHome.Text = "Home";
            this.tpHome.UseVisualStyleBackColor = true;
            // 
            // tlpHomeBack
            // 
            this.tlpHomeBack.ColumnCount = 3;
            this.tlpHomeBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHomeBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 980F));
            this.tlpHomeBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpHomeBack.Controls.Add(this.ucMain, 1, 0);
            this.tlpHomeBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHomeBack.Location = new System.Drawing.Point(3, 3);
            this.tlpHomeBack.Name = "tlpHomeBack";
            this.tlpHomeBack.RowCount = 2;
            this.tlpHomeBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 530F));
            this.tlpHomeBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHomeBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpHomeBack.Size = new System.Drawing.Size(957, 472);
            this.tlpHomeBack.TabIndex = 0;
            // 
            // ucMain
            // 
            this.ucMain.BackColor = System.Drawing.Color.FromArgb(245, 246, 246);
            this.ucMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMain.Location = new System.Drawing.Point(-11, 0);
            this.ucMain.Margin = new System.Windows.Forms.Padding(0);
            this.ucMain.Name = "ucMain";
            this.ucMain.Size = new System.Drawing.Size(980, 530);
            this.ucMain.TabIndex = 0;
            // 
            // tpApp
            // 
            this.tpApp.Controls.Add(this.ucApp);
            this.tpApp.Location = new System.Drawing.Point(4, 22);
            this.tpApp.Margin = new System.Windows.Forms.Padding(0);
            this.tpApp.Name = "tpApp";
            this.tpApp.Size = new System.Drawing.Size(963, 478);
            this.tpApp.TabIndex = 1;
            this.tpApp.Text = "Apps";
            this.tpApp.UseVisualStyleBackColor = true;
            // 
            // ucApp
            // 
            this.ucApp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucApp.BackColor = System.Drawing.Color.FromArgb(245, 246, 246);
            this.ucApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucApp.Location = new System.Drawing.Point(0, 0);
            this.ucApp.Margin = new System.Windows.Forms.Padding(0);
            this.ucApp.Name = "ucApp";
            this.ucApp.Size = new System.Drawing.Size(963, 478);
            this.ucApp.TabIndex = 0;
            // 
            // tpFile
            // 
            this.tpFile.Controls.Add(this.ucFile);
            this.tpFile.Location = new System.Drawing.Point(4, 22);
            this.tpFile.Margin = new System.Windows.Forms.Padding(0);
            this.tpFile.Name = "tpFile";
            this.tpFile.Size = new System.Drawing.Size(963, 478);
            this.tpFile.TabIndex = 2;
            this.tpFile.Text = "Files";
            this.tpFile.UseVisualStyleBackColor = true;
            // 
            // ucFile
            // 
            this.ucFile.BackColor = System.Drawing.Color.FromArgb(245, 246, 246);
            this.ucFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFile.Location = new System.Drawing.Point(0, 0);
            this.ucFile.Name = "ucFile";
            this.ucFile.Size = new System.Drawing.Size(963, 478);
            this.ucFile.TabIndex = 0;
            // 
            // tpMedia
            // 
            this.tpMedia.Controls.Add(this.ucVideo1);
            this.tpMedia.Location = new System.Drawing.Point(4, 22);
            this.tpMedia.Margin = new System.Windows.Forms.Padding(0);
            this.tpMedia.Name = "tpMedia";
            this.tpMedia.Size = new System.Drawing.Size(963, 478);
            this.tpMedia.TabIndex = 3;
            this.tpMedia.Text = "Video";
            this.tpMedia.UseVisualStyleBackColor = true;
            // 
            // ucVideo1
            // 
            this.ucVideo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucVideo1.Location = new System.Drawing.Point(0, 0);
            this.ucVideo1.Margin = new System.Windows.Forms.Padding(0);
            this.ucVideo1.Name = "ucVideo1";
            this.ucVideo1.Size = new System.Drawing.Size(963, 478);
            this.ucVideo1.TabIndex = 0;
            // 
            // tpContact
            // 
            this.tpContact.Controls.Add(this.ucContact1);
            this.tpContact.Location = new System.Drawing.Point(4, 22);
            this.tpContact.Margin = new System.Windows.Forms.Padding(0);
            this.tpContact.Name = "tpContact";
            this.tpContact.Size = new System.Drawing.Size(963, 478);
            this.tpContact.TabIndex = 4;
            this.tpContact.Text = "Contacts";
            this.tpContact.UseVisualStyleBackColor = true;
            // 
            // ucContact1
            // 
            this.ucContact1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.ucContact1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucContact1.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.ucContact1.Location = new System.Drawing.Point(0, 0);
            this.ucContact1.Margin = new System.Windows.Forms.Padding(0);
            this.ucContact1.Name = "ucContact1";
            this.ucContact1.Size = new System.Drawing.Size(963, 478);
            this.ucContact1.TabIndex = 0;
            this.ucContact1.OpenSendMessageWindow += new Telrilin.DesktopManager.Contacts.UCContact.OpenSendMessage(this.form_OpenSendMessageWindow);
            // 
            // tpMessage
            // 
            this.tpMessage.Controls.Add(this.ucMessage1);
            this.tpMessage.Location = new System.Drawing.Point(4, 22);
            this.tpMessage.Margin = new System.Windows.Forms.Padding(0);
            this.tpMessage.Name = "tpMessage";
            this.tpMessage.Size = new System.Drawing.Size(963, 478);
            this.tpMessage.TabIndex = 5;
            this.tpMessage.Text = "SMS";
            this.tpMessage.UseVisualStyleBackColor = true;
            // 
            // ucMessage1
            // 
            this.ucMessage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMessage1.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.ucMessage1.Location = new System.Drawing.Point(0, 0);
            this.ucMessage1.Margin = new System.Windows.Forms.Padding(0);
            this.ucMessage1.Name = "ucMessage1";
            this.ucMessage1.Size = new System.Drawing.Size(963, 478);
            this.ucMessage1.TabIndex = 0;
            this.ucMessage1.OpenSendMessageWindow += new Telrilin.DesktopManager.Message.UCMessage.OpenSendMessage(this.form_OpenSendMessageWindow);
            // 
            // tpCallHistory
            // 
            this.tpCallHistory.Controls.Add(this.ucCallLog1);
            this.tpCallHistory.Location = new System.Drawing.Point(4, 22);
            this.tpCallHistory.Margin = new System.Windows.Forms.Padding(0);
            this.tpCallHistory.Name = "tpCallHistory";
            this.tpCallHistory.Size = new System.Drawing.Size(963, 478);
            this.tpCallHistory.TabIndex = 6;
            this.tpCallHistory.Text = "Call History";
            this.tpCallHistory.UseVisualStyleBackColor = true;
            // 
            // ucCallLog1
            // 
            this.ucCallLog1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucCallLog1.Location = new System.Drawing.Point(0, 0);
            this.ucCallLog1.Margin = new System.Windows.Forms.Padding(0);
            this.ucCallLog1.Name = "ucCallLog1";
            this.ucCallLog1.Size = new System.Drawing.Size(963, 478);
            this.ucCallLog1.TabIndex = 0;
            this.ucCallLog1.OpenSendMessageWindow += new Telrilin.DesktopManager.CallHistory.UCCallLog.OpenSendMessage(this.form_OpenSendMessageWindow);
            // 
            // tpMusic
            // 
            this.tpMusic.Controls.Add(this.tlpMusic);
            this.tpMusic.Location = new System.Drawing.Point(4, 22);
            this.tpMusic.Margin = new System.Windows.Forms.Padding(0);
            this.tpMusic.Name = "tpMusic";
            this.tpMusic.Size = new System.Drawing.Size(963, 478);
            this.tpMusic.TabIndex = 7;
            this.tpMusic.Text = "Music";
            this.tpMusic.UseVisualStyleBackColor = true;
            // 
            // tlpMusic
            // 
            this.tlpMusic.ColumnCount = 1;
            this.tlpMusic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMusic.Controls.Add(this.tlpBottom, 0, 1);
            this.tlpMusic.Controls.Add(this.ucSong1, 0, 0);
            this.tlpMusic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMusic.Location = new System.Drawing.Point(0, 0);
            this.tlpMusic.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMusic.Name = "tlpMusic";
            this.tlpMusic.RowCount = 2;
            this.tlpMusic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMusic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpMusic.Size = new System.Drawing.Size(963, 478);
            this.tlpMusic.TabIndex = 0;
            // 
            // tlpBottom
            // 
            this.tlpBottom.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpBottom.ColumnCount = 3;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tlpBottom.Controls.Add(this.mpMusicPlayer, 1, 0);
            this.tlpBottom.Controls.Add(this.pbCorner, 2, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBottom.Location = new System.Drawing.Point(0, 433);
            this.tlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.Size = new System.Drawing.Size(963, 45);
            this.tlpBottom.TabIndex = 1;
            // 
            // mpMusicPlayer
            // 
            this.mpMusicPlayer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mpMusicPlayer.BackColor = System.Drawing.Color.Transparent;
            this.mpMusicPlayer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mpMusicPlayer.BackgroundImage")));
            this.mpMusicPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mpMusicPlayer.ForeColor = System.Drawing.Color.DimGray;
            this.mpMusicPlayer.Location = new System.Drawing.Point(220, 0);
            this.mpMusicPlayer.Margin = new System.Windows.Forms.Padding(0);
            this.mpMusicPlayer.Name = "mpMusicPlayer";
            this.mpMusicPlayer.Size = new System.Drawing.Size(735, 45);
            this.mpMusicPlayer.TabIndex = 0;
            // 
            // pbCorner
            // 
            this.pbCorner.BackgroundImage = global::Telrilin.DesktopManager.Core.Properties.Resources._7_bg;
            this.pbCorner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbCorner.Location = new System.Drawing.Point(955, 0);
            this.pbCorner.Margin = new System.Windows.Forms.Padding(0);
            this.pbCorner.Name = "pbCorner";
            this.pbCorner.Size = new System.Drawing.Size(8, 45);
            this.pbCorner.TabIndex = 1;
            this.pbCorner.TabStop = false;
            // 
            // ucSong1
            // 
            this.ucSong1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSong1.Location = new System.Drawing.Point(0, 0);
            this.ucSong1.Margin = new System.Windows.Forms.Padding(0);
            this.ucSong1.Name = "ucSong1";
            this.ucSong1.Size = new System.Drawing.Size(963, 433);
            this.ucSong1.TabIndex = 2;
            // 
            // tpPhoto
            // 
            this.tpPhoto.Controls.Add(this.ucPhoto1);
            this.tpPhoto.Location = new System.Drawing.Point(4, 22);
            this.tpPhoto.Margin = new System.Windows.Forms.Padding(0);
            this.tpPhoto.Name = "tpPhoto";
            this.tpPhoto.Size = new System.Drawing.Size(963, 478);
            this.tpPhoto.TabIndex = 8;
            this.tpPhoto.Text = "Photo";
            this.tpPhoto.UseVisualStyleBackColor = true;
            // 
            // ucPhoto1
            // 
            this.ucPhoto1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPhoto1.Location = new System.Drawing.Point(0, 0);
            this.ucPhoto1.Margin = new System.Windows.Forms.Padding(0);
            this.ucPhoto1.Name = "ucPhoto1";
            this.ucPhoto1.Size = new System.Drawing.Size(963, 478);
            this.ucPhoto1.TabIndex = 0;
            // 
            // tpWelcome
            // 
            this.tpWelcome.Controls.Add(this.ucWelcome1);
            this.tpWelcome.Location = new System.Drawing.Point(4, 22);
            this.tpWelcome.Name = "tpWelcome";
            this.tpWelcome.Padding = new System.Windows.Forms.Padding(3);
            this.tpWelcome.Size = new System.Drawing.Size(963, 478);
            this.tpWelcome.TabIndex = 11;
            this.tpWelcome.Text = "Welcome";
            this.tpWelcome.UseVisualStyleBackColor = true;
            // 
            // ucWelcome1
            // 
            this.ucWelcome1.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.ucWelcome1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucWelcome1.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ucWelcome1.Location = new System.Drawing.Point(3, 3);
            this.ucWelcome1.Margin = new System.Windows.Forms.Padding(0);
            this.ucWelcome1.Name = "ucWelcome1";
            this.ucWelcome1.Size = new System.Drawing.Size(957, 472);
            this.ucWelcome1.TabIndex = 2;
            // 
            // tpShareSync
            // 
            this.tpShareSync.Controls.Add(this.ucShareSync1);
            this.tpShareSync.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tpShareSync.Location = new System.Drawing.Point(4, 22);
            this.tpShareSync.Name = "tpShareSync";
            this.tpShareSync.Size = new System.Drawing.Size(963, 478);
            this.tpShareSync.TabIndex = 12;
            this.tpShareSync.Text = "braraRex";
            this.tpShareSync.UseVisualStyleBackColor = true;
            // 
            // ucShareSync1
            // 
            this.ucShareSync1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucShareSync1.Location = new System.Drawing.Point(0, 0);
            this.ucShareSync1.Name = "ucShareSync1";
            this.ucShareSync1.Size = new System.Drawing.Size(963, 478);
            this.ucShareSync1.TabIndex = 0;
            // 
            // txtSearch
            // 
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearch.Location = new System.Drawing.Point(814, 30);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(133, 20);
            this.txtSearch.TabIndex = 12;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // mainIcon
            // 
            this.mainIcon.ContextMenuStrip = this.trayIconMenu;
            this.mainIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("mainIcon.Icon")));
            this.mainIcon.Text = "Brinovan";
            this.mainIcon.Visible = true;
            // 
            // trayIconMenu
            // 
            this.trayIconMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenOrHidden,
            this.tsmiUpdate,
            this.toolStripSeparator4,
            this.tsmiTool,
            this.tsmiExportLog,
            this.toolStripSeparator2,
            this.tsmiDevices,
            this.tsmiTools,
            this.toolStripSeparator3,
            this.tsmiPreference,
            this.tsmiAbout,
            this.toolStripSeparator1,
            this.tsmiExit});
            this.trayIconMenu.Name = "trayIconMenu";
            this.trayIconMenu.ShowImageMargin = false;
            this.trayIconMenu.Size = new System.Drawing.Size(120, 226);
            // 
            // tsmiOpenOrHidden
            // 
            this.tsmiOpenOrHidden.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiOpenOrHidden.Name = "tsmiOpenOrHidden";
            this.tsmiOpenOrHidden.Size = new System.Drawing.Size(119, 22);
            this.tsmiOpenOrHidden.Text = "Hide";
            this.tsmiOpenOrHidden.Click += new System.EventHandler(this.toolStripMenuItemOpenOrHidden_Click);
            // 
            // tsmiUpdate
            // 
            this.tsmiUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.tsmiUpdate.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiUpdate.Name = "tsmiUpdate";
            this.tsmiUpdate.Size = new System.Drawing.Size(119, 22);
            this.tsmiUpdate.Text = "Check Update";
            this.tsmiUpdate.Click += new System.EventHandler(this.updateToolStripMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(116, 6);
            // 
            // tsmiTool
            // 
            this.tsmiTool.BackColor = System.Drawing.SystemColors.Control;
            this.tsmiTool.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiTool.Name = "tsmiTool";
            this.tsmiTool.Size = new System.Drawing.Size(119, 22);
            this.tsmiTool.Text = "Feedback";
            this.tsmiTool.Click += new System.EventHandler(this.toolStripMenuItemFeedback_Click);
            // 
            // tsmiExportLog
            // 
            this.tsmiExportLog.Name = "tsmiExportLog";
            this.tsmiExportLog.Size = new System.Drawing.Size(119, 22);
            this.tsmiExportLog.Text = "Export Log";
            this.tsmiExportLog.Click += new System.EventHandler(this.tsmiExportLog_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(116, 6);
            // 
            // tsmiDevices
            // 
            this.tsmiDevices.BackColor = System.Drawing.SystemColors.Control;
            this.tsmiDevices.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ddddToolStripMenuItem});
            this.tsmiDevices.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiDevices.Name = "tsmiDevices";
            this.tsmiDevices.Size = new System.Drawing.Size(119, 22);
            this.tsmiDevices.Text = "Devices";
            this.tsmiDevices.Visible = false;
            // 
            // ddddToolStripMenuItem
            // 
            this.ddddToolStripMenuItem.Name = "ddddToolStripMenuItem";
            this.ddddToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.ddddToolStripMenuItem.Text = "dddd";
            // 
            // tsmiTools
            // 
            this.tsmiTools.BackColor = System.Drawing.SystemColors.Control;
            this.tsmiTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiApkInstaller});
            this.tsmiTools.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiTools.Name = "tsmiTools";
            this.tsmiTools.Size = new System.Drawing.Size(119, 22);
            this.tsmiTools.Text = "Tools";
            // 
            // tsmiApkInstaller
            // 
            this.tsmiApkInstaller.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiApkInstaller.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tsmiApkInstaller.Image = global::Telrilin.DesktopManager.Core.Properties.Resources.apkinstaller;
            this.tsmiApkInstaller.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmiApkInstaller.ImageTransparentColor = System.Drawing.Color.White;
            this.tsmiApkInstaller.Name = "tsmiApkInstaller";
            this.tsmiApkInstaller.Size = new System.Drawing.Size(131, 22);
            this.tsmiApkInstaller.Text = "ApkInstaller";
            this.tsmiApkInstaller.ToolTipText = "Click to install ApkInstaller. After it is installed properly, you can install apps at anywhere to your Android phone by double-clicking the apps.";
            this.tsmiApkInstaller.Click += new System.EventHandler(this.tsmiApkInstaller_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(116, 6);
            this.toolStripSeparator3.Visible = false;
            // 
            // tsmiPreference
            // 
            this.tsmiPreference.Name = "tsmiPreference";
            this.tsmiPreference.Size = new System.Drawing.Size(119, 22);
            this.tsmiPreference.Text = "Preferences...";
            this.tsmiPreference.Click += new System.EventHandler(this.tsmiPreference_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.BackColor = System.Drawing.SystemColors.Control;
            this.tsmiAbout.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(119, 22);
            this.tsmiAbout.Text = "About";
            this.tsmiAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(116, 6);
            // 
            // tsmiExit
            // 
            this.tsmiExit.BackColor = System.Drawing.SystemColors.Control;
            this.tsmiExit.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(119, 22);
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.toolStripMenuItemexit_Click);
            // 
            // bgwReceive
            // 
            this.bgwReceive.WorkerReportsProgress = true;
            this.bgwReceive.WorkerSupportsCancellation = true;
            this.bgwReceive.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwReceive_DoWork);
            this.bgwReceive.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwReceive_RunWorkerCompleted);
            this.bgwReceive.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwReceive_ProgressChanged);
            // 
            // bgwInstall
            // 
            this.bgwInstall.WorkerSupportsCancellation = true;
            this.bgwInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInstall_DoWork);
            // 
            // bgwAuto
            // 
            this.bgwAuto.WorkerReportsProgress = true;
            this.bgwAuto.WorkerSupportsCancellation = true;
            this.bgwAuto.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwAuto_DoWork);
            this.bgwAuto.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwAuto_RunWorkerCompleted);
            this.bgwAuto.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwAuto_ProgressChanged);
            // 
            // bgwScanMusic
            // 
            this.bgwScanMusic.WorkerReportsProgress = true;
            this.bgwScanMusic.WorkerSupportsCancellation = true;
            this.bgwScanMusic.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwScanMusic_DoWork);
            this.bgwScanMusic.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwScanMusic_RunWorkerCompleted);
            this.bgwScanMusic.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwScanMusic_ProgressChanged);
            // 
            // pbSearch
            // 
            this.pbSearch.BackColor = System.Drawing.Color.Transparent;
            this.pbSearch.Image = global::Telrilin.DesktopManager.Core.Properties.Resources.search1;
            this.pbSearch.Location = new System.Drawing.Point(803, 28);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(176, 26);
            this.pbSearch.TabIndex = 18;
            this.pbSearch.TabStop = false;
            // 
            // bgwRemoveDevice
            // 
            this.bgwRemoveDevice.WorkerReportsProgress = true;
            this.bgwRemoveDevice.WorkerSupportsCancellation = true;
            this.bgwRemoveDevice.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRemoveDevice_DoWork);
            this.bgwRemoveDevice.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRemoveDevice_RunWorkerCompleted);
            this.bgwRemoveDevice.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRemoveDevice_ProgressChanged);
            // 
            // bgwLoadDevices
            // 
            this.bgwLoadDevices.WorkerSupportsCancellation = true;
            this.bgwLoadDevices.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwGetDevices_DoWork);
            this.bgwLoadDevices.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwGetDevices_RunWorkerCompleted);
            // 
            // btnWelcome
            // 
            this.btnWelcome.BackColor = System.Drawing.Color.Transparent;
            this.btnWelcome.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnWelcome.DisableImage = null;
            this.btnWelcome.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.backup_icon_hover;
            this.btnWelcome.HoverImage = null;
            this.btnWelcome.Location = new System.Drawing.Point(803, 1);
            this.btnWelcome.Margin = new System.Windows.Forms.Padding(0);
            this.btnWelcome.Name = "btnWelcome";
            this.btnWelcome.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.backup_icon;
            this.btnWelcome.Size = new System.Drawing.Size(14, 13);
            this.btnWelcome.TabIndex = 22;
            this.btnWelcome.TabStop = false;
            this.btnWelcome.Tag = "";
            this.btnWelcome.Visible = false;
            // 
            // imageBtnSearch
            // 
            this.imageBtnSearch.BackColor = System.Drawing.Color.FromArgb(251, 248, 248);
            this.imageBtnSearch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageBtnSearch.DisableImage = null;
            this.imageBtnSearch.DownImage = null;
            this.imageBtnSearch.HoverImage = null;
            this.imageBtnSearch.Location = new System.Drawing.Point(955, 36);
            this.imageBtnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.imageBtnSearch.Name = "imageBtnSearch";
            this.imageBtnSearch.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.search_icon;
            this.imageBtnSearch.Size = new System.Drawing.Size(12, 11);
            this.imageBtnSearch.TabIndex = 13;
            this.imageBtnSearch.TabStop = false;
            this.imageBtnSearch.Click += new System.EventHandler(this.imageBtnSearch_Click);
            // 
            // btnFile
            // 
            this.btnFile.BackColor = System.Drawing.Color.Transparent;
            this.btnFile.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnFile.DisableImage = null;
            this.btnFile.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.Flie_icon_hover;
            this.btnFile.HoverImage = null;
            this.btnFile.Location = new System.Drawing.Point(158, 13);
            this.btnFile.Margin = new System.Windows.Forms.Padding(0);
            this.btnFile.Name = "btnFile";
            this.btnFile.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.Flie_icon;
            this.btnFile.Size = new System.Drawing.Size(59, 56);
            this.btnFile.TabIndex = 8;
            this.btnFile.TabStop = false;
            this.btnFile.Click += new System.EventHandler(this.imageBtnFile_Click);
            this.btnFile.MouseHover += new System.EventHandler(this.imageBtnFile_MouseHover);
            // 
            // btnImage
            // 
            this.btnImage.BackColor = System.Drawing.Color.Transparent;
            this.btnImage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnImage.DisableImage = null;
            this.btnImage.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.picture_icon_hover;
            this.btnImage.HoverImage = null;
            this.btnImage.Location = new System.Drawing.Point(227, 13);
            this.btnImage.Margin = new System.Windows.Forms.Padding(0);
            this.btnImage.Name = "btnImage";
            this.btnImage.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.Picture_icon1;
            this.btnImage.Size = new System.Drawing.Size(59, 56);
            this.btnImage.TabIndex = 15;
            this.btnImage.TabStop = false;
            this.btnImage.Click += new System.EventHandler(this.imageBtnImage_Click);
            this.btnImage.MouseHover += new System.EventHandler(this.imageBtnImage_MouseHover);
            // 
            // btnMuisic
            // 
            this.btnMuisic.BackColor = System.Drawing.Color.Transparent;
            this.btnMuisic.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMuisic.DisableImage = null;
            this.btnMuisic.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.music_icon_hover;
            this.btnMuisic.HoverImage = null;
            this.btnMuisic.Location = new System.Drawing.Point(367, 12);
            this.btnMuisic.Margin = new System.Windows.Forms.Padding(0);
            this.btnMuisic.Name = "btnMuisic";
            this.btnMuisic.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.music_icon1;
            this.btnMuisic.Size = new System.Drawing.Size(59, 56);
            this.btnMuisic.TabIndex = 14;
            this.btnMuisic.TabStop = false;
            this.btnMuisic.Click += new System.EventHandler(this.imageBtnMuisic_Click);
            this.btnMuisic.MouseHover += new System.EventHandler(this.imageBtnMuisic_MouseHover);
            // 
            // btnApp
            // 
            this.btnApp.BackColor = System.Drawing.Color.Transparent;
            this.btnApp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnApp.DisableImage = null;
            this.btnApp.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.app_icon_hover;
            this.btnApp.HoverImage = null;
            this.btnApp.Location = new System.Drawing.Point(89, 12);
            this.btnApp.Margin = new System.Windows.Forms.Padding(0);
            this.btnApp.Name = "btnApp";
            this.btnApp.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.app_icon;
            this.btnApp.Size = new System.Drawing.Size(59, 56);
            this.btnApp.TabIndex = 6;
            this.btnApp.TabStop = false;
            this.btnApp.Click += new System.EventHandler(this.imageBtnApp_Click);
            this.btnApp.MouseHover += new System.EventHandler(this.imageBtnApp_MouseHover);
            // 
            // btnCallHistory
            // 
            this.btnCallHistory.BackColor = System.Drawing.Color.Transparent;
            this.btnCallHistory.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCallHistory.DisableImage = null;
            this.btnCallHistory.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.callhistory_icon_hover;
            this.btnCallHistory.HoverImage = null;
            this.btnCallHistory.Location = new System.Drawing.Point(574, 12);
            this.btnCallHistory.Margin = new System.Windows.Forms.Padding(0);
            this.btnCallHistory.Name = "btnCallHistory";
            this.btnCallHistory.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.callhistory_icon;
            this.btnCallHistory.Size = new System.Drawing.Size(59, 56);
            this.btnCallHistory.TabIndex = 11;
            this.btnCallHistory.TabStop = false;
            this.btnCallHistory.Click += new System.EventHandler(this.imageBtnCallHistory_Click);
            this.btnCallHistory.MouseHover += new System.EventHandler(this.imageBtnCallHistory_MouseHover);
            // 
            // btnContacts
            // 
            this.btnContacts.BackColor = System.Drawing.Color.Transparent;
            this.btnContacts.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnContacts.DisableImage = null;
            this.btnContacts.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.contact_icon_hover;
            this.btnContacts.HoverImage = null;
            this.btnContacts.Location = new System.Drawing.Point(437, 12);
            this.btnContacts.Margin = new System.Windows.Forms.Padding(0);
            this.btnContacts.Name = "btnContacts";
            this.btnContacts.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.contact_icon;
            this.btnContacts.Size = new System.Drawing.Size(59, 56);
            this.btnContacts.TabIndex = 9;
            this.btnContacts.TabStop = false;
            this.btnContacts.Click += new System.EventHandler(this.imageBtnContacts_Click);
            this.btnContacts.MouseHover += new System.EventHandler(this.imageBtnContacts_MouseHover);
            // 
            // btnMessage
            // 
            this.btnMessage.BackColor = System.Drawing.Color.Transparent;
            this.btnMessage.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMessage.DisableImage = null;
            this.btnMessage.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.Message_icon_hover;
            this.btnMessage.HoverImage = null;
            this.btnMessage.Location = new System.Drawing.Point(506, 12);
            this.btnMessage.Margin = new System.Windows.Forms.Padding(0);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.Message_icon;
            this.btnMessage.Size = new System.Drawing.Size(59, 56);
            this.btnMessage.TabIndex = 10;
            this.btnMessage.TabStop = false;
            this.btnMessage.Click += new System.EventHandler(this.imageBtnMessage_Click);
            this.btnMessage.MouseHover += new System.EventHandler(this.imageBtnMessage_MouseHover);
            // 
            // imageBtnClose
            // 
            this.imageBtnClose.BackColor = System.Drawing.Color.Transparent;
            this.imageBtnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageBtnClose.DisableImage = null;
            this.imageBtnClose.DownImage = null;
            this.imageBtnClose.HoverImage = global::Telrilin.DesktopManager.Core.Properties.Resources.close_hover;
            this.imageBtnClose.Location = new System.Drawing.Point(930, 1);
            this.imageBtnClose.Margin = new System.Windows.Forms.Padding(0);
            this.imageBtnClose.Name = "imageBtnClose";
            this.imageBtnClose.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.close;
            this.imageBtnClose.Size = new System.Drawing.Size(30, 24);
            this.imageBtnClose.TabIndex = 3;
            this.imageBtnClose.TabStop = false;
            this.imageBtnClose.Click += new System.EventHandler(this.imageBtnClose_Click);
            // 
            // btnVideo
            // 
            this.btnVideo.BackColor = System.Drawing.Color.Transparent;
            this.btnVideo.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnVideo.DisableImage = null;
            this.btnVideo.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.medio_icon_hover;
            this.btnVideo.HoverImage = null;
            this.btnVideo.Location = new System.Drawing.Point(297, 13);
            this.btnVideo.Margin = new System.Windows.Forms.Padding(0);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.medio_icon;
            this.btnVideo.Size = new System.Drawing.Size(59, 56);
            this.btnVideo.TabIndex = 7;
            this.btnVideo.TabStop = false;
            this.btnVideo.Click += new System.EventHandler(this.imageBtnMedia_Click);
            this.btnVideo.MouseHover += new System.EventHandler(this.imageBtnVideo_MouseHover);
            // 
            // btnHome
            // 
            this.btnHome.BackColor = System.Drawing.Color.Transparent;
            this.btnHome.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHome.DisableImage = null;
            this.btnHome.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.backup_icon_hover;
            this.btnHome.HoverImage = null;
            this.btnHome.Location = new System.Drawing.Point(20, 13);
            this.btnHome.Margin = new System.Windows.Forms.Padding(0);
            this.btnHome.Name = "btnHome";
            this.btnHome.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.backup_icon;
            this.btnHome.Size = new System.Drawing.Size(59, 56);
            this.btnHome.TabIndex = 5;
            this.btnHome.TabStop = false;
            this.btnHome.Tag = "";
            this.btnHome.Click += new System.EventHandler(this.imageBtnHome_Click);
            this.btnHome.MouseHover += new System.EventHandler(this.imageBtnHome_MouseHover);
            // 
            // imageBtnMax
            // 
            this.imageBtnMax.BackColor = System.Drawing.Color.Transparent;
            this.imageBtnMax.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageBtnMax.DisableImage = null;
            this.imageBtnMax.DownImage = null;
            this.imageBtnMax.HoverImage = null;
            this.imageBtnMax.Location = new System.Drawing.Point(900, 1);
            this.imageBtnMax.Margin = new System.Windows.Forms.Padding(0);
            this.imageBtnMax.Name = "imageBtnMax";
            this.imageBtnMax.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.max;
            this.imageBtnMax.Size = new System.Drawing.Size(30, 24);
            this.imageBtnMax.TabIndex = 2;
            this.imageBtnMax.TabStop = false;
            this.imageBtnMax.Click += new System.EventHandler(this.imageBtnMax_Click);
            // 
            // imageBtnMin
            // 
            this.imageBtnMin.BackColor = System.Drawing.Color.Transparent;
            this.imageBtnMin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageBtnMin.DisableImage = null;
            this.imageBtnMin.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.hide_hover;
            this.imageBtnMin.HoverImage = global::Telrilin.DesktopManager.Core.Properties.Resources.hide_hover;
            this.imageBtnMin.Location = new System.Drawing.Point(873, 1);
            this.imageBtnMin.Margin = new System.Windows.Forms.Padding(0);
            this.imageBtnMin.Name = "imageBtnMin";
            this.imageBtnMin.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.hide;
            this.imageBtnMin.Size = new System.Drawing.Size(30, 24);
            this.imageBtnMin.TabIndex = 1;
            this.imageBtnMin.TabStop = false;
            this.imageBtnMin.Click += new System.EventHandler(this.imageBtnMin_Click);
            // 
            // imageBtnHelp
            // 
            this.imageBtnHelp.BackColor = System.Drawing.Color.Transparent;
            this.imageBtnHelp.ContextMenuStrip = this.trayIconMenu;
            this.imageBtnHelp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageBtnHelp.DisableImage = null;
            this.imageBtnHelp.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.i_hover;
            this.imageBtnHelp.HoverImage = global::Telrilin.DesktopManager.Core.Properties.Resources.i_hover;
            this.imageBtnHelp.Location = new System.Drawing.Point(843, 1);
            this.imageBtnHelp.Margin = new System.Windows.Forms.Padding(0);
            this.imageBtnHelp.Name = "imageBtnHelp";
            this.imageBtnHelp.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.i;
            this.imageBtnHelp.Size = new System.Drawing.Size(30, 24);
            this.imageBtnHelp.TabIndex = 0;
            this.imageBtnHelp.TabStop = false;
            this.imageBtnHelp.Click += new System.EventHandler(this.imageBtnHelp_Click);
            // 
            // deviceBindingSource
            // 
            this.deviceBindingSource.DataSource = typeof(Telrilin.DesktopManager.Framework.Domain.Device);
            // 
            // bgwVersion
            // 
            this.bgwVersion.WorkerSupportsCancellation = true;
            this.bgwVersion.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwVersion_DoWork);
            this.bgwVersion.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwVersion_RunWorkerCompleted);
            // 
            // ibbraraRex
            // 
            this.ibbraraRex.BackColor = System.Drawing.Color.Transparent;
            this.ibbraraRex.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ibbraraRex.DisableImage = null;
            this.ibbraraRex.DownImage = global::Telrilin.DesktopManager.Core.Properties.Resources.sync_icon_hover;
            this.ibbraraRex.HoverImage = null;
            this.ibbraraRex.Location = new System.Drawing.Point(643, 12);
            this.ibbraraRex.Margin = new System.Windows.Forms.Padding(0);
            this.ibbraraRex.Name = "ibbraraRex";
            this.ibbraraRex.NormalImage = global::Telrilin.DesktopManager.Core.Properties.Resources.sync_icon;
            this.ibbraraRex.Size = new System.Drawing.Size(59, 56);
            this.ibbraraRex.TabIndex = 25;
            this.ibbraraRex.TabStop = false;
            this.ibbraraRex.Click += new System.EventHandler(this.ibbraraRex_Click);
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerReportsProgress = true;
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSync_DoWork);
            this.bgwSync.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSync_ProgressChanged);
            // 
            // bgwDoActivation
            // 
            this.bgwDoActivation.WorkerSupportsCancellation = true;
            this.bgwDoActivation.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDoActivation_DoWork);
            this.bgwDoActivation.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDoActivation_RunWorkerCompleted);
            // 
            // bgwSendMsg
            // 
            this.bgwSendMsg.WorkerReportsProgress = true;
            this.bgwSendMsg.WorkerSupportsCancellation = true;
            this.bgwSendMsg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSendMsg_DoWork);
            this.bgwSendMsg.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSendMsg_ProgressChanged);
            // 
            // bgwArriveDevice
            // 
            this.bgwArriveDevice.WorkerReportsProgress = true;
            this.bgwArriveDevice.WorkerSupportsCancellation = true;
            this.bgwArriveDevice.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwArriveDevice_DoWork);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(245, 246, 246);
            this.ClientSize = new System.Drawing.Size(987, 625);
            this.Controls.Add(this.btnWelcome);
            this.Controls.Add(this.ibbraraRex);
            this.Controls.Add(this.imageBtnSearch);
            this.Controls.Add(this.btnFile);
            this.Controls.Add(this.btnImage);
            this.Controls.Add(this.btnMuisic);
            this.Controls.Add(this.btnApp);
            this.Controls.Add(this.btnCallHistory);
            this.Controls.Add(this.btnContacts);
            this.Controls.Add(this.btnMessage);
            this.Controls.Add(this.imageBtnClose);
            this.Controls.Add(this.btnVideo);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.btnHome);
            this.Controls.Add(this.imageBtnMax);
            this.Controls.Add(this.imageBtnMin);
            this.Controls.Add(this.pbSearch);
            this.Controls.Add(this.imageBtnHelp);
            this.Controls.Add(this.tcMain);
            this.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(995, 620);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Brinovan";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.tcMain.ResumeLayout(false);
            this.tpHome.ResumeLayout(false);
            this.tlpHomeBack.ResumeLayout(false);
            this.tpApp.ResumeLayout(false);
            this.tpFile.ResumeLayout(false);
            this.tpMedia.ResumeLayout(false);
            this.tpContact.ResumeLayout(false);
            this.tpMessage.ResumeLayout(false);
            this.tpCallHistory.ResumeLayout(false);
            this.tpMusic.ResumeLayout(false);
            this.tlpMusic.ResumeLayout(false);
            this.tlpBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).EndInit();
            this.tpPhoto.ResumeLayout(false);
            this.tpWelcome.ResumeLayout(false);
            this.tpShareSync.ResumeLayout(false);
            this.trayIconMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnWelcome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMuisic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnApp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCallHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnContacts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageBtnHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ibbraraRex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Telrilin.DesktopManager.Framework.Util.ImageButton imageBtnHelp;
        private Telrilin.DesktopManager.Framework.Util.ImageButton imageBtnMin;
        private Telrilin.DesktopManager.Framework.Util.ImageButton imageBtnMax;
        private Telrilin.DesktopManager.Framework.Util.ImageButton imageBtnClose;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpHome;
        private System.Windows.Forms.TabPage tpApp;
        private System.Windows.Forms.TabPage tpFile;
        private System.Windows.Forms.TabPage tpMedia;
        private System.Windows.Forms.TabPage tpContact;
        private System.Windows.Forms.TabPage tpMessage;
        private System.Windows.Forms.TabPage tpCallHistory;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnHome;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnApp;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnFile;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnVideo;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnMessage;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnContacts;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnCallHistory;
        private System.Windows.Forms.TextBox txtSearch;
        private Telrilin.DesktopManager.Framework.Util.ImageButton imageBtnSearch;
        private System.Windows.Forms.NotifyIcon mainIcon;
        private System.Windows.Forms.ContextMenuStrip trayIconMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenOrHidden;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiDevices;
        private System.Windows.Forms.ToolStripMenuItem ddddToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.ComponentModel.BackgroundWorker bgwReceive;
        private System.Windows.Forms.BindingSource deviceBindingSource;
        private Telrilin.DesktopManager.Files.UCFile ucFile;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnImage;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnMuisic;
        private System.Windows.Forms.TabPage tpMusic;
        private System.Windows.Forms.TabPage tpPhoto;
        private Telrilin.DesktopManager.Media.UCVideo ucVideo1;
        private Telrilin.DesktopManager.Contacts.UCContact ucContact1;
        private Telrilin.DesktopManager.Message.UCMessage ucMessage1;
        private Telrilin.DesktopManager.CallHistory.UCCallLog ucCallLog1;
        private System.Windows.Forms.TableLayoutPanel tlpMusic;
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        private Telrilin.AudioPlayer.MusicPlayer mpMusicPlayer;
        private System.Windows.Forms.PictureBox pbCorner;
        private System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem tsmiTool;
        private System.Windows.Forms.ToolStripMenuItem tsmiTools;
        private System.Windows.Forms.ToolStripMenuItem tsmiApkInstaller;
        private System.ComponentModel.BackgroundWorker bgwInstall;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportLog;
        private Telrilin.DesktopManager.Media.UCPhoto ucPhoto1;
        private Telrilin.DesktopManager.Media.UCSong ucSong1;
        private Telrilin.DesktopManager.Apps.UCApplication ucApp;
        private System.Windows.Forms.ToolStripMenuItem tsmiPreference;
        private System.ComponentModel.BackgroundWorker bgwAuto;
        private System.Windows.Forms.TabPage tpWelcome;
        private Telrilin.DesktopManager.Framework.DeviceManager.UCWelcome ucWelcome1;
        private Telrilin.DesktopManager.Framework.Util.ImageButton btnWelcome;
        private System.ComponentModel.BackgroundWorker bgwScanMusic;
        private System.ComponentModel.BackgroundWorker bgwRemoveDevice;
        private System.ComponentModel.BackgroundWorker bgwLoadDevices;
        private System.Windows.Forms.TableLayoutPanel tlpHomeBack;
        public UCMain ucMain;
        private System.ComponentModel.BackgroundWorker bgwVersion;
        private Telrilin.DesktopManager.Framework.Util.ImageButton ibbraraRex;
        private System.ComponentModel.BackgroundWorker bgwSync;
        private System.Windows.Forms.TabPage tpShareSync;
        private Telrilin.DesktopManager.Sync.UCShareSync ucShareSync1;
        private System.ComponentModel.BackgroundWorker bgwDoActivation;
        private System.ComponentModel.BackgroundWorker bgwSendMsg;
        private System.ComponentModel.BackgroundWorker bgwArriveDevice;
    }
}
