using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.XML;

namespace Telrilin.DesktopManager.Apps
{
    /// <summary>
    /// The Apps page: the phone's applications, with install, uninstall, backup to the app
    /// library, the market page and the app library sync panel (UCAppSettings).
    /// </summary>
    public class UCApplication : UserControl
    {
        #region Properties

        /// <summary>
        /// The apps of the last completed load, in list order.
        /// </summary>
        private IList<App> apps;

        private Device currentDevice;

        /// <summary>
        /// Set once a device load completes; the sync panel then gets the phone's user apps.
        /// </summary>
        private bool isLoadDevice = false;

        private int installCount;

        private UCAppSettings ucAppSettings;

        #endregion

        public UCApplication()
        {
            InitializeComponent();
        }

        /// <summary>
        /// reload data
        /// </summary>
        public void ReLoad(bool isRefresh)
        {
            // Nothing happens without a connected device.
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            // The list reloads when forced or when the device differs from the one last loaded.
            if (isRefresh || currentDevice == null || currentDevice.SerialNumber != SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Common>.Instance.CurrentDevice;
                CloseSyncUI();
                LoadStart();
            }
        }

        public void filter(string key)
        {
            if (!IsBusy())
                lvApp.LocationByKey(key);
        }

        private bool IsBusy()
        {
            return bgwRefresh.IsBusy || bgwInstall.IsBusy || bgwUninstall.IsBusy || bgwBackup.IsBusy;
        }

        #region Load

        private void LoadStart()
        {
            if (IsBusy())
            {
                return;
            }
            isLoadDevice = false;
            lvApp.Items.Clear();
            ilIcon.Images.Clear();
            lblLoadNum.Text = "";
            lpLoad.Start();
            bgwRefresh.RunWorkerAsync(cbSystem.Checked);
        }

        private void LoadEnd()
        {
            lpLoad.Stop();
        }

        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            IList<App> list = (bool)e.Argument ? AppService.GetApps() : AppService.GetNonSystemApps();
            if (list != null)
            {
                // One row a report, with the icon fetched on this thread.
                foreach (App app in list)
                {
                    bgwRefresh.ReportProgress(1, new KeyValuePair<App, Bitmap>(app, AppService.GetAppIcon(app.PackageName)));
                }
            }
            e.Result = list;
        }

        private void bgwRefresh_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            KeyValuePair<App, Bitmap> row = (KeyValuePair<App, Bitmap>)e.UserState;
            ListViewItem item = new ListViewItem(new string[] { row.Key.Name, row.Key.Version, row.Key.SizeDisplay });
            item.Tag = row.Key;
            if (row.Value != null)
            {
                ilIcon.Images.Add(row.Key.PackageName, row.Value);
                item.ImageKey = row.Key.PackageName;
            }
            lvApp.Items.Add(item);
            lblLoadNum.Text = lvApp.Items.Count.ToString();
        }

        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadEnd();
            apps = e.Result as IList<App>;
            if (apps == null)
            {
                lblLoadNum.Text = "Fail to load apps";
                return;
            }
            isLoadDevice = true;
        }

        #endregion

        #region Buttons

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadStart();
        }

        private void cbSystem_CheckedChanged(object sender, EventArgs e)
        {
            LoadStart();
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            if (IsBusy())
            {
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Android package (*.apk)|*.apk";
            dialog.Multiselect = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                InstallApps(dialog.FileNames);
            }
        }

        private void InstallApps(string[] fileNames)
        {
            FileInfo[] files = new FileInfo[fileNames.Length];
            for (int i = 0; i < fileNames.Length; i++)
            {
                files[i] = new FileInfo(fileNames[i]);
            }
            installCount = files.Length;
            lblLoadNum.Text = "Installing...";
            lpLoad.Start();
            bgwInstall.RunWorkerAsync(files);
        }

        private void bgwInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = AppService.Install((FileInfo[])e.Argument, bgwInstall);
        }

        private void bgwInstall_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The service reports the number of files installed so far.
            lblLoadNum.Text = "Installed " + e.ProgressPercentage + " of " + installCount;
        }

        private void bgwInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadEnd();
            if (e.Error != null || !(bool)e.Result)
            {
                MessageBoxUtility.ShowWarn("Fail to install the application.");
            }
            LoadStart();
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
            if (IsBusy())
            {
                return;
            }
            IList<App> checkedApps = GetCheckedItems();
            if (checkedApps.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            DialogResult result = MessageBox.Show("Are you sure that you want to uninstall?", "Uninstall", MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
            {
                return;
            }
            lpLoad.Start();
            bgwUninstall.RunWorkerAsync(checkedApps);
        }

        private void bgwUninstall_DoWork(object sender, DoWorkEventArgs e)
        {
            bool isOk = true;
            foreach (App app in (IList<App>)e.Argument)
            {
                if (!AppService.Uninstall(app))
                {
                    isOk = false;
                }
            }
            e.Result = isOk;
        }

        private void bgwUninstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadEnd();
            if (e.Error != null || !(bool)e.Result)
            {
                MessageBoxUtility.ShowWarn("Fail to uninstall the application.");
            }
            LoadStart();
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            if (IsBusy())
            {
                return;
            }
            IList<App> checkedApps = GetCheckedItems();
            if (checkedApps.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            lpLoad.Start();
            bgwBackup.RunWorkerAsync(checkedApps);
        }

        private void bgwBackup_DoWork(object sender, DoWorkEventArgs e)
        {
            IList<App> backupApps = (IList<App>)e.Argument;
            // The APKs go into the app library folder, and the library file lists them.
            IList<App> backedUp = AppService.BackupApps(backupApps, bgwBackup);
            foreach (App app in backedUp)
            {
                WriteXml.UpdateApp(app);
            }
            e.Result = backedUp.Count == backupApps.Count;
        }

        private void bgwBackup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblLoadNum.Text = "Backup " + e.ProgressPercentage + "%";
        }

        private void bgwBackup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadEnd();
            if (e.Error != null || !(bool)e.Result)
            {
                MessageBoxUtility.ShowWarn("Fail to back up the application.");
                return;
            }
            lblLoadNum.Text = "Backed up to " + ReadXml.GetDefaultAppPath();
        }

        private void btnMarket_Click(object sender, EventArgs e)
        {
            if (IsBusy() || lvApp.SelectedItems.Count == 0)
            {
                return;
            }
            bool isOk = false;
            try
            {
                isOk = AppService.GotoGMarket(((App)lvApp.SelectedItems[0].Tag).PackageName);
            }
            catch
            {
            }
            if (!isOk)
            {
                MessageBoxUtility.ShowWarn("Fail to open the market on the phone.");
            }
        }

        private IList<App> GetCheckedItems()
        {
            IList<App> checkedApps = new List<App>();
            foreach (ListViewItem item in lvApp.CheckedItems)
            {
                checkedApps.Add((App)item.Tag);
            }
            return checkedApps;
        }

        #endregion

        #region Sync

        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsBusy())
                {
                    return;
                }

                // The sync panel is built once and reused until CloseSyncUI clears it. The phone's
                // user apps are passed only after a device load has finished.
                if (ucAppSettings == null)
                {
                    List<App> localApps = new List<App>();
                    ReadXml.ReadXmlFromAppFile(ref localApps);
                    ucAppSettings = new UCAppSettings();
                    if (isLoadDevice)
                    {
                        List<App> deviceApps = new List<App>();
                        foreach (App app in apps)
                        {
                            if (!app.IsSystem)
                            {
                                deviceApps.Add(app);
                            }
                        }
                        ucAppSettings.LoadDataSource(localApps, deviceApps, currentDevice.DeviceId);
                    }
                    else
                    {
                        ucAppSettings.LoadDataSource(localApps, currentDevice.DeviceId);
                    }

                    ucAppSettings.Dock = DockStyle.Fill;
                    ucAppSettings.CloseHanderStart += new UCAppSettings.CloseHander(ucAppSettings_CloseHanderStart);
                }
                AddSyncUI();
            }
            catch
            {
            }
        }

        private void AddSyncUI()
        {
            if (ucAppSettings != null)
            {
                tlpBack.Controls.Remove(tlpRight);
                tlpBack.Controls.Add(ucAppSettings, 0, 0);
            }
        }

        private void CloseSyncUI()
        {
            if (ucAppSettings != null)
            {
                ucAppSettings.CancelSync();
                // A cancelled sync still completes later; the closed panel's event is not wanted.
                ucAppSettings.CloseHanderStart -= new UCAppSettings.CloseHander(ucAppSettings_CloseHanderStart);
                tlpBack.Controls.Remove(ucAppSettings);
                tlpBack.Controls.Add(tlpRight, 0, 0);
                ucAppSettings = null;
            }
        }

        private void ucAppSettings_CloseHanderStart()
        {
            // isSync is read before CloseSyncUI sets ucAppSettings to null.
            if (ucAppSettings.isSync)
            {
                LoadStart();
            }
            CloseSyncUI();
        }

        #endregion

        #region Component Designer generated code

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
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRight = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightTop = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnUninstall = new System.Windows.Forms.Button();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnMarket = new System.Windows.Forms.Button();
            this.btnSync = new System.Windows.Forms.Button();
            this.cbSystem = new System.Windows.Forms.CheckBox();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.lblLoadNum = new System.Windows.Forms.Label();
            this.lvApp = new IListView.IListView(this.components);
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.ilIcon = new System.Windows.Forms.ImageList(this.components);
            this.bgwRefresh = new System.ComponentModel.BackgroundWorker();
            this.bgwInstall = new System.ComponentModel.BackgroundWorker();
            this.bgwUninstall = new System.ComponentModel.BackgroundWorker();
            this.bgwBackup = new System.ComponentModel.BackgroundWorker();
            this.tlpBack.SuspendLayout();
            this.tlpRight.SuspendLayout();
            this.tlpRightTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
            this.tlpBack.ColumnCount = 1;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Controls.Add(this.tlpRight, 0, 0);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 1;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Size = new System.Drawing.Size(963, 478);
            this.tlpBack.TabIndex = 0;
            // 
            // tlpRight
            // 
            this.tlpRight.ColumnCount = 1;
            this.tlpRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Controls.Add(this.tlpRightTop, 0, 0);
            this.tlpRight.Controls.Add(this.lvApp, 0, 1);
            this.tlpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRight.Location = new System.Drawing.Point(0, 0);
            this.tlpRight.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRight.Name = "tlpRight";
            this.tlpRight.RowCount = 2;
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRight.Size = new System.Drawing.Size(963, 478);
            this.tlpRight.TabIndex = 0;
            // 
            // tlpRightTop
            // 
            this.tlpRightTop.BackColor = System.Drawing.Color.Transparent;
            this.tlpRightTop.ColumnCount = 10;
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tlpRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpRightTop.Controls.Add(this.btnRefresh, 0, 0);
            this.tlpRightTop.Controls.Add(this.btnInstall, 1, 0);
            this.tlpRightTop.Controls.Add(this.btnUninstall, 2, 0);
            this.tlpRightTop.Controls.Add(this.btnBackup, 3, 0);
            this.tlpRightTop.Controls.Add(this.btnMarket, 4, 0);
            this.tlpRightTop.Controls.Add(this.btnSync, 5, 0);
            this.tlpRightTop.Controls.Add(this.cbSystem, 6, 0);
            this.tlpRightTop.Controls.Add(this.lpLoad, 8, 0);
            this.tlpRightTop.Controls.Add(this.lblLoadNum, 9, 0);
            this.tlpRightTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRightTop.Location = new System.Drawing.Point(0, 0);
            this.tlpRightTop.Margin = new System.Windows.Forms.Padding(0);
            this.tlpRightTop.Name = "tlpRightTop";
            this.tlpRightTop.RowCount = 1;
            this.tlpRightTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRightTop.Size = new System.Drawing.Size(963, 35);
            this.tlpRightTop.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnInstall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInstall.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnInstall.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.TabIndex = 2;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnUninstall
            // 
            this.btnUninstall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnUninstall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUninstall.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnUninstall.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnUninstall.Name = "btnUninstall";
            this.btnUninstall.TabIndex = 3;
            this.btnUninstall.Text = "Uninstall";
            this.btnUninstall.UseVisualStyleBackColor = true;
            this.btnUninstall.Click += new System.EventHandler(this.btnUninstall_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnBackup.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.TabIndex = 4;
            this.btnBackup.Text = "Backup";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnMarket
            // 
            this.btnMarket.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMarket.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMarket.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnMarket.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnMarket.Name = "btnMarket";
            this.btnMarket.TabIndex = 5;
            this.btnMarket.Text = "Market";
            this.btnMarket.UseVisualStyleBackColor = true;
            this.btnMarket.Click += new System.EventHandler(this.btnMarket_Click);
            // 
            // btnSync
            // 
            this.btnSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.btnSync.Margin = new System.Windows.Forms.Padding(3, 5, 3, 4);
            this.btnSync.Name = "btnSync";
            this.btnSync.TabIndex = 6;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // cbSystem
            // 
            this.cbSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSystem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.cbSystem.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.cbSystem.Name = "cbSystem";
            this.cbSystem.TabIndex = 7;
            this.cbSystem.Text = "System apps";
            this.cbSystem.UseVisualStyleBackColor = true;
            this.cbSystem.CheckedChanged += new System.EventHandler(this.cbSystem_CheckedChanged);
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BaseColor = System.Drawing.Color.Transparent;
            this.lpLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpLoad.ForeColor = System.Drawing.Color.DimGray;
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 8;
            // 
            // lblLoadNum
            // 
            this.lblLoadNum.AutoSize = true;
            this.lblLoadNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoadNum.ForeColor = System.Drawing.Color.DimGray;
            this.lblLoadNum.Name = "lblLoadNum";
            this.lblLoadNum.TabIndex = 9;
            this.lblLoadNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvApp
            // 
            this.lvApp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvApp.CheckBoxes = true;
            this.lvApp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chVersion,
            this.chSize});
            this.lvApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvApp.FullRowSelect = true;
            this.lvApp.HideSelection = false;
            this.lvApp.Margin = new System.Windows.Forms.Padding(0);
            this.lvApp.Name = "lvApp";
            this.lvApp.SmallImageList = this.ilIcon;
            this.lvApp.TabIndex = 10;
            this.lvApp.UseCompatibleStateImageBehavior = false;
            this.lvApp.View = System.Windows.Forms.View.Details;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 360;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            this.chVersion.Width = 150;
            // 
            // chSize
            // 
            this.chSize.Text = "Size";
            this.chSize.Width = 150;
            // 
            // ilIcon
            // 
            this.ilIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilIcon.ImageSize = new System.Drawing.Size(32, 32);
            this.ilIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bgwRefresh
            // 
            this.bgwRefresh.WorkerReportsProgress = true;
            this.bgwRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRefresh_DoWork);
            this.bgwRefresh.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRefresh_ProgressChanged);
            this.bgwRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRefresh_RunWorkerCompleted);
            // 
            // bgwInstall
            // 
            this.bgwInstall.WorkerReportsProgress = true;
            this.bgwInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInstall_DoWork);
            this.bgwInstall.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwInstall_ProgressChanged);
            this.bgwInstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwInstall_RunWorkerCompleted);
            // 
            // bgwUninstall
            // 
            this.bgwUninstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUninstall_DoWork);
            this.bgwUninstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUninstall_RunWorkerCompleted);
            // 
            // bgwBackup
            // 
            this.bgwBackup.WorkerReportsProgress = true;
            this.bgwBackup.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwBackup_DoWork);
            this.bgwBackup.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwBackup_ProgressChanged);
            this.bgwBackup.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwBackup_RunWorkerCompleted);
            // 
            // UCApplication
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.tlpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCApplication";
            this.Size = new System.Drawing.Size(963, 478);
            this.tlpBack.ResumeLayout(false);
            this.tlpRight.ResumeLayout(false);
            this.tlpRightTop.ResumeLayout(false);
            this.tlpRightTop.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.TableLayoutPanel tlpRight;
        private System.Windows.Forms.TableLayoutPanel tlpRightTop;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnUninstall;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Button btnMarket;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.CheckBox cbSystem;
        private CSharpWin.LoadingProgress lpLoad;
        private System.Windows.Forms.Label lblLoadNum;
        private IListView.IListView lvApp;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chSize;
        private System.Windows.Forms.ImageList ilIcon;
        private System.ComponentModel.BackgroundWorker bgwRefresh;
        private System.ComponentModel.BackgroundWorker bgwInstall;
        private System.ComponentModel.BackgroundWorker bgwUninstall;
        private System.ComponentModel.BackgroundWorker bgwBackup;

        #endregion
    }
}
