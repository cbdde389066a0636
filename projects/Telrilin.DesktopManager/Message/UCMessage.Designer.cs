namespace Telrilin.DesktopManager.Message
{
    partial class UCMessage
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("All                        (0)", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Inbox                    (0)", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Sent                    (0)", 2, 2);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Outbox                  (0)", 2, 2);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Draft                     (0)", 3, 3);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Failed                   (0)", 4, 4);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCMessage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvSms = new System.Windows.Forms.DataGridView();
            this.tvSms = new System.Windows.Forms.TreeView();
            this.ilPhoto = new System.Windows.Forms.ImageList(this.components);
            this.bgwRefresh = new System.ComponentModel.BackgroundWorker();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.ttButton = new System.Windows.Forms.ToolTip(this.components);
            this.cmsDGVMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewDetailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addToContactsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.replyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendTheSmsToOthersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.twitterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTvMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsPage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDropOther = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chkBxSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlpRightButton = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.btnView = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.lblLoadStatus = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnPage = new System.Windows.Forms.Button();
            this.tsmiDropAddToContact = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDropInvertSel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop100 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop200 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop300 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop400 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDrop500 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSms)).BeginInit();
            this.tlpBack.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.cmsDGVMenu.SuspendLayout();
            this.cmsTvMenu.SuspendLayout();
            this.cmsEdit.SuspendLayout();
            this.cmsPage.SuspendLayout();
            this.tlpRightButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSms
            // 
            this.dgvSms.AllowDrop = true;
            this.dgvSms.AllowUserToAddRows = false;
            this.dgvSms.AllowUserToDeleteRows = false;
            this.dgvSms.AllowUserToResizeColumns = false;
            this.dgvSms.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(229, 229, 227);
            this.dgvSms.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSms.BackgroundColor = System.Drawing.Color.White;
            this.dgvSms.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSms.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSms.ColumnHeadersHeight = 26;
            this.dgvSms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chkBxSelect,
            this.Column2,
            this.Column5,
            this.Column6,
            this.Column7});
            this.dgvSms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSms.EnableHeadersVisualStyles = false;
            this.dgvSms.GridColor = System.Drawing.Color.Gainsboro;
            this.dgvSms.Location = new System.Drawing.Point(0, 35);
            this.dgvSms.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSms.Name = "dgvSms";
            this.dgvSms.RowHeadersVisible = false;
            this.dgvSms.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvSms.RowTemplate.Height = 30;
            this.dgvSms.RowTemplate.ReadOnly = true;
            this.dgvSms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSms.Size = new System.Drawing.Size(622, 476);
            this.dgvSms.TabIndex = 33;
            this.dgvSms.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSms_CellValueChanged);
            this.dgvSms.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSms_CellDoubleClick);
            this.dgvSms.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvSms_CellMouseDown);
            this.dgvSms.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSms_CellPainting);
            this.dgvSms.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(Telrilin.DesktopManager.Framework.Util.CheckColumnPainter.CellPainting);
            this.dgvSms.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSms_CellClick);
            this.dgvSms.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvSms_CurrentCellDirtyStateChanged);
            // 
            // tvSms
            // 
            this.tvSms.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvSms.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvSms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvSms.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvSms.ForeColor = System.Drawing.Color.Transparent;
            this.tvSms.FullRowSelect = true;
            this.tvSms.ImageIndex = 0;
            this.tvSms.ImageList = this.ilPhoto;
            this.tvSms.ItemHeight = 35;
            this.tvSms.Location = new System.Drawing.Point(0, 20);
            this.tvSms.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.tvSms.Name = "tvSms";
            treeNode1.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node0";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Text = "All                        (0)";
            treeNode2.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "Node1";
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "Inbox                    (0)";
            treeNode3.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode3.ImageIndex = 2;
            treeNode3.Name = "Node6";
            treeNode3.SelectedImageIndex = 2;
            treeNode3.Text = "Sent                    (0)";
            treeNode4.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode4.ImageIndex = 2;
            treeNode4.Name = "Node2";
            treeNode4.SelectedImageIndex = 2;
            treeNode4.Text = "Outbox                  (0)";
            treeNode5.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode5.ImageIndex = 3;
            treeNode5.Name = "Node3";
            treeNode5.SelectedImageIndex = 3;
            treeNode5.Text = "Draft                     (0)";
            treeNode6.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode6.ImageIndex = 4;
            treeNode6.Name = "Node5";
            treeNode6.SelectedImageIndex = 4;
            treeNode6.Text = "Failed                   (0)";
            this.tvSms.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            this.tvSms.SelectedImageIndex = 0;
            this.tvSms.ShowLines = false;
            this.tvSms.Size = new System.Drawing.Size(220, 491);
            this.tvSms.TabIndex = 31;
            this.tvSms.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvSms_MouseDown);
            this.tvSms.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvSms_NodeMouseClick);
            // 
            // ilPhoto
            // 
            this.ilPhoto.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPhoto.ImageStream")));
            this.ilPhoto.TransparentColor = System.Drawing.Color.Transparent;
            this.ilPhoto.Images.SetKeyName(0, "all message-icon.png");
            this.ilPhoto.Images.SetKeyName(1, "inbox-icon.png");
            this.ilPhoto.Images.SetKeyName(2, "outbox-icon.png");
            this.ilPhoto.Images.SetKeyName(3, "draft-icon.png");
            this.ilPhoto.Images.SetKeyName(4, "failed-icon.png");
            this.ilPhoto.Images.SetKeyName(5, "list_resource_sms.png");
            // 
            // bgwRefresh
            // 
            this.bgwRefresh.WorkerReportsProgress = true;
            this.bgwRefresh.WorkerSupportsCancellation = true;
            this.bgwRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            this.bgwRefresh.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRefresh_ProgressChanged);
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
            this.tlpBack.Size = new System.Drawing.Size(842, 511);
            this.tlpBack.TabIndex = 40;
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.tvSms, 0, 0);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 0);
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 1;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 511F));
            this.tlpLeft.Size = new System.Drawing.Size(220, 511);
            this.tlpLeft.TabIndex = 0;
            // 
            // tlpRight
            // 
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.dgvSms, 0, 1);
            this.tlpRight.Controls.Add(this.tlpRightButton, 0, 0);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Location = new System.Drawing.Point(220, 0);
            this.tlpRight.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Size = new System.Drawing.Size(622, 511);
            this.tlpRight.TabIndex = 1;
            // 
            // cmsDGVMenu
            // 
            this.cmsDGVMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsDGVMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewDetailToolStripMenuItem,
            this.toolStripSeparator1,
            this.addToContactsToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.replyToolStripMenuItem,
            this.sendTheSmsToOthersToolStripMenuItem,
            this.twitterToolStripMenuItem});
            this.cmsDGVMenu.Name = "cmsDGVMenu";
            this.cmsDGVMenu.ShowImageMargin = false;
            this.cmsDGVMenu.Size = new System.Drawing.Size(168, 182);
            // 
            // viewDetailToolStripMenuItem
            // 
            this.viewDetailToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.viewDetailToolStripMenuItem.Name = "viewDetailToolStripMenuItem";
            this.viewDetailToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.viewDetailToolStripMenuItem.Size = new System.Drawing.Size(167, 28);
            this.viewDetailToolStripMenuItem.Text = "View";
            this.viewDetailToolStripMenuItem.Click += new System.EventHandler(this.viewDetailToolStripMenuItem1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // addToContactsToolStripMenuItem
            // 
            this.addToContactsToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addToContactsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addToContactsToolStripMenuItem.Name = "addToContactsToolStripMenuItem";
            this.addToContactsToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.addToContactsToolStripMenuItem.Size = new System.Drawing.Size(167, 28);
            this.addToContactsToolStripMenuItem.Text = "Add to Contacts";
            this.addToContactsToolStripMenuItem.Click += new System.EventHandler(this.addToContactsToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(167, 28);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(164, 6);
            // 
            // replyToolStripMenuItem
            // 
            this.replyToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.replyToolStripMenuItem.Name = "replyToolStripMenuItem";
            this.replyToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.replyToolStripMenuItem.Size = new System.Drawing.Size(167, 28);
            this.replyToolStripMenuItem.Text = "Reply";
            this.replyToolStripMenuItem.Click += new System.EventHandler(this.replyToolStripMenuItem_Click);
            // 
            // sendTheSmsToOthersToolStripMenuItem
            // 
            this.sendTheSmsToOthersToolStripMenuItem.AutoToolTip = true;
            this.sendTheSmsToOthersToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sendTheSmsToOthersToolStripMenuItem.Name = "sendTheSmsToOthersToolStripMenuItem";
            this.sendTheSmsToOthersToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.sendTheSmsToOthersToolStripMenuItem.Size = new System.Drawing.Size(167, 28);
            this.sendTheSmsToOthersToolStripMenuItem.Text = "Send the SMS  to Others";
            this.sendTheSmsToOthersToolStripMenuItem.ToolTipText = "Send the sms to others";
            this.sendTheSmsToOthersToolStripMenuItem.Click += new System.EventHandler(this.sendTheSmsToOthersToolStripMenuItem_Click);
            // 
            // twitterToolStripMenuItem
            // 
            this.twitterToolStripMenuItem.AutoToolTip = true;
            this.twitterToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.twitterToolStripMenuItem.Name = "twitterToolStripMenuItem";
            this.twitterToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.twitterToolStripMenuItem.Size = new System.Drawing.Size(167, 26);
            this.twitterToolStripMenuItem.Text = "Twitter";
            this.twitterToolStripMenuItem.ToolTipText = "Tweet the message";
            this.twitterToolStripMenuItem.Click += new System.EventHandler(this.twitterToolStripMenuItem_Click);
            // 
            // cmsTvMenu
            // 
            this.cmsTvMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsTvMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteFolderToolStripMenuItem});
            this.cmsTvMenu.Name = "cmsDGVMenu";
            this.cmsTvMenu.ShowImageMargin = false;
            this.cmsTvMenu.Size = new System.Drawing.Size(81, 30);
            // 
            // deleteFolderToolStripMenuItem
            // 
            this.deleteFolderToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.deleteFolderToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteFolderToolStripMenuItem.Name = "deleteFolderToolStripMenuItem";
            this.deleteFolderToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.deleteFolderToolStripMenuItem.Size = new System.Drawing.Size(80, 26);
            this.deleteFolderToolStripMenuItem.Text = "Delete";
            this.deleteFolderToolStripMenuItem.Click += new System.EventHandler(this.deleteFolderToolStripMenuItem_Click);
            // 
            // cmsEdit
            // 
            this.cmsEdit.BackColor = System.Drawing.Color.FromArgb(113, 113, 113);
            this.cmsEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.cmsEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDropAddToContact,
            this.tsmiDropDelete,
            this.tsmiSend,
            this.tsmiSelect,
            this.tsmiDropSelAll,
            this.tsmiDropInvertSel});
            this.cmsEdit.Name = "cmsEdit";
            this.cmsEdit.ShowImageMargin = false;
            this.cmsEdit.Size = new System.Drawing.Size(126, 170);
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
            this.cmsPage.Size = new System.Drawing.Size(108, 172);
            // 
            // tsmiDropOther
            // 
            this.tsmiDropOther.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropOther.Name = "tsmiDropOther";
            this.tsmiDropOther.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropOther.Size = new System.Drawing.Size(107, 28);
            this.tsmiDropOther.Text = "Other";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.FalseValue = "0";
            this.dataGridViewCheckBoxColumn1.FillWeight = 30F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn1.TrueValue = "1";
            this.dataGridViewCheckBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn1.FillWeight = 150F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Sender(Or Receiver)";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn2.FillWeight = 140F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Date";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 140;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn3.FillWeight = 220F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Content";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn4.FillWeight = 220F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Content";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // chkBxSelect
            // 
            this.chkBxSelect.FalseValue = "0";
            this.chkBxSelect.FillWeight = 30F;
            this.chkBxSelect.HeaderText = "";
            this.chkBxSelect.Name = "chkBxSelect";
            this.chkBxSelect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.chkBxSelect.TrueValue = "1";
            this.chkBxSelect.Width = 30;
            // 
            // Column2
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column2.HeaderText = "DisplayName";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column5
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle8;
            this.Column5.FillWeight = 150F;
            this.Column5.HeaderText = "Phone";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 150;
            // 
            // Column6
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle9;
            this.Column6.FillWeight = 140F;
            this.Column6.HeaderText = "Date";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 140;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column7.DefaultCellStyle = dataGridViewCellStyle10;
            this.Column7.FillWeight = 220F;
            this.Column7.HeaderText = "Content";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // tlpRightButton
            // 
            this.tlpRightButton.BackColor = System.Drawing.Color.Transparent;
            this.tlpRightButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlpRightButton.BackgroundImage")));
            this.tlpRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tlpRightButton.ColumnCount = 9;
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tlpRightButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 119F));
            this.tlpRightButton.Controls.Add(this.btnRefresh, 0, 0);
            this.tlpRightButton.Controls.Add(this.lpLoad, 7, 0);
            this.tlpRightButton.Controls.Add(this.btnView, 1, 0);
            this.tlpRightButton.Controls.Add(this.btnImport, 4, 0);
            this.tlpRightButton.Controls.Add(this.btnExport, 3, 0);
            this.tlpRightButton.Controls.Add(this.lblLoadStatus, 8, 0);
            this.tlpRightButton.Controls.Add(this.btnEdit, 2, 0);
            this.tlpRightButton.Controls.Add(this.btnPage, 5, 0);
            this.tlpRightButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRightButton.Location = new System.Drawing.Point(0, 0);
            this.tlpRightButton.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRightButton.Name = "tlpRightButton";
            this.tlpRightButton.RowCount = 1;
            this.tlpRightButton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightButton.Size = new System.Drawing.Size(622, 35);
            this.tlpRightButton.TabIndex = 35;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRefresh.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnRefresh.Location = new System.Drawing.Point(3, 5);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(64, 26);
            this.btnRefresh.TabIndex = 37;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.btnRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnRefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BaseColor = System.Drawing.Color.White;
            this.lpLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpLoad.Location = new System.Drawing.Point(477, 3);
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new System.Drawing.Size(23, 29);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 39;
            // 
            // btnView
            // 
            this.btnView.BackColor = System.Drawing.Color.Transparent;
            this.btnView.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnView.FlatAppearance.BorderSize = 0;
            this.btnView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnView.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnView.Location = new System.Drawing.Point(73, 5);
            this.btnView.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(64, 26);
            this.btnView.TabIndex = 45;
            this.btnView.Text = "View";
            this.btnView.UseVisualStyleBackColor = false;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            this.btnView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.Transparent;
            this.btnImport.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnImport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnImport.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnImport.Location = new System.Drawing.Point(283, 5);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(64, 26);
            this.btnImport.TabIndex = 35;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            this.btnImport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnImport.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExport.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnExport.Location = new System.Drawing.Point(213, 5);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(64, 26);
            this.btnExport.TabIndex = 36;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.btnExport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnExport.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
            // 
            // lblLoadStatus
            // 
            this.lblLoadStatus.AutoSize = true;
            this.lblLoadStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoadStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblLoadStatus.ForeColor = System.Drawing.Color.White;
            this.lblLoadStatus.Location = new System.Drawing.Point(506, 0);
            this.lblLoadStatus.Name = "lblLoadStatus";
            this.lblLoadStatus.Size = new System.Drawing.Size(113, 35);
            this.lblLoadStatus.TabIndex = 46;
            this.lblLoadStatus.Text = "0";
            this.lblLoadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEdit
            // 
            this.btnEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnEdit.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEdit.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.btnEdit.Image = global::Message.Properties.Resources.arrow_down;
            this.btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEdit.Location = new System.Drawing.Point(143, 5);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(64, 26);
            this.btnEdit.TabIndex = 44;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
            this.btnEdit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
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
            this.btnPage.Image = global::Message.Properties.Resources.arrow_down;
            this.btnPage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPage.Location = new System.Drawing.Point(353, 5);
            this.btnPage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnPage.Name = "btnPage";
            this.btnPage.Size = new System.Drawing.Size(94, 26);
            this.btnPage.TabIndex = 55;
            this.btnPage.Text = "1 - 270";
            this.btnPage.UseVisualStyleBackColor = false;
            this.btnPage.Click += new System.EventHandler(this.btnPage_Click);
            // 
            // tsmiDropAddToContact
            // 
            this.tsmiDropAddToContact.BackgroundImage = global::Message.Properties.Resources.list_bottom_bg;
            this.tsmiDropAddToContact.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiDropAddToContact.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tsmiDropAddToContact.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropAddToContact.Name = "tsmiDropAddToContact";
            this.tsmiDropAddToContact.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropAddToContact.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropAddToContact.Text = "Add to Contact";
            this.tsmiDropAddToContact.Click += new System.EventHandler(this.tsmiDropAddToContact_Click);
            // 
            // tsmiDropDelete
            // 
            this.tsmiDropDelete.BackgroundImage = global::Message.Properties.Resources.list_bottom_bg;
            this.tsmiDropDelete.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropDelete.Name = "tsmiDropDelete";
            this.tsmiDropDelete.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropDelete.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropDelete.Text = "Delete";
            this.tsmiDropDelete.Click += new System.EventHandler(this.tsmiDropDelete_Click);
            // 
            // tsmiSend
            // 
            this.tsmiSend.BackgroundImage = global::Message.Properties.Resources.list_bottom_bg;
            this.tsmiSend.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiSend.Name = "tsmiSend";
            this.tsmiSend.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiSend.Size = new System.Drawing.Size(125, 28);
            this.tsmiSend.Text = "SendMessage";
            this.tsmiSend.Click += new System.EventHandler(this.tsmiSend_Click);
            // 
            // tsmiSelect
            // 
            this.tsmiSelect.BackgroundImage = global::Message.Properties.Resources.list_bottom_bg;
            this.tsmiSelect.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiSelect.Name = "tsmiSelect";
            this.tsmiSelect.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiSelect.Size = new System.Drawing.Size(125, 28);
            this.tsmiSelect.Text = "Select";
            this.tsmiSelect.Click += new System.EventHandler(this.tsmiSelect_Click);
            // 
            // tsmiDropSelAll
            // 
            this.tsmiDropSelAll.BackgroundImage = global::Message.Properties.Resources.list_bottom_bg;
            this.tsmiDropSelAll.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropSelAll.Name = "tsmiDropSelAll";
            this.tsmiDropSelAll.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDropSelAll.Size = new System.Drawing.Size(125, 28);
            this.tsmiDropSelAll.Text = "Select All";
            this.tsmiDropSelAll.Click += new System.EventHandler(this.tsmiDropSelAll_Click);
            // 
            // tsmiDropInvertSel
            // 
            this.tsmiDropInvertSel.BackgroundImage = global::Message.Properties.Resources.list_bottom_bg;
            this.tsmiDropInvertSel.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDropInvertSel.Name = "tsmiDropInvertSel";
            this.tsmiDropInvertSel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsmiDropInvertSel.Size = new System.Drawing.Size(125, 26);
            this.tsmiDropInvertSel.Text = "Invert Selection";
            this.tsmiDropInvertSel.Click += new System.EventHandler(this.tsmiDropInvertSel_Click);
            // 
            // tsmiDrop100
            // 
            this.tsmiDrop100.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop100.BackgroundImage")));
            this.tsmiDrop100.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop100.Name = "tsmiDrop100";
            this.tsmiDrop100.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop100.Size = new System.Drawing.Size(107, 28);
            this.tsmiDrop100.Text = "1 - 300";
            // 
            // tsmiDrop200
            // 
            this.tsmiDrop200.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop200.BackgroundImage")));
            this.tsmiDrop200.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop200.Name = "tsmiDrop200";
            this.tsmiDrop200.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop200.Size = new System.Drawing.Size(107, 28);
            this.tsmiDrop200.Text = "301 - 600";
            // 
            // tsmiDrop300
            // 
            this.tsmiDrop300.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop300.BackgroundImage")));
            this.tsmiDrop300.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop300.Name = "tsmiDrop300";
            this.tsmiDrop300.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop300.Size = new System.Drawing.Size(107, 28);
            this.tsmiDrop300.Text = "601 - 900";
            // 
            // tsmiDrop400
            // 
            this.tsmiDrop400.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop400.BackgroundImage")));
            this.tsmiDrop400.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop400.Name = "tsmiDrop400";
            this.tsmiDrop400.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop400.Size = new System.Drawing.Size(107, 28);
            this.tsmiDrop400.Text = "901 - 1200";
            // 
            // tsmiDrop500
            // 
            this.tsmiDrop500.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tsmiDrop500.BackgroundImage")));
            this.tsmiDrop500.ForeColor = System.Drawing.Color.Gainsboro;
            this.tsmiDrop500.Name = "tsmiDrop500";
            this.tsmiDrop500.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tsmiDrop500.Size = new System.Drawing.Size(107, 28);
            this.tsmiDrop500.Text = "1201 - 1500";
            // 
            // UCMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpBack);
            this.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCMessage";
            this.Size = new System.Drawing.Size(842, 511);
            this.Load += new System.EventHandler(this.UCMessage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSms)).EndInit();
            this.tlpBack.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.cmsDGVMenu.ResumeLayout(false);
            this.cmsTvMenu.ResumeLayout(false);
            this.cmsEdit.ResumeLayout(false);
            this.cmsPage.ResumeLayout(false);
            this.tlpRightButton.ResumeLayout(false);
            this.tlpRightButton.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvSms;
        private System.Windows.Forms.TreeView tvSms;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ContextMenuStrip cmsDGVMenu;
        private System.Windows.Forms.ToolStripMenuItem addToContactsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private CSharpWin.LoadingProgress lpLoad;
        private System.ComponentModel.BackgroundWorker bgwRefresh;
        private System.Windows.Forms.ToolStripMenuItem viewDetailToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpRightButton;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private System.Windows.Forms.ContextMenuStrip cmsTvMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteFolderToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.ToolTip ttButton;
        private System.Windows.Forms.ToolStripMenuItem replyToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem sendTheSmsToOthersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem twitterToolStripMenuItem;
        private System.Windows.Forms.ImageList ilPhoto;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.Label lblLoadStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.ContextMenuStrip cmsEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropAddToContact;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropSelAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropInvertSel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chkBxSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiSend;
        private System.Windows.Forms.Button btnPage;
        private System.Windows.Forms.ContextMenuStrip cmsPage;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop100;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop200;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop300;
        private System.Windows.Forms.ToolStripMenuItem tsmiDrop400;
        public System.Windows.Forms.ToolStripMenuItem tsmiDrop500;
        private System.Windows.Forms.ToolStripMenuItem tsmiDropOther;
    }
}
