namespace Telrilin.DesktopManager.Media
{
    partial class UCRing
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("All RingTones", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("All Notifications", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("All Alarms", 2, 2);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCRing));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tvRingTreeView = new System.Windows.Forms.TreeView();
            this.ilPhoto = new System.Windows.Forms.ImageList(this.components);
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightTop = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefreshRing = new System.Windows.Forms.Button();
            this.lpLoadRing = new CSharpWin.LoadingProgress();
            this.btnPlayRing = new System.Windows.Forms.Button();
            this.btnAddRing = new System.Windows.Forms.Button();
            this.btnExportRing = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.lblLoadStatus = new System.Windows.Forms.Label();
            this.dgvRingDataGridView = new System.Windows.Forms.DataGridView();
            this.chkBxSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bgwRefresh = new System.ComponentModel.BackgroundWorker();
            this.cmsEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDropDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropInvertSel = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.tlpBack.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpRightTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRingDataGridView)).BeginInit();
            this.cmsEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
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
            this.tlpBack.Size = new System.Drawing.Size(813, 527);
            this.tlpBack.TabIndex = 0;
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.tvRingTreeView, 0, 0);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 0);
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 1;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 527F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 527F));
            this.tlpLeft.Size = new System.Drawing.Size(220, 527);
            this.tlpLeft.TabIndex = 0;
            // 
            // tvRingTreeView
            // 
            this.tvRingTreeView.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvRingTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvRingTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvRingTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvRingTreeView.FullRowSelect = true;
            this.tvRingTreeView.ImageIndex = 0;
            this.tvRingTreeView.ImageList = this.ilPhoto;
            this.tvRingTreeView.ItemHeight = 35;
            this.tvRingTreeView.Location = new System.Drawing.Point(0, 26);
            this.tvRingTreeView.Margin = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.tvRingTreeView.Name = "tvRingTreeView";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node0";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Text = "All RingTones";
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "Node1";
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "All Notifications";
            treeNode3.ImageIndex = 2;
            treeNode3.Name = "Node2";
            treeNode3.SelectedImageIndex = 2;
            treeNode3.Text = "All Alarms";
            this.tvRingTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.tvRingTreeView.SelectedImageIndex = 0;
            this.tvRingTreeView.ShowLines = false;
            this.tvRingTreeView.Size = new System.Drawing.Size(220, 501);
            this.tvRingTreeView.TabIndex = 0x3a;
            this.tvRingTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvRingTreeView_MouseDown);
            this.tvRingTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvRingTreeView_NodeMouseClick);
            // 
            // ilPhoto
            // 
            this.ilPhoto.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPhoto.ImageStream")));
            this.ilPhoto.TransparentColor = System.Drawing.Color.Transparent;
            this.ilPhoto.Images.SetKeyName(0, "ring-icon.png");
            this.ilPhoto.Images.SetKeyName(1, "notification-icon.png");
            this.ilPhoto.Images.SetKeyName(2, "alarm-icon.png");
            // 
            // tlpRight
            // 
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.tlpRightTop, 0, 0);
            this.tlpRight.Controls.Add(this.dgvRingDataGridView, 0, 1);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Location = new System.Drawing.Point(220, 0);
            this.tlpRight.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRight.Size = new System.Drawing.Size(593, 527);
            this.tlpRight.TabIndex = 1;
            // 
            // tlpRightTop
            // 
            this.tlpRightTop.BackColor = System.Drawing.Color.Transparent;
            this.tlpRightTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlpRightTop.BackgroundImage")));
            this.tlpRightTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tlpRightTop.ColumnCount = 8;
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpRightTop.Controls.Add(this.btnRefreshRing, 0, 0);
            this.tlpRightTop.Controls.Add(this.lpLoadRing, 6, 0);
            this.tlpRightTop.Controls.Add(this.btnPlayRing, 1, 0);
            this.tlpRightTop.Controls.Add(this.btnAddRing, 3, 0);
            this.tlpRightTop.Controls.Add(this.btnExportRing, 4, 0);
            this.tlpRightTop.Controls.Add(this.btnEdit, 2, 0);
            this.tlpRightTop.Controls.Add(this.lblLoadStatus, 7, 0);
            this.tlpRightTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRightTop.Location = new System.Drawing.Point(0, 0);
            this.tlpRightTop.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRightTop.Name = "tlpRightTop";
            this.tlpRightTop.RowCount = 1;
            this.tlpRightTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.Size = new System.Drawing.Size(593, 35);
            this.tlpRightTop.TabIndex = 0;
            // 
            // btnRefreshRing
            // 
            this.btnRefreshRing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshRing.BackgroundImage")));
            this.btnRefreshRing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefreshRing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefreshRing.FlatAppearance.BorderSize = 0;
            this.btnRefreshRing.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshRing.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshRing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshRing.Location = new System.Drawing.Point(3, 5);
            this.btnRefreshRing.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnRefreshRing.Name = "btnRefreshRing";
            this.btnRefreshRing.Size = new System.Drawing.Size(64, 26);
            this.btnRefreshRing.TabIndex = 0x43;
            this.btnRefreshRing.Text = "Refresh";
            this.btnRefreshRing.UseVisualStyleBackColor = true;
            this.btnRefreshRing.Click += new System.EventHandler(this.btnRefreshRing_Click);
            this.btnRefreshRing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnRefreshRing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // lpLoadRing
            // 
            this.lpLoadRing.BackColor = System.Drawing.Color.Transparent;
            this.lpLoadRing.BaseColor = System.Drawing.Color.White;
            this.lpLoadRing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpLoadRing.Location = new System.Drawing.Point(0x1f7, 3);
            this.lpLoadRing.Name = "lpLoadRing";
            this.lpLoadRing.RingThickness = 1;
            this.lpLoadRing.RotationSpeed = 10;
            this.lpLoadRing.Size = new System.Drawing.Size(0x1b, 0x1d);
            this.lpLoadRing.SpokeNumber = 40;
            this.lpLoadRing.SpokeThickness = 2;
            this.lpLoadRing.TabIndex = 0x3e;
            this.lpLoadRing.Text = "loadingProgress2";
            // 
            // btnPlayRing
            // 
            this.btnPlayRing.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnPlayRing.AllowDrop = true;
            this.btnPlayRing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPlayRing.BackgroundImage")));
            this.btnPlayRing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPlayRing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPlayRing.Enabled = false;
            this.btnPlayRing.FlatAppearance.BorderSize = 0;
            this.btnPlayRing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlayRing.ForeColor = System.Drawing.Color.DarkGray;
            this.btnPlayRing.Location = new System.Drawing.Point(0x49, 5);
            this.btnPlayRing.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnPlayRing.Name = "btnPlayRing";
            this.btnPlayRing.Size = new System.Drawing.Size(64, 26);
            this.btnPlayRing.TabIndex = 0x40;
            this.btnPlayRing.Tag = "Audio";
            this.btnPlayRing.Text = "Play";
            this.btnPlayRing.UseVisualStyleBackColor = true;
            this.btnPlayRing.Click += new System.EventHandler(this.btnPlayRing_Click);
            this.btnPlayRing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnPlayRing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnAddRing
            // 
            this.btnAddRing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddRing.BackgroundImage")));
            this.btnAddRing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddRing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddRing.Enabled = false;
            this.btnAddRing.FlatAppearance.BorderSize = 0;
            this.btnAddRing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddRing.ForeColor = System.Drawing.Color.DarkGray;
            this.btnAddRing.Location = new System.Drawing.Point(0xd5, 5);
            this.btnAddRing.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnAddRing.Name = "btnAddRing";
            this.btnAddRing.Size = new System.Drawing.Size(64, 26);
            this.btnAddRing.TabIndex = 0x3e;
            this.btnAddRing.Text = "Import";
            this.btnAddRing.UseVisualStyleBackColor = true;
            this.btnAddRing.Click += new System.EventHandler(this.btnAddRing_Click);
            this.btnAddRing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnAddRing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnExportRing
            // 
            this.btnExportRing.AllowDrop = true;
            this.btnExportRing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExportRing.BackgroundImage")));
            this.btnExportRing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExportRing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExportRing.Enabled = false;
            this.btnExportRing.FlatAppearance.BorderSize = 0;
            this.btnExportRing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportRing.ForeColor = System.Drawing.Color.DarkGray;
            this.btnExportRing.Location = new System.Drawing.Point(0x11b, 5);
            this.btnExportRing.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnExportRing.Name = "btnExportRing";
            this.btnExportRing.Size = new System.Drawing.Size(64, 26);
            this.btnExportRing.TabIndex = 0x41;
            this.btnExportRing.Text = "Export";
            this.btnExportRing.UseVisualStyleBackColor = true;
            this.btnExportRing.Click += new System.EventHandler(this.btnExportRing_Click);
            this.btnExportRing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnExportRing.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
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
            this.btnEdit.Image = global::Media.Properties.Resources.arrow_down;
            this.btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEdit.Location = new System.Drawing.Point(0x8f, 5);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(64, 26);
            this.btnEdit.TabIndex = 0x44;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnEdit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // lblLoadStatus
            // 
            this.lblLoadStatus.AutoSize = true;
            this.lblLoadStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblLoadStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoadStatus.ForeColor = System.Drawing.Color.White;
            this.lblLoadStatus.Location = new System.Drawing.Point(0x218, 0);
            this.lblLoadStatus.Name = "lblLoadStatus";
            this.lblLoadStatus.Size = new System.Drawing.Size(0x36, 0x23);
            this.lblLoadStatus.TabIndex = 0x45;
            this.lblLoadStatus.Text = "loading...";
            this.lblLoadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvRingDataGridView
            // 
            this.dgvRingDataGridView.AllowDrop = true;
            this.dgvRingDataGridView.AllowUserToAddRows = false;
            this.dgvRingDataGridView.AllowUserToDeleteRows = false;
            this.dgvRingDataGridView.AllowUserToResizeColumns = false;
            this.dgvRingDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            this.dgvRingDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRingDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dgvRingDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRingDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRingDataGridView.ColumnHeadersHeight = 26;
            this.dgvRingDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvRingDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chkBxSelect,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn6});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRingDataGridView.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvRingDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRingDataGridView.EnableHeadersVisualStyles = false;
            this.dgvRingDataGridView.GridColor = System.Drawing.Color.Gainsboro;
            this.dgvRingDataGridView.Location = new System.Drawing.Point(0, 35);
            this.dgvRingDataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRingDataGridView.Name = "dgvRingDataGridView";
            this.dgvRingDataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvRingDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvRingDataGridView.RowTemplate.Height = 30;
            this.dgvRingDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRingDataGridView.Size = new System.Drawing.Size(593, 0x1ec);
            this.dgvRingDataGridView.TabIndex = 0x42;
            this.dgvRingDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRingDataGridView_CellValueChanged);
            this.dgvRingDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRingDataGridView_CellDoubleClick);
            this.dgvRingDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRingDataGridView_CellMouseDown);
            this.dgvRingDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvRingDataGridView_CellPainting);
            this.dgvRingDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(Telrilin.DesktopManager.Framework.Util.CheckColumnPainter.CellPainting);
            this.dgvRingDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRingDataGridView_CellClick);
            this.dgvRingDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvRingDataGridView_CurrentCellDirtyStateChanged);
            // 
            // chkBxSelect
            // 
            this.chkBxSelect.FalseValue = "0";
            this.chkBxSelect.FillWeight = 30F;
            this.chkBxSelect.HeaderText = "";
            this.chkBxSelect.Name = "chkBxSelect";
            this.chkBxSelect.ReadOnly = true;
            this.chkBxSelect.TrueValue = "1";
            this.chkBxSelect.Width = 30;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.FillWeight = 160F;
            this.dataGridViewTextBoxColumn5.HeaderText = "Title";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.FillWeight = 160F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Size";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.FillWeight = 160F;
            this.dataGridViewTextBoxColumn6.HeaderText = "Modified Date";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 160;
            // 
            // bgwRefresh
            // 
            this.bgwRefresh.WorkerSupportsCancellation = true;
            this.bgwRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            // 
            // cmsEdit
            // 
            this.cmsEdit.BackColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.cmsEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDropDelete,
            this.tsmiSelect,
            this.tsmiDropSelAll,
            this.tsmiDropInvertSel});
            this.cmsEdit.Name = "cmsEdit";
            this.cmsEdit.ShowImageMargin = false;
            this.cmsEdit.Size = new System.Drawing.Size(0x7e, 0x72);
            // 
            // tsmiDropDelete
            // 
            this.tsmiDropDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropDelete.BackgroundImage")));
            this.tsmiDropDelete.Enabled = false;
            this.tsmiDropDelete.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropDelete.Name = "tsmiDropDelete";
            this.tsmiDropDelete.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropDelete.Size = new System.Drawing.Size(0x7d, 0x1c);
            this.tsmiDropDelete.Text = "Delete";
            this.tsmiDropDelete.Click += new System.EventHandler(this.tsmiDropDelete_Click);
            // 
            // tsmiSelect
            // 
            this.tsmiSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiSelect.BackgroundImage")));
            this.tsmiSelect.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiSelect.Name = "tsmiSelect";
            this.tsmiSelect.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiSelect.Size = new System.Drawing.Size(0x7d, 0x1c);
            this.tsmiSelect.Text = "Select";
            this.tsmiSelect.Click += new System.EventHandler(this.tsmiSelect_Click);
            // 
            // tsmiDropSelAll
            // 
            this.tsmiDropSelAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropSelAll.BackgroundImage")));
            this.tsmiDropSelAll.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropSelAll.Name = "tsmiDropSelAll";
            this.tsmiDropSelAll.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropSelAll.Size = new System.Drawing.Size(0x7d, 0x1c);
            this.tsmiDropSelAll.Text = "Select All";
            this.tsmiDropSelAll.Click += new System.EventHandler(this.tsmiDropSelAll_Click);
            // 
            // tsmiDropInvertSel
            // 
            this.tsmiDropInvertSel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDropInvertSel.BackgroundImage")));
            this.tsmiDropInvertSel.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropInvertSel.Name = "tsmiDropInvertSel";
            this.tsmiDropInvertSel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiDropInvertSel.Size = new System.Drawing.Size(0x7d, 0x1a);
            this.tsmiDropInvertSel.Text = "Invert Selection";
            this.tsmiDropInvertSel.Click += new System.EventHandler(this.tsmiDropInvertSel_Click);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.FalseValue = "0";
            this.dataGridViewCheckBoxColumn1.FillWeight = 30F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.TrueValue = "1";
            this.dataGridViewCheckBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.FillWeight = 160F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Title";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.FillWeight = 160F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Size";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 160F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Time";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 160;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.FillWeight = 50F;
            this.dataGridViewImageColumn1.HeaderText = "Play";
            this.dataGridViewImageColumn1.Image = global::Media.Properties.Resources.play_icon;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.Width = 50;
            // 
            // UCRing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCRing";
            this.Size = new System.Drawing.Size(813, 527);
            this.Load += new System.EventHandler(this.UCRing_Load);
            this.tlpBack.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpRightTop.ResumeLayout(false);
            this.tlpRightTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRingDataGridView)).EndInit();
            this.cmsEdit.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private string tempFolder = Framework.Constant.TEMP_FOLDER;
        private System.Windows.Forms.TableLayoutPanel tlpRightTop;
        private CSharpWin.LoadingProgress lpLoadRing;
        private Framework.Service.MediaService mediaService = new Framework.Service.MediaService();
        private int currentTabId = (int)Framework.Data.TabType.Ring;
        private System.Windows.Forms.TreeView tvRingTreeView;
        private bool isChanged = true;
        private System.Windows.Forms.Button btnRefreshRing;
        private System.Windows.Forms.DataGridView dgvRingDataGridView;
        private System.Windows.Forms.Button btnExportRing;
        private System.Windows.Forms.Button btnPlayRing;
        private System.Windows.Forms.Button btnAddRing;
        private System.ComponentModel.BackgroundWorker bgwRefresh;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.ImageList ilPhoto;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Label lblLoadStatus;
        private System.Windows.Forms.ContextMenuStrip cmsEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropSelAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropInvertSel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chkBxSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    }
}
