/*
 * Holds an item's entry and store identifiers plus a timestamp as a value object whose properties
 * can all be set.
 */
using System;

namespace braraRex.BaseSync
{
    /// <summary>
    /// To record Outlook Item Ids and modification time.
    /// </summary>
    public class OutlookItem
    {
        #region Properties
        public String EntryID { get; set; }
        public String StoreID { get; set; }
        public DateTime LastModificationTime { get; set; }
        #endregion

        #region Constructon Function
        /// <summary>
        /// This is the only constructor, so every instance is created with all three values, though
        /// the properties can still be reassigned afterwards.
        /// </summary>
        public OutlookItem(String entyID, String storeID, DateTime lastModificationTime)
        {
            this.EntryID = entyID;
            this.StoreID = storeID;
            this.LastModificationTime = lastModificationTime;
        }

        #endregion
    }
}
