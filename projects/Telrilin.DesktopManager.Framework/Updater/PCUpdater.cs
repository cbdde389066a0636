/*
 * Checks for a newer desktop client by downloading a version string from the vendor server and
 * comparing it with a fixed current version. When they differ, CheckAndUpdate asks the user and
 * then launches Updater.exe. It passes this process's id as the argument and exits the
 * application. Update launches the updater the same way without checking.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Diagnostics;
namespace Telrilin.DesktopManager.Framework.Updater
{
    public class PCUpdater
    {
        /// <summary>
        /// Format string with a version name placeholder; nothing in this class uses it.
        /// </summary>
        public const String GET_UPDATE_LOG_URL_BEFORE = "http://www.sync-vendor.example/app/get_change_log.php?version_name={0}";

        private const String GET_VERSION_URL = "http://www.sync-vendor.example/fileroot/app/update/latest_version";
        
        /// <summary>
        /// GetLatestVersion reads the response with a single Read into this buffer, so the result
        /// is at most 40 960 bytes.
        /// </summary>
        private const int BUFFER_LENGTH = 1024 * 40;
       

        /// <summary>
        /// 检查客户端是否是最新版本
        /// </summary>
        /// <returns>消息</returns>
        public static string VerifyVersion(ref bool isUpdater)
        {
            // Stays empty and leaves isUpdater untouched when the latest version could not be
            // fetched.
            string message = "";
            //获得最新的版本
            string latestVersionName = GetLatestVersion();

            if (!String.IsNullOrEmpty(latestVersionName))
            {
                // 获得当前程序的版本
                string currentVersionName = "V2.1.1.11";
                
                // Ordinal, case-sensitive comparison with no trimming, so any difference,
                // including whitespace in the downloaded text, counts as a newer version.
                if (currentVersionName.Equals(latestVersionName))
                {
                    message = "It is the latest version of the program";
                }
                else
                {
                    isUpdater = true;
                    message = String.Format("The latest version is: {0}", latestVersionName);
                }
            }
            return message;
        }

        /// <summary>
        /// 获取最新版本号
        /// </summary>
        /// <returns>最新的版本号</returns>
        public static string GetLatestVersion()
        {
            // Null is returned when the request, response or read throws.
            string result = null;
            try
            {
                Uri uri = new Uri(GET_VERSION_URL);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.UserAgent = "";
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream s = response.GetResponseStream();
                byte[] data = new byte[BUFFER_LENGTH];
                int length = s.Read(data, 0, BUFFER_LENGTH);
                result = Encoding.UTF8.GetString(data, 0, length);

                s.Close();
                response.Close();
            }
            catch
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// 检查最新版本并完成更新
        /// </summary>
        public static void CheckAndUpdate()
        {
            bool isUpdater = false;
            try
            {
                VerifyVersion(ref isUpdater);
                if (isUpdater)
                {
                    if (MessageBox.Show("There is a new update available, would you like to update to the latest version now?",
                       "Mobisynapse update", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Existence is checked relative to the current working directory, but the
                        // process is started from the assembly's directory. If the check fails,
                        // nothing happens and the app keeps running.
                        if (File.Exists("Updater.exe"))
                        {
                            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(path, "Updater.exe"));
                            // The updater gets this process's id as its only argument.
                            info.Arguments = Process.GetCurrentProcess().Id.ToString();
                            Process.Start(info);
                            Application.Exit();
                        }
                    }
                }
                else
                {
                    // Also shown when the version fetch failed, since isUpdater stays false in
                    // that case.
                    MessageBox.Show("It is the latest version of the program", "Mobisynapse update");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 更新客户端
        /// </summary>
        public static void Update()
        {
            // Same launch as in CheckAndUpdate, with no version check or confirmation.
            if (File.Exists("Updater.exe"))
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                ProcessStartInfo info = new ProcessStartInfo(Path.Combine(path, "Updater.exe"));
                info.Arguments = Process.GetCurrentProcess().Id.ToString();
                Process.Start(info);
                Application.Exit();
            }
        }
    }
}
