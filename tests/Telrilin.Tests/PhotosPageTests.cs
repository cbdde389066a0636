using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Media.ImportExport;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.Twitter;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Media;
using Telrilin.DesktopManager.Media.FaceBook;
using Telrilin.DesktopManager.Media.Photo;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>
    /// The Photos page (UCPhoto), its sync panel and its export dialog against the stand-in phone.
    /// </summary>
    public class PhotosPageTests
    {
        [Fact]
        public void PhonePhotosAreListedWithThumbnails()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form host = new Form())
            {
                UCPhoto page = OpenDevicePage(host);
                Call(page, "btnBigList_Click", null, EventArgs.Empty);
                ListView list = Field<ListView>(page, "lvPicture");
                PumpUntil(() => Field<bool>(page, "isLoadDevice") && !Field<ProgressBar>(page, "pbLoad").Visible);

                Assert.Equal(new[] { "IMG_0001", "IMG_0002" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(2, Field<ImageList>(page, "ilPhoto").Images.Count);
                Assert.Equal(new[] { "All Photos(2)", "Camera(2)" }, Field<TreeView>(page, "tvDevice").Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void ThePageAfter500ListsThePhotosFromTheFiveHundredAndFirstOn()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form host = new Form())
            {
                string media = Path.Combine(phone.State, "db/media.tsv");
                File.AppendAllText(media, string.Concat(Enumerable.Range(10, 500).Select(id => id + "\t0\t/sdcard/DCIM/Camera/F" + id + ".png\tF" + id + "\tF" + id + ".png\timage/png\t0\t\t\t2024-03-06 10:00:00\n")));
                UCPhoto page = OpenDevicePage(host);
                Call(page, "btnBigList_Click", null, EventArgs.Empty);
                PumpUntil(() => Field<bool>(page, "isLoadDevice") && !Field<ProgressBar>(page, "pbLoad").Visible);
                Call(page, "tsmiDropOther_Click", null, EventArgs.Empty);
                PumpUntil(() => Field<bool>(page, "isLoadDevice") && !Field<ProgressBar>(page, "pbLoad").Visible);

                Assert.Equal(new[] { "F508", "F509" }, Field<ListView>(page, "lvPicture").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void ALibraryPhotoWhoseFileIsGoneStaysRemovedAndEnterPreviewsTheOthersFromTheirFiles()
        {
            File.Delete(Constant.PHOTO_LIB_PATH);
            string library = NewFolder();
            File.WriteAllBytes(Path.Combine(library, "kept.png"), new byte[] { 1 });
            WriteXml.AppendBasePhotoMediaToXml(new List<BaseMedia>
            {
                new BaseMedia { Id = "1", Title = "kept", DisplayName = "kept.png", Path = Path.Combine(library, "kept.png"), Size = 1, UpdateTime = "2024-01-01 00:00:00" },
                new BaseMedia { Id = "2", Title = "gone", DisplayName = "gone.png", Path = Path.Combine(library, "gone.png"), Size = 1, UpdateTime = "2024-01-01 00:00:00" }
            }, 2);
            using (Form host = new Form())
            {
                UCPhoto page = new UCPhoto();
                host.Controls.Add(page);
                host.Show();
                ListView list = Field<ListView>(page, "lvPicture");
                Ui.Answer<Form>(form => ClickButton(form, "OK"));
                Call(page, "LocateMedia", list.Items.Cast<ListViewItem>().Single(i => i.Text == "gone"));
                Call(page, "btnBigList_Click", null, EventArgs.Empty);

                Assert.Equal(new[] { "kept" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                list.Items[0].Selected = true;
                Call(page, "lvPicture_KeyPress", list, new KeyPressEventArgs('\r'));
                using (PreviewPic preview = Application.OpenForms.OfType<PreviewPic>().Single())
                {
                    Assert.Equal(new[] { Path.Combine(library, "kept.png") }, Field<List<string>>(preview, "paths"));
                }
            }
        }

        [Fact]
        public void AddedPhotosReachTheShownFolderAndOnesThePhoneDidNotGetAreReported()
        {
            string photo = Path.Combine(NewFolder(), "new.png");
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });
            using (StandInPhone phone = new StandInPhone())
            using (Form host = new Form())
            {
                UCPhoto page = OpenDevicePage(host);
                VideosPageTests.ChooseFiles(photo);
                Call(page, "btnAddPicture_Click", null, EventArgs.Empty);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(phone.State, "fs/sdcard/DCIM/Camera/new.png")));
                PumpUntil(() => Field<ListView>(page, "lvPicture").Items.Count == 3 && !Field<ProgressBar>(page, "pbLoad").Visible);

                // The phone is unplugged before the second upload.
                phone.Dispose();
                VideosPageTests.ChooseFiles(photo);
                Assert.Equal(new[] { "1 file(s) could not be added to the device." },
                    Ui.Messages(() => Call(page, "btnAddPicture_Click", null, EventArgs.Empty)));
            }
        }

        [Fact]
        public void RenameAndDeleteReachThePhone()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form host = new Form())
            {
                UCPhoto page = OpenDevicePage(host);
                ListView list = Field<ListView>(page, "lvPicture");
                list.Items[0].Checked = true;
                Ui.Answer<EditFolderForm>(form =>
                {
                    Field<TextBox>(form, "tbName").Text = "Harbour";
                    Field<Button>(form, "btnOK").PerformClick();
                });
                Call(page, "tsmiDropEdit_Click", null, EventArgs.Empty);
                Assert.Equal("Harbour", list.Items[0].Text);
                Assert.True(File.Exists(Path.Combine(phone.State, "fs/sdcard/DCIM/Camera/Harbour.png")));

                list.Items[1].Checked = true;
                Ui.Answer<Form>(form => ClickButton(form, "Yes"));
                Call(page, "tsmiDropDelete_Click", null, EventArgs.Empty);
                PumpUntil(() => Field<bool>(page, "isLoadDevice") && !Field<ProgressBar>(page, "pbLoad").Visible && list.Items.Count == 0);
                Assert.False(Directory.GetFiles(Path.Combine(phone.State, "fs/sdcard/DCIM/Camera")).Any());
            }
        }

        [Fact]
        public void ExportWritesTheFilesAndCountsFailures()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form host = new Form())
            {
                UCPhoto page = OpenDevicePage(host);
                foreach (ListViewItem item in Field<ListView>(page, "lvPicture").Items)
                {
                    item.Checked = true;
                }
                // What Export hands the dialog once a folder is chosen, plus a photo gone from the phone.
                List<BaseMedia> photos = (List<BaseMedia>)Call(page, "GetDatasByType", 1);
                photos.Add(new BaseMedia { Id = "99", Path = "/sdcard/DCIM/Camera/gone.png", DisplayName = "gone.png", Title = "gone" });
                string outPath = NewFolder();
                ExportFilesForm form = new ExportFilesForm(outPath, photos, Constant.TEMP_FOLDER);
                form.Show();
                PumpUntil(() => form.IsDisposed);

                Assert.Equal(new[] { "IMG_0001.png", "IMG_0002.png" }, Directory.GetFiles(outPath).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(File.ReadAllBytes(Path.Combine(phone.State, "fs/sdcard/DCIM/Camera/IMG_0001.png")), File.ReadAllBytes(Path.Combine(outPath, "IMG_0001.png")));
                Assert.Equal(1, form.failedCount);
            }
        }

        [Fact]
        public void TwoWaySyncRunTwiceCopiesEachPhotoOnce()
        {
            using (StandInPhone phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string deviceId = SingletonProvider<Common>.Instance.CurrentDevice.DeviceId;
                string library = NewLibrary(deviceId);
                File.Copy(Path.Combine(phone.State, "fs/sdcard/DCIM/Camera/IMG_0001.png"), Path.Combine(library, "beach.png"));
                WriteXml.AppendBasePhotoMediaToXml(new List<BaseMedia> { new BaseMedia { Id = "1", Title = "beach", DisplayName = "beach.png", Path = Path.Combine(library, "beach.png"), Size = 1, MimeType = "image/png", UpdateTime = "2024-01-01 00:00:00" } }, 1);
                Settings.Is2SyncForPhoto = true;
                Settings.IsDeletePhotoLib = true;

                Sync(deviceId);
                Sync(deviceId);

                List<BaseMedia> local = new List<BaseMedia>();
                int max = 0;
                ReadXml.ReadXmlFromPhotoFile(ref local, ref max);
                Assert.Equal(new[] { "IMG_0001.png", "IMG_0002.png", "beach.png" }, local.Select(p => p.DisplayName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(new[] { "IMG_0001.png", "IMG_0002.png", "beach.png" }, Directory.GetFiles(library, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(new[] { "IMG_0001.png", "IMG_0002.png", "beach.png" }, Directory.GetFiles(Path.Combine(phone.State, "fs/sdcard/DCIM"), "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(3, ReadXml.ReadPhotoSyncInfo(deviceId).Count);
            }
        }

        [Fact]
        public void AFailedPullKeepsTheLocalPhotoAndTheRecords()
        {
            using (StandInPhone phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string deviceId = SingletonProvider<Common>.Instance.CurrentDevice.DeviceId;
                string library = NewLibrary(deviceId);
                Settings.Is2SyncForPhoto = true;
                Sync(deviceId);

                // The phone's first photo changes later under another name whose file is gone.
                string media = Path.Combine(phone.State, "db/media.tsv");
                File.WriteAllText(media, File.ReadAllText(media).Replace("/sdcard/DCIM/Camera/IMG_0001.png\tIMG_0001\tIMG_0001.png\timage/png\t0\t\t\t2024-03-04 10:00:00", "/sdcard/DCIM/Camera/lost.png\tlost\tlost.png\timage/png\t0\t\t\t2099-01-01 00:00:00"));
                Sync(deviceId);

                Assert.True(File.Exists(Path.Combine(library, "sdcard/DCIM/Camera/IMG_0001.png")));
                Assert.Equal(2, ReadXml.ReadPhotoSyncInfo(deviceId).Count);
            }
        }

        [Fact]
        public void APushOfARenamedAndChangedLibraryPhotoLeavesNoBackupOnThePhone()
        {
            using (StandInPhone phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string deviceId = SingletonProvider<Common>.Instance.CurrentDevice.DeviceId;
                NewLibrary(deviceId);
                Settings.Is2SyncForPhoto = true;
                Sync(deviceId);

                List<BaseMedia> local = new List<BaseMedia>();
                int max = 0;
                ReadXml.ReadXmlFromPhotoFile(ref local, ref max);
                BaseMedia photo = local.Single(p => p.DisplayName == "IMG_0001.png");
                string renamed = Path.Combine(Path.GetDirectoryName(photo.Path), "harbour.png");
                File.Move(photo.Path, renamed);
                File.AppendAllText(renamed, "edited");
                photo.Path = renamed;
                photo.Size = new FileInfo(renamed).Length;
                photo.UpdateTime = "2099-01-01 00:00:00";
                WriteXml.UpdateBasePhotoMedia(local, max);
                Sync(deviceId);

                string camera = Path.Combine(phone.State, "fs/sdcard/DCIM/Camera");
                Assert.Equal(new[] { "IMG_0002.png", "harbour.png" }, Directory.GetFiles(camera).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(File.ReadAllBytes(renamed), File.ReadAllBytes(Path.Combine(camera, "harbour.png")));
            }
        }

        /// <summary>
        /// A new empty photo library in a folder of its own, with no sync records for the device.
        /// </summary>
        private static string NewLibrary(string deviceId)
        {
            File.Delete(Constant.PHOTO_LIB_PATH);
            File.Delete(Path.Combine(Path.GetDirectoryName(Constant.PHOTO_LIB_PATH), deviceId));
            string library = NewFolder();
            WriteXml.SetPhotoDefaultPath(library);
            return library;
        }

        /// <summary>
        /// One run of the sync panel as its Sync button starts it; true when it closed itself.
        /// </summary>
        private static void Sync(string deviceId)
        {
            using (Form host = new Form())
            {
                UCPhotoSettings panel = new UCPhotoSettings(deviceId);
                bool closed = false;
                panel.CloseHanderStart += () => closed = true;
                host.Controls.Add(panel);
                host.Show();
                Call(panel, "btnSave_Click", null, EventArgs.Empty);
                PumpUntil(() => closed);
            }
        }

        /// <summary>
        /// The page in a window with the stand-in connected, after its phone view (Details) loaded.
        /// </summary>
        private static UCPhoto OpenDevicePage(Form host)
        {
            Assert.True(StandInPhone.ConnectOverWifi());
            UCPhoto page = new UCPhoto();
            page.Dock = DockStyle.Fill;
            host.Size = new System.Drawing.Size(1000, 600);
            host.Controls.Add(page);
            host.Show();
            page.ReLoad(true);
            Field<Button>(page, "btnDevice").PerformClick();
            PumpUntil(() => Field<bool>(page, "isLoadDevice") && !Field<ProgressBar>(page, "pbLoad").Visible);
            return page;
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void TwitPicPostsTheCheckedPhotosUnderTheTwitterAccount()
        {
            try
            {
                Assert.Equal(new[] { Constant.TWITTER_ACCOUNT, "2 photo(s) were posted to TwitPic." },
                    Share<TwitPicForm>("tsmiTwitter_Click", "tbMessage", "twitpic.com"));
                Assert.Equal(new[] { "anna", "secret" }, new[] { Settings.TwitterUserName, Settings.TwitterPassword });
            }
            finally
            {
                Settings.TwitterUserName = "";
                Settings.TwitterPassword = "";
            }
        }

        [Fact]
        public void FacebookPostsTheCheckedPhotosWithTheCaption()
        {
            Assert.Equal(new[] { Constant.FACEBOOK_ACCOUNT, "2 photo(s) were posted to Facebook." },
                Share<FaceBookForm>("tsmiFacebook_Click", "tbCaption", "www.facebook.com"));
        }

        /// <summary>
        /// Opens the share form from the page's menu item with both phone photos checked, presses Post
        /// with no account and then with one, and checks that the service got each photo with the
        /// text; returns the messages shown.
        /// </summary>
        private static List<string> Share<T>(string menuItem, string textBox, string service) where T : Form
        {
            using (StandInPhone phone = new StandInPhone())
            using (StandInWeb web = new StandInWeb("V2.1.1.11"))
            using (Form host = new Form())
            {
                UCPhoto page = OpenDevicePage(host);
                foreach (ListViewItem item in Field<ListView>(page, "lvPicture").Items)
                {
                    item.Checked = true;
                }
                List<string> shown = new List<string>();
                Ui.Answer<T>(form =>
                {
                    Field<TextBox>(form, "tbAccount").Text = "";
                    shown.AddRange(Ui.Messages(() => Field<Button>(form, "btnPost").PerformClick()));
                    Field<TextBox>(form, "tbAccount").Text = "anna";
                    Field<TextBox>(form, "tbPassword").Text = "secret";
                    Field<TextBox>(form, textBox).Text = "Harbour at dawn";
                    shown.AddRange(Ui.Messages(() => Field<Button>(form, "btnPost").PerformClick()));
                    form.Close();
                });
                Call(page, menuItem, null, EventArgs.Empty);

                string posted = Path.Combine(web.Posts, service, "anna");
                Assert.Equal(4, Directory.GetFiles(posted).Length);
                foreach (string photo in new[] { "IMG_0001.png", "IMG_0002.png" })
                {
                    string file = Directory.GetFiles(posted, "*-" + photo).Single();
                    Assert.Equal(File.ReadAllBytes(Path.Combine(phone.State, "fs/sdcard/DCIM/Camera", photo)), File.ReadAllBytes(file));
                    Assert.Equal("Harbour at dawn", File.ReadAllText(file + ".txt"));
                }
                return shown;
            }
        }

        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        private static void ClickButton(Control form, string text)
        {
            foreach (Control control in form.Controls)
            {
                if (control is Button && control.Text.Replace("&", "") == text)
                {
                    ((Button)control).PerformClick();
                    return;
                }
                ClickButton(control, text);
            }
        }

        private static void PumpUntil(Func<bool> done)
        {
            Assert.True(Ui.PumpUntil(done, 30000), "timed out");
        }
    }
}
