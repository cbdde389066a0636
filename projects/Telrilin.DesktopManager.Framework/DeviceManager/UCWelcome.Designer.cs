namespace Telrilin.DesktopManager.Framework.DeviceManager
{
    partial class UCWelcome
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCWelcome));
            this.tlpHead = new System.Windows.Forms.TableLayoutPanel();
            this.lblChooseTitle = new System.Windows.Forms.Label();
            this.tlpDevicesBtes = new System.Windows.Forms.TableLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblUnknown = new System.Windows.Forms.Label();
            this.flpUSB = new System.Windows.Forms.FlowLayoutPanel();
            this.pbSep = new System.Windows.Forms.PictureBox();
            this.tlpBtns = new System.Windows.Forms.TableLayoutPanel();
            this.btnMain = new System.Windows.Forms.Button();
            this.bgwWifiLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwUSBLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadCurrent = new System.ComponentModel.BackgroundWorker();
            this.bgwUDP = new System.ComponentModel.BackgroundWorker();
            this.bgwRecv = new System.ComponentModel.BackgroundWorker();
            this.ttTip = new System.Windows.Forms.ToolTip(this.components);
            this.bgwBluetooth = new System.ComponentModel.BackgroundWorker();
            this.tlpBody = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.plSearch = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.pbIntroduce = new System.Windows.Forms.PictureBox();
            this.lblServerVersion = new System.Windows.Forms.Label();
            this.lblTilte = new System.Windows.Forms.Label();
            this.tbIntro = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.bgwVersion = new System.ComponentModel.BackgroundWorker();
            this.connectTimer = new System.Windows.Forms.Timer(this.components);
            this.bgwDirectConnect = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadHistory = new System.ComponentModel.BackgroundWorker();
            this.tlpDevices = new System.Windows.Forms.TableLayoutPanel();
            this.tlpHead.SuspendLayout();
            this.tlpDevicesBtes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSep)).BeginInit();
            this.tlpBtns.SuspendLayout();
            this.tlpBody.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpDevices.SuspendLayout();
            this.plSearch.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIntroduce)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpHead
            // 
            this.tlpHead.BackColor = System.Drawing.Color.Transparent;
            this.tlpHead.ColumnCount = 4;
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 197F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHead.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tlpHead.Controls.Add(this.lblChooseTitle, 0, 1);
            this.tlpHead.Controls.Add(this.tlpDevicesBtes, 3, 1);
            this.tlpHead.Controls.Add(this.lblUnknown, 1, 1);
            this.tlpHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHead.Location = new System.Drawing.Point(8, 0);
            this.tlpHead.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.tlpHead.Name = "tlpHead";
            this.tlpHead.RowCount = 2;
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tlpHead.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHead.Size = new System.Drawing.Size(429, 48);
            this.tlpHead.TabIndex = 11;
            // 
            // lblChooseTitle
            // 
            this.lblChooseTitle.AutoSize = true;
            this.lblChooseTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblChooseTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.lblChooseTitle.Location = new System.Drawing.Point(3, 9);
            this.lblChooseTitle.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblChooseTitle.MinimumSize = new System.Drawing.Size(0, 35);
            this.lblChooseTitle.Name = "lblChooseTitle";
            this.lblChooseTitle.Size = new System.Drawing.Size(124, 35);
            this.lblChooseTitle.TabIndex = 0;
            this.lblChooseTitle.Text = "Choose Devices";
            this.lblChooseTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpDevicesBtes
            // 
            this.tlpDevicesBtes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlpDevicesBtes.BackgroundImage")));
            this.tlpDevicesBtes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tlpDevicesBtes.ColumnCount = 2;
            this.tlpDevicesBtes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpDevicesBtes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpDevicesBtes.Controls.Add(this.btnAdd, 0, 0);
            this.tlpDevicesBtes.Controls.Add(this.btnRefresh, 1, 0);
            this.tlpDevicesBtes.Location = new System.Drawing.Point(355, 14);
            this.tlpDevicesBtes.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.tlpDevicesBtes.Name = "tlpDevicesBtes";
            this.tlpDevicesBtes.RowCount = 1;
            this.tlpDevicesBtes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpDevicesBtes.Size = new System.Drawing.Size(71, 29);
            this.tlpDevicesBtes.TabIndex = 51;
            // 
            // btnAdd
            // 
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gainsboro;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = global::Telrilin.DesktopManager.Framework.Properties.Resources.add_icon;
            this.btnAdd.Location = new System.Drawing.Point(3, 3);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAdd.Size = new System.Drawing.Size(32, 23);
            this.btnAdd.TabIndex = 50;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gainsboro;
            this.btnRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.Image = global::Telrilin.DesktopManager.Framework.Properties.Resources.refresh;
            this.btnRefresh.Location = new System.Drawing.Point(35, 3);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(33, 23);
            this.btnRefresh.TabIndex = 49;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblUnknown
            // 
            this.lblUnknown.AutoSize = true;
            this.lblUnknown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUnknown.ForeColor = System.Drawing.Color.Navy;
            this.lblUnknown.Location = new System.Drawing.Point(130, 9);
            this.lblUnknown.Margin = new System.Windows.Forms.Padding(0);
            this.lblUnknown.MinimumSize = new System.Drawing.Size(0, 35);
            this.lblUnknown.Name = "lblUnknown";
            this.lblUnknown.Size = new System.Drawing.Size(178, 35);
            this.lblUnknown.TabIndex = 51;
            this.lblUnknown.Text = "(Can not connect to Android device)";
            this.lblUnknown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUnknown.Click += new System.EventHandler(this.lblUnknown_Click);
            // 
            // flpUSB
            // 
            this.flpUSB.BackColor = System.Drawing.Color.Transparent;
            this.flpUSB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.flpUSB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpUSB.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpUSB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.flpUSB.Location = new System.Drawing.Point(8, 137);
            this.flpUSB.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.flpUSB.Name = "flpUSB";
            this.flpUSB.Size = new System.Drawing.Size(429, 358);
            this.flpUSB.TabIndex = 10;
            // 
            // pbSep
            // 
            this.pbSep.BackgroundImage = global::Telrilin.DesktopManager.Framework.Properties.Resources.line;
            this.pbSep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSep.Location = new System.Drawing.Point(8, 51);
            this.pbSep.Name = "pbSep";
            this.pbSep.Size = new System.Drawing.Size(429, 1);
            this.pbSep.TabIndex = 12;
            this.pbSep.TabStop = false;
            // 
            // tlpBtns
            // 
            this.tlpBtns.BackColor = System.Drawing.Color.Transparent;
            this.tlpBtns.ColumnCount = 2;
            this.tlpBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBtns.Controls.Add(this.btnMain, 1, 0);
            this.tlpBtns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBtns.Location = new System.Drawing.Point(0, 0);
            this.tlpBtns.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBtns.Name = "tlpBtns";
            this.tlpBtns.RowCount = 1;
            this.tlpBtns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBtns.Size = new System.Drawing.Size(450, 35);
            this.tlpBtns.TabIndex = 12;
            // 
            // btnMain
            // 
            this.btnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMain.FlatAppearance.BorderSize = 0;
            this.btnMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.btnMain.Image = global::Telrilin.DesktopManager.Framework.Properties.Resources.btn6;
            this.btnMain.Location = new System.Drawing.Point(370, 0);
            this.btnMain.Margin = new System.Windows.Forms.Padding(0);
            this.btnMain.Name = "btnMain";
            this.btnMain.Size = new System.Drawing.Size(80, 35);
            this.btnMain.TabIndex = 22;
            this.btnMain.Text = "Home";
            this.btnMain.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMain.UseVisualStyleBackColor = false;
            this.btnMain.Click += new System.EventHandler(this.btnMain_Click);
            // 
            // bgwWifiLoad
            // 
            this.bgwWifiLoad.WorkerReportsProgress = true;
            this.bgwWifiLoad.WorkerSupportsCancellation = true;
            this.bgwWifiLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwWifiLoad_DoWork);
            this.bgwWifiLoad.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwWifiLoad_ProgressChanged);
            // 
            // bgwUSBLoad
            // 
            this.bgwUSBLoad.WorkerReportsProgress = true;
            this.bgwUSBLoad.WorkerSupportsCancellation = true;
            this.bgwUSBLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUSBLoad_DoWork);
            this.bgwUSBLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUSBLoad_RunWorkerCompleted);
            this.bgwUSBLoad.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwUSBLoad_ProgressChanged);
            // 
            // bgwLoadCurrent
            // 
            this.bgwLoadCurrent.WorkerReportsProgress = true;
            this.bgwLoadCurrent.WorkerSupportsCancellation = true;
            this.bgwLoadCurrent.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadCurrent_DoWork);
            this.bgwLoadCurrent.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadCurrent_RunWorkerCompleted);
            this.bgwLoadCurrent.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwLoadCurrent_ProgressChanged);
            // 
            // bgwUDP
            // 
            this.bgwUDP.WorkerReportsProgress = true;
            this.bgwUDP.WorkerSupportsCancellation = true;
            this.bgwUDP.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUDP_DoWork);
            this.bgwUDP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUDP_RunWorkerCompleted);
            this.bgwUDP.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwUDP_ProgressChanged);
            // 
            // bgwRecv
            // 
            this.bgwRecv.WorkerReportsProgress = true;
            this.bgwRecv.WorkerSupportsCancellation = true;
            this.bgwRecv.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRecv_DoWork);
            this.bgwRecv.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRecv_ProgressChanged);
            // 
            // bgwBluetooth
            // 
            this.bgwBluetooth.WorkerReportsProgress = true;
            this.bgwBluetooth.WorkerSupportsCancellation = true;
            this.bgwBluetooth.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwBluetooth_DoWork);
            this.bgwBluetooth.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwBluetooth_ProgressChanged);
            // 
            // tlpBody
            // 
            this.tlpBody.ColumnCount = 4;
            this.tlpBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 520F));
            this.tlpBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 450F));
            this.tlpBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBody.Controls.Add(this.tlpRight, 2, 0);
            this.tlpBody.Controls.Add(this.tlpLeft, 1, 0);
            this.tlpBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBody.Location = new System.Drawing.Point(0, 0);
            this.tlpBody.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBody.Name = "tlpBody";
            this.tlpBody.RowCount = 2;
            this.tlpBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 530F));
            this.tlpBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBody.Size = new System.Drawing.Size(964, 506);
            this.tlpBody.TabIndex = 0;
            // 
            // tlpRight
            // 
            this.tlpRight.BackColor = System.Drawing.Color.Transparent;
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.tlpDevices, 0, 1);
            this.tlpRight.Controls.Add(this.tlpBtns, 0, 0);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Location = new System.Drawing.Point(517, 0);
            this.tlpRight.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Size = new System.Drawing.Size(450, 530);
            this.tlpRight.TabIndex = 0;
            // 
            // tlpDevices
            // 
            this.tlpDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.tlpDevices.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tlpDevices.ColumnCount = 1;
            this.tlpDevices.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDevices.Controls.Add(this.plSearch, 0, 2);
            this.tlpDevices.Controls.Add(this.tlpHead, 0, 0);
            this.tlpDevices.Controls.Add(this.flpUSB, 0, 3);
            this.tlpDevices.Controls.Add(this.pbSep, 0, 1);
            this.tlpDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDevices.Location = new System.Drawing.Point(0, 35);
            this.tlpDevices.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.tlpDevices.Name = "tlpDevices";
            this.tlpDevices.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.tlpDevices.RowCount = 4;
            this.tlpDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tlpDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tlpDevices.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDevices.Size = new System.Drawing.Size(445, 495);
            this.tlpDevices.TabIndex = 0;
            // 
            // plSearch
            // 
            this.plSearch.Controls.Add(this.label1);
            this.plSearch.Controls.Add(this.lpLoad);
            this.plSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.plSearch.Location = new System.Drawing.Point(8, 58);
            this.plSearch.Name = "plSearch";
            this.plSearch.Size = new System.Drawing.Size(426, 74);
            this.plSearch.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.label1.Location = new System.Drawing.Point(75, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 15);
            this.label1.TabIndex = 42;
            this.label1.Text = "Searching...";
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BaseColor = System.Drawing.Color.DimGray;
            this.lpLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.lpLoad.Location = new System.Drawing.Point(28, 20);
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new System.Drawing.Size(41, 35);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 41;
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.pbIntroduce, 0, 2);
            this.tlpLeft.Controls.Add(this.lblServerVersion, 0, 4);
            this.tlpLeft.Controls.Add(this.lblTilte, 0, 0);
            this.tlpLeft.Controls.Add(this.tbIntro, 0, 1);
            this.tlpLeft.Controls.Add(this.textBox1, 0, 3);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(-3, 0);
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 5;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 67F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.Size = new System.Drawing.Size(520, 530);
            this.tlpLeft.TabIndex = 1;
            // 
            // pbIntroduce
            // 
            this.pbIntroduce.BackColor = System.Drawing.Color.Transparent;
            this.pbIntroduce.BackgroundImage = global::Telrilin.DesktopManager.Framework.Properties.Resources.introduce;
            this.pbIntroduce.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbIntroduce.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbIntroduce.Location = new System.Drawing.Point(0, 108);
            this.pbIntroduce.Margin = new System.Windows.Forms.Padding(0);
            this.pbIntroduce.Name = "pbIntroduce";
            this.pbIntroduce.Size = new System.Drawing.Size(512, 291);
            this.pbIntroduce.TabIndex = 0;
            this.pbIntroduce.TabStop = false;
            // 
            // lblServerVersion
            // 
            this.lblServerVersion.AutoSize = true;
            this.lblServerVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblServerVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblServerVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.lblServerVersion.Location = new System.Drawing.Point(3, 466);
            this.lblServerVersion.Name = "lblServerVersion";
            this.lblServerVersion.Size = new System.Drawing.Size(514, 15);
            this.lblServerVersion.TabIndex = 1;
            this.lblServerVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTilte
            // 
            this.lblTilte.AutoSize = true;
            this.lblTilte.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.lblTilte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTilte.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTilte.ForeColor = System.Drawing.Color.Green;
            this.lblTilte.Location = new System.Drawing.Point(3, 0);
            this.lblTilte.Name = "lblTilte";
            this.lblTilte.Size = new System.Drawing.Size(514, 61);
            this.lblTilte.TabIndex = 1;
            this.lblTilte.Text = "Welcome to Mobisynapse";
            this.lblTilte.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbIntro
            // 
            this.tbIntro.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.tbIntro.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbIntro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbIntro.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.tbIntro.Location = new System.Drawing.Point(20, 66);
            this.tbIntro.Margin = new System.Windows.Forms.Padding(20, 5, 20, 0);
            this.tbIntro.Multiline = true;
            this.tbIntro.Name = "tbIntro";
            this.tbIntro.ReadOnly = true;
            this.tbIntro.Size = new System.Drawing.Size(472, 35);
            this.tbIntro.TabIndex = 2;
            this.tbIntro.Text = "Mobisynapse is Android desktop manager. It is Android PC utility software. It provides the features, such as backup/restore, transferring files, syncing apps/contact/music etc.";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.textBox1.Location = new System.Drawing.Point(20, 404);
            this.textBox1.Margin = new System.Windows.Forms.Padding(20, 5, 20, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(472, 62);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // bgwVersion
            // 
            this.bgwVersion.WorkerSupportsCancellation = true;
            this.bgwVersion.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwVersion_DoWork);
            this.bgwVersion.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwVersion_RunWorkerCompleted);
            // 
            // connectTimer
            // 
            this.connectTimer.Interval = 10000;
            this.connectTimer.Tick += new System.EventHandler(this.connectTimer_Tick);
            // 
            // bgwDirectConnect
            // 
            this.bgwDirectConnect.WorkerReportsProgress = true;
            this.bgwDirectConnect.WorkerSupportsCancellation = true;
            this.bgwDirectConnect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDirectConnect_DoWork);
            this.bgwDirectConnect.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDirectConnect_RunWorkerCompleted);
            this.bgwDirectConnect.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwDirectConnect_ProgressChanged);
            // 
            // bgwLoadHistory
            // 
            this.bgwLoadHistory.WorkerReportsProgress = true;
            this.bgwLoadHistory.WorkerSupportsCancellation = true;
            this.bgwLoadHistory.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadHistory_DoWork);
            this.bgwLoadHistory.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadHistory_RunWorkerCompleted);
            this.bgwLoadHistory.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwLoadHistory_ProgressChanged);
            // 
            // UCWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.Controls.Add(this.tlpBody);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "UCWelcome";
            this.Size = new System.Drawing.Size(964, 506);
            this.Load += new System.EventHandler(this.UCWelcome_Load);
            this.tlpHead.ResumeLayout(false);
            this.tlpHead.PerformLayout();
            this.tlpDevicesBtes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSep)).EndInit();
            this.tlpBtns.ResumeLayout(false);
            this.tlpBody.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpDevices.ResumeLayout(false);
            this.plSearch.ResumeLayout(false);
            this.plSearch.PerformLayout();
            this.tlpLeft.ResumeLayout(false);
            this.tlpLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIntroduce)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblChooseTitle;
        private System.Windows.Forms.FlowLayoutPanel flpUSB;
        private System.Windows.Forms.TableLayoutPanel tlpHead;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnAdd;
        private System.ComponentModel.BackgroundWorker bgwWifiLoad;
        private System.ComponentModel.BackgroundWorker bgwUSBLoad;
        private System.ComponentModel.BackgroundWorker bgwLoadCurrent;
        private System.ComponentModel.BackgroundWorker bgwUDP;
        private System.ComponentModel.BackgroundWorker bgwRecv;
        private System.Windows.Forms.ToolTip ttTip;
        private System.ComponentModel.BackgroundWorker bgwBluetooth;
        private System.Windows.Forms.TableLayoutPanel tlpBody;
        private System.Windows.Forms.Label lblServerVersion;
        private System.ComponentModel.BackgroundWorker bgwVersion;
        private System.Windows.Forms.Label lblUnknown;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.PictureBox pbIntroduce;
        private System.Windows.Forms.TableLayoutPanel tlpBtns;
        private System.Windows.Forms.Button btnMain;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private System.Windows.Forms.Label lblTilte;
        private System.Windows.Forms.PictureBox pbSep;
        private System.Windows.Forms.TableLayoutPanel tlpDevicesBtes;
        internal System.Windows.Forms.TextBox tbIntro;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Timer connectTimer;
        private System.ComponentModel.BackgroundWorker bgwDirectConnect;
        private System.ComponentModel.BackgroundWorker bgwLoadHistory;
        private System.Windows.Forms.Panel plSearch;
        private System.Windows.Forms.Label label1;
        private CSharpWin.LoadingProgress lpLoad;
        private System.Windows.Forms.TableLayoutPanel tlpDevices;
    }
}
