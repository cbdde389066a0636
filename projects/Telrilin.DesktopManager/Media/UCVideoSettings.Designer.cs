namespace Telrilin.DesktopManager.Media
{
    partial class UCVideoSettings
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Selected all Items");
            this.cbSyncFromDevice = new System.Windows.Forms.CheckBox();
            this.btnSync = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbSyncToDevice = new System.Windows.Forms.CheckBox();
            this.pbSync = new System.Windows.Forms.ProgressBar();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.lblSync = new System.Windows.Forms.Label();
            this.gbOption = new System.Windows.Forms.GroupBox();
            this.rbOneSync = new System.Windows.Forms.RadioButton();
            this.rbTwoSync = new System.Windows.Forms.RadioButton();
            this.gbSync = new System.Windows.Forms.GroupBox();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpBuuton = new System.Windows.Forms.TableLayoutPanel();
            this.gbChecked = new System.Windows.Forms.GroupBox();
            this.lvVideos = new System.Windows.Forms.ListView();
            this.tlpBase = new System.Windows.Forms.TableLayoutPanel();
            this.gbOption.SuspendLayout();
            this.gbSync.SuspendLayout();
            this.tlpBack.SuspendLayout();
            this.tlpBuuton.SuspendLayout();
            this.gbChecked.SuspendLayout();
            this.tlpBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbSyncFromDevice
            // 
            this.cbSyncFromDevice.AutoSize = true;
            this.cbSyncFromDevice.Checked = true;
            this.cbSyncFromDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSyncFromDevice.Location = new System.Drawing.Point(22, 64);
            this.cbSyncFromDevice.Name = "cbSyncFromDevice";
            this.cbSyncFromDevice.Size = new System.Drawing.Size(270, 17);
            this.cbSyncFromDevice.TabIndex = 0;
            this.cbSyncFromDevice.Text = "Sync the videos from Android device to the desktop";
            this.cbSyncFromDevice.UseVisualStyleBackColor = true;
            // 
            // btnSync
            // 
            this.btnSync.Location = new System.Drawing.Point(80, 3);
            this.btnSync.Margin = new System.Windows.Forms.Padding(80, 3, 3, 0);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(75, 27);
            this.btnSync.TabIndex = 2;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(407, 3);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(80, 3, 3, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbSyncToDevice
            // 
            this.cbSyncToDevice.AutoSize = true;
            this.cbSyncToDevice.Checked = true;
            this.cbSyncToDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSyncToDevice.Location = new System.Drawing.Point(22, 88);
            this.cbSyncToDevice.Name = "cbSyncToDevice";
            this.cbSyncToDevice.Size = new System.Drawing.Size(326, 17);
            this.cbSyncToDevice.TabIndex = 4;
            this.cbSyncToDevice.Text = "Sync the selected video from the desktop to the Android device";
            this.cbSyncToDevice.UseVisualStyleBackColor = true;
            this.cbSyncToDevice.CheckedChanged += new System.EventHandler(this.cbAppToDevice_CheckedChanged);
            // 
            // pbSync
            // 
            this.pbSync.Location = new System.Drawing.Point(38, 35);
            this.pbSync.Name = "pbSync";
            this.pbSync.Size = new System.Drawing.Size(489, 23);
            this.pbSync.TabIndex = 5;
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerReportsProgress = true;
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSync_DoWork);
            this.bgwSync.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSync_RunWorkerCompleted);
            this.bgwSync.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSync_ProgressChanged);
            // 
            // lblSync
            // 
            this.lblSync.AutoSize = true;
            this.lblSync.Location = new System.Drawing.Point(36, 16);
            this.lblSync.Name = "lblSync";
            this.lblSync.Size = new System.Drawing.Size(56, 13);
            this.lblSync.TabIndex = 6;
            this.lblSync.Text = "loading ... ";
            // 
            // gbOption
            // 
            this.gbOption.Controls.Add(this.rbOneSync);
            this.gbOption.Controls.Add(this.rbTwoSync);
            this.gbOption.Controls.Add(this.cbSyncFromDevice);
            this.gbOption.Controls.Add(this.cbSyncToDevice);
            this.gbOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOption.Location = new System.Drawing.Point(81, 3);
            this.gbOption.Name = "gbOption";
            this.gbOption.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.gbOption.Size = new System.Drawing.Size(648, 129);
            this.gbOption.TabIndex = 7;
            this.gbOption.TabStop = false;
            // 
            // rbOneSync
            // 
            this.rbOneSync.AutoSize = true;
            this.rbOneSync.Location = new System.Drawing.Point(7, 42);
            this.rbOneSync.Name = "rbOneSync";
            this.rbOneSync.Size = new System.Drawing.Size(92, 17);
            this.rbOneSync.TabIndex = 6;
            this.rbOneSync.Text = "One-way sync";
            this.rbOneSync.UseVisualStyleBackColor = true;
            this.rbOneSync.CheckedChanged += new System.EventHandler(this.rbOneSync_CheckedChanged);
            // 
            // rbTwoSync
            // 
            this.rbTwoSync.AutoSize = true;
            this.rbTwoSync.Checked = true;
            this.rbTwoSync.Location = new System.Drawing.Point(6, 16);
            this.rbTwoSync.Name = "rbTwoSync";
            this.rbTwoSync.Size = new System.Drawing.Size(93, 17);
            this.rbTwoSync.TabIndex = 5;
            this.rbTwoSync.TabStop = true;
            this.rbTwoSync.Text = "Two-way sync";
            this.rbTwoSync.UseVisualStyleBackColor = true;
            this.rbTwoSync.CheckedChanged += new System.EventHandler(this.rbTwoSync_CheckedChanged);
            // 
            // gbSync
            // 
            this.gbSync.Controls.Add(this.lblSync);
            this.gbSync.Controls.Add(this.pbSync);
            this.gbSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSync.Location = new System.Drawing.Point(81, 417);
            this.gbSync.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.gbSync.Name = "gbSync";
            this.gbSync.Size = new System.Drawing.Size(648, 75);
            this.gbSync.TabIndex = 8;
            this.gbSync.TabStop = false;
            // 
            // tlpBack
            // 
            this.tlpBack.BackColor = System.Drawing.Color.White;
            this.tlpBack.ColumnCount = 3;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 654F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.Controls.Add(this.gbOption, 1, 0);
            this.tlpBack.Controls.Add(this.gbSync, 1, 2);
            this.tlpBack.Controls.Add(this.tlpBuuton, 1, 3);
            this.tlpBack.Controls.Add(this.gbChecked, 1, 1);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 4;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpBack.Size = new System.Drawing.Size(811, 535);
            this.tlpBack.TabIndex = 9;
            // 
            // tlpBuuton
            // 
            this.tlpBuuton.ColumnCount = 2;
            this.tlpBuuton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBuuton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBuuton.Controls.Add(this.btnCancel, 1, 0);
            this.tlpBuuton.Controls.Add(this.btnSync, 0, 0);
            this.tlpBuuton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBuuton.Location = new System.Drawing.Point(78, 500);
            this.tlpBuuton.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBuuton.Name = "tlpBuuton";
            this.tlpBuuton.RowCount = 1;
            this.tlpBuuton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBuuton.Size = new System.Drawing.Size(654, 35);
            this.tlpBuuton.TabIndex = 9;
            // 
            // gbChecked
            // 
            this.gbChecked.Controls.Add(this.lvVideos);
            this.gbChecked.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbChecked.Location = new System.Drawing.Point(81, 138);
            this.gbChecked.Name = "gbChecked";
            this.gbChecked.Size = new System.Drawing.Size(648, 273);
            this.gbChecked.TabIndex = 10;
            this.gbChecked.TabStop = false;
            this.gbChecked.Text = "Library";
            // 
            // lvVideos
            // 
            this.lvVideos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvVideos.CheckBoxes = true;
            this.lvVideos.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem1.Checked = true;
            listViewItem1.StateImageIndex = 1;
            this.lvVideos.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvVideos.Location = new System.Drawing.Point(3, 16);
            this.lvVideos.Name = "lvVideos";
            this.lvVideos.Size = new System.Drawing.Size(642, 254);
            this.lvVideos.TabIndex = 0;
            this.lvVideos.UseCompatibleStateImageBehavior = false;
            this.lvVideos.View = System.Windows.Forms.View.List;
            // 
            // tlpBase
            // 
            this.tlpBase.BackColor = System.Drawing.Color.DimGray;
            this.tlpBase.ColumnCount = 1;
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBase.Controls.Add(this.tlpBack, 0, 0);
            this.tlpBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBase.Location = new System.Drawing.Point(0, 0);
            this.tlpBase.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBase.Name = "tlpBase";
            this.tlpBase.RowCount = 1;
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.Size = new System.Drawing.Size(811, 535);
            this.tlpBase.TabIndex = 10;
            // 
            // UCVideoSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.tlpBase);
            this.ForeColor = System.Drawing.Color.DimGray;
            this.Name = "UCVideoSettings";
            this.Size = new System.Drawing.Size(811, 535);
            this.gbOption.ResumeLayout(false);
            this.gbOption.PerformLayout();
            this.gbSync.ResumeLayout(false);
            this.gbSync.PerformLayout();
            this.tlpBack.ResumeLayout(false);
            this.tlpBuuton.ResumeLayout(false);
            this.gbChecked.ResumeLayout(false);
            this.tlpBase.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbSyncFromDevice;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbSyncToDevice;
        private System.Windows.Forms.ProgressBar pbSync;
        private System.ComponentModel.BackgroundWorker bgwSync;
        private System.Windows.Forms.Label lblSync;
        private System.Windows.Forms.GroupBox gbOption;
        private System.Windows.Forms.GroupBox gbSync;
        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpBuuton;
        private System.Windows.Forms.TableLayoutPanel tlpBase;
        private System.Windows.Forms.RadioButton rbOneSync;
        private System.Windows.Forms.RadioButton rbTwoSync;
        private System.Windows.Forms.GroupBox gbChecked;
        private System.Windows.Forms.ListView lvVideos;
    }
}
