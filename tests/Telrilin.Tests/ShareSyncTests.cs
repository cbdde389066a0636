using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Telrilin.DesktopManager.Sync;
using Xunit;

namespace Telrilin.Tests
{
    using SyncService = CalleDor.Sync.SyncService;

    /// <summary>
    /// The Outlook sync the desktop manager runs behind the licence (here the test's own call,
    /// as MainForm's worker calls it once the module is active), with the MB4Outlook add-in on
    /// the stand-in Outlook.
    /// </summary>
    [Collection("MB4Outlook add-in")]
    public class ShareSyncTests
    {
        private readonly Application outlook;

        public ShareSyncTests(BraraRexAddIn addIn)
        {
            outlook = addIn.Outlook;
        }

        [Fact]
        public void SyncWithTheCurrentPhoneChangesBothSidesAndTheTabsCancelStopsIt()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE"))
            {
                key.SetValue("Path", @"C:\Program Files\Microsoft Office\Office14\");
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\AddIns\MB4Outlook"))
            {
                key.SetValue("LoadBehavior", 3);
            }
            string outlookProgram = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "OUTLOOK");
            Directory.CreateDirectory(Path.GetDirectoryName(outlookProgram));
            File.Copy("/bin/sleep", outlookProgram);
            Process outlookProcess = Process.Start(outlookProgram, "120");
            NoteItem note = (NoteItem)outlook.CreateItem(OlItemType.olNoteItem);
            note.Body = "Parking level 3";
            note.Save();
            try
            {
                using (StandInPhone phone = new StandInPhone())
                {
                    Assert.True(StandInPhone.ConnectOverWifi());
                    string pcIp = "", token, tip;
                    Assert.True(SyncService.requiredCheckForSync(ref pcIp, out token, out tip));
                    List<string> progress = new List<string>();
                    BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    worker.ProgressChanged += (sender, e) => progress.Add(e.UserState as string);

                    Assert.True(SyncService.StartSync(worker, token, Dns.GetHostName(), "", pcIp, "", out tip), tip);
                    Assert.True(SyncService.SendSyncStatus(token, "100:" + tip));

                    Assert.Contains("Call the bank", outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderNotes).Items.Cast<NoteItem>().Select(n => n.Body));
                    using (SQLiteConnection db = new SQLiteConnection("Data Source=" + Path.Combine(phone.State, "fs/sdcard/brararex/data/brararex_tmp.sqlite")))
                    {
                        db.Open();
                        SQLiteCommand query = new SQLiteCommand("SELECT count(*) FROM note WHERE note = @note", db);
                        query.Parameters.AddWithValue("@note", "Parking level 3");
                        Assert.Equal(1L, query.ExecuteScalar());
                    }
                    Assert.Contains("status from PC: 100:" + tip, File.ReadAllText(Path.Combine(phone.State, "sync.log")));

                    Assert.True(SyncService.requiredCheckForSync(ref pcIp, out token, out tip));
                    UCShareSync.isSync = true;
                    new UCShareSync().CancelSync();
                    UCShareSync.isSync = false;
                    Assert.False(SyncService.StartSync(worker, token, Dns.GetHostName(), "", pcIp, "", out tip));
                    Assert.Equal("Fail to prepare data.", tip);
                }
            }
            finally
            {
                outlookProcess.Kill();
            }
        }
    }
}
