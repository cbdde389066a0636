/*
 * Loads the current preferences into the dialog's controls, lets the user edit them, and writes
 * them back when Save is clicked. On construction, Init reads auto-start state from the
 * machine-wide Windows Run registry key and everything else from Settings and ReadXml. Each
 * "Choose" button goes through SetPath, which opens a folder browser and fills the text box chosen
 * by a type code. Save writes folder paths only when they exist on disk, then closes the form.
 * Account activation runs separately on a BackgroundWorker, and the main Save button is disabled
 * while that tab is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Setting;
using Microsoft.Win32;
using System.Resources;
using Telrilin.DesktopManager.Framework.Activation;

namespace Telrilin.DesktopManager.Core.Preferences
{
    public partial class PreferenceForm : Form
    {
        #region the types of the path which can be chosen
        /// <summary>
        /// These type codes choose which text box SetPath fills. The click handlers pass the
        /// literals 0 to 5 rather than these names, so changing a value here also means changing
        /// the matching handler.
        /// </summary>
        private const int APP_TYPE = 0;
        private const int PHOTO_TYPE = 1;
        private const int MUSIC_TYPE = 2;
        private const int VIDEO_TYPE = 3;
        private const int MUSIC_DEFAULT_TYPE = 4;
        private const int BACKUP_TYPE = 5;
        #endregion

        #region the variable defined to show the message that the email and the password are required
        /// <summary>
        /// Shown by btnDoActivation_Click when the trimmed email or password is empty.
        /// </summary>
        private string NO_EMAIL_PWD = @"The EMail address and the password are required.  Please make sure to put in correct Email address and the password.";

        #endregion

        #region constructor
        public PreferenceForm()
        {
            // InitializeComponent must run first, because Init writes into the controls it
            // creates.
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            // OpenSubKey returns null for a missing key, so a gap anywhere in this chain throws
            // here. The empty catch then leaves cbAutoStart unchecked.
            try
            {
                String[] run = null;
                RegistryKey Lm = Registry.LocalMachine;                                    //RegistryKey to read the LocalMachine's value  
                RegistryKey soft = Lm.OpenSubKey("SOFTWARE");                              //RegistryKey to open the child named a SOFTWARE  
                RegistryKey micro = soft.OpenSubKey("Microsoft");                          //RegistryKey to open the child named Microsoft in SOFTWARE  
                RegistryKey win = micro.OpenSubKey("Windows");                             //RegistryKey to open the child named Windows in Microsoft  
                RegistryKey current = win.OpenSubKey("CurrentVersion");                     //RegistryKey to open the child named CurrentVersion in Windows  
                RegistryKey rk = current.OpenSubKey("Run");
                run = rk.GetValueNames();

                // The check is an exact, case-sensitive match against Application.ProductName,
                // which is the same value name RunWhenStart writes.
                foreach (var item in run)
                {
                    if (item == Application.ProductName)
                    {
                        cbAutoStart.Checked = true;
                        break;
                    }
                }
            }
            catch { }

            // A single try covers every read, so one failing call skips all the assignments after
            // it. For example, if ReadXml throws, the backup path, scan option and email keep
            // their designer values.
            try
            {
                // Changing Checked from false to true fires cbSecurityCode_CheckedChanged, which
                // also fills tbPwd. The branch below covers the case where the value does not
                // change.
                cbSecurityCode.Checked = Settings.IsCheckSecurityCode;
                if (cbSecurityCode.Checked)   //get the value from the settings which is store the wifi password
                {
                    tbPwd.Text = Settings.WifiPassword;
                }
                else
                {
                    tbPwd.Text = "";
                }
                // tbBluetooth and cbBluetooth are hidden in the designer, but the pin is still
                // loaded here.
                tbBluetooth.Text = Settings.BluetoothPin;

                cbSyncForOutlook.Checked = Settings.IsAutoSyncForOutlook;
                cbSyncBackupSMS.Checked = Settings.IsAutoBackupSMS;

                tbApp.Text = ReadXml.GetDefaultAppPath();
                tbMusic.Text = ReadXml.GetDefaultMusicPath();
                tbPhoto.Text = ReadXml.GetDefaultPhotoPath();
                tbVideo.Text = ReadXml.GetDefaultVideoPath();
                tbBackup.Text = Settings.BackupPath;
                cbBackup.Checked = true;
               
                // cbScanMusic is three-state. Checked reads true for both the Checked and
                // Indeterminate states, so an indeterminate box is saved as true.
                cbScanMusic.Checked=Settings.IsAutoScanMusic;
                tbDefaultMusicPath.Text = Settings.AutoScanMusicPath;

                tbEMail.Text = Settings.CustomerEmail;
            }
            catch { }
        }

        #endregion

        #region the event for 'Choose' button
        /// <summary>
        /// Each handler passes the literal that matches one of the type constants; for example, 0
        /// is APP_TYPE.
        /// </summary>
        private void btnApp_Click(object sender, EventArgs e)
        {
            SetPath(0);
        }

        private void btnPhoto_Click(object sender, EventArgs e)
        {
            SetPath(1);
        }

        private void btnMusic_Click(object sender, EventArgs e)
        {
            SetPath(2);
        }

        private void btnVideo_Click(object sender, EventArgs e)
        {
            SetPath(3);
        }

        private void btnChooseDefaultPath_Click(object sender, EventArgs e)
        {
            SetPath(4);
        }

        private void btnChooseBackUp_Click(object sender, EventArgs e)
        {
            SetPath(5);
        }
        #endregion

        #region set the default path of the database of library
        /// <summary>
        /// If the dialog is cancelled, nothing changes. A type that matches no case falls to
        /// default, so SetPath(7) fills tbBackup just as BACKUP_TYPE does.
        /// </summary>
        private void SetPath(int type)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                string dir = folder.SelectedPath;
                switch (type)
                {
                    case APP_TYPE:
                        tbApp.Text = dir;
                        break;
                    case PHOTO_TYPE:
                        tbPhoto.Text = dir;
                        break;
                    case MUSIC_TYPE:
                        tbMusic.Text = dir;
                        break;
                    case VIDEO_TYPE:
                        tbVideo.Text = dir;
                        break;
                    case MUSIC_DEFAULT_TYPE:
                        tbDefaultMusicPath.Text = dir;
                        break;
                    case BACKUP_TYPE:
                    default:
                        tbBackup.Text = dir;
                        break;
                }
            }
        }
        #endregion

        #region the events for the button of 'Save' button
        /// <summary>
        /// Settings are written in the order they appear, with no rollback if a later step fails.
        /// Folder paths that are blank or do not exist are skipped silently, so the stored value
        /// stays as it was. For example, typing a folder that was since deleted leaves the old path
        /// in place.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {


            // Both branches pass the same name and path; only the flag differs, which either adds
            // or removes the Run entry.
            if (cbAutoStart.Checked)
            {
                RunWhenStart(true, Application.ProductName, Application.ExecutablePath);
            }
            else
            {
                RunWhenStart(false, Application.ProductName, Application.ExecutablePath);
            }
            // Unchecking clears only the flag. The stored WifiPassword is kept and reappears when
            // the box is checked again.
            if (cbSecurityCode.Checked)
            {
                Settings.IsCheckSecurityCode = true;
                Settings.WifiPassword = tbPwd.Text;
            }
            else
            {
                Settings.IsCheckSecurityCode = false;
            }
            // cbBluetooth is hidden and nothing shown here checks it, so the pin is written only
            // if some other code sets it.
            if (cbBluetooth.Checked)
            {
                Settings.BluetoothPin = tbBluetooth.Text;
            }
            Settings.IsAutoSyncForOutlook = cbSyncForOutlook.Checked;
            Settings.IsAutoBackupSMS = cbSyncBackupSMS.Checked;
            Settings.IsAutoScanMusic = cbScanMusic.Checked;
           
            string path = tbApp.Text;
            // The trimmed test rejects whitespace-only input, but Directory.Exists is given the
            // untrimmed text.
            if (!string.IsNullOrEmpty(path.Trim()) && System.IO.Directory.Exists(path))
            {
                WriteXml.SetAppDefaultPath(path);
            }

            path = tbPhoto.Text;
            if (!string.IsNullOrEmpty(path.Trim()) && System.IO.Directory.Exists(path))
            {
                WriteXml.SetPhotoDefaultPath(path);
            }

            path = tbMusic.Text;

            if (!string.IsNullOrEmpty(path.Trim()) && System.IO.Directory.Exists(path))
            {
                WriteXml.SetMusicDefaultPath(path);
            }

            path = tbVideo.Text;
            if (!string.IsNullOrEmpty(path.Trim()) && System.IO.Directory.Exists(path))
            {
                WriteXml.SetVideoDefaultPath(path);
            }
            path = tbBackup.Text;

            // The backup folder is saved only when cbBackup is checked, which Init does.
            if (cbBackup.Checked)
            {
                if (!string.IsNullOrEmpty(path.Trim()) && System.IO.Directory.Exists(path))
                {
                    Settings.BackupPath = path;
                }
            }
      
           
            // Unlike the paths above, this value is saved as typed, even if it is empty or the
            // folder does not exist.
            Settings.AutoScanMusicPath = tbDefaultMusicPath.Text;
          
            this.Close();
        }
        #endregion

        #region the event for 'Cancel' button
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region whether can run with windows through the registe program
        /// <summary>
        /// CreateSubKey opens the Run key, or creates it if missing, under HKEY_LOCAL_MACHINE.
        /// Writing there usually needs administrator rights. A failure to add the entry is shown in
        /// a message box. A failure to remove it is ignored, including when the value does not
        /// exist and DeleteValue throws.
        /// </summary>
        public static void RunWhenStart(Boolean Started, string name, string path)
        {

            RegistryKey Lm = Registry.LocalMachine;

            if (Started == true)
            {
                try
                {
                    RegistryKey Key = Lm.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                    Key.SetValue(name, path);
                    Lm.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString(), "MUS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                try
                {
                    RegistryKey Key = Lm.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                    Key.DeleteValue(name);
                    Lm.Close();
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        #region the events for the content of the tabpaage2
        /// <summary>
        /// Checking the box reloads the stored password and unchecking it empties the box, so
        /// anything typed before unchecking is lost.
        /// </summary>
        private void cbSecurityCode_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSecurityCode.Checked)
            {
                tbPwd.Text = Settings.WifiPassword;
            }
            else
            {
                tbPwd.Text = "";
            }
        }

        /// <summary>
        /// A PasswordChar of '\0' shows the text as typed; '*' masks it again.
        /// </summary>
        private void cbPwdShow_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPwdShow.Checked)
            {
                tbPwd.PasswordChar = '\0';
            }
            else
            {
                tbPwd.PasswordChar = '*';
            }
        }
        #endregion

        #region the event for the page change in this form, change the save button to disabled status if the page is account activation page
        /// <summary>
        /// Index 3 is tabPage4, the account activation page, which has its own btnDoActivation
        /// button.
        /// </summary>
        private void tcPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            //account activation page
            if (tcPage.SelectedIndex == 3)
            {
                btnSave.Enabled = false;
            }
            else
            {
                btnSave.Enabled = true;
            }
        }

        #endregion

        #region the event for the button, this event will do the customer activation and show the result beside the button
        /// <summary>
        /// lblActivated is cleared first, so a stale "ok" is not shown during a new attempt. The
        /// arguments are packed as email, then password, and bgwDoActivated_DoWork reads them back
        /// by index in that order. A click while the worker is busy starts no new run.
        /// </summary>
        private void btnDoActivation_Click(object sender, EventArgs e)
        {
            string email = tbEMail.Text.Trim();
            string password = tbPassword.Text.Trim();

            lblActivated.Text = "";
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {//show the msg if the email or the password is empty
                MessageBox.Show(NO_EMAIL_PWD, "Mobisynapse", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            lpDoActivated.Start();

            List<String> pArguments = new List<string>();
            pArguments.Add(email);
            pArguments.Add(password);

            if (!bgwDoActivated.IsBusy)
            {
                bgwDoActivated.RunWorkerAsync(pArguments);
            }

        }


        /// <summary>
        /// This runs on the worker thread and reads no controls. Results go back through
        /// ReportProgress, which raises ProgressChanged on the thread that owns the form.
        /// </summary>
        private void bgwDoActivated_DoWork(object sender, DoWorkEventArgs e)
        {
            List<String> pArguments = e.Argument as List<String>;
            String pEMail = pArguments[0];
            String pPassword = pArguments[1];

            // The device fields stay empty when there is no current device or reading it throws,
            // and activation is still attempted.
            String pDeviceType = "";
            String pDeviceName = "";
            String pDeviceId = "";
            String pOSVersion = "";
            try
            {
                if (SingletonProvider<Framework.Common>.Instance.CurrentDevice != null)
                {
                    pDeviceType = SingletonProvider<Framework.Common>.Instance.CurrentDevice.DeviceType.ToString();
                    pDeviceName = SingletonProvider<Framework.Common>.Instance.CurrentDevice.DeviceName;
                    pDeviceId = SingletonProvider<Framework.Common>.Instance.CurrentDevice.DeviceId;
                    pOSVersion = SingletonProvider<Framework.Common>.Instance.CurrentDevice.OsVersion;
                }
            }
            catch { }



            // The application version sent is a fixed string, not read from the assembly.
            String pAppVersion = "V2.1.1.11";
            string ret = "";

            //pass the device information along with the activation
            if (UserActivation.DoActivate(false, pEMail, pPassword, true, pDeviceType, pDeviceName, pDeviceId, pOSVersion, pAppVersion, ref ret))
            {
                // Progress 0 with no state means success. Progress 1 carries the failure text from
                // ret as UserState.
                bgwDoActivated.ReportProgress(0);
            }
            else
            {
                bgwDoActivated.ReportProgress(1, ret);
            }
        }

        private void bgwDoActivated_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A non-null UserState is treated as a failure message, whatever the progress number.
            if (e.UserState != null)
            {
                MessageBox.Show(e.UserState.ToString(), "Mobisynapse", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (e.ProgressPercentage == 0)
            {
                lblActivated.Text = "ok";
            }
        }

        /// <summary>
        /// This runs after DoWork ends, whether it returned or threw, so the spinner always stops.
        /// Any exception is available only in e.Error, which is not read here.
        /// </summary>
        private void bgwDoActivated_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lpDoActivated.Stop();
        }

        #endregion
    }
}
