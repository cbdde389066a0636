/*
 * Holds one set of sync options. Each item type has an on flag, a one-way flag and a direction
 * flag, calendar and task items add a start date, and contacts add a conflict rule. No values are
 * set here, so the flags start false, the dates start at DateTime.MinValue and the strings start
 * null.
 */
using System;

namespace braraRex.Util
{
    public class SyncSettingsInfo
    {
        public string PCId { get; set; }

        public Boolean SyncCalendar { get; set; }
        public DateTime SyncCalendarFromDate { get; set; }
        public Boolean SyncCalendarOneWay { get; set; }
        public Boolean SyncCalendarFromOutlookToOther { get; set; }
        public Boolean SyncTask { get; set; }

        /// <summary>
        /// Pairs with SyncTask. With no value set it is DateTime.MinValue, the earliest date
        /// DateTime can hold.
        /// </summary>
        public DateTime SyncTaskFromDate { get; set; }

        public Boolean SyncCompletedTask { get; set; }

        public Boolean SyncTaskOneWay { get; set; }

        public Boolean SyncTaskFromOutlookToOther { get; set; }

        public Boolean SyncNote { get; set; }
        public Boolean SyncNoteOneWay { get; set; }
        public Boolean SyncNoteFromOutlookToOther { get; set; }

        public Boolean SyncContact { get; set; }
        public Boolean SyncContactOneWay { get; set; }
        public Boolean SyncContactFromOutlookToOther { get; set; }
        /// <summary>
        /// The only direction rule that applies to conflicts; the other item types have no matching
        /// flag.
        /// </summary>
        public Boolean SyncContactFromOutlookToOtherIfConflict { get; set; }

        public Boolean SyncReminder { get; set; }

        public String GmailAddress { get; set; }
        public String GMailPwd { get; set; }
    }
}
