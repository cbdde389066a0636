namespace Telrilin.DesktopManager.Media
{
    partial class UCPhotoSettings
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
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbDeleteLib = new System.Windows.Forms.CheckBox();
            this.cbSync = new System.Windows.Forms.CheckBox();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.rbSync = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gb1 = new System.Windows.Forms.GroupBox();
            this.gbSync = new System.Windows.Forms.GroupBox();
            this.lblSync = new System.Windows.Forms.Label();
            this.pbSync = new System.Windows.Forms.ProgressBar();
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpButton = new System.Windows.Forms.TableLayoutPanel();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.gb1.SuspendLayout();
            this.gbSync.SuspendLayout();
            this.tlpBack.SuspendLayout();
            this.tlpButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(70, 20);
            this.btnSave.Margin = new System.Windows.Forms.Padding(70, 20, 3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Sync";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(392, 20);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(70, 20, 3, 3);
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
            this.cbDeleteLib.Location = new System.Drawing.Point(48, 166);
            this.cbDeleteLib.Name = "cbDeleteLib";
            this.cbDeleteLib.Size = new System.Drawing.Size(408, 17);
            this.cbDeleteLib.TabIndex = 4;
            this.cbDeleteLib.Text = "Remove the photo on the desktop if the photo is removed on the Android device.";
            this.cbDeleteLib.UseMnemonic = false;
            this.cbDeleteLib.UseVisualStyleBackColor = true;
            // 
            // cbSync
            // 
            this.cbSync.AutoSize = true;
            this.cbSync.Checked = true;
            this.cbSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSync.Enabled = false;
            this.cbSync.Location = new System.Drawing.Point(48, 38);
            this.cbSync.Name = "cbSync";
            this.cbSync.Size = new System.Drawing.Size(92, 17);
            this.cbSync.TabIndex = 5;
            this.cbSync.Text = "Sync Options:";
            this.cbSync.UseVisualStyleBackColor = true;
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Checked = true;
            this.rbAdd.Location = new System.Drawing.Point(12, 10);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(189, 17);
            this.rbAdd.TabIndex = 6;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "Import new photos from  my device";
            this.rbAdd.UseVisualStyleBackColor = true;
            // 
            // rbSync
            // 
            this.rbSync.AutoSize = true;
            this.rbSync.Location = new System.Drawing.Point(12, 43);
            this.rbSync.Name = "rbSync";
            this.rbSync.Size = new System.Drawing.Size(339, 17);
            this.rbSync.TabIndex = 7;
            this.rbSync.Text = "Two-way photo sync between the Android device and the desktop";
            this.rbSync.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbAdd);
            this.panel1.Controls.Add(this.rbSync);
            this.panel1.Location = new System.Drawing.Point(67, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 75);
            this.panel1.TabIndex = 8;
            // 
            // gb1
            // 
            this.gb1.Controls.Add(this.panel1);
            this.gb1.Controls.Add(this.cbSync);
            this.gb1.Controls.Add(this.cbDeleteLib);
            this.gb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb1.Location = new System.Drawing.Point(108, 57);
            this.gb1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.gb1.Name = "gb1";
            this.gb1.Size = new System.Drawing.Size(638, 217);
            this.gb1.TabIndex = 9;
            this.gb1.TabStop = false;
            // 
            // gbSync
            // 
            this.gbSync.Controls.Add(this.lblSync);
            this.gbSync.Controls.Add(this.pbSync);
            this.gbSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSync.Location = new System.Drawing.Point(108, 287);
            this.gbSync.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.gbSync.Name = "gbSync";
            this.gbSync.Size = new System.Drawing.Size(638, 97);
            this.gbSync.TabIndex = 11;
            this.gbSync.TabStop = false;
            // 
            // lblSync
            // 
            this.lblSync.AutoSize = true;
            this.lblSync.Location = new System.Drawing.Point(45, 30);
            this.lblSync.Name = "lblSync";
            this.lblSync.Size = new System.Drawing.Size(56, 13);
            this.lblSync.TabIndex = 6;
            this.lblSync.Text = "loading ... ";
            // 
            // pbSync
            // 
            this.pbSync.Location = new System.Drawing.Point(48, 55);
            this.pbSync.Name = "pbSync";
            this.pbSync.Size = new System.Drawing.Size(333, 23);
            this.pbSync.TabIndex = 5;
            // 
            // tlpBack
            // 
            this.tlpBack.ColumnCount = 3;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 644F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.Controls.Add(this.tlpButton, 1, 3);
            this.tlpBack.Controls.Add(this.gbSync, 1, 2);
            this.tlpBack.Controls.Add(this.gb1, 1, 1);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 5;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 230F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBack.Size = new System.Drawing.Size(855, 507);
            this.tlpBack.TabIndex = 12;
            // 
            // tlpButton
            // 
            this.tlpButton.ColumnCount = 2;
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButton.Controls.Add(this.btnSave, 0, 0);
            this.tlpButton.Controls.Add(this.btnCancel, 1, 0);
            this.tlpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButton.Location = new System.Drawing.Point(105, 394);
            this.tlpButton.Margin = new System.Windows.Forms.Padding(0);
            this.tlpButton.Name = "tlpButton";
            this.tlpButton.RowCount = 1;
            this.tlpButton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButton.Size = new System.Drawing.Size(644, 58);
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
            // UCPhotoSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpBack);
            this.ForeColor = System.Drawing.Color.DimGray;
            this.Name = "UCPhotoSettings";
            this.Size = new System.Drawing.Size(855, 507);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gb1.ResumeLayout(false);
            this.gb1.PerformLayout();
            this.gbSync.ResumeLayout(false);
            this.gbSync.PerformLayout();
            this.tlpBack.ResumeLayout(false);
            this.tlpButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbDeleteLib;
        private System.Windows.Forms.CheckBox cbSync;
        private System.Windows.Forms.RadioButton rbAdd;
        private System.Windows.Forms.RadioButton rbSync;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gb1;
        private System.Windows.Forms.GroupBox gbSync;
        private System.Windows.Forms.Label lblSync;
        private System.Windows.Forms.ProgressBar pbSync;
        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpButton;
        private System.ComponentModel.BackgroundWorker bgwSync;
    }
}
