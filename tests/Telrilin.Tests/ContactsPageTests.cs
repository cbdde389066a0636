using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Contacts;
using Telrilin.DesktopManager.ContactSyncWithOutlook;
using Telrilin.DesktopManager.ContactSyncWithOutlook.Utils;
using Telrilin.DesktopManager;
using Telrilin.DesktopManager.Contacts;
using Telrilin.DesktopManager.Core;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Setting;
using Xunit;
using OutlookContact = Microsoft.Office.Interop.Outlook.ContactItem;
using OlDefaultFolders = Microsoft.Office.Interop.Outlook.OlDefaultFolders;

namespace Telrilin.Tests
{
    /// <summary>The Contacts page and its dialogs against the stand-in phone.</summary>
    public class ContactsPageTests : IDisposable
    {
        private readonly StandInPhone phone = new StandInPhone();
        private readonly UCContact page = new UCContact();
        private readonly DataGridView grid;

        public ContactsPageTests()
        {
            Assert.True(StandInPhone.ConnectOverWifi());
            grid = (DataGridView)page.Controls.Find("dgvContact", true)[0];
            page.ReLoad(true);
            WaitForList();
        }

        public void Dispose()
        {
            page.Dispose();
            phone.Dispose();
        }

        private void WaitForList()
        {
            Assert.True(Ui.PumpUntil(() => !IsLoading(), 20000));
        }

        private bool IsLoading()
        {
            return ((BackgroundWorker)typeof(UCContact).GetField("bgwRefresh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).IsBusy;
        }

        private DataGridViewRow Row(string name)
        {
            return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => name.Equals(r.Cells[1].Value));
        }

        /// <summary>Shows the dialog, fills it once its load is done, saves, and waits for it to close.</summary>
        private static ViewForm Save(ViewForm view, Action<ViewForm> edit)
        {
            view.Show();
            Assert.True(Ui.PumpUntil(() => !Ui.Find<Control>(view, "lpLoad").Visible, 20000));
            edit(view);
            Ui.Find<Button>(view, "btnSave").PerformClick();
            Assert.True(Ui.PumpUntil(() => view.isSaved, 20000));
            return view;
        }

        [Fact]
        public void ListsTheContactsAndTheSearchJumpsToTheFirstNameMatch()
        {
            Assert.Equal(3, grid.Rows.Count);
            DataGridViewRow anna = Row("Anna Berg");
            Assert.Equal("+46701234567", anna.Cells[2].Value);
            Assert.Equal("anna.berg@example.com", anna.Cells[3].Value);
            Assert.Equal("Family", anna.Cells[4].Value);
            Assert.Equal("5550101, 5550199", Row("Carlos Diaz").Cells[2].Value);

            page.filter("mei");
            Assert.Same(Row("Mei Lin"), grid.CurrentRow);
            page.filter("zz");
            Assert.Same(Row("Mei Lin"), grid.CurrentRow);
        }

        [Fact]
        public void AnAddedContactIsListed()
        {
            Save(new ViewForm(null, 1, false), view =>
            {
                Ui.Find<TextBox>(view, "ptbFirstName").Text = "Tom";
                Ui.Find<TextBox>(view, "ptbLastName").Text = "Hill";
                Ui.Find<ComboBox>(view, "cbbPhone").SelectedIndex = 1;
                Ui.Find<TextBox>(view, "tbPhone").Text = "5550123";
            });

            page.ReLoad(true);
            WaitForList();
            Assert.Equal("5550123", Row("Tom Hill").Cells[2].Value);
        }

        [Fact]
        public void AnEditedPhoneNumberIsListed()
        {
            Save(new ViewForm((Contact)Row("Carlos Diaz").Tag, 1, true), view =>
            {
                Assert.Equal("5550101", Ui.Find<TextBox>(view, "tbPhone").Text);
                Ui.Find<TextBox>(view, "tbPhone").Text = "5550111";
            });

            page.ReLoad(true);
            WaitForList();
            Assert.Equal("5550111, 5550199", Row("Carlos Diaz").Cells[2].Value);
        }

        [Fact]
        public void ACompanyTypedInAnAddedRowBelowABlankOneIsSaved()
        {
            Save(new ViewForm(null, 1, false), view =>
            {
                Ui.Find<TextBox>(view, "ptbFirstName").Text = "Tom";
                Ui.Find<Button>(view, "btnAddOrg").PerformClick();
                // Phone, e-mail, IM and company have one row each, under their headers; the added company row is 8.
                Ui.Find<TableLayoutPanel>(view, "tlpEdit").GetControlFromPosition(1, 8).Text = "Acme";
            });

            page.ReLoad(true);
            WaitForList();
            Assert.Equal("Acme", ContactService.GetContact(((Contact)Row("Tom").Tag).Id, 0).Organization.Single().Title);
        }

        [Fact]
        public void DeleteRemovesTheTickedContactsAfterTheQuestion()
        {
            Row("Carlos Diaz").Cells[0].Value = "1";
            Row("Mei Lin").Cells[0].Value = "1";
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    answer.Stop();
                    box.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();

            Ui.Find<Button>(page, "btnDelete").PerformClick();
            WaitForList();

            Assert.Equal(new[] { "Anna Berg" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
            Assert.Equal(1, ContactService.GetAllBaseContact().Count);
        }

        [Fact]
        public void ExportWritesEachContactsNamePhonesEmailsAddressAndCompany()
        {
            string file = Path.Combine(phone.State, "contacts.vcf");
            ExportForm form = new ExportForm(file, new List<Contact> { (Contact)Row("Anna Berg").Tag, (Contact)Row("Carlos Diaz").Tag, (Contact)Row("Mei Lin").Tag });
            form.Show();
            Assert.True(Ui.PumpUntil(() => form.IsDisposed, 20000));

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(3, lines.Count(l => l == "BEGIN:VCARD"));
            Assert.Contains("FN:Anna Berg", lines);
            Assert.Contains(lines, l => l.StartsWith("TEL") && l.EndsWith(":+46701234567"));
            Assert.Contains(lines, l => l.StartsWith("EMAIL") && l.EndsWith(":anna.berg@example.com"));
            Assert.Contains(lines, l => l.StartsWith("ADR") && l.EndsWith(":;;Storgatan 1;Uppsala;;75320;Sweden"));
            Assert.Contains("ORG:Lin Design", lines);
            Assert.Contains("FN:Carlos Diaz", lines);
            Assert.Contains(lines, l => l.StartsWith("TEL") && l.EndsWith(":5550101"));
            Assert.Contains(lines, l => l.StartsWith("TEL") && l.EndsWith(":5550199"));
            Assert.Contains(lines, l => l.StartsWith("EMAIL") && l.EndsWith(":carlos@example.org"));
        }

        [Fact]
        public void SendGivesTheTickedContactsToTheMessageWindow()
        {
            List<Contact> sent = null;
            page.OpenSendMessageWindow += contacts => sent = contacts;
            Row("Mei Lin").Cells[0].Value = "1";

            Ui.Find<Button>(page, "btnSend").PerformClick();

            Assert.Equal(new[] { "Mei Lin" }, sent.Select(c => c.Name));
        }
    }

    /// <summary>The Outlook contact sync between the stand-in phone and the CyveNix add-in.</summary>
    [Collection("CyveNix")]
    public class ContactSyncTests : IDisposable
    {
        private readonly CyveNixAddIn addIn;
        private readonly StandInPhone phone = new StandInPhone();
        private readonly string deviceId;

        public ContactSyncTests(CyveNixAddIn addIn)
        {
            this.addIn = addIn;
            Assert.True(StandInPhone.ConnectOverWifi());
            deviceId = SingletonProvider<Common>.Instance.CurrentDevice.DeviceId;
            // The program copies the pairing database from beside its exe; here that is the test's folder.
            if (!File.Exists(Constant.sysDbPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Constant.sysDbPath));
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ContactSyncTests).Assembly.Location), "Brinovan.sqlite"), Constant.sysDbPath);
            }
            SyncManager.Reset(deviceId);
        }

        public void Dispose()
        {
            phone.Dispose();
        }

        private OutlookContact AddAnnaToOutlook()
        {
            return addIn.AddContact(addIn.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts), "Anna Berg", "anna.berg@example.com");
        }

        private SyncManager PairingOf(int contactId)
        {
            return SyncManager.GetSyncInfoFromContactId(deviceId).FirstOrDefault(s => s.ContactId == contactId);
        }

        private static void Run(BackgroundWorker worker)
        {
            worker.RunWorkerAsync();
            Assert.True(Ui.PumpUntil(() => !worker.IsBusy, 30000));
        }

        [Fact]
        public void TheAutomaticStagePairsAPhoneContactWithTheSameOutlookContact()
        {
            OutlookContact anna = AddAnnaToOutlook();
            bool backup = Settings.IsAutoBackupSMS, outlook = Settings.IsAutoSyncForOutlook;
            Settings.IsAutoBackupSMS = false;
            Settings.IsAutoSyncForOutlook = false;
            Settings.IsAutoSyncForContact = true;
            try
            {
                using (MainForm form = new MainForm())
                {
                    Run((BackgroundWorker)typeof(MainForm).GetField("bgwAuto", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                }
            }
            finally
            {
                Settings.IsAutoSyncForContact = false;
                Settings.IsAutoBackupSMS = backup;
                Settings.IsAutoSyncForOutlook = outlook;
            }

            Assert.Equal(anna.EntryID, PairingOf(1).AddressEntryId);
            // Every other contact on either side got a partner on the other.
            Assert.Equal(addIn.Contacts().Count, SyncManager.GetSyncInfoFromContactId(deviceId).Count);
            Assert.Equal(addIn.Contacts().Count, ContactService.GetAllBaseContact().Count);
        }

        [Fact]
        public void AnOutlookAddressThatOnlyBeginsWithThePhonesAddressIsAnotherPerson()
        {
            OutlookContact other = addIn.AddContact(addIn.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts), "Anna Berg", "anna.berg@example.com.au");
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += (sender, e) =>
            {
                ContactSyncService service = new ContactSyncService(deviceId, true);
                service.DoSync(worker);
                service.CloseOutlookItem();
            };
            Run(worker);
            string otherEntryId = other.EntryID, annaEntryId = PairingOf(1).AddressEntryId;
            // Both go again, so the other tests find one Anna Berg in Outlook at most.
            other.Delete();
            ((OutlookContact)addIn.Outlook.Session.GetItemFromID(annaEntryId))?.Delete();

            Assert.NotEqual(otherEntryId, annaEntryId);
        }

        [Fact]
        public void ASyncTimeSavedUnderAFinnishCultureReadsBack()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Finnish writes times as 9.10.00.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fi-FI");
            try
            {
                DateTime time = new DateTime(2024, 3, 5, 9, 10, 0);
                Assert.True(new SyncManager { ContactId = 1, AddressEntryId = "A", DeviceId = deviceId, SyncTime = time }.Save());
                Assert.Equal(time, PairingOf(1).SyncTime);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ADeletionOnEitherSideReachesTheOther()
        {
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += (sender, e) =>
            {
                ContactSyncService service = new ContactSyncService(deviceId, true);
                service.DoSync(worker);
                service.CloseOutlookItem();
            };
            Run(worker);
            string annaEntryId = PairingOf(1).AddressEntryId;
            string carlosEntryId = PairingOf(2).AddressEntryId;

            ((OutlookContact)addIn.Outlook.Session.GetItemFromID(annaEntryId)).Delete();
            Assert.True(ContactService.Delete(2));
            Run(worker);

            Assert.DoesNotContain(ContactService.GetAllBaseContact(), c => c.Id == 1);
            Assert.DoesNotContain(addIn.Contacts(), c => c.EntryID == carlosEntryId);
            Assert.Null(PairingOf(1));
            Assert.Null(PairingOf(2));
        }
    }
}
