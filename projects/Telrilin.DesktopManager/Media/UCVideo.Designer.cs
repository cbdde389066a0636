namespace Telrilin.DesktopManager.Media
{
    partial class UCVideo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("All Videos", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("The last 7 days", 2, 2);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("The last 1 month", 2, 2);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCVideo));
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tvLocal = new System.Windows.Forms.TreeView();
            this.ilNodeImage = new System.Windows.Forms.ImageList(this.components);
            this.tlpLibTop = new System.Windows.Forms.TableLayoutPanel();
            this.btnLib = new System.Windows.Forms.Button();
            this.btnLibDown = new System.Windows.Forms.Button();
            this.tvDevice = new System.Windows.Forms.TreeView();
            this.tlpDeviceTop = new System.Windows.Forms.TableLayoutPanel();
            this.tlpDevice = new System.Windows.Forms.TableLayoutPanel();
            this.btnDevice = new System.Windows.Forms.Button();
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightTop = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefreshVideo = new System.Windows.Forms.Button();
            this.lpLoadVideo = new CSharpWin.LoadingProgress();
            this.btnPlayVideo = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tlpView = new System.Windows.Forms.TableLayoutPanel();
            this.btnBigView = new System.Windows.Forms.Button();
            this.btnListView = new System.Windows.Forms.Button();
            this.btnMore = new System.Windows.Forms.Button();
            this.lblLoadNum = new System.Windows.Forms.Label();
            this.btnSync = new System.Windows.Forms.Button();
            this.lvVideo = new IListView.IListView(this.components);
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.chDuration = new System.Windows.Forms.ColumnHeader();
            this.chTime = new System.Windows.Forms.ColumnHeader();
            this.ilPhoto = new System.Windows.Forms.ImageList(this.components);
            this.ilSmallPhoto = new System.Windows.Forms.ImageList(this.components);
            this.bgwRefresh = new System.ComponentModel.BackgroundWorker();
            this.cmsTVMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsDGVMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDGVPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDGVRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDGVDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDGVExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ttButton = new System.Windows.Forms.ToolTip(this.components);
            this.cmsMore = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDropEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDropEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropInvertSel = new System.Windows.Forms.ToolStripMenuItem();
            this.bgwReload = new System.ComponentModel.BackgroundWorker();
            this.cmsLib = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiReload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAddFileToLib = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddFolderToLib = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlpLocalNoRes = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.tlpBack.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpLibTop.SuspendLayout();
            this.tlpDeviceTop.SuspendLayout();
            this.tlpDevice.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpRightTop.SuspendLayout();
            this.tlpView.SuspendLayout();
            this.cmsTVMenu.SuspendLayout();
            this.cmsDGVMenu.SuspendLayout();
            this.cmsMore.SuspendLayout();
            this.cmsEdit.SuspendLayout();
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
            this.tlpBack.Size = new System.Drawing.Size(965, 556);
            this.tlpBack.TabIndex = 0;
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.tvLocal, 0, 1);
            this.tlpLeft.Controls.Add(this.tlpLibTop, 0, 0);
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
            this.tlpLeft.Size = new System.Drawing.Size(220, 530);
            this.tlpLeft.TabIndex = 4;
            // 
            // tvLocal
            // 
            this.tvLocal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvLocal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvLocal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvLocal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.tvLocal.FullRowSelect = true;
            this.tvLocal.ImageIndex = 0;
            this.tvLocal.ImageList = this.ilNodeImage;
            this.tvLocal.Indent = 20;
            this.tvLocal.ItemHeight = 35;
            this.tvLocal.Location = new System.Drawing.Point(0, 22);
            this.tvLocal.Margin = new System.Windows.Forms.Padding(0);
            this.tvLocal.Name = "tvLocal";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node0";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = "0";
            treeNode1.Text = "All Videos";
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
            this.tvLocal.TabIndex = 33;
            this.tvLocal.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvLocal_NodeMouseClick);
            // 
            // ilNodeImage
            // 
            this.ilNodeImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilNodeImage.ImageStream")));
            this.ilNodeImage.TransparentColor = System.Drawing.Color.Transparent;
            this.ilNodeImage.Images.SetKeyName(0, "videos.png");
            this.ilNodeImage.Images.SetKeyName(1, "folder_close.png");
            this.ilNodeImage.Images.SetKeyName(2, "alarm-icon.png");
            // 
            // tlpLibTop
            // 
            this.tlpLibTop.BackgroundImage = global::Media.Properties.Resources.left_bg_hl;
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
            this.btnLib.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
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
            this.btnLibDown.Image = global::Media.Properties.Resources.arrow_down;
            this.btnLibDown.Location = new System.Drawing.Point(203, 3);
            this.btnLibDown.Name = "btnLibDown";
            this.btnLibDown.Size = new System.Drawing.Size(14, 16);
            this.btnLibDown.TabIndex = 3;
            this.btnLibDown.UseVisualStyleBackColor = false;
            this.btnLibDown.Click += new System.EventHandler(this.btnLibDown_Click);
            // 
            // tvDevice
            // 
            this.tvDevice.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvDevice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.tvDevice.FullRowSelect = true;
            this.tvDevice.HideSelection = false;
            this.tvDevice.ImageIndex = 0;
            this.tvDevice.ImageList = this.ilNodeImage;
            this.tvDevice.ItemHeight = 35;
            this.tvDevice.Location = new System.Drawing.Point(0, 150);
            this.tvDevice.Margin = new System.Windows.Forms.Padding(0);
            this.tvDevice.Name = "tvDevice";
            this.tvDevice.SelectedImageIndex = 0;
            this.tvDevice.ShowLines = false;
            this.tvDevice.ShowNodeToolTips = true;
            this.tvDevice.Size = new System.Drawing.Size(220, 380);
            this.tvDevice.TabIndex = 42;
            this.tvDevice.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDevice_NodeMouseClick);
            this.tvDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvDevice_MouseDown);
            // 
            // tlpDeviceTop
            // 
            this.tlpDeviceTop.BackgroundImage = global::Media.Properties.Resources.left_bg;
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
            this.btnDevice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(147)))), ((int)(((byte)(147)))));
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
            this.tlpRight.Controls.Add(this.tlpRightTop, 0, 0);
            this.tlpRight.Controls.Add(this.lvVideo, 0, 1);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Location = new System.Drawing.Point(222, 0);
            this.tlpRight.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Size = new System.Drawing.Size(743, 556);
            this.tlpRight.TabIndex = 1;
            // 
            // tlpRightTop
            // 
            this.tlpRightTop.BackColor = System.Drawing.Color.Transparent;
            this.tlpRightTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlpRightTop.BackgroundImage")));
            this.tlpRightTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tlpRightTop.ColumnCount = 9;
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRightTop.Controls.Add(this.btnRefreshVideo, 0, 0);
            this.tlpRightTop.Controls.Add(this.lpLoadVideo, 7, 0);
            this.tlpRightTop.Controls.Add(this.btnPlayVideo, 1, 0);
            this.tlpRightTop.Controls.Add(this.btnEdit, 2, 0);
            this.tlpRightTop.Controls.Add(this.tlpView, 6, 0);
            this.tlpRightTop.Controls.Add(this.btnMore, 3, 0);
            this.tlpRightTop.Controls.Add(this.lblLoadNum, 8, 0);
            this.tlpRightTop.Controls.Add(this.btnSync, 4, 0);
            this.tlpRightTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRightTop.Location = new System.Drawing.Point(0, 0);
            this.tlpRightTop.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRightTop.Name = "tlpRightTop";
            this.tlpRightTop.RowCount = 1;
            this.tlpRightTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.Size = new System.Drawing.Size(743, 35);
            this.tlpRightTop.TabIndex = 0;
            // 
            // btnRefreshVideo
            // 
            this.btnRefreshVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshVideo.BackgroundImage")));
            this.btnRefreshVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefreshVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefreshVideo.FlatAppearance.BorderSize = 0;
            this.btnRefreshVideo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshVideo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshVideo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnRefreshVideo.Location = new System.Drawing.Point(3, 5);
            this.btnRefreshVideo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnRefreshVideo.Name = "btnRefreshVideo";
            this.btnRefreshVideo.Size = new System.Drawing.Size(64, 26);
            this.btnRefreshVideo.TabIndex = 38;
            this.btnRefreshVideo.Text = "Refresh";
            this.btnRefreshVideo.UseVisualStyleBackColor = true;
            this.btnRefreshVideo.Click += new System.EventHandler(this.btnRefreshVideo_Click);
            this.btnRefreshVideo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnRefreshVideo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // lpLoadVideo
            // 
            this.lpLoadVideo.BackColor = System.Drawing.Color.Transparent;
            this.lpLoadVideo.BaseColor = System.Drawing.Color.Transparent;
            this.lpLoadVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpLoadVideo.ForeColor = System.Drawing.Color.White;
            this.lpLoadVideo.Location = new System.Drawing.Point(607, 3);
            this.lpLoadVideo.Name = "lpLoadVideo";
            this.lpLoadVideo.RingThickness = 1;
            this.lpLoadVideo.RotationSpeed = 10;
            this.lpLoadVideo.Size = new System.Drawing.Size(23, 29);
            this.lpLoadVideo.SpokeNumber = 40;
            this.lpLoadVideo.SpokeThickness = 2;
            this.lpLoadVideo.TabIndex = 34;
            // 
            // btnPlayVideo
            // 
            this.btnPlayVideo.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnPlayVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPlayVideo.BackgroundImage")));
            this.btnPlayVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPlayVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPlayVideo.FlatAppearance.BorderSize = 0;
            this.btnPlayVideo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPlayVideo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPlayVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlayVideo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnPlayVideo.Location = new System.Drawing.Point(73, 5);
            this.btnPlayVideo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnPlayVideo.Name = "btnPlayVideo";
            this.btnPlayVideo.Size = new System.Drawing.Size(67, 26);
            this.btnPlayVideo.TabIndex = 34;
            this.btnPlayVideo.Tag = "Video";
            this.btnPlayVideo.Text = "Play";
            this.btnPlayVideo.UseVisualStyleBackColor = true;
            this.btnPlayVideo.Click += new System.EventHandler(this.btnPlayVideo_Click);
            this.btnPlayVideo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnPlayVideo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnEdit
            // 
            this.btnEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEdit.BackgroundImage")));
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnEdit.Image = global::Media.Properties.Resources.arrow_down;
            this.btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEdit.Location = new System.Drawing.Point(146, 5);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(65, 26);
            this.btnEdit.TabIndex = 52;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnEdit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // tlpView
            // 
            this.tlpView.BackColor = System.Drawing.Color.Transparent;
            this.tlpView.ColumnCount = 2;
            this.tlpView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpView.Controls.Add(this.btnBigView, 1, 0);
            this.tlpView.Controls.Add(this.btnListView, 0, 0);
            this.tlpView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpView.Location = new System.Drawing.Point(561, 0);
            this.tlpView.Margin = new System.Windows.Forms.Padding(0);
            this.tlpView.Name = "tlpView";
            this.tlpView.RowCount = 1;
            this.tlpView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpView.Size = new System.Drawing.Size(43, 35);
            this.tlpView.TabIndex = 51;
            // 
            // btnBigView
            // 
            this.btnBigView.BackColor = System.Drawing.Color.Transparent;
            this.btnBigView.BackgroundImage = global::Media.Properties.Resources.Thumbnail_icon;
            this.btnBigView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBigView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBigView.FlatAppearance.BorderSize = 0;
            this.btnBigView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBigView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBigView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBigView.Location = new System.Drawing.Point(24, 9);
            this.btnBigView.Margin = new System.Windows.Forms.Padding(3, 9, 3, 9);
            this.btnBigView.Name = "btnBigView";
            this.btnBigView.Size = new System.Drawing.Size(16, 17);
            this.btnBigView.TabIndex = 1;
            this.btnBigView.UseVisualStyleBackColor = false;
            this.btnBigView.Click += new System.EventHandler(this.btnBigView_Click);
            // 
            // btnListView
            // 
            this.btnListView.BackgroundImage = global::Media.Properties.Resources.list_icon;
            this.btnListView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnListView.FlatAppearance.BorderSize = 0;
            this.btnListView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnListView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnListView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListView.Location = new System.Drawing.Point(3, 9);
            this.btnListView.Margin = new System.Windows.Forms.Padding(3, 9, 3, 9);
            this.btnListView.Name = "btnListView";
            this.btnListView.Size = new System.Drawing.Size(15, 17);
            this.btnListView.TabIndex = 0;
            this.btnListView.UseVisualStyleBackColor = true;
            this.btnListView.Click += new System.EventHandler(this.btnListView_Click);
            // 
            // btnMore
            // 
            this.btnMore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMore.BackgroundImage")));
            this.btnMore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMore.FlatAppearance.BorderSize = 0;
            this.btnMore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMore.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnMore.Image = global::Media.Properties.Resources.arrow_down;
            this.btnMore.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMore.Location = new System.Drawing.Point(217, 5);
            this.btnMore.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(63, 26);
            this.btnMore.TabIndex = 53;
            this.btnMore.Text = "More";
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            this.btnMore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnMore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // lblLoadNum
            // 
            this.lblLoadNum.AutoSize = true;
            this.lblLoadNum.BackColor = System.Drawing.Color.Transparent;
            this.lblLoadNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoadNum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblLoadNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLoadNum.ForeColor = System.Drawing.Color.Transparent;
            this.lblLoadNum.Location = new System.Drawing.Point(636, 0);
            this.lblLoadNum.Name = "lblLoadNum";
            this.lblLoadNum.Size = new System.Drawing.Size(104, 35);
            this.lblLoadNum.TabIndex = 54;
            this.lblLoadNum.Text = "0";
            this.lblLoadNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.btnSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnSync.Location = new System.Drawing.Point(286, 5);
            this.btnSync.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(64, 26);
            this.btnSync.TabIndex = 57;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = false;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // lvVideo
            // 
            this.lvVideo.AllowDrop = true;
            this.lvVideo.AutoSort = false;
            this.lvVideo.BackColor = System.Drawing.Color.White;
            this.lvVideo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvVideo.CheckBoxes = true;
            this.lvVideo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chSize,
            this.chDuration,
            this.chTime});
            this.lvVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVideo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvVideo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.lvVideo.FullRowSelect = true;
            this.lvVideo.GridLines = true;
            this.lvVideo.LargeImageList = this.ilPhoto;
            this.lvVideo.LastSortColumn = -1;
            this.lvVideo.Location = new System.Drawing.Point(0, 35);
            this.lvVideo.Margin = new System.Windows.Forms.Padding(0);
            this.lvVideo.Name = "lvVideo";
            this.lvVideo.Size = new System.Drawing.Size(743, 521);
            this.lvVideo.SmallImageList = this.ilSmallPhoto;
            this.lvVideo.SortColumn = -1;
            this.lvVideo.TabIndex = 39;
            this.lvVideo.UseCompatibleStateImageBehavior = false;
            this.lvVideo.View = System.Windows.Forms.View.Details;
            this.lvVideo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvVedio_MouseDoubleClick);
            this.lvVideo.Validated += new System.EventHandler(this.lvVedio_Validated);
            this.lvVideo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvVedio_MouseDown);
            this.lvVideo.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvVedio_ItemSelectionChanged);
            this.lvVideo.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvVedio_ItemDrag);
            this.lvVideo.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvVedio_ColumnClick);
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 200;
            // 
            // chSize
            // 
            this.chSize.Text = "Size";
            this.chSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chSize.Width = 140;
            // 
            // chDuration
            // 
            this.chDuration.Text = "Duration";
            this.chDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDuration.Width = 140;
            // 
            // chTime
            // 
            this.chTime.Text = "Modified Date";
            this.chTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chTime.Width = 178;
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
            // bgwRefresh
            // 
            this.bgwRefresh.WorkerReportsProgress = true;
            this.bgwRefresh.WorkerSupportsCancellation = true;
            this.bgwRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            this.bgwRefresh.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRefresh_ProgressChanged);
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
            this.tsmiCreate.BackColor = System.Drawing.Color.WhiteSmoke;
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
            this.tsmiRemove.BackColor = System.Drawing.Color.WhiteSmoke;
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
            this.tsmiExport.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiExport.Name = "tsmiExport";
            this.tsmiExport.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiExport.Size = new System.Drawing.Size(88, 26);
            this.tsmiExport.Text = "Export";
            this.tsmiExport.Click += new System.EventHandler(this.tsmiExport_Click);
            // 
            // cmsDGVMenu
            // 
            this.cmsDGVMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsDGVMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDGVPlay,
            this.toolStripSeparator1,
            this.tsmiDGVRename,
            this.tsmiDGVDelete,
            this.toolStripSeparator2,
            this.tsmiDGVExport});
            this.cmsDGVMenu.Name = "cmsDGVMenu";
            this.cmsDGVMenu.ShowImageMargin = false;
            this.cmsDGVMenu.Size = new System.Drawing.Size(89, 126);
            // 
            // tsmiDGVPlay
            // 
            this.tsmiDGVPlay.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiDGVPlay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiDGVPlay.Name = "tsmiDGVPlay";
            this.tsmiDGVPlay.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDGVPlay.Size = new System.Drawing.Size(88, 28);
            this.tsmiDGVPlay.Text = "Play";
            this.tsmiDGVPlay.Click += new System.EventHandler(this.playToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(85, 6);
            // 
            // tsmiDGVRename
            // 
            this.tsmiDGVRename.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiDGVRename.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiDGVRename.Name = "tsmiDGVRename";
            this.tsmiDGVRename.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiDGVRename.Size = new System.Drawing.Size(88, 26);
            this.tsmiDGVRename.Text = "Rename";
            this.tsmiDGVRename.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // tsmiDGVDelete
            // 
            this.tsmiDGVDelete.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiDGVDelete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiDGVDelete.Name = "tsmiDGVDelete";
            this.tsmiDGVDelete.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDGVDelete.Size = new System.Drawing.Size(88, 28);
            this.tsmiDGVDelete.Text = "Delete";
            this.tsmiDGVDelete.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(85, 6);
            // 
            // tsmiDGVExport
            // 
            this.tsmiDGVExport.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tsmiDGVExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsmiDGVExport.Name = "tsmiDGVExport";
            this.tsmiDGVExport.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDGVExport.Size = new System.Drawing.Size(88, 28);
            this.tsmiDGVExport.Text = "Export";
            this.tsmiDGVExport.Click += new System.EventHandler(this.exporToolStripMenuItem1_Click);
            // 
            // cmsMore
            // 
            this.cmsMore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.cmsMore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDropEmail,
            this.tsmiConvert});
            this.cmsMore.Name = "cmsMore";
            this.cmsMore.ShowImageMargin = false;
            this.cmsMore.Size = new System.Drawing.Size(99, 58);
            // 
            // tsmiDropEmail
            // 
            this.tsmiDropEmail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropEmail.BackgroundImage")));
            this.tsmiDropEmail.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropEmail.Name = "tsmiDropEmail";
            this.tsmiDropEmail.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropEmail.Size = new System.Drawing.Size(98, 28);
            this.tsmiDropEmail.Text = "Email";
            this.tsmiDropEmail.Click += new System.EventHandler(this.tsmiDropEmail_Click);
            // 
            // tsmiConvert
            // 
            this.tsmiConvert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiConvert.BackgroundImage")));
            this.tsmiConvert.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiConvert.Name = "tsmiConvert";
            this.tsmiConvert.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiConvert.Size = new System.Drawing.Size(98, 26);
            this.tsmiConvert.Text = "Convertor";
            this.tsmiConvert.Click += new System.EventHandler(this.tsmiConvert_Click);
            // 
            // cmsEdit
            // 
            this.cmsEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.cmsEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDropEdit,
            this.tsmiDropDelete,
            this.tsmiSelect,
            this.tsmiDropSelAll,
            this.tsmiDropInvertSel});
            this.cmsEdit.Name = "cmsEdit";
            this.cmsEdit.ShowImageMargin = false;
            this.cmsEdit.Size = new System.Drawing.Size(126, 142);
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
            this.tsmiAddFolderToLib});
            this.cmsLib.Name = "cmsLib";
            this.cmsLib.ShowImageMargin = false;
            this.cmsLib.Size = new System.Drawing.Size(151, 94);
            // 
            // tsmiReload
            // 
            this.tsmiReload.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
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
            this.tsmiAddFileToLib.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.tsmiAddFileToLib.Name = "tsmiAddFileToLib";
            this.tsmiAddFileToLib.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiAddFileToLib.Size = new System.Drawing.Size(150, 28);
            this.tsmiAddFileToLib.Text = "Add Files to Library";
            this.tsmiAddFileToLib.Click += new System.EventHandler(this.tsmiAddFileToLib_Click);
            // 
            // tsmiAddFolderToLib
            // 
            this.tsmiAddFolderToLib.BackColor = System.Drawing.Color.Transparent;
            this.tsmiAddFolderToLib.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.tsmiAddFolderToLib.Name = "tsmiAddFolderToLib";
            this.tsmiAddFolderToLib.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiAddFolderToLib.Size = new System.Drawing.Size(150, 28);
            this.tsmiAddFolderToLib.Text = "Add Folder to Library";
            this.tsmiAddFolderToLib.Click += new System.EventHandler(this.tsmiAddFolderToLib_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.FillWeight = 140F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Title";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 160F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Size";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 160;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 160F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Time";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 160;
            // 
            // tlpLocalNoRes
            // 
            this.tlpLocalNoRes.ColumnCount = 1;
            this.tlpLocalNoRes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpLocalNoRes.Controls.Add(this.label1, 0, 0);
            this.tlpLocalNoRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLocalNoRes.Location = new System.Drawing.Point(353, 0);
            this.tlpLocalNoRes.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLocalNoRes.Name = "tlpLocalNoRes";
            this.tlpLocalNoRes.RowCount = 1;
            this.tlpLocalNoRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpLocalNoRes.Size = new System.Drawing.Size(208, 35);
            this.tlpLocalNoRes.TabIndex = 58;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 30);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 5);
            this.label1.TabIndex = 0;
            this.label1.Text = "No video on your local library on your PC. If you want to view the video, please click \"Device\" tab on the left panel.";
            // 
            // UCVideo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCVideo";
            this.Size = new System.Drawing.Size(965, 556);
            this.Load += new System.EventHandler(this.UCVideo_Load);
            this.tlpBack.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpLibTop.ResumeLayout(false);
            this.tlpDeviceTop.ResumeLayout(false);
            this.tlpDevice.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpRightTop.ResumeLayout(false);
            this.tlpRightTop.PerformLayout();
            this.tlpView.ResumeLayout(false);
            this.cmsTVMenu.ResumeLayout(false);
            this.cmsDGVMenu.ResumeLayout(false);
            this.cmsMore.ResumeLayout(false);
            this.cmsEdit.ResumeLayout(false);
            this.cmsLib.ResumeLayout(false);
            this.tlpLocalNoRes.ResumeLayout(false);
            this.tlpLocalNoRes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private System.Windows.Forms.TableLayoutPanel tlpRightTop;
        private CSharpWin.LoadingProgress lpLoadVideo;
        private System.Windows.Forms.TreeView tvLocal;
        private System.Windows.Forms.Button btnRefreshVideo;
        private System.Windows.Forms.Button btnPlayVideo;
        private System.ComponentModel.BackgroundWorker bgwRefresh;
        private System.Windows.Forms.ContextMenuStrip cmsTVMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreate;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemove;
        private System.Windows.Forms.ToolStripMenuItem tsmiExport;
        private System.Windows.Forms.ContextMenuStrip cmsDGVMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiDGVPlay;
        private System.Windows.Forms.ToolStripMenuItem tsmiDGVDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiDGVExport;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.ToolTip ttButton;
        private System.Windows.Forms.ToolStripMenuItem tsmiDGVRename;
        private IListView.IListView lvVideo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chSize;
        private System.Windows.Forms.ColumnHeader chDuration;
        private System.Windows.Forms.ColumnHeader chTime;
        private System.Windows.Forms.TableLayoutPanel tlpView;
        private System.Windows.Forms.Button btnBigView;
        private System.Windows.Forms.Button btnListView;
        protected System.Windows.Forms.ImageList ilPhoto;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnMore;
        private System.Windows.Forms.Label lblLoadNum;
        private System.Windows.Forms.ContextMenuStrip cmsMore;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropEmail;
        private System.Windows.Forms.ToolStripMenuItem tsmiConvert;
        private System.Windows.Forms.ContextMenuStrip cmsEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropSelAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropInvertSel;
        private System.Windows.Forms.ImageList ilNodeImage;
        private System.ComponentModel.BackgroundWorker bgwReload;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.TableLayoutPanel tlpLibTop;
        private System.Windows.Forms.Button btnLib;
        private System.Windows.Forms.Button btnLibDown;
        private System.Windows.Forms.TreeView tvDevice;
        private System.Windows.Forms.TableLayoutPanel tlpDeviceTop;
        private System.Windows.Forms.TableLayoutPanel tlpDevice;
        private System.Windows.Forms.Button btnDevice;
        private System.Windows.Forms.ContextMenuStrip cmsLib;
        private System.Windows.Forms.ToolStripMenuItem tsmiReload;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddFileToLib;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddFolderToLib;
        private System.Windows.Forms.ImageList ilSmallPhoto;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.TableLayoutPanel tlpLocalNoRes;
        private System.Windows.Forms.Label label1;
    }
}
