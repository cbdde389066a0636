// Stand-in for Outlook's object model: the enumerations the add-ins use. Where the code casts a
// value from its own numbers, the values are the ones the code gives (OlDaysOfWeek matches
// Rallelia.Util.DayOfWeekMask).
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderNotes = 12,
        olFolderTasks = 13
    }

    public enum OlItemType
    {
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olNoteItem = 5
    }

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    public enum OlRecurrenceType
    {
        olRecursDaily = 0,
        olRecursWeekly = 1,
        olRecursMonthly = 2,
        olRecursMonthNth = 3,
        olRecursYearly = 5,
        olRecursYearNth = 6
    }

    [Flags]
    public enum OlDaysOfWeek
    {
        olSunday = 0x01,
        olMonday = 0x02,
        olTuesday = 0x04,
        olWednesday = 0x08,
        olThursday = 0x10,
        olFriday = 0x20,
        olSaturday = 0x40
    }
}
