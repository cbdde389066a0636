// Stand-in for Outlook's object model: appointments, tasks, notes and recurrence patterns, with
// their fields kept as they are set. An appointment's End follows its Start and Duration; an item
// is recurring once it has a pattern, from GetRecurrencePattern until ClearRecurrencePattern.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public class AppointmentItem
    {
        private readonly ItemState state;
        private RecurrencePattern pattern;
        private DateTime start;

        internal AppointmentItem(MAPIFolder folder)
        {
            state = new ItemState(this, OlItemType.olAppointmentItem, folder);
            DateTime now = DateTime.Now;
            start = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(1);
            End = start.AddMinutes(30);
        }

        public string EntryID { get { return state.EntryID; } }
        public object Parent { get { return state.Folder; } }
        public DateTime LastModificationTime { get { return state.LastModificationTime; } }

        public void Save() { state.Save(); }
        public void Delete() { state.Delete(); }
        public object Move(MAPIFolder DestFldr) { return state.Move(DestFldr); }

        public string Subject { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public bool AllDayEvent { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public bool ReminderSet { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public DateTime End { get; set; }

        /// <summary>Moving the start moves the end with it, keeping the duration.</summary>
        public DateTime Start
        {
            get { return start; }
            set
            {
                End = value + (End - start);
                start = value;
            }
        }

        /// <summary>Minutes from Start to End.</summary>
        public int Duration
        {
            get { return (int)(End - start).TotalMinutes; }
            set { End = start.AddMinutes(value); }
        }

        public bool IsRecurring
        {
            get { return pattern != null; }
        }

        public RecurrencePattern GetRecurrencePattern()
        {
            return pattern ?? (pattern = new RecurrencePattern(start, Duration));
        }

        public void ClearRecurrencePattern()
        {
            pattern = null;
        }
    }

    public class TaskItem
    {
        private readonly ItemState state;
        private RecurrencePattern pattern;

        internal TaskItem(MAPIFolder folder)
        {
            state = new ItemState(this, OlItemType.olTaskItem, folder);
        }

        public string EntryID { get { return state.EntryID; } }
        public object Parent { get { return state.Folder; } }
        public DateTime LastModificationTime { get { return state.LastModificationTime; } }

        public void Save() { state.Save(); }
        public void Delete() { state.Delete(); }
        public object Move(MAPIFolder DestFldr) { return state.Move(DestFldr); }

        public string Subject { get; set; }
        public string Body { get; set; }
        public bool Complete { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public DateTime StartDate { get; set; } = ItemState.NoDate;
        public DateTime DueDate { get; set; } = ItemState.NoDate;
        public bool ReminderSet { get; set; }
        public DateTime ReminderTime { get; set; } = ItemState.NoDate;

        public bool IsRecurring
        {
            get { return pattern != null; }
        }

        public RecurrencePattern GetRecurrencePattern()
        {
            DateTime from = StartDate != ItemState.NoDate ? StartDate : DueDate != ItemState.NoDate ? DueDate : DateTime.Today;
            return pattern ?? (pattern = new RecurrencePattern(from, 0));
        }

        public void ClearRecurrencePattern()
        {
            pattern = null;
        }
    }

    public abstract class _NoteItem
    {
        private readonly ItemState state;

        internal _NoteItem(MAPIFolder folder)
        {
            state = new ItemState(this, OlItemType.olNoteItem, folder);
        }

        public string EntryID { get { return state.EntryID; } }
        public object Parent { get { return state.Folder; } }
        public DateTime LastModificationTime { get { return state.LastModificationTime; } }

        public void Save() { state.Save(); }
        public void Delete() { state.Delete(); }
        public object Move(MAPIFolder DestFldr) { return state.Move(DestFldr); }

        public string Body { get; set; }
    }

    public sealed class NoteItem : _NoteItem
    {
        internal NoteItem(MAPIFolder folder) : base(folder)
        {
        }
    }

    /// <summary>A new pattern repeats weekly on the item's weekday from its date, with no end.</summary>
    public class RecurrencePattern
    {
        internal RecurrencePattern(DateTime start, int duration)
        {
            PatternStartDate = start.Date;
            StartTime = start;
            Duration = duration;
            DayOfWeekMask = (OlDaysOfWeek)(1 << (int)start.DayOfWeek);
        }

        public OlRecurrenceType RecurrenceType { get; set; } = OlRecurrenceType.olRecursWeekly;
        public int Interval { get; set; } = 1;
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public int Instance { get; set; }
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; } = ItemState.NoDate;
        public bool NoEndDate { get; set; } = true;
        public int Occurrences { get; set; }
        public DateTime StartTime { get; set; }
        public int Duration { get; set; }
        public bool Regenerate { get; set; }
    }
}
