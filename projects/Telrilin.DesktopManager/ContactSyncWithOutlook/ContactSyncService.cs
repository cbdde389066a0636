/*
 * Keeps the phone contacts held in the local contact store and the contacts of one Outlook folder
 * in step, with SyncManager records linking a phone contact id to an Outlook entry id for one
 * device. DoSync drives each pass: it loads both sides, drops links whose Outlook entry has gone,
 * deletes Outlook entries whose phone contact has gone, then walks the phone contacts to create,
 * match, delete or reconcile each one, and finally imports the Outlook entries that no link points
 * to. The pass shares its state through instance fields (the loaded contacts, the links, the
 * unmatched Outlook entries, the dirty list and the progress counters), so the private helpers
 * only work when DoSync calls them after those fields are filled. The mapping helpers translate in
 * both directions between a contact's typed phone, email and address lists and the fixed Outlook
 * fields. CloseOutlookItem releases the Outlook handle after a pass, and the next DoSync opens a
 * new one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.ContactSyncWithOutlook.Utils;
using Telrilin.DesktopManager.Framework.Service;
using Innovation.WelveVo;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;


namespace Telrilin.DesktopManager.ContactSyncWithOutlook
{
    /// <summary>
    /// One instance carries the state of a sync session for one device id. The Outlook handle in
    /// outlookItem is created when the object is built and reused across passes until
    /// CloseOutlookItem drops it. Calling AddSyncIters before DoSync makes the next pass reload the
    /// phone contacts from the store instead of using the list given to the constructor.
    /// </summary>
    public class ContactSyncService
    {
        /// <summary>
        /// 操作的文件
        /// </summary>
        public static string FILE_NAME = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Brinovan\\MBForOutlook.log";
        /// <summary>
        /// 存储联系人的文件夹名字
        /// </summary>
        private const string folderName = "Default";
        /// <summary>
        /// 源数据
        /// </summary>
        private IList<Telrilin.DesktopManager.Framework.Domain.Contact> source;
        /// <summary>
        /// 设备ID
        /// </summary>
        private string deviceId = "";
        /// <summary>
        /// 同步的状态
        /// </summary>
        private int exeIters = 0;
        /// <summary>
        /// out端的联系人
        /// </summary>
        private ContactItem outlookItem = new ContactItem();
        /// <summary>
        /// 电脑端库里保存的关系
        /// </summary>
        private List<SyncManager> syncManagers;
        /// <summary>
        /// outlook上新加的联系人
        /// </summary>
        private List<RDOContactItem> newItems;
        /// <summary>
        /// 当前条数
        /// </summary>
        private int current = 0;
        /// <summary>
        /// 总共条数
        /// </summary>
        private int total = 0;
        /// <summary>
        /// 更新联系人是否需要load数据库，即是否需要 GetAllBaseContact()
        /// </summary>
        private bool needDetail = false;
        /// <summary>
        /// 设置进度条
        /// </summary>
        private BackgroundWorker bgwSyns;
        /// <summary>
        /// 记录手机中的dirty
        /// </summary>
        private string dirty = "";

        /// <summary>
        /// Leaves source null, so the first DoSync loads the phone contacts itself through
        /// GetAllBaseContact and sets needDetail to true whatever value is passed here. SetDB runs
        /// before any pass so the database file is in place when the first query is made.
        /// </summary>
        public ContactSyncService(string deviceId, bool isNeedDetail)
        {
            this.deviceId = deviceId;
            needDetail = isNeedDetail;
            SetDB();
        }

        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, so changes the caller makes
        /// to that list before DoSync are seen by the pass. The list is replaced by a fresh load
        /// only when AddSyncIters has been called at least once.
        /// </summary>
        public ContactSyncService(string deviceId, List<Telrilin.DesktopManager.Framework.Domain.Contact> s, bool isNeedDetail)
        {
            this.deviceId = deviceId;
            source = s;
            needDetail = isNeedDetail;
            SetDB();
        }

        /// <summary>
        /// 如果sysdb.sqlite的路径改变了，就更新文件到新的路径
        /// </summary>
        private void SetDB()
        {
            // The database is copied only when none exists at the configured path. The copy comes
            // from Brinovan.sqlite next to the executable, and an existing file is never
            // overwritten.
            string dbName = Telrilin.DesktopManager.Framework.Constant.sysDbPath;
            try
            {
                // An existing file at the configured path is left as it is; no check is made on
                // its contents.
                if (File.Exists(dbName))
                {
                    return;
                }
                // Only this application-data subfolder is created. If sysDbPath points to a
                // directory that does not exist, File.Copy throws and the empty catch below hides
                // the error, so the constructor still completes.
                string dbFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Mobisynapse";
                if (!Directory.Exists(dbFolder))
                {
                    Directory.CreateDirectory(dbFolder);
                }
                // When no template file sits next to the executable, nothing is copied and no
                // error is raised; later database calls then find no file at the configured path.
                if (File.Exists(Path.Combine(Application.StartupPath, "Brinovan.sqlite")))
                {
                    File.Copy(Path.Combine(Application.StartupPath, "Brinovan.sqlite"), dbName);
                }
            }
            catch { }
        }

        /// <summary>
        /// 手机端联系人的同步状态，当未同步时，exeIters>0;
        /// 当更新时，exeIters=0;
        /// 即在从数据库select联系人的时候，
        ///  1、如果exeIters==0，select的字段就全部select
        ///  2、如果exetIters>0，select出来的字段只包括Base Contact。
        /// </summary>
        public void AddSyncIters()
        {
            // Each call raises the counter by one, and DoSync reloads the phone contacts whenever
            // it is above zero. No member of this class lowers it again, so after one call every
            // later pass on this instance reloads.
            this.exeIters += 1;
        }

        /// <summary>
        /// 在outlook上同步的时候被占用，要在同步结束的时候关闭
        /// </summary>
        public void CloseOutlookItem()
        {
            try
            {
                // The check lets this method be called more than once, for example after a pass
                // and again when the owner shuts down.
                if (outlookItem != null)
                {
                    // If Close throws, the empty catch skips the next assignment, so outlookItem
                    // keeps the old handle and DoSync reuses it.
                    outlookItem.Close();
                    // A null handle makes the next DoSync build a new ContactItem before it reads
                    // the Outlook folder.
                    outlookItem = null;
                }
            }
            catch { }

        }

        /// <summary>
        /// 是否同时Sync联系人的详细信息
        /// </summary>
        public bool IsNeedDetail
        {
            get
            {
                // DoSync sets this to true whenever it reloads the phone contacts, so a false
                // value set here only lasts while the list given to the constructor is used.
                return this.needDetail;
            }

            set
            {
                needDetail = value;
            }
        }

        /// <summary>
        /// 同步联系人的主过程
        /// 0、failed
        /// 1 deleted
        /// 2、变化的情况什么情况
        /// 从电脑到手机同步上手机端的情况
        /// </summary>
        /// <param name="worker"></param>
        public void DoSync(BackgroundWorker worker)
        {
            // Kept in a field because InsertNotSyncContacts reports progress through the same
            // worker later in the pass.
            bgwSyns = worker;
            // BackgroundWorker.ReportProgress throws InvalidOperationException unless the worker
            // was created with WorkerReportsProgress set to true, so callers must enable it before
            // starting the pass.
            bgwSyns.ReportProgress(0, "Preparing data...");
            // The numbered tags written to the log file mark how far the pass got, and each early
            // exit writes its own Failed tag.
            FileOPert.Append(FILE_NAME, "002000:Start");
            // Cancellation is checked at several points; a cancelled pass returns without a final
            // report and without undoing any link, delete or update already done.
            if (bgwSyns.CancellationPending)
            {
                return;
            }
            // Holds the result of the last per-contact step; starting at true lets a pass with no
            // phone contacts count as a success.
            bool ret = true;
            //如果不存在或需要get 则重新装联系人的详细信息
            if (source == null || exeIters > 0)
            {
                // The reloaded list comes from GetAllBaseContact, so needDetail is set and each
                // contact is later fetched in full through GetContact before it is written
                // anywhere.
                needDetail = true;
                bgwSyns.ReportProgress(0, "Loading data from your phone...");
                source = ContactService.GetAllBaseContact();
                // A null result is turned into an empty list so that the Count checks and the
                // foreach below work without null tests.
                if (source == null)
                {
                    source = new List<Telrilin.DesktopManager.Framework.Domain.Contact>();
                }
            }
            FileOPert.Append(FILE_NAME, "002002:load data from outlook.");
            bgwSyns.ReportProgress(0, "Loading data from Outlook...");
            try
            {
                // The handle is null after CloseOutlookItem, so a new one is made for this pass.
                if (outlookItem == null)
                {
                    outlookItem = new ContactItem();
                }
                // The code treats a status of 0 as success, 2 as a state worth retrying and any
                // other value as a failure to read the folder.
                int status = 0;
                List<RDOContactItem> rdoItems = new List<RDOContactItem>();
                int count = outlookItem.GetContactCount(folderName, ref status);
                // Trace: the first call returns 2, the loop makes further calls while the status
                // stays 2; if the second retry returns 0 the loop exits with i equal to 2 and the
                // pass goes on with the count from that call.
                if (status == 2) //如果当时状态不正确，重试3次
                {
                    int i = 0;
                    for (; status == 2 && i < 3; i++)
                    {
                        if (bgwSyns.CancellationPending)
                        {
                            return;
                        }
                        count = outlookItem.GetContactCount(folderName, ref status);
                    }
                    // Reaching three retries ends the pass with SYNC_FAILED at 100 percent and no
                    // dialog.
                    if (i >= 3)
                    {
                        FileOPert.Append(FILE_NAME, "Failed:002003");
                        bgwSyns.ReportProgress(100, ContactSync.Properties.Resources.SYNC_FAILED);
                        return;
                    }
                }
                else if (status != 0)
                {
                    // Unlike the retry case, this failure also shows a dialog before ending the
                    // pass.
                    MessageBox.Show(ContactSync.Properties.Resources.LOAD_ENTRY_FAILED, "Error");
                    FileOPert.Append(FILE_NAME, "Failed:002005");
                    bgwSyns.ReportProgress(100, ContactSync.Properties.Resources.LOAD_ENTRY_FAILED);
                    return;
                }
                if (count > 0)
                {
                    // Entries are fetched one by one by index, with a progress message for each,
                    // so a large folder shows steady feedback while loading.
                    for (int i = 0; i < count; i++)
                    {
                        if (bgwSyns.CancellationPending)
                        {
                            return;
                        }
                        bgwSyns.ReportProgress(0, "Loading data from Outlook: " + (i + 1) + "/" + count);
                        // The same status variable is reused for each entry. An entry that fails
                        // to load is logged and skipped while the pass carries on, so rdoItems can
                        // hold fewer entries than count.
                        RDOContactItem rdoItem = outlookItem.GetContact(folderName, i, ref status);
                        if (status == 0 && rdoItem != null)
                        {
                            rdoItems.Add(rdoItem);
                        }
                        else
                        {
                            FileOPert.Append(FILE_NAME, "Failed:002007");
                            bgwSyns.ReportProgress(0, "Fail to loading from Outlook.");
                        }
                    }
                }
                // Reset is called with the device id when Outlook returned no entries or no phone
                // contacts are loaded, and it runs before the links are read below, so whatever it
                // changes in the stored links is already seen by this pass.
                if (rdoItems == null || rdoItems.Count == 0 || source.Count == 0)
                {
                    SyncManager.Reset(deviceId);
                    if (rdoItems == null)
                    {
                        rdoItems = new List<RDOContactItem>();
                    }
                }
                // Progress counts one step per phone contact and one per Outlook entry. For 3
                // contacts and 2 entries total is 5, so after the first contact the bar shows 20
                // percent.
                current = 0;
                total = source.Count + rdoItems.Count;
                if (total == 0)
                {
                    // A total of 0 is raised to 1 because the progress reports divide by total;
                    // with nothing on either side the bar stays at 0 until the final 100.
                    total = 1;
                }
                FileOPert.Append(FILE_NAME, "002004:sync.");
                bgwSyns.ReportProgress(0, "Start sync...");
                // The links must be loaded here, before the two delete steps, the search for
                // unlinked entries and the per-contact lookups, all of which read syncManagers.
                syncManagers = SyncManager.GetSyncInfoFromContactId(deviceId);
                //删除关系
                FileOPert.Append(FILE_NAME, "Delete sync:");
                // Links whose Outlook entry is missing from rdoItems get IsDeleted set to 1 in
                // memory; the loop below then deletes the phone contact of each such link.
                bool flag = DeleteSyncItem(rdoItems);
                if (!flag)
                {
                    FileOPert.Append(FILE_NAME, "Failed:002009");
                    MessageBox.Show(ContactSync.Properties.Resources.SYNC_FAILED, "Error");
                    bgwSyns.ReportProgress(100, ContactSync.Properties.Resources.SYNC_FAILED);
                    return;
                }
                FileOPert.Append(FILE_NAME, "Delete entry:");
                // Must run after DeleteSyncItem: it skips links already marked as deleted and
                // removes from Outlook the entries whose phone contact is no longer in source.
                flag = DeleteEntryByContact(rdoItems);
                if (!flag)
                {
                    FileOPert.Append(FILE_NAME, "Failed:002011");
                    MessageBox.Show(ContactSync.Properties.Resources.SYNC_FAILED, "Error");
                    bgwSyns.ReportProgress(100, ContactSync.Properties.Resources.SYNC_FAILED);
                    return;
                }
                // Computed after both delete steps. The result holds the Outlook entries no link
                // points to; FindSamePeople takes matches out of it, and the rest are imported at
                // the end.
                newItems = GetNewContactEntries(syncManagers, rdoItems);
                FileOPert.Append(FILE_NAME, "start source:002006.");
                // Cleared on every pass so a dirty list from an earlier pass is never reused; it
                // is fetched only when there are phone contacts to compare.
                dirty = "";
                if (source.Count > 0)
                {
                    dirty = ContactService.GetAllDirty();
                }
                foreach (Telrilin.DesktopManager.Framework.Domain.Contact contact in source)
                {
                    if (bgwSyns.CancellationPending)
                    {
                        return;
                    }
                    current += 1;
                    // A contact with no link is new to the sync, one whose link is marked deleted
                    // lost its Outlook entry, and any other contact has a linked entry to
                    // reconcile.
                    SyncManager syncManager = GetSyncInfoFromContactId(contact.Id);
                    if (syncManager == null) //说明是新增的联系人
                    {
                        // Sync with one argument first looks for a matching unlinked Outlook entry
                        // and merges with it, and only creates a new Outlook entry when none
                        // matches.
                        FileOPert.Append(FILE_NAME, "new contact");
                        if (needDetail) //需要拿出详细信息时
                        {
                            // The full record is fetched and the name, star and photo id from the
                            // list entry are copied over it, so those three fields always come
                            // from the loaded list. If GetContact returns null, reading s1 throws
                            // and the outer catch ends the pass as failed.
                            Telrilin.DesktopManager.Framework.Domain.Contact s1 = ContactService.GetContact(contact.Id, 0);
                            s1.Name = contact.Name;
                            s1.Starred = contact.Starred;
                            s1.PhotoId = contact.PhotoId;
                            ret = Sync(s1);//关于联系人的部分
                        }
                        else
                        {
                            ret = Sync(contact);
                        }
                    }
                    else if (syncManager.IsDeleted == 1) //关系存在，并且已经被删除时
                    {
                        FileOPert.Append(FILE_NAME, "delete");
                        // The phone contact is deleted because its linked Outlook entry is gone;
                        // the link itself is removed only after the delete succeeds, so a failed
                        // delete keeps the link for the next pass.
                        ret = ContactService.Delete(contact.Id);
                        if (ret)
                        {
                            syncManager.Delete();
                        }
                    }
                    else//都存在，并且没有被标记为删除
                    {
                        FileOPert.Append(FILE_NAME, "sync");
                        // A linked contact adds a second step because its Outlook entry was also
                        // counted in total. With one linked pair, total is 2 and current reaches
                        // 2, showing 100 percent.
                        current += 1;
                        string addressEntryId = syncManager.AddressEntryId;
                        // Linear search by entry id. When no loaded entry matches, nothing is
                        // written and ret keeps the value left by the previous contact.
                        for (int j = 0; j < rdoItems.Count; j++)
                        {
                            if (addressEntryId.Equals(rdoItems[j].EntryID))
                            {
                                FileOPert.Append(FILE_NAME, "go to sync");
                                ret = Sync(contact, rdoItems[j], syncManager);
                                break;
                            }
                        }
                    }
                    // The first failure stops the loop, so later contacts are not handled and the
                    // import of unlinked Outlook entries does not run.
                    if (!ret)
                    {
                        break;
                    }
                    // Integer division gives the percentage, for example current 3 of total 8
                    // reports 37.
                    bgwSyns.ReportProgress((current * 100) / total);
                }
                if (!ret)
                {
                    MessageBox.Show(ContactSync.Properties.Resources.SYNC_FAILED, "Error");
                    FileOPert.Append(FILE_NAME, "Failed:002013");
                    bgwSyns.ReportProgress(100, ContactSync.Properties.Resources.SYNC_FAILED);
                    return;
                }

                // Checked again so a cancel during the last contact skips the import step.
                if (bgwSyns.CancellationPending)
                {
                    return;
                }
                //将没有同步找到关系的联系人同步到电脑上
                InsertNotSyncContacts(syncManagers, newItems);
                //有一次更新的情况可能没有通知到
                ContactService.SetIsAllDirty(0);
                FileOPert.Append(FILE_NAME, "End:002006");
            }
            catch (Exception ex)
            {
                // Any exception ends the pass here with its message written to the log, and the
                // pass is reported as failed.
                FileOPert.Append(FILE_NAME, "Failed:002015" + ex.Message);
                // Any exception ends the pass with the failure text on the worker; no dialog is
                // shown on this path.
                bgwSyns.ReportProgress(100, ContactSync.Properties.Resources.SYNC_FAILED);
                return;
            }
            // Only a pass that finished without an early return or exception reaches this message.
            bgwSyns.ReportProgress(100, "Sync contacts successfully.");
        }
        /// <summary>
        /// 电脑保存的出手机的pim_id和在电脑上联系人的id的对应关系
        /// </summary>
        /// <param name="contactId"></param>
        /// <returns></returns>
        private SyncManager GetSyncInfoFromContactId(int contactId)
        {
            // Returns null when no links are loaded or none has this contact id; with duplicate
            // links for one contact the first in the list is used.
            if (syncManagers == null || syncManagers.Count == 0)
            {
                return null;
            }
            foreach (SyncManager sm in syncManagers)
            {
                if (sm.ContactId.Equals(contactId))
                {
                    return sm;
                }
            }
            return null;
        }

        //////////////////// 同步过程 ////////////////////////
        /// <summary>
        /// 电脑上联系人的数据和outlook上同步的时候
        /// RDOContactItem 对应outlook，syncManager记录对应{contactId,entryId,synctime}
        /// 根据不同的情况进行不同的处理
        /// 都存在的时候，一个一个的相比较
        /// 电脑比outlook大时是更新电脑加到outlook上,
        /// 电脑比outlook小时更新到电脑上。
        /// </summary>
        /// <param name="s"></param>
        /// <param name="item"></param>
        /// <param name="syncManager"></param>
        /// <returns></returns>
        private bool Sync(Telrilin.DesktopManager.Framework.Domain.Contact s, RDOContactItem item, SyncManager syncManager)
        {
            // Chooses the direction by two facts: whether the Outlook entry changed after the
            // link's SyncTime, and whether the phone contact is in the dirty list. Outlook newer
            // and phone clean writes Outlook into the phone; phone dirty and Outlook not newer
            // writes the phone into Outlook; neither changed returns true with nothing written.
            bool flag = false;
            // The dirty value holds the ids of changed phone contacts, each followed by a comma,
            // as in "12,57,". A contact is marked dirty when its id occurs as a whole entry in that
            // string. An empty or null string leaves every contact clean.
            if (string.IsNullOrEmpty(this.dirty) || !("," + this.dirty).Contains("," + s.Id + ","))
            {
                s.Dirty = 0;
            }
            else
            {
                s.Dirty = 1;
            }
            // CompareTo above zero means the entry's modification time is later than the last
            // sync. A link saved at 10:00 with the entry edited at 10:05 takes this branch.
            if (item.LastModificationTime.CompareTo(syncManager.SyncTime) > 0)//outlook 上的修改时间大，更新到db上
            {
                // When both sides changed, nothing is written and SyncTime stays old, so the same
                // case comes up again on the next pass; true is returned so the pass does not
                // stop.
                if (s.Dirty == 1)
                {
                    flag = true;
                }
                else
                {
                    // With needDetail the full record is fetched, so the Outlook data is merged
                    // into the complete phone contact rather than into the base fields only.
                    Telrilin.DesktopManager.Framework.Domain.Contact temp = needDetail ? GetWholeContact(s) : s;//请注意有一个覆盖过程
                    if (temp != null && SaveContactByAddressEntry(item, temp))
                    {
                        // SyncTime is set after the phone write succeeds; the Outlook entry was
                        // not saved, so its modification time stays before this value and the next
                        // pass does not see it as newer.
                        syncManager.SyncTime = DateTime.Now;
                        flag = syncManager.Save(); ;
                    }
                }
            }
            else if (s.Dirty == 1)//时间不一样并且数据dirty标识有变化并且时间小时
            {
                Telrilin.DesktopManager.Framework.Domain.Contact temp = needDetail ? GetWholeContact(s) : s;
                // A null full record or a failed Outlook save leaves flag false, which stops the
                // pass in DoSync.
                if (temp != null && SaveAddressEntryByContact(temp, item))
                {
                    // SyncTime is taken after the Outlook save has returned, so it is not earlier
                    // than the save it records.
                    syncManager.SyncTime = DateTime.Now;
                    flag = syncManager.Save();
                }
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        private Telrilin.DesktopManager.Framework.Domain.Contact GetWholeContact(Telrilin.DesktopManager.Framework.Domain.Contact temp)
        {
            // Returns null when the store gives no record for the id, and callers treat that as a
            // failed sync. Name, star and photo id are copied from the passed contact because
            // those come from the loaded list, not from this fetch.
            Telrilin.DesktopManager.Framework.Domain.Contact s = ContactService.GetContact(temp.Id, 0);
            if (s != null)
            {
                s.Name = temp.Name;
                s.Starred = temp.Starred;
                s.PhotoId = temp.PhotoId;
            }
            return s;
        }

        private void ClearRDOContactItem(ref RDOContactItem d)
        {
            // Blanks the company, every email, address, phone, fax and IM field but leaves
            // Subject, FirstName and LastName, which the caller sets next. The caller writes the
            // phone contact's values over this blank entry afterwards.
            d.CompanyName = "";
            d.Email1Address = "";
            d.Email2Address = "";
            d.Email3Address = "";

            d.HomeAddress = "";
            d.HomeAddressCity = "";
            d.HomeAddressCountry = "";
            d.HomeAddressPostalCode = "";
            d.HomeAddressPostOfficeBox = "";
            d.HomeAddressState = "";
            d.HomeAddressStreet = "";
            d.HomeFaxNumber = "";
            d.HomeTelephoneNumber = "";
            d.IMAddress = "";

            d.AssistantTelephoneNumber = "";
            d.BusinessAddress = "";
            d.BusinessAddressCity = "";
            d.BusinessAddressCountry = "";
            d.BusinessAddressPostalCode = "";
            d.BusinessAddressPostOfficeBox = "";
            d.BusinessAddressState = "";
            d.BusinessAddressStreet = "";
            d.BusinessFaxNumber = "";
            d.BusinessTelephoneNumber = "";
            d.Business2TelephoneNumber = "";
            d.CompanyMainTelephoneNumber = "";
            d.CallbackTelephoneNumber = "";
            d.CarTelephoneNumber = "";
            d.Home2TelephoneNumber = "";
            d.ISDNNumber = "";
            d.MobileTelephoneNumber = "";
            d.OtherAddress = "";
            d.OtherAddressCity = "";
            d.OtherAddressCountry = "";
            d.OtherAddressPostalCode = "";
            d.OtherAddressPostOfficeBox = "";
            d.OtherAddressState = "";
            d.OtherAddressStreet = "";
            d.OtherFaxNumber = "";
            d.OtherTelephoneNumber = "";
            d.PagerNumber = "";
            d.PrimaryTelephoneNumber = "";
            d.RadioTelephoneNumber = "";
            d.TelexNumber = "";
            d.TTYTDDTelephoneNumber = "";
        }
        /// <summary>
        /// 将联系人同步到outlook上
        /// </summary>
        /// <param name="s"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        private bool SaveAddressEntryByContact(Telrilin.DesktopManager.Framework.Domain.Contact s, RDOContactItem d)
        {
            // All Outlook contact fields are blanked first, so a field the phone no longer has is
            // cleared rather than left with its old value.
            ClearRDOContactItem(ref d);
            // Stays false when anything below throws or the Outlook save fails; only a completed
            // save sets it to true.
            bool flag = false;
            try
            {
                d.Subject = s.Name;
                d.LastName = s.FamilyName;
                d.FirstName = s.GivenName;
                // Only the first organization's title is written as the Outlook company name.
                if (s.Organization != null && s.Organization.Count > 0)
                {
                    d.CompanyName = s.Organization[0].Title;
                }
                bool saved = false;//保存数据到联系人时候，是否过滤了联系人的数据
                if (s.Email != null && s.Email.Count > 0)
                {
                    // The first loop puts emails already titled Email1, Email2 or Email3 in their
                    // slots; when two carry the same title, the later one wins. Each slot still
                    // empty is then given the first email not used by another slot, and that email
                    // is retitled so the phone keeps the same order.
                    int index1 = -1, index2 = -1, index3 = -1;
                    for (int i = 0; i < s.Email.Count; i++)
                    {
                        if ("Email1".Equals(s.Email[i].Title))
                        {
                            index1 = i;
                            d.Email1Address = s.Email[i].Content;
                        }
                        else if ("Email2".Equals(s.Email[i].Title))
                        {
                            index2 = i;
                            d.Email2Address = s.Email[i].Content;
                        }
                        else if ("Email3".Equals(s.Email[i].Title))
                        {
                            index3 = i;
                            d.Email3Address = s.Email[i].Content;
                        }
                    }
                    // Trace: emails [a titled Other, b titled Email2]. The first loop fills slot 2
                    // with b. Slot 1 takes a and retitles it Email1. Slot 3 finds no unused email
                    // and stays blank, and saved is true.
                    if (index1 == -1 && s.Email.Count > 0)
                    {
                        for (int i = 0; i < s.Email.Count; i++)
                        {
                            if (i != index2 && i != index3)
                            {
                                saved = true;
                                d.Email1Address = s.Email[i].Content;
                                s.Email[i].Title = "Email1";
                                index1 = i;
                                break;
                            }
                        }
                    }
                    if (index2 == -1 && s.Email.Count > 0)
                    {
                        for (int i = 0; i < s.Email.Count; i++)
                        {
                            if (i != index1 && i != index3)
                            {
                                saved = true;
                                d.Email2Address = s.Email[i].Content;
                                s.Email[i].Title = "Email2";
                                index2 = i;
                                break;
                            }
                        }
                    }
                    // This last fill loop does not record an index because no later step needs it.
                    if (index3 == -1 && s.Email.Count > 0)
                    {
                        for (int i = 0; i < s.Email.Count; i++)
                        {
                            if (i != index1 && i != index2)
                            {
                                saved = true;
                                d.Email3Address = s.Email[i].Content;
                                s.Email[i].Title = "Email3";
                                break;
                            }
                        }
                    }
                }
                if (s.PhoneNumber != null && s.PhoneNumber.Count > 0)
                {
                    // Home and business numbers have two Outlook slots each: the first of a type
                    // fills the main slot and every later one writes the second slot, so with
                    // three home numbers the third replaces the second.
                    bool homeSaved = false, businessSaved = false;
                    for (int i = 0; i < s.PhoneNumber.Count; i++)
                    {
                        switch (s.PhoneNumber[i].Type)
                        {
                            case 1:
                                if (homeSaved)
                                {
                                    d.Home2TelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else
                                {
                                    d.HomeTelephoneNumber = s.PhoneNumber[i].Content;
                                    homeSaved = true;
                                }
                                break;
                            case 2:
                                // Outlook has one mobile slot, so with several mobile numbers the
                                // last one in the list is kept.
                                d.MobileTelephoneNumber = s.PhoneNumber[i].Content;
                                break;
                            case 3:
                                if (businessSaved)
                                {
                                    d.Business2TelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else
                                {
                                    d.BusinessTelephoneNumber = s.PhoneNumber[i].Content;
                                    businessSaved = true;
                                }
                                break;
                            case 4:
                                d.BusinessFaxNumber = s.PhoneNumber[i].Content;
                                break;
                            case 5:
                                d.HomeFaxNumber = s.PhoneNumber[i].Content;
                                break;
                            case 6:
                                d.PagerNumber = s.PhoneNumber[i].Content;
                                break;
                            case 7:
                                d.OtherTelephoneNumber = s.PhoneNumber[i].Content;
                                break;
                            default:
                                // Numbers whose type is outside 1 to 7 are placed by their title;
                                // a title not listed here is left out of Outlook.
                                if ("Business2".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.Business2TelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Home2".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.Home2TelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Callback".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.CallbackTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Car".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.CarTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Company".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.CompanyMainTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Other Fax".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.OtherFaxNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Primary".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.PrimaryTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("IsDN".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.ISDNNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Assistant".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.AssistantTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Radio".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.RadioTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("Telex".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.TelexNumber = s.PhoneNumber[i].Content;
                                }
                                else if ("TTY/TDD".Equals(s.PhoneNumber[i].Title))
                                {
                                    d.TTYTDDTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                break;
                        }
                    }
                }
                if (s.PostalAddress != null && s.PostalAddress.Count > 0)
                {
                    for (int i = 0; i < s.PostalAddress.Count; i++)
                    {
                        // The address text is expected as street, city, state and postal code
                        // separated by commas. Parts after the fourth are ignored and empty parts
                        // leave the cleared field blank; for example "1 Main
                        // St,Springfield,,62701" fills street, city and postal code.
                        string[] strs = s.PostalAddress[i].Content.Split(new char[] { ',' });
                        // Type 1 fills the home fields, type 2 the business fields and any other
                        // type the other-address fields; a second address of the same kind
                        // overwrites the non-empty parts of the first.
                        if (s.PostalAddress[i].Type == 1)
                        {
                            for (int j = 0; j < strs.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(strs[j]))
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            d.HomeAddressStreet = strs[0];
                                            break;
                                        case 1:
                                            d.HomeAddressCity = strs[1];
                                            break;
                                        case 2:
                                            d.HomeAddressState = strs[2];
                                            break;
                                        case 3:
                                            d.HomeAddressPostalCode = strs[3];
                                            break;
                                    }
                                }
                            }
                        }
                        else if (s.PostalAddress[i].Type == 2)
                        {
                            for (int j = 0; j < strs.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(strs[j]))
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            d.BusinessAddressStreet = strs[0];
                                            break;
                                        case 1:
                                            d.BusinessAddressCity = strs[1];
                                            break;
                                        case 2:
                                            d.BusinessAddressState = strs[2];
                                            break;
                                        case 3:
                                            d.BusinessAddressPostalCode = strs[3];
                                            break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < strs.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(strs[j]))
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            d.OtherAddressStreet = strs[0];
                                            break;
                                        case 1:
                                            d.OtherAddressCity = strs[1];
                                            break;
                                        case 2:
                                            d.OtherAddressState = strs[2];
                                            break;
                                        case 3:
                                            d.OtherAddressPostalCode = strs[3];
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (s.Im != null && s.Im.Count > 0)
                {
                    // Outlook gets only the first IM address of the contact.
                    d.IMAddress = s.Im[0].Content;
                }
                // A failed Outlook save returns false before the email titles are written back, so
                // the phone keeps its old titles.
                if (!outlookItem.Save(d))
                {
                    return flag;
                }
                try
                {
                    // Retitled emails are stored only after the Outlook save succeeded, so the
                    // phone titles match the Outlook slots; a failure to store them is ignored and
                    // the sync still counts as done.
                    if (saved)
                    {
                        ContactService.UpdateEmails(s.Email);
                    }
                }
                catch { }
                flag = true;
            }
            catch { }
            return flag;
        }
        /// <summary>
        /// 将联系人数据修改到手机上
        /// </summary>
        /// <param name="s"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        private bool SaveContactByAddressEntry(RDOContactItem s, Telrilin.DesktopManager.Framework.Domain.Contact contact)
        {
            bool result = false;
            try
            {
                // Outlook names replace the phone names. The display name joins given and family
                // name with a space, so an entry with no first name gives a name that starts with
                // a space, and C# concatenation turns null parts into empty text.
                contact.FamilyName = s.LastName;
                contact.GivenName = s.FirstName;
                contact.Name = contact.GivenName + " " + contact.FamilyName;
                if (contact.Email == null)
                {
                    contact.Email = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                //saveList:用于保存Email
                if (!string.IsNullOrEmpty(s.Email1Address))
                {
                    bool find = false;
                    for (int i = 0; i < contact.Email.Count; i++)
                    {
                        if (find)
                        {
                            if ("Email1".Equals(contact.Email[i].Title))
                            {
                                contact.Email[i].Type = 3;
                                contact.Email[i].Title = "Other";
                            }
                        }
                        else
                        {
                            if ("Email1".Equals(contact.Email[i].Title))
                            {
                                contact.Email[i].Content = s.Email1Address;
                                find = true;
                                break;
                            }
                            else if (s.Email1Address.Equals(contact.Email[i].Content))
                            {
                                contact.Email[i].Type = 0;
                                contact.Email[i].Title = "Email1";
                                find = true;
                            }
                        }
                    }
                    // No entry held the slot or the address, so a new email titled Email1 with
                    // type 0 is added.
                    if (!find)
                    {
                        contact.Email.Add(new BasePaarung(0, 0, "Email1", s.Email1Address));
                    }
                }
                else
                {
                    // A blank Outlook slot blanks the content of the phone email with that title;
                    // the entry itself is kept in the list.
                    for (int i = 0; i < contact.Email.Count; i++)
                    {
                        if ("Email1".Equals(contact.Email[i].Title))
                        {
                            contact.Email[i].Content = "";
                        }
                    }
                }
                // Same rule as for the first email slot, applied to Email2.
                if (!string.IsNullOrEmpty(s.Email2Address))
                {
                    bool find = false;
                    for (int i = 0; i < contact.Email.Count; i++)
                    {
                        if (find)
                        {
                            if ("Email2".Equals(contact.Email[i].Title))
                            {
                                contact.Email[i].Type = 3;
                                contact.Email[i].Title = "Other";
                            }
                        }
                        else
                        {
                            if ("Email2".Equals(contact.Email[i].Title))
                            {
                                contact.Email[i].Content = s.Email2Address;
                                find = true;
                                break;
                            }
                            else if (s.Email2Address.Equals(contact.Email[i].Content))
                            {
                                contact.Email[i].Type = 0;
                                contact.Email[i].Title = "Email2";
                                find = true;
                            }
                        }
                    }
                    if (!find)
                    {
                        contact.Email.Add(new BasePaarung(0, 0, "Email2", s.Email2Address));
                    }
                }
                else
                {
                    for (int i = 0; i < contact.Email.Count; i++)
                    {
                        if ("Email2".Equals(contact.Email[i].Title))
                        {
                            contact.Email[i].Content = "";
                        }
                    }
                }
                // Same rule again for Email3.
                if (!string.IsNullOrEmpty(s.Email3Address))
                {
                    bool find = false;
                    for (int i = 0; i < contact.Email.Count; i++)
                    {
                        if (find)
                        {
                            if ("Email3".Equals(contact.Email[i].Title))
                            {
                                contact.Email[i].Type = 3;
                                contact.Email[i].Title = "Other";
                            }
                        }
                        else
                        {
                            if ("Email3".Equals(contact.Email[i].Title))
                            {
                                contact.Email[i].Content = s.Email3Address;
                                find = true;
                                break;
                            }
                            else if (s.Email3Address.Equals(contact.Email[i].Content))
                            {
                                contact.Email[i].Type = 0;
                                contact.Email[i].Title = "Email3";
                                find = true;
                            }
                        }
                    }
                    if (!find)
                    {
                        contact.Email.Add(new BasePaarung(0, 0, "Email3", s.Email3Address));
                    }
                }
                else
                {
                    for (int i = 0; i < contact.Email.Count; i++)
                    {
                        if ("Email3".Equals(contact.Email[i].Title))
                        {
                            contact.Email[i].Content = "";
                        }
                    }
                }

                if (contact.Organization == null)
                {
                    contact.Organization = new List<Organization>();
                }
                // The company is added as a Work organization only when no organization has the
                // same title; nothing is removed, and a blank company leaves the list as it is.
                if (!string.IsNullOrEmpty(s.CompanyName))
                {
                    int k = 0;
                    for (; k < contact.Organization.Count; k++)
                    {
                        if (s.CompanyName.Equals(contact.Organization[k].Title))
                        {
                            break;
                        }
                    }
                    if (k == contact.Organization.Count)
                    {
                        contact.Organization.Add(new Organization(0, 1, "Work", s.CompanyName, ""));
                    }
                }

                // The Outlook IM address is appended when no phone IM has the same content; a
                // blank Outlook IM changes nothing.
                if (!string.IsNullOrEmpty(s.IMAddress))
                {
                    if (contact.Im == null)
                    {
                        contact.Im = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                    }
                    int k = 0;
                    for (; k < contact.Im.Count; k++)
                    {
                        if (s.IMAddress.Equals(contact.Im[k].Content))
                        {
                            break;
                        }
                    }
                    if (k == contact.Im.Count)
                    {
                        contact.Im.Add(new BasePaarung(0, 1, "", s.IMAddress));
                    }
                }
                if (contact.PostalAddress == null)
                {
                    contact.PostalAddress = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                // The four Outlook parts are joined with commas, for example "1 Main
                // St,Springfield,IL,62701". The first phone address that either has this exact
                // text or is already of type 2 is used: a text match is retyped as business,
                // otherwise the business entry gets the new text.
                if (!string.IsNullOrEmpty(s.BusinessAddress))
                {
                    String ba = s.BusinessAddressStreet + "," + s.BusinessAddressCity + "," + s.BusinessAddressState + "," + s.BusinessAddressPostalCode;
                    bool find = false;
                    for (int i = 0; i < contact.PostalAddress.Count; i++)
                    {
                        if (ba.Equals(contact.PostalAddress[i].Content))
                        {
                            contact.PostalAddress[i].Type = 2;
                            find = true;
                            break;
                        }
                        else if (contact.PostalAddress[i].Type == 2)
                        {
                            contact.PostalAddress[i].Content = ba;
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        contact.PostalAddress.Add(new BasePaarung(0, 2, "", ba));
                    }
                }
                else
                {
                    // A blank Outlook business address blanks the text of every phone address of
                    // type 2 and keeps the entries.
                    for (int i = 0; i < contact.PostalAddress.Count; i++)
                    {
                        if (contact.PostalAddress[i].Type == 2)
                        {
                            contact.PostalAddress[i].Content = "";
                        }
                    }
                }
                // Same rule as the business address, for type 1 and the home parts.
                if (!string.IsNullOrEmpty(s.HomeAddress))
                {
                    String ba = s.HomeAddressStreet + "," + s.HomeAddressCity + "," + s.HomeAddressState + "," + s.HomeAddressPostalCode;
                    bool find = false;
                    for (int i = 0; i < contact.PostalAddress.Count; i++)
                    {
                        if (ba.Equals(contact.PostalAddress[i].Content))
                        {
                            contact.PostalAddress[i].Type = 1;
                            find = true;
                            break;
                        }
                        else if (contact.PostalAddress[i].Type == 1)
                        {
                            contact.PostalAddress[i].Content = ba;
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        contact.PostalAddress.Add(new BasePaarung(0, 1, "", ba));
                    }
                }
                else
                {
                    for (int i = 0; i < contact.PostalAddress.Count; i++)
                    {
                        if (contact.PostalAddress[i].Type == 1)
                        {
                            contact.PostalAddress[i].Content = "";
                        }
                    }
                }
                // Same rule for type 3, except that a new entry stores the entry's OtherAddress
                // text as it stands rather than the four joined parts.
                if (!string.IsNullOrEmpty(s.OtherAddress))
                {
                    String ba = s.OtherAddressStreet + "," + s.OtherAddressCity + "," + s.OtherAddressState + "," + s.OtherAddressPostalCode;
                    bool find = false;
                    for (int i = 0; i < contact.PostalAddress.Count; i++)
                    {
                        if (ba.Equals(contact.PostalAddress[i].Content))
                        {
                            contact.PostalAddress[i].Type = 3;
                            find = true;
                            break;
                        }
                        else if (contact.PostalAddress[i].Type == 3)
                        {
                            contact.PostalAddress[i].Content = ba;
                            find = true;
                            break;
                        }
                    }
                    if (find == false)
                    {
                        contact.PostalAddress.Add(new BasePaarung(0, 3, "", s.OtherAddress));
                    }
                }
                else
                {
                    for (int i = 0; i < contact.PostalAddress.Count; i++)
                    {
                        if (contact.PostalAddress[i].Type == 3)
                        {
                            contact.PostalAddress[i].Content = "";
                        }
                    }
                }

                if (contact.PhoneNumber == null)
                {
                    contact.PhoneNumber = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                // Walks the existing phone numbers and writes each recognized kind from the
                // matching Outlook field, recording a marker for each slot filled. The first
                // number of type 3 takes the business number, the second takes Business2, and any
                // further ones keep their content; type 1 works the same way for home.
                int businessIndex = 0, home = 0;//记录已经有几个了
                StringBuilder flagSb = new StringBuilder();
                for (int i = 0; i < contact.PhoneNumber.Count; i++)
                {
                    if (contact.PhoneNumber[i].Type == 3)
                    {
                        if (businessIndex == 0)
                        {
                            flagSb.Append("Business,");
                            contact.PhoneNumber[i].Content = s.BusinessTelephoneNumber;
                            businessIndex++;
                        }
                        else if (businessIndex == 1)
                        {
                            flagSb.Append("Business2,");
                            contact.PhoneNumber[i].Content = s.Business2TelephoneNumber;
                            businessIndex++;
                        }
                    }
                    else if (contact.PhoneNumber[i].Type == 1)
                    {
                        if (home == 0)
                        {
                            flagSb.Append("Home,");
                            contact.PhoneNumber[i].Content = s.HomeTelephoneNumber;
                            home++;
                        }
                        else if (home == 1)
                        {
                            flagSb.Append("Home2,");
                            contact.PhoneNumber[i].Content = s.Home2TelephoneNumber;
                            home++;
                        }
                    }
                    else if (contact.PhoneNumber[i].Type == 2)
                    {
                        // The content is replaced even when the Outlook field is blank, so a
                        // number removed in Outlook stays as an empty entry on the phone.
                        flagSb.Append("Mobile,");
                        contact.PhoneNumber[i].Content = s.MobileTelephoneNumber;
                    }
                    else if (contact.PhoneNumber[i].Type == 4)
                    {
                        flagSb.Append("BusinessFax,");
                        contact.PhoneNumber[i].Content = s.BusinessFaxNumber;
                    }
                    else if (contact.PhoneNumber[i].Type == 5)
                    {
                        flagSb.Append("HomeFax,");
                        contact.PhoneNumber[i].Content = s.HomeFaxNumber;
                    }
                    else if (contact.PhoneNumber[i].Type == 6)
                    {
                        flagSb.Append("Pager,");
                        contact.PhoneNumber[i].Content = s.PagerNumber;
                    }
                    else if (contact.PhoneNumber[i].Type == 7)
                    {
                        flagSb.Append("Other,");
                        contact.PhoneNumber[i].Content = s.OtherTelephoneNumber;
                    }
                    else if ("Car".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Car,");
                        contact.PhoneNumber[i].Content = s.CarTelephoneNumber;
                    }
                    else if ("Callback".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Callback,");
                        contact.PhoneNumber[i].Content = s.CallbackTelephoneNumber;
                    }
                    else if ("Company".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Company,");
                        contact.PhoneNumber[i].Content = s.CompanyMainTelephoneNumber;
                    }
                    else if ("Other Fax".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("OtherFax,");
                        contact.PhoneNumber[i].Content = s.OtherFaxNumber;
                    }
                    else if ("IsDN".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("ISDN,");
                        contact.PhoneNumber[i].Content = s.ISDNNumber;
                    }
                    else if ("Assistant".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Assistant,");
                        contact.PhoneNumber[i].Content = s.AssistantTelephoneNumber;
                    }
                    else if ("Radio".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Radio,");
                        contact.PhoneNumber[i].Content = s.RadioTelephoneNumber;
                    }
                    else if ("Telex".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Telex,");
                        contact.PhoneNumber[i].Content = s.TelexNumber;
                    }
                    else if ("TTY/TDD".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("TTYTDD,");
                        contact.PhoneNumber[i].Content = s.TTYTDDTelephoneNumber;
                    }
                    else if ("Primary".Equals(contact.PhoneNumber[i].Title))
                    {
                        flagSb.Append("Primary,");
                        contact.PhoneNumber[i].Content = s.PrimaryTelephoneNumber;
                    }
                }
                // Every marker ends in a comma, so a check for "Business," is not met by
                // "Business2," or "BusinessFax,".
                String flag = flagSb.ToString();
                // Outlook numbers that no existing phone entry took are appended with the matching
                // type or title. For example, a contact with one type 3 number and Outlook values
                // in both business slots gets the first slot written into that entry and Business2
                // appended as a new type 3 number.
                if (!string.IsNullOrEmpty(s.BusinessTelephoneNumber))
                {
                    if (!flag.Contains("Business,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 3, "", s.BusinessTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.Business2TelephoneNumber))
                {
                    if (!flag.Contains("Business2,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 3, "", s.Business2TelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.Home2TelephoneNumber))
                {
                    if (!flag.Contains("Home2,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 1, "", s.Home2TelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.HomeTelephoneNumber))
                {
                    if (!flag.Contains("Home,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 1, "", s.HomeTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.MobileTelephoneNumber))
                {
                    if (!flag.Contains("Mobile,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 2, "", s.MobileTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.BusinessFaxNumber))
                {
                    if (!flag.Contains("BusinessFax,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 4, "", s.BusinessFaxNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.HomeFaxNumber))
                {
                    if (!flag.Contains("HomeFax,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 5, "", s.HomeFaxNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.PagerNumber))
                {
                    if (!flag.Contains("Pager,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 6, "", s.PagerNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.OtherTelephoneNumber))
                {
                    if (!flag.Contains("Other,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 7, "", s.OtherTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.CarTelephoneNumber))
                {
                    if (!flag.Contains("Car,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Car", s.CarTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.CallbackTelephoneNumber))
                {
                    if (!flag.Contains("Callback,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Callback", s.CallbackTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.CompanyMainTelephoneNumber))
                {
                    if (!flag.Contains("Company,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Company", s.CompanyMainTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.OtherFaxNumber))
                {
                    if (!flag.Contains("OtherFax,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Other Fax", s.OtherFaxNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.ISDNNumber))
                {
                    if (!flag.Contains("ISDN,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "IsDN", s.ISDNNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.TTYTDDTelephoneNumber))
                {
                    if (!flag.Contains("TTYTDD,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "TTY/TDD", s.TTYTDDTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.RadioTelephoneNumber))
                {
                    if (!flag.Contains("Radio,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Radio", s.RadioTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.TelexNumber))
                {
                    if (!flag.Contains("Telex,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Telex", s.TelexNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.AssistantTelephoneNumber))
                {
                    if (!flag.Contains("Assistant,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Assistant", s.AssistantTelephoneNumber));
                    }
                }
                if (!string.IsNullOrEmpty(s.PrimaryTelephoneNumber))
                {
                    if (!flag.Contains("Primary,"))
                    {
                        contact.PhoneNumber.Add(new BasePaarung(0, 0, "Primary", s.PrimaryTelephoneNumber));
                    }
                }
                // The merged contact is written in one update; its result is the method's result,
                // and any exception above leaves false.
                result = ContactService.Update(contact);
            }
            catch { }
            return result;
        }
        /// <summary>
        /// 取得新增的联系人
        /// </summary>
        /// <param name="syncManager"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private List<RDOContactItem> GetNewContactEntries(List<SyncManager> syncManager, List<RDOContactItem> source)
        {
            // An entry counts as new when its entry id matches no link, including links marked as
            // deleted. With no links, every entry is new. The parameter named source hides the
            // field of that name inside this method.
            List<RDOContactItem> list = new List<RDOContactItem>();
            foreach (RDOContactItem item in source)
            {
                int i = 0;
                for (; i < syncManager.Count; i++)
                {
                    if (item.EntryID.Equals(syncManager[i].AddressEntryId))
                    {
                        break;
                    }
                }
                if (i == syncManager.Count)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        /// <summary>
        /// 新增电脑联系人到outlook上
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool Sync(Telrilin.DesktopManager.Framework.Domain.Contact s)
        {
            // Handles a phone contact that has no link yet: it either merges with a matching
            // unlinked Outlook entry or creates a new one, and on success a link records the pair
            // for later passes.
            bool flag = true;
            RDOContactItem item = FindSamePeople(s);//查找是否才已经存在的联系人
            if (item == null)//在outlook上没有找到，插入一条新的记录
            {
                item = GetAddressEntryFromContact(s);
                //当插入的联系人的名字为空时，不能插入，返回空
                string entryId = outlookItem.Create(item);
                if (string.IsNullOrEmpty(entryId) || "false".Equals(entryId))
                {
                    flag = false;
                }
                else
                {
                    // The new link is stamped with the current time so the next pass does not
                    // treat the fresh Outlook entry as changed. Its Save result is not checked, so
                    // flag stays true.
                    SyncManager sm = new SyncManager();
                    sm.AddressEntryId = entryId;
                    sm.ContactId = s.Id;
                    sm.DeviceId = deviceId;
                    sm.IsDeleted = 0;
                    sm.SyncTime = DateTime.Now;
                    sm.Save();
                }
            }
            else
            {
                // A blank phone name takes the Outlook names; Outlook names that are all blank
                // take the phone names; when both sides have names, both are kept as they are.
                if (string.IsNullOrEmpty(s.Name))
                {
                    s.FamilyName = item.LastName;
                    s.GivenName = item.FirstName;
                    s.Name = s.GivenName + " " + s.FamilyName;
                }
                else if (string.IsNullOrEmpty(item.Subject) && string.IsNullOrEmpty(item.FirstName) && string.IsNullOrEmpty(item.LastName))
                {
                    item.Subject = s.Name;
                    item.LastName = s.FamilyName;
                    item.FirstName = s.GivenName;
                }
                //电话部分
                List<Telrilin.DesktopManager.Framework.Domain.BasePaarung> listAdded = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                if (!string.IsNullOrEmpty(item.BusinessTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 3, "", item.BusinessTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.BusinessFaxNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 4, "", item.BusinessFaxNumber));
                }
                if (!string.IsNullOrEmpty(item.CarTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Car", item.CarTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.CallbackTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Callback", item.CallbackTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.CompanyMainTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Company", item.CompanyMainTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.HomeTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", item.HomeTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.HomeFaxNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 5, "", item.HomeFaxNumber));
                }
                if (!string.IsNullOrEmpty(item.Home2TelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", item.Home2TelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.MobileTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 2, "", item.MobileTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.Business2TelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 3, "", item.Business2TelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.OtherFaxNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Other Fax", item.OtherFaxNumber));
                }
                if (!string.IsNullOrEmpty(item.OtherTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 7, "", item.OtherTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.PagerNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 6, "", item.PagerNumber));
                }
                if (!string.IsNullOrEmpty(item.PrimaryTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Primary", item.PrimaryTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.ISDNNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "IsDN", item.ISDNNumber));
                }
                if (!string.IsNullOrEmpty(item.AssistantTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Assistant", item.AssistantTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.RadioTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Radio", item.RadioTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(item.TelexNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Telex", item.TelexNumber));
                }
                if (!string.IsNullOrEmpty(item.TTYTDDTelephoneNumber))
                {
                    listAdded.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "TTY/TDD", item.TTYTDDTelephoneNumber));
                }
                // Both counts are taken before anything is appended, so the loop over the phone's
                // own numbers further down visits only the numbers the contact had before this
                // merge.
                int listAddedCount = listAdded.Count;
                if (s.PhoneNumber == null)
                {
                    s.PhoneNumber = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                int scount = s.PhoneNumber.Count;
                // An Outlook number already on the phone copies the phone's type and title into
                // the collected entry, which is then used only for comparison. A number not found
                // is appended to the phone contact.
                for (int i = 0; i < listAddedCount; i++)//入过不存在，就添加进去，如果类型存在就修改该类型的值
                {
                    bool find = false;
                    foreach (Telrilin.DesktopManager.Framework.Domain.BasePaarung ba in s.PhoneNumber)
                    {
                        if (ba.Content.Equals(listAdded[i].Content))
                        {
                            listAdded[i].Type = ba.Type;
                            listAdded[i].Title = ba.Title;
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        s.PhoneNumber.Add(listAdded[i]);
                    }
                }

                // When Outlook already has a main home or business number, a phone-only number of
                // that type goes to the second slot.
                bool homeMax = !string.IsNullOrEmpty(item.HomeTelephoneNumber);
                bool businessMax = !string.IsNullOrEmpty(item.BusinessTelephoneNumber);
                // Phone-only numbers fill Outlook fields that are still empty. Trace: Outlook home
                // is 111 and the phone has home numbers 111 and 222; 111 is found, while 222 goes
                // to Home2 because the main slot is taken.
                for (int i = 0; i < scount; i++)
                {
                    bool find = false;
                    for (int j = 0; j < listAddedCount; j++)
                    {
                        if (s.PhoneNumber[i].Content.Equals(listAdded[j].Content))
                        {
                            find = true;
                            break;
                        }
                    }
                    if (find == false)
                    {
                        switch (s.PhoneNumber[i].Type)
                        {
                            case 1:
                                if (homeMax)
                                {
                                    if (string.IsNullOrEmpty(item.Home2TelephoneNumber))
                                    {
                                        item.Home2TelephoneNumber = s.PhoneNumber[i].Content;
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(item.HomeTelephoneNumber))
                                    {
                                        item.HomeTelephoneNumber = s.PhoneNumber[i].Content;
                                    }
                                    homeMax = true;
                                }
                                break;
                            case 2:
                                if (string.IsNullOrEmpty(item.MobileTelephoneNumber))
                                {
                                    item.MobileTelephoneNumber = s.PhoneNumber[i].Content;
                                }
                                break;
                            case 3:
                                if (businessMax)
                                {
                                    // These checks compare with null, so a field holding an empty
                                    // string counts as taken, unlike the IsNullOrEmpty tests used
                                    // for the home and mobile slots.
                                    item.Business2TelephoneNumber = (item.Business2TelephoneNumber == null ? s.PhoneNumber[i].Content : item.Business2TelephoneNumber);
                                }
                                else
                                {
                                    item.BusinessTelephoneNumber = (item.BusinessTelephoneNumber == null ? s.PhoneNumber[i].Content : item.BusinessTelephoneNumber);
                                    businessMax = true;
                                }
                                break;
                            case 4:
                                item.BusinessFaxNumber = (item.BusinessFaxNumber == null ? s.PhoneNumber[i].Content : item.BusinessFaxNumber);
                                break;
                            case 5:
                                item.HomeFaxNumber = (item.HomeFaxNumber == null ? s.PhoneNumber[i].Content : item.HomeFaxNumber);
                                break;
                            case 6:
                                item.PagerNumber = (item.PagerNumber == null ? s.PhoneNumber[i].Content : item.PagerNumber);
                                break;
                            case 7:
                                item.OtherTelephoneNumber = (item.OtherTelephoneNumber == null ? s.PhoneNumber[i].Content : item.OtherTelephoneNumber);
                                break;
                            default:
                                if ("Business2".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.Business2TelephoneNumber = (item.Business2TelephoneNumber == null ? s.PhoneNumber[i].Content : item.Business2TelephoneNumber);
                                }
                                else if ("Home2".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.Home2TelephoneNumber = (item.Home2TelephoneNumber == null ? s.PhoneNumber[i].Content : item.Home2TelephoneNumber);
                                }
                                else if ("Callback".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.CallbackTelephoneNumber = (item.CallbackTelephoneNumber == null ? s.PhoneNumber[i].Content : item.CallbackTelephoneNumber);
                                }
                                else if ("Car".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.CarTelephoneNumber = (item.CarTelephoneNumber == null ? s.PhoneNumber[i].Content : item.CarTelephoneNumber);
                                }
                                else if ("Company".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.CompanyMainTelephoneNumber = (item.CompanyMainTelephoneNumber == null ? s.PhoneNumber[i].Content : item.CompanyMainTelephoneNumber);
                                }
                                else if ("Other Fax".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.OtherFaxNumber = (item.OtherFaxNumber == null ? s.PhoneNumber[i].Content : item.OtherFaxNumber);
                                }
                                else if ("Primary".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.PrimaryTelephoneNumber = (item.PrimaryTelephoneNumber == null ? s.PhoneNumber[i].Content : item.PrimaryTelephoneNumber);
                                }
                                else if ("IsDN".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.ISDNNumber = (item.ISDNNumber == null ? s.PhoneNumber[i].Content : item.ISDNNumber);
                                }
                                else if ("Assistant".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.AssistantTelephoneNumber = (item.AssistantTelephoneNumber == null ? s.PhoneNumber[i].Content : item.AssistantTelephoneNumber);
                                }
                                else if ("Radio".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.RadioTelephoneNumber = (item.RadioTelephoneNumber == null ? s.PhoneNumber[i].Content : item.RadioTelephoneNumber);
                                }
                                else if ("Telex".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.TelexNumber = (item.TelexNumber == null ? s.PhoneNumber[i].Content : item.TelexNumber);
                                }
                                else if ("TTY/TDD".Equals(s.PhoneNumber[i].Title))
                                {
                                    item.TTYTDDTelephoneNumber = (item.TTYTDDTelephoneNumber == null ? s.PhoneNumber[i].Content : item.TTYTDDTelephoneNumber);
                                }
                                break;
                        }
                    }
                }


                //EMail
                string[] sa = { item.Email1Address, item.Email2Address, item.Email3Address };//保存取出的联系人的Email
                if (s.Email == null)
                {
                    s.Email = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                scount = s.Email.Count;
                // For each Outlook slot with an address, the phone gains an entry titled Email1,
                // Email2 or Email3 unless it already has the same address. An empty slot takes the
                // first original phone email not yet in any slot and retitles it to match.
                for (int i = 0; i < sa.Length; i++)
                {
                    if (!string.IsNullOrEmpty(sa[i]))
                    {
                        bool find = false;
                        for (int j = 0; j < scount; j++)
                        {
                            if (sa[i].Equals(s.Email[j].Content))
                            {
                                find = true;
                                break;
                            }
                        }
                        if (!find)
                        {
                            string title = "Email" + (i + 1);
                            Telrilin.DesktopManager.Framework.Domain.BasePaarung temp = new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, title, sa[i]);
                            s.Email.Add(temp);
                        }
                    }
                    else
                    {
                        // String.Join writes null slots as empty text. Trace: slots [a, null,
                        // null] give "a;;;"; for the second slot a phone list [a, b] skips a and
                        // gives b to Email2. The test finds substrings, so an address that ends
                        // another one, such as b inside ab, counts as already used.
                        string str = String.Join(";", sa) + ";";
                        for (int j = 0; j < scount; j++)
                        {
                            if (!str.Contains(s.Email[j].Content + ";"))
                            {
                                sa[i] = s.Email[j].Content;
                                s.Email[j].Type = 0;
                                if (i == 0)
                                {
                                    s.Email[j].Title = "Email1";
                                    item.Email1Address = sa[i];
                                }
                                else if (i == 1)
                                {
                                    s.Email[j].Title = "Email2";
                                    item.Email2Address = sa[i];
                                }
                                else
                                {
                                    s.Email[j].Title = "Email3";
                                    item.Email3Address = sa[i];
                                }
                                break;
                            }
                        }
                    }
                }

                //IMAddress
                if (s.Im == null)
                {
                    s.Im = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                scount = s.Im.Count;
                // A blank Outlook IM takes the phone's first IM; otherwise the Outlook IM is added
                // to the phone when no phone IM matches it.
                if (string.IsNullOrEmpty(item.IMAddress))
                {
                    if (scount > 0)
                    {
                        item.IMAddress = s.Im[0].Content;
                    }
                }
                else
                {
                    bool find = false;
                    for (int i = 0; i < scount; i++)
                    {
                        if (s.Im[i].Content.Equals(item.IMAddress))
                        {
                            find = true;
                        }
                    }
                    if (!find)
                    {
                        s.Im.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", item.IMAddress));
                    }
                }
                //PostalAddress
                String[] POS = new String[3];
                // Positions 0, 1 and 2 hold the home, business and other addresses, which match
                // phone types 1, 2 and 3, so the type of each position is its index plus one.
                POS[0] = String.IsNullOrEmpty(item.HomeAddress) ? "" : item.HomeAddressStreet + "," + item.HomeAddressCity + "," + item.HomeAddressState + "," + item.HomeAddressPostalCode;
                POS[1] = String.IsNullOrEmpty(item.BusinessAddress) ? "" : item.BusinessAddressStreet + "," + item.BusinessAddressCity + "," + item.BusinessAddressState + "," + item.BusinessAddressPostalCode;
                POS[2] = String.IsNullOrEmpty(item.OtherAddress) ? "" : item.OtherAddressStreet + "," + item.OtherAddressCity + "," + item.OtherAddressState + "," + item.OtherAddressPostalCode;
                if (s.PostalAddress == null)
                {
                    s.PostalAddress = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                }
                scount = s.PostalAddress.Count;
                for (int i = 0; i < POS.Length; i++)
                {
                    if (!string.IsNullOrEmpty(POS[i]))
                    {
                        bool find = false;
                        for (int j = 0; j < scount; j++)
                        {
                            if (POS[i].Equals(s.PostalAddress[j].Content))
                            {
                                find = true;
                                break;
                            }
                        }
                        // An Outlook address the phone does not have is added with the type of its
                        // position, as the same four comma-joined parts.
                        if (!find)
                        {
                            Telrilin.DesktopManager.Framework.Domain.BasePaarung ba = new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, i + 1, "", POS[i]);
                            s.PostalAddress.Add(ba);
                        }
                    }
                    else
                    {
                        // An empty position takes the first original phone address of the matching
                        // type that is not already in the list, and its parts are written into the
                        // Outlook fields.
                        String str = String.Join(";", POS) + ";";
                        for (int j = 0; j < scount; j++)
                        {
                            if (!str.Contains(s.PostalAddress[j].Content + ";") && s.PostalAddress[j].Type == i + 1)
                            {
                                POS[i] = s.PostalAddress[j].Content;
                                // The split expects four comma-separated parts, as this method
                                // builds them; missing parts are padded as empty. A street that
                                // itself contains a comma moves every later part along by one.
                                String[] newPOS = (POS[i] + ",,,").Split(",".ToCharArray());
                                if (i == 0)
                                {
                                    item.HomeAddressStreet = newPOS[0];
                                    item.HomeAddressCity = newPOS[1];
                                    item.HomeAddressState = newPOS[2];
                                    item.HomeAddressPostalCode = newPOS[3];
                                }
                                else if (i == 1)
                                {
                                    item.BusinessAddressStreet = newPOS[0];
                                    item.BusinessAddressCity = newPOS[1];
                                    item.BusinessAddressState = newPOS[2];
                                    item.BusinessAddressPostalCode = newPOS[3];
                                }
                                else
                                {
                                    item.OtherAddressStreet = newPOS[0];
                                    item.OtherAddressCity = newPOS[1];
                                    item.OtherAddressState = newPOS[2];
                                    item.OtherAddressPostalCode = newPOS[3];
                                }
                                break;
                            }
                        }

                    }
                }

                //Organization
                if (s.Organization == null)
                {
                    s.Organization = new List<Organization>();
                }
                scount = s.Organization.Count;
                // A blank Outlook company takes the first phone organization title; otherwise the
                // Outlook company is added as an organization when no title matches.
                if (string.IsNullOrEmpty(item.CompanyName))
                {
                    if (scount > 0)
                    {
                        item.CompanyName = s.Organization[0].Title;
                    }
                }
                else
                {
                    bool find = false;
                    for (int i = 0; i < scount; i++)
                    {
                        if (s.Organization[i].Title.Equals(item.CompanyName))
                        {
                            find = true;
                        }
                    }
                    if (!find)
                    {
                        s.Organization.Add(new Organization(0, 1, "", item.CompanyName, ""));
                    }
                }
                try
                {
                    // Outlook is saved first, then the phone contact, then the link, and each step
                    // runs only when the one before succeeded, so a failed Outlook save leaves the
                    // phone contact untouched.
                    flag = outlookItem.Save(item);
                    if (flag)
                    {
                        flag = ContactService.Update(s);
                        if (flag)
                        {
                            SyncManager syncManager = new SyncManager();
                            // The link uses the entry id of the existing Outlook entry that was
                            // merged, so the pair is recognized as linked on the next pass.
                            syncManager.AddressEntryId = item.EntryID;
                            syncManager.ContactId = s.Id;
                            syncManager.DeviceId = deviceId;
                            syncManager.IsDeleted = 0;
                            syncManager.SyncTime = DateTime.Now;
                            syncManager.Save();
                        }
                    }
                }
                catch { }
            }
            return flag;
        }
        /// <summary>
        /// 如果电脑上的联系人保存了outlook上联系人的联系人那么电脑上的联系人和outlook上的联系人相同
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private RDOContactItem FindSamePeople(Telrilin.DesktopManager.Framework.Domain.Contact s)
        {
            // Only entries still in newItems are searched. A found entry is removed from that
            // list, so no other phone contact can match it and the final import does not add it as
            // a new contact.
            RDOContactItem result = null;
            if (string.IsNullOrEmpty(s.Name))
            {
                // A phone contact with no name is matched on a shared number or email alone,
                // taking the first such entry.
                foreach (RDOContactItem entry in newItems)
                {
                    if (IsSamePeople(s, entry))
                    {
                        result = entry;
                        break;
                    }
                }
            }
            else
            {
                foreach (RDOContactItem entry in newItems)
                {
                    string Subject = entry.Subject;
                    string FullName = entry.FullName;
                    // Outlook entries with no subject and no full name are also matched on numbers
                    // and emails alone.
                    if (string.IsNullOrEmpty(Subject) && string.IsNullOrEmpty(FullName))
                    {
                        if (IsSamePeople(s, entry))
                        {
                            result = entry;
                            break;
                        }
                    }
                    else if ((s.FamilyName.ToLower().Equals(entry.LastName.ToLower()) && s.GivenName.ToLower().Equals(entry.FirstName.ToLower()))
                        || (s.Name.ToLower().Equals(Subject.ToLower()) || s.Name.ToLower().Equals(FullName.ToLower())))
                    {
                        if (IsSamePeople(s, entry))
                        {
                            result = entry;
                            break;
                        }
                    }
                }
            }
            if (result != null)
            {
                newItems.Remove(result);
            }
            return result;
        }
        /// <summary>
        /// 通过比较号码和Email判断是否同一个人
        /// </summary>
        /// <param name="s"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        private bool IsSamePeople(Telrilin.DesktopManager.Framework.Domain.Contact s, RDOContactItem entry)
        {
            // Only mobile, home, second home and home fax numbers are compared; business and other
            // numbers never make a match. The second-home comparison does not check the phone
            // number's type.
            bool flag = false;
            if (s.PhoneNumber != null && s.PhoneNumber.Count > 0)
            {
                foreach (Telrilin.DesktopManager.Framework.Domain.BasePaarung ba in s.PhoneNumber)
                {
                    if ((2 == ba.Type && entry.MobileTelephoneNumber.Equals(ba.Content)) || (1 == ba.Type && entry.HomeTelephoneNumber.Equals(ba.Content)) || entry.Home2TelephoneNumber.Equals(ba.Content) || (5 == ba.Type && entry.HomeFaxNumber.Equals(ba.Content)))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag && s.Email != null && s.Email.Count > 0)
            {
                // Emails are compared as whole entries between semicolons. Trace: slots a, blank
                // and b give ";a;;b;", and a phone email b is found as ";b;". Empty phone emails
                // are skipped because ";;" would match a blank slot.
                if (!string.IsNullOrEmpty(entry.Email1Address) || !string.IsNullOrEmpty(entry.Email2Address) || !string.IsNullOrEmpty(entry.Email3Address))
                {
                    string flags = ";" + entry.Email1Address + ";" + entry.Email2Address + ";" + entry.Email3Address + ";";
                    foreach (Telrilin.DesktopManager.Framework.Domain.BasePaarung ba in s.Email)
                    {
                        if (!string.IsNullOrEmpty(ba.Content) && flags.Contains(";" + ba.Content + ";"))
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 当拿出来的数据和关系对不上时，此时关系中的outlook上已经删除，那么将关系删除
        /// </summary>
        /// <param name="rdoItems"></param>
        /// <returns></returns>
        private bool DeleteSyncItem(List<RDOContactItem> rdoItems)
        {
            // Every link whose entry id is absent from the loaded Outlook entries is deleted
            // through SyncManager and marked as deleted in memory; when rdoItems is empty, this
            // applies to every loaded link. The in-memory mark is what makes DoSync delete the
            // linked phone contact and makes DeleteEntryByContact skip the link.
            bool flag = true;
            foreach (SyncManager st in syncManagers)
            {
                int i = 0;
                for (; i < rdoItems.Count; i++)
                {
                    if (rdoItems[i].EntryID.Equals(st.AddressEntryId))
                    {
                        break;
                    }
                }
                if (i == rdoItems.Count)
                {
                    flag = SyncManager.Delete(st.AddressEntryId);
                    st.IsDeleted = 1;
                }
            }
            return flag;
        }
        /// <summary>
        /// 删除联系人
        /// </summary>
        /// <param name="rdoItems"></param>
        /// <returns></returns>
        private bool DeleteEntryByContact(List<RDOContactItem> rdoItems)
        {
            // For each link still active whose contact id is missing from source, the linked
            // Outlook entry is deleted and the link is marked as deleted in memory. The check
            // relies on source holding all phone contacts: with an empty source, every linked
            // Outlook entry that was loaded is deleted.
            bool flag = true;
            foreach (SyncManager st in syncManagers)
            {
                if (st.IsDeleted == 0)
                {
                    int contactId = st.ContactId;
                    int i = 0;
                    for (; i < source.Count; i++)
                    {
                        if (source[i].Id == contactId)
                        {
                            break;
                        }
                    }
                    if (i == source.Count)
                    {
                        string entryId = st.AddressEntryId;
                        foreach (RDOContactItem rdo in rdoItems)
                        {
                            if (rdo.EntryID.Equals(entryId))
                            {
                                flag = outlookItem.Delete(rdo, deviceId, st.SyncId);
                                st.IsDeleted = 1;
                                if (!flag)
                                {
                                    // A failed Outlook delete ends the search for this link only;
                                    // the outer loop goes on with the next link.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return flag;
        }

        private void InsertNotSyncContacts(List<SyncManager> syncManagers, List<RDOContactItem> source)
        {
            // Each remaining Outlook entry becomes a new phone contact, and a link is saved when
            // the store returns a positive id. Failures are swallowed per entry and do not change
            // the result of the pass. The parameter named source hides the field of that name
            // here.
            foreach (RDOContactItem s in source)
            {
                current += 1;
                try
                {
                    Telrilin.DesktopManager.Framework.Domain.Contact c = GetContactFromAddressEntry(s);
                    int id = ContactService.AddAndGoId(c);
                    if (id > 0)
                    {
                        SyncManager sm = new SyncManager();
                        sm.AddressEntryId = s.EntryID;
                        sm.ContactId = id;
                        sm.DeviceId = deviceId;
                        sm.IsDeleted = 0;
                        sm.SyncTime = DateTime.Now;
                        sm.Save();
                    }
                }
                catch { }
                // Each imported entry advances progress by one step of the shared total, after the
                // steps counted in the main loop.
                bgwSyns.ReportProgress((current * 100) / total);
            }
            // Reports 100 percent once all entries are handled, before DoSync sends its final
            // message.
            bgwSyns.ReportProgress(100);
        }

        private Telrilin.DesktopManager.Framework.Domain.Contact GetContactFromAddressEntry(RDOContactItem s)
        {
            // Builds a new phone contact from an Outlook entry, using the same titles and types
            // that the other mapping methods read back, so the next pass maps each field to the
            // same slot. The id is left at its default because the store assigns it on insert.
            Telrilin.DesktopManager.Framework.Domain.Contact result = new Telrilin.DesktopManager.Framework.Domain.Contact();
            result.FamilyName = s.LastName;
            result.GivenName = s.FirstName;
            result.Name = result.GivenName + " " + result.FamilyName;
            result.Email = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
            //添加Email1，Email2，Email3
            if (!string.IsNullOrEmpty(s.Email1Address))
            {
                result.Email.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Email1", s.Email1Address));
            }
            if (!string.IsNullOrEmpty(s.Email2Address))
            {
                result.Email.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Email2", s.Email2Address));
            }
            if (!string.IsNullOrEmpty(s.Email3Address))
            {
                result.Email.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Email3", s.Email3Address));
            }
            //添加公司名字
            if (!string.IsNullOrEmpty(s.CompanyName))
            {
                result.Organization = new List<Organization>();
                result.Organization.Add(new Organization(0, 1, "Work", s.CompanyName, ""));
            }
            //聊天软件地址
            if (!string.IsNullOrEmpty(s.IMAddress))
            {
                result.Im = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
                result.Im.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", s.IMAddress));
            }
            result.PostalAddress = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
            if (!string.IsNullOrEmpty(s.BusinessAddress))
            {
                // Null Outlook parts become empty text, so a business address with only a city
                // gives ",Springfield,," and keeps four parts for later splitting.
                string ba = (s.BusinessAddressStreet == null ? "" : s.BusinessAddressStreet) + "," + (s.BusinessAddressCity == null ? "" : s.BusinessAddressCity) + "," + (s.BusinessAddressState == null ? "" : s.BusinessAddressState) + "," + (s.BusinessAddressPostalCode == null ? "" : s.BusinessAddressPostalCode);
                result.PostalAddress.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 2, "", ba));
            }
            if (!string.IsNullOrEmpty(s.HomeAddress))
            {
                string ba = (s.HomeAddressStreet == null ? "" : s.HomeAddressStreet) + "," + (s.HomeAddressCity == null ? "" : s.HomeAddressCity) + "," + (s.HomeAddressState == null ? "" : s.HomeAddressState) + "," + (s.HomeAddressPostalCode == null ? "" : s.HomeAddressPostalCode);
                result.PostalAddress.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", ba));
            }
            // Unlike home and business, the other address is stored as the entry's OtherAddress
            // text as it stands.
            if (!string.IsNullOrEmpty(s.OtherAddress))
            {
                result.PostalAddress.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 3, "", s.OtherAddress));
            }



            //添加电话
            result.PhoneNumber = new List<Telrilin.DesktopManager.Framework.Domain.BasePaarung>();
            //添加字段BusinessTelephoneNumber
            if (!string.IsNullOrEmpty(s.BusinessTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 3, "", s.BusinessTelephoneNumber));
            }
            //添加字段BusinessFaxNumber
            if (!string.IsNullOrEmpty(s.BusinessFaxNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 4, "", s.BusinessFaxNumber));
            }
            //Car
            if (!string.IsNullOrEmpty(s.CarTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Car", s.CarTelephoneNumber));
            }
            //callback
            if (!string.IsNullOrEmpty(s.CallbackTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Callback", s.CallbackTelephoneNumber));
            }
            //Company
            if (!string.IsNullOrEmpty(s.CompanyMainTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Company", s.CompanyMainTelephoneNumber));
            }
            //HomeTelephoneNumber
            if (!string.IsNullOrEmpty(s.HomeTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", s.HomeTelephoneNumber));
            }
            //HomeFaxNumber
            if (!string.IsNullOrEmpty(s.HomeFaxNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 5, "", s.HomeFaxNumber));
            }
            //Home2TelephoneNumber
            if (!string.IsNullOrEmpty(s.Home2TelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 1, "", s.Home2TelephoneNumber));
            }
            //MobileTelephoneNumber
            if (!string.IsNullOrEmpty(s.MobileTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 2, "", s.MobileTelephoneNumber));
            }
            //Business2TelephoneNumber
            if (!string.IsNullOrEmpty(s.Business2TelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 3, "", s.Business2TelephoneNumber));
            }
            //OtherFaxNumber
            if (!string.IsNullOrEmpty(s.OtherFaxNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Other Fax", s.OtherFaxNumber));
            }
            //OtherTelephoneNumber
            if (!string.IsNullOrEmpty(s.OtherTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 7, "", s.OtherTelephoneNumber));
            }
            //PagerNumber
            if (!string.IsNullOrEmpty(s.PagerNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 6, "", s.PagerNumber));
            }
            //PrimaryTelephoneNumber
            if (!string.IsNullOrEmpty(s.PrimaryTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Primary", s.PrimaryTelephoneNumber));
            }
            //ISDNNumber
            if (!string.IsNullOrEmpty(s.ISDNNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "IsDN", s.ISDNNumber));
            }
            //AssistantTelephoneNumber
            if (!string.IsNullOrEmpty(s.AssistantTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Assistant", s.AssistantTelephoneNumber));
            }
            //RadioTelephoneNumber
            if (!string.IsNullOrEmpty(s.RadioTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Radio", s.RadioTelephoneNumber));
            }
            //TelexNumber
            if (!string.IsNullOrEmpty(s.TelexNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "Telex", s.TelexNumber));
            }
            //TTYTDDTelephoneNumber
            if (!string.IsNullOrEmpty(s.TTYTDDTelephoneNumber))
            {
                result.PhoneNumber.Add(new Telrilin.DesktopManager.Framework.Domain.BasePaarung(0, 0, "TTY/TDD", s.TTYTDDTelephoneNumber));
            }

            return result;
        }

        private RDOContactItem GetAddressEntryFromContact(Telrilin.DesktopManager.Framework.Domain.Contact s)
        {
            // Builds a new Outlook entry for Create from a phone contact. It fills the same fields
            // as SaveAddressEntryByContact, except that emails are placed by their order in the
            // list rather than by title.
            RDOContactItem d = new RDOContactItem();
            d.Subject = s.Name;
            d.LastName = s.FamilyName;
            d.FirstName = s.GivenName;
            if (s.Organization != null && s.Organization.Count > 0)
            {
                d.CompanyName = s.Organization[0].Title;
            }
            //Email
            bool isSet = false;//是否重新设置了Email的值
            if (s.Email != null && s.Email.Count > 0)
            {
                // The first three emails fill the three slots in list order and are retitled and
                // retyped to match; emails after the third are not sent to Outlook. Example: [a
                // titled Other with type 3, b titled Email1] gives a as Email1 with type 0 and b
                // as Email2, and sets isSet.
                for (int i = 0; i < s.Email.Count && i < 3; i++)
                {
                    if (s.Email[i].Type != 0)
                    {
                        s.Email[i].Type = 0;
                        isSet = true;
                    }
                    if (0 == i)
                    {
                        if (!"Email1".Equals(s.Email[i].Title))
                        {
                            s.Email[i].Title = "Email1";
                            isSet = true;
                        }
                        d.Email1Address = s.Email[i].Content;
                    }
                    else if (1 == i)
                    {
                        if (!"Email2".Equals(s.Email[i].Title))
                        {
                            s.Email[i].Title = "Email2";
                            isSet = true;
                        }
                        d.Email2Address = s.Email[i].Content;
                    }
                    else if (2 == i)
                    {
                        if (!"Email3".Equals(s.Email[i].Title))
                        {
                            s.Email[i].Title = "Email3";
                            isSet = true;
                        }
                        d.Email3Address = s.Email[i].Content;
                    }
                }
            }
            //Phone 
            if (s.PhoneNumber != null && s.PhoneNumber.Count > 0)
            {
                bool homeMax = false, businessMax = false;//是否存在home1、home2、business1、business2
                for (int i = 0; i < s.PhoneNumber.Count; i++)
                {
                    switch (s.PhoneNumber[i].Type)
                    {
                        case 1://home
                            // The first home number fills the main slot and every later one writes
                            // Home2, the same as for business numbers below.
                            if (homeMax)
                            {
                                d.Home2TelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else
                            {
                                d.HomeTelephoneNumber = s.PhoneNumber[i].Content;
                                homeMax = true;
                            }
                            break;
                        case 2://mobile
                            d.MobileTelephoneNumber = s.PhoneNumber[i].Content;
                            break;
                        case 3://work
                            if (businessMax)
                            {
                                d.Business2TelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else
                            {
                                d.BusinessTelephoneNumber = s.PhoneNumber[i].Content;
                                businessMax = true;
                            }
                            break;
                        case 4://business fax
                            d.BusinessFaxNumber = s.PhoneNumber[i].Content;
                            break;
                        case 5://home fax
                            d.HomeFaxNumber = s.PhoneNumber[i].Content;
                            break;
                        case 6://pager
                            d.PagerNumber = s.PhoneNumber[i].Content;
                            break;
                        case 7://other
                            d.OtherTelephoneNumber = s.PhoneNumber[i].Content;
                            break;
                        default:
                            if ("Business2".Equals(s.PhoneNumber[i].Title))
                            {
                                d.Business2TelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Home2".Equals(s.PhoneNumber[i].Title))
                            {
                                d.Home2TelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Callback".Equals(s.PhoneNumber[i].Title))
                            {
                                d.CallbackTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Car".Equals(s.PhoneNumber[i].Title))
                            {
                                d.CarTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Company".Equals(s.PhoneNumber[i].Title))
                            {
                                d.CompanyMainTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Other Fax".Equals(s.PhoneNumber[i].Title))
                            {
                                d.OtherFaxNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Primary".Equals(s.PhoneNumber[i].Title))
                            {
                                d.PrimaryTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("IsDN".Equals(s.PhoneNumber[i].Title))
                            {
                                d.ISDNNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Assistant".Equals(s.PhoneNumber[i].Title))
                            {
                                d.AssistantTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Radio".Equals(s.PhoneNumber[i].Title))
                            {
                                d.RadioTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("Telex".Equals(s.PhoneNumber[i].Title))
                            {
                                d.TelexNumber = s.PhoneNumber[i].Content;
                            }
                            else if ("TTY/TDD".Equals(s.PhoneNumber[i].Title))
                            {
                                d.TTYTDDTelephoneNumber = s.PhoneNumber[i].Content;
                            }
                            break;
                    }
                }
            }
            //address
            if (s.PostalAddress != null && s.PostalAddress.Count > 0)
            {
                for (int i = 0; i < s.PostalAddress.Count; i++)
                {
                    // The same comma split as in SaveAddressEntryByContact: street, city, state
                    // and postal code, with empty parts skipped and extra parts ignored.
                    String[] strs = s.PostalAddress[i].Content.Split(new char[] { ',' });
                    if (1 == s.PostalAddress[i].Type)//home type
                    {
                        for (int j = 0; j < strs.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(strs[j]))
                            {
                                switch (j)
                                {
                                    case 0:
                                        d.HomeAddressStreet = strs[0];
                                        break;
                                    case 1:
                                        d.HomeAddressCity = strs[1];
                                        break;
                                    case 2:
                                        d.HomeAddressState = strs[2];
                                        break;
                                    case 3:
                                        d.HomeAddressPostalCode = strs[3];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else if (2 == s.PostalAddress[i].Type)//business type
                    {
                        for (int j = 0; j < strs.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(strs[j]))
                            {

                                switch (j)
                                {
                                    case 0:
                                        d.BusinessAddressStreet = strs[0];
                                        break;
                                    case 1:
                                        d.BusinessAddressCity = strs[1];
                                        break;
                                    case 2:
                                        d.BusinessAddressState = strs[2];
                                        break;
                                    case 3:
                                        d.BusinessAddressPostalCode = strs[3];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else//other type
                    {
                        for (int j = 0; j < strs.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(strs[j]))
                            {
                                switch (j)
                                {
                                    case 0:
                                        d.OtherAddressStreet = strs[0];
                                        break;
                                    case 1:
                                        d.OtherAddressCity = strs[1];
                                        break;
                                    case 2:
                                        d.OtherAddressState = strs[2];
                                        break;
                                    case 3:
                                        d.OtherAddressPostalCode = strs[3];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            //IMAddress
            if (s.Im != null && s.Im.Count > 0)
            {
                // Only the first IM address is copied.
                d.IMAddress = s.Im[0].Content;
            }
            try
            {
                FileOPert.Append(ContactSyncService.FILE_NAME, "2_1 ");
                // The retitled emails are stored before the caller passes this entry to Create, so
                // the new titles stay on the phone even when creation then fails; errors here are
                // swallowed.
                if (isSet)
                {
                    ContactService.UpdateEmails(s.Email);
                }
                FileOPert.Append(ContactSyncService.FILE_NAME, "2_2 ");
            }
            catch
            {
            }
            return d;

        }
    }
}
