using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Core;
using Telrilin.DesktopManager.Core.Preferences;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.Updater;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Telrilin.Tests
{
    /// <summary>
    /// Preferences, the licence check and the update check against stubs/web. Each test puts the
    /// settings file, the library files and the Run value back as they were.
    /// </summary>
    public class PreferencesTests : IDisposable
    {
        private const string Refusal = "Failed: The activation server refused this account.";

        private readonly string root = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, byte[]> kept = new Dictionary<string, byte[]>();

        public PreferencesTests()
        {
            string settings = Path.Combine(Path.GetDirectoryName(Constant.APP_LIB_PATH), "settings");
            Settings.SaveSettings();
            foreach (string file in new[] { settings, Constant.APP_LIB_PATH, Constant.PHOTO_LIB_PATH, Constant.MUSIC_LIB_PATH, Constant.VIDEO_LIB_PATH })
            {
                kept[file] = File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> file in kept)
            {
                if (file.Value == null)
                {
                    File.Delete(file.Key);
                }
                else
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
            }
            Settings.LoadSettings();
            PreferenceForm.RunWhenStart(false, Application.ProductName, Application.ExecutablePath);
            Directory.Delete(root, true);
        }

        [Fact]
        public void PreferencesSaveEachSettingAndShowItAgainWhenReopened()
        {
            string[] folders = new[] { "apps", "photos", "music", "videos", "backup", "scan" }.Select(Folder).ToArray();
            Edit(form =>
            {
                Text(form, "tbApp").Text = folders[0];
                Text(form, "tbPhoto").Text = folders[1];
                Text(form, "tbMusic").Text = folders[2];
                Text(form, "tbVideo").Text = folders[3];
                Text(form, "tbBackup").Text = folders[4];
                Text(form, "tbDefaultMusicPath").Text = folders[5];
                Box(form, "cbAutoStart").Checked = true;
                Box(form, "cbSyncForOutlook").Checked = true;
                Box(form, "cbSyncBackupSMS").Checked = true;
                Box(form, "cbScanMusic").Checked = true;
                Box(form, "cbSecurityCode").Checked = true;
                Text(form, "tbPwd").Text = "4711";
            });

            Edit(form =>
            {
                Assert.Equal(folders, new[] { "tbApp", "tbPhoto", "tbMusic", "tbVideo", "tbBackup", "tbDefaultMusicPath" }.Select(name => Text(form, name).Text));
                Assert.True(new[] { "cbAutoStart", "cbSyncForOutlook", "cbSyncBackupSMS", "cbScanMusic", "cbSecurityCode" }.All(name => Box(form, name).Checked));
                Assert.Equal("4711", Text(form, "tbPwd").Text);
            });
            Assert.Equal("4711", Settings.WifiPassword);
            Assert.True(Settings.IsAutoBackupSMS && Settings.IsAutoScanMusic && Settings.IsAutoSyncForOutlook);
        }

        [Fact]
        public void UntickedChoicesAreClearedWhileMissingFoldersAndTheUnusedCodeAreKept()
        {
            string photos = Folder("photos");
            Edit(form =>
            {
                Text(form, "tbPhoto").Text = photos;
                Box(form, "cbAutoStart").Checked = true;
                Box(form, "cbSecurityCode").Checked = true;
                Text(form, "tbPwd").Text = "4711";
            });
            Edit(form =>
            {
                Text(form, "tbPhoto").Text = Path.Combine(root, "gone");
                Text(form, "tbBackup").Text = Path.Combine(root, "gone");
                Box(form, "cbAutoStart").Checked = false;
                Box(form, "cbSecurityCode").Checked = false;
            });

            Edit(form =>
            {
                Assert.Equal(photos, Text(form, "tbPhoto").Text);
                Assert.NotEqual(Path.Combine(root, "gone"), Text(form, "tbBackup").Text);
                Assert.False(Box(form, "cbAutoStart").Checked);
                Assert.False(Box(form, "cbSecurityCode").Checked);
                Assert.Equal("", Text(form, "tbPwd").Text);
            });
            Assert.False(Settings.IsCheckSecurityCode);
            Assert.Equal("4711", Settings.WifiPassword);
        }

        [Fact]
        public void ActivationFromTheAccountTabShowsTheRefusalAndLeavesTheActivationUnset()
        {
            string email = Settings.CustomerEmail;
            using (new StandInWeb("V2.1.1.11"))
            using (PreferenceForm form = new PreferenceForm())
            {
                form.Show();
                Ui.Find<TabControl>(form, "tcPage").SelectedIndex = 3;
                Text(form, "tbEMail").Text = "user@example.org";
                Text(form, "tbPassword").Text = "secret";
                List<string> shown = Answering(DialogResult.OK, () => Ui.Find<Button>(form, "btnDoActivation").PerformClick(), 30000);

                Assert.Equal(new[] { Refusal }, shown);
                Assert.NotEqual("ok", Ui.Find<Label>(form, "lblActivated").Text);
            }
            Assert.Equal(email, Settings.CustomerEmail);
            Assert.Equal("", Settings.CustomerPwd);
            Assert.Equal("", Settings.ActivitedSuccessCode);
            Assert.Equal("", Settings.ActivatedTrial);
            Assert.Equal("", Settings.ActivatedModules);
        }

        [Fact]
        public void AtStartAStoredAccountIsRefusedAndTheAccountIsAskedWithoutLoadingADevice()
        {
            Settings.CustomerEmail = "user@example.org";
            SingletonProvider<Common>.Instance.CurrentDevice = null;
            List<string> shown = new List<string>();
            bool asked = false, deviceDialog = false;
            using (new StandInWeb("V2.1.1.11"))
            using (Timer watch = new Timer { Interval = 100 })
            {
                watch.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        deviceDialog |= open is LoadDeviceForm;
                        asked |= open is AccountForm;
                        Answer(open, DialogResult.Cancel, shown);
                    }
                };
                watch.Start();
                using (MainForm main = new MainForm())
                {
                    main.Show();
                    Assert.True(Ui.PumpUntil(() => asked, 30000));
                    Ui.PumpUntil(() => false, 1000);
                }
            }
            Assert.Equal(Refusal, shown.First());
            Assert.False(deviceDialog);
            Assert.Equal("", Settings.ActivitedSuccessCode);
            Assert.Equal("", Settings.ActivatedModules);
        }

        [Fact]
        public void CheckUpdateOffersANewerVersionAndSaysSoForTheSame()
        {
            using (new StandInWeb("V2.1.1.12"))
            {
                bool newer = false;
                Assert.Equal("The latest version is: V2.1.1.12", PCUpdater.VerifyVersion(ref newer));
                Assert.True(newer);
                Assert.Equal(new[] { "There is a new update available, would you like to update to the latest version now?" },
                    Answering(DialogResult.No, PCUpdater.CheckAndUpdate, 10000));
            }
            using (new StandInWeb("V2.1.1.11"))
            {
                bool newer = false;
                Assert.Equal("It is the latest version of the program", PCUpdater.VerifyVersion(ref newer));
                Assert.False(newer);
                Assert.Equal(new[] { "It is the latest version of the program" }, Answering(DialogResult.OK, PCUpdater.CheckAndUpdate, 10000));
            }
        }

        private string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }

        /// <summary>
        /// Opens Preferences, lets change make its changes and saves.
        /// </summary>
        private static void Edit(Action<PreferenceForm> change)
        {
            using (PreferenceForm form = new PreferenceForm())
            {
                form.Show();
                change(form);
                Ui.Find<Button>(form, "btnSave").PerformClick();
            }
        }

        private static TextBox Text(Form form, string name)
        {
            return Ui.Find<TextBox>(form, name);
        }

        private static CheckBox Box(Form form, string name)
        {
            return Ui.Find<CheckBox>(form, name);
        }

        /// <summary>
        /// Runs act, answering each message box it shows with result; returns their texts once
        /// act has returned and one box was shown, or the time is up.
        /// </summary>
        private static List<string> Answering(DialogResult result, Action act, int milliseconds)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        Answer(open, result, shown);
                    }
                };
                timer.Start();
                act();
                Ui.PumpUntil(() => shown.Count > 0, milliseconds);
            }
            return shown;
        }

        /// <summary>
        /// Closes a message box or the account dialog with result; a message box's text is noted.
        /// </summary>
        private static void Answer(Form open, DialogResult result, List<string> shown)
        {
            string text = Ui.MessageText(open);
            if (open.Visible && (text != null || open is AccountForm) && open.DialogResult == DialogResult.None)
            {
                if (text != null)
                {
                    shown.Add(text);
                }
                open.DialogResult = result;
            }
        }
    }

    /// <summary>
    /// Runs stubs/web, the vendor's web servers, for one test, as the programs' HTTP proxy.
    /// </summary>
    public sealed class StandInWeb : IDisposable
    {
        private const string Proxy = "http://127.0.0.1:8888/";

        private static readonly string Exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(StandInWeb).Assembly.Location), "../../../../../stubs/web/bin/Debug/net48/Web.exe"));

        private readonly Process process;

        /// <summary>The folder where the sharing services' stand-ins keep what is posted.</summary>
        public readonly string Posts = Path.Combine(Path.GetTempPath(), "posts-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// latestVersion is what the version server answers.
        /// </summary>
        public StandInWeb(string latestVersion)
        {
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Exe + "\" --version " + latestVersion + " --posts " + Posts)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            process.OutputDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 8888))
                    {
                        break;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // Mono takes http_proxy when the first request is made; a request made earlier in this
            // process has fixed the proxy already, so it is then set here.
            Environment.SetEnvironmentVariable("http_proxy", Proxy);
            if (WebRequest.DefaultWebProxy.GetProxy(new Uri("http://www.sync-vendor.example/")) != new Uri(Proxy))
            {
                WebRequest.DefaultWebProxy = new WebProxy(Proxy);
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("http_proxy", null);
            WebRequest.DefaultWebProxy = new WebProxy();
            process.Kill();
            process.WaitForExit();
        }
    }
}
