/*
 * Lets the user choose a sync direction and pick library apps, then runs a background worker that
 * copies user-installed apps from an Android device into a local folder and installs checked
 * library apps on the device. A caller must first call one of the LoadDataSource overloads. They
 * store the local and device app lists and fill the list view, unchecking apps whose package names
 * are in the list read for deviceId but are no longer among the device apps. The Sync button saves
 * both options to Settings, copies the check states into checkedApp and starts bgwSync. DoWork
 * then reads and changes localApps, deviceApps and phoneAppInfos, while progress reports update
 * the label and bar and completion raises CloseHanderStart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.XML;


namespace Telrilin.DesktopManager.Apps
{
    public partial class UCAppSettings : UserControl
    {
        #region Events
        /// <summary>
        /// Signature of CloseHanderStart. It is raised when the user cancels, when Sync is pressed
        /// with both options off, and when the worker completes.
        /// </summary>
        public delegate void CloseHander();
        #endregion

        #region Fields
        /// <summary>
        /// Key passed to ReadXml and WriteXml to read and store the package-name list for this
        /// device.
        /// </summary>
        private String deviceId = "";
     
        /// <summary>
        /// Library list. Index i matches list view item i, because the items are built in this
        /// order and DoWork only appends to it or replaces entries in place.
        /// </summary>
        private List<App> localApps;
        /// <summary>
        /// Starts empty when no device list is supplied; DoWork then fills it with non-system apps
        /// from AppService.
        /// </summary>
        private List<App> deviceApps;
        /// <summary>
        /// Check states copied by index on the UI thread before the worker starts, so DoWork never
        /// reads lvApps itself.
        /// </summary>
        private List<bool> checkedApp = new List<bool>();
        /// <summary>
        /// Name of the app being processed. ProgressChanged reads it to build the label for reports
        /// that carry no message.
        /// </summary>
        private String currentName = "";
        /// <summary>
        /// True when the caller supplied the device list; false makes DoWork query AppService.
        /// </summary>
        private bool isLoadDevice;
        public bool isSync;
        /// <summary>
        /// Package names recorded for this device. GetDeletedAppOfDevice reads them, and DoWork
        /// appends unseen packages and writes the list back.
        /// </summary>
        private List<string> phoneAppInfos;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the controls, then applies the saved options. LoadStatus must come after
        /// InitializeComponent because it sets those controls.
        /// </summary>
        public UCAppSettings()
        {
            InitializeComponent();
            LoadStatus();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false as soon as a cancel has been requested, even though DoWork may still be
        /// finishing its current pull or install.
        /// </summary>
        public bool IsSyncing()
        {
            if (bgwSync.IsBusy && !bgwSync.CancellationPending)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// DoWork checks CancellationPending only at the top of each app loop, so the app in
        /// progress finishes first. Any exception from the request is swallowed.
        /// </summary>
        public void CancelSync()
        {
            try {
                if (bgwSync.IsBusy)
                {
                    bgwSync.CancelAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// Because isLoadDevice is true, DoWork uses the given deviceApps and does not query the
        /// device again.
        /// </summary>
        public void LoadDataSource(List<App> localApps, List<App> deviceApps, string deviceId)
        {
            isSync = false;
            this.localApps = localApps;
            this.isLoadDevice = true;
            this.deviceApps = deviceApps;
            this.deviceId = deviceId;
            GetDeletedAppOfDevice(deviceApps);
        }

        /// <summary>
        /// With an empty device list, every stored package counts as removed. Example: stored {a,
        /// b} and local apps a and c give a unchecked and c checked.
        /// </summary>
        public void LoadDataSource(List<App> localApps, string deviceId)
        {
            isSync = false;
            this.localApps = localApps;
            this.isLoadDevice = false;
            this.deviceApps = new List<App>();
            this.deviceId = deviceId;
            GetDeletedAppOfDevice(deviceApps);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Also rebuilds lvApps from localApps, so it must run after localApps is set. A package is
        /// counted as removed when it is in the stored list but absent from deviceApps. Example:
        /// stored {p1, p2} and device {p1} give removed {p2}, so a local app with package p2 is
        /// shown unchecked and all others checked.
        /// </summary>
        private void GetDeletedAppOfDevice(List<App> deviceApps)
        {
            phoneAppInfos = ReadXml.ReadXmlFromAppSyncFile(deviceId);
            // A null result becomes an empty list so the loops here and in DoWork can index it.
            if (phoneAppInfos == null)
            {
                phoneAppInfos = new List<string>();
            }

            // get deleted.
            List<String> deleteds = new List<string>();
            for (int i = 0; i < phoneAppInfos.Count; i++)
            {
                int index = -1;
                for (int j = 0; j < deviceApps.Count; j++)
                {
                    if (phoneAppInfos[i].Equals(deviceApps[j].PackageName))
                    {
                        index = j;
                        break;
                    }
                }

                // can not find it => delete
                if (index == -1)
                {
                    // add it to the deleted list
                    deleteds.Add(phoneAppInfos[i]);
                }
            }

            // convent String to ListView
            lvApps.Items.Clear();
            // Items are added in localApps order; btnSave_Click and DoWork rely on list index i
            // meaning localApps[i].
            foreach (App app in localApps)
            {
                ListViewItem item = lvApps.Items.Add(app.Name);
                item.Checked = true;
                for (int i = 0; i < deleteds.Count; i++)
                {
                    if (app.PackageName.Equals(deleteds[i]))
                    {
                        item.Checked = false;
                        break;
                    }
                }
            }
        }
        /*
         * Load saved sync options
         */
        private void LoadStatus()
        {
            // Loads the two saved options. Setting a radio button raises its handler, which runs
            // DealWith; if both options were saved off, DealWith checks cbSyncFromDevice, so that
            // state is never shown.
            cbSyncFromDevice.Checked = Settings.IsExportNewAppFromPhone;
            cbAppToDevice.Checked = Settings.IsInstallAppFromLib;

            if (cbSyncFromDevice.Checked && cbAppToDevice.Checked)
            {
                rbTwoSync.Checked = true;
                cbAppToDevice.Enabled = false;
                cbSyncFromDevice.Enabled = false;
            }
            else
            {
                rbOneSync.Checked = true;
                cbAppToDevice.Enabled = true;
                cbSyncFromDevice.Enabled = true;
            }

            // Set directly because cbAppToDevice is checked by default, and assigning true again
            // raises no CheckedChanged to update the list.
            if (cbAppToDevice.Checked)
            {
                lvApps.Enabled = true;
            }
            else
            {
                lvApps.Enabled = false;
            }
        }
        /*
         * Method event when push button "Sync".
         */
        private void btnSave_Click(object sender, EventArgs e)
        {
            // save option status.
            if (cbSyncFromDevice.Checked)
            {
                Settings.IsExportNewAppFromPhone = true;
            }
            else
            {
                Settings.IsExportNewAppFromPhone = false;
            }
            if (cbAppToDevice.Checked)
            {
                Settings.IsInstallAppFromLib = true;
            }
            else
            {
                Settings.IsInstallAppFromLib = false;
            }

            // The options are saved before this busy check, so pressing Sync during a run still
            // changes them. DoWork reads these Settings values, not the checkboxes.
            if (bgwSync.IsBusy)
            {
                return;
            }

            // With both options off there is nothing to sync, so the panel closes without starting
            // the worker.
            if (!cbSyncFromDevice.Checked && !cbAppToDevice.Checked)
            {
                CloseHanderStart();
                return;
            }

            // The check states are copied only when installing to the device; otherwise the
            // library-to-device phase does not run and checkedApp is not read.
            if (Settings.IsInstallAppFromLib)
            {
                checkedApp.Clear();
                for (int i = 0; i < lvApps.Items.Count; i++)
                {
                    checkedApp.Add(lvApps.Items[i].Checked);
                }
            }

            bgwSync.RunWorkerAsync();
        }
        /*
         * event
         */
        public event CloseHander CloseHanderStart;
        /*
         * Method event when push button "Cancel".
         */
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Requests cancellation and then closes at once. RunWorkerCompleted raises the event
            // again later if a handler is still attached.
            try
            {
                if (bgwSync.IsBusy)
                {
                    bgwSync.CancelAsync();
                }
            }
            catch 
            { }

            CloseHanderStart();
        }
        /*
       * Work method of background worker
       */
        private void bgwSync_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread in two phases: device to desktop, then library to device.
            // Each phase runs only if its Settings flag is set. Finally it saves localApps through
            // WriteXml.UpdateApp.
            isSync = true;
            bgwSync.ReportProgress(0, "Loading...");

            // load and save on local
            if (!isLoadDevice)
            {
                // Reached only when LoadDataSource was called without a device list.
                bgwSync.ReportProgress(0, "Load apps from device...");

                // device
                try
                {
                    // Only apps with IsSystem false are appended to deviceApps.
                    IList<App> allApps = AppService.GetApps();

                    if (deviceApps == null)
                    {
                        deviceApps = new List<App>();
                    }

                    // get User installed app only
                    for (int i = 0; i < allApps.Count; i++)
                    {
                        if (allApps[i].IsSystem == false)
                        {
                            deviceApps.Add(allApps[i]);
                        }
                    }
                }
                catch
                {
                    // Returning here skips both phases and WriteXml.UpdateApp. RunWorkerCompleted
                    // still fires and closes the panel.
                    bgwSync.ReportProgress(0, "Load apps from device failed.");
                    return;
                }
            }

            // for symchronizing apk files
            int count = deviceApps.Count + localApps.Count;
            // count is taken before phase one appends pulled apps, and is raised to 1 when zero to
            // avoid dividing by zero. Progress is filesCount*100/count; example: 3 device apps and
            // 5 local apps give count 8, so the second app reports 200/8 = 25.
            if (count == 0)
            {
                count = 1;
            }
            int filesCount = 0;
            bool isChanged = false;
            // Folder that receives apps pulled from the device that the library does not have yet.
            String tempFolder = ReadXml.GetDefaultAppPath();

            // sync applications from device.
            if (Settings.IsExportNewAppFromPhone)
            {
                for (int i = 0; i < deviceApps.Count; i++)
                {
                    if (bgwSync.CancellationPending)
                    {
                        break;
                    }
                    App apk = deviceApps[i];
                    currentName = apk.Name;

                    // get is ignored or not
                    int index_ = -1;
                    // A package not yet recorded is appended, and isChanged makes the list be
                    // written back after the loop.
                    for (int j = 0; j < phoneAppInfos.Count; j++)
                    {
                        if (apk.PackageName.Equals(phoneAppInfos[j]))
                        {
                            index_ = j;
                            break;
                        }
                    }
                    if (index_ == -1)
                    {
                        isChanged = true;
                        phoneAppInfos.Add(apk.PackageName);
                    }
                   
                    bgwSync.ReportProgress(((++filesCount) * 100) / count, currentName);

                    // check device app and local app
                    int findIndex = this.GetLocalAppByDeviceApp(apk);
                    // A device app matches a library app only when both Name and PackageName are
                    // equal.
                    App localApp = findIndex == -1 ? null : localApps[findIndex];

                    // install new apk to local
                    if (localApp == null)
                    {
                        // get apk file name
                        string apkFileName = apk.SourceDir.Substring(apk.SourceDir.LastIndexOf("/") + 1);

                        // set source of device app to local folder.
                        string localDir = Path.Combine(tempFolder, apkFileName);
                        // Removes a stale copy before pulling; a failed delete is ignored.
                        try
                        {
                            if (File.Exists(localDir))
                            {
                                File.Delete(localDir);
                            }
                        }
                        catch
                        { }
                        ///Pull file from device to local folder
                        if (FileService.PullFile(apk.SourceDir, localDir, bgwSync) == false)
                        {
                            // A failed pull removes any partial file and leaves the app out of the
                            // library.
                            if (File.Exists(localDir))
                            {
                                File.Delete(localDir);
                            }
                        }
                        else
                        {
                            // The same App object is also in deviceApps, so its SourceDir there
                            // now points to the local copy as well.
                            apk.SourceDir = localDir;
                            // add to local collection
                            localApps.Add(apk);
                        }
                    }
                    // update apk to local
                    else if (!localApp.Version.Equals(apk.Version) || !File.Exists(localApp.SourceDir))
                    {
                        // check the version
                        if (File.Exists(localApp.SourceDir) && !this.CompareVersion(localApp.Version, apk.Version))
                        {
                            // Skips when the local file exists and CompareVersion(local, device)
                            // does not find the device version newer. Example: local 1.2 and
                            // device 1.1 give a skip. A missing local file is always pulled again.
                            continue;
                        }

                        // back up before update
                        try
                        {
                            // The old .bak is deleted first because File.Move fails when the
                            // destination exists.
                            if (File.Exists(localApp.SourceDir))
                            {
                                if (File.Exists(localApp.SourceDir + ".bak"))
                                {
                                    File.Delete(localApp.SourceDir + ".bak");
                                }
                                File.Move(localApp.SourceDir, localApp.SourceDir + ".bak");
                            }

                            ///Pull file from device to local folder
                            if (FileService.PullFile(apk.SourceDir, localApp.SourceDir, bgwSync) == false)
                            {
                                // On a failed pull the partial file is removed and the backup is
                                // moved back. An exception anywhere in this block is swallowed and
                                // can leave the .bak in place.
                                if (File.Exists(localApp.SourceDir))
                                {
                                    File.Delete(localApp.SourceDir);
                                }
                                if (File.Exists(localApp.SourceDir + ".bak"))
                                {
                                    File.Move(localApp.SourceDir + ".bak", localApp.SourceDir);
                                }
                            }
                            else
                            {
                                // The device App takes the local path and replaces the library
                                // entry at findIndex; the backup is then deleted.
                                apk.SourceDir = localApp.SourceDir;
                                // update to collection
                                localApps[findIndex] = apk;

                                if (File.Exists(localApp.SourceDir + ".bak"))
                                {
                                    File.Delete(localApp.SourceDir + ".bak");
                                }
                            }
                        }
                        catch { }
                    }
                }

                // save settings
                if (isChanged)
                {
                    // Written only when new packages were recorded, including after a cancel that
                    // broke out of the loop.
                    Telrilin.DesktopManager.Framework.XML.WriteXml.ReWriteAppInfoFromDevice(deviceId, phoneAppInfos);
                }
            }

            // sync applications from library -> device.
            if (Settings.IsInstallAppFromLib)
            {
                // checkedApp[i] refers to localApps[i]. Apps appended in phase one lie beyond
                // checkedApp.Count, so they are not installed in this run.
                for (int i = 0; i < checkedApp.Count; i++)
                {
                    if (bgwSync.CancellationPending)
                    {
                        break;
                    }
                    if (checkedApp[i] == false)
                    {
                        continue;
                    }

                    App localApp = localApps[i];
                    currentName = localApp.Name;
                    // Progress is counted before the missing-file skip, so skipped apps still
                    // advance the bar.
                    bgwSync.ReportProgress(((++filesCount) * 100) / count, currentName);

                    // find device app
                    int findIndex = this.GetDeviceAppByLocalApp(localApp);
                    App apk = findIndex == -1 ? null : deviceApps[findIndex];

                    // check local file is exists or not
                    if (String.IsNullOrEmpty(localApp.SourceDir) || File.Exists(localApp.SourceDir) == false)
                    {
                        // A library entry with no path or no file on disk is skipped.
                        continue;
                    }

                    // install new
                    if (apk == null)
                    {
                        ///Push file from local to device folder.
                        try
                        {
                            // Installs an app the device lacks. Install errors are swallowed and
                            // the loop goes on.
                            AppService.Install(localApp.SourceDir, bgwSync);
                        }
                        catch { }
                    }
                    // update apk on device
                    else if (!apk.Version.Equals(localApp.Version) && this.CompareVersion(apk.Version, localApp.Version))
                    {
                        ///Install newer file from local folder on device
                        try
                        {
                            // Runs only when the versions differ and CompareVersion(device, local)
                            // finds the library version newer.
                            AppService.Install(localApp.SourceDir, bgwSync);
                        }
                        catch { }
                    }
                }
            }
           
            // Save the Local App Folder
            WriteXml.UpdateApp(localApps);

            // Done
            bgwSync.ReportProgress(100, "Sync applications successfully.");
        }

        /// <summary>
        /// Returns true when ver2 counts as newer than ver1. Strings that System.Version parses are
        /// compared directly. On FormatException, the leading numeric part of each is compared, and
        /// the rest becomes a suffix; example: 3.0.m2 gives 3.0 and suffix _m2. Any other parse
        /// error, such as ArgumentException for the single-component 5, returns true.
        /// </summary>
        private bool CompareVersion(string ver1, string ver2)
        {
            bool isUpdating = false;
            Version v1 = new Version();
            Version v2 = new Version();
            try
            {
                v1 = new Version(ver1);
                v2 = new Version(ver2);

                if (v2.CompareTo(v1) > 0)
                {
                    isUpdating = true;
                }
            }
            catch (Exception ex)
            {
                if (ex is FormatException)
                {
                    // "3.0.m2" => "3.0."
                    string newver1 = this.GetVersionString(ver1);
                    string newver2 = this.GetVersionString(ver2);

                    // compare
                    try
                    {
                        // If the numeric part cannot be parsed either, for example empty or a
                        // single number, the method returns true. Returning here also keeps
                        // Replace below from getting an empty string.
                        v1 = new Version(newver1.TrimEnd('.'));
                        v2 = new Version(newver2.TrimEnd('.'));
                    }
                    catch
                    {
                        // problem
                        return true;
                    }

                    string sufix2 = ver2.Replace(newver2, "_").ToLower();
                    string sufix1 = ver1.Replace(newver1, "_").ToLower();

                    // Differing suffixes count as newer only when ver1 has beta and ver2 does not,
                    // whatever the numbers. Example: ver1 2.0beta and ver2 1.0 give _beta and _,
                    // so the result is true.
                    if (!sufix2.Equals(sufix1))
                    {
                        if (!sufix2.Contains("beta") && sufix1.Contains("beta"))
                        {
                            isUpdating = true;
                        }
                    }
                    else
                    {
                        if (v2.CompareTo(v1) > 0)
                        {
                            isUpdating = true;
                        }
                    }
                }
                else
                {
                    // problem
                    isUpdating = true;
                }
            }

            return isUpdating;
        }

        /// <summary>
        /// Keeps digits and dots, skips leading other characters and stops at the first other
        /// character after that. Example: v1.2a gives 1.2. With no digits or dots it returns an
        /// empty string.
        /// </summary>
        private string GetVersionString(string s)
        {
            string newS = "";
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '.' || (ch >= '0' && ch <= '9'))
                {
                    newS += ch;
                }
                else
                {
                    // having sufix
                    if (!String.IsNullOrEmpty(newS))
                    {
                        break;
                    }
                }
            }
            return newS;
        }

        /// <summary>
        /// Linear search that returns the first device index whose Name and PackageName both match,
        /// or -1.
        /// </summary>
        private int GetDeviceAppByLocalApp(App app)
        {
            int findIndex = -1;
            for (int i = 0; i < this.deviceApps.Count; i++)
            {
                if (app.Name.Equals(deviceApps[i].Name)
                    && app.PackageName.Equals(deviceApps[i].PackageName))
                {
                    findIndex = i;
                    break;
                }
            }
            return findIndex;
        }

        /// <summary>
        /// Same match rule against localApps; DoWork uses the index to replace the entry in place.
        /// </summary>
        private int GetLocalAppByDeviceApp(App app)
        {
            int findIndex = -1;
            for (int i = 0; i < this.localApps.Count; i++)
            {
                if (app.Name.Equals(localApps[i].Name)
                    && app.PackageName.Equals(localApps[i].PackageName))
                {
                    findIndex = i;
                    break;
                }
            }
            return findIndex;
        }
        /*
         * Method progress event of background worker
         */
        private void bgwSync_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. A report with a message sets the label and the bar; a report
            // without one shows currentName and the percent and leaves the bar unchanged.
            // Exceptions, such as a bar value out of range, are swallowed.
            try
            {
                if (e.UserState == null)
                {
                    lblSync.Text = currentName + ": " + e.ProgressPercentage + "%";
                }
                else
                {
                    lblSync.Text = e.UserState.ToString();
                    pbSync.Value = e.ProgressPercentage;
                }
            }
            catch { }
        }
        /*
         * Method event when completed sync the applications.
         */
        private void bgwSync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised whether the run finished, was cancelled or ended with an error; after a
            // Cancel the host may have closed the panel and dropped its handler.
            if (CloseHanderStart != null)
            {
                CloseHanderStart();
            }
        }
        #endregion

        #region Event Changed
        /// <summary>
        /// Setting the other button raises its handler, so DealWith can run twice for one click.
        /// This is harmless because its result depends only on the current states.
        /// </summary>
        private void rbTwoSync_CheckedChanged(object sender, EventArgs e)
        {
            rbOneSync.Checked = !rbTwoSync.Checked;
            DealWith();
        }
        private void rbOneSync_CheckedChanged(object sender, EventArgs e)
        {
            rbTwoSync.Checked = !rbOneSync.Checked;
            DealWith();
        }
        #endregion

        #region Update Events When Deselect Two Way
        /// <summary>
        /// Two-way checks and locks both options. One-way unlocks them and keeps at least one but
        /// not both checked. Example: switching from two-way leaves only sync-from-device checked,
        /// and cbAppToDevice_CheckedChanged then disables the list.
        /// </summary>
        private void DealWith()
        {
            if (this.rbTwoSync.Checked)
            {
                this.cbAppToDevice.Checked = true;
                this.cbSyncFromDevice.Checked = true;
                this.cbAppToDevice.Enabled = false;
                this.cbSyncFromDevice.Enabled = false;
            }
            else if (this.rbOneSync.Checked)
            {
                this.cbAppToDevice.Enabled = true;
                this.cbSyncFromDevice.Enabled = true;
                if (this.cbAppToDevice.Checked && this.cbSyncFromDevice.Checked)
                {
                    this.cbAppToDevice.Checked = false;
                }
                else if (!this.cbAppToDevice.Checked && !this.cbSyncFromDevice.Checked)
                {
                    this.cbSyncFromDevice.Checked = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// The app list can be edited only while installing to the device is selected. DealWith and
        /// LoadStatus changes come through here too.
        /// </summary>
        private void cbAppToDevice_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAppToDevice.Checked)
            {
                lvApps.Enabled = true;
            }
            else
            {
                lvApps.Enabled = false;
            }
        }

        private void lblSync_Click(object sender, EventArgs e)
        {

        }
    }
}
