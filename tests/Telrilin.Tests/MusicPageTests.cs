using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Media.AttachedMedia.Audio;
using Telrilin.AudioPlayer;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Core;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Media;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>
    /// The Music page (UCSong) with its play bar, music sync panel and Ringtones page, and the
    /// music scan at start, against the stand-in phone.
    /// </summary>
    public class MusicPageTests
    {
        [Fact]
        public void MusicScanAddsTaggedFilesToTheLibraryOnce()
        {
            string folder = NewFolder();
            MakeSong(folder, "Dawn.wav", "Dawn", "Tester", "First Light", 2);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not music");
            Scan(folder, 2);
            BaseMedia song = Assert.Single(ReadLibrary().Item1);
            Assert.Equal("Dawn", song.Title);
            Assert.Equal("Tester", song.Artist);
            Assert.Equal("First Light", song.Album);
            Assert.InRange(song.Duration, 1900, 2100);
        }

        [Fact]
        public void WithNoFolderSavedTheScanReadsTheMusicFolder()
        {
            string music = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            Directory.CreateDirectory(music);
            MakeSong(music, "Dusk.wav", "Dusk", "Tester", "Last Light", 1);
            Scan("", 1);
            Assert.Contains("Dusk", ReadLibrary().Item1.Select(song => song.Title));
        }

        /// <summary>
        /// Runs the start's music scan of path (empty for none saved) on a new library.
        /// </summary>
        private static void Scan(string path, int runs)
        {
            File.Delete(Constant.MUSIC_LIB_PATH);
            SingletonProvider<Common>.Instance.CurrentDevice = null;
            Settings.AutoScanMusicPath = path;
            Settings.IsAutoScanMusic = true;
            try
            {
                using (MainForm form = new MainForm())
                {
                    BackgroundWorker scan = (BackgroundWorker)typeof(MainForm).GetField("bgwScanMusic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    for (int run = 0; run < runs; run++)
                    {
                        scan.RunWorkerAsync();
                        Ui.PumpUntil(() => !scan.IsBusy, 20000);
                    }
                }
            }
            finally
            {
                Settings.IsAutoScanMusic = false;
            }
        }

        [Fact]
        public void UntaggedSongIsTitledByItsNameWithoutTheExtension()
        {
            string song = MakeSong(NewFolder(), "01. Dawn.wav", null, null, null, 1);
            Assert.Equal("01. Dawn", Telrilin.DesktopManager.Framework.Util.Music.MusicMetaData.GetMusicMetaData(new FileInfo(song), 1).Title);
        }

        [Fact]
        public void LibraryAndPhoneSongsAndPlaylistsAreListedAndFiltered()
        {
            WriteLibrary(MakeSong(NewFolder(), "Dawn.wav", "Dawn", "Tester", "First Light", 1));
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                page.ReLoad(true);
                ListView list = Ui.Find<ListView>(page, "lvSong");
                Assert.Equal(new[] { "All Music(1)", "Road(1)" }, Texts(Ui.Find<TreeView>(page, "tvLocal")));
                Assert.Equal(new[] { "Dawn" }, Titles(list));

                Ui.Find<Button>(page, "btnDevice").PerformClick();
                TreeView tree = Ui.Find<TreeView>(page, "tvDevice");
                Ui.PumpUntil(() => tree.Nodes.Count > 0, 20000);
                Assert.Equal(new[] { "All Music(2)", "Daybreak mix(2)" }, Texts(tree));
                Assert.Equal(new[] { "Morning", "Evening" }, Titles(list));

                // The playlist's songs come in its play order.
                ClickNode(tree.Nodes[1]);
                Assert.Equal(new[] { "Evening", "Morning" }, Titles(list));

                page.filter("MORN");
                Assert.Equal("Morning", Assert.Single(list.SelectedItems.Cast<ListViewItem>()).Text);
            }
        }

        [Fact]
        public void PhoneSongIsPulledAndPlayedInThePlayBar()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                AddPhoneSong(phone, 7, "Tick", 3);
                Assert.True(StandInPhone.ConnectOverWifi());
                page.ReLoad(true);
                ListView list = Ui.Find<ListView>(page, "lvSong");
                Ui.Find<Button>(page, "btnDevice").PerformClick();
                Ui.PumpUntil(() => list.Items.Count == 3, 20000);
                list.Items[2].Selected = true;

                Ui.Find<Button>(page, "btnPlay").PerformClick();
                Stopwatch clock = Stopwatch.StartNew();

                Assert.Equal("0:03", Ui.Find<Label>(player, "lblTotal").Text);
                Assert.Equal("Tick", Ui.Find<Label>(player, "lblTitle").Text);
                PumpFor(1300);
                // The position runs with the clock: the bar's tick does not seek ahead.
                Assert.InRange(player.music.CurrentPosition, clock.Elapsed.TotalSeconds - 0.4, clock.Elapsed.TotalSeconds + 0.05);
                Assert.Equal("0:01", Ui.Find<Label>(player, "lblProgress").Text);
            }
        }

        [Fact]
        public void PlayBarPausesStopsAndMutes()
        {
            string song = MakeSong(NewFolder(), "Tock.wav", null, null, null, 3);
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                player.Play(song, "Tock");
                PumpFor(300);
                Button start = Ui.Find<Button>(player, "btnStart");

                start.PerformClick();
                double paused = player.music.CurrentPosition;
                PumpFor(300);
                Assert.False(player.music.Playing);
                Assert.Equal(paused, player.music.CurrentPosition);

                start.PerformClick();
                Assert.True(player.music.Playing);

                Ui.Find<Button>(player, "btnVoice").PerformClick();
                Assert.Equal(-10000, player.music.Volume);
                Ui.Find<Button>(player, "btnVoice").PerformClick();
                Assert.Equal(-1000, player.music.Volume);

                Ui.Find<Button>(player, "btnStop").PerformClick();
                Assert.False(player.music.Playing);
                Assert.Equal(0, player.music.CurrentPosition);
                Assert.Equal("0:00", Ui.Find<Label>(player, "lblProgress").Text);
            }
        }

        [Fact]
        public void TwoWaySyncExchangesSongsAndPlaylists()
        {
            string dawn = MakeSong(NewFolder(), "Dawn.wav", "Dawn", "Tester", "First Light", 1);
            WriteLibrary(dawn);
            Settings.Is2SyncForMusic = true;
            Settings.IsSyncPlaylist = true;
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                page.ReLoad(true);
                Ui.Find<Button>(page, "btnDevice").PerformClick();
                Ui.PumpUntil(() => Ui.Find<ListView>(page, "lvSong").Items.Count == 2, 20000);

                Sync(page, null);

                // The library song and playlist went to the phone ...
                Assert.True(File.Exists(Path.Combine(phone.State, "fs/sdcard/music/Dawn.wav")));
                string media = File.ReadAllText(Path.Combine(phone.State, "db/media.tsv"));
                string dawnId = media.Split('\n').First(l => l.Contains("/sdcard/music/Dawn.wav")).Split('\t')[0];
                Assert.Contains("\tRoad\t", File.ReadAllText(Path.Combine(phone.State, "db/playlists.tsv")));
                Assert.Contains(File.ReadAllLines(Path.Combine(phone.State, "db/playlist_members.tsv")), l => l.Split('\t')[2] == dawnId);

                // ... and the phone's songs and playlist came into the library, with their pairings.
                Tuple<List<BaseMedia>, List<AudioPlaylistMembers>> library = ReadLibrary();
                Assert.Equal(new[] { "Dawn", "Morning", "Evening" }, library.Item1.Select(s => s.Title));
                Assert.True(library.Item1.All(s => File.Exists(s.Path)));
                AudioPlaylistMembers mix = library.Item2.Single(p => p.PlayList.Name == "Daybreak mix");
                Assert.Equal(2, mix.Members.Count);
                Assert.Equal(3, ReadXml.ReadMusicSyncInfo(SingletonProvider<Common>.Instance.CurrentDevice.DeviceId).Count);

                // The page shows the phone again, with the song it got.
                Ui.PumpUntil(() => Ui.Find<ListView>(page, "lvSong").Items.Count == 3, 20000);
            }
        }

        [Fact]
        public void ALibrarySongChangedUnderANewNameReplacesThePhonesCopy()
        {
            string dawn = MakeSong(NewFolder(), "Dawn.wav", "Dawn", "Tester", "First Light", 1);
            WriteLibrary(dawn);
            Settings.Is2SyncForMusic = true;
            Settings.IsSyncPlaylist = false;
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Mobisynapse\\" + SingletonProvider<Common>.Instance.CurrentDevice.DeviceId);
                page.ReLoad(true);
                Sync(page, null);
                // The library's song is replaced by a longer one under another name.
                List<BaseMedia> songs = ReadLibrary().Item1;
                BaseMedia song = songs.Single(s => s.Path == dawn);
                song.Path = MakeSong(Path.GetDirectoryName(dawn), "Dusk.wav", "Dawn", "Tester", "First Light", 2);
                song.Size = new FileInfo(song.Path).Length;
                song.UpdateTime = "2099-01-01 00:00:00";
                WriteXml.UpdateBaseMusicMedia(songs, WriteXml.GetTrackMax());
                Sync(page, null);

                string[] music = Directory.GetFiles(Path.Combine(phone.State, "fs/sdcard/music")).Select(Path.GetFileName).ToArray();
                Assert.Contains("Dusk.wav", music);
                Assert.DoesNotContain("Dawn.wav.bak", music);
            }
        }

        [Fact]
        public void SentSongsStayInTheLibraryAndTheNextTwoWaySyncDeletesNone()
        {
            string dawn = MakeSong(NewFolder(), "Dawn.wav", "Dawn", "Tester", "First Light", 1);
            WriteLibrary(dawn);
            bool twoWay = Settings.Is2SyncForMusic, withPlaylists = Settings.IsSyncPlaylist;
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string deviceId = SingletonProvider<Common>.Instance.CurrentDevice.DeviceId;
                string pairings = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Mobisynapse\\" + deviceId;
                string saved = File.Exists(pairings) ? File.ReadAllText(pairings) : null;
                File.Delete(pairings);
                try
                {
                    page.ReLoad(true);
                    // The library goes to the phone, then a two-way sync follows.
                    foreach (string mode in new[] { "rbAdd", "rbSync" })
                    {
                        Sync(page, mode);
                    }
                    string dawnId = File.ReadAllLines(Path.Combine(phone.State, "db/media.tsv")).Single(l => l.Contains("/sdcard/music/Dawn.wav")).Split('\t')[0];
                    List<BaseMedia> songs = ReadLibrary().Item1;
                    Assert.Equal(new[] { "Dawn", "Morning", "Evening" }, songs.Select(s => s.Title));
                    Assert.Equal(new[] { "1", dawn }, new[] { songs[0].Id, songs[0].Path });
                    Assert.Contains(ReadXml.ReadMusicSyncInfo(deviceId), s => s.LocalId == 1 && s.PhoneId.ToString() == dawnId);
                }
                finally
                {
                    if (saved == null) File.Delete(pairings); else File.WriteAllText(pairings, saved);
                    Settings.Is2SyncForMusic = twoWay;
                    Settings.IsSyncPlaylist = withPlaylists;
                }
            }
        }

        [Fact]
        public void RingtonesAreListedByTabAndOneIsSetAsTheRingtone()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                UCRing ring = OpenRingtones(phone, page);
                DataGridView grid = Ui.Find<DataGridView>(ring, "dgvRingDataGridView");
                Assert.Equal(new object[] { "Chime", "Bell" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                Assert.True(Ui.Find<Button>(ring, "btnAddRing").Enabled);

                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                // The page's own edit step; no control of the first commit reaches it.
                typeof(UCRing).GetMethod("DoEditBaseMedia", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(ring, new object[] { (int)Telrilin.DesktopManager.Framework.Data.EditType.SetRing });
                Assert.Contains("ringtone=/sdcard/ringtone/Bell.ogg", File.ReadAllLines(Path.Combine(phone.State, "device.txt")));

                // The Notifications tab (4) has none of them.
                ClickNode(Ui.Find<TreeView>(ring, "tvRingTreeView").Nodes[1]);
                Ui.PumpUntil(() => grid.Rows.Count == 0, 20000);
                Assert.Equal(0, grid.Rows.Count);
            }
        }

        private static Form Host(out UCSong page, out MusicPlayer player)
        {
            Form form = new Form();
            form.Size = new System.Drawing.Size(1000, 650);
            page = new UCSong();
            page.Dock = DockStyle.Fill;
            player = new MusicPlayer();
            player.Dock = DockStyle.Bottom;
            page.SetPlayer(player);
            form.Controls.Add(page);
            form.Controls.Add(player);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// One run of the sync panel that the page's Sync button opens, with the mode's radio
        /// button checked first when one is named.
        /// </summary>
        private static void Sync(UCSong page, string mode)
        {
            Ui.Find<Button>(page, "btnSync").PerformClick();
            UCMusicSettings panel = Ui.Find<UCMusicSettings>(page, "UCMusicSettings");
            if (mode != null)
            {
                Ui.Find<RadioButton>(panel, mode).Checked = true;
            }
            Ui.Find<Button>(panel, "btnSave").PerformClick();
            Ui.PumpUntil(() => panel.IsDisposed, 60000);
        }

        private static void ClickNode(TreeNode node)
        {
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        private static string[] Texts(TreeView tree)
        {
            return tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        private static string[] Titles(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static void PumpFor(int milliseconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            Ui.PumpUntil(() => clock.ElapsedMilliseconds >= milliseconds, 20000);
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "music-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A silent 8 kHz mono WAV of the given length, tagged when a title is given.
        /// </summary>
        private static string MakeSong(string folder, string name, string title, string artist, string album, int seconds)
        {
            string path = Path.Combine(folder, name);
            int bytes = 8000 * seconds;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + bytes);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(8000);
                w.Write((short)1);
                w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(bytes);
                w.Write(Enumerable.Repeat((byte)0x80, bytes).ToArray());
            }
            if (title != null)
            {
                using (TagLib.File file = TagLib.File.Create(path))
                {
                    file.Tag.Title = title;
                    file.Tag.Performers = new[] { artist };
                    file.Tag.Album = album;
                    file.Save();
                }
            }
            return path;
        }

        private static void AddPhoneSong(StandInPhone phone, int id, string title, int seconds)
        {
            MakeSong(Path.Combine(phone.State, "fs/sdcard/music"), title + ".wav", title, "Tester", "", seconds);
            File.AppendAllText(Path.Combine(phone.State, "db/media.tsv"), id + "\t2\t/sdcard/music/" + title + ".wav\t" + title + "\t" + title + ".wav\taudio/x-wav\t" + seconds * 1000 + "\t\tTester\t2024-03-01 10:00:00\n");
        }

        /// <summary>
        /// A fresh library holding one song (id 1) and the playlist "Road" with it.
        /// </summary>
        private static void WriteLibrary(string song)
        {
            File.Delete(Constant.MUSIC_LIB_PATH);
            WriteXml.WriteBlackXmlToMusicFile();
            WriteXml.AppendBaseMusicMediaToXml(new List<BaseMedia> { Telrilin.DesktopManager.Framework.Util.Music.MusicMetaData.GetMusicMetaData(new FileInfo(song), 1) }, 1);
            List<AudioPlaylistMember> members = new List<AudioPlaylistMember> { new AudioPlaylistMember(0, 1, 1) };
            WriteXml.AppendPlaylistToXml(new AudioPlaylistMembers(new AudioPlayList(1, "Road", "2024-03-01 10:00:00"), members), 1);
        }

        private static Tuple<List<BaseMedia>, List<AudioPlaylistMembers>> ReadLibrary()
        {
            List<BaseMedia> songs = new List<BaseMedia>();
            List<AudioPlaylistMembers> playlists = new List<AudioPlaylistMembers>();
            int maxTrack = 0, maxPlaylist = 0;
            ReadXml.ReadXmlFromMusicFile(ref songs, ref playlists, ref maxTrack, ref maxPlaylist);
            return Tuple.Create(songs, playlists);
        }

        [Fact]
        public void TickedRingtoneIsExportedAndThePageClosesAfterAnotherTab()
        {
            string folder = NewFolder();
            using (StandInPhone phone = new StandInPhone())
            using (Form form = Host(out UCSong page, out MusicPlayer player))
            {
                UCRing ring = OpenRingtones(phone, page);
                DataGridView grid = Ui.Find<DataGridView>(ring, "dgvRingDataGridView");

                // The mouse's click on Bell's box.
                System.Drawing.Rectangle box = grid.GetCellDisplayRectangle(0, 1, false);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0);
                foreach (string step in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                {
                    typeof(DataGridView).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
                }
                Assert.Equal(new object[] { "0", "1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                VideosPageTests.ChooseFolder(folder);
                Ui.Find<Button>(ring, "btnExportRing").PerformClick();
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(folder, "Bell.ogg")) && !Application.OpenForms.OfType<Telrilin.DesktopManager.Framework.Media.ImportExport.ExportFilesForm>().Any(), 20000));
                Assert.Single(Directory.GetFiles(folder));

                // Notifications reload the list; the library then closes the page.
                ClickNode(Ui.Find<TreeView>(ring, "tvRingTreeView").Nodes[1]);
                Ui.PumpUntil(() => grid.Rows.Count == 0, 20000);
                Ui.Find<Button>(page, "btnLib").PerformClick();
                Assert.True(ring.IsDisposed);
            }
        }

        /// <summary>
        /// Gives the phone a second ringtone, Bell, after the sample's Chime, connects and opens the
        /// Ringtones page once it lists both.
        /// </summary>
        private static UCRing OpenRingtones(StandInPhone phone, UCSong page)
        {
            File.WriteAllBytes(Path.Combine(phone.State, "fs/sdcard/ringtone/Bell.ogg"), new byte[] { 1, 2, 3 });
            File.AppendAllText(Path.Combine(phone.State, "db/media.tsv"), "8\t3\t/sdcard/ringtone/Bell.ogg\tBell\tBell.ogg\taudio/ogg\t2000\t\t\t2024-01-11 08:00:00\n");
            Assert.True(StandInPhone.ConnectOverWifi());
            page.ReLoad(true);
            Ui.Find<Button>(page, "btnRing").PerformClick();
            UCRing ring = Ui.Find<UCRing>(page, "UCRing");
            Ui.PumpUntil(() => Ui.Find<DataGridView>(ring, "dgvRingDataGridView").Rows.Count == 2, 20000);
            return ring;
        }
    }
}
