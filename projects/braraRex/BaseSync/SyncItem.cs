/*
 * Carries one item between the two data accessors during a sync. It holds the identifiers, times,
 * versions and deletion flag that DoSync compares, and the accessor's own object in Object. The
 * constants are the Type codes: DoSync branches on the event, task, note and contact codes, and
 * Project uses the project code.
 */
using System;

namespace braraRex.BaseSync
{
    public class SyncItem
    {
        public const int SYNC_ITEM_IS_DELETED_NO = 0;
        public const int SYNC_ITEM_IS_DELETED_YES = 1;
        public const int SYNC_ITEM_TYPE_EVENT = 1;
        public const int SYNC_ITEM_TYPE_TASK = 2;
        public const int SYNC_ITEM_TYPE_NOTE = 5;
        public const int SYNC_ITEM_TYPE_CONTACT = 6;
        public const int SYNC_ITEM_TYPE_PROJECT = 3;
        public const int SYNC_ITEM_TYPE_CALENDAR = 0;
        public const int SYNC_ITEM_TYPE_NOTE_FOLDER = 4;

        public String Guid { get; set; }
        public DateTime LastModificationTime { get; set; }
        public int LocalVersion { get; set; }
        public int RemoteVersion { get; set; }
        public bool IsDeleted { get; set; }
        public String PrivateId { get; set; }
        public int Type { get; set; }
        public object Object { get; set; }
        public int GuidId { get; set; }
        public string GoogleId { get; set; }
        public DateTime EntryTime { get; set; }
        /// <summary>
        /// DoSync compares this, not LastModificationTime, with the local time for contacts.
        /// </summary>
        public DateTime RemoteUpdateTime { get; set; }
    }
}
