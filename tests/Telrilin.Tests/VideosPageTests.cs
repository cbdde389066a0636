using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxWMPLib;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Media;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Media;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>
    /// The Videos page (PC library and phone), its player, transfer dialogs and sync panel against
    /// the stand-in phone. Library clips are made with ffmpeg.
    /// </summary>
    public class VideosPageTests : IDisposable
    {
        private const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly StandInPhone phone = new StandInPhone();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "videos-" + Guid.NewGuid().ToString("N"));
        private readonly Form window = new Form { Size = new Size(1000, 600) };
        private readonly UCVideo page = new UCVideo { Dock = DockStyle.Fill };
        private readonly ListView list;

        public VideosPageTests()
        {
            Assert.True(StandInPhone.ConnectOverWifi());
            Directory.CreateDirectory(folder);
            string videos = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Videos");
            if (Directory.Exists(videos))
            {
                Directory.Delete(videos, true);
            }
            WriteXml.WriteBlackXmlToVideoFile();
            window.Controls.Add(page);
            window.Show();
            page.ReLoad(false);
            list = Get<ListView>("lvVideo");
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != window).ToList())
            {
                form.Dispose();
            }
            window.Dispose();
            phone.Dispose();
            Directory.Delete(folder, true);
        }

        private T Get<T>(string name)
        {
            return (T)typeof(UCVideo).GetField(name, Field).GetValue(page);
        }

        private void WaitForList()
        {
            Assert.True(Ui.PumpUntil(() => !Get<BackgroundWorker>("bgwRefresh").IsBusy && !Get<BackgroundWorker>("bgwReload").IsBusy, 20000));
        }

        private void Click(string name)
        {
            Ui.Find<Button>(page, name).PerformClick();
            WaitForList();
        }

        private void Menu(string name)
        {
            ((ToolStripMenuItem)typeof(UCVideo).GetField(name, Field).GetValue(page)).PerformClick();
            WaitForList();
        }

        private ListViewItem Row(string title)
        {
            return list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == title);
        }

        private string[] Titles()
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private string PhoneFile(string path)
        {
            return Path.Combine(phone.State, "fs" + path);
        }

        private string[] PhoneVideos()
        {
            return File.ReadAllLines(Path.Combine(phone.State, "db/media.tsv")).Skip(1).Select(l => l.Split('\t')).Where(c => c[1] == "1").Select(c => c[2]).ToArray();
        }

        /// <summary>A test-pattern clip of the given length, made by ffmpeg in the test's folder.</summary>
        private string Clip(string name, int seconds)
        {
            string file = Path.Combine(folder, name);
            using (Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i testsrc=size=128x96:rate=2 -t " + seconds + " -pix_fmt yuv420p -y \"" + file + "\"") { UseShellExecute = false }))
            {
                ffmpeg.WaitForExit();
            }
            return file;
        }

        /// <summary>Adds a folder to the PC library through the library menu's "Add Folder".</summary>
        private void AddFolderToLibrary(string path)
        {
            Click("btnLibDown");
            ChooseFolder(path);
            Menu("tsmiAddFolderToLib");
        }

        /// <summary>Picks the folder in the next folder dialog and presses OK.</summary>
        internal static void ChooseFolder(string path)
        {
            Answer(f => f.GetType().Name == "DialogForm" && Owner(f) is FolderBrowserDialog, f =>
            {
                typeof(FolderBrowserDialog).GetField("selectedPath", Field).SetValue(Owner(f), path);
                f.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>Types the files into the next file dialog's name box and presses Open.</summary>
        internal static void ChooseFiles(params string[] files)
        {
            Answer(f => f.GetType().Name == "DialogForm" && Owner(f) is OpenFileDialog, f =>
            {
                FileDialog owner = (FileDialog)Owner(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Field).GetValue(owner)).Text = files.Length == 1 ? files[0] : "\"" + string.Join("\" \"", files) + "\"";
                ((Button)typeof(FileDialog).GetField("openSaveButton", Field).GetValue(owner)).PerformClick();
            });
        }

        private static CommonDialog Owner(Form form)
        {
            return (CommonDialog)form.GetType().GetField("owner", Field).GetValue(form);
        }

        /// <summary>Types the name into the next rename/folder dialog and presses OK.</summary>
        private static void EnterName(string text)
        {
            Answer(f => f is EditFolderForm, f =>
            {
                Ui.Find<TextBox>(f, "tbName").Text = text;
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });
        }

        private static void AnswerYes()
        {
            Answer(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
        }

        private static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        private static AxWindowsMediaPlayer Player()
        {
            MediaPlayer player = Application.OpenForms.OfType<MediaPlayer>().Single();
            return Ui.Find<AxWindowsMediaPlayer>(player, "axMusicWindowsMediaPlayer");
        }

        [Fact]
        public void PhoneVideosAreListedPageByPageUnderTheirFolders()
        {
            // Ten more videos than the sample's one: the phone hands them out in pages of nine.
            using (StreamWriter media = File.AppendText(Path.Combine(phone.State, "db/media.tsv")))
            {
                Directory.CreateDirectory(PhoneFile("/sdcard/Movies"));
                for (int i = 10; i < 20; i++)
                {
                    File.WriteAllText(PhoneFile("/sdcard/Movies/m" + i + ".mp4"), "x");
                    media.WriteLine(i + "\t1\t/sdcard/Movies/m" + i + ".mp4\tm" + i + "\tm" + i + ".mp4\tvideo/mp4\t65000\t\t\t2024-03-06 10:00:00");
                }
            }

            Click("btnDevice");

            Assert.Equal(11, list.Items.Count);
            Assert.Equal(new[] { "Harbour", "2.2KB", "0:0:3", "2024-03-05 16:30:00" }, Row("Harbour").SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text));
            Assert.Equal("0:1:5", Row("m19").SubItems[2].Text);
            Assert.Equal(new[] { "All Videos(11)", "video(1)", "Movies(10)" }, Ui.Find<TreeView>(page, "tvDevice").Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void TheBigViewShowsThePhonesThumbnailsAndFfmpegFramesOfLibraryVideos()
        {
            ImageList images = Get<ImageList>("ilPhoto");
            AddFolderToLibrary(Path.GetDirectoryName(Clip("Long.mp4", 70)));
            Click("btnBigView");
            // ffmpeg takes the frame at one minute: the test pattern's colour bars.
            Assert.Contains(Enumerable.Range(0, 96).Select(x => ((Bitmap)images.Images[0]).GetPixel(x, 48)), c => Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 100);

            Click("btnDevice");
            Color thumbnail;
            using (Bitmap phoneThumbnail = new Bitmap(Path.Combine(phone.State, "thumbs/3.png")))
            {
                thumbnail = phoneThumbnail.GetPixel(5, phoneThumbnail.Height / 2);
            }
            Assert.Equal(1, images.Images.Count);
            Assert.Equal(thumbnail.ToArgb(), ((Bitmap)images.Images[0]).GetPixel(5, 48).ToArgb());
        }

        [Fact]
        public void AddedLibraryFoldersContinueTheVideoNumbering()
        {
            string first = Path.Combine(folder, "first");
            string second = Path.Combine(folder, "second");
            Directory.CreateDirectory(first);
            Directory.CreateDirectory(second);
            File.Move(Clip("a.mp4", 2), Path.Combine(first, "a.mp4"));
            File.Move(Clip("b.3gp", 2), Path.Combine(second, "b.3gp"));

            AddFolderToLibrary(first);
            AddFolderToLibrary(second);

            Assert.Equal(new[] { "a", "b" }, Titles());
            Assert.Equal(new[] { "0:0:2", "0:0:2" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            Assert.Equal(new[] { "1", "2" }, list.Items.Cast<ListViewItem>().Select(i => ((BaseMedia)i.Tag).Id));
            Assert.Equal(2, WriteXml.GetVideoMax());
        }

        [Fact]
        public void PlayOpensLibraryFilesAndPulledPhoneFilesInThePlayer()
        {
            string clip = Clip("Local.mp4", 2);
            AddFolderToLibrary(folder);
            Row("Local").Checked = true;
            Click("btnPlayVideo");
            Assert.Equal(clip, Player().currentMedia.sourceURL);
            Application.OpenForms.OfType<MediaPlayer>().Single().Dispose();

            Click("btnDevice");
            Row("Harbour").Checked = true;
            Click("btnPlayVideo");
            AxWindowsMediaPlayer player = Player();
            Assert.Equal(WMPLib.WMPPlayState.wmppsPlaying, player.playState);
            Assert.Equal(File.ReadAllBytes(PhoneFile("/sdcard/video/Harbour.3gp")), File.ReadAllBytes(player.currentMedia.sourceURL));
        }

        [Fact]
        public void ExportPullsTheVideoIntoTheChosenFolder()
        {
            Click("btnDevice");
            Row("Harbour").Selected = true;

            ChooseFolder(folder);
            Menu("tsmiDGVExport");

            string exported = Path.Combine(folder, "Harbour.3gp");
            Assert.True(Ui.PumpUntil(() => File.Exists(exported) && !Application.OpenForms.OfType<Telrilin.DesktopManager.Framework.Media.ImportExport.ExportFilesForm>().Any(), 20000));
            Assert.Equal(File.ReadAllBytes(PhoneFile("/sdcard/video/Harbour.3gp")), File.ReadAllBytes(exported));
        }

        [Fact]
        public void DeleteRemovesTheTickedVideoFromThePhoneAfterTheQuestion()
        {
            Click("btnDevice");
            Row("Harbour").Checked = true;

            AnswerYes();
            Menu("tsmiDropDelete");

            Assert.Empty(list.Items);
            Assert.Empty(PhoneVideos());
            Assert.False(File.Exists(PhoneFile("/sdcard/video/Harbour.3gp")));
        }

        [Fact]
        public void RenameRenamesThePhoneVideoAndTheLibraryFile()
        {
            Click("btnDevice");
            Row("Harbour").Checked = true;
            EnterName("Quay");
            Menu("tsmiDropEdit");
            Assert.Equal(new[] { "Quay" }, Titles());
            Assert.Equal(new[] { "/sdcard/video/Quay.3gp" }, PhoneVideos());

            string clip = Clip("Local.mp4", 2);
            AddFolderToLibrary(folder);
            Row("Local").Checked = true;
            EnterName("Renamed");
            Menu("tsmiDropEdit");
            Assert.Equal(new[] { "Renamed" }, Titles());
            Assert.False(File.Exists(clip));
            Assert.True(File.Exists(Path.Combine(folder, "Renamed.mp4")));
            Click("btnLib");
            Assert.Equal(new[] { "Renamed" }, Titles());
        }

        [Fact]
        public void UploadedVideosAreListedWithTheirLengthAndCached()
        {
            Click("btnDevice");
            string one = Clip("One.mp4", 5);
            ChooseFiles(one);
            page.AddVedio(null);
            Assert.True(Ui.PumpUntil(() => Row("One") != null, 20000));
            WaitForList();

            // The list shows milliseconds as h:m:s.
            Assert.Equal("0:0:5", Row("One").SubItems[2].Text);
            string cache = Path.Combine(Constant.TEMP_FOLDER, "_sdcard_video_");
            Assert.Equal(File.ReadAllBytes(one), File.ReadAllBytes(Path.Combine(cache, "One.mp4")));

            string two = Clip("Two.mp4", 3);
            string three = Clip("Three.mp4", 4);
            ChooseFiles(two, three);
            page.AddVedio(null);
            Assert.True(Ui.PumpUntil(() => Row("Three") != null, 20000));
            WaitForList();

            Assert.Equal(new[] { "0:0:3", "0:0:4" }, new[] { Row("Two").SubItems[2].Text, Row("Three").SubItems[2].Text });
            Assert.Equal(new[] { "/sdcard/video/Harbour.3gp", "/sdcard/video/One.mp4", "/sdcard/video/Two.mp4", "/sdcard/video/Three.mp4" }, PhoneVideos());
            Assert.True(File.Exists(Path.Combine(cache, "Three.mp4")));
        }

        [Fact]
        public void CreatingAPhoneFolderFromTheDeviceTreeListsItThere()
        {
            Click("btnDevice");
            TreeView device = Ui.Find<TreeView>(page, "tvDevice");
            typeof(Control).GetMethod("OnMouseDown", Field).Invoke(device, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, device.Height - 5, 0) });
            ContextMenuStrip menu = Get<ContextMenuStrip>("cmsTVMenu");
            Assert.True(menu.Visible);
            Assert.False(menu.Items["tsmiRemove"].Enabled);

            EnterName("Clips");
            Menu("tsmiCreate");

            Assert.True(Directory.Exists(PhoneFile("/sdcard/Clips")));
            Assert.Equal("Clips(0)", device.Nodes.Cast<TreeNode>().Last().Text);
            Assert.Equal(3, Ui.Find<TreeView>(page, "tvLocal").Nodes.Count);
        }

        [Fact]
        public void SortingBySizeUsesTheByteCount()
        {
            File.WriteAllBytes(PhoneFile("/sdcard/video/Big.mp4"), new byte[200000]);
            File.WriteAllBytes(PhoneFile("/sdcard/video/Small.mp4"), new byte[95000]);
            File.AppendAllText(Path.Combine(phone.State, "db/media.tsv"),
                "10\t1\t/sdcard/video/Big.mp4\tBig\tBig.mp4\tvideo/mp4\t1000\t\t\t2024-03-05 16:30:00\n"
                + "11\t1\t/sdcard/video/Small.mp4\tSmall\tSmall.mp4\tvideo/mp4\t1000\t\t\t2024-03-05 16:30:00\n");
            Click("btnDevice");

            typeof(ListView).GetMethod("OnColumnClick", Field).Invoke(list, new object[] { new ColumnClickEventArgs(1) });

            // "0.2MB" sorts before "95KB" as text; by bytes it comes last.
            Assert.Equal(new[] { "Harbour", "Small", "Big" }, list.Items.Cast<ListViewItem>().OrderBy(i => i.Index).Select(i => i.Text));
        }

        private UCVideoSettings OpenSync()
        {
            Click("btnSync");
            return page.Controls.Find("tlpBack", true)[0].Controls.OfType<UCVideoSettings>().Single();
        }

        private void RunSync(UCVideoSettings panel)
        {
            Ui.Find<Button>(panel, "btnSync").PerformClick();
            Assert.True(Ui.PumpUntil(() => panel.Parent == null, 20000));
            WaitForList();
        }

        [Fact]
        public void TwoWaySyncCopiesEachVideoOnce()
        {
            Clip("Local.mp4", 2);
            AddFolderToLibrary(folder);

            for (int run = 0; run < 2; run++)
            {
                UCVideoSettings panel = OpenSync();
                Ui.Find<RadioButton>(panel, "rbTwoSync").Checked = true;
                RunSync(panel);
            }

            Assert.Equal(new[] { "/sdcard/video/Harbour.3gp", "/sdcard/DCIM/Local.mp4" }, PhoneVideos());
            Assert.Equal(new[] { "Local", "Harbour" }, Titles());
            string pulled = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Videos", "sdcard", "video", "Harbour.3gp");
            Assert.Equal(File.ReadAllBytes(PhoneFile("/sdcard/video/Harbour.3gp")), File.ReadAllBytes(pulled));
        }

        [Fact]
        public void OneWaySyncOnlyTakesThePhonesVideos()
        {
            Clip("Local.mp4", 2);
            AddFolderToLibrary(folder);

            UCVideoSettings panel = OpenSync();
            Ui.Find<RadioButton>(panel, "rbOneSync").Checked = true;
            Ui.Find<CheckBox>(panel, "cbSyncFromDevice").Checked = true;
            Ui.Find<CheckBox>(panel, "cbSyncToDevice").Checked = false;
            RunSync(panel);

            Assert.Equal(new[] { "/sdcard/video/Harbour.3gp" }, PhoneVideos());
            Assert.Equal(new[] { "Local", "Harbour" }, Titles());
        }
    }
}
