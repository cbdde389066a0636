/*
 * Checks for, downloads and runs an installer for an Outlook add-in on a background worker, while
 * a small window shows a spinning indicator and a status line. In check mode (type above TYPE_NO)
 * it first asks the version service for the latest version and a hash, and it stops if the
 * installed version matches or the user declines; otherwise it goes straight to the download. The
 * downloaded file is hashed and, in check mode, compared with the server's value. After the user
 * confirms, the files in the add-in folder are renamed to .bak, the installer is run and waited
 * on, and the backups are then deleted or restored according to its exit code. Status text travels
 * from the worker to the label through ReportProgress, and completion stops the indicator and
 * closes the form.
 */
using System;
using System.Text;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Reflection;

namespace Contacts
{
    public partial class UpdateForm : Form
    {
        /// <summary>
        /// Only the comparison type &gt; TYPE_NO is made, so any positive type means check mode.
        /// </summary>
        private const int TYPE_NO = 0;
        private const int TYPE_NEW_VERSION = 1;
        /// <summary>
        /// Serves as the name of the download file in Documents, the name of the add-in's registry
        /// key, and the name of the folder used for a new install.
        /// </summary>
        private const string TYPE_NAME = "MBForOutlook";
        private const string GET_APP_URL = "http://www.brinovan.example/app/plugins/MBForOutlook/update.php";
        private const string GET_VERSION_URL = "http://www.brinovan.example/app/plugins/MBForOutlook/check_update.php";
        private const string TITLE_ERROR = "Brinovan Error";
        private static string TEMP_FOLDER = Path.GetTempPath();
        private BackgroundWorker download;
        /// <summary>
        /// Set to true when the version is already the latest, and after the installer has run,
        /// whatever its exit code.
        /// </summary>
        private bool isUpdateSucceed;
        private int type;
        private int outlookVersion;
        private string addinVersion;
        private string appVersion;
        public UpdateForm(int type, int outlookVersion, string appVersion, string addinVersion)
        {
            InitializeComponent();
            InitLocation();
            this.type = type;
            this.outlookVersion = outlookVersion;
            this.appVersion = appVersion;
            this.addinVersion = addinVersion;
            // The first status text matches the mode: a version check or a direct download.
            if (this.type > TYPE_NO)
            {
                lblStatus.Text = "Check Current Version ...";
            }
            else
            {
                lblStatus.Text = "Downloading ...";
            }
        }

        /// <summary>
        /// Same bottom-right placement as the export window: the working area's size minus the
        /// window's size, clamped at 0.
        /// </summary>
        private void InitLocation()
        {
            int x, y;

            Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;

            x = workingRectangle.Width - this.Width;
            y = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            if (x < 0) { x = 0; }
            if (y < 0) { y = 0; }
            this.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Starts the worker and the spinner together. The spinner is stopped in
        /// RunWorkerCompleted.
        /// </summary>
        private void ExportForm_Load(object sender, EventArgs e)
        {
            download = new BackgroundWorker();
            download.DoWork += new DoWorkEventHandler(download_DoWork);
            download.WorkerSupportsCancellation = true;
            download.RunWorkerCompleted += new RunWorkerCompletedEventHandler(download_RunWorkerCompleted);
            download.WorkerReportsProgress = true;
            download.ProgressChanged +=new ProgressChangedEventHandler(download_ProgressChanged);
            download.RunWorkerAsync();
            lpload.Start();
        }

        private void download_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // UserState is always a status string in this class. The catch keeps a failed
                // label update from reaching the worker.
                lblStatus.Text = e.UserState.ToString();
            }
            catch { }

        }

        private void download_DoWork(object sender, DoWorkEventArgs e)
        {
            CheckUp();
        }

        private void CheckUp()
        {
            WebClient mywebclient = new WebClient();
            string[] lines = null;
            if (type > TYPE_NO)
            {
                byte[] testWebClient = null;
                try
                {
                    string url = string.Format("{0}?outlook_ver={1}", GET_VERSION_URL, outlookVersion.ToString());
                    testWebClient = mywebclient.DownloadData(url);
                }
                catch (System.Exception ex)
                {
                    // Any failure leaves testWebClient null, so the next line returns. Only a
                    // WebException tells the user why.
                    if (ex is WebException)
                    {
                        MessageBox.Show("Can't connect to the server.  Please make sure your internet connection is working.", TITLE_ERROR);
                    }
                }
                if (testWebClient == null || testWebClient.Length == 0) { return; }
                string latestversiondetail = System.Text.Encoding.ASCII.GetString(testWebClient);
                lines = latestversiondetail.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                try
                {
                    // The parsed Version is discarded; parsing only checks the format. For
                    // example, "1.2" passes and "1.2b" fails.
                    Version v = new Version(lines[0]);
                }
                catch (System.Exception)
                {
                    download.ReportProgress(0, "The update version format is invalid.");
                    MessageBox.Show("The update version format is invalid.", TITLE_ERROR);
                    return;
                }

                if (addinVersion.Equals(lines[0]))
                {
                    isUpdateSucceed = true;
                    download.ReportProgress(0, "This is the latest version.");
                    return;
                }

                // The message box blocks the worker until the user answers.
                if (MessageBox.Show("MBForOutlook Has New Version, Do you update?", "New Version", MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    download.ReportProgress(0, "MBForOutlook Has New Version.");
                    return;  
                }

                download.ReportProgress(0, "Downloading...");
            }
            // The download is saved without an extension in the user's Documents folder. The
            // extension is chosen after the file is inspected.
            string localpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + System.IO.Path.DirectorySeparatorChar + TYPE_NAME;

            string extension = ".msi";

            try
            {
                string url = string.Format("{0}?outlook_ver={1}", GET_APP_URL, outlookVersion.ToString());
                mywebclient.DownloadFile(url,localpath);
   
                byte[] key = System.Text.Encoding.ASCII.GetBytes("byte[]");
                MD5CryptoServiceProvider crypt = new MD5CryptoServiceProvider();
                byte[] appFile = File.ReadAllBytes(localpath);
                // A file starting with "MZ" is a Windows executable and gets .exe; anything else
                // gets .msi. This test runs before the key bytes overwrite the start of the
                // buffer.
                if (appFile.Length > 2 && appFile[0] == 'M' && appFile[1] == 'Z') { extension = ".exe"; }
                // The first key.Length bytes of the in-memory copy are replaced by the key before
                // hashing. The file on disk is unchanged, and the server's hash has to be computed
                // the same way to match.
                for (int i = 0; i < key.Length && i < appFile.Length; i++)
                {
                    appFile[i] = key[i];
                }
                appFile = crypt.ComputeHash(appFile);
                string md5value = "";
                // Each of the 16 hash bytes becomes two lowercase hex digits, giving 32
                // characters.
                for (int i = 0; i < appFile.Length; i++)
                {
                    md5value += appFile[i].ToString("x2").ToLower();
                }

                if (type > TYPE_NO)
                {
                    if (lines[1].Trim().Length != 32 || !(md5value.Equals(lines[1])))
                    {
                        download.ReportProgress(0, "The downloading of latest version is failed.");
                        MessageBox.Show("The downloading of latest version MBForOutlook is failed.", "Auto Update Failed");
                        return;
                    }
                }
                download.ReportProgress(0, "The new version has been downloaded.");
                if (MessageBox.Show("The new version has been downloaded, Do you install now?", "New Version", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    download.ReportProgress(0, "Installing ...");
                    try
                    {
                        // Any older file with the target name is removed so that File.Move does
                        // not fail on an existing name.
                        if (File.Exists(localpath + extension))
                        {
                            File.Delete(localpath + extension);
                        }
                    }
                    catch { }
                    File.Move(localpath, localpath + extension);

                    string[] filepaths = null;
                    // Check mode takes the installed add-in's folder from the registry.
                    // Download-only mode uses a folder next to this assembly.
                    string _savepath = GetAppPath(type > TYPE_NO);
                    if (_savepath != null)
                    {
                        // Only the folder's top-level files are backed up. Each file replaces an
                        // older .bak of the same name, and a file that cannot be renamed is
                        // skipped and left in place.
                        filepaths = System.IO.Directory.GetFiles(_savepath);
                        for (int i = 0; i < filepaths.Length; i++)
                        {
                            try
                            {
                                if (File.Exists(filepaths[i] + ".bak"))
                                {
                                    File.Delete(filepaths[i] + ".bak");
                                }
                                File.Move(filepaths[i], filepaths[i] + ".bak");
                            }
                            catch { }
                        }
                    }

                    // setup
                    Process p = Process.Start(localpath + extension);
                    // Blocks the worker until the installer process exits.
                    p.WaitForExit();
                    // check installed status
                    int resultCode = p.ExitCode;
                    // Exit code 0 keeps the newly installed files and deletes the backups. Any
                    // other code deletes the new files and moves each .bak back to its original
                    // name.
                    if (resultCode == 0)
                    {
                        if (filepaths != null)
                        {
                            for (int i = 0; i < filepaths.Length; i++)
                            {
                                try
                                {
                                    File.Delete(filepaths[i] + ".bak");
                                }
                                catch (System.Exception) { }
                            }
                        }
                        download.ReportProgress(0, "Please restart Outlook after installation is finished.");
                        MessageBox.Show("Please restart Outlook after installation is finished.");
                    }
                    else
                    {
                        if (filepaths != null)
                        {
                            for (int i = 0; i < filepaths.Length; i++)
                            {
                                try
                                {
                                    if (File.Exists(filepaths[i]))
                                    {
                                        File.Delete(filepaths[i]);
                                    }
                                    File.Move(filepaths[i] + ".bak", filepaths[i]);
                                }
                                catch { }
                            }
                        }
                    }

                    // Removes the installer after it has run. The finally block covers every other
                    // path.
                    File.Delete(localpath + extension);
                    isUpdateSucceed = true;
                    download.ReportProgress(0, "Update Completed.");
                }
            }
            catch (System.Exception)
            {
                // Any exception after the download, including a failed move, start or restore,
                // ends here.
                download.ReportProgress(0, "Update Failed.");
                MessageBox.Show("Update Failed.");
            }
            finally
            {
                // Runs on every exit from the try, including the early returns. It finds a file
                // only when a file with the extension exists at that path.
                if (File.Exists(localpath + extension))
                {
                    File.Delete(localpath + extension);
                }
            }
        }

        /// <summary>
        /// Returns the folder whose files are backed up before installing. On any failure the
        /// result stays an empty string, not null.
        /// </summary>
        private string GetAppPath(bool isExistedAddin)
        {
            string _savepath = "";
            if (isExistedAddin)
            {
                try
                {
                    // Walks HKCU\Software\Microsoft\Office\Outlook\AddIns\<TYPE_NAME>. A missing
                    // key along the way throws, and the catch below takes it.
                    RegistryKey addininfo = Registry.CurrentUser.OpenSubKey("Software")
                        .OpenSubKey("Microsoft")
                        .OpenSubKey("Office")
                        .OpenSubKey("Outlook")
                        .OpenSubKey("AddIns")
                        .OpenSubKey(TYPE_NAME);
                    if (addininfo != null)
                    {
                        string mfpath = addininfo.GetValue("Manifest").ToString();
                        // Keeps everything before the last backslash of the Manifest value. For
                        // example, "C:\Addins\MBForOutlook\App.vsto" gives
                        // "C:\Addins\MBForOutlook".
                        _savepath = mfpath.Substring(0, mfpath.LastIndexOf('\\'));
                    }
                }
                catch { }
            }
            else
            {
                // CodeBase is a file URI. Taking its directory name and trimming the leading
                // characters in the set f, i, l, e, ':' and '\' gives a plain path: "file:\C:\App"
                // becomes "C:\App". The TYPE_NAME subfolder under that path is then created.
                _savepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).TrimStart("file:\\".ToCharArray()), TYPE_NAME);
                try
                {
                    System.IO.Directory.CreateDirectory(_savepath);
                }
                catch { }
            }
            return _savepath;
        }

        /// <summary>
        /// Runs on the UI thread after CheckUp returns by any path. It stops the spinner and closes
        /// the window.
        /// </summary>
        private void download_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                lpload.Stop();
                Close();
            }
            catch { }
        }

        /// <summary>
        /// Requests cancellation while the worker is running, then closes the window.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (download.IsBusy)
                {
                    download.CancelAsync();
                }
            }
            catch { }
            Close();
        }

        /// <summary>
        /// Closing while the worker is busy only requests cancellation. The worker is not waited
        /// for.
        /// </summary>
        private void ExportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (download.IsBusy)
                {
                    download.CancelAsync();
                }
            }
            catch { }
        }
    }
}
