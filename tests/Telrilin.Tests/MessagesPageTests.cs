using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Core;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Message;
using Telrilin.DesktopManager.Util;
using TwitterDesktop;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>
    /// The Messages page (UCMessage), its dialogs, the chat windows and MainForm's incoming
    /// messages and automatic backup, against the stand-in phone over Wi-Fi.
    /// </summary>
    public class MessagesPageTests
    {
        [Fact]
        public void FoldersShowTheirCountsAndTheMessagesComeInBatches()
        {
            using (var phone = new StandInPhone())
            {
                // Ten more inbox messages: the page reads them in batches of nine.
                File.AppendAllLines(Path.Combine(phone.State, "db/sms.tsv"),
                    Enumerable.Range(7, 10).Select(i => i + "\t1\t5550300\t2024-02-01 09:00:" + (10 + i) + "\tBatch " + i));
                Assert.True(StandInPhone.ConnectOverWifi());
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    DataGridView grid = Field<DataGridView>(page, "dgvSms");
                    TreeView tree = Field<TreeView>(page, "tvSms");
                    Assert.Equal(new[] { "All(16)", "Inbox(13)", "Sent(1)", "Outbox(0)", "Draft(1)", "Failed(1)" },
                        tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(16, grid.Rows.Count);
                    Assert.Equal("Call me back", grid.Rows[0].Cells[4].Value);

                    Call(page, "tvSms_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(tree.Nodes[4], MouseButtons.Left, 1, 0, 0));
                    Pump(page, () => grid.Rows.Count == 1);
                    Assert.Equal("Draft: slides for Monday", grid.Rows[0].Cells[4].Value);
                }
            }
        }

        [Fact]
        public void ViewShowsTheConversationWithTheCheckedMessagesAddress()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    Row(page, "Breakfast at nine?").Cells[0].Value = "1";
                    Field<Button>(page, "btnView").PerformClick();

                    DataGridView talk = Field<DataGridView>(Field<UCConversation>(page, "conversation"), "dgvConversation");
                    Assert.Equal(new[] { "Me|Yes, see you there.", "Anna Berg|Breakfast at nine?" },
                        talk.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "|" + r.Cells[3].Value));
                }
            }
        }

        [Fact]
        public void DeletingTheCheckedMessagesAndAFolderRemovesThemFromThePhone()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    Row(page, "Call me back").Cells[0].Value = "1";
                    Answer(DialogResult.Yes);
                    Call(page, "tsmiDropDelete_Click", null, EventArgs.Empty);
                    Pump(page, () => Field<DataGridView>(page, "dgvSms").Rows.Count == 5);
                    Assert.DoesNotContain("Call me back", File.ReadAllText(Path.Combine(phone.State, "db/sms.tsv")));

                    TreeView tree = Field<TreeView>(page, "tvSms");
                    tree.SelectedNode = tree.Nodes[1];
                    Call(page, "deleteFolderToolStripMenuItem_Click", null, EventArgs.Empty);
                    Pump(page, () => tree.Nodes[1].Text == "Inbox(0)");
                    Assert.Equal("All(2)", tree.Nodes[0].Text);
                    Assert.Equal(2, Field<DataGridView>(page, "dgvSms").Rows.Count);
                }
            }
        }

        [Fact]
        public void AReplySentFromTheChatWindowIsListedInSent()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    SMSChatForm chat = null;
                    // As MainForm answers the page's event.
                    page.OpenSendMessageWindow += (contact, msgs, body) => { chat = new SMSChatForm(contact, msgs, body); chat.Show(); };
                    Field<DataGridView>(page, "dgvSms").ClearSelection();
                    Row(page, "The package arrived.").Selected = true;
                    Call(page, "replyToolStripMenuItem_Click", null, EventArgs.Empty);
                    using (chat)
                    {
                        Assert.Equal("Carlos Diaz[5550101],", chat.SMSContacts);
                        Field<TextBox>(chat, "tbBody").Text = "On my way";
                        Field<Button>(chat, "btnSend").PerformClick();
                        Pump(chat, () => Field<TextBox>(chat, "tbBody").Text == "");
                    }

                    Field<Button>(page, "btnRefresh").PerformClick();
                    Pump(page, () => Field<TreeView>(page, "tvSms").Nodes[2].Text == "Sent(2)");
                    DataGridViewRow sent = Row(page, "On my way");
                    Assert.Equal("5550101", sent.Cells[2].Value);
                    Assert.Equal(2, ((SMS)sent.Tag).Type);
                }
            }
        }

        [Fact]
        public void ExportWritesTheCheckedMessagesToAWorkbook()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                Directory.CreateDirectory(folder);
                foreach (string old in Directory.GetFiles(folder, "sms_*.xls"))
                {
                    File.Delete(old);
                }
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    Row(page, "Breakfast at nine?").Cells[0].Value = "1";
                    Row(page, "Your code is 4711").Cells[0].Value = "1";
                    Answer(DialogResult.OK);
                    Field<Button>(page, "btnExport").PerformClick();
                    Pump(page, () => Application.OpenForms.OfType<ExportToExcelForm>().Count() == 0 && Directory.GetFiles(folder, "sms_*.xls").Length == 1);
                }
                string book = File.ReadAllText(Directory.GetFiles(folder, "sms_*.xls").Single());
                Assert.Contains("urn:schemas-microsoft-com:office:spreadsheet", book);
                Assert.Contains("Your code is 4711", book);
                Assert.Contains("Anna Berg", book);
                Assert.DoesNotContain("Call me back", book);
            }
        }

        [Fact]
        public void ImportPutsTheMessagesOfABackupBackOnThePhone()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string backups = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Settings.BackupPath = backups;
                Assert.True(SMSService.Backup(Path.Combine(backups, "STANDIN0001"), new BackgroundWorker { WorkerReportsProgress = true }));
                SMSService.DeleteBox(UCMessage.MESSAGE_TYPE_ALL);

                using (DataListForm form = new DataListForm())
                {
                    form.Show();
                    Field<Button>(form, "btnImport").PerformClick();
                    Pump(form, () => form.isImport);
                    Assert.Equal("6 of 6 message(s) imported.", Field<Label>(form, "lblStatus").Text);
                }
                Assert.Equal("6,3,1,0,1,1", SMSService.GetNumbers());
                Settings.BackupPath = "";
            }
        }

        [Fact]
        public void SearchSkipsMessagesWithoutASenderName()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    DataGridView grid = Field<DataGridView>(page, "dgvSms");
                    // A phone leaves out the name of a sender missing from the contacts.
                    grid.Rows[0].Cells[1].Value = null;
                    page.filter("mei");
                    Assert.Equal("Draft: slides for Monday", grid.CurrentRow.Cells[4].Value);
                }
            }
        }

        [Fact]
        public void AnIncomingMessageGoesToItsChatWindowElseToTheNewMessagesWindow()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (MainForm main = new MainForm())
                {
                    try
                    {
                        Call(main, "ucWelcome1_ConnectReturnStart", false);
                        // The receiver forgets the chat windows opened before it starts.
                        Pump(main, () => Field<string>(main, "deviceSerialNumber") != "");
                        Call(main, "form_OpenSendMessageWindow", new Contact(0, "Anna Berg", 0) { PhoneNumber = new List<BasePaarung> { new BasePaarung(0, 0, "", "+46701234567") } }, null, null);
                        SMSChatForm chat = Application.OpenForms.OfType<SMSChatForm>().Single();

                        File.WriteAllText(Path.Combine(phone.State, "inbox/a.sms"), "address=+46701234567\nbody=Running late\n");
                        Pump(main, () => Field<RichTextBox>(chat, "rtbConversation").Text.Contains("Running late"));
                        Assert.Empty(Application.OpenForms.OfType<NewMessageForm>());

                        File.WriteAllText(Path.Combine(phone.State, "inbox/b.sms"), "address=5550101\nbody=Are you home?\n");
                        Pump(main, () => Application.OpenForms.OfType<NewMessageForm>().Any());
                        NewMessageForm popup = Application.OpenForms.OfType<NewMessageForm>().Single();
                        ListViewItem item = Field<ListView>(popup, "lvMessages").Items.Cast<ListViewItem>().Single();
                        Assert.Equal(new[] { "Carlos Diaz", "Are you home?" }, new[] { item.SubItems[0].Text, item.SubItems[1].Text });

                        Field<Button>(popup, "btnReply").PerformClick();
                        SMSChatForm reply = Application.OpenForms.OfType<SMSChatForm>().Single(f => f != chat);
                        Assert.Equal("Carlos Diaz[5550101],", reply.SMSContacts);
                        Assert.Contains("Are you home?", Field<RichTextBox>(reply, "rtbConversation").Text);
                    }
                    finally
                    {
                        Close(main);
                    }
                }
            }
        }

        [Fact]
        public void ALongIncomingMessageInCyrillicArrivesWhole()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (MainForm main = new MainForm())
                {
                    try
                    {
                        Call(main, "ucWelcome1_ConnectReturnStart", false);
                        Pump(main, () => Field<string>(main, "deviceSerialNumber") != "");
                        // 4799 characters are 8399 bytes in UTF-8, more than one read of the push channel.
                        string body = string.Concat(Enumerable.Repeat("Привет! ", 600)).Trim();
                        File.WriteAllText(Path.Combine(phone.State, "inbox/c.sms"), "address=5550101\nbody=" + body + "\n");
                        Pump(main, () => Application.OpenForms.OfType<NewMessageForm>().Any());
                        ListViewItem item = Field<ListView>(Application.OpenForms.OfType<NewMessageForm>().Single(), "lvMessages").Items.Cast<ListViewItem>().Single();
                        Assert.Equal(new[] { "Carlos Diaz", body }, new[] { item.SubItems[0].Text, item.SubItems[1].Text });
                    }
                    finally
                    {
                        Close(main);
                    }
                }
            }
        }

        [Fact]
        public void ConnectingBacksTheMessagesUpIntoAZip()
        {
            using (var phone = new StandInPhone())
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                string backups = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Settings.BackupPath = backups;
                Settings.IsAutoBackupSMS = true;
                using (MainForm main = new MainForm())
                {
                    try
                    {
                        Call(main, "ucWelcome1_ConnectReturnStart", false);
                        string device = Path.Combine(backups, "STANDIN0001");
                        Pump(main, () => !Field<BackgroundWorker>(main, "bgwAuto").IsBusy);

                        string zip = Directory.GetFiles(device, "*_Stand-in_Phone.zip").Single();
                        Assert.Empty(Directory.GetDirectories(device));
                        string unzipped = Path.Combine(backups, "unzipped");
                        Assert.True(UnZipUtil.UnZip(zip, unzipped, ""));
                        string xml = File.ReadAllText(Directory.GetFiles(unzipped, "sms_*.xml", SearchOption.AllDirectories).Single());
                        IList<SMS> messages = Telrilin.DesktopManager.Framework.Util.DataUtil.XMLToObjectList<SMS>(xml, typeof(SMS).ToString());
                        Assert.Equal(6, messages.Count);
                        Assert.Contains(messages, m => m.Body == "Call me back" && m.Type == 5);
                    }
                    finally
                    {
                        Settings.IsAutoBackupSMS = false;
                        Settings.BackupPath = "";
                        Close(main);
                    }
                }
            }
        }

        [Fact]
        public void TweetOfAMessageReachesTwitterUnderTheAccount()
        {
            using (var phone = new StandInPhone())
            using (var web = new StandInWeb("V2.1.1.11"))
            {
                Assert.True(StandInPhone.ConnectOverWifi());
                using (Form host = Show())
                {
                    UCMessage page = (UCMessage)host.Controls[0];
                    Row(page, "Breakfast at nine?").Selected = true;
                    List<string> shown = new List<string>();
                    Ui.Answer<TwitterForm>(form =>
                    {
                        shown.AddRange(Ui.Messages(() => Field<Button>(form, "btnTweet").PerformClick()));
                        Field<TextBox>(form, "tbAccount").Text = "anna";
                        Field<TextBox>(form, "tbPassword").Text = "secret";
                        shown.AddRange(Ui.Messages(() => Field<Button>(form, "btnTweet").PerformClick()));
                        form.Close();
                    });
                    try
                    {
                        Call(page, "twitterToolStripMenuItem_Click", null, EventArgs.Empty);
                        Assert.Equal(new[] { Constant.TWITTER_ACCOUNT, "1 tweet was posted." }, shown);
                        Assert.Equal(new[] { "Breakfast at nine?" },
                            Directory.GetFiles(Path.Combine(web.Posts, "twitter.com", "anna")).Select(File.ReadAllText));
                        Assert.Equal(new[] { "anna", "secret" }, new[] { Settings.TwitterUserName, Settings.TwitterPassword });
                    }
                    finally
                    {
                        Settings.TwitterUserName = "";
                        Settings.TwitterPassword = "";
                    }
                }
            }
        }

        /// <summary>The page in a shown window, once its first load has ended.</summary>
        private static Form Show()
        {
            Form host = new Form { Width = 900, Height = 600 };
            UCMessage page = new UCMessage { Dock = DockStyle.Fill };
            host.Controls.Add(page);
            host.Show();
            Pump(page, () => Field<DataGridView>(page, "dgvSms").Rows.Count > 0);
            return host;
        }

        /// <summary>Runs the message loop until the condition holds and the page's worker is idle.</summary>
        private static void Pump(Control control, Func<bool> done)
        {
            BackgroundWorker worker = control is UCMessage ? Field<BackgroundWorker>(control, "bgwRefresh") : null;
            Assert.True(Ui.PumpUntil(() => done() && (worker == null || !worker.IsBusy), 20000), "timed out");
        }

        /// <summary>Answers the next modal dialog (a message box or the folder dialog) with result.</summary>
        private static void Answer(DialogResult result)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Dispose();
                    if (result == DialogResult.OK)
                    {
                        // The folder dialog: its first folder (the desktop), then its OK button.
                        TreeView folders = dialog.Controls.OfType<TreeView>().Single();
                        folders.SelectedNode = folders.Nodes[0];
                        dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    }
                    else
                    {
                        dialog.DialogResult = result;
                    }
                }
            };
            timer.Start();
        }

        private static DataGridViewRow Row(UCMessage page, string body)
        {
            return Field<DataGridView>(page, "dgvSms").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[4].Value == body);
        }

        private static void Close(MainForm main)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                form.Close();
            }
            Call(main, "CancelBgw");
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static void Call(object owner, string name, params object[] args)
        {
            MethodInfo method = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length
                    && (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])));
            method.Invoke(owner, args);
        }
    }
}
