namespace Telrilin.DesktopManager.CallHistory
{
    partial class UCCallLog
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("All(0)");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Incoming(0)");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Outgoing(0)");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Missed(0)");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tvCallLog = new System.Windows.Forms.TreeView();
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.tlpButton = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.lblLoadStatus = new System.Windows.Forms.Label();
            this.dgvCallLog = new System.Windows.Forms.DataGridView();
            this.chkBxSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsTvMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bgwRefresh = new System.ComponentModel.BackgroundWorker();
            this.tlpBack.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCallLog)).BeginInit();
            this.cmsTvMenu.SuspendLayout();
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
            this.tlpBack.Size = new System.Drawing.Size(842, 511);
            this.tlpBack.TabIndex = 0;
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.tvCallLog, 0, 0);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 1;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Size = new System.Drawing.Size(220, 511);
            this.tlpLeft.TabIndex = 0;
            // 
            // tvCallLog
            // 
            this.tvCallLog.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvCallLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvCallLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCallLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tvCallLog.FullRowSelect = true;
            this.tvCallLog.HideSelection = false;
            this.tvCallLog.ItemHeight = 35;
            this.tvCallLog.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.tvCallLog.Name = "tvCallLog";
            treeNode1.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode1.Name = "Node0";
            treeNode2.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode2.Name = "Node1";
            treeNode3.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode3.Name = "Node2";
            treeNode4.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            treeNode4.Name = "Node3";
            this.tvCallLog.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            this.tvCallLog.ShowLines = false;
            this.tvCallLog.Size = new System.Drawing.Size(220, 491);
            this.tvCallLog.TabIndex = 0;
            this.tvCallLog.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvCallLog_NodeMouseClick);
            // 
            // tlpRight
            // 
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.tlpButton, 0, 0);
            this.tlpRight.Controls.Add(this.dgvCallLog, 0, 1);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Size = new System.Drawing.Size(622, 511);
            this.tlpRight.TabIndex = 1;
            // 
            // tlpButton
            // 
            this.tlpButton.BackColor = System.Drawing.Color.Gainsboro;
            this.tlpButton.ColumnCount = 7;
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 119F));
            this.tlpButton.Controls.Add(this.btnRefresh, 0, 0);
            this.tlpButton.Controls.Add(this.btnDelete, 1, 0);
            this.tlpButton.Controls.Add(this.btnExport, 2, 0);
            this.tlpButton.Controls.Add(this.btnSend, 3, 0);
            this.tlpButton.Controls.Add(this.lpLoad, 5, 0);
            this.tlpButton.Controls.Add(this.lblLoadStatus, 6, 0);
            this.tlpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButton.Margin = new System.Windows.Forms.Padding(0);
            this.tlpButton.Name = "tlpButton";
            this.tlpButton.RowCount = 1;
            this.tlpButton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButton.Size = new System.Drawing.Size(622, 35);
            this.tlpButton.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(64, 26);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.btnRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btnRefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btnDelete
            // 
            this.btnDelete.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(64, 26);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btnDelete.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btnExport
            // 
            this.btnExport.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(64, 26);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.btnExport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btnExport.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btnSend
            // 
            this.btnSend.BackgroundImage = global::Message.Properties.Resources.Button_bg;
            this.btnSend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSend.FlatAppearance.BorderSize = 0;
            this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSend.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(64, 26);
            this.btnSend.TabIndex = 3;
            this.btnSend.Text = "Send SMS";
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.btnSend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btnSend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BaseColor = System.Drawing.Color.White;
            this.lpLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new System.Drawing.Size(23, 29);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 4;
            // 
            // lblLoadStatus
            // 
            this.lblLoadStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoadStatus.Name = "lblLoadStatus";
            this.lblLoadStatus.Size = new System.Drawing.Size(113, 35);
            this.lblLoadStatus.TabIndex = 5;
            this.lblLoadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvCallLog
            // 
            this.dgvCallLog.AllowUserToAddRows = false;
            this.dgvCallLog.AllowUserToDeleteRows = false;
            this.dgvCallLog.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(229, 229, 227);
            this.dgvCallLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCallLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCallLog.BackgroundColor = System.Drawing.Color.White;
            this.dgvCallLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(31, 31, 31);
            this.dgvCallLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCallLog.ColumnHeadersHeight = 26;
            this.dgvCallLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvCallLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chkBxSelect,
            this.colName,
            this.colNumber,
            this.colType,
            this.colDate,
            this.colDuration});
            this.dgvCallLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCallLog.EnableHeadersVisualStyles = false;
            this.dgvCallLog.GridColor = System.Drawing.Color.Gainsboro;
            this.dgvCallLog.Margin = new System.Windows.Forms.Padding(0);
            this.dgvCallLog.Name = "dgvCallLog";
            this.dgvCallLog.RowHeadersVisible = false;
            this.dgvCallLog.RowTemplate.Height = 30;
            this.dgvCallLog.RowTemplate.ReadOnly = true;
            this.dgvCallLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCallLog.Size = new System.Drawing.Size(622, 476);
            this.dgvCallLog.TabIndex = 1;
            this.dgvCallLog.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCallLog_CellClick);
            this.dgvCallLog.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(Telrilin.DesktopManager.Framework.Util.CheckColumnPainter.CellPainting);
            // 
            // chkBxSelect
            // 
            this.chkBxSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.chkBxSelect.FalseValue = "0";
            this.chkBxSelect.HeaderText = "";
            this.chkBxSelect.Name = "chkBxSelect";
            this.chkBxSelect.TrueValue = "1";
            this.chkBxSelect.Width = 30;
            // 
            // colName
            // 
            this.colName.FillWeight = 150F;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colNumber
            // 
            this.colNumber.FillWeight = 150F;
            this.colNumber.HeaderText = "Number";
            this.colNumber.Name = "colNumber";
            // 
            // colType
            // 
            this.colType.FillWeight = 80F;
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            // 
            // colDate
            // 
            dataGridViewCellStyle3.Format = "yyyy-MM-dd HH:mm:ss";
            this.colDate.DefaultCellStyle = dataGridViewCellStyle3;
            this.colDate.FillWeight = 150F;
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            // 
            // colDuration
            // 
            this.colDuration.FillWeight = 80F;
            this.colDuration.HeaderText = "Duration";
            this.colDuration.Name = "colDuration";
            // 
            // cmsTvMenu
            // 
            this.cmsTvMenu.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmsTvMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteTypeToolStripMenuItem});
            this.cmsTvMenu.Name = "cmsTvMenu";
            this.cmsTvMenu.ShowImageMargin = false;
            this.cmsTvMenu.Size = new System.Drawing.Size(81, 30);
            // 
            // deleteTypeToolStripMenuItem
            // 
            this.deleteTypeToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.deleteTypeToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deleteTypeToolStripMenuItem.Name = "deleteTypeToolStripMenuItem";
            this.deleteTypeToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.deleteTypeToolStripMenuItem.Size = new System.Drawing.Size(80, 26);
            this.deleteTypeToolStripMenuItem.Text = "Delete";
            this.deleteTypeToolStripMenuItem.Click += new System.EventHandler(this.deleteTypeToolStripMenuItem_Click);
            // 
            // bgwRefresh
            // 
            this.bgwRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            // 
            // UCCallLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCCallLog";
            this.Size = new System.Drawing.Size(842, 511);
            this.tlpBack.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCallLog)).EndInit();
            this.cmsTvMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.TreeView tvCallLog;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private System.Windows.Forms.TableLayoutPanel tlpButton;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnSend;
        private CSharpWin.LoadingProgress lpLoad;
        private System.Windows.Forms.Label lblLoadStatus;
        private System.Windows.Forms.DataGridView dgvCallLog;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chkBxSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDuration;
        private System.Windows.Forms.ContextMenuStrip cmsTvMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteTypeToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker bgwRefresh;
    }
}
