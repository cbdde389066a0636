/*
 * Synchronizes Outlook data with a remote database. The remote side is a SQLite file received over
 * a socket, and its tasks, events, notes and contacts are wrapped as SyncItem records.
 * BeginTransaction receives the file and opens a transaction. BeforeSync then loads every enabled
 * category into an ordered list and a Guid-keyed dictionary. The matching methods remove items
 * from that dictionary as they pair them with local items, so whatever is left comes back through
 * GetNextUnprocessedItem. Writes go through WriteNewItemToOldItem and per-type converters that
 * copy Outlook fields onto the domain objects, save them and then release the Outlook COM object.
 * AfterSync announces SENDDBFILE and sends the database file back over the same socket, and the
 * sync settings decide which categories load and whether one-way writes are skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;

using Rallelia.Util;
using braraRex.Util;
using braraRex.BaseSync;
using SyncService;
using SyncService.Domain;

using Microsoft.Office.Interop.Outlook;

namespace braraRex.WifiSync
{
    /// <summary>
    /// Implements both the data access contract and the message sending contract. BeforeSync calls
    /// its own SendMessage to report progress between loading stages. All the state below belongs
    /// to one session: BeforeSync rebuilds the dictionary and both enumerators each time it runs.
    /// </summary>
    public class RemoteDataAccessor : IDataAccessor, IMessageSender
    {
        /// <summary>
        /// Remote items not yet paired with a local item, keyed by Guid. BeforeSync refills it, and
        /// GetItemByGuidOrGoogle and GetNewContactByLocalContact remove entries as they match them,
        /// so after matching only unpaired items remain.
        /// </summary>
        private Dictionary<string, SyncItem> syncItemDic = new Dictionary<string,SyncItem>();

        /// <summary>
        /// Local path where BeginTransaction writes the received database file and points
        /// SQLiteUtil. AfterSync sends the file from the same path back to the peer.
        /// </summary>
        private string dbFilePath;
        /// <summary>
        /// Connection to the peer. It carries the incoming database file, the progress messages
        /// with their OK answers, the SENDDBFILE command and the outgoing file.
        /// </summary>
        private Socket socket;
        private SyncSettingsInfo syncSettingsInfo;
        /// <summary>
        /// Outlook namespace, used only to re-fetch an item by its entry and store IDs before its
        /// reminder is reconciled.
        /// </summary>
        private NameSpace nameSpace;
        /// <summary>
        /// Number of items loaded by BeforeSync. Every load step adds to the list and the
        /// dictionary together, so this also equals the length of the ordered list.
        /// </summary>
        private int syncItemCount = 0;
        /// <summary>
        /// Walks the ordered list built in BeforeSync. That list is never changed afterwards, so
        /// this enumerator stays valid for the whole session.
        /// </summary>
        private System.Collections.Generic.List<SyncItem>.Enumerator syncItemEnumerator;
        /// <summary>
        /// Walks the values of syncItemDic. A dictionary enumerator fails once the dictionary
        /// changes, so every removal from syncItemDic replaces this field with a fresh enumerator
        /// that starts again at the first remaining item.
        /// </summary>
        private Dictionary<string, SyncItem>.ValueCollection.Enumerator unprocessedEnumerator;


        /// <summary>
        /// Account cached by GetGoogleAccount or AddGoogleAccount. New events take its id when
        /// their AccountId is 0, and SetCalendar4Event uses it to attach a GoogleItem. It stays
        /// null until one of those two methods has run.
        /// </summary>
        private SyncService.Domain.GoogleAccount account;
        /// <summary>
        /// When true, WriteNewItemToOldItem copies the local item's GoogleId onto the task's GcId
        /// for events and tasks.
        /// </summary>
        private bool isSameAccount = false;

        /// <summary>
        /// Maps Outlook importance to a priority by array index: Low gives 0, Normal gives 1 and
        /// High gives 2. Any value not in the array falls back to Normal's index.
        /// </summary>
        private static readonly OlImportance[] priorityRef = { OlImportance.olImportanceLow, OlImportance.olImportanceNormal, OlImportance.olImportanceHigh };

        /// <summary>
        /// Calendar id given to events whose Outlook folder has no recorded calendar. BeforeSync
        /// always replaces the starting value 1 with the default calendar id, whatever the calendar
        /// setting is.
        /// </summary>
        private int defaultCalendar = 1;

        /// <summary>
        /// Only stores the arguments. No file, socket or database work happens until
        /// BeginTransaction.
        /// </summary>
        public RemoteDataAccessor(string dbFilePath, Socket socket, SyncSettingsInfo syncSettingsInfo, NameSpace nameSpace)
        {
            this.dbFilePath = dbFilePath;
            this.socket = socket;
            this.syncSettingsInfo = syncSettingsInfo;
            this.nameSpace = nameSpace;
        }

        /// <summary>
        /// Reads the current account and caches it in the account field, which later event writes
        /// depend on. A null result also clears the cache.
        /// </summary>
        public SyncService.Domain.GoogleAccount GetGoogleAccount()
        {
            account = SyncService.Domain.GoogleAccount.GetCurrentAccount();
            return account;
        }

        /// <summary>
        /// Adds an account for the address and caches the result even when it fails. Success needs
        /// a non-null account with a positive GoogleAccountId, so an account whose id is 0 still
        /// returns false.
        /// </summary>
        public bool AddGoogleAccount(string email)
        {
            account = SyncService.Domain.GoogleAccount.AddAccount(email);
            if (account != null && account.GoogleAccountId > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read on every event or task write in WriteNewItemToOldItem, so it has to be set before
        /// the writes begin.
        /// </summary>
        public void SetIsSameAccount(bool value)
        {
            this.isSameAccount = value;
        }

        public bool IsSupportTransaction()
        {
            return true;
        }

        /// <summary>
        /// Receives the database file over the socket into dbFilePath first. Only when that
        /// succeeds does it point SQLiteUtil at the file and open a transaction, so a failed
        /// transfer returns false with no transaction open.
        /// </summary>
        public bool BeginTransaction()
        {
            bool result = FileTransporter.ReceiveFile(socket, this.dbFilePath);
            if (result)
            {
                SQLiteUtil.DbPath = this.dbFilePath;
                result = SQLiteUtil.BeginTransaction();
            }
            return result;
        }

        /// <summary>
        /// Commits and also closes the connection, so any further database work needs a new
        /// BeginTransaction. The file itself is sent back separately by AfterSync.
        /// </summary>
        public bool CommitTransaction()
        {
            return SQLiteUtil.CommitTransactionAndCloseConnection();
        }

        /// <summary>
        /// Rolls back and closes the connection, discarding the changes made since BeginTransaction
        /// opened the transaction.
        /// </summary>
        public bool RollbackTransaction()
        {
            return SQLiteUtil.RollbackTransactionAndCloseConnection();
        }

        /// <summary>
        /// ！！！！注意事项！！！！
        /// 使用non-type的时候, 要注意type 从SyncItemType 转成 int
        /// </summary>
        /// <returns></returns>
        public bool BeforeSync()
        {
            LogUtil.AppendLog("begin prepare remote data...");
            // dList keeps the load order for GetNextItem, while syncItemDic gives lookup by Guid.
            // Every loading step below adds each item to both.
            List<SyncItem> dList = new List<SyncItem>();
            // A fresh dictionary drops anything left over from an earlier session before the new
            // load begins.
            this.syncItemDic = new Dictionary<string, SyncItem>();
            LogUtil.AppendLog("begin prepare remote data - calendar and task...");
            if (syncSettingsInfo.SyncCalendar || syncSettingsInfo.SyncTask)
            {
                // Calendar events and tasks come from a single query, whose two flags select which
                // kinds are included.
                List<braraRex.BaseSync.Task> tasks = braraRex.BaseSync.Task.ListAll(syncSettingsInfo.SyncCalendar, syncSettingsInfo.SyncTask);
                foreach (braraRex.BaseSync.Task task1 in tasks)
                {
                    // Items without a Guid cannot be keyed and are skipped. A repeated Guid keeps
                    // only the first item loaded.
                    if (!string.IsNullOrEmpty(task1.Guid) && !this.syncItemDic.ContainsKey(task1.Guid))
                    {
                        SyncItem item1 = new SyncItem();
                        item1.Guid = task1.Guid;

                        item1.LastModificationTime = task1.UpdateTime;
                        // The stored flag is an int where 1 means deleted; any other value counts
                        // as present.
                        item1.IsDeleted = (task1.IsDeleted == 1 ? true : false);

                        // Only the two known task kinds are mapped. Any other type leaves through
                        // continue before the item is added to either collection.
                        if (task1.Type == Task.TASK_TYPE_CALENDAR)
                        {
                            item1.Type = SyncItem.SYNC_ITEM_TYPE_EVENT;
                        }
                        else if (task1.Type == Task.TASK_TYPE_TASK)
                        {
                            item1.Type = SyncItem.SYNC_ITEM_TYPE_TASK;
                        }
                        else continue;

                        // The domain object travels with the item so that IsNeedSync, Delete and
                        // the write methods can cast it back.
                        item1.Object = task1;
                        dList.Add(item1);
                        this.syncItemDic.Add(item1.Guid, item1);
                    }
                }
            }
            // After each loading stage a progress message is sent and must be answered with OK. A
            // failed send, or any other answer, aborts preparation with false before the
            // enumerators are set up.
            if (!this.SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true)) return false;//通知ishare很快

            LogUtil.AppendLog("begin prepare remote data - note...");
            if (syncSettingsInfo.SyncNote)
            {

                // Notes are loaded in full whenever note sync is on; this step has no per-kind or
                // date filter.
                List<Note> notes = Note.ListAll();
                foreach (Note note1 in notes)
                {
                    // The same Guid rules as for tasks apply. Empty Guids are skipped, and a note
                    // whose Guid was already loaded as a task or event is ignored.
                    if (!string.IsNullOrEmpty(note1.Guid) && !this.syncItemDic.ContainsKey(note1.Guid))
                    {
                        SyncItem item1 = new SyncItem();
                        item1.Guid = note1.Guid;

                        item1.LastModificationTime = note1.UpdateTime;
                        item1.IsDeleted = (note1.IsDeleted == 1 ? true : false);
                        item1.Type = SyncItem.SYNC_ITEM_TYPE_NOTE;

                        item1.Object = note1;
                        dList.Add(item1);
                        this.syncItemDic.Add(item1.Guid, item1);
                    }
                }
            }
            if (!this.SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true)) return false;//通知ishare很快

            LogUtil.AppendLog("begin prepare remote data - contact...");
            if (syncSettingsInfo.SyncContact)
            {
                List<Contact> contacts = Contact.ListAll();
                //如果电脑上没有联系人, 则说明希望重新从remote 来同步,
                //这时候要把以前记录的sync remote 时间 以及版本清空, 怎让联系人全部同步回来
                if (Contact.GetDisplayContactsCount() == 0)
                {
                    // Removing every sync record for this PC sends each contact into the
                    // new-record branch below, so all of them load as fresh items.
                    ContactSync.DeleteAllContactSyncByPCId(syncSettingsInfo.PCId);
                }

                // The sync records for this PC act as the baseline, and the loop below matches
                // each contact against them by Guid.
                List<SyncItem> syncItems = ContactSync.GetAllContactSyncByPCId(syncSettingsInfo.PCId);
                // Temporary index of those records. Empty Guids are skipped, and a duplicate Guid
                // keeps only its first record.
                Dictionary<string, SyncItem> syncItemDicTemp = new Dictionary<string, SyncItem>();
                foreach (SyncItem si in syncItems)
                {
                    if (!string.IsNullOrEmpty(si.Guid) && !syncItemDicTemp.ContainsKey(si.Guid))
                    {
                        syncItemDicTemp.Add(si.Guid, si);
                    }
                }
                foreach (Contact contact in contacts)
                {
                    // A contact that has a record counts as matched. Its current version and
                    // object go onto the existing item, and the record leaves the index, so
                    // afterwards only records without a contact remain there.
                    if (syncItemDicTemp.ContainsKey(contact.Guid))
                    {
                        SyncItem si = syncItemDicTemp[contact.Guid];
                        si.RemoteVersion = contact.BraraRexVersion;
                        si.Object = contact;
                        syncItemDicTemp.Remove(contact.Guid);
                    }
                    else
                    {
                        // A contact with no record gets a new one, stamped with this PC and the
                        // current time. It is saved at once and also appended to syncItems, so it
                        // is loaded below.
                        SyncItem si = new SyncItem();
                        si.Guid = contact.Guid;
                        si.PrivateId = syncSettingsInfo.PCId;
                        si.RemoteUpdateTime = DateTime.Now;
                        si.RemoteVersion = contact.BraraRexVersion;
                        si.Type = SyncItem.SYNC_ITEM_TYPE_CONTACT;
                        si.IsDeleted = false;
                        si.Object = contact;
                        ContactSync.Add(si);
                        syncItems.Add(si);
                    }
                }

                // Records still in the index belong to contacts that no longer exist. They are
                // marked deleted and removed from the database, but they remain in syncItems, so
                // they are still loaded as deleted items.
                foreach (SyncItem si in syncItemDicTemp.Values)
                {
                    si.IsDeleted = true;
                    ContactSync.DeleteFromDB(si);
                }

                // Contacts join the shared collections last, so a contact Guid that already names
                // a task, event or note is skipped.
                foreach (SyncItem si in syncItems)
                {
                    if (!syncItemDic.ContainsKey(si.Guid))
                    {
                        dList.Add(si);
                        syncItemDic.Add(si.Guid, si);
                    }
                }
            }
            // Runs whether or not calendar sync is on; defaultCalendar is used later for events
            // whose folder is unknown.
            this.defaultCalendar = SyncService.Domain.Calendar.GetDefaultCalendarId();

            if (!this.SendMessage(SyncMessageConstants.SYNC_MESSAGE_0, true)) return false;//通知ishare很快

            // Counted from the dictionary before any matching has removed entries, so it matches
            // the full list length.
            this.syncItemCount = syncItemDic.Count;
            this.syncItemEnumerator = dList.GetEnumerator();

            // Must be taken after the dictionary is complete. An enumerator taken earlier would
            // fail on its first MoveNext, because the dictionary changed after it was created.
            this.unprocessedEnumerator = this.syncItemDic.Values.GetEnumerator();

            LogUtil.AppendLog("end prepare remote data...");
            return true;
        }

        /// <summary>
        /// Sends the SENDDBFILE command and needs an OK answer before sending the database file. A
        /// missing answer throws instead of returning false, while a failed file transfer returns
        /// false.
        /// </summary>
        public bool AfterSync()
        {
            LogUtil.AppendLog("will send SENDDBFILE");
            bool flag = this.SendMessage(Encoding.UTF8.GetBytes("SENDDBFILE"), true);
            LogUtil.AppendLog("sent SENDDBFILE");
            if (!flag)
            {
                throw new System.Exception("Sending SENDDBFILE command is failed.");
            }
            return FileTransporter.SendFile(this.socket, this.dbFilePath);
        }

        /// <summary>
        /// Reports the count fixed in BeforeSync; it does not shrink as items are matched and
        /// removed.
        /// </summary>
        public int GetNeedSyncCount()
        {
            return this.syncItemCount;
        }

        /// <summary>
        /// Returns items in load order: tasks and events first, then notes, then contacts. It
        /// returns null once the list is exhausted.
        /// </summary>
        public SyncItem GetNextItem()
        {
            return this.syncItemEnumerator.MoveNext() ? this.syncItemEnumerator.Current : null;
        }

        /// <summary>
        /// Looks up by Guid first, then by GoogleId with a linear scan. A found item is removed
        /// from syncItemDic, so it cannot be paired twice or come back from GetNextUnprocessedItem.
        /// A null or empty googleId skips the scan, and null is returned when neither lookup
        /// matches.
        /// </summary>
        public SyncItem GetItemByGuidOrGoogle(string guid, string googleId)
        {
            if (syncItemDic.ContainsKey(guid))
            {
                SyncItem result = this.syncItemDic[guid];
                this.syncItemDic.Remove(guid);
                // The removal invalidates the old dictionary enumerator, so a fresh one is taken.
                this.unprocessedEnumerator = this.syncItemDic.Values.GetEnumerator();
                return result;
            }
            if (!string.IsNullOrEmpty(googleId))
            {
                // The loop returns right after the removal, so it never continues enumerating the
                // changed dictionary.
                foreach (SyncItem si in syncItemDic.Values)
                {
                    if (googleId.Equals(si.GoogleId))
                    {
                        this.syncItemDic.Remove(si.Guid);
                        this.unprocessedEnumerator = this.syncItemDic.Values.GetEnumerator();
                        return si;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 返回没有处理的待同步项
        /// </summary>
        /// <returns></returns>
        public SyncItem GetNextUnprocessedItem()
        {
            // Together with the removals made while matching, this yields only items never paired
            // with a local item, as long as it is called after matching. Each removal restarts it
            // at the first remaining item.
            return this.unprocessedEnumerator.MoveNext() ? this.unprocessedEnumerator.Current : null;
        }

        /// <summary>
        /// Filters events and tasks by the from-date settings; notes and contacts always pass. An
        /// item falls through the switch to true unless one of the rules below returns false.
        /// </summary>
        public bool IsNeedSync(SyncItem syncItem)
        {
            if (syncItem.Type != SyncItem.SYNC_ITEM_TYPE_EVENT && syncItem.Type != SyncItem.SYNC_ITEM_TYPE_TASK)
            {
                return true;
            }
            // The cast relies on an item loaded by BeforeSync, whose Object is a Task for both
            // kinds.
            braraRex.BaseSync.Task task = syncItem.Object as braraRex.BaseSync.Task;

            switch (task.Type)
            {
                case Task.TASK_TYPE_TASK:
                    // Completed tasks are dropped only when completed-task sync is off.
                    if (task.Status == Task.TASK_STATUS_COMPLETE && !syncSettingsInfo.SyncCompletedTask)
                    {
                        return false;
                    }
                    if (task.Repeat != RepeatType.RepeatTypeNone)
                    {
                        // A repeating task is dropped only when its repeat end date exists and
                        // lies before SyncTaskFromDate, so an open-ended repeat always passes.
                        if (task.RepeatEndDate != null && ((DateTime)task.RepeatEndDate).CompareTo(syncSettingsInfo.SyncTaskFromDate) < 0)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // A one-off task passes when it has no usable end: an end before MinDate,
                        // a null end type or an end for which IsNoDate holds. Otherwise it passes
                        // only if it ends on or after SyncTaskFromDate. For example, a normal task
                        // ending one day before the from date returns false, while one ending
                        // exactly at the from date returns true.
                        if (task.EndTime.CompareTo(DateTimeUtil.MinDate) < 0 || task.EndTimeType == Task.TASK_TIME_NULL || DateTimeUtil.IsNoDate(task.EndTime) || task.EndTime.CompareTo(syncSettingsInfo.SyncTaskFromDate) >= 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                case Task.TASK_TYPE_CALENDAR:
                    if (task.Repeat != RepeatType.RepeatTypeNone)
                    {
                        // Repeating events follow the same repeat end rule, compared against
                        // SyncCalendarFromDate.
                        if (task.RepeatEndDate != null && ((DateTime)task.RepeatEndDate).CompareTo(syncSettingsInfo.SyncCalendarFromDate) < 0)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // One-off events have no exception for empty dates. Only the end time is
                        // compared, and an event ending before the from date is dropped.
                        if (task.EndTime.CompareTo(syncSettingsInfo.SyncCalendarFromDate) < 0)
                        {
                            return false;
                        }
                    }
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Finds an unpaired remote contact whose name matches a local Outlook contact, so the two
        /// can be merged instead of duplicated. It returns null for non-contacts, for items whose
        /// Object is not a ContactItem, and when nothing matches.
        /// </summary>
        public SyncItem GetNewContactByLocalContact(SyncItem localItem)
        {
            if (localItem.Type != SyncItem.SYNC_ITEM_TYPE_CONTACT)
            {
                return null;
            }
            ContactItem localContactItem = localItem.Object as ContactItem;
            if (localContactItem == null)
            {
                return null;
            }

            //根据联系名称, 名, 姓判断是否有匹配
            string fullName = (localContactItem.FullName ?? "").Trim();
            string firstName = (localContactItem.FirstName ?? "").Trim();
            string lastName = (localContactItem.LastName ?? "").Trim();
            //为空就认为匹配(随便匹配一个最老的)
            if (string.IsNullOrEmpty(fullName) && string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
            {
                // With all three name parts empty the method returns null, so no pairing is tried
                // for a nameless contact.
                return null;
            }
            string name = "";
            string givenName = "";
            string familyName = "";
            // Scans every remaining remote item, and the first match that passes the check below
            // wins, so dictionary order decides between several candidates.
            foreach (SyncItem remoteItem in syncItemDic.Values)
            {
                if (remoteItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT)
                {
                    Contact contact = remoteItem.Object as Contact;
                    if (contact != null)
                    {
                        name = (contact.Name ?? "").Trim();
                        givenName = (contact.GivenName ?? "").Trim();
                        familyName = (contact.FamilyName ?? "").Trim();

                        //根据联系人名称, 名, 姓判断是已否匹配
                        //只要有一个匹配(联系名称, 或者名和姓都匹配), 则认为是已经匹配了
                        //如果这个联系人已经和之前的联系人合并过了, 那就不能再合并了
                        if ((!string.IsNullOrEmpty(name) && name.Equals(fullName, StringComparison.InvariantCultureIgnoreCase))
                                    || (!string.IsNullOrEmpty(givenName) && givenName.Equals(firstName, StringComparison.InvariantCultureIgnoreCase)
                                                 && !string.IsNullOrEmpty(familyName) && familyName.Equals(lastName, StringComparison.InvariantCultureIgnoreCase))
                                    || (string.IsNullOrEmpty(givenName) && string.IsNullOrEmpty(firstName)
                                                 && !string.IsNullOrEmpty(familyName) && familyName.Equals(lastName, StringComparison.InvariantCultureIgnoreCase))
                                    || (!string.IsNullOrEmpty(givenName) && givenName.Equals(firstName, StringComparison.InvariantCultureIgnoreCase)
                                                 && string.IsNullOrEmpty(familyName) && string.IsNullOrEmpty(lastName)))
                        {
                            // A remote Guid that GuidDao already knows belongs to a linked item
                            // and is skipped, so one remote contact is never merged with two local
                            // ones.
                            if (braraRex.BaseSync.GuidDao.GetSyncItemByGuid(remoteItem.Guid) == null)
                            {
                                //这个记录可以和当前联系人合并, 移去可合并的集合里
                                syncItemDic.Remove(remoteItem.Guid);
                                // The removal is followed by an immediate return, so the foreach
                                // never continues over the changed dictionary.
                                this.unprocessedEnumerator = this.syncItemDic.Values.GetEnumerator();

                                return remoteItem;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a remote record for a local item that has none. Deleted items and items without
        /// an Object return false. In a one-way sync toward Outlook the write is skipped, yet true
        /// is returned, so the item is reported as handled.
        /// </summary>
        public bool AddByItem(SyncItem localItem)
        {
            bool result = false;
            if (localItem.IsDeleted || localItem.Object == null)
            {
                return result;
            }

            // The new record takes the local Guid, so the two are found again by Guid in later
            // lookups.
            SyncItem remoteItem = new SyncItem();
            remoteItem.Guid = localItem.Guid;
            remoteItem.LastModificationTime = localItem.LastModificationTime;
            remoteItem.IsDeleted = localItem.IsDeleted;

            remoteItem.Type = localItem.Type;

            switch (remoteItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    if (syncSettingsInfo.SyncCalendarOneWay)
                    {
                        if (!syncSettingsInfo.SyncCalendarFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    // An empty task with the local Guid and the calendar type is filled by
                    // WriteNewItemToOldItem, with the local item as the new side and this record
                    // as the old side. That method takes its full-write path whenever TaskId is
                    // not positive.
                    braraRex.BaseSync.Task task = new braraRex.BaseSync.Task();
                    task.Guid = remoteItem.Guid;
                    task.Type = Task.TASK_TYPE_CALENDAR;
                    remoteItem.Object = task;
                    result = WriteNewItemToOldItem(localItem, remoteItem);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    if (syncSettingsInfo.SyncTaskOneWay)
                    {
                        if (!syncSettingsInfo.SyncTaskFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    task = new braraRex.BaseSync.Task();
                    task.Guid = remoteItem.Guid;
                    task.Type = Task.TASK_TYPE_TASK;
                    remoteItem.Object = task;
                    result = WriteNewItemToOldItem(localItem, remoteItem);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    if (syncSettingsInfo.SyncNoteOneWay)
                    {
                        if (!syncSettingsInfo.SyncNoteFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    // Notes use the same pattern: an empty Note with the local Guid is filled
                    // through WriteNewItemToOldItem.
                    Note note = new Note();
                    note.Guid = remoteItem.Guid;
                    remoteItem.Object = note;
                    result = WriteNewItemToOldItem(localItem, remoteItem);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    //下面是单向同步的过滤
                    if (syncSettingsInfo.SyncContactOneWay)
                    {
                        if (!syncSettingsInfo.SyncContactFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    // Contacts are written directly rather than through WriteNewItemToOldItem. The
                    // new contact starts at version 2 and is flagged as new Outlook data.
                    Contact contact = new Contact();
                    contact.Guid = remoteItem.Guid;
                    contact.BraraRexVersion = 2;
                    contact.OutlookNewData = 1;
                    if (AddContactByContactItem(localItem.Object as ContactItem, contact))
                    {
                        // On success the sync record stores this PC, the version just written, and
                        // the Outlook modification time as its remote update time. It is then
                        // saved by ContactSync.Add, whose result becomes the return value.
                        remoteItem.PrivateId = syncSettingsInfo.PCId;
                        remoteItem.RemoteVersion = contact.BraraRexVersion;
                        remoteItem.RemoteUpdateTime = localItem.LastModificationTime;
                        //手工Dispose本地记录
                        try
                        {
                            // FinalReleaseComObject drops every runtime reference to the Outlook
                            // object, and GC.Collect follows it. Errors, such as an Object that is
                            // not a COM object, are swallowed because the contact is already
                            // saved.
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(localItem.Object);
                            GC.Collect();
                        }
                        catch
                        {
                        }

                        result = ContactSync.Add(remoteItem);

                    }
                    else
                    {
                        result = false;
                    }
                    break;
                // Unknown types are not written and return false.
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Copies every non-empty Outlook field onto a new Contact as typed entries, then returns
        /// the result of Save4Sync. Name parts get an empty string where Outlook has null.
        /// </summary>
        private bool AddContactByContactItem(ContactItem contactItem, Contact contact)
        {
            bool result = false;

            contact.NameId = 0;
            contact.NamePrefix = contactItem.Title ?? "";
            contact.GivenName = contactItem.FirstName ?? "";
            contact.FamilyName = contactItem.LastName ?? "";
            contact.MiddleName = contactItem.MiddleName ?? "";
            contact.NameSuffix = contactItem.Suffix ?? "";
            contact.PhoneticGivenName = contactItem.YomiFirstName ?? "";
            contact.PhoneticFamilyName = contactItem.YomiLastName ?? "";
            // The lists are fetched from the contact once, and every entry below is appended to
            // these references.
            List<BasePaarung> emails = contact.Email;
            List<BasePaarung> events = contact.ContactEvent;
            List<BasePaarung> ims = contact.Im;
            List<BasePaarung> nicknames = contact.Nickname;
            List<BasePaarung> notes = contact.Note;
            List<Organization> orgas = contact.Organization;
            List<BasePaarung> phones = contact.PhoneNumber;
            List<BasePaarung> photos = contact.Photo;
            List<BasePaarung> relations = contact.Relation;
            List<BasePaarung> posts = contact.PostalAddress;
            List<BasePaarung> sites = contact.Website;

            // Each Outlook phone slot becomes one entry with a fixed phone type and an empty
            // label. Both business numbers get the work type, so only their order tells them
            // apart.
            if (!string.IsNullOrEmpty(contactItem.AssistantTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_ASSISTANT, "", contactItem.AssistantTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_WORK, "", contactItem.BusinessTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_WORK, "", contactItem.Business2TelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_FAX_WORK, "", contactItem.BusinessFaxNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_CALLBACK, "", contactItem.CallbackTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.CarTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_CAR, "", contactItem.CarTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.CompanyMainTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_COMPANY_MAIN, "", contactItem.CompanyMainTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_HOME, "", contactItem.HomeTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.HomeFaxNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_FAX_HOME, "", contactItem.HomeFaxNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.ISDNNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_ISDN, "", contactItem.ISDNNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_MOBILE, "", contactItem.MobileTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.OtherTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_OTHER, "", contactItem.OtherTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.OtherFaxNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_OTHER_FAX, "", contactItem.OtherFaxNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.PagerNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_PAGER, "", contactItem.PagerNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.PrimaryTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_MAIN, "", contactItem.PrimaryTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.RadioTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_RADIO, "", contactItem.RadioTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.TelexNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_TELEX, "", contactItem.TelexNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.TTYTDDTelephoneNumber))
            {
                phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_TTY_TDD, "", contactItem.TTYTDDTelephoneNumber));
            }

            // An address is kept when any of its four parts is set. It is stored as street, city,
            // state and postal code joined by commas, empty parts included: street 1 Main, city X,
            // no state and postal code 100 become 1 Main,X,,100. MergeContact splits this same
            // form back into the four fields.
            if (!string.IsNullOrEmpty(contactItem.HomeAddressStreet) || !string.IsNullOrEmpty(contactItem.HomeAddressCity)
                        || !string.IsNullOrEmpty(contactItem.HomeAddressState) || !string.IsNullOrEmpty(contactItem.HomeAddressPostalCode))
            {
                string post = contactItem.HomeAddressStreet + "," + contactItem.HomeAddressCity + "," + contactItem.HomeAddressState + "," + contactItem.HomeAddressPostalCode;
                posts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_HOME, "", post));
            }
            if (!string.IsNullOrEmpty(contactItem.BusinessAddressStreet) || !string.IsNullOrEmpty(contactItem.BusinessAddressCity)
                        || !string.IsNullOrEmpty(contactItem.BusinessAddressState) || !string.IsNullOrEmpty(contactItem.BusinessAddressPostalCode))
            {
                string post = contactItem.BusinessAddressStreet + "," + contactItem.BusinessAddressCity + "," + contactItem.BusinessAddressState + "," + contactItem.BusinessAddressPostalCode;
                posts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_WORK, "", post));
            }
            if (!string.IsNullOrEmpty(contactItem.OtherAddressStreet) || !string.IsNullOrEmpty(contactItem.OtherAddressCity)
                        || !string.IsNullOrEmpty(contactItem.OtherAddressState) || !string.IsNullOrEmpty(contactItem.OtherAddressPostalCode))
            {
                string post = contactItem.OtherAddressStreet + "," + contactItem.OtherAddressCity + "," + contactItem.OtherAddressState + "," + contactItem.OtherAddressPostalCode;
                posts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_OTHER, "", post));
            }


            // Emails carry the labels Email1 to Email3, and WriteContactItemToContact finds the
            // matching Outlook slot again by this label.
            if (!string.IsNullOrEmpty(contactItem.Email1Address))
            {
                emails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email1", contactItem.Email1Address));
            }
            if (!string.IsNullOrEmpty(contactItem.Email2Address))
            {
                emails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email2", contactItem.Email2Address));
            }
            if (!string.IsNullOrEmpty(contactItem.Email3Address))
            {
                emails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email3", contactItem.Email3Address));
            }

            if (!string.IsNullOrEmpty(contactItem.IMAddress))
            {
                ims.Add(new BasePaarung((int)PaarungType.NONE, (int)ImType.NONE, "IM", contactItem.IMAddress));
            }

            // Company and job title share one Organization entry, which is created when either of
            // them is set.
            if (!string.IsNullOrEmpty(contactItem.CompanyName) || !string.IsNullOrEmpty(contactItem.JobTitle))
            {
                orgas.Add(new Organization((int)PaarungType.NONE, BaseContact.Company.TYPE_WORK, "", contactItem.CompanyName, contactItem.JobTitle));
            }

            // The Outlook body becomes the contact's note, stored with type 0.
            if (!string.IsNullOrEmpty(contactItem.Body))
            {
                notes.Add(new BasePaarung((int)PaarungType.NONE, 0, "", contactItem.Body));
            }

            if (!string.IsNullOrEmpty(contactItem.WebPage))
            {
                sites.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.WebsiteType.TYPE_WORK, "", contactItem.WebPage));
            }

            // Nicknames use the literal type 1, here and in the other two contact methods.
            if (!string.IsNullOrEmpty(contactItem.NickName))
            {
                nicknames.Add(new BasePaarung((int)PaarungType.NONE, 1, "", contactItem.NickName));
            }

            // Dates are stored as yyyy-MM-dd text, the form MergeContact parses back. Dates for
            // which IsNoDate holds are skipped.
            if (!DateTimeUtil.IsNoDate(contactItem.Birthday))
            {
                events.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.EventType.TYPE_BIRTHDAY, "", contactItem.Birthday.ToString("yyyy-MM-dd")));
            }
            if (!DateTimeUtil.IsNoDate(contactItem.Anniversary))
            {
                events.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.EventType.TYPE_ANNIVERSARY, "", contactItem.Anniversary.ToString("yyyy-MM-dd")));
            }
            if (!string.IsNullOrEmpty(contactItem.ManagerName))
            {
                relations.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_MANAGER, "", contactItem.ManagerName));
            }
            if (!string.IsNullOrEmpty(contactItem.AssistantName))
            {
                relations.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_ASSISTANT, "", contactItem.AssistantName));
            }
            if (!string.IsNullOrEmpty(contactItem.Spouse))
            {
                relations.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_SPOUSE, "", contactItem.Spouse));
            }

            // The picture is the attachment named ContactPicture.jpg. It is saved to a new
            // temporary file whose path becomes the photo entry. Only the first such attachment is
            // used, and any failure leaves the contact without a photo.
            if (contactItem.HasPicture)
            {
                try
                {
                    foreach (Attachment att in contactItem.Attachments)
                    {
                        if ("ContactPicture.jpg".Equals(att.DisplayName))
                        {
                            string pictureName = System.IO.Path.GetTempFileName();
                            att.SaveAsFile(pictureName);
                            photos.Add(new BasePaarung((int)PaarungType.NONE, (int)PhotoType.NONE, "", pictureName));
                            break;
                        }
                    }
                }
                catch { }
            }


            result = contact.Save4Sync();
            return result;
        }

        /// <summary>
        /// Deletes the remote counterpart of an item removed locally. A null item or Object returns
        /// false, and so does an Object of the wrong type. In a one-way sync toward Outlook it
        /// returns true without deleting anything.
        /// </summary>
        public bool Delete(SyncItem syncItem)
        {
            if (syncItem == null || syncItem.Object == null)
            {
                return false;
            }
            switch (syncItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    if (syncSettingsInfo.SyncCalendarOneWay)
                    {
                        if (!syncSettingsInfo.SyncCalendarFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    braraRex.BaseSync.Task task = syncItem.Object as braraRex.BaseSync.Task;
                    if (task == null)
                    {
                        return false;
                    }
                    return task.Delete();
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    if (syncSettingsInfo.SyncTaskOneWay)
                    {
                        if (!syncSettingsInfo.SyncTaskFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    task = syncItem.Object as braraRex.BaseSync.Task;
                    if (task == null)
                    {
                        return false;
                    }
                    return task.Delete();
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    if (syncSettingsInfo.SyncNoteOneWay)
                    {
                        if (!syncSettingsInfo.SyncNoteFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    Note note = syncItem.Object as Note;
                    if (note == null)
                    {
                        return false;
                    }
                    return note.Delete();
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    if (syncSettingsInfo.SyncContactOneWay)
                    {
                        if (!syncSettingsInfo.SyncContactFromOutlookToOther)
                        {
                            return true;
                        }
                    }
                    Contact contact = syncItem.Object as Contact;
                    if (contact == null)
                    {
                        return false;
                    }
                    // A contact counts as deleted only when both the contact and its sync record
                    // are removed. The && skips removing the record if deleting the contact fails.
                    return contact.Delete() && ContactSync.DeleteFromDB(syncItem);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Removes by Guid alone, so unlike Delete it needs no loaded Object and ignores the
        /// one-way settings. Events and tasks share one table method.
        /// </summary>
        public bool DeletePermanently(SyncItem syncItem)
        {
            if (syncItem == null)
            {
                return false;
            }
            switch (syncItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    return braraRex.BaseSync.Task.DeletePermanentlyByGuid(syncItem.Guid);
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    return Note.DeletePermanentlyByGuid(syncItem.Guid);
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    return Contact.DeletePermanentlyByGuid(syncItem.Guid) && ContactSync.DeleteFromDB(syncItem);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Copies a local Outlook item (newItem) onto a remote record (oldItem) according to its
        /// type, and returns whether the save succeeded. It returns false when the Outlook object
        /// is missing or the remote Object has the wrong type. After each branch that breaks out of
        /// the switch, the Outlook COM object is released.
        /// </summary>
        public bool WriteNewItemToOldItem(SyncItem newItem, SyncItem oldItem)
        {
            bool result = false;
            if (newItem.Object == null)
            {
                return result;
            }
            switch (newItem.Type)
            {
                case SyncItem.SYNC_ITEM_TYPE_EVENT:
                    braraRex.BaseSync.Task task = oldItem.Object as braraRex.BaseSync.Task;
                    if (task == null)
                    {
                        result = false;
                        break;
                    }
                    //取回时间不一样，
                    if (task.TaskId > 0)
                    {
                        // For a task already stored (positive TaskId), equal modification times to
                        // the second mean the content has not changed. Then only reminders are
                        // reconciled, or nothing is done when reminder sync is off. New tasks
                        // always take the full write further down.
                        int code = DateTimeUtil.CompareDateTimeIgnoreMillisecond(newItem.LastModificationTime, oldItem.LastModificationTime);
                        if (code == 0)
                        {
                            if (syncSettingsInfo.SyncReminder)
                            {
                                OutlookItem outlookItem = null;
                                try
                                {
                                    // The Outlook item is re-fetched through the namespace by its
                                    // entry and store IDs, and the fresh object replaces
                                    // newItem.Object, so the final release acts on it. A failed
                                    // fetch is logged and returns false.
                                    outlookItem = (OutlookItem)newItem.Object;
                                    newItem.Object = nameSpace.GetItemFromID(outlookItem.EntryID, outlookItem.StoreID);
                                }
                                catch (System.Exception)
                                {
                                    LogUtil.AppendLog("error:IsNeedSync - GetItemFromID.");
                                    return false;
                                }
                                // An object that is not an appointment returns false without
                                // writing anything.
                                AppointmentItem ai = newItem.Object as AppointmentItem;
                                if (ai == null)
                                {
                                    return false;
                                }
                                result = WriteAppointmentItemForReminder(ai, task);
                                break;
                            }
                            // The item is unchanged and reminder sync is off, so there is nothing
                            // to write.
                            return true;
                        }
                    }
                    // With the same account on both sides, the Outlook item's Google id is kept on
                    // the task.
                    if (isSameAccount && !string.IsNullOrEmpty(newItem.GoogleId))
                    {
                        task.GcId = newItem.GoogleId;
                    }
                    // The cast throws if newItem.Object is not an AppointmentItem; the task and
                    // note branches cast the same way.
                    result = WriteAppointmentItemToTask((AppointmentItem)newItem.Object, task);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_TASK:
                    task = oldItem.Object as braraRex.BaseSync.Task;
                    if (task == null)
                    {
                        result = false;
                        break;
                    }
                    //取回时间不一样，
                    if (task.TaskId > 0)
                    {
                        int code = DateTimeUtil.CompareDateTimeIgnoreMillisecond(newItem.LastModificationTime, oldItem.LastModificationTime);
                        if (code == 0)
                        {
                            if (syncSettingsInfo.SyncReminder)
                            {
                                OutlookItem outlookItem = null;
                                try
                                {
                                    outlookItem = (OutlookItem)newItem.Object;
                                    newItem.Object = nameSpace.GetItemFromID(outlookItem.EntryID, outlookItem.StoreID);
                                }
                                catch (System.Exception)
                                {
                                    LogUtil.AppendLog("error:IsNeedSync - GetItemFromID.");
                                    return false;
                                }
                                TaskItem ti = newItem.Object as TaskItem;
                                if (ti == null)
                                {
                                    return false;
                                }
                                result = WriteTaskItemForReminder(ti, task);
                                break;
                            }
                            return true;
                        }
                    }
                    if (isSameAccount && !string.IsNullOrEmpty(newItem.GoogleId))
                    {
                        task.GcId = newItem.GoogleId;
                    }
                    result = WriteTaskItemToTask((TaskItem)newItem.Object, task);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_NOTE:
                    Note note = oldItem.Object as Note;
                    if (note == null)
                    {
                        result = false;
                        break;
                    }
                    // Notes have no timestamp check and are rewritten every time.
                    result = WriteNoteItemToNote((NoteItem)newItem.Object, note);
                    break;
                case SyncItem.SYNC_ITEM_TYPE_CONTACT:
                    Contact contact = oldItem.Object as Contact;
                    if (contact == null)
                    {
                        result = false;
                        break;
                    }
                    // After a successful contact write, the sync record takes the raised contact
                    // version as its local version and the Outlook time as its remote update time.
                    // The record is then saved, and that save decides the result.
                    if (WriteContactItemToContact((ContactItem)newItem.Object, contact))
                    {
                        oldItem.LocalVersion = contact.BraraRexVersion;
                        oldItem.RemoteUpdateTime = newItem.LastModificationTime;
                        oldItem.PrivateId = syncSettingsInfo.PCId;
                        result = ContactSync.SaveVersionAndUpdateTime(oldItem);
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                default:
                    result = false;
                    break;
            }

            //手工Dispose本地记录
            try
            {
                // The release runs for every type, including after a failed write, and any error
                // from it is swallowed.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(newItem.Object);
                GC.Collect();
            }
            catch
            {
            }

            return result;

        }

        /// <summary>
        /// Reconciles the reminder of an otherwise unchanged event. With no reminder on either side
        /// it returns true, and a reminder present on one side only is copied to the other. When
        /// both exist and differ, the one-way direction picks the winner; in two-way sync Outlook
        /// wins.
        /// </summary>
        private bool WriteAppointmentItemForReminder(AppointmentItem appoingmentItem, braraRex.BaseSync.Task task)
        {
            if (task.RemindTime == null && !appoingmentItem.ReminderSet)
            {
                return true;
            }
            if (task.RemindTime == null && appoingmentItem.ReminderSet)
            {
                // Outlook stores minutes before the start, while the task stores an absolute time:
                // a start of 10:00 with a 15 minute reminder gives 9:45.
                task.RemindTime = task.StartTime.AddMinutes(-appoingmentItem.ReminderMinutesBeforeStart);
                return task.Save4Sync();
            }
            if (task.RemindTime != null && !appoingmentItem.ReminderSet)
            {
                // The reverse conversion: a start of 10:00 with a reminder at 9:45 gives 15
                // minutes. After Outlook is saved, the task only takes Outlook's new modification
                // time, so the next comparison of times finds them equal.
                TimeSpan ts4 = task.StartTime - (DateTime)task.RemindTime;
                appoingmentItem.ReminderSet = true;
                appoingmentItem.ReminderMinutesBeforeStart = (int)ts4.TotalMinutes;
                appoingmentItem.Save();
                task.UpdateTime = appoingmentItem.LastModificationTime;
                return task.SaveUpdateTime();
            }
            TimeSpan ts2 = task.StartTime - (DateTime)task.RemindTime;
            // TotalMinutes is truncated by the int cast, so a gap of 15.5 minutes compares as 15.
            if (appoingmentItem.ReminderMinutesBeforeStart == (int)ts2.TotalMinutes)
            {
                return true;
            }
            // The reminders differ. In a one-way sync from Outlook, Outlook's value is written to
            // the task. In a one-way sync toward Outlook, the task's value is pushed into Outlook
            // and the task records Outlook's new modification time.
            if (syncSettingsInfo.SyncCalendarOneWay)
            {
                if (syncSettingsInfo.SyncCalendarFromOutlookToOther)
                {
                    task.RemindTime = task.StartTime.AddMinutes(-appoingmentItem.ReminderMinutesBeforeStart);
                    return task.Save4Sync();
                }
                else
                {
                    appoingmentItem.ReminderMinutesBeforeStart = (int)ts2.TotalMinutes;
                    appoingmentItem.Save();
                    task.UpdateTime = appoingmentItem.LastModificationTime;
                    return task.SaveUpdateTime();
                }
            }
            else
            {
                task.RemindTime = task.StartTime.AddMinutes(-appoingmentItem.ReminderMinutesBeforeStart);
                return task.Save4Sync();
            }
        }

        /// <summary>
        /// Copies an Outlook appointment in full onto an event task and saves it with Save4Sync,
        /// whose result is returned.
        /// </summary>
        private bool WriteAppointmentItemToTask(AppointmentItem appointmentItem, braraRex.BaseSync.Task task)
        {
            bool result = false;

            // An importance not found in priorityRef falls back to Normal's index, which is 1.
            int index = Array.IndexOf(priorityRef, appointmentItem.Importance);
            if (index < 0 || index >= priorityRef.Length)
            {
                index = Array.IndexOf(priorityRef, OlImportance.olImportanceNormal);
            }
            task.Priority = index;

            task.StartTime = appointmentItem.Start;//开始时间和结束时间会自动修正秒的误差，加上永远的误差1毫秒
            task.EndTime = appointmentItem.End;

            // An end before the start is repaired: all-day events end one day after the start, and
            // other events become zero length.
            if (task.EndTime.CompareTo(task.StartTime) < 0)
            {
                if (appointmentItem.AllDayEvent)
                {
                    task.EndTime = task.StartTime.AddDays(1);
                }
                else
                {
                    task.EndTime = task.StartTime;
                }
            }

            task.Subject = appointmentItem.Subject;

            // The appointment's folder decides the calendar. A folder whose entry ID GuidDao knows
            // gets its own calendar record through SetCalendar4Event, and any other folder uses
            // defaultCalendar.
            MAPIFolder folder = appointmentItem.Parent as MAPIFolder;
            SyncItem folderSync = GuidDao.GetGuidByEntryId(SyncItem.SYNC_ITEM_TYPE_CALENDAR, folder.EntryID);
            if (folderSync != null)
            {
                folderSync.Object = folder;
                SetCalendar4Event(task, folderSync);
            }
            else
            {
                task.CalendarId = defaultCalendar;
            }

            task.Description = appointmentItem.Body;
            //只修改Repeat,RepeatEndDate，Recurrence在set中不修改数据库

            if (appointmentItem.IsRecurring)
            {
                RecurrencePattern recurrencePattern = appointmentItem.GetRecurrencePattern();
                Recurrence recurrence = task.Recurrence;
                // A task without a Recurrence gets a new one, so the fields set below always have
                // a target.
                if (recurrence == null)
                {
                    recurrence = new Recurrence();
                    task.Recurrence = recurrence;
                }

                // Outlook recurrence types map one to one. Any other type clears Repeat, even
                // though IsRecurring was true.
                if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursDaily)
                {
                    task.Repeat = RepeatType.RepeatTypeDaily;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursWeekly)
                {
                    task.Repeat = RepeatType.RepeatTypeWeekly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursMonthly)
                {
                    task.Repeat = RepeatType.RepeatTypeMonthly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursMonthNth)
                {
                    task.Repeat = RepeatType.RepeatTypeMonthNth;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearly)
                {
                    task.Repeat = RepeatType.RepeatTypeYearly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                {
                    task.Repeat = RepeatType.RepeatTypeYearNth;
                }
                else
                {
                    task.Repeat = RepeatType.RepeatTypeNone;
                }

                // Yearly repeats keep the task's own interval, set to 1 when it is not positive,
                // while other kinds take Outlook's interval. The floor that follows makes every
                // interval at least 1, so an Outlook interval of 0 becomes 1.
                if (task.Repeat != RepeatType.RepeatTypeYearly && task.Repeat != RepeatType.RepeatTypeYearNth)
                {
                    task.RepeatInterval = recurrencePattern.Interval;
                }
                else
                {
                    //按年循环时保留原有的Interval
                    if (task.RepeatInterval <= 0)
                    {
                        task.RepeatInterval = 1;
                    }
                }

                if (task.RepeatInterval < 1)
                {
                    task.RepeatInterval = 1;
                }

                // A pattern with an end date stores that date and turns an open end type into
                // UseDate, leaving any other end type as it was. An open pattern clears the date.
                if (!recurrencePattern.NoEndDate)
                {
                    task.RepeatEndDate = recurrencePattern.PatternEndDate;
                    if (recurrence.EndType == RecurrenceEndType.UseNoDate)
                    {
                        recurrence.EndType = RecurrenceEndType.UseDate;
                    }
                }
                else
                {
                    recurrence.EndType = RecurrenceEndType.UseNoDate;
                    task.RepeatEndDate = null;
                }
                // The raw pattern fields are copied as they are; DayOfWeekMask is Outlook's flag
                // value cast to int.
                recurrence.Occurrences = recurrencePattern.Occurrences;
                recurrence.DayOfMonth = recurrencePattern.DayOfMonth;
                recurrence.MonthOfYear = recurrencePattern.MonthOfYear;
                recurrence.DayOfWeekMask = (int)recurrencePattern.DayOfWeekMask;
                recurrence.Instance = recurrencePattern.Instance;
                recurrence.Regenerate = recurrencePattern.Regenerate;
                //设置最终的值
                task.Recurrence = recurrence;
            }
            else
            {
                task.Repeat = RepeatType.RepeatTypeNone;
            }

            // An event is always stored as incomplete, with normal start and end types. It also
            // takes the Outlook modification time, which later timestamp comparisons rely on.
            task.IsAllDay = appointmentItem.AllDayEvent ? 1 : 0;
            task.Status = Task.TASK_STATUS_INCOMPLETE;
            task.UpdateTime = appointmentItem.LastModificationTime;
            task.StartTimeType = Task.TASK_TIME_NORMAL;
            task.EndTimeType = Task.TASK_TIME_NORMAL;
            task.Type = Task.TASK_TYPE_CALENDAR;

            // Reminders are copied only when reminder sync is on; otherwise the task keeps the
            // value it already had.
            if (syncSettingsInfo.SyncReminder)
            {
                if (appointmentItem.ReminderSet)
                {
                    task.RemindTime = task.StartTime.AddMinutes(-appointmentItem.ReminderMinutesBeforeStart);
                }
                else
                {
                    task.RemindTime = null;
                }
            }

            // AccountId is filled only once, from the cached account, and left alone when it is
            // already set or no account is cached.
            if (account != null && task.AccountId == 0)
            {
                task.AccountId = account.GoogleAccountId;
            }

            task.Location = appointmentItem.Location;

            result = task.Save4Sync();

            return result;
        }

        /// <summary>
        /// Task counterpart of WriteAppointmentItemForReminder. Outlook tasks hold an absolute
        /// reminder time, so values are copied without conversion and compared while ignoring
        /// milliseconds.
        /// </summary>
        private bool WriteTaskItemForReminder(TaskItem taskItem, braraRex.BaseSync.Task task)
        {
            if (task.RemindTime == null && !taskItem.ReminderSet)
            {
                return true;
            }
            int code = 0;
            if (task.RemindTime == null && taskItem.ReminderSet)
            {
                task.RemindTime = taskItem.ReminderTime;
                return task.Save4Sync();
            }
            // The task has a reminder and Outlook does not, so Outlook gets the task's time and is
            // saved. The task then records Outlook's new modification time.
            if (task.RemindTime != null && !taskItem.ReminderSet)
            {
                taskItem.ReminderSet = true;
                taskItem.ReminderTime = (DateTime)task.RemindTime;
                taskItem.Save();
                task.UpdateTime = taskItem.LastModificationTime;
                return task.SaveUpdateTime();
            }
            code = DateTimeUtil.CompareDateTimeIgnoreMillisecond((DateTime)task.RemindTime, taskItem.ReminderTime);
            if (code == 0)
            {
                return true;
            }
            // The reminders differ. A one-way sync from Outlook copies Outlook's time to the task,
            // and a one-way sync toward Outlook pushes the task's time into Outlook. Two-way sync
            // takes Outlook's time.
            if (syncSettingsInfo.SyncTaskOneWay)
            {
                if (syncSettingsInfo.SyncTaskFromOutlookToOther)
                {
                    task.RemindTime = taskItem.ReminderTime;
                    return task.Save4Sync();
                }
                else
                {
                    taskItem.ReminderTime = (DateTime)task.RemindTime;
                    taskItem.Save();
                    task.UpdateTime = taskItem.LastModificationTime;
                    return task.SaveUpdateTime();
                }
            }
            else
            {
                task.RemindTime = taskItem.ReminderTime;
                return task.Save4Sync();
            }
        }

        /// <summary>
        /// Copies an Outlook task in full onto a task record and saves it. Tasks are always stored
        /// as all-day.
        /// </summary>
        private bool WriteTaskItemToTask(TaskItem taskItem, braraRex.BaseSync.Task task)
        {
            bool result = false;
            int index = Array.IndexOf(priorityRef, taskItem.Importance);
            if (index < 0 || index >= priorityRef.Length)
            {
                index = Array.IndexOf(priorityRef, OlImportance.olImportanceNormal);
            }
            task.Priority = index;
            task.IsAllDay = 1;

            DateTime sd = taskItem.StartDate;//开始时间和结束时间会自动修正秒的误差，加上永远的误差1毫秒
            DateTime dd = taskItem.DueDate;
            // Date types: a missing start gives a null start type, and a missing due date makes
            // both types null, even when a start exists. For example, with a start set and no due
            // date both types end up null, and the dates below become today.
            if (DateTimeUtil.IsNoDate(sd))
            {
                task.StartTimeType = Task.TASK_TIME_NULL;
            }
            else
            {
                task.StartTimeType = Task.TASK_TIME_NORMAL;
            }
            if (DateTimeUtil.IsNoDate(dd))
            {
                task.EndTimeType = Task.TASK_TIME_NULL;
                if (task.StartTimeType == Task.TASK_TIME_NORMAL)
                {
                    task.StartTimeType = Task.TASK_TIME_NULL;
                }
            }
            else
            {
                task.EndTimeType = Task.TASK_TIME_NORMAL;
            }
            //任务结束日期不能小于开始日期, 将开始日期设置为最小值
            if (task.StartTimeType == Task.TASK_TIME_NULL && task.EndTimeType == Task.TASK_TIME_NULL)
            {
                // With no dates at all, both become today, which keeps the end from falling before
                // the start.
                task.StartTime = DateTime.Today;
                task.EndTime = task.StartTime;
            }
            else if (task.StartTimeType == Task.TASK_TIME_NULL)
            {
                // With only a due date, the start is set equal to it.
                task.EndTime = dd;
                task.StartTime = task.EndTime;
            }
            else
            {
                task.StartTime = sd;
                task.EndTime = dd;

                // With both dates set, an end before the start is raised to the start.
                if (task.EndTime.CompareTo(task.StartTime) < 0)
                {
                    task.EndTime = task.StartTime;
                }
            }

            task.Subject = taskItem.Subject;

            // The task's folder decides its project the same way an event's folder decides its
            // calendar. ProjectId is 0 when the folder is unknown.
            MAPIFolder folder = taskItem.Parent as MAPIFolder;
            SyncItem folderSync = GuidDao.GetGuidByEntryId(SyncItem.SYNC_ITEM_TYPE_PROJECT, folder.EntryID);
            if (folderSync != null)
            {
                folderSync.Object = folder;
                SetProject4Task(task, folderSync);
            }
            else
            {
                task.ProjectId = 0;
            }

            task.Description = taskItem.Body;
            //只修改Repeat,RepeatEndDate，Recurrence在set中不修改数据库

            if (taskItem.IsRecurring && !taskItem.Complete)
            {
                // Only recurring tasks that are not complete keep a repeat, so a finished
                // recurring Outlook task is stored as non-repeating.
                RecurrencePattern recurrencePattern = taskItem.GetRecurrencePattern();
                Recurrence recurrence = task.Recurrence;
                if (recurrence == null)
                {
                    recurrence = new Recurrence();
                    task.Recurrence = recurrence;
                }

                if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursDaily)
                {
                    task.Repeat = RepeatType.RepeatTypeDaily;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursWeekly)
                {
                    task.Repeat = RepeatType.RepeatTypeWeekly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursMonthly)
                {
                    task.Repeat = RepeatType.RepeatTypeMonthly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursMonthNth)
                {
                    task.Repeat = RepeatType.RepeatTypeMonthNth;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearly)
                {
                    task.Repeat = RepeatType.RepeatTypeYearly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                {
                    task.Repeat = RepeatType.RepeatTypeYearNth;
                }
                else
                {
                    task.Repeat = RepeatType.RepeatTypeNone;
                }

                // Yearly patterns without regeneration, and YearNth patterns, keep the task's
                // interval. Other patterns, including regenerating yearly ones, take Outlook's
                // interval, and then the floor of 1 applies.
                if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearly && !recurrencePattern.Regenerate
                    || recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                {
                    //按年循环时保留原有的Interval
                    if (task.RepeatInterval <= 0)
                    {
                        task.RepeatInterval = 1;
                    }
                }
                else
                {
                    task.RepeatInterval = recurrencePattern.Interval;
                }

                if (task.RepeatInterval < 1)
                {
                    task.RepeatInterval = 1;
                }

                if (!recurrencePattern.NoEndDate)
                {
                    task.RepeatEndDate = recurrencePattern.PatternEndDate;
                    if (recurrence.EndType == RecurrenceEndType.UseNoDate)
                    {
                        recurrence.EndType = RecurrenceEndType.UseDate;
                    }
                }
                else
                {
                    recurrence.EndType = RecurrenceEndType.UseNoDate;
                    task.RepeatEndDate = null;
                }
                recurrence.Occurrences = recurrencePattern.Occurrences;
                recurrence.DayOfMonth = recurrencePattern.DayOfMonth;
                recurrence.MonthOfYear = recurrencePattern.MonthOfYear;
                recurrence.DayOfWeekMask = (int)recurrencePattern.DayOfWeekMask;
                recurrence.Instance = recurrencePattern.Instance;
                recurrence.Regenerate = recurrencePattern.Regenerate;

                //outlook需要结束时间，但iShare在循环的情况下不需要结束时间
                if (recurrence.Regenerate && !recurrencePattern.NoEndDate)
                {
                    // Regenerating patterns override the end type chosen above: with an end date
                    // they use UseOccurrence, and without one they are open.
                    recurrence.EndType = RecurrenceEndType.UseOccurrence;
                }
                else if (recurrence.Regenerate && recurrencePattern.NoEndDate)
                {
                    recurrence.EndType = RecurrenceEndType.UseNoDate;
                }

                //outlook中每天的任务有疑问
                if (recurrencePattern.Regenerate && recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursDaily)
                {
                    recurrencePattern.NoEndDate = false;
                    recurrencePattern.Occurrences = 2;
                    TimeSpan ts = recurrencePattern.PatternEndDate.Subtract(recurrencePattern.PatternStartDate);
                    int dayDiff = ts.Days;
                    if (dayDiff > recurrencePattern.Interval)
                    {
                        task.Repeat = RepeatType.RepeatTypeWeekly;
                    }
                }

                //设置最终的值
                task.Recurrence = recurrence;
            }
            else
            {
                task.Repeat = RepeatType.RepeatTypeNone;
            }

            // Status follows Outlook completion, and a completed recurring Outlook task also has
            // its pattern cleared on the Outlook item.
            task.Status = taskItem.Complete ? Task.TASK_STATUS_COMPLETE : Task.TASK_STATUS_INCOMPLETE;
            if (taskItem.Complete && taskItem.IsRecurring)
            {
                //清除循环
                taskItem.ClearRecurrencePattern();
            }
            task.UpdateTime = taskItem.LastModificationTime;
            task.Type = Task.TASK_TYPE_TASK;

            // As for events, reminders are copied only when reminder sync is on, and a task
            // without an Outlook reminder gets null.
            if (syncSettingsInfo.SyncReminder)
            {
                if (taskItem.ReminderSet)
                {
                    task.RemindTime = taskItem.ReminderTime;
                }
                else
                {
                    task.RemindTime = null;
                }
            }

            result = task.Save4Sync();
            return result;
        }

        /// <summary>
        /// Builds a Project from the folder's sync record and the folder name, stores it with
        /// UniqueSave, and links the task to the saved project.
        /// </summary>
        private void SetProject4Task(braraRex.BaseSync.Task task, SyncItem projectItem)
        {
            MAPIFolder folder = projectItem.Object as MAPIFolder;

            braraRex.BaseSync.Project project = new braraRex.BaseSync.Project();
            project.Guid = projectItem.Guid;
            project.GcId = projectItem.GoogleId;
            project.Name = folder.Name;
            project.UniqueSave();
            task.ProjectId = project.ProjectId;
            task.Project = project;
        }

        /// <summary>
        /// Builds a calendar from the folder's sync record, taking its Guid and GoogleId from the
        /// record and its name from the folder. It is stored with UniqueSave, and the task is then
        /// linked to the saved calendar.
        /// </summary>
        private void SetCalendar4Event(braraRex.BaseSync.Task task, SyncItem calendarItem)
        {
            MAPIFolder folder = calendarItem.Object as MAPIFolder;
            SyncService.Domain.Calendar calendar = new SyncService.Domain.Calendar();
            calendar.Guid = calendarItem.Guid;
            calendar.GcId = calendarItem.GoogleId;
            calendar.Name = folder.Name;
            try
            {
                // A calendar with a Google id but no GoogleItem gets one for the cached account,
                // with ItemId 0. Errors from this step are swallowed so the calendar is still
                // saved.
                if (!string.IsNullOrEmpty(calendar.GcId) && calendar.GoogleItem == null && account != null)
                {
                    GoogleItem googleItem = new GoogleItem();
                    googleItem.GoogleAccountId = account.GoogleAccountId;
                    googleItem.ItemId = 0;
                    calendar.GoogleItem = googleItem;
                }
            }
            catch
            {
            }
            calendar.UniqueSave();
            task.CalendarId = calendar.CalendarId;
            task.Calendar = calendar;
        }
        /// <summary>
        /// Builds a note folder from the folder's sync record and name, stores it with UniqueSave
        /// and links the note to it.
        /// </summary>
        private void SetNoteFolder4Note(Note note, SyncItem noteFolderItem)
        {
            MAPIFolder folder = noteFolderItem.Object as MAPIFolder;

            NoteFolder noteFolder = new NoteFolder();
            noteFolder.Guid = noteFolderItem.Guid;
            noteFolder.Name = folder.Name;
            noteFolder.UniqueSave();
            note.NoteFolderId = noteFolder.NoteFolderId;
            note.NoteFolder = noteFolder;
        }

        /// <summary>
        /// Notes take only their body, modification time and folder. A note in a folder unknown to
        /// GuidDao keeps its current folder.
        /// </summary>
        private bool WriteNoteItemToNote(NoteItem noteItem, Note note)
        {
            note.Description = noteItem.Body;
            note.UpdateTime = noteItem.LastModificationTime;
            MAPIFolder folder = noteItem.Parent as MAPIFolder;
            SyncItem folderSync = GuidDao.GetGuidByEntryId(SyncItem.SYNC_ITEM_TYPE_NOTE_FOLDER, folder.EntryID);
            if (folderSync != null)
            {
                folderSync.Object = folder;
                SetNoteFolder4Note(note, folderSync);
            }
            return note.Save4Sync();
        }

        /// <summary>
        /// Updates an existing remote contact from Outlook, field by field. For each Outlook slot
        /// the matching entry is found by type, by label or by position. A present Outlook value
        /// overwrites that entry or adds one, and an empty value marks the entry deleted. The
        /// version is raised once and the contact saved.
        /// </summary>
        private bool WriteContactItemToContact(ContactItem contactItem, Contact contact)
        {
            bool result = false;
            contact.NamePrefix = contactItem.Title ?? "";
            contact.GivenName = contactItem.FirstName ?? "";
            contact.FamilyName = contactItem.LastName ?? "";
            contact.MiddleName = contactItem.MiddleName ?? "";
            contact.NameSuffix = contactItem.Suffix ?? "";
            contact.PhoneticGivenName = contactItem.YomiFirstName ?? "";
            contact.PhoneticFamilyName = contactItem.YomiLastName ?? "";
            List<BasePaarung> emails = contact.Email;
            List<BasePaarung> events = contact.ContactEvent;
            List<BasePaarung> ims = contact.Im;
            List<BasePaarung> nicknames = contact.Nickname;
            List<BasePaarung> notes = contact.Note;
            List<Organization> orgas = contact.Organization;
            List<BasePaarung> phones = contact.PhoneNumber;
            List<BasePaarung> photos = contact.Photo;
            List<BasePaarung> relations = contact.Relation;
            List<BasePaarung> posts = contact.PostalAddress;
            List<BasePaarung> sites = contact.Website;

            // Phone slots follow one pattern. With no entry of the slot's type, a similar number
            // already on the contact is retyped instead of being duplicated, or else a labelled
            // entry is added. With an entry, the Outlook number replaces its content, or an empty
            // Outlook slot marks it deleted.
            BasePaarung assistant = GetPhone(phones, BaseContact.Phone.TYPE_ASSISTANT);
            if (assistant == null)
            {
                if (!string.IsNullOrEmpty(contactItem.AssistantTelephoneNumber))
                {
                    // IsExistedPhone matches by substring in either direction, so 123456 and +86
                    // 123456 count as the same number.
                    int index = IsExistedPhone(phones, contactItem.AssistantTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_ASSISTANT, "Assistant", contactItem.AssistantTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_ASSISTANT;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.AssistantTelephoneNumber))
            {
                assistant.Content = contactItem.AssistantTelephoneNumber;
            }
            else
            {
                assistant.IsDeleted = true;
            }

            BasePaarung business = GetPhone(phones, BaseContact.Phone.TYPE_WORK);
            if (business == null)
            {
                if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.BusinessTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_WORK, "Business", contactItem.BusinessTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_WORK;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
            {
                business.Content = contactItem.BusinessTelephoneNumber;
            }
            else
            {
                business.IsDeleted = true;
            }

            BasePaarung business2 = GetPhone(phones, BaseContact.Phone.TYPE_WORK_MOBILE);
            if (business2 == null)
            {
                if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.Business2TelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_WORK, "Business 2", contactItem.Business2TelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_WORK;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
            {
                business2.Content = contactItem.Business2TelephoneNumber;
            }
            else
            {
                business2.IsDeleted = true;
            }

            BasePaarung businessFax = GetPhone(phones, BaseContact.Phone.TYPE_FAX_WORK);
            if (businessFax == null)
            {
                if (!string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.BusinessFaxNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_FAX_WORK, "Business Fax", contactItem.BusinessFaxNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_FAX_WORK;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
            {
                businessFax.Content = contactItem.BusinessFaxNumber;
            }
            else
            {
                businessFax.IsDeleted = true;
            }

            BasePaarung callback = GetPhone(phones, BaseContact.Phone.TYPE_CALLBACK);
            if (callback == null)
            {
                if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.CallbackTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_CALLBACK, "Callback", contactItem.CallbackTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_CALLBACK;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
            {
                callback.Content = contactItem.CallbackTelephoneNumber;
            }
            else
            {
                callback.IsDeleted = true;
            }

            BasePaarung car = GetPhone(phones, BaseContact.Phone.TYPE_CAR);
            if (car == null)
            {
                if (!string.IsNullOrEmpty(contactItem.CarTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.CarTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_CAR, "Car", contactItem.CarTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_CAR;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.CarTelephoneNumber))
            {
                car.Content = contactItem.CarTelephoneNumber;
            }
            else
            {
                car.IsDeleted = true;
            }

            BasePaarung company = GetPhone(phones, BaseContact.Phone.TYPE_COMPANY_MAIN);
            if (company == null)
            {
                if (!string.IsNullOrEmpty(contactItem.CompanyMainTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.CompanyMainTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_COMPANY_MAIN, "Company", contactItem.CompanyMainTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_COMPANY_MAIN;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.CompanyMainTelephoneNumber))
            {
                company.Content = contactItem.CompanyMainTelephoneNumber;
            }
            else
            {
                company.IsDeleted = true;
            }

            BasePaarung home = GetPhone(phones, BaseContact.Phone.TYPE_HOME);
            if (home == null)
            {
                if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.HomeTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_HOME, "Home", contactItem.HomeTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_HOME;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
            {
                home.Content = contactItem.HomeTelephoneNumber;
            }
            else
            {
                home.IsDeleted = true;
            }

            BasePaarung homeFax = GetPhone(phones, BaseContact.Phone.TYPE_FAX_HOME);
            if (homeFax == null)
            {
                if (!string.IsNullOrEmpty(contactItem.HomeFaxNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.HomeFaxNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_FAX_HOME, "Home Fax", contactItem.HomeFaxNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_FAX_HOME;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.HomeFaxNumber))
            {
                homeFax.Content = contactItem.HomeFaxNumber;
            }
            else
            {
                homeFax.IsDeleted = true;
            }

            BasePaarung isdn = GetPhone(phones, BaseContact.Phone.TYPE_ISDN);
            if (isdn == null)
            {
                if (!string.IsNullOrEmpty(contactItem.ISDNNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.ISDNNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_ISDN, "ISDN", contactItem.ISDNNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_ISDN;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.ISDNNumber))
            {
                isdn.Content = contactItem.ISDNNumber;
            }
            else
            {
                isdn.IsDeleted = true;
            }

            BasePaarung mobile = GetPhone(phones, BaseContact.Phone.TYPE_MOBILE);
            if (mobile == null)
            {
                if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.MobileTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_MOBILE, "Mobile", contactItem.MobileTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_MOBILE;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
            {
                mobile.Content = contactItem.MobileTelephoneNumber;
            }
            else
            {
                mobile.IsDeleted = true;
            }

            BasePaarung other = GetPhone(phones, BaseContact.Phone.TYPE_OTHER);
            if (other == null)
            {
                if (!string.IsNullOrEmpty(contactItem.OtherTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.OtherTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_OTHER, "Other", contactItem.OtherTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_OTHER;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.OtherTelephoneNumber))
            {
                other.Content = contactItem.OtherTelephoneNumber;
            }
            else
            {
                other.IsDeleted = true;
            }

            BasePaarung otherFax = GetPhone(phones, BaseContact.Phone.TYPE_OTHER_FAX);
            if (otherFax == null)
            {
                if (!string.IsNullOrEmpty(contactItem.OtherFaxNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.OtherFaxNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_OTHER_FAX, "Other Fax", contactItem.OtherFaxNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_OTHER_FAX;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.OtherFaxNumber))
            {
                otherFax.Content = contactItem.OtherFaxNumber;
            }
            else
            {
                otherFax.IsDeleted = true;
            }

            BasePaarung pager = GetPhone(phones, BaseContact.Phone.TYPE_PAGER);
            if (pager == null)
            {
                if (!string.IsNullOrEmpty(contactItem.PagerNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.PagerNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_PAGER, "Pager", contactItem.PagerNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_PAGER;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.PagerNumber))
            {
                pager.Content = contactItem.PagerNumber;
            }
            else
            {
                pager.IsDeleted = true;
            }

            BasePaarung primary = GetPhone(phones, BaseContact.Phone.TYPE_MAIN);
            if (primary == null)
            {
                if (!string.IsNullOrEmpty(contactItem.PrimaryTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.PrimaryTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_MAIN, "Primary", contactItem.PrimaryTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_MAIN;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.PrimaryTelephoneNumber))
            {
                primary.Content = contactItem.PrimaryTelephoneNumber;
            }
            else
            {
                primary.IsDeleted = true;
            }

            BasePaarung radio = GetPhone(phones, BaseContact.Phone.TYPE_RADIO);
            if (radio == null)
            {
                if (!string.IsNullOrEmpty(contactItem.RadioTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.RadioTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_RADIO, "Radio", contactItem.RadioTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_RADIO;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.RadioTelephoneNumber))
            {
                radio.Content = contactItem.RadioTelephoneNumber;
            }
            else
            {
                radio.IsDeleted = true;
            }

            BasePaarung telex = GetPhone(phones, BaseContact.Phone.TYPE_TELEX);
            if (telex == null)
            {
                if (!string.IsNullOrEmpty(contactItem.TelexNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.TelexNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_TELEX, "Telex", contactItem.TelexNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_TELEX;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.TelexNumber))
            {
                telex.Content = contactItem.TelexNumber;
            }
            else
            {
                telex.IsDeleted = true;
            }

            BasePaarung tty = GetPhone(phones, BaseContact.Phone.TYPE_TTY_TDD);
            if (tty == null)
            {
                if (!string.IsNullOrEmpty(contactItem.TTYTDDTelephoneNumber))
                {
                    int index = IsExistedPhone(phones, contactItem.TTYTDDTelephoneNumber);
                    if (index < 0)
                    {
                        phones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_TTY_TDD, "TTY/TDD", contactItem.TTYTDDTelephoneNumber));
                    }
                    else
                    {
                        phones[index].Type = BaseContact.Phone.TYPE_TTY_TDD;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.TTYTDDTelephoneNumber))
            {
                tty.Content = contactItem.TTYTDDTelephoneNumber;
            }
            else
            {
                tty.IsDeleted = true;
            }

            // Addresses follow the same pattern, keyed by address type but without the
            // similar-value check. The four parts are joined with commas as in
            // AddContactByContactItem.
            BasePaarung homeAdd = GetPostalAddress(posts, BaseContact.StructuredPostal.TYPE_HOME);
            if (homeAdd == null)
            {
                if (!string.IsNullOrEmpty(contactItem.HomeAddressStreet) || !string.IsNullOrEmpty(contactItem.HomeAddressCity)
                            || !string.IsNullOrEmpty(contactItem.HomeAddressState) || !string.IsNullOrEmpty(contactItem.HomeAddressPostalCode))
                {
                    string post = contactItem.HomeAddressStreet + "," + contactItem.HomeAddressCity + "," + contactItem.HomeAddressState + "," + contactItem.HomeAddressPostalCode;
                    posts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_HOME, "", post));
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.HomeAddressStreet) || !string.IsNullOrEmpty(contactItem.HomeAddressCity)
                        || !string.IsNullOrEmpty(contactItem.HomeAddressState) || !string.IsNullOrEmpty(contactItem.HomeAddressPostalCode))
            {
                string post = contactItem.HomeAddressStreet + "," + contactItem.HomeAddressCity + "," + contactItem.HomeAddressState + "," + contactItem.HomeAddressPostalCode;
                homeAdd.Content = post;
            }
            else
            {
                homeAdd.IsDeleted = true;
            }

            BasePaarung businessAdd = GetPostalAddress(posts, BaseContact.StructuredPostal.TYPE_WORK);
            if (businessAdd == null)
            {
                if (!string.IsNullOrEmpty(contactItem.BusinessAddressStreet) || !string.IsNullOrEmpty(contactItem.BusinessAddressCity)
                            || !string.IsNullOrEmpty(contactItem.BusinessAddressState) || !string.IsNullOrEmpty(contactItem.BusinessAddressPostalCode))
                {
                    string post = contactItem.BusinessAddressStreet + "," + contactItem.BusinessAddressCity + "," + contactItem.BusinessAddressState + "," + contactItem.BusinessAddressPostalCode;
                    posts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_WORK, "", post));
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.BusinessAddressStreet) || !string.IsNullOrEmpty(contactItem.BusinessAddressCity)
                        || !string.IsNullOrEmpty(contactItem.BusinessAddressState) || !string.IsNullOrEmpty(contactItem.BusinessAddressPostalCode))
            {
                string post = contactItem.BusinessAddressStreet + "," + contactItem.BusinessAddressCity + "," + contactItem.BusinessAddressState + "," + contactItem.BusinessAddressPostalCode;
                businessAdd.Content = post;
            }
            else
            {
                businessAdd.IsDeleted = true;
            }


            BasePaarung otheAdd = GetPostalAddress(posts, BaseContact.StructuredPostal.TYPE_OTHER);
            if (otheAdd == null)
            {
                if (!string.IsNullOrEmpty(contactItem.OtherAddressStreet) || !string.IsNullOrEmpty(contactItem.OtherAddressCity)
                            || !string.IsNullOrEmpty(contactItem.OtherAddressState) || !string.IsNullOrEmpty(contactItem.OtherAddressPostalCode))
                {
                    string post = contactItem.OtherAddressStreet + "," + contactItem.OtherAddressCity + "," + contactItem.OtherAddressState + "," + contactItem.OtherAddressPostalCode;
                    posts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_OTHER, "", post));
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.OtherAddressStreet) || !string.IsNullOrEmpty(contactItem.OtherAddressCity)
                        || !string.IsNullOrEmpty(contactItem.OtherAddressState) || !string.IsNullOrEmpty(contactItem.OtherAddressPostalCode))
            {
                string post = contactItem.OtherAddressStreet + "," + contactItem.OtherAddressCity + "," + contactItem.OtherAddressState + "," + contactItem.OtherAddressPostalCode;
                otheAdd.Content = post;
            }
            else
            {
                otheAdd.IsDeleted = true;
            }

            // Emails are found by their Email1 to Email3 label. An existing entry with the same
            // address takes over the label instead of a duplicate being added.
            BasePaarung email1 = GetEmailAddress(emails, 1);
            if (email1 == null)
            {
                if (!string.IsNullOrEmpty(contactItem.Email1Address))
                {
                    int index = IsExistedEmail(emails, contactItem.Email1Address.Trim());
                    if (index < 0)
                    {
                        emails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email1", contactItem.Email1Address));
                    }
                    else
                    {
                        emails[index].Type = (int)MailType.NONE;
                        emails[index].Label = "Email1";
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.Email1Address))
            {
                email1.Content = contactItem.Email1Address;
            }
            else
            {
                email1.IsDeleted = true;
            }

            BasePaarung email2 = GetEmailAddress(emails, 2);
            if (email2 == null)
            {
                if (!string.IsNullOrEmpty(contactItem.Email2Address))
                {
                    int index = IsExistedEmail(emails, contactItem.Email2Address.Trim());
                    if (index < 0)
                    {
                        emails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email2", contactItem.Email2Address));
                    }
                    else
                    {
                        emails[index].Type = (int)MailType.NONE;
                        emails[index].Label = "Email2";
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.Email2Address))
            {
                email2.Content = contactItem.Email2Address;
            }
            else
            {
                email2.IsDeleted = true;
            }


            BasePaarung email3 = GetEmailAddress(emails, 3);
            if (email3 == null)
            {
                if (!string.IsNullOrEmpty(contactItem.Email3Address))
                {
                    int index = IsExistedEmail(emails, contactItem.Email3Address.Trim());
                    if (index < 0)
                    {
                        emails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email3", contactItem.Email3Address));
                    }
                    else
                    {
                        emails[index].Type = (int)MailType.NONE;
                        emails[index].Label = "Email3";
                    }
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.Email3Address))
            {
                email3.Content = contactItem.Email3Address;
            }
            else
            {
                email3.IsDeleted = true;
            }


            // Only the first IM entry is synced; any further entries are left untouched.
            if (ims.Count > 0)
            {
                BasePaarung im = ims[0];
                if (!string.IsNullOrEmpty(contactItem.IMAddress))
                {
                    im.Content = contactItem.IMAddress;
                }
                else
                {
                    im.IsDeleted = true;
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.IMAddress))
            {
                ims.Add(new BasePaarung((int)PaarungType.NONE, (int)ImType.NONE, "IM", contactItem.IMAddress));
            }


            // Only the first Organization is updated or deleted, using both company name and job
            // title.
            if (orgas.Count > 0)
            {
                Organization orga = orgas[0];
                if (!string.IsNullOrEmpty(contactItem.CompanyName) || !string.IsNullOrEmpty(contactItem.JobTitle))
                {
                    orga.Company = contactItem.CompanyName;
                    orga.JobTitle = contactItem.JobTitle;
                }
                else
                {
                    orga.IsDeleted = true;
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.CompanyName) || !string.IsNullOrEmpty(contactItem.JobTitle))
            {
                orgas.Add(new Organization((int)PaarungType.NONE, BaseContact.Company.TYPE_WORK, "", contactItem.CompanyName, contactItem.JobTitle));
            }


            // Only the first note entry mirrors the Outlook body.
            if (notes.Count > 0)
            {
                BasePaarung note = notes[0];
                if (!string.IsNullOrEmpty(contactItem.Body))
                {
                    note.Content = contactItem.Body;
                }
                else
                {
                    note.IsDeleted = true;
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.Body))
            {
                notes.Add(new BasePaarung((int)PaarungType.NONE, 0, "", contactItem.Body));
            }


            if (!string.IsNullOrEmpty(contactItem.WebPage))
            {
                BasePaarung site = GetWebsite(sites, contactItem.WebPage);
                if (site != null)
                {
                    site.Content = contactItem.WebPage;
                }
                else
                {
                    sites.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.WebsiteType.TYPE_WORK, "", contactItem.WebPage));
                }
            }

            // Only the first nickname is synced, with the same delete rule as IM and note.
            if (nicknames.Count > 0)
            {
                BasePaarung nn = nicknames[0];
                if (!string.IsNullOrEmpty(contactItem.NickName))
                {
                    nn.Content = contactItem.NickName;
                }
                else
                {
                    nn.IsDeleted = true;
                }
            }
            else if (!string.IsNullOrEmpty(contactItem.NickName))
            {
                nicknames.Add(new BasePaarung((int)PaarungType.NONE, 1, "", contactItem.NickName));
            }


            // An existing birthday or anniversary is overwritten with yyyy-MM-dd text or marked
            // deleted when Outlook has no date; a missing one is added.
            if (!DateTimeUtil.IsNoDate(contactItem.Birthday))
            {
                BasePaarung birth = GetEvent(events, BaseContact.EventType.TYPE_BIRTHDAY);
                if (birth != null)
                {
                    birth.Content = contactItem.Birthday.ToString("yyyy-MM-dd");
                }
                else
                {
                    events.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.EventType.TYPE_BIRTHDAY, "", contactItem.Birthday.ToString("yyyy-MM-dd")));
                }
            }
            else
            {
                BasePaarung birth = GetEvent(events, BaseContact.EventType.TYPE_BIRTHDAY);
                if (birth != null)
                {
                    birth.IsDeleted = true;
                }
            }
            if (!DateTimeUtil.IsNoDate(contactItem.Anniversary))
            {
                BasePaarung anni = GetEvent(events, BaseContact.EventType.TYPE_ANNIVERSARY);
                if (anni != null)
                {
                    anni.Content = contactItem.Anniversary.ToString("yyyy-MM-dd");
                }
                else
                {
                    events.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.EventType.TYPE_ANNIVERSARY, "", contactItem.Anniversary.ToString("yyyy-MM-dd")));
                }
            }
            else
            {
                BasePaarung anni = GetEvent(events, BaseContact.EventType.TYPE_ANNIVERSARY);
                if (anni != null)
                {
                    anni.IsDeleted = true;
                }
            }


            // Manager, assistant and spouse each map to the first relation of their type, using
            // the same overwrite, add or delete rule.
            if (!string.IsNullOrEmpty(contactItem.ManagerName))
            {
                BasePaarung man = GetRelation(relations, BaseContact.RelationType.TYPE_MANAGER);
                if (man != null)
                {
                    man.Content = contactItem.ManagerName;
                }
                else
                {
                    relations.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_MANAGER, "", contactItem.ManagerName));
                }
            }
            else
            {
                BasePaarung man = GetRelation(relations, BaseContact.RelationType.TYPE_MANAGER);
                if (man != null)
                {
                    man.IsDeleted = true;
                }
            }
            if (!string.IsNullOrEmpty(contactItem.AssistantName))
            {
                BasePaarung assis = GetRelation(relations, BaseContact.RelationType.TYPE_ASSISTANT);
                if (assis != null)
                {
                    assis.Content = contactItem.AssistantName;
                }
                else
                {
                    relations.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_ASSISTANT, "", contactItem.AssistantName));
                }
            }
            else
            {
                BasePaarung assis = GetRelation(relations, BaseContact.RelationType.TYPE_ASSISTANT);
                if (assis != null)
                {
                    assis.IsDeleted = true;
                }
            }
            if (!string.IsNullOrEmpty(contactItem.Spouse))
            {
                BasePaarung spouse = GetRelation(relations, BaseContact.RelationType.TYPE_SPOUSE);
                if (spouse != null)
                {
                    spouse.Content = contactItem.Spouse;
                }
                else
                {
                    relations.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_SPOUSE, "", contactItem.Spouse));
                }
            }
            else
            {
                BasePaarung spouse = GetRelation(relations, BaseContact.RelationType.TYPE_SPOUSE);
                if (spouse != null)
                {
                    spouse.IsDeleted = true;
                }
            }

            // A picture is added only when the contact has no stored photo (PhotoId not positive),
            // so an existing photo is never replaced from Outlook.
            if (contactItem.HasPicture)
            {
                if (contact.PhotoId <= 0)
                {
                    try
                    {
                        foreach (Attachment att in contactItem.Attachments)
                        {
                            if ("ContactPicture.jpg".Equals(att.DisplayName))
                            {
                                string pictureName = System.IO.Path.GetTempFileName();
                                att.SaveAsFile(pictureName);

                                photos.Add(new BasePaarung((int)PaarungType.NONE, (int)PhotoType.NONE, "", pictureName));
                                break;
                            }
                        }
                    }
                    catch { }
                }
            }
            // The version is raised on every write, so it changes even when no field did.
            contact.BraraRexVersion++;//更新版本

            result = contact.Save4Sync();
            return result;
        }


        /// <summary>
        /// Returns the index of the first entry whose trimmed content contains the trimmed number,
        /// or is contained in it, and -1 otherwise. An entry with empty content matches any number,
        /// since every string contains the empty string.
        /// </summary>
        private int IsExistedPhone(List<BasePaarung> phones, string phone)
        {
            int result = -1;
            if (phones == null || phones.Count == 0)
            {
                return result;
            }
            phone = phone.Trim();
            for (int i = 0; i < phones.Count; i++)
            {
                if (phone.Contains(phones[i].Content.Trim()) || phones[i].Content.Trim().Contains(phone))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first entry of the given type, including entries already marked deleted.
        /// </summary>
        private BasePaarung GetPhone(List<BasePaarung> phones, int type)
        {
            if (phones != null)
            {
                for (int i = 0; i < phones.Count; i++)
                {
                    if (phones[i].Type == type)
                    {
                        return phones[i];
                    }
                }
            }
            return null;
        }

        private BasePaarung GetPostalAddress(List<BasePaarung> posts, int type)
        {
            if (posts != null)
            {
                for (int i = 0; i < posts.Count; i++)
                {
                    if (posts[i].Type == type)
                    {
                        return posts[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// n values of 1 and 2 pick Email1 and Email2, and any other value picks Email3. An empty
        /// list returns null.
        /// </summary>
        private BasePaarung GetEmailAddress(List<BasePaarung> emails, int n)
        {
            if (emails != null && emails.Count > 0)
            {
                string label = "";
                switch (n)
                {
                    case 1:
                        label = "Email1";
                        break;
                    case 2:
                        label = "Email2";
                        break;
                    default:
                        label = "Email3";
                        break;
                }

                for (int i = 0; i < emails.Count; i++)
                {
                    if (label.Equals(emails[i].Label))
                    {
                        return emails[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares exactly and case-sensitively against each trimmed address; callers pass a value
        /// that is already trimmed.
        /// </summary>
        private int IsExistedEmail(List<BasePaarung> emails, string email)
        {
            int result = -1;
            if (emails == null || emails.Count == 0)
            {
                return result;
            }
            for (int i = 0, count = emails.Count; i < count; i++)
            {
                if (email.Equals(emails[i].Content.Trim()))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        private BasePaarung GetWebsite(List<BasePaarung> websites, string website)
        {
            if (websites != null)
            {
                for (int i = 0; i < websites.Count; i++)
                {
                    if (websites[i].Content == website)
                    {
                        return websites[i];
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(websites[i].Content) && !string.IsNullOrEmpty(website))
                        {
                            string temp1 = websites[i].Content;
                            if (temp1.Contains("http://"))
                            {
                                temp1 = temp1.Substring("http://".Length);
                            }
                            if (temp1.Contains("https://"))
                            {
                                temp1 = temp1.Substring("https://".Length);
                            }
                            string temp2 = website;
                            if (temp2.Contains("http://"))
                            {
                                temp2 = temp2.Substring("http://".Length);
                            }
                            if (temp2.Contains("https://"))
                            {
                                temp2 = temp2.Substring("https://".Length);
                            }
                            if (temp1 == temp2)
                            {
                                return websites[i];
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first event of the given type, or null.
        /// </summary>
        private BasePaarung GetEvent(List<BasePaarung> events, int type)
        {
            if (events != null)
            {
                for (int i = 0; i < events.Count; i++)
                {
                    if (events[i].Type == type)
                    {
                        return events[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first relation of the given type, or null.
        /// </summary>
        private BasePaarung GetRelation(List<BasePaarung> relations, int type)
        {
            if (relations != null)
            {
                for (int i = 0; i < relations.Count; i++)
                {
                    if (relations[i].Type == type)
                    {
                        return relations[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Merges a local Outlook contact with the remote contact paired to it by
        /// GetNewContactByLocalContact, then links both under the remote Guid. addToLocal decides
        /// the flow: when true, Outlook values are merged into the remote Contact; otherwise remote
        /// values fill the Outlook ContactItem. Each side is saved only if something was merged
        /// into it.
        /// </summary>
        public bool MergeContact(SyncItem localItem, SyncItem remoteItem)
        {
            bool localHasMergedRemote = false, remoteHasMergedLocal = false;

            bool addToLocal = false;
            // A one-way sync toward Outlook leaves addToLocal false, and two-way sync sets it only
            // when conflicts prefer Outlook.
            if (syncSettingsInfo.SyncContactOneWay)
            {
                if (syncSettingsInfo.SyncContactFromOutlookToOther)
                {
                    addToLocal = true;
                }
            }
            else
            {
                if (syncSettingsInfo.SyncContactFromOutlookToOtherIfConflict)
                {
                    addToLocal = true;
                }
            }

            // Both casts throw if the items do not hold the expected objects.
            ContactItem contactItem = (ContactItem)localItem.Object;
            Contact contact = (Contact)remoteItem.Object;

            // The Outlook phones are collected first, including the second home number, and each
            // one is labelled with its slot name.
            List<BasePaarung> newPhones = new List<BasePaarung>();
            if (!string.IsNullOrEmpty(contactItem.AssistantTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_ASSISTANT, "Assistant", contactItem.AssistantTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_WORK, "Business", contactItem.BusinessTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_WORK, "Business 2", contactItem.Business2TelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.BusinessFaxNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_FAX_WORK, "Business Fax", contactItem.BusinessFaxNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_CALLBACK, "Callback", contactItem.CallbackTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.CarTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_CAR, "Car", contactItem.CarTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.CompanyMainTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_COMPANY_MAIN, "Company", contactItem.CompanyMainTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_HOME, "Home", contactItem.HomeTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.Home2TelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_HOME, "Home2", contactItem.Home2TelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.HomeFaxNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_FAX_HOME, "Home Fax", contactItem.HomeFaxNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.ISDNNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_ISDN, "ISDN", contactItem.ISDNNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_MOBILE, "Mobile", contactItem.MobileTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.OtherTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_OTHER, "Other", contactItem.OtherTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.OtherFaxNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_OTHER_FAX, "Other Fax", contactItem.OtherFaxNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.PagerNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_PAGER, "Pager", contactItem.PagerNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.PrimaryTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_MAIN, "Primary", contactItem.PrimaryTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.RadioTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_RADIO, "Radio", contactItem.RadioTelephoneNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.TelexNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_TELEX, "Telex", contactItem.TelexNumber));
            }
            if (!string.IsNullOrEmpty(contactItem.TTYTDDTelephoneNumber))
            {
                newPhones.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.Phone.TYPE_TTY_TDD, "TTY/TDD", contactItem.TTYTDDTelephoneNumber));
            }

            // Each Outlook number either retypes a similar remote number or is appended. The flag
            // is set for every number, so any Outlook phone at all causes a remote save.
            if (addToLocal)
            {
                for (int i = 0; i < newPhones.Count; i++)
                {
                    int index = IsExistedPhone(contact.PhoneNumber, newPhones[i].Content);
                    if (index >= 0)
                    {
                        contact.PhoneNumber[index].Type = newPhones[i].Type;
                        contact.PhoneNumber[index].Label = newPhones[i].Label;
                    }
                    else
                    {
                        contact.PhoneNumber.Add(newPhones[i]);
                    }
                    remoteHasMergedLocal = true;
                }

            }
            else
            {
                // Remote numbers with no similar Outlook number are written into the Outlook slot
                // of their type, overwriting it. Work and home numbers fill the first empty of
                // their two slots and are dropped when both are full. The flag is set for each
                // unmatched number, even when its type has no slot.
                for (int i = 0; i < contact.PhoneNumber.Count; i++)
                {
                    BasePaarung paarung = contact.PhoneNumber[i];
                    int index = IsExistedPhone(newPhones, paarung.Content);
                    if (index < 0)
                    {
                        switch (paarung.Type)
                        {
                            case BaseContact.Phone.TYPE_ASSISTANT:
                                contactItem.AssistantTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_CALLBACK:
                                contactItem.CallbackTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_CAR:
                                contactItem.CarTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_COMPANY_MAIN:
                                contactItem.CompanyMainTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_WORK:
                                if (string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
                                {
                                    contactItem.BusinessTelephoneNumber = paarung.Content;
                                }
                                else if (string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
                                {
                                    contactItem.Business2TelephoneNumber = paarung.Content;
                                }
                                break;
                            case BaseContact.Phone.TYPE_WORK_MOBILE:
                                if (string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
                                {
                                    contactItem.Business2TelephoneNumber = paarung.Content;
                                }
                                break;
                            case BaseContact.Phone.TYPE_FAX_HOME:
                                contactItem.HomeFaxNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_FAX_WORK:
                                contactItem.BusinessFaxNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_HOME:
                                if (string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
                                {
                                    contactItem.HomeTelephoneNumber = paarung.Content;
                                }
                                else if (string.IsNullOrEmpty(contactItem.Home2TelephoneNumber))
                                {
                                    contactItem.Home2TelephoneNumber = paarung.Content;
                                }
                                break;
                            case BaseContact.Phone.TYPE_ISDN:
                                contactItem.ISDNNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_MAIN:
                                contactItem.PrimaryTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_MOBILE:
                                contactItem.MobileTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_OTHER:
                                contactItem.OtherTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_OTHER_FAX:
                                contactItem.OtherFaxNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_PAGER:
                                contactItem.PagerNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_RADIO:
                                contactItem.RadioTelephoneNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_TELEX:
                                contactItem.TelexNumber = paarung.Content;
                                break;
                            case BaseContact.Phone.TYPE_TTY_TDD:
                                contactItem.TTYTDDTelephoneNumber = paarung.Content;
                                break;
                        }
                        localHasMergedRemote = true;
                    }
                }
            }

            List<BasePaarung> newPosts = new List<BasePaarung>();
            if (!string.IsNullOrEmpty(contactItem.HomeAddressStreet) || !string.IsNullOrEmpty(contactItem.HomeAddressCity)
                        || !string.IsNullOrEmpty(contactItem.HomeAddressState) || !string.IsNullOrEmpty(contactItem.HomeAddressPostalCode))
            {
                string post = contactItem.HomeAddressStreet + "," + contactItem.HomeAddressCity + "," + contactItem.HomeAddressState + "," + contactItem.HomeAddressPostalCode;
                newPosts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_HOME, "Home", post));
            }
            if (!string.IsNullOrEmpty(contactItem.BusinessAddressStreet) || !string.IsNullOrEmpty(contactItem.BusinessAddressCity)
                        || !string.IsNullOrEmpty(contactItem.BusinessAddressState) || !string.IsNullOrEmpty(contactItem.BusinessAddressPostalCode))
            {
                string post = contactItem.BusinessAddressStreet + "," + contactItem.BusinessAddressCity + "," + contactItem.BusinessAddressState + "," + contactItem.BusinessAddressPostalCode;
                newPosts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_WORK, "Business", post));
            }
            if (!string.IsNullOrEmpty(contactItem.OtherAddressStreet) || !string.IsNullOrEmpty(contactItem.OtherAddressCity)
                        || !string.IsNullOrEmpty(contactItem.OtherAddressState) || !string.IsNullOrEmpty(contactItem.OtherAddressPostalCode))
            {
                string post = contactItem.OtherAddressStreet + "," + contactItem.OtherAddressCity + "," + contactItem.OtherAddressState + "," + contactItem.OtherAddressPostalCode;
                newPosts.Add(new BasePaarung((int)PaarungType.NONE, BaseContact.StructuredPostal.TYPE_OTHER, "Other", post));
            }

            // A remote address of the same type counts as existing and keeps its content, taking
            // only the Outlook label. Otherwise the Outlook address is appended.
            if (addToLocal)
            {
                for (int i = 0; i < newPosts.Count; i++)
                {
                    bool isExisted = false;
                    foreach (BasePaarung pa in contact.PostalAddress)
                    {
                        if (pa.Type == newPosts[i].Type)
                        {
                            pa.Type = newPosts[i].Type;
                            pa.Label = newPosts[i].Label;
                            isExisted = true;
                            break;
                        }
                    }
                    if (!isExisted)
                    {
                        contact.PostalAddress.Add(newPosts[i]);
                    }
                    remoteHasMergedLocal = true;
                }
            }
            else
            {
                // Remote addresses whose exact text is missing from Outlook are split into the
                // four fields of the slot for their type.
                for (int i = 0; i < contact.PostalAddress.Count; i++)
                {
                    BasePaarung paarung = contact.PostalAddress[i];
                    bool isExisted = false;
                    foreach (BasePaarung pa in newPosts)
                    {
                        if (pa.Content == paarung.Content)
                        {
                            isExisted = true;
                            break;
                        }
                    }
                    if (!isExisted)
                    {
                        // Appending three commas guarantees at least four parts. For example, 1
                        // Main,X becomes 1 Main,X,,, which splits into 1 Main, X and three empty
                        // strings, so indexes 0 to 3 always exist.
                        string[] strArray = (paarung.Content + ",,,").Split(",".ToCharArray());
                        switch (paarung.Type)
                        {
                            case BaseContact.StructuredPostal.TYPE_HOME:
                                contactItem.HomeAddressStreet = strArray[0];
                                contactItem.HomeAddressCity = strArray[1];
                                contactItem.HomeAddressState = strArray[2];
                                contactItem.HomeAddressPostalCode = strArray[3];
                                break;
                            case BaseContact.StructuredPostal.TYPE_WORK:
                                contactItem.BusinessAddressStreet = strArray[0];
                                contactItem.BusinessAddressCity = strArray[1];
                                contactItem.BusinessAddressState = strArray[2];
                                contactItem.BusinessAddressPostalCode = strArray[3];
                                break;
                            case BaseContact.StructuredPostal.TYPE_OTHER:
                                contactItem.OtherAddressStreet = strArray[0];
                                contactItem.OtherAddressCity = strArray[1];
                                contactItem.OtherAddressState = strArray[2];
                                contactItem.OtherAddressPostalCode = strArray[3];
                                break;
                        }
                        localHasMergedRemote = true;
                    }
                }
            }

            List<BasePaarung> newEmails = new List<BasePaarung>();
            if (!string.IsNullOrEmpty(contactItem.Email1Address))
            {
                newEmails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email1", contactItem.Email1Address));
            }
            if (!string.IsNullOrEmpty(contactItem.Email2Address))
            {
                newEmails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email2", contactItem.Email2Address));
            }
            if (!string.IsNullOrEmpty(contactItem.Email3Address))
            {
                newEmails.Add(new BasePaarung((int)PaarungType.NONE, (int)MailType.NONE, "Email3", contactItem.Email3Address));
            }

            if (addToLocal)
            {
                // Matching addresses take the Outlook label, and new ones are appended; the flag
                // is set for each Outlook address.
                for (int i = 0; i < newEmails.Count; i++)
                {
                    int index = IsExistedEmail(contact.Email, newEmails[i].Content.Trim());
                    if (index >= 0)
                    {
                        contact.Email[index].Type = (int)MailType.NONE;
                        contact.Email[index].Label = newEmails[i].Label;
                    }
                    else
                    {
                        contact.Email.Add(newEmails[i]);
                    }
                    remoteHasMergedLocal = true;
                }
            }
            else
            {
                // Each remote address missing from Outlook fills the first empty slot among Email1
                // to Email3. Once all three are full, further addresses are dropped but still set
                // the flag.
                for (int i = 0; i < contact.Email.Count; i++)
                {
                    BasePaarung paarung = contact.Email[i];
                    int index = IsExistedEmail(newEmails, paarung.Content.Trim());
                    if (index < 0)
                    {
                        if (string.IsNullOrEmpty(contactItem.Email1Address))
                        {
                            contactItem.Email1Address = paarung.Content;
                        }
                        else if (string.IsNullOrEmpty(contactItem.Email2Address))
                        {
                            contactItem.Email2Address = paarung.Content;
                        }
                        else if (string.IsNullOrEmpty(contactItem.Email3Address))
                        {
                            contactItem.Email3Address = paarung.Content;
                        }
                        localHasMergedRemote = true;
                    }
                }
            }

            BasePaarung newIm = null;
            if (!string.IsNullOrEmpty(contactItem.IMAddress))
            {
                newIm = new BasePaarung((int)PaarungType.NONE, (int)ImType.NONE, "IM", contactItem.IMAddress);
            }

            // IM, company, note, website and nickname follow one rule. Toward remote, the Outlook
            // value is added when it is not already present. Toward Outlook, the remote value is
            // used only when Outlook has none.
            if (addToLocal)
            {
                if (newIm != null)
                {
                    bool isExisted = false;
                    foreach (BasePaarung im in contact.Im)
                    {
                        if (im.Content == newIm.Content)
                        {
                            isExisted = true;
                            break;
                        }
                    }

                    if (!isExisted)
                    {
                        contact.Im.Add(newIm);
                        remoteHasMergedLocal = true;
                    }
                }
            }
            else
            {
                if (newIm == null && contact.Im.Count > 0)
                {
                    BasePaarung im = contact.Im[0];
                    contactItem.IMAddress = im.Content;
                    localHasMergedRemote = true;
                }
            }


            Organization newOrga = null;
            if (!string.IsNullOrEmpty(contactItem.CompanyName) || !string.IsNullOrEmpty(contactItem.JobTitle))
            {
                newOrga = new Organization((int)PaarungType.NONE, BaseContact.Company.TYPE_WORK, "", contactItem.CompanyName, contactItem.JobTitle);
            }

            if (addToLocal)
            {
                if (newOrga != null)
                {
                    bool isExisted = false;
                    foreach (Organization orga in contact.Organization)
                    {
                        // Organizations match by company name alone, so a changed job title under
                        // the same company is not added.
                        if (orga.Company == newOrga.Company)
                        {
                            isExisted = true;
                            break;
                        }
                    }
                    if (!isExisted)
                    {
                        contact.Organization.Add(newOrga);
                        remoteHasMergedLocal = true;
                    }
                }
            }
            else
            {
                if (newOrga == null && contact.Organization.Count > 0)
                {
                    Organization orga = contact.Organization[0];
                    contactItem.CompanyName = orga.Company;
                    contactItem.JobTitle = orga.JobTitle;
                    localHasMergedRemote = true;
                }
            }

            BasePaarung newNote = null;
            if (!string.IsNullOrEmpty(contactItem.Body))
            {
                newNote = new BasePaarung((int)PaarungType.NONE, 0, "", contactItem.Body);
            }

            if (addToLocal)
            {
                if (newNote != null)
                {
                    bool isExisted = false;
                    foreach (BasePaarung note in contact.Note)
                    {
                        if (note.Content == newNote.Content)
                        {
                            isExisted = true;
                            break;
                        }
                    }
                    if (!isExisted)
                    {
                        contact.Note.Add(newNote);
                        remoteHasMergedLocal = true;
                    }
                }
            }
            else
            {
                if (newNote == null && contact.Note.Count > 0)
                {
                    BasePaarung note = contact.Note[0];
                    contactItem.Body = note.Content;
                    localHasMergedRemote = true;
                }
            }

            BasePaarung newSite = null;
            if (!string.IsNullOrEmpty(contactItem.WebPage))
            {
                newSite = new BasePaarung((int)PaarungType.NONE, BaseContact.WebsiteType.TYPE_WORK, "", contactItem.WebPage);
            }

            if (addToLocal)
            {
                if (newSite != null && GetWebsite(contact.Website, newSite.Content) == null)
                {
                    contact.Website.Add(newSite);
                    remoteHasMergedLocal = true;
                }
            }
            else
            {
                // For the website, the first remote site is taken, then replaced by the first
                // work-type site if there is one.
                if (newSite == null && contact.Website.Count > 0)
                {
                    for (int i = 0; i < contact.Website.Count; i++)
                    {
                        BasePaarung site = contact.Website[i];
                        if (i == 0)
                        {
                            contactItem.WebPage = site.Content;
                        }
                        if (site.Type == BaseContact.WebsiteType.TYPE_WORK)
                        {
                            contactItem.WebPage = site.Content;
                            break;
                        }
                    }
                    localHasMergedRemote = true;
                }
            }

            BasePaarung newNickname = null;
            if (!string.IsNullOrEmpty(contactItem.NickName))
            {
                newNickname = new BasePaarung((int)PaarungType.NONE, 1, "", contactItem.NickName);
            }

            if (addToLocal)
            {
                // The nickname replaces the first remote nickname instead of adding another one.
                if (newNickname != null)
                {
                    if (contact.Nickname.Count > 0)
                    {
                        contact.Nickname[0].Content = newNickname.Content;
                    }
                    else
                    {
                        contact.Nickname.Add(newNickname);
                    }
                    remoteHasMergedLocal = true;
                }
            }
            else
            {
                if (newNickname == null && contact.Nickname.Count > 0)
                {
                    BasePaarung nn = contact.Nickname[0];
                    contactItem.NickName = nn.Content;
                    localHasMergedRemote = true;
                }
            }

            // Toward remote, Outlook dates overwrite the remote ones. Toward Outlook, remote dates
            // fill only empty Outlook dates, parsed from yyyy-MM-dd.
            if (addToLocal)
            {
                if (!DateTimeUtil.IsNoDate(contactItem.Birthday))
                {
                    BasePaarung birth = new BasePaarung((int)PaarungType.NONE, BaseContact.EventType.TYPE_BIRTHDAY, "", contactItem.Birthday.ToString("yyyy-MM-dd"));
                    BasePaarung b = GetEvent(contact.ContactEvent, BaseContact.EventType.TYPE_BIRTHDAY);
                    if (b != null)
                    {
                        b.Content = birth.Content;
                    }
                    else
                    {
                        contact.ContactEvent.Add(birth);
                    }
                    remoteHasMergedLocal = true;
                }
                if (!DateTimeUtil.IsNoDate(contactItem.Anniversary))
                {
                    BasePaarung anni = new BasePaarung((int)PaarungType.NONE, BaseContact.EventType.TYPE_ANNIVERSARY, "", contactItem.Anniversary.ToString("yyyy-MM-dd"));
                    BasePaarung a = GetEvent(contact.ContactEvent, BaseContact.EventType.TYPE_ANNIVERSARY);
                    if (a != null)
                    {
                        a.Content = anni.Content;
                    }
                    else
                    {
                        contact.ContactEvent.Add(anni);
                    }
                    remoteHasMergedLocal = true;
                }
            }
            else
            {
                if (DateTimeUtil.IsNoDate(contactItem.Birthday))
                {
                    BasePaarung birth = GetEvent(contact.ContactEvent, BaseContact.EventType.TYPE_BIRTHDAY);
                    if (birth != null)
                    {
                        contactItem.Birthday = DateTimeUtil.getDateTimeByString(birth.Content, "yyyy-MM-dd");
                        localHasMergedRemote = true;
                    }
                }
                if (DateTimeUtil.IsNoDate(contactItem.Anniversary))
                {
                    BasePaarung anni = GetEvent(contact.ContactEvent, BaseContact.EventType.TYPE_ANNIVERSARY);
                    if (anni != null)
                    {
                        contactItem.Anniversary = DateTimeUtil.getDateTimeByString(anni.Content, "yyyy-MM-dd");
                        localHasMergedRemote = true;
                    }
                }
            }

            // Relations follow the same rule as the dates: Outlook overwrites toward remote, and
            // remote fills only empty Outlook fields.
            if (addToLocal)
            {
                if (!string.IsNullOrEmpty(contactItem.ManagerName))
                {
                    BasePaarung man = new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_MANAGER, "", contactItem.ManagerName);
                    BasePaarung m = GetRelation(contact.Relation, BaseContact.RelationType.TYPE_MANAGER);
                    if (m != null)
                    {
                        m.Content = man.Content;
                    }
                    else
                    {
                        contact.Relation.Add(man);
                    }
                    remoteHasMergedLocal = true;
                }
                if (!string.IsNullOrEmpty(contactItem.AssistantName))
                {
                    BasePaarung assistant = new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_ASSISTANT, "", contactItem.AssistantName);
                    BasePaarung as1 = GetRelation(contact.Relation, BaseContact.RelationType.TYPE_ASSISTANT);
                    if (as1 != null)
                    {
                        as1.Content = assistant.Content;
                    }
                    else
                    {
                        contact.Relation.Add(assistant);
                    }
                    remoteHasMergedLocal = true;
                }
                if (!string.IsNullOrEmpty(contactItem.Spouse))
                {
                    BasePaarung spouse = new BasePaarung((int)PaarungType.NONE, BaseContact.RelationType.TYPE_SPOUSE, "", contactItem.Spouse);
                    BasePaarung s = GetRelation(contact.Relation, BaseContact.RelationType.TYPE_SPOUSE);
                    if (s != null)
                    {
                        s.Content = spouse.Content;
                    }
                    else
                    {
                        contact.Relation.Add(spouse);
                    }
                    remoteHasMergedLocal = true;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(contactItem.ManagerName))
                {
                    BasePaarung man = GetRelation(contact.Relation, BaseContact.RelationType.TYPE_MANAGER);
                    if (man != null)
                    {
                        contactItem.ManagerName = man.Content;
                        localHasMergedRemote = true;
                    }
                }
                if (string.IsNullOrEmpty(contactItem.AssistantName))
                {
                    BasePaarung assistant = GetRelation(contact.Relation, BaseContact.RelationType.TYPE_ASSISTANT);
                    if (assistant != null)
                    {
                        contactItem.AssistantName = assistant.Content;
                        localHasMergedRemote = true;
                    }
                }
                if (string.IsNullOrEmpty(contactItem.Spouse))
                {
                    BasePaarung spouse = GetRelation(contact.Relation, BaseContact.RelationType.TYPE_SPOUSE);
                    if (spouse != null)
                    {
                        contactItem.Spouse = spouse.Content;
                        localHasMergedRemote = true;
                    }
                }
            }

            try
            {
                if (addToLocal)
                {
                    // A photo moves only to a side that has none: an Outlook picture goes to a
                    // remote contact without a PhotoId, or a stored remote photo goes to an
                    // Outlook contact without a picture. Any failure is swallowed and only skips
                    // the photo.
                    if (contactItem.HasPicture && contact.PhotoId <= 0)
                    {
                        foreach (Attachment att in contactItem.Attachments)
                        {
                            if ("ContactPicture.jpg".Equals(att.DisplayName))
                            {
                                string pictureName = System.IO.Path.GetTempFileName();
                                att.SaveAsFile(pictureName);
                                contact.Photo.Add(new BasePaarung((int)PaarungType.NONE, (int)PhotoType.NONE, "", pictureName));
                                remoteHasMergedLocal = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (!contactItem.HasPicture && contact.PhotoId > 0)
                    {
                        string pictureDir = Contact.GetPhotoByPhotoId(contact.PhotoId);
                        if (!string.IsNullOrEmpty(pictureDir))
                        {
                            contactItem.AddPicture(pictureDir);
                            localHasMergedRemote = true;
                        }
                    }
                }
            }
            catch
            {
            }

            //只处理Guid并不修改时间，最后再处理时间
            GuidDao.UpdateGuid(localItem.Guid, remoteItem.Guid);
            // From here the local item carries the remote Guid, so later lookups by Guid pair the
            // two directly.
            localItem.Guid = remoteItem.Guid;

            // A changed Outlook contact is saved, and its new modification time is recorded as the
            // remote update time.
            if (localHasMergedRemote)
            {
                contactItem.Save();
                remoteItem.RemoteUpdateTime = contactItem.LastModificationTime;
            }

            if (remoteHasMergedLocal)
            {
                contact.BraraRexVersion++;
                // A failed remote save returns false at once, before the sync record is written.
                if (!contact.Save4Sync())
                {
                    return false;
                }
                remoteItem.LocalVersion = contact.BraraRexVersion;
            }

            // The sync record is saved whenever either side changed, and it is stamped with this
            // PC.
            if (localHasMergedRemote || remoteHasMergedLocal)
            {
                remoteItem.PrivateId = syncSettingsInfo.PCId;
                ContactSync.SaveVersionAndUpdateTime(remoteItem);
            }

            //手工Dispose本地记录
            try
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(localItem.Object);
                GC.Collect();
            }
            catch
            {
            }

            return true;
        }


        /// <summary>
        /// Outlook objects are released inside the write and merge methods, which call
        /// FinalReleaseComObject themselves, so this method does nothing.
        /// </summary>
        public void ReleaseObjectOfSyncItem(SyncItem syncItem)
        {
            //no use, do nothing
        }

        /// <summary>
        /// Sends the whole message and, when asked, waits for a reply that must be exactly OK. A
        /// null or empty message, a short send, any other reply or any socket exception returns
        /// false.
        /// </summary>
        public bool SendMessage(byte[] message, bool needAnswerOK)
        {
            bool result = false;
            if (message != null && message.Length > 0)
            {
                try
                {
                    //发出消息
                    int sentCount = this.socket.Send(message);
                    if (sentCount == message.Length)
                    {
                        if (needAnswerOK)
                        {
                            //接收回应
                            byte[] answer = new byte[10];
                            // The reply is read with a single Receive into a 10-byte buffer and
                            // decoded as UTF-8, so OK followed by anything else, such as a
                            // newline, does not count.
                            int answerLen = this.socket.Receive(answer);
                            string answerMsg = Encoding.UTF8.GetString(answer, 0, answerLen);
                            if ("OK".Equals(answerMsg))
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
