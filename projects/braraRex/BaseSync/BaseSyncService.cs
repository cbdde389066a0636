/*
 * Runs one synchronization between a local and a remote store, each reached through an
 * IDataAccessor that a subclass supplies, and reports its decisions through a MessageCenter it
 * creates itself. DoSync opens transactions where the accessors support them and prepares both
 * sides. It then sends a start message and the pending counts, walks the local items matching each
 * to a remote one, and walks the remote items the accessor reports as unprocessed. For each item
 * it picks delete, add, overwrite or no action from the deletion flags, modification times,
 * versions and the per-type one-way and conflict settings. The remote side is committed and
 * finished before the local side.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallelia.Util;
using braraRex.Util;

namespace braraRex.BaseSync
{
    /// <summary>
    /// Subclasses supply the two accessors and the start and stop of the service; the matching and
    /// conflict rules are all in DoSync.
    /// </summary>
    public abstract class BaseSyncService
    {
        /// <summary>
        /// Created once per instance in the constructor, so every DoSync run on the same service
        /// sends its progress, counts and per-item results through this one object.
        /// </summary>
        protected readonly MessageCenter MessageCenter;
        /// <summary>
        /// DoSync reads this property and the local one again at every step, while the transaction
        /// and iteration position it starts live inside the accessor, so each must return the same
        /// accessor for the whole run.
        /// </summary>
        protected abstract IDataAccessor RemoteDataAccessor { get; }
        protected abstract IDataAccessor LocalDataAccessor { get; }

        public abstract bool StartService();
        public abstract bool StopService();

        public BaseSyncService()
        {
            MessageCenter = new MessageCenter();
        }

        /// <summary>
        /// Returns true only when every stage succeeds: begin, prepare, the start and count
        /// messages, both passes, both commits and both AfterSync calls. Any false result stops the
        /// run at that point. The settings are consulted per item type, e.g. an event with
        /// SyncCalendarOneWay set takes the one-way branches whatever its modification times are.
        /// </summary>
        public bool DoSync(SyncSettingsInfo syncSettingsInfo)
        {
            // remoteData begin transaction
            if (RemoteDataAccessor.IsSupportTransaction())
            {
                // A failed begin returns at once, before either side is prepared or any message is
                // sent.
                if (!RemoteDataAccessor.BeginTransaction()) return false;
            }

            // localData begin transaction
            if (LocalDataAccessor.IsSupportTransaction())
            {
                if (!LocalDataAccessor.BeginTransaction()) return false;
            }

            // remoteData prepare
            if (!RemoteDataAccessor.BeforeSync())
            {
                // Preparation failures are logged and end the run before the start message goes
                // out.
                LogUtil.AppendLog("prepare remote data failed.");
                return false;
            }

            // localdata prepare
            if (!LocalDataAccessor.BeforeSync())
            {
                LogUtil.AppendLog("prepare local data failed.");
                return false;
            }

            // begin processing data
            // send message
            if (!MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_1, true)) return false;

            //send cout of need sync items
            if (!SendNeedSyncCount())
            {
                // Without the counts the run stops before any item is touched.
                LogUtil.AppendLog("send the count of need sync items failed");
                return false;
            }

            // processing data
            bool success = true;
            // -----------------traversing local data------------------------
            LogUtil.AppendLog("Traversing the local data");
            // The first local item is fetched before the loop and each later one at the end of the
            // body. The loop ends when the accessor returns null or when a message send fails,
            // which leaves the remaining items unprocessed.
            SyncItem localSyncItem = LocalDataAccessor.GetNextItem();
            while (localSyncItem != null && success != false)
            {
                try
                {
                    // A remote match is found by Guid or by GoogleId; null means the remote side
                    // has no counterpart, which leads to the skip and add branches below.
                    SyncItem remoteSyncItem = RemoteDataAccessor.GetItemByGuidOrGoogle(localSyncItem.Guid, localSyncItem.GoogleId);

                    if (localSyncItem.IsDeleted)
                    {
                        // 如果本地item是删除的
                        if (remoteSyncItem != null)
                        {
                            // 如果远程item存在
                            if (!remoteSyncItem.IsDeleted)
                            {
                                //如果远程item没有删除
                                if ((localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_EVENT && syncSettingsInfo.SyncCalendarOneWay && !syncSettingsInfo.SyncCalendarFromOutlookToOther) ||
                                    (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_TASK && syncSettingsInfo.SyncTaskOneWay && !syncSettingsInfo.SyncTaskFromOutlookToOther) ||
                                    (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_NOTE && syncSettingsInfo.SyncNoteOneWay && !syncSettingsInfo.SyncNoteFromOutlookToOther) ||
                                    (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT && syncSettingsInfo.SyncContactOneWay && !syncSettingsInfo.SyncContactFromOutlookToOther))
                                {
                                    // Reached only when the item's type is on one-way sync with
                                    // the FromOutlookToOther flag off. The local deletion is then
                                    // not passed on: if the remote item needs sync, the local copy
                                    // is removed permanently and re-created from the remote item.
                                    // If it does not need sync, nothing is changed and no message
                                    // is sent for this item.
                                    bool isNeedSync = RemoteDataAccessor.IsNeedSync(remoteSyncItem);
                                    if (isNeedSync)
                                    {
                                        LocalDataAccessor.DeletePermanently(localSyncItem);
                                        LocalDataAccessor.AddByItem(remoteSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                    }
                                }
                                else
                                {
                                    // 从客户端删除远程item
                                    RemoteDataAccessor.Delete(remoteSyncItem);
                                    // In all other cases, two-way sync or one-way from the local
                                    // side, the local deletion wins and the remote item is
                                    // deleted.
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_REMOVE_FROM_CLIENT_R);
                                }
                            }
                            else
                            {
                                // 都删除了，不做处理
                                success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_DO_NOTHING_C);
                            }
                        }
                        else
                        {
                            //如果远程item不存在，我们没有上传，即跳过
                            success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_SKIP_S);
                        }
                    }
                    else if (remoteSyncItem != null)
                    {
                        //如果本地没有删除,且远程item存在,则
                        if (remoteSyncItem.IsDeleted)
                        {
                            // 如果远程item已经删除
                            if ((localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_EVENT && syncSettingsInfo.SyncCalendarOneWay && syncSettingsInfo.SyncCalendarFromOutlookToOther) ||
                                    (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_TASK && syncSettingsInfo.SyncTaskOneWay && syncSettingsInfo.SyncTaskFromOutlookToOther) ||
                                    (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_NOTE && syncSettingsInfo.SyncNoteOneWay && syncSettingsInfo.SyncNoteFromOutlookToOther) ||
                                    (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT && syncSettingsInfo.SyncContactOneWay && syncSettingsInfo.SyncContactFromOutlookToOther))
                            {
                                // Here the type is on one-way sync from the local side, so the
                                // remote deletion is overridden. If the local item needs sync, the
                                // deleted remote copy is removed for good and the local item is
                                // uploaded again. Otherwise the accessor only releases the item's
                                // object and no message is sent.
                                bool isNeedSync = LocalDataAccessor.IsNeedSync(localSyncItem);
                                if (isNeedSync)
                                {
                                    RemoteDataAccessor.DeletePermanently(remoteSyncItem);
                                    RemoteDataAccessor.AddByItem(localSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                }
                                else
                                {
                                    LocalDataAccessor.ReleaseObjectOfSyncItem(localSyncItem);
                                }
                            }
                            else
                            {
                                // 从outlook删除本地item
                                LocalDataAccessor.Delete(localSyncItem);
                                // Otherwise the remote deletion wins and the local item is
                                // deleted.
                                success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_REMOVE_FROM_OUTLOOK_R);
                            }
                        }
                        // 双方都没有删除
                        else if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT)
                        {
                            //如果类型为联系人

                            int compare = DateTimeUtil.CompareDateTimeIgnoreMillisecond(localSyncItem.LastModificationTime, remoteSyncItem.RemoteUpdateTime);
                            // ----------------时间一样，local_version 和remote_version 相等不同步，不等处理本地
                            if (compare == 0)
                            {
                                // Contacts compare the local modification time with the remote
                                // item's RemoteUpdateTime, not with its LastModificationTime, and
                                // the comparison ignores milliseconds.
                                if (remoteSyncItem.LocalVersion == remoteSyncItem.RemoteVersion) //远程Item.local_version == 远程Item.remote_version
                                {
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_DO_NOTHING_C);
                                }
                                else
                                {
                                    // When neither side reports a need to sync, the item ends
                                    // here. The explicit GetNextItem is required because continue
                                    // skips the fetch at the end of the loop body; without it the
                                    // same item would be handled again.
                                    bool isNeedSync = LocalDataAccessor.IsNeedSync(localSyncItem);
                                    if (!isNeedSync)
                                    {
                                        bool isNeedRemote = RemoteDataAccessor.IsNeedSync(remoteSyncItem);
                                        if (!isNeedRemote)
                                        {
                                            LocalDataAccessor.ReleaseObjectOfSyncItem(localSyncItem);
                                            success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_DO_NOTHING_C);
                                            localSyncItem = LocalDataAccessor.GetNextItem();
                                            continue;
                                        }
                                    }

                                    // With equal times, a one-way contact setting copies the
                                    // contact in the configured direction. On two-way sync the
                                    // remote contact is written over the local one.
                                    if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT && syncSettingsInfo.SyncContactOneWay)
                                    {
                                        if (syncSettingsInfo.SyncContactFromOutlookToOther)
                                        {
                                            RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                            success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                        }
                                        else
                                        {
                                            LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                            success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                        }
                                    }
                                    else
                                    {
                                        LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                    }
                                }
                            }
                            else
                            {
                                // ---------------时间不同
                                bool isNeedSync = LocalDataAccessor.IsNeedSync(localSyncItem);
                                // This is the same early exit as in the equal-time case, with the
                                // same need for the explicit fetch before continue.
                                if (!isNeedSync)
                                {
                                    bool isNeedRemote = RemoteDataAccessor.IsNeedSync(remoteSyncItem);
                                    if (!isNeedRemote)
                                    {
                                        LocalDataAccessor.ReleaseObjectOfSyncItem(localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_DO_NOTHING_C);
                                        localSyncItem = LocalDataAccessor.GetNextItem();
                                        continue;
                                    }
                                }

                                // 如果类型为联系人
                                if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT && syncSettingsInfo.SyncContactOneWay)
                                {
                                    // One-way contact sync copies in the configured direction,
                                    // whatever the time order.
                                    if (syncSettingsInfo.SyncContactFromOutlookToOther)
                                    {
                                        RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                    }
                                    else
                                    {
                                        LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                    }
                                }
                                else if (remoteSyncItem.LocalVersion == remoteSyncItem.RemoteVersion) //远程Item.local_version == 远程Item.remote_version
                                {
                                    // On two-way sync with differing times, the order of the two
                                    // times is never used for contacts. Equal remote versions send
                                    // the local contact to the remote store. Unequal ones fall to
                                    // SyncContactFromOutlookToOtherIfConflict, which picks the
                                    // local contact when set and the remote one when not.
                                    RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                }
                                else if (syncSettingsInfo.SyncContactFromOutlookToOtherIfConflict)
                                {
                                    RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                }
                                else
                                {
                                    LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                }
                            }
                        }
                        else
                        {
                            //如果不是联系人类型
                            int compare = DateTimeUtil.CompareDateTimeIgnoreMillisecond(localSyncItem.LastModificationTime, remoteSyncItem.LastModificationTime);
                            // Other types compare the LastModificationTime of both items. With
                            // equal times, events and tasks are still written from local to remote
                            // while the message reports no action; other types are not written at
                            // all.
                            if (compare == 0)
                            {
                                //如果双方的时间是一样的
                                if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_EVENT || localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_TASK)
                                {
                                    RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                }
                                success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_DO_NOTHING_C);
                            }
                            else
                            {
                                // This is the same early exit used for contacts, again fetching
                                // the next item itself before continue.
                                bool isNeedSync = LocalDataAccessor.IsNeedSync(localSyncItem);
                                if (!isNeedSync)
                                {
                                    bool isNeedRemote = RemoteDataAccessor.IsNeedSync(remoteSyncItem);
                                    if (!isNeedRemote)
                                    {
                                        LocalDataAccessor.ReleaseObjectOfSyncItem(localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_DO_NOTHING_C);
                                        localSyncItem = LocalDataAccessor.GetNextItem();
                                        continue;
                                    }
                                }
                                // One-way settings are checked per type in the order calendar,
                                // task, note. Only a type without a one-way setting falls through
                                // to the time order, where a positive comparison result writes the
                                // local item over the remote one and any negative result does the
                                // reverse.
                                if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_EVENT && syncSettingsInfo.SyncCalendarOneWay)
                                {
                                    //如果类型为日历，并且进行了单项同步 
                                    if (syncSettingsInfo.SyncCalendarFromOutlookToOther)
                                    {
                                        RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                    }
                                    else
                                    {
                                        LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                    }
                                }
                                else if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_TASK && syncSettingsInfo.SyncTaskOneWay)
                                {
                                    //如果类型为任务，并且进行了单项同步
                                    if (syncSettingsInfo.SyncTaskFromOutlookToOther)
                                    {
                                        RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                    }
                                    else
                                    {
                                        LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                    }
                                }
                                else if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_NOTE && syncSettingsInfo.SyncNoteOneWay)
                                {
                                    //如果类型为记事本，并且进行了单项同步
                                    if (syncSettingsInfo.SyncNoteFromOutlookToOther)
                                    {
                                        RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                    }
                                    else
                                    {
                                        LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                    }
                                }
                                // 时间不一样
                                else if (compare > 0)
                                {
                                    //更新远程item
                                    RemoteDataAccessor.WriteNewItemToOldItem(localSyncItem, remoteSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_CLIENT_D);
                                }
                                else
                                {
                                    //更新本地item
                                    LocalDataAccessor.WriteNewItemToOldItem(remoteSyncItem, localSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                }
                            }
                        }
                    }
                    else
                    {
                        // 如果本地item没有删除,且远程item不存在,则
                        bool isNeedSync = LocalDataAccessor.IsNeedSync(localSyncItem);
                        // With no remote counterpart, a local item that needs sync is uploaded.
                        // One that does not need sync only has its object released, and no message
                        // is sent.
                        if (isNeedSync)
                        {
                            if (localSyncItem.Type == SyncItem.SYNC_ITEM_TYPE_CONTACT)
                            {
                                // For contacts the remote accessor first looks for a remote
                                // contact to pair with. When it returns one, the local contact is
                                // merged into it rather than added as a new remote item.
                                remoteSyncItem = RemoteDataAccessor.GetNewContactByLocalContact(localSyncItem);
                                if (remoteSyncItem != null)
                                {
                                    RemoteDataAccessor.MergeContact(localSyncItem, remoteSyncItem);//把localSyncItem合并到remoteSyncItem中
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_MERGE_TO_OUTLOOK_U);
                                }
                                else
                                {
                                    RemoteDataAccessor.AddByItem(localSyncItem);
                                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_ADD_TO_CLIENT_AD);
                                }
                            }
                            else
                            {
                                // upload
                                RemoteDataAccessor.AddByItem(localSyncItem);
                                success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_ADD_TO_CLIENT_AD);
                            }
                        }
                        else
                        {
                            // 都不上传
                            LocalDataAccessor.ReleaseObjectOfSyncItem(localSyncItem);
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception for one item is logged with the item's type and reported as a
                    // skip. The loop then carries on with the next item unless that skip message
                    // itself fails.
                    LogUtil.AppendLog("Traversing local data: Item Type-" + localSyncItem.Type + "\r\n" + e.Message + "\r\n" + e.StackTrace);
                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_SKIP_S);
                }

                localSyncItem = LocalDataAccessor.GetNextItem();
            }

            // ------------traversing remote data--------------- 
            LogUtil.AppendLog("Traversing the unprocessed remote data");
            // The second pass only sees the remote items the accessor reports as unprocessed.
            // Deleted ones are reported as skipped. Others are added locally only when IsNeedSync
            // is true, and with no message otherwise.
            SyncItem remoteItem = RemoteDataAccessor.GetNextUnprocessedItem();
            while (remoteItem != null && success != false)
            {
                try
                {
                    if (remoteItem.IsDeleted)
                    {
                        success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_SKIP_S);
                    }
                    else
                    {
                        if (RemoteDataAccessor.IsNeedSync(remoteItem))
                        {
                            // download
                            LocalDataAccessor.AddByItem(remoteItem);
                            success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_ADD_TO_OUTLOOK_AU);
                        }
                    }
                }
                catch (Exception e)
                {
                    // As in the local pass, a failing item is logged and skipped without ending
                    // the loop.
                    LogUtil.AppendLog("Traversing remote data: Item Type-" + remoteItem.Type + "\r\n" + e.Message + "\r\n" + e.StackTrace);
                    success = MessageCenter.SendMessage(SyncMessageConstants.SYNC_MESSAGE_SKIP_S);
                }
                remoteItem = RemoteDataAccessor.GetNextUnprocessedItem();
            }

            // A failed send in either pass returns false here, before any commit is attempted.
            if (!success)
            {
                LogUtil.AppendLog("process data: send message failed.");
                return false;
            }

            LogUtil.AppendLog("commit transaction and do somethings after syncing");
            // commit RemoteData transaction
            if (RemoteDataAccessor.IsSupportTransaction())
            {
                // The remote side is committed first. If that fails, both transactions are rolled
                // back, the local one only if the local accessor supports transactions.
                if (!RemoteDataAccessor.CommitTransaction())
                {
                    if (LocalDataAccessor.IsSupportTransaction())
                    {
                        LocalDataAccessor.RollbackTransaction();
                    }

                    RemoteDataAccessor.RollbackTransaction();

                    return false;
                }
            }
            LogUtil.AppendLog("commit remote transaction ok");

            // do somethings after Remote syncing 
            if (!RemoteDataAccessor.AfterSync())
            {
                // By now the remote transaction is committed, so a failing remote AfterSync can
                // only roll back the local side.
                if (LocalDataAccessor.IsSupportTransaction())
                {
                    LocalDataAccessor.RollbackTransaction();
                }
                return false;
            }
            LogUtil.AppendLog("send remote db file ok");

            // commit LocalData transaction
            if (LocalDataAccessor.IsSupportTransaction())
            {
                // A failed local commit rolls back the local transaction alone. The remote changes
                // stay committed.
                if (!LocalDataAccessor.CommitTransaction())
                {
                    LocalDataAccessor.RollbackTransaction();

                    return false;
                }
            }
            LogUtil.AppendLog("commit local transaction ok");

            // do somethings after local syncing 
            if (!LocalDataAccessor.AfterSync())
            {
                // The local AfterSync runs last; if it fails, the result is false even though both
                // commits are done.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Packs the two pending counts into one message: each count as UTF-8 decimal text, each
        /// followed by a byte of value 4, remote first. For example, remote 12 and local 3 give 2 +
        /// 1 + 2 = 5 bytes laid out as '1', '2', 4, '3', 4.
        /// </summary>
        private bool SendNeedSyncCount()
        {
            int remoteCount = RemoteDataAccessor.GetNeedSyncCount();
            int localCount = LocalDataAccessor.GetNeedSyncCount();
            LogUtil.AppendLog("send the count of need sync, remote:" + remoteCount + ",local:" + localCount);

            byte[] remoteByteData = System.Text.Encoding.UTF8.GetBytes(remoteCount.ToString());
            byte[] localByteData = System.Text.Encoding.UTF8.GetBytes(localCount.ToString());

            // The extra 2 bytes make room for the value-4 byte after each count.
            int messagesLength = remoteByteData.Length + localByteData.Length + 2;
            byte[] sendBytes = new byte[messagesLength];
            remoteByteData.CopyTo(sendBytes, 0);
            sendBytes[remoteByteData.Length] = (byte)4;
            localByteData.CopyTo(sendBytes, remoteByteData.Length + 1);
            sendBytes[messagesLength - 1] = (byte)4;

            // Like the start message, it is sent with true as the second argument, and its result
            // decides whether DoSync goes on.
            return MessageCenter.SendMessage(sendBytes, true);
        }
    }
}
