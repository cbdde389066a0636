using braraRex.Util;

namespace braraRex.BaseSync
{
    /// <summary>
    /// One side of a sync as driven by DoSync. GetNextItem and GetNextUnprocessedItem return null
    /// when finished, and lookups return null when nothing matches.
    /// </summary>
    public interface IDataAccessor : IMessageSender
    {
        // if current dataAccessor support transaction operation
        bool IsSupportTransaction();
        bool BeginTransaction();
        bool CommitTransaction();
        bool RollbackTransaction();

        bool BeforeSync();
        bool AfterSync();
        int GetNeedSyncCount();

        SyncItem GetNextItem();
        SyncItem GetItemByGuidOrGoogle(string guid, string googleId);
        SyncItem GetNextUnprocessedItem();
        bool IsNeedSync(SyncItem syncItem);
        bool AddByItem(SyncItem syncItem);
        bool Delete(SyncItem syncItem);
        bool DeletePermanently(SyncItem syncItem);
        /// <summary>
        /// Copies newItem's data onto oldItem, which belongs to the accessor it is called on.
        /// </summary>
        bool WriteNewItemToOldItem(SyncItem newItem, SyncItem oldItem);
        SyncItem GetNewContactByLocalContact(SyncItem localItem);
        bool MergeContact(SyncItem localItem, SyncItem remoteItem);


        /// <summary>
        /// Gets the <see cref="SyncService.Domain.GoogleAccount"/> instance from database
        /// </summary>
        /// <returns>
        /// <see cref="SyncService.Domain.GoogleAccount"/> instance
        /// </returns>
        SyncService.Domain.GoogleAccount GetGoogleAccount();

        bool AddGoogleAccount(string email);

        void SetIsSameAccount(bool value);

        /// <summary>
        /// Releases object of <see cref="SyncItem"/>.
        /// </summary>
        /// <param name="syncItem"><see cref="SyncItem"/> instance</param>
        void ReleaseObjectOfSyncItem(SyncItem syncItem);
    }
}
