namespace Telrilin.DesktopManager.Core.Preferences
{
    partial class PreferenceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferenceForm));
            this.tcPage = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblLibDesc = new System.Windows.Forms.Label();
            this.tlpLib = new System.Windows.Forms.TableLayoutPanel();
            this.btnVideo = new System.Windows.Forms.Button();
            this.btnMusic = new System.Windows.Forms.Button();
            this.btnPhoto = new System.Windows.Forms.Button();
            this.lblVideo = new System.Windows.Forms.Label();
            this.lblPhoto = new System.Windows.Forms.Label();
            this.lblApp = new System.Windows.Forms.Label();
            this.tbApp = new System.Windows.Forms.TextBox();
            this.tbPhoto = new System.Windows.Forms.TextBox();
            this.tbMusic = new System.Windows.Forms.TextBox();
            this.lblMusic = new System.Windows.Forms.Label();
            this.btnApp = new System.Windows.Forms.Button();
            this.tbVideo = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnChooseDefaultPath = new System.Windows.Forms.Button();
            this.tbDefaultMusicPath = new System.Windows.Forms.TextBox();
            this.cbScanMusic = new System.Windows.Forms.CheckBox();
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.cbSyncBackupSMS = new System.Windows.Forms.CheckBox();
            this.cbSyncForOutlook = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnChooseBackUp = new System.Windows.Forms.Button();
            this.tbBackup = new System.Windows.Forms.TextBox();
            this.cbBackup = new System.Windows.Forms.CheckBox();
            this.tbBluetooth = new System.Windows.Forms.TextBox();
            this.cbBluetooth = new System.Windows.Forms.CheckBox();
            this.cbSecurityCode = new System.Windows.Forms.CheckBox();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.lbltip = new System.Windows.Forms.Label();
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.cbPwdShow = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.lblActivated = new System.Windows.Forms.Label();
            this.lpDoActivated = new CSharpWin.LoadingProgress();
            this.btnDoActivation = new System.Windows.Forms.Button();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbEMail = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.bgwDoActivated = new System.ComponentModel.BackgroundWorker();
            this.tbPwd = new Telrilin.DesktopManager.Framework.Util.PromptTextBox();
            this.tcPage.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tlpLib.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tlpBack.SuspendLayout();
            this.tlpBottom.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcPage
            // 
            this.tcPage.Controls.Add(this.tabPage1);
            this.tcPage.Controls.Add(this.tabPage2);
            this.tcPage.Controls.Add(this.tabPage3);
            this.tcPage.Controls.Add(this.tabPage4);
            this.tcPage.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcPage.Location = new System.Drawing.Point(0, 0);
            this.tcPage.Margin = new System.Windows.Forms.Padding(0);
            this.tcPage.Name = "tcPage";
            this.tcPage.SelectedIndex = 0;
            this.tcPage.Size = new System.Drawing.Size(519, 300);
            this.tcPage.TabIndex = 0;
            this.tcPage.SelectedIndexChanged += new System.EventHandler(this.tcPage_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage1.Controls.Add(this.lblLibDesc);
            this.tabPage1.Controls.Add(this.tlpLib);
            this.tabPage1.Controls.Add(this.lblTitle);
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(511, 274);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "        Library        ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblLibDesc
            // 
            this.lblLibDesc.AutoSize = true;
            this.lblLibDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblLibDesc.Location = new System.Drawing.Point(30, 213);
            this.lblLibDesc.Name = "lblLibDesc";
            this.lblLibDesc.Size = new System.Drawing.Size(306, 15);
            this.lblLibDesc.TabIndex = 8;
            this.lblLibDesc.Text = "By default, the data in \"Library\" will be loaded on the PC";
            // 
            // tlpLib
            // 
            this.tlpLib.BackColor = System.Drawing.Color.Transparent;
            this.tlpLib.ColumnCount = 3;
            this.tlpLib.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            this.tlpLib.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLib.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpLib.Controls.Add(this.btnVideo, 2, 3);
            this.tlpLib.Controls.Add(this.btnMusic, 2, 2);
            this.tlpLib.Controls.Add(this.btnPhoto, 2, 1);
            this.tlpLib.Controls.Add(this.lblVideo, 0, 3);
            this.tlpLib.Controls.Add(this.lblPhoto, 0, 1);
            this.tlpLib.Controls.Add(this.lblApp, 0, 0);
            this.tlpLib.Controls.Add(this.tbApp, 1, 0);
            this.tlpLib.Controls.Add(this.tbPhoto, 1, 1);
            this.tlpLib.Controls.Add(this.tbMusic, 1, 2);
            this.tlpLib.Controls.Add(this.lblMusic, 0, 2);
            this.tlpLib.Controls.Add(this.btnApp, 2, 0);
            this.tlpLib.Controls.Add(this.tbVideo, 1, 3);
            this.tlpLib.Location = new System.Drawing.Point(33, 55);
            this.tlpLib.Name = "tlpLib";
            this.tlpLib.RowCount = 4;
            this.tlpLib.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.00062F));
            this.tlpLib.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.00062F));
            this.tlpLib.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.00062F));
            this.tlpLib.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 24.99813F));
            this.tlpLib.Size = new System.Drawing.Size(455, 140);
            this.tlpLib.TabIndex = 7;
            // 
            // btnVideo
            // 
            this.btnVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnVideo.Location = new System.Drawing.Point(378, 108);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(74, 29);
            this.btnVideo.TabIndex = 12;
            this.btnVideo.Text = "Choose";
            this.btnVideo.UseVisualStyleBackColor = true;
            this.btnVideo.Click += new System.EventHandler(this.btnVideo_Click);
            // 
            // btnMusic
            // 
            this.btnMusic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMusic.Location = new System.Drawing.Point(378, 73);
            this.btnMusic.Name = "btnMusic";
            this.btnMusic.Size = new System.Drawing.Size(74, 29);
            this.btnMusic.TabIndex = 9;
            this.btnMusic.Text = "Choose";
            this.btnMusic.UseVisualStyleBackColor = true;
            this.btnMusic.Click += new System.EventHandler(this.btnMusic_Click);
            // 
            // btnPhoto
            // 
            this.btnPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPhoto.Location = new System.Drawing.Point(378, 38);
            this.btnPhoto.Name = "btnPhoto";
            this.btnPhoto.Size = new System.Drawing.Size(74, 29);
            this.btnPhoto.TabIndex = 8;
            this.btnPhoto.Text = "Choose";
            this.btnPhoto.UseVisualStyleBackColor = true;
            this.btnPhoto.Click += new System.EventHandler(this.btnPhoto_Click);
            // 
            // lblVideo
            // 
            this.lblVideo.AutoSize = true;
            this.lblVideo.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblVideo.Location = new System.Drawing.Point(32, 105);
            this.lblVideo.Name = "lblVideo";
            this.lblVideo.Size = new System.Drawing.Size(44, 35);
            this.lblVideo.TabIndex = 10;
            this.lblVideo.Text = "Video: ";
            this.lblVideo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPhoto
            // 
            this.lblPhoto.AutoSize = true;
            this.lblPhoto.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblPhoto.Location = new System.Drawing.Point(31, 35);
            this.lblPhoto.Name = "lblPhoto";
            this.lblPhoto.Size = new System.Drawing.Size(45, 35);
            this.lblPhoto.TabIndex = 2;
            this.lblPhoto.Text = "Photo: ";
            this.lblPhoto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblApp
            // 
            this.lblApp.AutoSize = true;
            this.lblApp.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblApp.Location = new System.Drawing.Point(3, 0);
            this.lblApp.Name = "lblApp";
            this.lblApp.Size = new System.Drawing.Size(73, 35);
            this.lblApp.TabIndex = 1;
            this.lblApp.Text = "Application: ";
            this.lblApp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbApp
            // 
            this.tbApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbApp.Location = new System.Drawing.Point(82, 7);
            this.tbApp.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tbApp.Name = "tbApp";
            this.tbApp.Size = new System.Drawing.Size(290, 21);
            this.tbApp.TabIndex = 4;
            // 
            // tbPhoto
            // 
            this.tbPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPhoto.Location = new System.Drawing.Point(82, 42);
            this.tbPhoto.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tbPhoto.Name = "tbPhoto";
            this.tbPhoto.Size = new System.Drawing.Size(290, 21);
            this.tbPhoto.TabIndex = 5;
            // 
            // tbMusic
            // 
            this.tbMusic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMusic.Location = new System.Drawing.Point(82, 77);
            this.tbMusic.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tbMusic.Name = "tbMusic";
            this.tbMusic.Size = new System.Drawing.Size(290, 21);
            this.tbMusic.TabIndex = 6;
            // 
            // lblMusic
            // 
            this.lblMusic.AutoSize = true;
            this.lblMusic.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblMusic.Location = new System.Drawing.Point(30, 70);
            this.lblMusic.Name = "lblMusic";
            this.lblMusic.Size = new System.Drawing.Size(46, 35);
            this.lblMusic.TabIndex = 3;
            this.lblMusic.Text = "Music: ";
            this.lblMusic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnApp
            // 
            this.btnApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnApp.Location = new System.Drawing.Point(378, 3);
            this.btnApp.Name = "btnApp";
            this.btnApp.Size = new System.Drawing.Size(74, 29);
            this.btnApp.TabIndex = 7;
            this.btnApp.Text = "Choose";
            this.btnApp.UseVisualStyleBackColor = true;
            this.btnApp.Click += new System.EventHandler(this.btnApp_Click);
            // 
            // tbVideo
            // 
            this.tbVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbVideo.Location = new System.Drawing.Point(82, 112);
            this.tbVideo.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tbVideo.Name = "tbVideo";
            this.tbVideo.Size = new System.Drawing.Size(290, 21);
            this.tbVideo.TabIndex = 11;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(27, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(236, 17);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Choose where your files are stored: ";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage2.Controls.Add(this.tableLayoutPanel1);
            this.tabPage2.Controls.Add(this.btnChooseDefaultPath);
            this.tabPage2.Controls.Add(this.tbDefaultMusicPath);
            this.tabPage2.Controls.Add(this.cbScanMusic);
            this.tabPage2.Controls.Add(this.cbAutoStart);
            this.tabPage2.Controls.Add(this.cbSyncBackupSMS);
            this.tabPage2.Controls.Add(this.cbSyncForOutlook);
            this.tabPage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(511, 274);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "        Advanced        ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(42, 152);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(447, 34);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(447, 34);
            this.label1.TabIndex = 0;
            this.label1.Text = "When launching Mobisynapse on the PC, the music will be added to the \"Local Library\" automatically from the path.";
            // 
            // btnChooseDefaultPath
            // 
            this.btnChooseDefaultPath.Location = new System.Drawing.Point(346, 194);
            this.btnChooseDefaultPath.Name = "btnChooseDefaultPath";
            this.btnChooseDefaultPath.Size = new System.Drawing.Size(58, 25);
            this.btnChooseDefaultPath.TabIndex = 8;
            this.btnChooseDefaultPath.Text = "Choose";
            this.btnChooseDefaultPath.UseVisualStyleBackColor = true;
            this.btnChooseDefaultPath.Click += new System.EventHandler(this.btnChooseDefaultPath_Click);
            // 
            // tbDefaultMusicPath
            // 
            this.tbDefaultMusicPath.Location = new System.Drawing.Point(42, 196);
            this.tbDefaultMusicPath.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tbDefaultMusicPath.Name = "tbDefaultMusicPath";
            this.tbDefaultMusicPath.Size = new System.Drawing.Size(290, 21);
            this.tbDefaultMusicPath.TabIndex = 7;
            // 
            // cbScanMusic
            // 
            this.cbScanMusic.AutoSize = true;
            this.cbScanMusic.Location = new System.Drawing.Point(21, 154);
            this.cbScanMusic.Name = "cbScanMusic";
            this.cbScanMusic.Size = new System.Drawing.Size(15, 14);
            this.cbScanMusic.TabIndex = 4;
            this.cbScanMusic.ThreeState = true;
            this.cbScanMusic.UseVisualStyleBackColor = true;
            // 
            // cbAutoStart
            // 
            this.cbAutoStart.AutoSize = true;
            this.cbAutoStart.BackColor = System.Drawing.Color.Transparent;
            this.cbAutoStart.Location = new System.Drawing.Point(21, 104);
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.Size = new System.Drawing.Size(169, 19);
            this.cbAutoStart.TabIndex = 3;
            this.cbAutoStart.Text = "Start when I start Windows";
            this.cbAutoStart.UseVisualStyleBackColor = false;
            // 
            // cbSyncBackupSMS
            // 
            this.cbSyncBackupSMS.AutoSize = true;
            this.cbSyncBackupSMS.BackColor = System.Drawing.Color.Transparent;
            this.cbSyncBackupSMS.Location = new System.Drawing.Point(21, 57);
            this.cbSyncBackupSMS.Name = "cbSyncBackupSMS";
            this.cbSyncBackupSMS.Size = new System.Drawing.Size(487, 19);
            this.cbSyncBackupSMS.TabIndex = 1;
            this.cbSyncBackupSMS.Text = "When connecting the device to the PC, the SMS data will be backed up automatically.";
            this.cbSyncBackupSMS.UseVisualStyleBackColor = false;
            // 
            // cbSyncForOutlook
            // 
            this.cbSyncForOutlook.AutoSize = true;
            this.cbSyncForOutlook.BackColor = System.Drawing.Color.Transparent;
            this.cbSyncForOutlook.Location = new System.Drawing.Point(21, 16);
            this.cbSyncForOutlook.Name = "cbSyncForOutlook";
            this.cbSyncForOutlook.Size = new System.Drawing.Size(442, 19);
            this.cbSyncForOutlook.TabIndex = 0;
            this.cbSyncForOutlook.Text = "When connecting the device to the PC,  it will sync with Outlook automatically.";
            this.cbSyncForOutlook.UseVisualStyleBackColor = false;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage3.Controls.Add(this.btnChooseBackUp);
            this.tabPage3.Controls.Add(this.tbBackup);
            this.tabPage3.Controls.Add(this.cbBackup);
            this.tabPage3.Controls.Add(this.tbBluetooth);
            this.tabPage3.Controls.Add(this.cbBluetooth);
            this.tabPage3.Controls.Add(this.cbSecurityCode);
            this.tabPage3.Controls.Add(this.tlpBack);
            this.tabPage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(511, 274);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "        Others        ";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnChooseBackUp
            // 
            this.btnChooseBackUp.Location = new System.Drawing.Point(368, 181);
            this.btnChooseBackUp.Name = "btnChooseBackUp";
            this.btnChooseBackUp.Size = new System.Drawing.Size(28, 23);
            this.btnChooseBackUp.TabIndex = 13;
            this.btnChooseBackUp.Text = "...";
            this.btnChooseBackUp.UseVisualStyleBackColor = true;
            this.btnChooseBackUp.Click += new System.EventHandler(this.btnChooseBackUp_Click);
            // 
            // tbBackup
            // 
            this.tbBackup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbBackup.Location = new System.Drawing.Point(57, 182);
            this.tbBackup.Name = "tbBackup";
            this.tbBackup.Size = new System.Drawing.Size(305, 21);
            this.tbBackup.TabIndex = 12;
            // 
            // cbBackup
            // 
            this.cbBackup.AutoSize = true;
            this.cbBackup.BackColor = System.Drawing.Color.Transparent;
            this.cbBackup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbBackup.Location = new System.Drawing.Point(21, 155);
            this.cbBackup.Name = "cbBackup";
            this.cbBackup.Size = new System.Drawing.Size(134, 19);
            this.cbBackup.TabIndex = 11;
            this.cbBackup.Text = "The path of Backup:";
            this.cbBackup.UseVisualStyleBackColor = false;
            // 
            // tbBluetooth
            // 
            this.tbBluetooth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbBluetooth.Location = new System.Drawing.Point(185, 226);
            this.tbBluetooth.Name = "tbBluetooth";
            this.tbBluetooth.Size = new System.Drawing.Size(153, 21);
            this.tbBluetooth.TabIndex = 10;
            this.tbBluetooth.Text = "0";
            this.tbBluetooth.Visible = false;
            // 
            // cbBluetooth
            // 
            this.cbBluetooth.AutoSize = true;
            this.cbBluetooth.BackColor = System.Drawing.Color.Transparent;
            this.cbBluetooth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbBluetooth.Location = new System.Drawing.Point(21, 226);
            this.cbBluetooth.Name = "cbBluetooth";
            this.cbBluetooth.Size = new System.Drawing.Size(158, 19);
            this.cbBluetooth.TabIndex = 9;
            this.cbBluetooth.Text = "The pin of the Bluetooth:";
            this.cbBluetooth.UseVisualStyleBackColor = false;
            this.cbBluetooth.Visible = false;
            // 
            // cbSecurityCode
            // 
            this.cbSecurityCode.AutoSize = true;
            this.cbSecurityCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbSecurityCode.Location = new System.Drawing.Point(21, 29);
            this.cbSecurityCode.Name = "cbSecurityCode";
            this.cbSecurityCode.Size = new System.Drawing.Size(15, 14);
            this.cbSecurityCode.TabIndex = 8;
            this.cbSecurityCode.UseVisualStyleBackColor = true;
            this.cbSecurityCode.CheckedChanged += new System.EventHandler(this.cbSecurityCode_CheckedChanged);
            // 
            // tlpBack
            // 
            this.tlpBack.BackColor = System.Drawing.Color.Transparent;
            this.tlpBack.ColumnCount = 1;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Controls.Add(this.lbltip, 0, 0);
            this.tlpBack.Controls.Add(this.tlpBottom, 0, 1);
            this.tlpBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tlpBack.Location = new System.Drawing.Point(39, 29);
            this.tlpBack.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 2;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpBack.Size = new System.Drawing.Size(455, 107);
            this.tlpBack.TabIndex = 7;
            // 
            // lbltip
            // 
            this.lbltip.AutoSize = true;
            this.lbltip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.lbltip.Location = new System.Drawing.Point(3, 0);
            this.lbltip.Name = "lbltip";
            this.lbltip.Size = new System.Drawing.Size(446, 75);
            this.lbltip.TabIndex = 1;
            this.lbltip.Text = resources.GetString("lbltip.Text");
            this.lbltip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpBottom
            // 
            this.tlpBottom.ColumnCount = 3;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 183F));
            this.tlpBottom.Controls.Add(this.tbPwd, 1, 0);
            this.tlpBottom.Controls.Add(this.cbPwdShow, 2, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBottom.Location = new System.Drawing.Point(0, 77);
            this.tlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.Size = new System.Drawing.Size(455, 30);
            this.tlpBottom.TabIndex = 3;
            // 
            // cbPwdShow
            // 
            this.cbPwdShow.AutoSize = true;
            this.cbPwdShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPwdShow.Location = new System.Drawing.Point(275, 3);
            this.cbPwdShow.Name = "cbPwdShow";
            this.cbPwdShow.Size = new System.Drawing.Size(177, 24);
            this.cbPwdShow.TabIndex = 15;
            this.cbPwdShow.Text = "Show password as text";
            this.cbPwdShow.UseVisualStyleBackColor = true;
            this.cbPwdShow.CheckedChanged += new System.EventHandler(this.cbPwdShow_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.lblActivated);
            this.tabPage4.Controls.Add(this.lpDoActivated);
            this.tabPage4.Controls.Add(this.btnDoActivation);
            this.tabPage4.Controls.Add(this.tbPassword);
            this.tabPage4.Controls.Add(this.tbEMail);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(511, 274);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "    Account Activation    ";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // lblActivated
            // 
            this.lblActivated.AutoSize = true;
            this.lblActivated.Location = new System.Drawing.Point(242, 166);
            this.lblActivated.Name = "lblActivated";
            this.lblActivated.Size = new System.Drawing.Size(0, 13);
            this.lblActivated.TabIndex = 50;
            // 
            // lpDoActivated
            // 
            this.lpDoActivated.BackColor = System.Drawing.Color.Transparent;
            this.lpDoActivated.BaseColor = System.Drawing.Color.Gray;
            this.lpDoActivated.Location = new System.Drawing.Point(283, 158);
            this.lpDoActivated.Name = "lpDoActivated";
            this.lpDoActivated.RingThickness = 1;
            this.lpDoActivated.RotationSpeed = 10;
            this.lpDoActivated.Size = new System.Drawing.Size(25, 29);
            this.lpDoActivated.SpokeNumber = 40;
            this.lpDoActivated.SpokeThickness = 2;
            this.lpDoActivated.TabIndex = 49;
            this.lpDoActivated.Text = "loadingProgress2";
            // 
            // btnDoActivation
            // 
            this.btnDoActivation.Location = new System.Drawing.Point(152, 158);
            this.btnDoActivation.Name = "btnDoActivation";
            this.btnDoActivation.Size = new System.Drawing.Size(84, 28);
            this.btnDoActivation.TabIndex = 12;
            this.btnDoActivation.Text = "Save";
            this.btnDoActivation.UseVisualStyleBackColor = true;
            this.btnDoActivation.Click += new System.EventHandler(this.btnDoActivation_Click);
            // 
            // tbPassword
            // 
            this.tbPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbPassword.Location = new System.Drawing.Point(152, 105);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(274, 20);
            this.tbPassword.TabIndex = 11;
            // 
            // tbEMail
            // 
            this.tbEMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbEMail.Location = new System.Drawing.Point(152, 59);
            this.tbEMail.Name = "tbEMail";
            this.tbEMail.Size = new System.Drawing.Size(275, 20);
            this.tbEMail.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(54, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Registered Email :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(90, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Password:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(334, 303);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 29);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(61, 303);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 29);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // bgwDoActivated
            // 
            this.bgwDoActivated.WorkerReportsProgress = true;
            this.bgwDoActivated.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDoActivated_DoWork);
            this.bgwDoActivated.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDoActivated_RunWorkerCompleted);
            this.bgwDoActivated.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwDoActivated_ProgressChanged);
            // 
            // tbPwd
            // 
            this.tbPwd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPwd.Location = new System.Drawing.Point(63, 4);
            this.tbPwd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbPwd.Name = "tbPwd";
            this.tbPwd.PasswordChar = '*';
            this.tbPwd.PromptString = "Security Code";
            this.tbPwd.Size = new System.Drawing.Size(206, 21);
            this.tbPwd.TabIndex = 14;
            // 
            // PreferenceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
            this.ClientSize = new System.Drawing.Size(519, 338);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tcPage);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferenceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mobisynapse";
            this.tcPage.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tlpLib.ResumeLayout(false);
            this.tlpLib.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tlpBack.ResumeLayout(false);
            this.tlpBack.PerformLayout();
            this.tlpBottom.ResumeLayout(false);
            this.tlpBottom.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tcPage;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label lblMusic;
        private System.Windows.Forms.Label lblPhoto;
        private System.Windows.Forms.Label lblApp;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TableLayoutPanel tlpLib;
        private System.Windows.Forms.Button btnMusic;
        private System.Windows.Forms.Button btnPhoto;
        private System.Windows.Forms.TextBox tbApp;
        private System.Windows.Forms.TextBox tbPhoto;
        private System.Windows.Forms.TextBox tbMusic;
        private System.Windows.Forms.Button btnApp;
        private System.Windows.Forms.Button btnVideo;
        private System.Windows.Forms.Label lblVideo;
        private System.Windows.Forms.TextBox tbVideo;
        private System.Windows.Forms.Label lblLibDesc;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox tbBluetooth;
        private System.Windows.Forms.CheckBox cbBluetooth;
        private System.Windows.Forms.CheckBox cbSecurityCode;
        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.Label lbltip;
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        private System.Windows.Forms.TextBox tbBackup;
        private System.Windows.Forms.CheckBox cbBackup;
        private System.Windows.Forms.Button btnChooseBackUp;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnChooseDefaultPath;
        private System.Windows.Forms.TextBox tbDefaultMusicPath;
        private System.Windows.Forms.CheckBox cbScanMusic;
        private System.Windows.Forms.CheckBox cbAutoStart;
        private System.Windows.Forms.CheckBox cbSyncBackupSMS;
        private System.Windows.Forms.CheckBox cbSyncForOutlook;
        private Telrilin.DesktopManager.Framework.Util.PromptTextBox tbPwd;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbPwdShow;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button btnDoActivation;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbEMail;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private CSharpWin.LoadingProgress lpDoActivated;
        private System.ComponentModel.BackgroundWorker bgwDoActivated;
        private System.Windows.Forms.Label lblActivated;
    }
}
