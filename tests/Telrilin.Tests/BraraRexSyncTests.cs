using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using braraRex.Util;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;

namespace Telrilin.Tests
{
    /// <summary>The MB4Outlook add-in, started once in this process on the stand-in Outlook as
    /// OutlookHost starts it.</summary>
    public class BraraRexAddIn : IDisposable
    {
        public readonly Application Outlook = new Application();
        private readonly AddInRuntime runtime;

        public BraraRexAddIn()
        {
            runtime = new AddInRuntime(Outlook);
            runtime.Load(typeof(braraRex.WifiSync.ThisAddIn));
        }

        public void Dispose()
        {
            runtime.Unload();
        }
    }

    [CollectionDefinition("MB4Outlook add-in")]
    public class BraraRexAddInCollection : ICollectionFixture<BraraRexAddIn>
    {
    }

    /// <summary>The bridge's side of the add-in's socket (the add-in's WifiSyncService answers it),
    /// as CalleDor's SyncService speaks it once the licence has let the sync through.</summary>
    [Collection("MB4Outlook add-in")]
    public class BraraRexSyncTests
    {
        private static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private readonly Application outlook;

        public BraraRexSyncTests(BraraRexAddIn addIn)
        {
            outlook = addIn.Outlook;
        }

        [Fact]
        public void SyncBringsEachSidesItemsAndDeletionsToTheOther()
        {
            AppointmentItem meeting = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
            meeting.Subject = "Team meeting";
            meeting.Start = new DateTime(2030, 4, 1, 9, 0, 0);
            meeting.End = new DateTime(2030, 4, 1, 10, 0, 0);
            meeting.Save();
            TaskItem task = (TaskItem)outlook.CreateItem(OlItemType.olTaskItem);
            task.Subject = "File report";
            task.DueDate = new DateTime(2030, 4, 2);
            task.Save();
            NoteItem note = (NoteItem)outlook.CreateItem(OlItemType.olNoteItem);
            note.Body = "Door code 4711";
            note.Save();
            ContactItem contact = (ContactItem)outlook.CreateItem(OlItemType.olContactItem);
            contact.FirstName = "Bob";
            contact.LastName = "Stone";
            contact.MobileTelephoneNumber = "5550202";
            contact.Save();
            string phone = Path.GetTempFileName();
            using (SQLiteConnection db = Open(phone))
            {
                Execute(db, File.ReadAllText("brararex.sql")
                    + "INSERT INTO task(guid, type, subject, start_time, end_time, calendar_id, update_time) VALUES('ev1', 1, 'Dentist', '2030-03-05 10:00:00', '2030-03-05 11:00:00', 1, '2024-03-01 09:00:00');"
                    + "INSERT INTO task(guid, type, subject, start_time, end_time, start_time_type, update_time) VALUES('ta1', 2, 'Buy milk', '2030-03-06 00:00:00', '2030-03-06 00:00:00', 1, '2024-03-01 09:00:00');"
                    + "INSERT INTO note(guid, note, update_time) VALUES('no1', 'Call the bank', '2024-03-01 09:00:00');"
                    + "INSERT INTO contact(guid, display_name, given_name, family_name) VALUES('co1', 'Ann Lee', 'Ann', 'Lee');"
                    + "INSERT INTO contact_data(contact_id, kind, type, content) VALUES(1, 'phone', 2, '5550101');");
            }

            phone = Sync(phone);

            Assert.Equal(new[] { "Team meeting", "Dentist" }, Texts(OlDefaultFolders.olFolderCalendar));
            Assert.Equal(new[] { "File report", "Buy milk" }, Texts(OlDefaultFolders.olFolderTasks));
            Assert.Equal(new[] { "Door code 4711", "Call the bank" }, Texts(OlDefaultFolders.olFolderNotes));
            Assert.Equal(new[] { "Bob Stone 5550202", "Ann Lee 5550101" }, Texts(OlDefaultFolders.olFolderContacts));
            Assert.Equal(new[] { "Dentist", "Buy milk", "Team meeting", "File report" }, Query(phone, "SELECT subject FROM task WHERE is_deleted = 0"));
            Assert.Equal(new[] { "Call the bank", "Door code 4711" }, Query(phone, "SELECT note FROM note WHERE is_deleted = 0"));
            Assert.Equal(new[] { "Ann Lee 5550101", "Bob Stone 5550202" }, Query(phone, "SELECT display_name || ' ' || content FROM contact JOIN contact_data ON contact_id = contact._id ORDER BY contact._id"));
            // Each Outlook item is recorded with the guid its pair has on the phone.
            List<string> pairs = Query(Path.Combine(AppData, "MB4Outlook", "brararex_guid.sqlite"), "SELECT guid || ' ' || entry_id FROM guid_item");
            List<string> phoneGuids = Query(phone, "SELECT guid FROM task UNION SELECT guid FROM note UNION SELECT guid FROM contact");
            Assert.Equal(8, phoneGuids.Count);
            foreach (string guid in phoneGuids)
            {
                Assert.Contains(pairs, pair => pair.StartsWith(guid + " ") && outlook.Session.GetItemFromID(pair.Substring(guid.Length + 1)) != null);
            }

            meeting.Delete();
            using (SQLiteConnection db = Open(phone))
            {
                Execute(db, "DELETE FROM note WHERE guid = 'no1'; INSERT INTO deleted_guid(guid, type) VALUES('no1', 5);");
            }

            phone = Sync(phone);

            Assert.Equal(new[] { "Dentist", "Buy milk", "File report" }, Query(phone, "SELECT subject FROM task WHERE is_deleted = 0"));
            Assert.Equal(new[] { "Door code 4711" }, Texts(OlDefaultFolders.olFolderNotes));
        }

        [Fact]
        public void APhoneOfAnotherProtocolIsToldSoAndTurnedAway()
        {
            using (Socket socket = Connect())
            {
                Assert.Equal("L", Ask(socket, "1.0"));
                Assert.Equal("", FakePhone.Read(socket));
            }
        }

        [Fact]
        public void AWrongHostPasswordIsDenied()
        {
            using (Socket socket = Connect())
            {
                Assert.Equal("S", Ask(socket, "1.1"));
                Assert.Equal("DENY", Ask(socket, SettingsAccessor.Password + "x"));
                Assert.Equal("", FakePhone.Read(socket));
            }
        }

        [Fact]
        public void AOneWaySettingSyncsFromItsSideOnly()
        {
            SettingsAccessor.SyncTask = Sync_Direction.TO_PHONE;
            SettingsAccessor.SyncNote = Sync_Direction.TO_OUTLOOK;
            try
            {
                SyncSettingsInfo info = braraRex.WifiSync.WifiSyncService.GetSyncSettingsInfo();

                Assert.True(info.SyncTaskOneWay && info.SyncTaskFromOutlookToOther);
                Assert.True(info.SyncNoteOneWay && !info.SyncNoteFromOutlookToOther);
                Assert.False(info.SyncCalendarOneWay);
            }
            finally
            {
                SettingsAccessor.SyncTask = SettingsAccessor.SyncNote = Sync_Direction.BOTH;
            }
        }

        [Fact]
        public void SettingsAreSavedToTheirFileAndLoadedBack()
        {
            string file = Path.Combine(AppData, "MB4Outlook", "settings");
            SettingsAccessor.BackupPath = "/tmp/backup-a";
            byte[] saved = File.ReadAllBytes(file);
            SettingsAccessor.BackupPath = "/tmp/backup-b";
            File.WriteAllBytes(file, saved);

            SettingsAccessor.LoadSettings();

            Assert.Equal("/tmp/backup-a", SettingsAccessor.BackupPath);
            Assert.Equal(new byte[] { 255, 27 }, new[] { saved[0], saved[1] });
        }

        [Fact]
        public void ARejectedSaveOfAStoredTaskKeepsIt()
        {
            string phone = Path.GetTempFileName();
            using (SQLiteConnection db = Open(phone))
            {
                Execute(db, File.ReadAllText("brararex.sql"));
            }
            Rallelia.Util.SQLiteUtil.DbPath = phone;
            braraRex.BaseSync.Task task = new braraRex.BaseSync.Task();
            task.Subject = "Dentist";
            Assert.True(task.Save4Sync());

            task.Subject = " ";

            Assert.False(task.Save4Sync());
            Assert.Equal(new[] { "Dentist" }, Query(phone, "SELECT subject FROM task"));
        }

        /// <summary>Runs one SYNC on a copy of the phone's database and gives the path of the
        /// database the add-in hands back.</summary>
        private static string Sync(string phone)
        {
            string sent = Path.GetTempFileName();
            File.Copy(phone, sent, true);
            using (Socket socket = Connect())
            {
                Assert.Equal("S", Ask(socket, "1.1"));
                Assert.Equal("OK", Ask(socket, SettingsAccessor.Password));
                Assert.Equal("OK", Ask(socket, "SYNC"));
                Assert.Equal("OK", Ask(socket, DateTime.Now.ToString("yyyy-M-d-H-m-s")));
                Assert.Equal("OK", Ask(socket, "PREPAREDATA PrepareOK"));
                string message = Ask(socket, sent);
                while (message == "0")
                {
                    message = Ask(socket, "OK");
                }
                Assert.Equal("1", message);
                Assert.Matches("^[0-9]+\u0004[0-9]+\u0004$", Ask(socket, "OK"));
                string codes = Ask(socket, "OK");
                while (!codes.EndsWith("SENDDBFILE"))
                {
                    codes += FakePhone.Read(socket);
                }
                string back = Path.GetTempFileName();
                File.Copy(Ask(socket, "OK"), back, true);
                return back;
            }
        }

        /// <summary>The add-in listens on 12010, or 12130 when that is taken.</summary>
        private static Socket Connect()
        {
            for (int i = 0; ; i++)
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    socket.Connect("127.0.0.1", i % 2 == 0 ? 12010 : 12130);
                    socket.ReceiveTimeout = 30000;
                    return socket;
                }
                catch (SocketException)
                {
                    socket.Close();
                    if (i == 50)
                    {
                        throw;
                    }
                    Thread.Sleep(100);
                }
            }
        }

        private static string Ask(Socket socket, string text)
        {
            socket.Send(Encoding.UTF8.GetBytes(text));
            return FakePhone.Read(socket);
        }

        /// <summary>Subjects, note bodies or "name phone" of a default folder's items.</summary>
        private List<string> Texts(OlDefaultFolders folder)
        {
            List<string> texts = new List<string>();
            foreach (object item in outlook.Session.GetDefaultFolder(folder).Items)
            {
                AppointmentItem appointment = item as AppointmentItem;
                TaskItem task = item as TaskItem;
                NoteItem note = item as NoteItem;
                ContactItem contact = item as ContactItem;
                texts.Add(appointment != null ? appointment.Subject : task != null ? task.Subject : note != null ? note.Body
                    : contact.FirstName + " " + contact.LastName + " " + contact.MobileTelephoneNumber);
            }
            return texts;
        }

        private static SQLiteConnection Open(string path)
        {
            SQLiteConnection db = new SQLiteConnection("Data Source=" + path);
            db.Open();
            return db;
        }

        private static void Execute(SQLiteConnection db, string sql)
        {
            using (SQLiteCommand command = new SQLiteCommand(sql, db))
            {
                command.ExecuteNonQuery();
            }
        }

        private static List<string> Query(string path, string sql)
        {
            List<string> rows = new List<string>();
            using (SQLiteConnection db = Open(path))
            using (SQLiteCommand command = new SQLiteCommand(sql, db))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(reader.GetString(0));
                }
            }
            return rows;
        }
    }
}
