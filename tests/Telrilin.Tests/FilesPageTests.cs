using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CSharpWin;
using Telrilin.DesktopManager.Files;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>
    /// The Files page against the stand-in phone, connected over Wi-Fi, driven through its buttons;
    /// the dialogs they open are answered as a user would.
    /// </summary>
    public class FilesPageTests
    {
        [Fact]
        public void BrowsesIntoAFolderPageByPageAndBackUp()
        {
            using (StandInPhone phone = new StandInPhone())
            {
                // Eleven entries: more than the phone's page of nine.
                for (int i = 0; i < 10; i++)
                {
                    File.WriteAllText(Path.Combine(phone.State, "fs/sdcard/Download/n" + i + ".txt"), "n");
                }
                using (Form host = Open(out UCFile page))
                {
                    string[] card = Names(page);
                    Assert.Equal(new[] { "DCIM", "Download", "music", "ringtone", "video" }, card.Intersect(new[] { "DCIM", "Download", "music", "ringtone", "video" }));
                    Select(page, "Download");
                    typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ui.Find<ListView>(page, "lvFile"), new object[] { EventArgs.Empty });
                    WaitLoaded(page);
                    Assert.Equal("/sdcard/Download", Ui.Find<Label>(page, "lblPath").Text);
                    Assert.Equal(11, Names(page).Length);
                    ListViewItem list = Ui.Find<ListView>(page, "lvFile").Items.Cast<ListViewItem>().Single(item => item.Text == "list.txt");
                    Assert.EndsWith(" byte", list.SubItems[1].Text);
                    Assert.Equal(File.GetLastWriteTime(Path.Combine(phone.State, "fs/sdcard/Download/list.txt")).ToString("yyyy-MM-dd HH:mm"), list.SubItems[2].Text);

                    Click(page, "btnUp");
                    Assert.Equal("/sdcard", Ui.Find<Label>(page, "lblPath").Text);
                    Assert.Equal(card, Names(page));
                }
            }
        }

        [Fact]
        public void PushedFileIsListed()
        {
            string local = Path.Combine(Path.GetTempPath(), "push-" + Guid.NewGuid().ToString("N") + ".bin");
            byte[] content = Enumerable.Range(0, 30000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(local, content);
            using (StandInPhone phone = new StandInPhone())
            using (Form host = Open(out UCFile page))
            {
                Click(page, "btnUpload", FileDialog(local));
                Assert.Contains(Path.GetFileName(local), Names(page));
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(phone.State, "fs/sdcard", Path.GetFileName(local))));
            }
            File.Delete(local);
        }

        [Fact]
        public void PulledFolderHoldsTheSameBytes()
        {
            // The folder dialog is answered with its Desktop node.
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(desktop);
            string target = Path.Combine(desktop, "Download");
            if (Directory.Exists(target))
            {
                Directory.Delete(target, true);
            }
            using (StandInPhone phone = new StandInPhone())
            using (Form host = Open(out UCFile page))
            {
                Select(page, "Download");
                Click(page, "btnDownload", Dialog("Browse For Folder", form =>
                {
                    TreeView tree = All(form).OfType<TreeView>().Single();
                    tree.SelectedNode = tree.Nodes[0];
                    form.AcceptButton.PerformClick();
                }));
                Assert.Equal(File.ReadAllBytes(Path.Combine(phone.State, "fs/sdcard/Download/list.txt")), File.ReadAllBytes(Path.Combine(target, "list.txt")));
            }
            Directory.Delete(target, true);
        }

        [Fact]
        public void RenamedFolderIsListedUnderItsNewName()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form host = Open(out UCFile page))
            {
                Select(page, "video");
                Click(page, "btnRename", Dialog("Rename", form =>
                {
                    Ui.Find<TextBox>(form, "tbName").Text = "movies";
                    Ui.Find<Button>(form, "btnOK").PerformClick();
                }));
                Assert.Contains("movies", Names(page));
                Assert.DoesNotContain("video", Names(page));
                Assert.True(File.Exists(Path.Combine(phone.State, "fs/sdcard/movies/Harbour.3gp")));
            }
        }

        [Fact]
        public void DeletingSeveralWhereOneFailsTellsOfThePartialDelete()
        {
            using (StandInPhone phone = new StandInPhone())
            using (Form host = Open(out UCFile page))
            {
                Select(page, "music", "ringtone");
                // Gone from the phone already, so the phone cannot delete it.
                Directory.Delete(Path.Combine(phone.State, "fs/sdcard/ringtone"), true);
                List<string> messages = Click(page, "btnDelete", Answer(DialogResult.Yes), Answer(DialogResult.OK));
                Assert.Equal(new[] { "Are you sure that you want to delete?", "Some of the files could not be deleted." }, messages);
                Assert.False(Directory.Exists(Path.Combine(phone.State, "fs/sdcard/music")));
                Assert.Empty(Names(page).Intersect(new[] { "music", "ringtone" }));
            }
        }

        /// <summary>
        /// The page in a shown window, with the stand-in as the current device, listing /sdcard.
        /// </summary>
        private static Form Open(out UCFile page)
        {
            Assert.True(StandInPhone.ConnectOverWifi());
            Form host = new Form();
            host.Size = new System.Drawing.Size(1000, 600);
            page = new UCFile();
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            host.Show();
            page.LoadDeviceFiles();
            WaitLoaded(page);
            return host;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static string[] Names(UCFile page)
        {
            return Ui.Find<ListView>(page, "lvFile").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        private static void Select(UCFile page, params string[] names)
        {
            foreach (ListViewItem item in Ui.Find<ListView>(page, "lvFile").Items)
            {
                item.Selected = names.Contains(item.Text);
            }
        }

        /// <summary>
        /// Pumps the message loop until the page's loading spinner stops.
        /// </summary>
        private static void WaitLoaded(UCFile page)
        {
            LoadingProgress spinner = Ui.Find<LoadingProgress>(page, "lpLoad");
            Assert.True(Ui.PumpUntil(() => !spinner.IsRunning, 20000));
        }

        /// <summary>
        /// Clicks a button of the page; each dialog it opens is given to the next answer that takes
        /// it (the transfer dialog closes by itself). Returns the texts of the message boxes seen.
        /// </summary>
        private static List<string> Click(UCFile page, string button, params Func<Form, List<string>, bool>[] answers)
        {
            List<string> messages = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            int next = 0;
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (next < answers.Length && form.Visible && !answered.Contains(form) && answers[next](form, messages))
                        {
                            answered.Add(form);
                            next++;
                        }
                    }
                };
                timer.Start();
                Ui.Find<Button>(page, button).PerformClick();
            }
            Assert.Equal(answers.Length, next);
            WaitLoaded(page);
            return messages;
        }

        private static Func<Form, List<string>, bool> Dialog(string title, Action<Form> act)
        {
            return (form, messages) =>
            {
                if (form.Text != title)
                {
                    return false;
                }
                act(form);
                return true;
            };
        }

        /// <summary>
        /// Types a full path into an open-file dialog.
        /// </summary>
        private static Func<Form, List<string>, bool> FileDialog(string path)
        {
            return Dialog("Upload to the device", form =>
            {
                All(form).OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                form.AcceptButton.PerformClick();
            });
        }

        /// <summary>
        /// Notes a message box's text and closes it with the result.
        /// </summary>
        private static Func<Form, List<string>, bool> Answer(DialogResult result)
        {
            return (form, messages) =>
            {
                string text = Ui.MessageText(form);
                if (text == null)
                {
                    return false;
                }
                messages.Add(text);
                form.DialogResult = result;
                return true;
            };
        }
    }
}
