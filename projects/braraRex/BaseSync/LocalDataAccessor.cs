/*
 * Bridges the local Outlook store and a sync engine: it scans calendar, task, note and contact
 * folders, reconciles them with the guid store reached through GuidDao, and serves the results as
 * SyncItem objects. BeforeSync must run first; it fills the item dictionary, the subfolder
 * dictionaries and both enumerators that GetNextItem, GetItemByGuidOrGoogle and
 * GetNextUnprocessedItem read. AddByItem, WriteNewItemToOldItem and Delete handle writes. They
 * turn Task, Note and Contact objects into Outlook items, place them in subfolders and keep the
 * guid rows in step. During the long scan, progress messages go out over the socket, and each must
 * be answered with OK or the scan gives up.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Net.Sockets;

using Outlook = Microsoft.Office.Interop.Outlook;

using braraRex.Util;
using SyncService.Domain;
using Rallelia.Util;



namespace braraRex.BaseSync
{
    /// <summary>
    /// One instance holds all per-run state: the scan dictionaries, the enumerators and the
    /// subfolder maps. A whole run from BeforeSync through the item calls to AfterSync therefore
    /// has to go through the same instance.
    /// </summary>
    public class LocalDataAccessor : IDataAccessor, IMessageSender
    {
        //------------------------------------

        private Socket socket = null;

        /// <summary>
        /// Used only to create new items in AddByItem; reads, lookups and deletes go through
        /// nameSpace instead.
        /// </summary>
        private Outlook.Application outlookApp;
        /// <summary>
        /// Turns a stored EntryID and StoreID pair back into a live item in IsNeedSync and Delete;
        /// the constructor also uses it to resolve the default folders.
        /// </summary>
        private Outlook.NameSpace nameSpace;
        /// <summary>
        /// Consulted for almost every decision: which kinds to scan, the date cut-offs, the one-way
        /// direction flags, whether reminders are synced, and the PC id written for contacts.
        /// </summary>
        private SyncSettingsInfo syncSettingsInfo;

        /// <summary>
        /// Default folders are resolved once in the constructor. Scans read them and their direct
        /// subfolders, new subfolders are created under them, and items that belong to no subfolder
        /// are moved back into them.
        /// </summary>
        private Outlook.MAPIFolder taskFolder;
        private Outlook.MAPIFolder calenderFolder;
        private Outlook.MAPIFolder noteFolder;
        private Outlook.MAPIFolder contactFolder;

        /// <summary>
        /// Rebuilt by BeforeSync from the scan result. GetItemByGuidOrGoogle removes each item it
        /// hands out, so whatever remains are local items that no remote item claimed.
        /// </summary>
        private Dictionary<string, SyncItem> syncItemDic = new Dictionary<string, SyncItem>(); // key: guid
        /// <summary>
        /// Size of syncItemDic right after BeforeSync; claiming items later does not lower it, so
        /// it stays the total for the run.
        /// </summary>
        private int syncItemCount = 0;
        /// <summary>
        /// A mutable struct enumerator kept in a non-readonly field, so each MoveNext advances the
        /// stored value. If the field were readonly, every call would act on a fresh copy and
        /// GetNextItem would never advance.
        /// </summary>
        private List<SyncItem>.Enumerator syncItemEnumerator;
        /// <summary>
        /// Folder SyncItems keyed by guid, filled by the scan and by the folder-creating helpers.
        /// ExistSubfolder and GetFolder search these maps, and BeforeSync empties them before each
        /// scan.
        /// </summary>
        private Dictionary<string, SyncItem> taskSubfolderDic = new Dictionary<string, SyncItem>(); // key: guid
        private Dictionary<string, SyncItem> calendarSubfolderDic = new Dictionary<string, SyncItem>(); // key: guid
        private Dictionary<string, SyncItem> noteSubfolderDic = new Dictionary<string, SyncItem>(); // key: guid

        /// <summary>
        /// Walks the values of syncItemDic. It is taken again after every removal, because removing
        /// from a Dictionary makes an existing enumerator throw on its next MoveNext.
        /// </summary>
        private Dictionary<string, SyncItem>.ValueCollection.Enumerator unprocessedEnumerator;

        // account
        private int accountid;
        private string accountName = "";
        /// <summary>
        /// Controls whether WriteNewItemToOldItem adds the extra GoogleId link row; it is set only
        /// through SetIsSameAccount.
        /// </summary>
        private bool isSameAccount = false;

        /// <summary>
        /// Stores the socket and Outlook handles and resolves the four default folders up front, so
        /// a failing GetDefaultFolder throws here and not during a sync. It then loads the current
        /// account into accountid and accountName.
        /// </summary>
        public LocalDataAccessor(Socket socket, Outlook.Application outlookApp, Outlook.NameSpace nameSpace, SyncSettingsInfo syncSettingsInfo)
        {
            this.socket = socket;
            this.outlookApp = outlookApp;
            this.nameSpace = nameSpace;
            this.syncSettingsInfo = syncSettingsInfo;
            this.calenderFolder = nameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
            this.taskFolder = nameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderTasks);
            this.noteFolder = nameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderNotes);
            this.contactFolder = nameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);

            // account
            GuidDao.GetCurrentAccount(ref accountid, ref accountName);
        }

        // account
        public GoogleAccount GetGoogleAccount()
        {
            // Reads the current account again on every call, so the cached fields follow any
            // change made since construction.
            GuidDao.GetCurrentAccount(ref accountid, ref accountName);
            return new GoogleAccount(accountid, accountName);
        }

        public bool AddGoogleAccount(string email)
        {
            // accountid is overwritten before the check. After a failed add it holds the returned
            // value of zero or less, while accountName keeps the previous name.
            accountid = GuidDao.AddAccountAndRtnId(email);

            if (accountid > 0)
            {
                accountName = email;
                return true;
            }
            return false;
        }

        public string AccountName
        {
            get
            {
                return accountName;
            }
        }

        public void SetIsSameAccount(bool value)
        {
            this.isSameAccount = value;
        }

        #region implements SyncService.Domain.IDataAccessService
        /// <summary>
        /// check whether this data access support transaction
        /// </summary>
        /// <returns>true: support, false: not support</returns>
        public bool IsSupportTransaction()
        {
            // No transaction is offered through this interface. The guid store's own transaction
            // is opened and committed inside UpdateGuidDBAndGetAllGuid, and rolled back by
            // BeforeSync.
            return false;
        }

        /// <summary>
        /// begin transaction
        /// </summary>
        /// <returns></returns>
        public bool BeginTransaction()
        {
            return true;
        }

        /// <summary>
        /// commit transaction
        /// </summary>
        /// <returns></returns>
        public bool CommitTransaction()
        {
            return false;
        }

        /// <summary>
        /// Deletes the given items kind by kind and deletes the folders last, so each item's Delete
        /// runs while the folder holding it still exists. An exception from any Delete stops all
        /// the deletions after it.
        /// </summary>
        private void DeleteOutlookItems(List<Outlook.AppointmentItem> finalNeedDeleteAppointmentList, List<Outlook.TaskItem> finalNeedDeleteTaskList, List<Outlook.NoteItem> finalNeedDeleteNoteList, List<Outlook.ContactItem> finalNeedDeleteContactList, List<Outlook.MAPIFolder> finalNeedDeleteMAPIFolderList)
        {
            int i = 0;

            int count = finalNeedDeleteTaskList.Count;
            for (; i < count; i++)
            {
                Outlook.TaskItem needDeleteTask = finalNeedDeleteTaskList[i];
                needDeleteTask.Delete();
            }

            i = 0;
            count = finalNeedDeleteAppointmentList.Count;
            for (; i < count; i++)
            {
                Outlook.AppointmentItem needDeleteAppointment = finalNeedDeleteAppointmentList[i];
                needDeleteAppointment.Delete();
            }

            i = 0;
            count = finalNeedDeleteNoteList.Count;
            for (; i < count; i++)
            {
                Outlook.NoteItem needDeleteNote = finalNeedDeleteNoteList[i];
                needDeleteNote.Delete();
            }

            i = 0;
            count = finalNeedDeleteContactList.Count;
            for (; i < count; i++)
            {
                Outlook.ContactItem needDeleteContact = finalNeedDeleteContactList[i];
                needDeleteContact.Delete();
            }

            i = 0;
            count = finalNeedDeleteMAPIFolderList.Count;
            for (; i < count; i++)
            {
                Outlook.MAPIFolder needDeleteMAPIFolder = finalNeedDeleteMAPIFolderList[i];
                needDeleteMAPIFolder.Delete();
            }
        }

        /// <summary>
        /// rollback transaction
        /// </summary>
        /// <returns></returns>
        public bool RollbackTransaction()
        {
            return true;
        }

        /// <summary>
        /// Reconciles the current Outlook contents with the guid store. It returns every normal
        /// guid item followed by the deleted ones, or null when the remote side stops answering.
        /// First it reads EntryID and LastModificationTime from each enabled default folder and its
        /// direct subfolders. Then it matches them to stored guids by EntryID: matched items get
        /// fresh data, unmatched items get new guids, and stored guids left unmatched are marked
        /// deleted.
        /// </summary>
        private List<SyncItem> UpdateGuidDBAndGetAllGuid()
        {
            // Seconds between progress messages inside one loop. A phase that runs longer than
            // this sends another message and waits for OK.
            int warningTime = 100;
            // events
            List<OutlookItem> eventList = new List<OutlookItem>();
            // tasks
            List<OutlookItem> taskList = new List<OutlookItem>();
            // notes
            List<OutlookItem> noteList = new List<OutlookItem>();
            // contacts
            List<OutlookItem> contactList = new List<OutlookItem>();

            // Direct subfolders seen by the scan, matched to guid rows as folder items later.
            // Contact subfolders are scanned for items but are not collected here.
            List<object> taskSubfolderList = new List<object>();
            List<object> calendarSubfolderList = new List<object>();
            List<object> noteSubfolderList = new List<object>();

            Outlook.Table table;
            // Row cap passed to each Table.GetArray call, so at most 100000 items are read from
            // any one folder.
            int tableRowCount = 100000;
            Object[,] tableItems;

            // A kind is scanned only when it is enabled. A disabled kind leaves its list empty, so
            // none of its items is matched or created below.
            if (syncSettingsInfo.SyncCalendar)
            {
                /*****events***/
                table = calenderFolder.GetTable(null, null);
                // Dropping the default columns and adding only these two makes GetArray return a
                // rows-by-two array, with EntryID in column 0 and LastModificationTime in column
                // 1, in the order the columns were added.
                table.Columns.RemoveAll();
                table.Columns.Add("EntryID");
                table.Columns.Add("LastModificationTime");
                tableItems = table.GetArray(tableRowCount) as Object[,];
                int rows = tableItems.GetLength(0);
                for (int j = 0; j < rows; j++)
                {
                    // A row that lacks either value is skipped instead of failing; the as casts
                    // give null for anything that is not the expected type.
                    string eventEntryID = tableItems[j, 0] as string;
                    DateTime? eventLastModificationTime = tableItems[j, 1] as DateTime?;
                    if ((eventEntryID != null) && (eventLastModificationTime.HasValue))
                    {
                        // StoreID is kept with each EntryID because IsNeedSync and Delete need
                        // both to reopen the item from the right store.
                        eventList.Add(new OutlookItem(eventEntryID, calenderFolder.StoreID, eventLastModificationTime.Value));
                    }
                }

                // Only direct children of the default folder are read, so items in deeper folders
                // are never listed.
                Outlook.Folders folders = calenderFolder.Folders;
                foreach (Outlook.MAPIFolder folder in folders)
                {
                    // The folder object is kept so its EntryID can be matched to a guid row after
                    // the items are processed.
                    calendarSubfolderList.Add(folder);

                    table = folder.GetTable(null, null);
                    table.Columns.RemoveAll();
                    table.Columns.Add("EntryID");
                    table.Columns.Add("LastModificationTime");
                    tableItems = table.GetArray(tableRowCount) as Object[,];
                    rows = tableItems.GetLength(0);
                    for (int j = 0; j < rows; j++)
                    {
                        string eventEntryID = tableItems[j, 0] as string;
                        DateTime? eventLastModificationTime = tableItems[j, 1] as DateTime?;
                        if ((eventEntryID != null) && (eventLastModificationTime.HasValue))
                        {
                            eventList.Add(new OutlookItem(eventEntryID, folder.StoreID, eventLastModificationTime.Value));
                        }
                    }
                }
            }

            // Tasks use the same two-column read as events, over the task folder and its direct
            // subfolders.
            if (syncSettingsInfo.SyncTask)
            {
                /*****tasks*****/
                table = taskFolder.GetTable(null, null);
                table.Columns.RemoveAll();
                table.Columns.Add("EntryID");
                table.Columns.Add("LastModificationTime");
                tableItems = table.GetArray(tableRowCount) as Object[,];
                int rows = tableItems.GetLength(0);
                for (int j = 0; j < rows; j++)
                {
                    string taskEntryID = tableItems[j, 0] as string;
                    DateTime? taskLastModificationTime = tableItems[j, 1] as DateTime?;
                    if ((taskEntryID != null) && (taskLastModificationTime.HasValue))
                    {
                        taskList.Add(new OutlookItem(taskEntryID, taskFolder.StoreID, taskLastModificationTime.Value));
                    }
                }

                Outlook.Folders folders = taskFolder.Folders;
                foreach (Outlook.MAPIFolder folder in folders)
                {
                    taskSubfolderList.Add(folder);

                    table = folder.GetTable(null, null);
                    table.Columns.RemoveAll();
                    table.Columns.Add("EntryID");
                    table.Columns.Add("LastModificationTime");
                    tableItems = table.GetArray(tableRowCount) as Object[,];
                    rows = tableItems.GetLength(0);
                    for (int j = 0; j < rows; j++)
                    {
                        string tasgEntryID = tableItems[j, 0] as string;
                        DateTime? tasgLastModificationTime = tableItems[j, 1] as DateTime?;
                        if ((tasgEntryID != null) && (tasgLastModificationTime.HasValue))
                        {
                            taskList.Add(new OutlookItem(tasgEntryID, folder.StoreID, tasgLastModificationTime.Value));
                        }
                    }
                }
            }

            if (syncSettingsInfo.SyncNote)
            {
                /*****notes****/
                table = noteFolder.GetTable(null, null);
                table.Columns.RemoveAll();
                table.Columns.Add("EntryID");
                table.Columns.Add("LastModificationTime");
                tableItems = table.GetArray(tableRowCount) as Object[,];
                int rows = tableItems.GetLength(0);
                for (int j = 0; j < rows; j++)
                {
                    string noteEntryID = tableItems[j, 0] as string;
                    DateTime? noteLastModificationTime = tableItems[j, 1] as DateTime?;
                    if ((noteEntryID != null) && (noteLastModificationTime.HasValue))
                    {
                        noteList.Add(new OutlookItem(noteEntryID, noteFolder.StoreID, noteLastModificationTime.Value));
                    }
                }

                Outlook.Folders folders = noteFolder.Folders;
                foreach (Outlook.MAPIFolder folder in folders)
                {
                    noteSubfolderList.Add(folder);

                    table = folder.GetTable(null, null);
                    table.Columns.RemoveAll();
                    table.Columns.Add("EntryID");
                    table.Columns.Add("LastModificationTime");
                    tableItems = table.GetArray(tableRowCount) as Object[,];
                    rows = tableItems.GetLength(0);
                    for (int j = 0; j < rows; j++)
                    {
                        string noteEntryID = tableItems[j, 0] as string;
                        DateTime? noteLastModificationTime = tableItems[j, 1] as DateTime?;
                        if ((noteEntryID != null) && (noteLastModificationTime.HasValue))
                        {
                            noteList.Add(new OutlookItem(noteEntryID, folder.StoreID, noteLastModificationTime.Value));
                        }
                    }
                }
            }

            // Contacts are read the same way, but their subfolders serve only as a source of items
            // and are not tracked as folder guids.
            if (syncSettingsInfo.SyncContact)
            {
                /****contacts****/
                table = contactFolder.GetTable(null, Outlook.OlItemType.olContactItem);
                table.Columns.RemoveAll();
                table.Columns.Add("EntryID");
                table.Columns.Add("LastModificationTime");
                tableItems = table.GetArray(tableRowCount) as Object[,];
                int rows = tableItems.GetLength(0);
                for (int j = 0; j < rows; j++)
                {
                    string contactEntryID = tableItems[j, 0] as string;
                    DateTime? contactLastModificationTime = tableItems[j, 1] as DateTime?;
                    if ((contactEntryID != null) && (contactLastModificationTime.HasValue))
                    {
                        contactList.Add(new OutlookItem(contactEntryID, contactFolder.StoreID, contactLastModificationTime.Value));
                    }
                }

                Outlook.Folders folders = contactFolder.Folders;
                foreach (Outlook.MAPIFolder folder in folders)
                {
                    table = folder.GetTable(null, Outlook.OlItemType.olContactItem);
                    table.Columns.RemoveAll();
                    table.Columns.Add("EntryID");
                    table.Columns.Add("LastModificationTime");
                    tableItems = table.GetArray(tableRowCount) as Object[,];
                    rows = tableItems.GetLength(0);
                    for (int j = 0; j < rows; j++)
                    {
                        string contactEntryID = tableItems[j, 0] as string;
                        DateTime? contactLastModificationTime = tableItems[j, 1] as DateTime?;
                        if ((contactEntryID != null) && (contactLastModificationTime.HasValue))
                        {
                            contactList.Add(new OutlookItem(contactEntryID, folder.StoreID, contactLastModificationTime.Value));
                        }
                    }
                }

                // When the contact scan is enabled and finds nothing at all,
                // DeleteAllContactFromDB is called before any matching starts.
                if (contactList.Count == 0)
                {
                    GuidDao.DeleteAllContactFromDB();
                }
            }

            //move already deleted items to deleted guid table
            GuidDao.MoveDeletedItemToDeletedGuid();

            // From here on, guid inserts and deletes share one store transaction, which is
            // committed only after the deleted ones have been moved. After an early null return
            // BeforeSync rolls it back.
            GuidDao.BeginTransaction();

            // Stored guids of the enabled kinds are indexed by PrivateId, which holds the EntryID.
            // Rows with an empty PrivateId, or with a PrivateId already indexed, are left out:
            // they are neither refreshed nor marked deleted in this run, yet they stay in
            // guidItemList.
            List<SyncItem> guidItemList = GuidDao.GetAllNormalGuids(syncSettingsInfo.SyncCalendar, syncSettingsInfo.SyncTask, syncSettingsInfo.SyncNote, syncSettingsInfo.SyncContact);
            Dictionary<string, SyncItem> localOutlookItemDic = new Dictionary<string, SyncItem>();
            foreach (SyncItem tmpSynItem in guidItemList)
            {
                if (!string.IsNullOrEmpty(tmpSynItem.PrivateId))
                {
                    if (!localOutlookItemDic.ContainsKey(tmpSynItem.PrivateId))
                    {
                        localOutlookItemDic.Add(tmpSynItem.PrivateId, tmpSynItem);
                    }
                }
            }

            // Each phase opens with a progress message that must be answered with OK before any
            // guid row of that phase is written.
            if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
            {
                return null;
            }

            //events
            DateTime lastMessageSendTime = DateTime.Now;
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - event...");
            foreach (OutlookItem eventItem in eventList)
            {
                if (!string.IsNullOrEmpty(eventItem.EntryID))
                {
                    // Example: with warningTime at 100, an item reached 101 seconds after the last
                    // message sends a new one and resets the timer; items reached within 100
                    // seconds send nothing.
                    TimeSpan duration = System.DateTime.Now - lastMessageSendTime;
                    double seconds = duration.TotalSeconds;
                    if (seconds > warningTime)
                    {
                        if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
                        {
                            return null;
                        }
                        lastMessageSendTime = DateTime.Now;
                    }
                    // A match removes the entry from localOutlookItemDic. Whatever is left after
                    // all phases, folders included, is treated as gone from Outlook.
                    if (localOutlookItemDic.ContainsKey(eventItem.EntryID))
                    {
                        //guid, lastModificationTime exist, but someone modified appointmentitem info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[eventItem.EntryID];
                        tmp.LastModificationTime = eventItem.LastModificationTime;
                        // Object holds the lightweight OutlookItem record, not a live Outlook
                        // item; IsNeedSync and Delete reopen it from its ids later.
                        tmp.Object = eventItem;
                        localOutlookItemDic.Remove(eventItem.EntryID);
                    }
                    else
                    {
                        //local outlook appointment item created by human beings
                        SyncItem tmp = new SyncItem();
                        // A new local item gets a guid from GenerateGuid and a guid row inside the
                        // open transaction. It is appended to guidItemList, so the list grows
                        // while the loop runs.
                        tmp.Guid = GenerateGuid(eventItem.EntryID);
                        tmp.PrivateId = eventItem.EntryID;
                        tmp.LastModificationTime = eventItem.LastModificationTime;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_EVENT;
                        tmp.Object = eventItem;

                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type);

                        guidItemList.Add(tmp);
                    }
                }
            }

            if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
            {
                return null;
            }

            //tasks
            lastMessageSendTime = DateTime.Now;
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - task...");
            // Task items go through the same heartbeat, matching and guid creation as events; only
            // the type constant differs.
            foreach (OutlookItem taskItem in taskList)
            {
                if (!string.IsNullOrEmpty(taskItem.EntryID))
                {
                    TimeSpan duration = System.DateTime.Now - lastMessageSendTime;
                    double seconds = duration.TotalSeconds;
                    if (seconds > warningTime)
                    {
                        if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
                        {
                            return null;
                        }
                        lastMessageSendTime = DateTime.Now;
                    }
                    if (localOutlookItemDic.ContainsKey(taskItem.EntryID))
                    {
                        //guid, lastModificationTime exist, but someone modified task info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[taskItem.EntryID];
                        tmp.LastModificationTime = taskItem.LastModificationTime;
                        tmp.Object = taskItem;
                        localOutlookItemDic.Remove(taskItem.EntryID);
                    }
                    else
                    {
                        //local outlook task item created by human beings
                        SyncItem tmp = new SyncItem();
                        tmp.Guid = GenerateGuid(taskItem.EntryID);
                        tmp.PrivateId = taskItem.EntryID;
                        tmp.LastModificationTime = taskItem.LastModificationTime;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_TASK;
                        tmp.Object = taskItem;

                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type);

                        guidItemList.Add(tmp);
                    }
                }
            }

            if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
            {
                return null;
            }

            //notes
            lastMessageSendTime = DateTime.Now;
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - note...");
            // Notes, and contacts after them, repeat the same steps. The order of the kinds fixes
            // the order in which new items appear at the end of guidItemList.
            foreach (OutlookItem noteItem in noteList)
            {
                if (!string.IsNullOrEmpty(noteItem.EntryID))
                {
                    TimeSpan duration = System.DateTime.Now - lastMessageSendTime;
                    double seconds = duration.TotalSeconds;
                    if (seconds > warningTime)
                    {
                        if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
                        {
                            return null;
                        }
                        lastMessageSendTime = DateTime.Now;
                    }
                    if (localOutlookItemDic.ContainsKey(noteItem.EntryID))
                    {
                        //guid, lastModificationTime exist, but someone modified note info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[noteItem.EntryID];
                        tmp.LastModificationTime = noteItem.LastModificationTime;
                        tmp.Object = noteItem;
                        localOutlookItemDic.Remove(noteItem.EntryID);
                    }
                    else
                    {
                        //local outlook note item created by human beings
                        SyncItem tmp = new SyncItem();
                        tmp.Guid = GenerateGuid(noteItem.EntryID);
                        tmp.PrivateId = noteItem.EntryID;
                        tmp.LastModificationTime = noteItem.LastModificationTime;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_NOTE;
                        tmp.Object = noteItem;

                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type);

                        guidItemList.Add(tmp);
                    }
                }
            }

            if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
            {
                return null;
            }

            //contacts
            lastMessageSendTime = DateTime.Now;
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - contact...");
            foreach (OutlookItem contactItem in contactList)
            {
                if (!string.IsNullOrEmpty(contactItem.EntryID))
                {
                    TimeSpan duration = System.DateTime.Now - lastMessageSendTime;
                    double seconds = duration.TotalSeconds;
                    if (seconds > warningTime)
                    {
                        if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
                        {
                            return null;
                        }
                        lastMessageSendTime = DateTime.Now;
                    }
                    if (localOutlookItemDic.ContainsKey(contactItem.EntryID))
                    {
                        //guid, lastModificationTime exist, but someone modified contact info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[contactItem.EntryID];
                        tmp.LastModificationTime = contactItem.LastModificationTime;
                        tmp.Object = contactItem;
                        localOutlookItemDic.Remove(contactItem.EntryID);
                    }
                    else
                    {
                        //local new outlook contact item created by human beings
                        SyncItem tmp = new SyncItem();
                        tmp.Guid = GenerateGuid(contactItem.EntryID);
                        tmp.PrivateId = contactItem.EntryID;
                        tmp.LastModificationTime = contactItem.LastModificationTime;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_CONTACT;
                        tmp.Object = contactItem;

                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type);

                        guidItemList.Add(tmp);
                    }
                }
            }

            if (!SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true))
            {
                return null;
            }
            //task subfolders
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - task subfolder...");
            // Matched folder guids are taken out of guidItemList, so folders never reach
            // GetNextItem. They live only in the subfolder dictionaries, which are used to place
            // items.
            foreach (object folderItem in taskSubfolderList)
            {
                Outlook.MAPIFolder folder = folderItem as Outlook.MAPIFolder;
                if (folder != null)
                {
                    if (localOutlookItemDic.ContainsKey(folder.EntryID))
                    {
                        //guid exists, but someone modified folder info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[folder.EntryID];
                        tmp.Object = folder;
                        localOutlookItemDic.Remove(folder.EntryID);
                        guidItemList.Remove(tmp);
                        // Checked before adding because Dictionary.Add throws when the key already
                        // exists.
                        if (!taskSubfolderDic.ContainsKey(tmp.Guid))
                        {
                            taskSubfolderDic.Add(tmp.Guid, tmp);
                        }
                    }
                    else
                    {
                        //local outlook task folder created by human beings
                        SyncItem tmp = new SyncItem();
                        // A new folder gets a guid row whose id is read back into GuidId, but the
                        // folder is not added to guidItemList.
                        tmp.Guid = GenerateGuid(folder.EntryID);
                        tmp.PrivateId = folder.EntryID;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_PROJECT;
                        tmp.Object = folder;

                        int id = 0;
                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type, ref id);
                        tmp.GuidId = id;
                        if (!taskSubfolderDic.ContainsKey(tmp.Guid))
                        {
                            taskSubfolderDic.Add(tmp.Guid, tmp);
                        }
                    }
                }
            }

            //calendar subfolders
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - calendar subfolder...");
            // Calendar subfolders, and note subfolders after them, are handled exactly like task
            // subfolders, each with its own type constant and dictionary.
            foreach (object folderItem in calendarSubfolderList)
            {
                Outlook.MAPIFolder folder = folderItem as Outlook.MAPIFolder;
                if (folder != null)
                {
                    if (localOutlookItemDic.ContainsKey(folder.EntryID))
                    {
                        //guid exists, but someone modified folder info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[folder.EntryID];
                        tmp.Object = folder;
                        localOutlookItemDic.Remove(folder.EntryID);
                        guidItemList.Remove(tmp);
                        if (!calendarSubfolderDic.ContainsKey(tmp.Guid))
                        {
                            calendarSubfolderDic.Add(tmp.Guid, tmp);
                        }
                    }
                    else
                    {
                        //local outlook calendar folder created by human beings
                        SyncItem tmp = new SyncItem();
                        tmp.Guid = GenerateGuid(folder.EntryID);
                        tmp.PrivateId = folder.EntryID;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_CALENDAR;
                        tmp.Object = folder;

                        int id = 0;
                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type, ref id);
                        tmp.GuidId = id;
                        if (!calendarSubfolderDic.ContainsKey(tmp.Guid))
                        {
                            calendarSubfolderDic.Add(tmp.Guid, tmp);
                        }
                    }
                }
            }

            //note subfolders
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data - note subfolder...");
            foreach (object folderItem in noteSubfolderList)
            {
                Outlook.MAPIFolder folder = folderItem as Outlook.MAPIFolder;
                if (folder != null)
                {
                    if (localOutlookItemDic.ContainsKey(folder.EntryID))
                    {
                        //guid exists, but someone modified folder info by Outlook mannually
                        SyncItem tmp = localOutlookItemDic[folder.EntryID];
                        tmp.Object = folder;
                        localOutlookItemDic.Remove(folder.EntryID);
                        guidItemList.Remove(tmp);
                        if (!noteSubfolderDic.ContainsKey(tmp.Guid))
                        {
                            noteSubfolderDic.Add(tmp.Guid, tmp);
                        }
                    }
                    else
                    {
                        //local outlook note folder created by human beings
                        SyncItem tmp = new SyncItem();
                        tmp.Guid = GenerateGuid(folder.EntryID);
                        tmp.PrivateId = folder.EntryID;
                        tmp.IsDeleted = false;
                        tmp.Type = SyncItem.SYNC_ITEM_TYPE_NOTE_FOLDER;
                        tmp.Object = folder;

                        int id = 0;
                        GuidDao.Add(tmp.Guid, tmp.PrivateId, tmp.Type, ref id);
                        tmp.GuidId = id;
                        if (!noteSubfolderDic.ContainsKey(tmp.Guid))
                        {
                            noteSubfolderDic.Add(tmp.Guid, tmp);
                        }
                    }
                }
            }

            //deleted ones
            foreach (SyncItem tmp in localOutlookItemDic.Values)
            {
                // Each guid whose EntryID was not seen in any enabled folder or tracked subfolder
                // ends up here. It is flagged deleted, its row goes through DeleteByGuid, and it
                // is taken out of the returned list.
                tmp.IsDeleted = true;
                GuidDao.DeleteByGuid(tmp.Guid);
                guidItemList.Remove(tmp);
            }

            GuidDao.MoveDeletedItemToDeletedGuid();

            GuidDao.Commit();

            // Read after the commit, so deletions made in this run are included; deleted items
            // follow all normal items in the returned list.
            List<SyncItem> deletedGuidItemList = GuidDao.GetAllDeletedGuids(syncSettingsInfo.SyncCalendar, syncSettingsInfo.SyncTask, syncSettingsInfo.SyncNote, syncSettingsInfo.SyncContact);
            guidItemList.AddRange(deletedGuidItemList);
            
            return guidItemList;
        }

        /// <summary>
        /// Builds a guid from the EntryID, an underscore and the local time to the millisecond as
        /// 17 digits; for EntryID E1 the result is E1_ followed by those digits. The same item
        /// re-registered later gets a different guid. Only two calls with the same EntryID in the
        /// same millisecond could produce the same value.
        /// </summary>
        private string GenerateGuid(string entryId)
        {
            return entryId + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// before do sync actions, need do some preparations
        /// </summary>
        /// <returns></returns>
        public bool BeforeSync()
        {
            Rallelia.Util.LogUtil.AppendLog("begin prepare local data...");

            // The scan refills these maps from scratch; without clearing, they would still hold
            // folder objects from the previous scan.
            taskSubfolderDic.Clear();
            calendarSubfolderDic.Clear();
            noteSubfolderDic.Clear();

            // A null result means the remote stopped answering. In that case syncItemDic,
            // syncItemCount and both enumerators keep the values from the previous run.
            List<SyncItem> guidItemList = this.UpdateGuidDBAndGetAllGuid();
            if (guidItemList == null)
            {
                GuidDao.Rollback();
                Rallelia.Util.LogUtil.AppendLog("remote does not response");
                return false;
            }

            // A fresh dictionary is built for each run. Add throws on a repeated Guid, and the
            // exception is swallowed, so the first item with that Guid wins and syncItemCount can
            // be lower than the list size.
            syncItemDic = new Dictionary<string, SyncItem>();
            foreach (SyncItem si in guidItemList)
            {
                try
                {
                    syncItemDic.Add(si.Guid, si);
                }
                catch (Exception e)
                {
                    string m = e.Message;
                }
            }
            syncItemCount = syncItemDic.Count;

            // GetNextItem walks the full list, duplicates included, while GetNextUnprocessedItem
            // walks only the dictionary values.
            syncItemEnumerator = guidItemList.GetEnumerator();

            unprocessedEnumerator = syncItemDic.Values.GetEnumerator();

            Rallelia.Util.LogUtil.AppendLog("end prepare local data");

            return true;
        }

        /// <summary>
        /// after do sync actions, need do some clean jobs
        /// </summary>
        /// <returns></returns>
        public bool AfterSync()
        {
            // Runs the same deleted-guid move as the scan, this time after the Delete calls of the
            // run have removed their rows, and returns its result.
            return GuidDao.MoveDeletedItemToDeletedGuid();
        }

        /// <summary>
        /// get the count need to sync
        /// </summary>
        /// <returns></returns>
        public int GetNeedSyncCount()
        {
            return syncItemCount;
        }

        /// <summary>
        /// get need sync item
        /// </summary>
        /// <returns></returns>
        public SyncItem GetNextItem()
        {
            // Returns each scanned item once, in list order, and null after the last; only another
            // BeforeSync starts the walk again.
            if (syncItemEnumerator.MoveNext())
            {
                return syncItemEnumerator.Current;
            }

            return null;
        }

        /// <summary>
        /// get item by guid
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public SyncItem GetItemByGuidOrGoogle(string guid, string googleId)
        {
            // Claims a local item for a remote one: first by guid, then by scanning for an equal
            // GoogleId. The claimed item leaves syncItemDic, so GetNextUnprocessedItem will not
            // offer it, and the unprocessed walk restarts from the first remaining value. Null
            // means no local counterpart.
            if (syncItemDic.ContainsKey(guid))
            {
                SyncItem syncItem = syncItemDic[guid];
                syncItemDic.Remove(guid);
                // Removing invalidates the old enumerator, so a new one is taken; this also puts
                // the unprocessed walk back at the beginning.
                unprocessedEnumerator = syncItemDic.Values.GetEnumerator();
                return syncItem;
            }
            else if (!string.IsNullOrEmpty(googleId))
            {
                // The loop returns right after Remove, so the changed dictionary is never
                // enumerated again; an empty googleId skips this search entirely.
                foreach (SyncItem syncItem in syncItemDic.Values)
                {
                    if (googleId.Equals(syncItem.GoogleId))
                    {
                        syncItemDic.Remove(syncItem.Guid);
                        unprocessedEnumerator = syncItemDic.Values.GetEnumerator();
                        return syncItem;
                    }
                }
            }

            return null;
        }

        public SyncItem GetNextUnprocessedItem()
        {
            // Yields values not yet claimed. It is meant to run after matching, since any
            // GetItemByGuidOrGoogle call in between restarts it from the first value.
            if (unprocessedEnumerator.MoveNext())
            {
                return unprocessedEnumerator.Current;
            }

            return null;
        }

        /// <summary>
        /// judge whether the item is need sync 
        /// </summary>
        /// <param name="syncItem"></param>
        /// <returns></returns>
        public bool IsNeedSync(SyncItem syncItem)
        {
            // Replaces the stored OutlookItem record with the live item through GetItemFromID. If
            // Object is not an OutlookItem, or the item can no longer be opened, the exception is
            // logged and the item counts as not needing sync.
            try
            {
                OutlookItem outlookItem = syncItem.Object as OutlookItem;
                syncItem.Object = nameSpace.GetItemFromID(outlookItem.EntryID, outlookItem.StoreID);
            }
            catch (Exception e)
            {
                Rallelia.Util.LogUtil.AppendLog("error:IsNeedSync - GetItemFromID.");
                return false;
            }

            // Kinds without a date or state rule, such as folders, always count as needing sync.
            switch (syncItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    return IsNeedSyncCalendar(syncItem);
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    return IsNeedSyncTask(syncItem);
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    return IsNeedSyncNote(syncItem);
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    return IsNeedSyncContact(syncItem);
                default:
                    return true;
            }
        }

        private bool IsNeedSyncCalendar(SyncItem syncItem)
        {
            // An object of another Outlook type stored under the event type is skipped.
            Outlook.AppointmentItem outlookAppointmentItem = syncItem.Object as Outlook.AppointmentItem;
            if (outlookAppointmentItem == null)
            {
                return false;
            }

            // A recurring series is judged by its pattern end date and a single appointment by
            // End; a series with no end is always kept. CompareTo returning 0 counts as a pass, so
            // an item ending exactly at SyncCalendarFromDate is synced and one ending a minute
            // earlier is not.
            if (outlookAppointmentItem.IsRecurring)
            {
                if (outlookAppointmentItem.GetRecurrencePattern().NoEndDate)
                {
                    return true;
                }

                DateTime appointmentEndDate = outlookAppointmentItem.GetRecurrencePattern().PatternEndDate;
                if (appointmentEndDate.CompareTo(syncSettingsInfo.SyncCalendarFromDate) >= 0)
                {
                    return true;
                }

                return false;
            }
            else
            {
                DateTime appointmentEndDate = outlookAppointmentItem.End;
                if (appointmentEndDate.CompareTo(syncSettingsInfo.SyncCalendarFromDate) >= 0)
                {
                    return true;
                }

                return false;
            }
        }

        private bool IsNeedSyncTask(SyncItem syncItem)
        {
            Outlook.TaskItem outlookTaskItem = syncItem.Object as Outlook.TaskItem;
            if (outlookTaskItem == null)
            {
                return false;
            }

            // With SyncCompletedTask off, completed tasks are dropped before any date test.
            if (outlookTaskItem.Complete)
            {
                //if not need sync completed items
                if (!syncSettingsInfo.SyncCompletedTask)
                {
                    return false;
                }
            }

            if (outlookTaskItem.IsRecurring)
            {
                if (outlookTaskItem.GetRecurrencePattern().NoEndDate)
                {
                    return true;
                }

                DateTime taskEndDate = outlookTaskItem.GetRecurrencePattern().PatternEndDate;
                if (taskEndDate.CompareTo(syncSettingsInfo.SyncTaskFromDate) >= 0)
                {
                    return true;
                }

                return false;
            }
            else
            {
                DateTime taskEndDate = outlookTaskItem.DueDate;
                // A task without a due date carries the NoDate value and is always kept. Otherwise
                // its due date is compared with SyncTaskFromDate the same way events are compared.
                if (DateTimeUtil.IsNoDate(taskEndDate))
                {
                    return true;
                }

                if (taskEndDate.CompareTo(syncSettingsInfo.SyncTaskFromDate) >= 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Notes, and contacts below, have no filter beyond being of the right Outlook type.
        /// </summary>
        private bool IsNeedSyncNote(SyncItem syncItem)
        {
            Outlook.NoteItem outlookNoteItem = syncItem.Object as Outlook.NoteItem;
            if (outlookNoteItem == null)
            {
                return false;
            }

            return true;
        }

        private bool IsNeedSyncContact(SyncItem syncItem)
        {
            Outlook.ContactItem outlookContactItem = syncItem.Object as Outlook.ContactItem;
            if (outlookContactItem == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// add sync item (local data and guids table)
        /// </summary>
        /// <param name="remoteItem"></param>
        /// <returns></returns>
        public bool AddByItem(SyncItem remoteItem)
        {
            // Creates the Outlook item for a remote item that has no local counterpart and records
            // its guid. Remote deletions and items without an Object are rejected with false.
            bool result = false;
            if (remoteItem.IsDeleted)
            {
                //remote item appears in google, also be deleted  
                return false;
            }
            if (remoteItem.Object == null)
            {
                return false;
            }

            SyncItem newItem = new SyncItem();
            // The guid is copied from the remote item, so both sides share the same key.
            newItem.Guid = remoteItem.Guid;
            newItem.LastModificationTime = remoteItem.LastModificationTime;
            newItem.IsDeleted = remoteItem.IsDeleted;
            newItem.Type = remoteItem.Type;
            int newGuidId = 0;

            switch (newItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    // With one-way sync from Outlook outward, nothing is created or recorded and
                    // the method returns true; the other kinds below follow the same rule.
                    if (syncSettingsInfo.SyncCalendarOneWay && syncSettingsInfo.SyncCalendarFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.AppointmentItem appointmentItem = outlookApp.CreateItem(Outlook.OlItemType.olAppointmentItem) as Outlook.AppointmentItem;
                    // The reminder is switched off and the item is saved while still empty so it
                    // gets an EntryID. The guid row needs that EntryID before the content is
                    // written.
                    appointmentItem.ReminderSet = false;
                    appointmentItem.Save();
                    newItem.PrivateId = appointmentItem.EntryID;
                    newItem.Object = appointmentItem;
                    // When the store returns an id, GuidId becomes non-zero, which keeps the
                    // generic guid insert at the end of the method from running for this item.
                    GuidDao.Add(newItem.Guid, newItem.PrivateId, newItem.Type, ref newGuidId);
                    newItem.GuidId = newGuidId;

                    // The remote Task is written over the blank appointment. That write may move
                    // the item and, if its EntryID changes, update PrivateId and the guid row.
                    result = WriteNewItemToOldItem(remoteItem, newItem);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    if (syncSettingsInfo.SyncTaskOneWay && syncSettingsInfo.SyncTaskFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.TaskItem taskItem = (Outlook.TaskItem)outlookApp.CreateItem(Outlook.OlItemType.olTaskItem);
                    taskItem.ReminderSet = false;
                    taskItem.Save();
                    newItem.PrivateId = taskItem.EntryID;
                    newItem.Object = taskItem;
                    GuidDao.Add(newItem.Guid, newItem.PrivateId, newItem.Type, ref newGuidId);
                    newItem.GuidId = newGuidId;

                    result = WriteNewItemToOldItem(remoteItem, newItem);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    if (syncSettingsInfo.SyncNoteOneWay && syncSettingsInfo.SyncNoteFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.NoteItem noteItem = (Outlook.NoteItem)outlookApp.CreateItem(Outlook.OlItemType.olNoteItem);
                    // AddNoteItemByNote fills, places and saves the note. It takes the item by ref
                    // because Move returns a different item object, and the EntryID is read from
                    // that object afterwards.
                    Note note = remoteItem.Object as Note;
                    if (note == null)
                    {
                        return false;
                    }

                    result = AddNoteItemByNote(ref noteItem, note);
                    if (result)
                    {
                        newItem.PrivateId = noteItem.EntryID;
                        newItem.Object = noteItem;
                    }
                    break;
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    if (syncSettingsInfo.SyncContactOneWay && syncSettingsInfo.SyncContactFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.ContactItem contactItem = (Outlook.ContactItem)outlookApp.CreateItem(Outlook.OlItemType.olContactItem);
                    // EntryID is read right after the first save and before the write.
                    // WriteNewItemToOldItem releases this COM object and sets PrivateId to the PC
                    // id for contacts, so PrivateId is restored to the EntryID afterwards.
                    contactItem.Save();
                    string outlookId = contactItem.EntryID;
                    newItem.Object = contactItem;
                    result = WriteNewItemToOldItem(remoteItem, newItem);
                    newItem.PrivateId = outlookId;
                    break;
                default:
                    return false;
            }

            if (result && newItem.GuidId == 0)
            {
                // Calendar items and tasks already have their guid row. For the others it is
                // written only after the client item was written successfully.
                result = GuidDao.Add(newItem.Guid, newItem.PrivateId, newItem.Type);
            }

            return result;
        }

        /// <summary>
        /// Sets the body, then either saves the note in the default folder or moves it into the
        /// subfolder of the note's folder, creating that subfolder when needed. The Outlook
        /// modification time is then copied into the note and saved through SaveUpdateTime, whose
        /// result is returned. Any exception while placing the note gives false.
        /// </summary>
        private bool AddNoteItemByNote(ref Outlook.NoteItem noteItem, Note note)
        {
            bool result = false;
            noteItem.Body = note.Description;

            if (!note.NoteFolder.IsDefault)
            {
                try
                {
                    SyncItem outlookSubFolder = AddNoteFolderByNoteItem(note.NoteFolder.Guid, note.NoteFolder.Name);
                    if (outlookSubFolder != null)
                    {
                        Outlook.MAPIFolder subFolder = (Outlook.MAPIFolder)outlookSubFolder.Object;
                        // Move returns the item in its new folder; the old reference is replaced
                        // so the caller reads the moved item's EntryID.
                        if (!((Outlook.MAPIFolder)noteItem.Parent).EntryID.Equals(subFolder.EntryID))
                        {
                            object saveNoteItem = noteItem.Move(subFolder);
                            noteItem = saveNoteItem as Outlook.NoteItem;
                            if (noteItem == null)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        ((Outlook._NoteItem)noteItem).Save();
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                ((Outlook._NoteItem)noteItem).Save();
            }

            // Read after saving or moving, so the time belongs to the stored Outlook item.
            note.UpdateTime = noteItem.LastModificationTime;
            result = note.SaveUpdateTime();

            return result;
        }

        /// <summary>
        /// delete sync item
        /// </summary>
        /// <param name="syncItem"></param>
        /// <returns></returns>
        public bool Delete(SyncItem syncItem)
        {
            // Reopens the live item from its stored EntryID and StoreID, deletes it in Outlook,
            // releases the COM object, then removes the guid row and returns the store's result. A
            // failed lookup or a wrong item type returns false and leaves the guid row alone.
            if ((syncItem == null) || (syncItem.Object == null))
            {
                return false;
            }

            try
            {
                OutlookItem outlookItem = syncItem.Object as OutlookItem;
                syncItem.Object = nameSpace.GetItemFromID(outlookItem.EntryID, outlookItem.StoreID);
            }
            catch (Exception e)
            {
                Rallelia.Util.LogUtil.AppendLog("error:Delete - GetItemFromID.");
                return false;
            }

            switch (syncItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    // One-way sync from Outlook outward leaves both the Outlook item and its guid
                    // row in place and reports true.
                    if (syncSettingsInfo.SyncCalendarOneWay && syncSettingsInfo.SyncCalendarFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.AppointmentItem appointmentItem = syncItem.Object as Outlook.AppointmentItem;
                    if (appointmentItem == null)
                    {
                        return false;
                    }

                    appointmentItem.Delete();
                    break;
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    if (syncSettingsInfo.SyncTaskOneWay && syncSettingsInfo.SyncTaskFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.TaskItem taskItem = syncItem.Object as Outlook.TaskItem;
                    if (taskItem == null)
                    {
                        return false;
                    }

                    taskItem.Delete();
                    break;
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    if (syncSettingsInfo.SyncNoteOneWay && syncSettingsInfo.SyncNoteFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.NoteItem noteItem = syncItem.Object as Outlook.NoteItem;
                    if (noteItem == null)
                    {
                        return false;
                    }

                    noteItem.Delete();
                    break;
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    if (syncSettingsInfo.SyncContactOneWay && syncSettingsInfo.SyncContactFromOutlookToOther)
                    {
                        return true;
                    }

                    Outlook.ContactItem contactItem = syncItem.Object as Outlook.ContactItem;
                    if (contactItem == null)
                    {
                        return false;
                    }

                    contactItem.Delete();
                    break;
                default:
                    return false;
            }

            // Released before the guid delete; only the Guid string is used afterwards, so the
            // released object is not touched again.
            ReleaseObjectOfSyncItem(syncItem);
            return GuidDao.DeleteByGuid(syncItem.Guid);
        }

        /// <summary>
        /// Removes only the guid record; no Outlook item is opened or deleted.
        /// </summary>
        public bool DeletePermanently(SyncItem syncItem)
        {
            if (syncItem == null)
            {
                return false;
            }
            return GuidDao.DeletePermanentlyByGuid(syncItem.Guid);
        }

        /// <summary>
        /// Copies the remote object in newItem onto the live Outlook item in oldItem, by kind: a
        /// Task onto an appointment or a task, a Note onto a note, a Contact onto a contact. Events
        /// and tasks whose EntryID changed during the write get their guid row and PrivateId
        /// updated. At the end the Outlook object held by oldItem is released, so oldItem.Object
        /// must not be used after this returns.
        /// </summary>
        public bool WriteNewItemToOldItem(SyncItem newItem, SyncItem oldItem)
        {
            if (newItem.Object == null)
            {
                return false;
            }
            bool result = false;
            DateTime? validDate = null;
            switch (newItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    // Events also arrive as Task objects. validDate keeps the remote update time
                    // for the link row written below.
                    Task task = newItem.Object as Task;
                    if (task == null)
                    {
                        return false;
                    }
                    validDate = task.UpdateTime;
                    Outlook.AppointmentItem appointmentItem = (Outlook.AppointmentItem)oldItem.Object;
                    // EntryID is captured before the write because a move into another folder may
                    // return an item with a different EntryID.
                    string tempAppointmentItemEntryId = appointmentItem.EntryID;
                    result = WriteTaskToAppointmentItem(task, ref appointmentItem);
                    if (!tempAppointmentItemEntryId.Equals(appointmentItem.EntryID))
                    {
                        GuidDao.UpdateEntryIDByGuid(appointmentItem.EntryID, oldItem.Guid);
                        oldItem.PrivateId = appointmentItem.EntryID;
                    }
                    break;
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    Task remoteTask = newItem.Object as Task;
                    if (remoteTask == null)
                    {
                        return false;
                    }
                    validDate = remoteTask.UpdateTime;
                    Outlook.TaskItem localTask = (Outlook.TaskItem)oldItem.Object;
                    string tempTaskItemEntryId = localTask.EntryID;
                    result = WriteTaskToTaskItem(remoteTask, ref localTask);
                    if (!tempTaskItemEntryId.Equals(localTask.EntryID))
                    {
                        GuidDao.UpdateEntryIDByGuid(localTask.EntryID, oldItem.Guid);
                        oldItem.PrivateId = localTask.EntryID;
                    }
                    break;
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    Note remoteNote = newItem.Object as Note;
                    if (remoteNote == null)
                    {
                        return false;
                    }
                    validDate = remoteNote.UpdateTime;
                    Outlook.NoteItem localNote = (Outlook.NoteItem)oldItem.Object;
                    result = WriteNoteToNoteItem(remoteNote, localNote);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    Contact remoteContact = newItem.Object as Contact;
                    if (remoteContact == null)
                    {
                        return false;
                    }
                    Outlook.ContactItem localContact = (Outlook.ContactItem)oldItem.Object;
                    // On success the remote version becomes the local version and the contact's
                    // Outlook modification time is recorded. PrivateId is set to the PC id for
                    // SaveVersionAndUpdateTime, which is why AddByItem restores it afterwards.
                    if (WriteContactToContactItem(remoteContact, localContact))
                    {
                        oldItem.LocalVersion = newItem.RemoteVersion;
                        oldItem.RemoteUpdateTime = localContact.LastModificationTime;
                        oldItem.PrivateId = syncSettingsInfo.PCId;
                        result = ContactSync.SaveVersionAndUpdateTime(oldItem);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            if (result)
            {
                // A GoogleId link row is added only for events and tasks, only when the remote
                // item has a GoogleId the local one lacks, and only when both sides use the same
                // account. validDate is always set for these two kinds, so Value cannot throw
                // here.
                if (newItem.Type == SyncItem.SYNC_ITEM_TYPE_EVENT || newItem.Type == SyncItem.SYNC_ITEM_TYPE_TASK)
                {
                    if ((!string.IsNullOrEmpty(newItem.GoogleId))
                        && string.IsNullOrEmpty(oldItem.GoogleId)
                        && isSameAccount)
                    {
                        result = GuidDao.Add(accountid, oldItem.GuidId, newItem.GoogleId, oldItem.LastModificationTime, validDate.Value);
                    }
                }
            }
            ReleaseObjectOfSyncItem(oldItem);
            return true;
        }

        /// <summary>
        /// Finds or creates the Outlook task subfolder for a task list. An empty list id gives
        /// null, and a tracked folder matching the guid or GoogleId is reused. Otherwise a new
        /// folder is created, given a guid row and tracked. Null is also returned when the guid row
        /// could not be added.
        /// </summary>
        private SyncItem AddTaskFolderByTaskItem(string taskListId, string googleId, string folderName)
        {
            SyncItem returnSyncitem = null;
            if (string.IsNullOrEmpty(taskListId))
            {
                return returnSyncitem;
            }
            try
            {
                // Lookup errors are ignored, so a failed search falls through to creating a
                // folder.
                returnSyncitem = GetFolder(SyncItem.SYNC_ITEM_TYPE_PROJECT, googleId, taskListId);
            }
            catch { }

            bool bAddSucceed = true; // add folder

            if (returnSyncitem == null)
            {
                // Names are made unique only against tracked subfolders, by appending (1) until
                // free: Work becomes Work(1), then Work(1)(1) if that name is also taken.
                bAddSucceed = false;

                // change folder name if existed
                while (ExistSubfolder(SyncItem.SYNC_ITEM_TYPE_PROJECT, folderName)) folderName += "(1)";

                // create a new listfolder
                Outlook.MAPIFolder newListFolder = taskFolder.Folders.Add(folderName, Outlook.OlDefaultFolders.olFolderTasks);
                if (newListFolder != null)
                {
                    returnSyncitem = new SyncItem();
                    returnSyncitem.Guid = taskListId;
                    returnSyncitem.GoogleId = googleId;
                    returnSyncitem.PrivateId = newListFolder.EntryID;
                    returnSyncitem.Object = newListFolder;
                    // AddGuidItem returns the new row id, and only a positive id counts as
                    // success. The GoogleId link is stored with today's date in both of its time
                    // fields.
                    int id = GuidDao.AddGuidItem(returnSyncitem.Guid, returnSyncitem.PrivateId, SyncItem.SYNC_ITEM_TYPE_PROJECT);
                    if (id > 0)
                    {
                        returnSyncitem.GuidId = id;
                        if (!string.IsNullOrEmpty(googleId))
                        {
                            GuidDao.Add(accountid, id, returnSyncitem.GoogleId, DateTime.Today, DateTime.Today);
                        }
                        // Tracking the new folder lets later tasks of the same list find it
                        // through GetFolder instead of creating another one.
                        taskSubfolderDic.Add(returnSyncitem.Guid, returnSyncitem);
                        bAddSucceed = true;
                    }
                }
            }

            if (!bAddSucceed)
            {
                return null;
            }
            return returnSyncitem;
        }

        /// <summary>
        /// Same find-or-create steps for calendar subfolders, matched by calendar guid or GoogleId.
        /// </summary>
        private SyncItem AddCalendarByCalendarItem(string calendarListId, string googleId, string calendarName)
        {
            SyncItem returnSyncitem = null;
            if (string.IsNullOrEmpty(calendarListId))
            {
                return returnSyncitem;
            }
            try
            {
                returnSyncitem = GetFolder(SyncItem.SYNC_ITEM_TYPE_CALENDAR, googleId, calendarListId);
            }
            catch { }

            bool bAddSucceed = true; // add folder

            if (returnSyncitem == null)
            {
                bAddSucceed = false;

                // change folder name if existed
                while (ExistSubfolder(SyncItem.SYNC_ITEM_TYPE_CALENDAR, calendarName)) calendarName += "(1)";

                // create a new listfolder
                Outlook.MAPIFolder newListFolder = calenderFolder.Folders.Add(calendarName, Outlook.OlDefaultFolders.olFolderCalendar);
                if (newListFolder != null)
                {
                    returnSyncitem = new SyncItem();
                    returnSyncitem.Guid = calendarListId;
                    returnSyncitem.GoogleId = googleId;
                    returnSyncitem.PrivateId = newListFolder.EntryID;
                    returnSyncitem.Object = newListFolder;
                    int id = GuidDao.AddGuidItem(returnSyncitem.Guid, returnSyncitem.PrivateId, SyncItem.SYNC_ITEM_TYPE_CALENDAR);
                    if (id > 0)
                    {
                        returnSyncitem.GuidId = id;
                        if (!string.IsNullOrEmpty(googleId))
                        {
                            GuidDao.Add(accountid, id, returnSyncitem.GoogleId, DateTime.Today, DateTime.Today);
                        }

                        calendarSubfolderDic.Add(returnSyncitem.Guid, returnSyncitem);
                        bAddSucceed = true;
                    }
                }
            }

            if (!bAddSucceed)
            {
                return null;
            }
            return returnSyncitem;
        }

        /// <summary>
        /// Same steps for note folders, matched by guid only and with no GoogleId link row.
        /// </summary>
        private SyncItem AddNoteFolderByNoteItem(string noteFolderGuid, string noteFolderName)
        {
            SyncItem returnSyncItem = null;
            if (string.IsNullOrEmpty(noteFolderGuid))
            {
                return returnSyncItem;
            }
            try
            {
                returnSyncItem = GetFolder(SyncItem.SYNC_ITEM_TYPE_NOTE_FOLDER, "", noteFolderGuid);
            }
            catch { }

            bool bAddSucceed = true; // add folder

            if (returnSyncItem == null)
            {
                bAddSucceed = false;

                // change folder name if existed
                while (ExistSubfolder(SyncItem.SYNC_ITEM_TYPE_NOTE_FOLDER, noteFolderName)) noteFolderName += "(1)";

                // create a new listfolder
                Outlook.MAPIFolder newNoteFolder = noteFolder.Folders.Add(noteFolderName, Outlook.OlDefaultFolders.olFolderNotes);
                if (newNoteFolder != null)
                {
                    returnSyncItem = new SyncItem();
                    returnSyncItem.Guid = noteFolderGuid;
                    returnSyncItem.PrivateId = newNoteFolder.EntryID;
                    returnSyncItem.Object = newNoteFolder;
                    int id = GuidDao.AddGuidItem(returnSyncItem.Guid, returnSyncItem.PrivateId, SyncItem.SYNC_ITEM_TYPE_NOTE_FOLDER);
                    if (id > 0)
                    {
                        returnSyncItem.GuidId = id;
                        noteSubfolderDic.Add(returnSyncItem.Guid, returnSyncItem);
                        bAddSucceed = true;
                    }
                }
            }

            if (!bAddSucceed)
            {
                return null;
            }
            return returnSyncItem;
        }

        /// <summary>
        /// Compares names with case-sensitive Equals against the tracked folders of the given kind;
        /// any type other than calendar or project is checked against the note folders. Outlook
        /// folders missing from these dictionaries are not seen.
        /// </summary>
        private bool ExistSubfolder(int type, string folderName)
        {
            bool result = false;

            if (type == SyncItem.SYNC_ITEM_TYPE_CALENDAR)
            {
                foreach (SyncItem syncItem in calendarSubfolderDic.Values)
                {
                    Outlook.MAPIFolder folder = (Outlook.MAPIFolder)syncItem.Object;
                    if (folder.Name.Equals(folderName))
                    {
                        result = true;
                        break;
                    }
                }
            }
            else if (type == SyncItem.SYNC_ITEM_TYPE_PROJECT)
            {
                foreach (SyncItem syncItem in taskSubfolderDic.Values)
                {
                    Outlook.MAPIFolder folder = (Outlook.MAPIFolder)syncItem.Object;
                    if (folder.Name.Equals(folderName))
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (SyncItem syncItem in noteSubfolderDic.Values)
                {
                    Outlook.MAPIFolder folder = (Outlook.MAPIFolder)syncItem.Object;
                    if (folder.Name.Equals(folderName))
                    {
                        result = true;
                        break;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Returns the first tracked folder whose guid matches. For calendar and project folders, a
        /// match on a non-empty googleId also counts; note folders match by guid only. When several
        /// folders match, the first in enumeration order is returned.
        /// </summary>
        private SyncItem GetFolder(int type, string googleId, string guid)
        {
            if (type == SyncItem.SYNC_ITEM_TYPE_CALENDAR)
            {
                foreach (SyncItem syncItem in calendarSubfolderDic.Values)
                {
                    if (syncItem.Guid.Equals(guid) || (!string.IsNullOrEmpty(googleId) && googleId.Equals(syncItem.GoogleId)))
                    {
                        return syncItem;
                    }
                }
            }
            else if (type == SyncItem.SYNC_ITEM_TYPE_PROJECT)
            {
                foreach (SyncItem syncItem in taskSubfolderDic.Values)
                {
                    if (syncItem.Guid.Equals(guid)
                        || (!string.IsNullOrEmpty(googleId) && googleId.Equals(syncItem.GoogleId)))
                    {
                        return syncItem;
                    }
                }
            }
            else
            {
                foreach (SyncItem syncItem in noteSubfolderDic.Values)
                {
                    if (syncItem.Guid.Equals(guid))
                    {
                        return syncItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes a remote Task onto an appointment: importance, subject, body, single times or a
        /// recurrence pattern, reminder and location, then saves. It then places the item in its
        /// calendar's subfolder or back in the default calendar. Finally it stores the Outlook
        /// modification time in the task through SaveUpdateTime and returns that result. The item
        /// is passed by ref because Move hands back a new item object.
        /// </summary>
        private bool WriteTaskToAppointmentItem(Task task, ref Outlook.AppointmentItem appoingmentItem)
        {
            bool result = false;

            //priority
            int priority = task.Priority;
            // Priorities 0 to 2 index priorityRef; anything else maps to normal, so priority 2
            // gives high and 7 gives normal.
            if (priority >= 0 && priority < 3)
            {
                appoingmentItem.Importance = priorityRef[task.Priority];
            }
            else
            {
                appoingmentItem.Importance = priorityRef[1];
            }

            //basic information
            appoingmentItem.Subject = task.Subject;
            // A null description is written as an empty body.
            appoingmentItem.Body = task.Description == null ? "" : task.Description;

            //recur
            if (task.Repeat <= 0)
            {
                // Clearing first turns a formerly recurring appointment into a single one before
                // the times are set.
                appoingmentItem.ClearRecurrencePattern();
                appoingmentItem.Start = task.StartTime;
                appoingmentItem.End = task.EndTime;
                appoingmentItem.AllDayEvent = (task.IsAllDay == 1);
                if (appoingmentItem.AllDayEvent)
                {
                    // An all-day duration counts whole days between the dates, ignoring times of
                    // day: an end two days after the start gives 2 × 24 × 60 = 2880 minutes.
                    TimeSpan ts = task.EndTime.Date - task.StartTime.Date;
                    int totalDays = (int)ts.TotalDays;
                    appoingmentItem.Duration = totalDays * 24 * 60;
                }
            }
            else
            {
                Outlook.RecurrencePattern recurrencePattern = appoingmentItem.GetRecurrencePattern();
                Recurrence recurrence = task.Recurrence;
                if (recurrence == null || recurrence.RecurrenceId <= 0)
                {
                    // A repeating task without a usable Recurrence returns false before the item
                    // is saved.
                    return false;
                }

                recurrencePattern.PatternStartDate = task.StartTime;
                SetRecurrencePattern(task.Repeat, recurrence, recurrencePattern);
                // Duration is set to 1 first and then overwritten by one of the two branches
                // below.
                recurrencePattern.Duration = 1;
                if (task.IsAllDay == 1)
                {
                    recurrencePattern.StartTime = task.StartTime.Date;
                    TimeSpan ts = task.EndTime.Date - task.StartTime.Date;
                    int totalDays = (int)ts.TotalDays;
                    recurrencePattern.Duration = totalDays * 24 * 60;
                }
                else
                {
                    // Timed occurrences keep their exact length: 09:00 to 10:30 gives 90 minutes.
                    TimeSpan ts = task.EndTime - task.StartTime;
                    recurrencePattern.StartTime = task.StartTime;
                    recurrencePattern.Duration = (int)ts.TotalMinutes;
                }
                // The two yearly kinds leave Interval alone; every other kind takes the task's
                // repeat interval.
                if (task.Repeat != RepeatType.RepeatTypeYearly && task.Repeat != RepeatType.RepeatTypeYearNth)
                {
                    recurrencePattern.Interval = task.RepeatInterval;
                }
                // The series ends either never, at a date, or after a number of occurrences, which
                // covers any other end type. With UseDate and no date given, the series gets no
                // end; only the date part of RepeatEndDate is used.
                if (recurrence.EndType == RecurrenceEndType.UseNoDate)
                {
                    recurrencePattern.NoEndDate = true;
                }
                else if (recurrence.EndType == RecurrenceEndType.UseDate)
                {
                    if (task.RepeatEndDate == null)
                    {
                        recurrencePattern.NoEndDate = true;
                    }
                    else
                    {
                        recurrencePattern.NoEndDate = false;
                        recurrencePattern.PatternEndDate = task.RepeatEndDate.Value.Date;
                    }
                }
                else
                {
                    recurrencePattern.Occurrences = recurrence.Occurrences;
                }
            }

            // Reminders change only when SyncReminder is on; otherwise the item keeps its current
            // reminder. The lead time is start minus remind time, so a 10:00 start with a 09:45
            // reminder gives 15 minutes.
            if (syncSettingsInfo.SyncReminder)
            {
                //remind time
                if (task.RemindTime == null)
                {
                    appoingmentItem.ReminderSet = false;
                }
                else
                {
                    TimeSpan minutesBeforeStart = task.StartTime - task.RemindTime.Value;
                    appoingmentItem.ReminderSet = true;
                    appoingmentItem.ReminderMinutesBeforeStart = (int)minutesBeforeStart.TotalMinutes;
                }
            }

            //location
            appoingmentItem.Location = task.Location;

            appoingmentItem.Save();

            // Placement runs after the save and inside a catch-all, so folder errors never fail
            // the write; a CalendarId of zero or less leaves the item where it is.
            if (task.CalendarId > 0)
            {
                try
                {
                    if (!task.Calendar.IsDefault)
                    {
                        SyncItem subFolder = AddCalendarByCalendarItem(task.Calendar.Guid, task.Calendar.GcId, task.Calendar.Name);
                        if (subFolder != null)
                        {
                            Outlook.MAPIFolder folder = (Outlook.MAPIFolder)subFolder.Object;
                            if (!((Outlook.MAPIFolder)appoingmentItem.Parent).EntryID.Equals(folder.EntryID))
                            {
                                // Move returns the moved appointment. Reassigning the ref
                                // parameter lets WriteNewItemToOldItem compare the new EntryID.
                                appoingmentItem = (Outlook.AppointmentItem)appoingmentItem.Move(folder);
                            }
                        }

                        if (!task.Calendar.IsSaveSyncTime)
                        {
                            task.Calendar.Save();
                        }
                    }
                    // 客户端的模式可能不同于服务器需要Move
                    else if (!((Outlook.MAPIFolder)appoingmentItem.Parent).EntryID.Equals(calenderFolder.EntryID))
                    {
                        appoingmentItem = (Outlook.AppointmentItem)appoingmentItem.Move(calenderFolder);
                    }
                }
                catch { }
            }

            // Read after any move, so the stored time is that of the item in its final folder.
            task.UpdateTime = appoingmentItem.LastModificationTime;
            result = task.SaveUpdateTime();

            return result;
        }

        /// <summary>
        /// Maps the repeat kind to an Outlook recurrence type and sets the fields that kind uses;
        /// an unknown kind leaves the pattern type unchanged. DayOfWeekMask is cast straight to
        /// OlDaysOfWeek, so the stored mask must use the same bit values. A zero mask leaves the
        /// pattern's current mask in place.
        /// </summary>
        private void SetRecurrencePattern(int repeat, Recurrence recurrence, Outlook.RecurrencePattern recurrencePattern)
        {
            switch (repeat)
            {
                case RepeatType.RepeatTypeDaily:
                    recurrencePattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursDaily;
                    break;
                case RepeatType.RepeatTypeWeekly:
                    {
                        recurrencePattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursWeekly;
                        if (recurrence.DayOfWeekMask != 0)
                        {
                            recurrencePattern.DayOfWeekMask = (Outlook.OlDaysOfWeek)recurrence.DayOfWeekMask;
                        }
                    }
                    break;
                case RepeatType.RepeatTypeMonthly:
                    {
                        recurrencePattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursMonthly;
                        recurrencePattern.DayOfMonth = recurrence.DayOfMonth;
                    }
                    break;
                case RepeatType.RepeatTypeYearly:
                    {
                        recurrencePattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursYearly;
                        recurrencePattern.DayOfMonth = recurrence.DayOfMonth;
                        recurrencePattern.MonthOfYear = recurrence.MonthOfYear;
                    }
                    break;
                case RepeatType.RepeatTypeMonthNth:
                    {
                        recurrencePattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursMonthNth;
                        if (recurrence.DayOfWeekMask != 0)
                        {
                            recurrencePattern.DayOfWeekMask = (Outlook.OlDaysOfWeek)recurrence.DayOfWeekMask;
                        }
                        recurrencePattern.Instance = recurrence.Instance;
                    }
                    break;
                case RepeatType.RepeatTypeYearNth:
                    {
                        recurrencePattern.RecurrenceType = Outlook.OlRecurrenceType.olRecursYearNth;
                        if (recurrence.DayOfWeekMask != 0)
                        {
                            recurrencePattern.DayOfWeekMask = (Outlook.OlDaysOfWeek)recurrence.DayOfWeekMask;
                        }
                        recurrencePattern.MonthOfYear = recurrence.MonthOfYear;
                        recurrencePattern.Instance = recurrence.Instance;
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Writes a remote Task onto an Outlook task: importance, subject, body, start and due
        /// dates chosen by time type, recurrence, completion and reminder, then saves. It places
        /// the task in its project's subfolder or back in the default task folder. Finally it
        /// stores the Outlook modification time in the task and returns SaveUpdateTime's result.
        /// </summary>
        private bool WriteTaskToTaskItem(Task task, ref Outlook.TaskItem taskItem)
        {
            bool result = false;

            //priority
            int priority = task.Priority;
            if (priority >= 0 && priority < 3)
            {
                taskItem.Importance = priorityRef[task.Priority];
            }
            else
            {
                taskItem.Importance = priorityRef[1];
            }

            //basic infomation
            taskItem.Subject = task.Subject;

            var project = task.Project;
            taskItem.Body = task.Description == null ? "" : task.Description;

            //set start time
            if (task.StartTimeType == Task.TASK_TIME_NORMAL && task.EndTimeType == Task.TASK_TIME_NORMAL)
            {
                // Dates follow the time types. When both are normal, start and due are set. When
                // only the end is normal, start gets NoDate and due keeps the end time. Any other
                // combination clears both.
                taskItem.StartDate = task.StartTime;
                taskItem.DueDate = task.EndTime;
            }
            else if (task.EndTimeType == Task.TASK_TIME_NORMAL)
            {
                taskItem.StartDate = DateTimeUtil.NoDate;
                taskItem.DueDate = task.EndTime;
            }
            else
            {
                taskItem.StartDate = DateTimeUtil.NoDate;
                taskItem.DueDate = DateTimeUtil.NoDate;
            }

            //recur
            if (task.Repeat <= 0)
            {
                taskItem.ClearRecurrencePattern();
            }
            else
            {
                Outlook.RecurrencePattern recurrencePattern = taskItem.GetRecurrencePattern();
                Recurrence recurrence = task.Recurrence;
                if (recurrence == null || recurrence.RecurrenceId <= 0)
                {
                    return false;
                }

                // The pattern start falls back to the end time when only the end is normal; when
                // neither is normal it is left as Outlook has it.
                if (task.StartTimeType == Task.TASK_TIME_NORMAL)
                {
                    recurrencePattern.PatternStartDate = task.StartTime;
                }
                else if (task.EndTimeType == Task.TASK_TIME_NORMAL)
                {
                    recurrencePattern.PatternStartDate = task.EndTime;
                }
                SetRecurrencePattern(task.Repeat, recurrence, recurrencePattern);
                recurrencePattern.Regenerate = recurrence.Regenerate;
                if (task.Repeat != RepeatType.RepeatTypeYearly && task.Repeat != RepeatType.RepeatTypeYearNth)
                {
                    recurrencePattern.Interval = task.RepeatInterval;
                }
                if (recurrence.EndType == RecurrenceEndType.UseNoDate)
                {
                    recurrencePattern.NoEndDate = true;
                }
                else if (recurrence.EndType == RecurrenceEndType.UseDate)
                {
                    // Under UseDate, a missing end date or a regenerating pattern both give
                    // NoEndDate; only a non-regenerating pattern gets the date part of
                    // RepeatEndDate.
                    if (task.RepeatEndDate == null)
                    {
                        recurrencePattern.NoEndDate = true;
                    }
                    else if (recurrence.Regenerate)
                    {
                        recurrencePattern.NoEndDate = true;
                    }
                    else
                    {
                        recurrencePattern.NoEndDate = false;
                        recurrencePattern.PatternEndDate = task.RepeatEndDate.Value.Date;
                    }
                }
                else
                {
                    recurrencePattern.Occurrences = recurrence.Occurrences;
                }
            }

            //task.status
            if (task.Status == Task.TASK_STATUS_COMPLETE)
            {
                // Complete is written only when it differs from the remote status, so an unchanged
                // task keeps its state untouched.
                if (!taskItem.Complete)
                {
                    taskItem.Complete = true;
                }
            }
            else
            {
                if (taskItem.Complete)
                {
                    taskItem.Complete = false;
                }
            }

            if (syncSettingsInfo.SyncReminder)
            {
                //remind time
                if (task.RemindTime == null)
                {
                    taskItem.ReminderSet = false;
                }
                else
                {
                    // Unlike appointments, a task reminder is an absolute time copied straight
                    // from RemindTime.
                    taskItem.ReminderSet = true;
                    taskItem.ReminderTime = task.RemindTime.Value;
                }
            }

            taskItem.Save();

            try
            {
                // Tasks of a project with a positive id go to that project's subfolder. All others
                // are moved back to the default task folder if they sit elsewhere. Errors here are
                // swallowed, so placement never fails the write.
                if ((task.Project != null) && (task.ProjectId > 0))
                {
                    SyncItem subFolder = AddTaskFolderByTaskItem(task.Project.Guid, task.Project.GcId, task.Project.Name);
                    if (subFolder != null)
                    {
                        Outlook.MAPIFolder folder = (Outlook.MAPIFolder)subFolder.Object;
                        if (!((Outlook.MAPIFolder)taskItem.Parent).EntryID.Equals(folder.EntryID))
                        {
                            taskItem = (Outlook.TaskItem)taskItem.Move(folder);
                        }
                    }

                    if (!task.Project.IsSaveSyncTime)
                    {
                        task.Project.Save();
                    }
                }
                // 客户端的模式可能不同于服务器需要Move
                else if (!((Outlook.MAPIFolder)taskItem.Parent).EntryID.Equals(taskFolder.EntryID))
                {
                    taskItem = (Outlook.TaskItem)taskItem.Move(taskFolder);
                }
            }
            catch { }

            task.UpdateTime = taskItem.LastModificationTime;
            result = task.SaveUpdateTime();

            return result;
        }

        /// <summary>
        /// Copies only the body and leaves the note in its current folder; the saved Outlook
        /// modification time is then stored back into the note.
        /// </summary>
        private bool WriteNoteToNoteItem(Note note, Outlook.NoteItem noteItem)
        {
            bool result = false;
            noteItem.Body = note.Description;
            noteItem.Save();

            note.UpdateTime = noteItem.LastModificationTime;
            result = note.SaveUpdateTime();

            return result;
        }

        /// <summary>
        /// Makes the Outlook contact mirror the remote Contact: names, phones, postal addresses,
        /// three email slots, IM, company, notes, web page, nickname, dates, relations and, when
        /// the local contact has none, a photo. The remote lists decide what stays, so local values
        /// with no remote counterpart are cleared. It saves once at the end and returns true;
        /// exceptions outside the photo step propagate to the caller.
        /// </summary>
        private bool WriteContactToContactItem(Contact contact, Outlook.ContactItem contactItem)
        {
            bool result = false;
            contactItem.Title = contact.NamePrefix;
            contactItem.FirstName = contact.GivenName;
            contactItem.LastName = contact.FamilyName;
            contactItem.MiddleName = contact.MiddleName;
            contactItem.Suffix = contact.NameSuffix;
            contactItem.YomiFirstName = contact.PhoneticGivenName;
            contactItem.YomiLastName = contact.PhoneticFamilyName;

            bool isPrimaryPhoneEmpty = true;
            bool isBusinessPhoneEmpty = true;

            // Snapshot of the local numbers taken before any change; the clearing switch below
            // uses these index positions.
            string[] localPhoneNumbers = new string[] {
                    contactItem.AssistantTelephoneNumber,   // type 19
                    contactItem.BusinessTelephoneNumber,    // type 3
                    contactItem.Business2TelephoneNumber,   // type 17
                    contactItem.BusinessFaxNumber,          // type 4
                    contactItem.CallbackTelephoneNumber,    // type 8
                    contactItem.CarTelephoneNumber,         // type 9
                    contactItem.CompanyMainTelephoneNumber, // type 10
                    contactItem.HomeTelephoneNumber,        // type 1
                    contactItem.Home2TelephoneNumber,
                    contactItem.HomeFaxNumber,              // type 5
                    contactItem.ISDNNumber,                 // type 11
                    contactItem.MobileTelephoneNumber,      // type 2
                    contactItem.OtherTelephoneNumber,       // type 7
                    contactItem.OtherFaxNumber,             // type 13
                    contactItem.PagerNumber,                // type 6
                    contactItem.PrimaryTelephoneNumber,     // type 12
                    contactItem.RadioTelephoneNumber,       // type 14
                    contactItem.TelexNumber,                // type 15
                    contactItem.TTYTDDTelephoneNumber       // type 16
            };
            for (int i = 0; contact.PhoneNumber != null && i < contact.PhoneNumber.Count; i++)
            {
                BasePaarung remotePhone = contact.PhoneNumber[i];
                // A remote number already stored in any local slot is first cleared there, so it
                // moves to its typed slot instead of appearing twice. For example, a local mobile
                // X and a remote home X end up as home X only.
                if (!string.IsNullOrEmpty(remotePhone.Content))
                {
                    //if local this phone number has been exist, clear the local value
                    int findedIndex = IsExistedPhoneNumber(localPhoneNumbers, remotePhone.Content);
                    if (findedIndex > -1)
                    {
                        switch (findedIndex)
                        {
                            case 0:
                                contactItem.AssistantTelephoneNumber = null; //case 19
                                break;
                            case 1:
                                contactItem.BusinessTelephoneNumber = null; //case 3
                                break;
                            case 2:
                                contactItem.Business2TelephoneNumber = null;//case 17
                                break;
                            case 3:
                                contactItem.BusinessFaxNumber = null; //case 4
                                break;
                            case 4:
                                contactItem.CallbackTelephoneNumber = null;//case 8
                                break;
                            case 5:
                                contactItem.CarTelephoneNumber = null;//case 9
                                break;
                            case 6:
                                contactItem.CompanyMainTelephoneNumber = null;//case 10
                                break;
                            case 7:
                                contactItem.HomeTelephoneNumber = null;//case 1
                                break;
                            case 8:
                                contactItem.Home2TelephoneNumber = null;
                                break;
                            case 9:
                                contactItem.HomeFaxNumber = null;//case 5
                                break;
                            case 10:
                                contactItem.ISDNNumber = null;//case 11
                                break;
                            case 11:
                                contactItem.MobileTelephoneNumber = null;//case 2
                                break;
                            case 12:
                                contactItem.OtherTelephoneNumber = null;//case 7
                                break;
                            case 13:
                                contactItem.OtherFaxNumber = null;//case 13
                                break;
                            case 14:
                                contactItem.PagerNumber = null;//case 6
                                break;
                            case 15:
                                contactItem.PrimaryTelephoneNumber = null;//case 12
                                break;
                            case 16:
                                contactItem.RadioTelephoneNumber = null;//case 14
                                break;
                            case 17:
                                contactItem.TelexNumber = null;//case 15
                                break;
                            case 18:
                                contactItem.TTYTDDTelephoneNumber = null;//case 16
                                break;
                            default:
                                break;
                        }
                    }

                    // Each type other than work and home writes to one fixed slot, replacing any
                    // earlier number of that type; unknown types are ignored.
                    switch (remotePhone.Type)
                    {
                        case BaseContact.Phone.TYPE_ASSISTANT:
                            contactItem.AssistantTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_CALLBACK:
                            contactItem.CallbackTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_CAR:
                            contactItem.CarTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_COMPANY_MAIN:
                            contactItem.CompanyMainTelephoneNumber = remotePhone.Content;
                            break;
                        // The first work number goes to the business slot and the next to the
                        // second business slot, unless the number is already in either slot; the
                        // flag drops once the first one is written.
                        case BaseContact.Phone.TYPE_WORK:
                            {
                                //Avoid duplicate
                                if (remotePhone.Content.Equals(contactItem.BusinessTelephoneNumber)
                                    || remotePhone.Content.Equals(contactItem.Business2TelephoneNumber))
                                {
                                    break;
                                }
                                else if (isPrimaryPhoneEmpty)
                                {
                                    contactItem.BusinessTelephoneNumber = remotePhone.Content;
                                    isPrimaryPhoneEmpty = false;
                                }
                                else
                                {
                                    contactItem.Business2TelephoneNumber = remotePhone.Content;
                                }
                            }
                            break;
                        case BaseContact.Phone.TYPE_WORK_MOBILE:
                            contactItem.Business2TelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_FAX_HOME:
                            contactItem.HomeFaxNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_FAX_WORK:
                            contactItem.BusinessFaxNumber = remotePhone.Content;
                            break;
                        // Home numbers follow the same first-then-second slot rule, tracked by the
                        // second flag.
                        case BaseContact.Phone.TYPE_HOME:
                            {
                                //Avoid duplicate
                                if (remotePhone.Content.Equals(contactItem.HomeTelephoneNumber)
                                    || remotePhone.Content.Equals(contactItem.Home2TelephoneNumber))
                                {
                                    break;
                                }
                                else if (isBusinessPhoneEmpty)
                                {
                                    contactItem.HomeTelephoneNumber = remotePhone.Content;
                                    isBusinessPhoneEmpty = false;
                                }
                                else
                                {
                                    contactItem.Home2TelephoneNumber = remotePhone.Content;
                                }
                            }
                            break;
                        case BaseContact.Phone.TYPE_MAIN:
                            contactItem.PrimaryTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_ISDN:
                            contactItem.ISDNNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_MOBILE:
                            contactItem.MobileTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_OTHER:
                            contactItem.OtherTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_OTHER_FAX:
                            contactItem.OtherFaxNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_PAGER:
                            contactItem.PagerNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_RADIO:
                            contactItem.RadioTelephoneNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_TELEX:
                            contactItem.TelexNumber = remotePhone.Content;
                            break;
                        case BaseContact.Phone.TYPE_TTY_TDD:
                            contactItem.TTYTDDTelephoneNumber = remotePhone.Content;
                            break;
                    }
                }
            }
            //Clear phone number
            string[] localPhoneNumbers1 = new string[] {
                contactItem.HomeTelephoneNumber,
                contactItem.Home2TelephoneNumber,
                contactItem.BusinessTelephoneNumber,
                contactItem.Business2TelephoneNumber,
                contactItem.AssistantTelephoneNumber,
                contactItem.CallbackTelephoneNumber,
                contactItem.CarTelephoneNumber,
                contactItem.CompanyMainTelephoneNumber,
                contactItem.HomeFaxNumber,
                contactItem.BusinessFaxNumber,
                contactItem.MobileTelephoneNumber,
                contactItem.ISDNNumber,
                contactItem.PrimaryTelephoneNumber,
                contactItem.OtherTelephoneNumber,
                contactItem.OtherFaxNumber,
                contactItem.PagerNumber,
                contactItem.RadioTelephoneNumber,
                contactItem.TelexNumber,
                contactItem.TTYTDDTelephoneNumber
            };
            // Second pass over the slots after writing: any non-empty local number missing from
            // the remote list is cleared, so numbers deleted remotely disappear locally. This
            // array lists the slots in a different order from the first one, and the switch below
            // follows this order, so the two must be kept in step separately.
            for (int i = 0; i < localPhoneNumbers1.Length; i++)
            {
                if (!string.IsNullOrEmpty(localPhoneNumbers1[i]))
                {
                    // With no remote phone list at all, every filled local number is cleared.
                    int findedIndex = contact.PhoneNumber == null ? -1 : IsExistedPhoneNumber(contact.PhoneNumber, localPhoneNumbers1[i]);
                    if (findedIndex < 0)
                    {
                        switch (i)
                        {
                            case 0:
                                contactItem.HomeTelephoneNumber = null;
                                break;
                            case 1:
                                contactItem.Home2TelephoneNumber = null;
                                break;
                            case 2:
                                contactItem.BusinessTelephoneNumber = null;
                                break;
                            case 3:
                                contactItem.Business2TelephoneNumber = null;
                                break;
                            case 4:
                                contactItem.AssistantTelephoneNumber = null;
                                break;
                            case 5:
                                contactItem.CallbackTelephoneNumber = null;
                                break;
                            case 6:
                                contactItem.CarTelephoneNumber = null;
                                break;
                            case 7:
                                contactItem.CompanyMainTelephoneNumber = null;
                                break;
                            case 8:
                                contactItem.HomeFaxNumber = null;
                                break;
                            case 9:
                                contactItem.BusinessFaxNumber = null;
                                break;
                            case 10:
                                contactItem.MobileTelephoneNumber = null;
                                break;
                            case 11:
                                contactItem.ISDNNumber = null;
                                break;
                            case 12:
                                contactItem.PrimaryTelephoneNumber = null;
                                break;
                            case 13:
                                contactItem.OtherTelephoneNumber = null;
                                break;
                            case 14:
                                contactItem.OtherFaxNumber = null;
                                break;
                            case 15:
                                contactItem.PagerNumber = null;
                                break;
                            case 16:
                                contactItem.RadioTelephoneNumber = null;
                                break;
                            case 17:
                                contactItem.TelexNumber = null;
                                break;
                            case 18:
                                contactItem.TTYTDDTelephoneNumber = null;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            //if postal address
            bool update1 = false;
            bool update2 = false;
            bool update3 = false;
            for (int i = 0; contact.PostalAddress != null && i < contact.PostalAddress.Count; i++)
            {
                BasePaarung postalAddress = contact.PostalAddress[i];
                // Appending three commas guarantees at least four parts: content a,b splits into
                // a, b and empty strings, giving street a, city b and an empty state and postal
                // code. A street that contains a comma shifts the parts after it.
                string[] address = (postalAddress.Content + ",,,").Split(",".ToCharArray());

                switch (postalAddress.Type)
                {
                    case BaseContact.StructuredPostal.TYPE_HOME:
                        {
                            update1 = true;
                            contactItem.HomeAddressStreet = address[0];
                            contactItem.HomeAddressCity = address[1];
                            contactItem.HomeAddressState = address[2];
                            contactItem.HomeAddressPostalCode = address[3];
                        }
                        break;
                    case BaseContact.StructuredPostal.TYPE_WORK:
                        {
                            update2 = true;
                            contactItem.BusinessAddressStreet = address[0];
                            contactItem.BusinessAddressCity = address[1];
                            contactItem.BusinessAddressState = address[2];
                            contactItem.BusinessAddressPostalCode = address[3];
                        }
                        break;
                    case BaseContact.StructuredPostal.TYPE_OTHER:
                        {
                            update3 = true;
                            contactItem.OtherAddressStreet = address[0];
                            contactItem.OtherAddressCity = address[1];
                            contactItem.OtherAddressState = address[2];
                            contactItem.OtherAddressPostalCode = address[3];
                        }
                        break;
                    default:
                        break;
                }
            }

            // Address groups with no remote entry of their type are cleared entirely.
            if (!update1)
            {
                contactItem.HomeAddressStreet = null;
                contactItem.HomeAddressCity = null;
                contactItem.HomeAddressState = null;
                contactItem.HomeAddressPostalCode = null;
            }
            if (!update2)
            {
                contactItem.BusinessAddressStreet = null;
                contactItem.BusinessAddressCity = null;
                contactItem.BusinessAddressState = null;
                contactItem.BusinessAddressPostalCode = null;
            }
            if (!update3)
            {
                contactItem.OtherAddressStreet = null;
                contactItem.OtherAddressCity = null;
                contactItem.OtherAddressState = null;
                contactItem.OtherAddressPostalCode = null;
            }

            // Email slots 1 to 3 are reconciled in turn. A remote entry tagged for a slot, by Type
            // or EmailN label, overwrites that slot unless the address already sits in another
            // slot, in which case the slot is cleared. A local slot with no tagged entry survives
            // only if its address appears in the remote list, and that entry is then retagged.
            // Each handled entry is removed from contact.Email, so this method changes the Contact
            // it is given.
            if (contact.Email != null)
            {
                //if email1
                BasePaarung emailAddress1 = GetEmailAddress(contact.Email, 1);
                if (emailAddress1 == null && !string.IsNullOrEmpty(contactItem.Email1Address))
                {
                    int findedIndex = IsExistedEmail(contact.Email, contactItem.Email1Address);
                    if (findedIndex < 0)
                    {
                        contactItem.Email1Address = null;
                        contactItem.Email1DisplayName = null;
                    }
                    else
                    {
                        // The found entry is relabelled for this slot and passed to DoUpdateEmail,
                        // unless its Type is already EMAIL or its label already names this slot.
                        if (contact.Email[findedIndex].Type != BasePaarung.EMAIL && !"Email1".Equals(contact.Email[findedIndex].Label)) //to avoid pollute other email fields
                        {
                            contact.Email[findedIndex].Type = BasePaarung.EMAIL;
                            contact.Email[findedIndex].Label = "Email1";
                            Contact.DoUpdateEmail(contact.Email[findedIndex]);
                        }
                        contact.Email.RemoveAt(findedIndex); // to avoid add the email later
                    }
                }
                else if (emailAddress1 != null && !string.IsNullOrEmpty(emailAddress1.Content))
                {
                    contact.Email.Remove(emailAddress1);
                    //at least one is new ones
                    if (!emailAddress1.Content.Equals(contactItem.Email2Address)
                        && !emailAddress1.Content.Equals(contactItem.Email3Address))
                    {
                        contactItem.Email1Address = emailAddress1.Content;
                    }
                    else
                    {//人为在本地修改
                        contactItem.Email1Address = null;
                        contactItem.Email1DisplayName = null;
                    }
                }

                //if email2
                BasePaarung emailAddress2 = GetEmailAddress(contact.Email, 2);
                if (emailAddress2 == null && !string.IsNullOrEmpty(contactItem.Email2Address))
                {//delete
                    int findedIndex = IsExistedEmail(contact.Email, contactItem.Email2Address);
                    if (findedIndex < 0)
                    {
                        contactItem.Email2Address = null;
                        contactItem.Email2DisplayName = null;
                    }
                    else
                    {
                        if (contact.Email[findedIndex].Type != BasePaarung.EMAIL && !"Email2".Equals(contact.Email[findedIndex].Label)) //to avoid pollute other email fields
                        {
                            contact.Email[findedIndex].Type = BasePaarung.EMAIL;
                            contact.Email[findedIndex].Label = "Email2";
                            Contact.DoUpdateEmail(contact.Email[findedIndex]);
                        }
                        contact.Email.RemoveAt(findedIndex); // to avoid add the email later;
                    }
                }
                if (emailAddress2 != null && !string.IsNullOrEmpty(emailAddress2.Content))
                {//update
                    contact.Email.Remove(emailAddress2);
                    if (!emailAddress2.Content.Equals(contactItem.Email1Address)
                        && !emailAddress2.Content.Equals(contactItem.Email3Address))
                    {
                        contactItem.Email2Address = emailAddress2.Content;
                    }
                    else
                    {
                        contactItem.Email2Address = null;
                        contactItem.Email2DisplayName = null;
                    }
                }

                //if email3
                BasePaarung emailAddress3 = GetEmailAddress(contact.Email, 3);
                if (emailAddress3 == null && !string.IsNullOrEmpty(contactItem.Email3Address))
                {
                    int findedIndex = IsExistedEmail(contact.Email, contactItem.Email3Address);
                    if (findedIndex < 0)
                    {
                        contactItem.Email3Address = null;
                        contactItem.Email3DisplayName = null;
                    }
                    else
                    {
                        if (contact.Email[findedIndex].Type != BasePaarung.EMAIL && !"Email3".Equals(contact.Email[findedIndex].Label)) //to avoid pollute other email fields
                        {
                            contact.Email[findedIndex].Type = BasePaarung.EMAIL;
                            contact.Email[findedIndex].Label = "Email3";
                            Contact.DoUpdateEmail(contact.Email[findedIndex]);
                        }
                        contact.Email.RemoveAt(findedIndex); // to avoid add the email later
                    }
                }
                if (emailAddress3 != null && !string.IsNullOrEmpty(emailAddress3.Content))
                {
                    contact.Email.Remove(emailAddress3);
                    if (!emailAddress3.Content.Equals(contactItem.Email1Address)
                        && !emailAddress3.Content.Equals(contactItem.Email2Address))
                    {
                        contactItem.Email3Address = emailAddress3.Content;
                    }
                    else
                    {
                        contactItem.Email3Address = null;
                        contactItem.Email3DisplayName = null;
                    }
                }

                //Add new value
                if (contact.Email != null && contact.Email.Count > 0)
                {
                    // Leftover entries fill the first empty slot each. At most three leftovers are
                    // examined, and one that finds all slots full is skipped without being
                    // relabelled.
                    for (int i = 0; i < contact.Email.Count && i < 3; i++)
                    {
                        if (string.IsNullOrEmpty(contactItem.Email1Address))
                        {
                            contactItem.Email1Address = contact.Email[i].Content;
                            contact.Email[i].Type = BasePaarung.EMAIL;
                            contact.Email[i].Label = "Email1";
                            Contact.DoUpdateEmail(contact.Email[i]);
                        }
                        else if (string.IsNullOrEmpty(contactItem.Email2Address))
                        {
                            contactItem.Email2Address = contact.Email[i].Content;
                            contact.Email[i].Type = BasePaarung.EMAIL;
                            contact.Email[i].Label = "Email2";
                            Contact.DoUpdateEmail(contact.Email[i]);
                        }
                        else if (string.IsNullOrEmpty(contactItem.Email3Address))
                        {
                            contactItem.Email3Address = contact.Email[i].Content;
                            contact.Email[i].Type = BasePaarung.EMAIL;
                            contact.Email[i].Label = "Email3";
                            Contact.DoUpdateEmail(contact.Email[i]);
                        }
                    }
                }
            }

            //if im address
            if (contact.Im.Count > 0)
            {
                // The first IM is used unless a later one has no kind and the IM property label;
                // that one wins and ends the search.
                for (int i = 0; i < contact.Im.Count; i++)
                {
                    BasePaarung im = contact.Im[i];
                    if (i == 0)
                    {
                        contactItem.IMAddress = im.Content;
                    }
                    if (im.Type == BasePaarung.NONE_KIND && im.Label == BasePaarung.IM_PROPERTY)
                    {
                        contactItem.IMAddress = im.Content;
                        break;
                    }
                }
            }
            else
            {
                contactItem.IMAddress = "";
            }

            //if organization
            if (contact.Organization.Count > 0)
            {
                // Only the first organization, note and nickname are used; an empty list sets the
                // field to an empty string.
                Organization orgnization = contact.Organization[0];
                contactItem.CompanyName = orgnization.Company;
                contactItem.JobTitle = orgnization.JobTitle;
            }
            else
            {
                contactItem.CompanyName = "";
                contactItem.JobTitle = "";
            }

            //if note
            if (contact.Note.Count > 0)
            {
                BasePaarung notePair = contact.Note[0];
                contactItem.Body = notePair.Content;
            }
            else
            {
                contactItem.Body = "";
            }

            //if website
            if (contact.Website.Count > 0)
            {
                // The first web address is used unless one of homepage type is found, which
                // replaces it and stops the loop.
                for (int i = 0; i < contact.Website.Count; i++)
                {
                    BasePaarung website = contact.Website[i];
                    if (i == 0)
                    {
                        contactItem.WebPage = website.Content;
                    }
                    if (website.Type == BaseContact.WebsiteType.TYPE_HOMEPAGE)
                    {
                        contactItem.WebPage = website.Content;
                        break;
                    }
                }
            }
            else
            {
                contactItem.WebPage = "";
            }

            //if nomination
            if (contact.Nickname.Count > 0)
            {
                BasePaarung nomination = contact.Nickname[0];
                contactItem.NickName = nomination.Content;
            }
            else
            {
                contactItem.NickName = "";
            }

            //if event
            bool isFindedBirthday = false;
            bool isFindedAnniversary = false;
            // Dates are parsed as yyyy-MM-dd. A missing birthday or anniversary is set to the
            // NoDate value, which clears it.
            for (int i = 0; i < contact.ContactEvent.Count; i++)
            {
                BasePaarung contactEvent = contact.ContactEvent[i];
                switch (contactEvent.Type)
                {
                    case BaseContact.EventType.TYPE_BIRTHDAY:
                        isFindedBirthday = true;
                        contactItem.Birthday = DateTimeUtil.getDateTimeByString(contactEvent.Content, "yyyy-MM-dd");
                        break;
                    case BaseContact.EventType.TYPE_ANNIVERSARY:
                        isFindedAnniversary = true;
                        contactItem.Anniversary = DateTimeUtil.getDateTimeByString(contactEvent.Content, "yyyy-MM-dd");
                        break;
                    default:
                        break;
                }
            }
            if (!isFindedBirthday)
            {
                contactItem.Birthday = DateTimeUtil.NoDate;
            }
            if (!isFindedAnniversary)
            {
                contactItem.Anniversary = DateTimeUtil.NoDate;
            }

            //if relation
            bool isFindedManager = false;
            bool isFindedAssistant = false;
            bool isFindedSpouse = false;
            // Manager, assistant and spouse names come from matching relations, and a later
            // relation of the same type overwrites an earlier one. Types with no relation are
            // blanked.
            for (int i = 0; i < contact.Relation.Count; i++)
            {
                BasePaarung relation = contact.Relation[i];
                switch (relation.Type)
                {
                    case BaseContact.RelationType.TYPE_MANAGER:
                        isFindedManager = true;
                        contactItem.ManagerName = relation.Content;
                        break;
                    case BaseContact.RelationType.TYPE_ASSISTANT:
                        isFindedAssistant = true;
                        contactItem.AssistantName = relation.Content;
                        break;
                    case BaseContact.RelationType.TYPE_SPOUSE:
                        isFindedSpouse = true;
                        contactItem.Spouse = relation.Content;
                        break;
                    default:
                        break;
                }
            }
            if (!isFindedManager)
            {
                contactItem.ManagerName = "";
            }
            if (!isFindedAssistant)
            {
                contactItem.AssistantName = "";
            }
            if (!isFindedSpouse)
            {
                contactItem.Spouse = "";
            }

            //if photo
            if (!contactItem.HasPicture)
            {
                // A photo is added only when the local contact has none, so an existing local
                // picture is never replaced or removed. Any failure while fetching or adding the
                // photo is ignored.
                if (contact.PhotoId > 0)
                {
                    try
                    {
                        string filename = Contact.GetPhotoByPhotoId(contact.PhotoId);
                        if (!string.IsNullOrEmpty(filename))
                        {
                            contactItem.AddPicture(filename);
                        }
                    }
                    catch { }
                }
            }

            contactItem.Save();
            result = true;
            return result;
        }

        /// <summary>
        /// to judge whether remote exist phone number, according to phonenumber
        /// </summary>
        /// <param name="remotePhoneNumbers"></param>
        /// <param name="phonenumber"></param>
        /// <returns></returns>
        private int IsExistedPhoneNumber(List<BasePaarung> remotePhoneNumbers, string phonenumber)
        {
            // Returns the index of the first remote entry whose content equals the number exactly,
            // or -1. The comparison is ordinal, so 555 1234 and 5551234 do not match.
            int indexStartBelow0 = -1;
            for (int i = 0; i < remotePhoneNumbers.Count; i++)
            {
                if (!string.IsNullOrEmpty(remotePhoneNumbers[i].Content) && remotePhoneNumbers[i].Content.Equals(phonenumber))
                {
                    indexStartBelow0 = i;
                    break;
                }
            }

            return indexStartBelow0;
        }

        /// <summary>
        /// to judge whether local exist phone number, according to phonenumber
        /// </summary>
        /// <param name="localPhoneNumbers"></param>
        /// <param name="phonenumber"></param>
        /// <returns></returns>
        private int IsExistedPhoneNumber(string[] localPhoneNumbers, string phonenumber)
        {
            // Same search over the local slot snapshot; empty slots never match, so a returned
            // index always points at a filled slot.
            int indexStartBelow0 = -1;
            for (int i = 0; i < localPhoneNumbers.Length; i++)
            {
                if (!string.IsNullOrEmpty(localPhoneNumbers[i]) && localPhoneNumbers[i].Equals(phonenumber))
                {
                    indexStartBelow0 = i;
                    break;
                }
            }

            return indexStartBelow0;
        }

        /// <summary>
        /// get email address by its slot (1, 2 or 3)
        /// </summary>
        /// <param name="emails"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        private BasePaarung GetEmailAddress(List<BasePaarung> emails, int n)
        {
            // Slot n matches an entry whose Type equals n or whose label is EmailN; any n other
            // than 1 or 2 uses the Email3 label. The first match in list order is returned, and
            // null for a null or empty list.
            if (emails != null && emails.Count > 0)
            {
                //find default email flag value
                string defaultEmailAddress;
                switch (n)
                {
                    case 1:
                        defaultEmailAddress = "Email1";
                        break;
                    case 2:
                        defaultEmailAddress = "Email2";
                        break;
                    default:
                        defaultEmailAddress = "Email3";
                        break;
                }

                for (int i = 0; i < emails.Count; i++)
                {
                    if (emails[i].Type == n || defaultEmailAddress.Equals(emails[i].Label)) //to support other email plugin type
                    {
                        return emails[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// to judge whether local exist email, according to email
        /// </summary>
        /// <param name="emails"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        private int IsExistedEmail(List<BasePaarung> emails, string email)
        {
            // Exact, case-sensitive match on address content; returns the first index, or -1,
            // including for a null or empty list.
            int indexStartBelow0 = -1;

            if (emails != null && emails.Count > 0)
            {
                for (int i = 0; i < emails.Count; i++)
                {
                    if (emails[i].Content.Equals(email))
                    {
                        indexStartBelow0 = i;
                        break;
                    }
                }
            }

            return indexStartBelow0;
        }

        public SyncItem GetNewContactByLocalContact(SyncItem localItem)
        {
            return null;
        }

        public bool MergeContact(SyncItem localItem, SyncItem remoteItem)
        {
            return false;
        }

        /// <summary>
        /// FinalReleaseComObject drops the runtime wrapper's reference count to zero, so any later
        /// use of syncItem.Object throws; the Object property itself is not cleared. A forced
        /// collection follows. A null or non-COM Object makes the call throw, and that exception is
        /// swallowed.
        /// </summary>
        public void ReleaseObjectOfSyncItem(SyncItem syncItem)
        {
            try
            {
                Marshal.FinalReleaseComObject(syncItem.Object);
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Indexed by task priority 0 to 2; callers check the range before indexing.
        /// </summary>
        private static readonly Outlook.OlImportance[] priorityRef = new Outlook.OlImportance[]{
            Outlook.OlImportance.olImportanceLow, //task low priority value = 0
            Outlook.OlImportance.olImportanceNormal, //task normal priority value = 1
            Outlook.OlImportance.olImportanceHigh //task high priority value = 2
        };

        #endregion
        /// <summary>
        /// Sends the message with one Send call and, when an answer is required, reads up to 10
        /// bytes with one Receive and decodes them as UTF-8. The result is true only when every
        /// byte was sent and, if an answer is needed, the reply text is exactly OK. A null or empty
        /// message, a socket exception, a closed connection returning zero bytes, or any other
        /// reply gives false. Receive blocks until the peer sends something.
        /// </summary>
        public bool SendMessage(byte[] message, bool needAnswerOK)
        {
            bool result = false;
            if ((message != null) && (message.Length > 0))
            {
                try
                {
                    int byteCount = socket.Send(message);
                    if (byteCount == message.Length)
                    {
                        if (needAnswerOK)
                        {
                            byte[] answer = new byte[10];
                            int length = this.socket.Receive(answer);
                            String strAnswer = System.Text.Encoding.UTF8.GetString(answer, 0, length);
                            if ("OK".Equals(strAnswer))
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
                catch
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
