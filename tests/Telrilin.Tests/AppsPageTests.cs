using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Apps;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.XML;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>
    /// The Apps page (UCApplication) and its app library sync panel (UCAppSettings) against the
    /// stand-in phone, in a window on this thread.
    /// </summary>
    public class AppsPageTests : IDisposable
    {
        private readonly StandInPhone phone = new StandInPhone();
        private readonly Form host = new Form();
        private readonly UCApplication page = new UCApplication();
        private readonly string library = Path.Combine(Path.GetTempPath(), "applib-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> dialogs = new List<Form>();
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };

        public AppsPageTests()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // A fresh app library in a folder of the test's own.
            Directory.CreateDirectory(library);
            File.Delete(Path.Combine(Constant.APP_SYNC_PATH, "356938035643809"));
            File.Delete(Constant.APP_LIB_PATH);
            WriteXml.SetAppDefaultPath(library);
            host.Controls.Add(page);
            host.Show();
            // Message boxes are answered Yes and recorded.
            closer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != host && !dialogs.Contains(f)).ToList())
                {
                    dialogs.Add(form);
                    form.DialogResult = DialogResult.Yes;
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
            host.Dispose();
            phone.Dispose();
            SingletonProvider<Common>.Instance.CurrentDevice = null;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        [Fact]
        public void ListsThePhoneAppsWithOrWithoutSystemAppsAndSearchFindsThem()
        {
            Load();
            Assert.Equal(new[] { "Mobisynapse|2.1.1", "Notes|1.3" }, Rows());
            Assert.Equal(2, Field<ImageList>(page, "ilIcon").Images.Count);
            Assert.NotEqual("", List().Items[1].SubItems[2].Text);

            Field<CheckBox>(page, "cbSystem").Checked = true;
            PumpUntil(() => !Busy() && List().Items.Count == 3);
            Assert.Contains("Settings|4.0.4", Rows());

            page.filter("sett");
            Assert.Equal("Settings", List().SelectedItems.Cast<ListViewItem>().Single().Text);
        }

        [Fact]
        public void InstalledApkIsListed()
        {
            Load();
            Call(page, "InstallApps", new object[] { new[] { Apk("com.example.hello", "Hello", "1.0") } });
            PumpUntil(() => !Busy() && Rows().Contains("Hello|1.0"));
            Assert.Empty(dialogs);
            // Over Wi-Fi the APK is copied into the application folder under its file name.
            Assert.True(File.Exists(Path.Combine(phone.State, "fs/sdcard/application/pc-com.example.hello.apk")));
        }

        [Fact]
        public void InstallOverUsbGoesThroughAdb()
        {
            StandInPhone.PutAdbFirstOnPath();
            SingletonProvider<Common>.Instance.CurrentDevice = new Device("STANDIN0001", Device.DEVICE_TYPE_ANDROID, 0);
            Assert.Equal(Common.CONNTYPE_USB, SingletonProvider<Common>.Instance.ConnType);
            page.ReLoad(true);
            PumpUntil(() => !Busy());
            Call(page, "InstallApps", new object[] { new[] { Apk("com.example.hello", "Hello", "1.0") } });
            PumpUntil(() => !Busy() && Rows().Contains("Hello|1.0"));
        }

        [Fact]
        public void AFileThatIsNoApkIsRefused()
        {
            Load();
            string notApk = Path.Combine(library, "broken.apk");
            File.WriteAllText(notApk, "not a zip");
            Call(page, "InstallApps", new object[] { new[] { notApk } });
            PumpUntil(() => !Busy() && dialogs.Count == 1 && List().Items.Count == 2);
            Assert.Equal("Fail to install the application.", Ui.MessageText(dialogs[0]));
        }

        [Fact]
        public void UninstalledAppsLeaveTheListAndSystemAppsStay()
        {
            Field<CheckBox>(page, "cbSystem").Checked = true;
            Load();
            PumpUntil(() => !Busy() && List().Items.Count == 3);
            Check("Notes", "Settings");
            Field<Button>(page, "btnUninstall").PerformClick();
            PumpUntil(() => !Busy() && List().Items.Count == 2);
            // The confirmation, then the warning for the system app the phone keeps.
            Assert.Equal(2, dialogs.Count);
            Assert.Equal(new[] { "Mobisynapse|2.1.1", "Settings|4.0.4" }, Rows());
            Assert.False(File.Exists(Path.Combine(phone.State, "fs/data/app/com.example.notes.apk")));
        }

        [Fact]
        public void BackupCopiesTheApkIntoTheLibrary()
        {
            Load();
            Check("Notes");
            Field<Button>(page, "btnBackup").PerformClick();
            PumpUntil(() => !Busy());
            Assert.Empty(dialogs);
            Assert.Equal(File.ReadAllBytes(Path.Combine(phone.State, "fs/data/app/com.example.notes.apk")),
                File.ReadAllBytes(Path.Combine(library, "com.example.notes.apk")));
            App backedUp = LibraryApps().Single();
            Assert.Equal(new[] { "com.example.notes", "1.3", Path.Combine(library, "com.example.notes.apk") },
                new[] { backedUp.PackageName, backedUp.Version, backedUp.SourceDir });
        }

        [Fact]
        public void MarketPageOpensOnThePhone()
        {
            Load();
            List().Items[1].Selected = true;
            Field<Button>(page, "btnMarket").PerformClick();
            Application.DoEvents();
            Assert.Empty(dialogs);
            PumpUntil(() => { lock (phone.Output) { return phone.Output.Contains("  market page of com.example.notes"); } });
        }

        [Fact]
        public void TwoWaySyncCopiesPhoneAppsIntoTheLibraryAndLibraryAppsOntoThePhone()
        {
            string hello = Apk("com.example.hello", "Hello", "1.0");
            WriteXml.UpdateApp(new App { PackageName = "com.example.hello", Name = "Hello", Version = "1.0", SourceDir = hello });
            Settings.IsExportNewAppFromPhone = true;
            Settings.IsInstallAppFromLib = true;
            Load();

            Sync();

            Assert.True(File.Exists(Path.Combine(library, "com.example.notes.apk")));
            Assert.Equal(new[] { "com.example.hello", "com.telrilin.mobisynapse", "com.example.notes" }, LibraryApps().Select(a => a.PackageName));
            PumpUntil(() => !Busy() && Rows().Contains("Hello|1.0"));
        }

        [Fact]
        public void OneWaySyncLeavesTheLibraryAppsOffThePhone()
        {
            string hello = Apk("com.example.hello", "Hello", "1.0");
            WriteXml.UpdateApp(new App { PackageName = "com.example.hello", Name = "Hello", Version = "1.0", SourceDir = hello });
            Settings.IsExportNewAppFromPhone = true;
            Settings.IsInstallAppFromLib = false;
            Load();

            Sync();

            Assert.Equal(3, LibraryApps().Count);
            Assert.DoesNotContain("Hello|1.0", Rows());
        }

        [Fact]
        public void AnAppRemovedFromThePhoneAfterASyncIsNotPutBack()
        {
            Settings.IsExportNewAppFromPhone = true;
            Settings.IsInstallAppFromLib = true;
            Load();
            Sync();
            Check("Notes");
            Field<Button>(page, "btnUninstall").PerformClick();
            PumpUntil(() => !Busy() && List().Items.Count == 1);

            Field<Button>(page, "btnSync").PerformClick();
            ListView libraryList = Field<ListView>(Panel(), "lvApps");
            Assert.False(libraryList.Items.Cast<ListViewItem>().Single(i => i.Text == "Notes").Checked);
            Sync();

            Assert.Equal(new[] { "Mobisynapse|2.1.1" }, Rows());
        }

        [Fact]
        public void ALibraryVersionWithALetterAfterADotDoesNotStopTheSync()
        {
            string mobisynapse = Apk("com.telrilin.mobisynapse", "Mobisynapse", "2.0.m2");
            WriteXml.UpdateApp(new App { PackageName = "com.telrilin.mobisynapse", Name = "Mobisynapse", Version = "2.0.m2", SourceDir = mobisynapse });
            Settings.IsExportNewAppFromPhone = true;
            Settings.IsInstallAppFromLib = false;
            Load();

            Sync();

            Assert.Equal(new[] { "com.telrilin.mobisynapse", "com.example.notes" }, LibraryApps().Select(a => a.PackageName));
        }

        [Fact]
        public void ACancelledSyncClosesThePanel()
        {
            Load();
            Field<Button>(page, "btnSync").PerformClick();
            UCAppSettings panel = Panel();
            Field<Button>(panel, "btnSync").PerformClick();
            Field<Button>(panel, "btnCancel").PerformClick();
            Assert.Null(Panel());
            PumpUntil(() => !Field<System.ComponentModel.BackgroundWorker>(panel, "bgwSync").IsBusy && !Busy());
            Application.DoEvents();
            Assert.Equal(2, List().Items.Count);
            Assert.Empty(dialogs);
        }

        /// <summary>Opens the sync panel if it is not open, presses its Sync, and waits for it to close and the list to reload.</summary>
        private void Sync()
        {
            if (Panel() == null)
            {
                Field<Button>(page, "btnSync").PerformClick();
            }
            UCAppSettings panel = Panel();
            Assert.True(panel.Visible);
            Field<Button>(panel, "btnSync").PerformClick();
            PumpUntil(() => Panel() == null && !Busy());
        }

        private void Load()
        {
            Assert.True(StandInPhone.ConnectOverWifi());
            page.ReLoad(true);
            PumpUntil(() => !Busy() && List().Items.Count > 0);
        }

        private UCAppSettings Panel()
        {
            return Field<UCAppSettings>(page, "ucAppSettings");
        }

        private ListView List()
        {
            return Field<ListView>(page, "lvApp");
        }

        private List<string> Rows()
        {
            return List().Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToList();
        }

        private void Check(params string[] names)
        {
            foreach (ListViewItem item in List().Items)
            {
                item.Checked = names.Contains(item.Text);
            }
        }

        private bool Busy()
        {
            return (bool)Call(page, "IsBusy", new object[0]);
        }

        private static List<App> LibraryApps()
        {
            List<App> apps = new List<App>();
            ReadXml.ReadXmlFromAppFile(ref apps);
            return apps;
        }

        /// <summary>An APK as the stand-in's package manager reads it: a zip with a plain manifest.</summary>
        private string Apk(string package, string label, string version)
        {
            string file = Path.Combine(library, "pc-" + package + ".apk");
            using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("AndroidManifest.xml").Open(), Encoding.UTF8))
            {
                writer.Write("<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\" package=\"" + package
                    + "\" android:versionCode=\"1\" android:versionName=\"" + version + "\"><application android:label=\"" + label + "\" /></manifest>");
            }
            return file;
        }

        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static object Call(object owner, string name, object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }
    }
}
