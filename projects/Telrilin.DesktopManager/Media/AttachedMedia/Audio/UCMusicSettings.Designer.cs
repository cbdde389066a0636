namespace Media.AttachedMedia.Audio
{
    partial class UCMusicSettings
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
            this.cbSyncExcludePlaylist = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbDeleteLib = new System.Windows.Forms.CheckBox();
            this.cbSync = new System.Windows.Forms.CheckBox();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.rbSync = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gb1 = new System.Windows.Forms.GroupBox();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.gbSync = new System.Windows.Forms.GroupBox();
            this.lblSync = new System.Windows.Forms.Label();
            this.pbSync = new System.Windows.Forms.ProgressBar();
            this.tlpButton = new System.Windows.Forms.TableLayoutPanel();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.rbSyncPl = new System.Windows.Forms.RadioButton();
            this.rbDnSyncPl = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.gb1.SuspendLayout();
            this.tlpBack.SuspendLayout();
            this.gbSync.SuspendLayout();
            this.tlpButton.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbSyncExcludePlaylist
            // 
            this.cbSyncExcludePlaylist.AutoSize = true;
            this.cbSyncExcludePlaylist.Checked = true;
            this.cbSyncExcludePlaylist.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSyncExcludePlaylist.Enabled = false;
            this.cbSyncExcludePlaylist.Location = new System.Drawing.Point(29, 20);
            this.cbSyncExcludePlaylist.Name = "cbSyncExcludePlaylist";
            this.cbSyncExcludePlaylist.Size = new System.Drawing.Size(63, 17);
            this.cbSyncExcludePlaylist.TabIndex = 0;
            this.cbSyncExcludePlaylist.Text = "Playlists";
            this.cbSyncExcludePlaylist.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(90, 20);
            this.btnSave.Margin = new System.Windows.Forms.Padding(90, 20, 3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Sync";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(391, 20);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(90, 20, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbDeleteLib
            // 
            this.cbDeleteLib.AutoSize = true;
            this.cbDeleteLib.Location = new System.Drawing.Point(29, 204);
            this.cbDeleteLib.Name = "cbDeleteLib";
            this.cbDeleteLib.Size = new System.Drawing.Size(400, 17);
            this.cbDeleteLib.TabIndex = 4;
            this.cbDeleteLib.Text = "Remove the song on the desktop if the song is removed on the Android device.";
            this.cbDeleteLib.UseVisualStyleBackColor = true;
            // 
            // cbSync
            // 
            this.cbSync.AutoSize = true;
            this.cbSync.Checked = true;
            this.cbSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSync.Enabled = false;
            this.cbSync.Location = new System.Drawing.Point(29, 111);
            this.cbSync.Name = "cbSync";
            this.cbSync.Size = new System.Drawing.Size(92, 17);
            this.cbSync.TabIndex = 5;
            this.cbSync.Text = "Sync Options:";
            this.cbSync.UseVisualStyleBackColor = true;
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Location = new System.Drawing.Point(12, 9);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(201, 17);
            this.rbAdd.TabIndex = 6;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "Sync the music to the Android device";
            this.rbAdd.UseVisualStyleBackColor = true;
            // 
            // rbSync
            // 
            this.rbSync.AutoSize = true;
            this.rbSync.Checked = true;
            this.rbSync.Location = new System.Drawing.Point(12, 36);
            this.rbSync.Name = "rbSync";
            this.rbSync.Size = new System.Drawing.Size(339, 17);
            this.rbSync.TabIndex = 7;
            this.rbSync.TabStop = true;
            this.rbSync.Text = "Two-way music sync between the Android device and the desktop";
            this.rbSync.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbAdd);
            this.panel1.Controls.Add(this.rbSync);
            this.panel1.Location = new System.Drawing.Point(47, 134);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 63);
            this.panel1.TabIndex = 8;
            // 
            // gb1
            // 
            this.gb1.Controls.Add(this.panel2);
            this.gb1.Controls.Add(this.cbSyncExcludePlaylist);
            this.gb1.Controls.Add(this.panel1);
            this.gb1.Controls.Add(this.cbSync);
            this.gb1.Controls.Add(this.cbDeleteLib);
            this.gb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb1.Location = new System.Drawing.Point(100, 52);
            this.gb1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.gb1.Name = "gb1";
            this.gb1.Size = new System.Drawing.Size(597, 234);
            this.gb1.TabIndex = 9;
            this.gb1.TabStop = false;
            // 
            // tlpBack
            // 
            this.tlpBack.ColumnCount = 3;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 603F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.Controls.Add(this.gbSync, 1, 2);
            this.tlpBack.Controls.Add(this.gb1, 1, 1);
            this.tlpBack.Controls.Add(this.tlpButton, 1, 3);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 5;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 247F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.Size = new System.Drawing.Size(797, 498);
            this.tlpBack.TabIndex = 10;
            // 
            // gbSync
            // 
            this.gbSync.Controls.Add(this.lblSync);
            this.gbSync.Controls.Add(this.pbSync);
            this.gbSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSync.Location = new System.Drawing.Point(100, 299);
            this.gbSync.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.gbSync.Name = "gbSync";
            this.gbSync.Size = new System.Drawing.Size(597, 86);
            this.gbSync.TabIndex = 10;
            this.gbSync.TabStop = false;
            // 
            // lblSync
            // 
            this.lblSync.AutoSize = true;
            this.lblSync.Location = new System.Drawing.Point(29, 24);
            this.lblSync.Name = "lblSync";
            this.lblSync.Size = new System.Drawing.Size(56, 13);
            this.lblSync.TabIndex = 6;
            this.lblSync.Text = "loading ... ";
            // 
            // pbSync
            // 
            this.pbSync.Location = new System.Drawing.Point(29, 46);
            this.pbSync.Name = "pbSync";
            this.pbSync.Size = new System.Drawing.Size(333, 23);
            this.pbSync.TabIndex = 5;
            // 
            // tlpButton
            // 
            this.tlpButton.ColumnCount = 2;
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButton.Controls.Add(this.btnSave, 0, 0);
            this.tlpButton.Controls.Add(this.btnCancel, 1, 0);
            this.tlpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButton.Location = new System.Drawing.Point(97, 395);
            this.tlpButton.Margin = new System.Windows.Forms.Padding(0);
            this.tlpButton.Name = "tlpButton";
            this.tlpButton.RowCount = 1;
            this.tlpButton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButton.Size = new System.Drawing.Size(603, 53);
            this.tlpButton.TabIndex = 11;
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerReportsProgress = true;
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSync_DoWork);
            this.bgwSync.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSync_RunWorkerCompleted);
            this.bgwSync.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSync_ProgressChanged);
            // 
            // rbSyncPl
            // 
            this.rbSyncPl.AutoSize = true;
            this.rbSyncPl.Location = new System.Drawing.Point(18, 9);
            this.rbSyncPl.Name = "rbSyncPl";
            this.rbSyncPl.Size = new System.Drawing.Size(88, 17);
            this.rbSyncPl.TabIndex = 9;
            this.rbSyncPl.TabStop = true;
            this.rbSyncPl.Text = "Sync playlists";
            this.rbSyncPl.UseVisualStyleBackColor = true;
            // 
            // rbDnSyncPl
            // 
            this.rbDnSyncPl.AutoSize = true;
            this.rbDnSyncPl.Location = new System.Drawing.Point(18, 32);
            this.rbDnSyncPl.Name = "rbDnSyncPl";
            this.rbDnSyncPl.Size = new System.Drawing.Size(139, 17);
            this.rbDnSyncPl.TabIndex = 10;
            this.rbDnSyncPl.TabStop = true;
            this.rbDnSyncPl.Text = "Do not sync the playlists";
            this.rbDnSyncPl.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbSyncPl);
            this.panel2.Controls.Add(this.rbDnSyncPl);
            this.panel2.Location = new System.Drawing.Point(45, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(442, 56);
            this.panel2.TabIndex = 11;
            // 
            // UCMusicSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpBack);
            this.ForeColor = System.Drawing.Color.DimGray;
            this.Name = "UCMusicSettings";
            this.Size = new System.Drawing.Size(797, 498);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gb1.ResumeLayout(false);
            this.gb1.PerformLayout();
            this.tlpBack.ResumeLayout(false);
            this.gbSync.ResumeLayout(false);
            this.gbSync.PerformLayout();
            this.tlpButton.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox cbSyncExcludePlaylist;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbDeleteLib;
        private System.Windows.Forms.CheckBox cbSync;
        private System.Windows.Forms.RadioButton rbAdd;
        private System.Windows.Forms.RadioButton rbSync;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gb1;
        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.GroupBox gbSync;
        private System.Windows.Forms.Label lblSync;
        private System.Windows.Forms.ProgressBar pbSync;
        private System.Windows.Forms.TableLayoutPanel tlpButton;
        private System.ComponentModel.BackgroundWorker bgwSync;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbSyncPl;
        private System.Windows.Forms.RadioButton rbDnSyncPl;
    }
}
