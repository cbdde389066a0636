/*
 * Maps rows of a SQLite task and calendar store to Task objects that sync code can list, save,
 * soft-delete or purge. ListAll reads tombstones from deleted_guid and live rows from
 * v_task_google, then attaches cached Project and Calendar objects and, for repeating items, a
 * Recurrence. Save4Sync runs DoSaveTask: DoSave writes the task row, the recurrence rows are saved
 * or removed, the Google mapping is stored, and DoSave4Calendar rebuilds the calendar_task
 * occurrence rows. The isChanged flag decides whether a repeating item's occurrences are rebuilt.
 * Property setters for dates and repetition set it, and loading a row clears it. Most database
 * methods catch exceptions and log them through LogUtil instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;
using Rallelia.Util;
using SyncService;
using SyncService.Domain;

namespace braraRex.BaseSync
{
    /// <summary>
    /// One task or calendar entry plus the derived data needed for sync. Scalar fields mirror
    /// columns of the task table and of the v_task_google view. Project, Calendar, Tags and
    /// Recurrence are attached objects that are not written by DoSave. The static members read many
    /// rows at once, and the instance members save or delete one row.
    /// </summary>
    public class Task
    {
        #region constant about database
        /// <summary>
        /// Values of the is_deleted column. ListAll also puts TASK_IS_DELETED_YES on tombstones
        /// built from deleted_guid, and DoPackage stops reading a row as soon as it sees this
        /// value.
        /// </summary>
        public const int TASK_IS_DELETED_NO = 0;
        public const int TASK_IS_DELETED_YES = 1;

        /// <summary>
        /// Day count used as the generation horizon for non-repeating, daily and weekly items in
        /// the interpolation methods. It is multiplied by repeatInterval for daily and weekly, and
        /// it also sizes the SQL StringBuilder.
        /// </summary>
        public const int TASK_SUPPORT_TIMES = 366;
        /// <summary>
        /// Number of months, or of years, added to the start date as the generation horizon for
        /// monthly and yearly repeats, including the Nth-weekday variants. The repeat interval does
        /// not scale it.
        /// </summary>
        public const int TASK_SUPPORT_YEARS_MONTHS = 24;
        public const int TASK_SUPPORT_DAYS = 100;
         
        /// <summary>
        /// Values of the type column. ListAll filters both tables by them, and InterpolateItem uses
        /// them to choose between generating dated occurrences and writing a single undated
        /// calendar_task row.
        /// </summary>
        public const int TASK_TYPE_CALENDAR = 1;
        public const int TASK_TYPE_TASK = 2;

        /// <summary>
        /// Values stored in the status column. Nothing in this class reads them.
        /// </summary>
        public const int TASK_STATUS_INCOMPLETE = 0;
        public const int TASK_STATUS_COMPLETE = 1;

        public const int TASK_TODOTYPE_NORMAL = 0;
        public const int TASK_TODOTYPE_CALL = 1;
        public const int TASK_TODOTYPE_EMAIL = 2;
      
        /// <summary>
        /// Values of start_time_type and end_time_type. DoSave sets TASK_TIME_NULL when
        /// DateTimeUtil.IsNoDate reports that the matching DateTime holds no real date.
        /// </summary>
        public const int TASK_TIME_NORMAL = 0;
        public const int TASK_TIME_NULL = 1;

        /// <summary>
        /// Values of is_all_day. The constructor starts every new object at TASK_NOT_ALL_DAY.
        /// </summary>
        public const int TASK_NOT_ALL_DAY = 0;
        public const int TASK_IS_ALL_DAY = 1;
        #endregion

        private int taskId;
        private int priority;
        private DateTime startTime;
        private DateTime endTime;
        private string subject;
        private string location;
        /// <summary>
        /// Foreign key to a project. ListAll resolves it to the Project property only for
        /// TASK_TYPE_TASK rows with an id above zero.
        /// </summary>
        private int project_id;
        private int todoType;
        private string email;
        private string phoneNumber;
        private int type;
        private int status;
        private DateTime createTime;
        private DateTime updateTime;
        private string mailCcTo;
        private string description;
        private string guid;
        private int repeat;
        /// <summary>
        /// Step between repeat occurrences in the unit chosen by repeat. DoSave and DoSave4Calendar
        /// raise values below 1 to 1 before it is used as a loop increment.
        /// </summary>
        private int repeatInterval = 1;
        private DateTime time;
        /// <summary>
        /// Optional end of the repetition. When it is set and falls before the generation horizon,
        /// it replaces that horizon for repeating items.
        /// </summary>
        private DateTime? repeatEndDate;
        private int isAllDay;
        /// <summary>
        /// Primary key of the google_item row that links this task to a Google entry. A value of 0
        /// or less makes DoSaveGoogleInfo insert a row and store the new id here; a positive value
        /// makes it update that row.
        /// </summary>
        private int googleItemId;
        private String gcId;
        /// <summary>
        /// Google account id. It is read from the view and written into the google_item row, not
        /// into the task table.
        /// </summary>
        private int accountId; 
        private int isDeleted;
        private int startTimeType;
        private int endTimeType;
        private String noteStrings;
        /// <summary>
        /// Optional reminder moment. When set, every generated occurrence gets a reminder shifted
        /// by the same offset as that occurrence's start.
        /// </summary>
        private DateTime? remindTime;

        //  variables for ORM without columns
        private Project project;
        /// <summary>
        /// Tags and StringTags are plain holders. This class never loads or saves them.
        /// </summary>
        private List<Tag> tags;
        private String stringTags;
        /// <summary>
        /// Repeat rule loaded by ListAll when repeat &gt; 0. The weekly and Nth-weekday generators
        /// read DayOfWeekMask and Instance from it.
        /// </summary>
        private Recurrence recurrence;

        /// <summary>
        /// Starts true, so a Task built in code always has its occurrences regenerated on save.
        /// DoPackage clears it after a row is loaded, and the date and repeat setters set it again
        /// when a value really changes.
        /// </summary>
        bool isChanged = true;
        /// <summary>
        /// Foreign key to a calendar, read from the view and saved into the calendar_id column.
        /// ListAll resolves it to the Calendar property for TASK_TYPE_CALENDAR rows.
        /// </summary>
        int calendarId;
        private SyncService.Domain.Calendar calendar;
        /// <summary>
        /// Set only by the GcId setter when the value differs. DoSaveTask writes the google_item
        /// row through DoSaveGoogleInfo only while this flag is true.
        /// </summary>
        private bool isChangedGcId;

        #region properties
        public int TaskId
        {
            get { return taskId; }
            set { taskId = value; }
        }

        public int CalendarId
        {
            get { return calendarId; }
            set { calendarId = value; }
        }

        public int AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }

        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }

            set {
                // Only a change of calendar date sets isChanged. Moving the start from one hour to
                // another on the same day leaves the flag alone, so occurrences of a loaded
                // repeating item are not rebuilt for that change alone.
                if (DateTimeUtil.CompareDateIgnoreTime(startTime, value) != 0)
                {
                    isChanged = true;
                }
                startTime = value;
            }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set {
                // Same date-only rule as StartTime: a time-of-day change on the same date does not
                // mark the item changed.
                if (DateTimeUtil.CompareDateIgnoreTime(endTime, value) != 0)
                {
                    isChanged = true;
                }
                endTime = value;
            }
        }

        public String Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public String Location
        {
            get { return location; }
            set { location = value; }
        }

        public int ProjectId
        {
            get { return project_id; }
            set { project_id = value; }
        }

        public Project Project
        {
            get { return project; }
            set { project = value; }
        }

        public SyncService.Domain.Calendar Calendar
        {
            get
            {
                return calendar;
            }
            set
            {
                calendar = value;
            }
        }


        public List<Tag> Tags
        {
            get { return tags; }
            set { tags = value; }
        }
        public String StringTags
        {
            get { return stringTags; }
            set { stringTags = value; }
        }

        public int TodoType
        {
            get { return todoType; }
            set { todoType = value; }
        }

        public String Email
        {
            get { return email; }
            set { email = value; }
        }

        public String PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        public String MailCcTo
        {
            get { return mailCcTo; }
            set { mailCcTo = value; }
        }

        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        public String Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public int Repeat
        {
            get { return repeat; }
            set {
                // Any change of repeat type marks the item changed, so DoSaveTask rebuilds its
                // occurrence rows.
                if (repeat != value)
                {
                    isChanged = true;
                }
                repeat = value;
            }
        }

        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        public DateTime? RepeatEndDate
        {
            get { return repeatEndDate; }
            set {
                // When both old and new values are set, only a different calendar date counts as a
                // change.
                if (repeatEndDate.HasValue && value.HasValue)
                {
                    if (DateTimeUtil.CompareDateIgnoreTime(repeatEndDate.Value, value.Value) != 0)
                    {
                        isChanged = true;
                    }
                }
                else if (repeatEndDate.HasValue || value.HasValue)
                {
                    isChanged = true;
                }
                repeatEndDate = value;
            }
        }

        public int IsAllDay
        {
            get { return isAllDay; }
            set { isAllDay = value; }
        }

        public String GcId
        {
            get { return gcId; }
            set {
                // Equals is called on the incoming value, so it must not be null. An equal value
                // is ignored entirely, which keeps isChangedGcId from being raised when sync
                // writes back the same id.
                if (!value.Equals(gcId))
                {
                    gcId = value;
                    isChangedGcId = true;
                }
            }
        }

        public int IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }

        public int StartTimeType
        {
            get { return startTimeType; }
            set { startTimeType = value; }
        }

        public int EndTimeType
        {
            get { return endTimeType; }
            set { endTimeType = value; }
        }
        public String NoteStrings
        {
            get { return noteStrings; }
            set { noteStrings = value; }
        }

        public int RepeatInterval
        {
            get { return repeatInterval; }
            set {
                // A different interval marks the item changed, because it alters every generated
                // occurrence after the first.
                if (repeatInterval != value)
                {
                    isChanged = true;
                }
                repeatInterval = value;
            }
        }

        public DateTime? RemindTime
        {
            get { return remindTime; }
            set {
                // Nullable comparison on the full DateTime, unlike the date setters: a reminder
                // moved by a minute also counts as a change, and so does switching between null
                // and a value.
                if (remindTime != value)
                {
                    isChanged = true;
                }
                remindTime = value;
            }
        }

        public Recurrence Recurrence
        {
            get { return recurrence; }
            set { recurrence = value; }
        }
        #endregion

        /// <summary>
        /// Defaults for an item built in code: no repeat end date, real start and end times, not
        /// all-day, no repetition and an interval of 1. taskId stays 0, so the first save inserts.
        /// </summary>
        public Task()
        {
            repeatEndDate = null;
            startTimeType = TASK_TIME_NORMAL;
            endTimeType = TASK_TIME_NORMAL;
            isAllDay = TASK_NOT_ALL_DAY;
            repeat = RepeatType.RepeatTypeNone;
            repeatInterval = 1;
        }

        /// <summary>
        /// Returns tombstones and live items of the requested types in one list: deleted_guid
        /// entries first, then rows of v_task_google. Afterwards, each live item gets its Project
        /// or Calendar and, when repeating, its Recurrence. If reading fails, the exception is
        /// logged and the rows read so far are still returned and resolved.
        /// </summary>
        public static List<Task> ListAll(bool fetchCalendar, bool fetchTask)
        {
            List<Task> tasks = new List<Task>();
            // With neither type requested, no query runs and an empty list is returned.
            if (!fetchCalendar && !fetchTask)
            {
                return tasks;
            }

            #region deleted guids
            // Filter for the deleted_guid table. When both types are requested, it still limits
            // rows to the two known type values.
            String where1;
            if (fetchCalendar && fetchTask)
            {
                where1 = String.Format("WHERE (type = {0} OR type = {1})", TASK_TYPE_CALENDAR, TASK_TYPE_TASK);
            }
            else if (fetchCalendar)
            {
                where1 = String.Format("WHERE type = {0} ", TASK_TYPE_CALENDAR);
            }
            else
            {
                where1 = String.Format("WHERE type = {0} ", TASK_TYPE_TASK);
            }

            #endregion
            #region task and calendar
            // Filter for the view. It stays empty when both types are requested, so every row of
            // the view is returned, including rows with any other type value.
            String where2 = "";
            if (fetchCalendar && fetchTask)
            {
                // for all
            }
            else
            {
                if (fetchCalendar)
                {
                    where2 = String.Format("WHERE type = {0} ", TASK_TYPE_CALENDAR);
                }
                // Only one of the two flags can be true in this branch, so the two assignments
                // never overwrite each other.
                if (fetchTask)
                {
                    where2 = String.Format("WHERE type = {0} ", TASK_TYPE_TASK);
                }
            }
            #endregion

            Dictionary<int ,Project> projectMap = new Dictionary<int,Project>();
            Dictionary<int, SyncService.Domain.Calendar> calendarMap = new
 Dictionary<int,SyncService.Domain.Calendar>();
            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                #region deleted guids
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = "SELECT * FROM deleted_guid " + where1;
                    // Each deleted_guid row becomes a tombstone that carries only a guid, a type
                    // and IsDeleted, so sync can tell the other side to delete the item.
                    SQLiteDataReader dataReader = command.ExecuteReader();
                    if (dataReader != null)
                    {
                        while (dataReader.Read())
                        {
                            Task task = new Task();
                            task.IsDeleted = TASK_IS_DELETED_YES;
                            task.guid = SQLiteUtil.GetString(dataReader, dataReader.
                                GetOrdinal("guid"), null);

                            // Any type other than TASK_TYPE_CALENDAR is recorded as TASK_TYPE_TASK
                            // on the tombstone.
                            int type = dataReader.GetInt32(dataReader.GetOrdinal("type"));
                            if(type == TASK_TYPE_CALENDAR)
                            {
                                task.Type = TASK_TYPE_CALENDAR;
                            }
                            else
                            {
                                task.Type = TASK_TYPE_TASK;
                            }

                            tasks.Add(task);
                        }
                    }
                }
                #endregion

                #region task and calendar
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    // Live rows come from the view because DoPackage also reads google_item_id,
                    // google_account_id and gc_id from the same row.
                    command.CommandText = "SELECT * FROM v_task_google " + where2;
                    SQLiteDataReader dataReader = command.ExecuteReader();
                    if (dataReader != null)
                    {
                        while (dataReader.Read())
                        {
                            Task task = new Task();
                            // DoPackage fills the fresh Task in place. A row flagged is_deleted
                            // gets only its guid and deleted flag, and the loop below skips it.
                            DoPackage(dataReader, task);
                            tasks.Add(task);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }

            #region need project frequency and query count is very big, use project cache can effectivly improve performance
            // Resolution happens after the connection work so that each distinct project or
            // calendar id is loaded once. Later items with the same id share the cached object
            // instead of calling ReloadData again.
            foreach (Task task in tasks)
            {
                if (task.IsDeleted != TASK_IS_DELETED_YES)
                {
                    if (task.Type == TASK_TYPE_TASK)
                    {
                        // Ids of 0 or less mean no project, and Project stays null.
                        if (task.ProjectId > 0)
                        {
                            if (projectMap.ContainsKey(task.ProjectId))
                            {
                                task.Project = projectMap[task.ProjectId];
                            }
                            else
                            {
                                Project p = new Project();                               
                                p.ProjectId = task.ProjectId;
                                p.ReloadData();
                                // A project that reloads without a Guid or Name is treated as
                                // missing. It is left out of the cache, so another task with the
                                // same id triggers another ReloadData.
                                if (String.IsNullOrEmpty(p.Guid) || String.IsNullOrEmpty(p.Name))
                                {
                                    task.Project = null;
                                }
								else
								{
								    task.Project = p;
									projectMap.Add(task.ProjectId, p);
								}
                            }
                        }
                      
                    }
                    else if (task.Type == TASK_TYPE_CALENDAR)
                    {
                        // Calendars follow the same cache rule as projects: an id above 0 is
                        // looked up once, and a reload with an empty Guid or Name leaves Calendar
                        // null without caching it.
                        if (task.calendarId > 0)
                        {
                            if (calendarMap.ContainsKey(task.CalendarId))
                            {
                                task.Calendar = calendarMap[task.CalendarId];
                            }
                            else
                            {
                                SyncService.Domain.Calendar cc = 
                                    new SyncService.Domain.Calendar();
                                cc.CalendarId = task.calendarId;
                                cc.ReloadData();
                                if (String.IsNullOrEmpty(cc.Guid) || String.IsNullOrEmpty(cc.Name))
                                {
                                    task.Calendar = null;
                                }
                                else
                                {
                                    task.Calendar = cc;
                                    calendarMap.Add(task.CalendarId, cc);
                                }
                            }
                        }
                    }
                    // Only repeating items load a rule. The result of ReloadWithTaskId replaces
                    // the probe object, so whatever that call returns, including null, becomes the
                    // task's recurrence.
                    if(task.repeat > 0)
                    {
                        Recurrence recurrence = new Recurrence();
                        recurrence.TaskId = task.taskId;
                        recurrence = recurrence.ReloadWithTaskId();
                        task.recurrence = recurrence;
                    }
                }
            }
            #endregion
            return tasks;
        }
      
        /// <summary>
        /// Entry point for sync code. The result is the outcome of the full save sequence in
        /// DoSaveTask.
        /// </summary>
        public bool Save4Sync()
        {
            return DoSaveTask();
        }

        #region save

        /// <summary>
        /// Saves the row, then the recurrence, then the Google link, then the occurrences, in that
        /// order. The recurrence needs the task id that DoSave may have just assigned, and the
        /// occurrences depend on the recurrence being stored.
        /// </summary>
        private bool DoSaveTask()
        {
            bool doSaveRecurrenceFinished = false;
            // Captured before DoSave, because DoSave fills taskId on insert. This snapshot is how
            // a failure later in the method can tell that the row was created by this call.
            bool isNewTask = taskId <= 0;
            // A snapshot of isChanged. A repeating item whose own fields are unchanged can still
            // need its occurrences rebuilt when its recurrence rule changed, and that case is
            // folded in just below.
            bool isChanged2 = isChanged;

            // 检查是否是重复任务且是否是重复规则变化
            if (repeat > 0 && recurrence!=null && !isChanged2)
            {
                isChanged2 = recurrence.IsChanged;
            }

            if (DoSave())
            {
                /* 2.保存Recurrence (如果是重复任务) */
                if (repeat == 0)
                {
                    // A non-repeating item must not keep stale recurrence rows, so they are
                    // deleted. The save counts as complete only if Delete4Task reports success.
                    if (Recurrence.Delete4Task(taskId))
                    {
                        doSaveRecurrenceFinished = true;
                    }
                }
                else if (recurrence != null)
                {
                    // SaveToTask receives this task, which now has a valid taskId, so the rule can
                    // be linked to the row DoSave wrote.
                    if (recurrence.SaveToTask(this))
                    {
                        doSaveRecurrenceFinished = true;
                    }
                }
                else
                {
                    // A repeating item without a loaded recurrence cannot be completed, and the
                    // check below treats it as a failure.
                    doSaveRecurrenceFinished = false;
                }
            }

            // Any failure here deletes the task row and its recurrence rows when the row was
            // inserted by this call. That covers a rejected DoSave, a failed Delete4Task or SaveToTask, and a
            // repeating task with no recurrence loaded. It applies only to a just-inserted task,
            // and the method then returns false.
            if (!doSaveRecurrenceFinished)
            {
                // The taskId > 0 check keeps the cleanup from running when the insert itself
                // failed and no id was ever assigned.
                if (isNewTask && taskId > 0)
                {
                    String sql = String.Format("delete from recurrence where task_id={0};" +
                            "delete from task where task_id={0}", taskId);
                    SQLiteUtil.ExcuteUpdate(sql);
                }
                return false;
            } 
            
            // DoSave has already stored a GoogleItem whenever gcId is set. This second write runs
            // only after the GcId setter recorded a real change.
            if (!String.IsNullOrEmpty(gcId) && isChangedGcId)
            {
                DoSaveGoogleInfo();
            }


            // A loaded repeating item whose dates, repeat settings and rule are all unchanged
            // keeps its existing calendar_task rows. A non-repeating item always falls through and
            // has its rows rebuilt.
            if (!isChanged2)
            {
                if (repeat != RepeatType.RepeatTypeNone)
                {
                    return true;
                }
            }

            return DoSave4Calendar();
        }

        /// <summary>
        /// Inserts or updates the google_item row linking taskId to gcId for accountId. It reports
        /// true when a row was affected and stores the new row id on insert.
        /// </summary>
        private bool DoSaveGoogleInfo()
        {
            bool saved = false;

            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    if (googleItemId > 0)
                    {
                        command.CommandText = "UPDATE google_item SET gc_id=?,item_id=?, google_account_id=?,type=? " +
                            "WHERE google_item_id =?  ";
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO google_item" +
                             "(gc_id, item_id, google_account_id, type) " +
                             "VALUES(?,?,?,?) ";
                    }

                    // Parameters fill the positional ? placeholders in the order they are added.
                    // For the UPDATE, google_item_id is therefore added last to match the WHERE
                    // clause.
                    command.Parameters.Add("gc_id", DbType.String).Value = gcId; ;
                    command.Parameters.Add("item_id", DbType.Int32).Value = taskId;
                    command.Parameters.Add("google_account_id", DbType.Int32).Value = accountId;
                    command.Parameters.Add("type", DbType.Int32).Value = type;
                    if (googleItemId > 0)
                    {
                        command.Parameters.Add("google_item_id", DbType.Int32).Value = googleItemId;
                    }
                    if (command.ExecuteNonQuery() > 0)
                    {
                        saved = true;
                        if (googleItemId <= 0)
                        {
                            // The new id is read back from the same connection that ran the
                            // INSERT. Later saves of this object then take the UPDATE branch.
                            googleItemId = SQLiteUtil.GetLastInsertRowid(connection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return saved;
        }

        /// <summary>
        /// Validates the fields, normalises dates and interval, then inserts or updates the task
        /// row and, when gcId is set, saves a GoogleItem. Returns true only when the row write
        /// affected a row; failed validation and exceptions return false.
        /// </summary>
        private bool DoSave()
        {
            bool saved = false;

            // check validness
            if (subject == null || subject.Trim().Trim("\r\n".ToCharArray()).Length <= 0)
            {
                return false;
            }
            if (todoType == TASK_TODOTYPE_EMAIL)
            {
                if (email == null || email.Trim().Trim("\r\n".ToCharArray()).Length <= 0)
                {
                    return false;
                }
            }
            if (todoType == TASK_TODOTYPE_CALL)
            {
                // The null check goes through the PhoneNumber property and the trim through the
                // field; both read the same value. Any non-blank text passes.
                if (PhoneNumber == null || phoneNumber.Trim().Length <= 0)
                {
                    return false;
                }
                // for phone number, accept every string
            }

            if (DateTimeUtil.IsNoDate(startTime))
            {
                // can not distinguish all-day "yyyy-M-d 00:00:00"
                startTimeType = TASK_TIME_NULL;
            }
            else if (startTime.CompareTo(DateTimeUtil.MinDate) < 0)
            {
                // Real start dates earlier than DateTimeUtil.MinDate are raised to it before being
                // stored.
                startTime = DateTimeUtil.MinDate;
            }
            if (DateTimeUtil.IsNoDate(endTime))
            {
                // Only the type flag changes for a no-date end. The DateTime value itself is still
                // written as it is.
                endTimeType = TASK_TIME_NULL;
            }
            else if (endTime.CompareTo(startTime) < 0 && startTimeType != TASK_TIME_NULL)
            {
                endTime = startTime;
            }
           
            // Repeating items need an interval of at least 1, because the generators add it to a
            // date on every step.
            if (repeat > 0 && repeatInterval < 1)
            {
                repeatInterval = 1;
            }
            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    if (taskId > 0)
                    {
                        // Column order here must match the order of the Parameters.Add calls
                        // below, because the ? placeholders are positional. The INSERT list uses
                        // the same order, so both statements share one parameter sequence.
                        command.CommandText = "UPDATE task SET priority = ?, start_time = ?, end_time = ?, subject = ?, project_id = ?, todo_type = ?, email = ?, phone_number = ?, type = ?, status = ?, update_time = ?, mail_cc=?, description=?, guid=?, repeat=?, time=?,repeat_end_time=?,is_all_day=?,is_deleted=?,start_time_type=?,end_time_type=?,repeat_interval=?,remind_time=?,calendar_id=?,sync_time=?, location=? WHERE task_id =?  ";
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO task(priority, start_time, end_time, subject, project_id, todo_type, email, phone_number, type, status, update_time, mail_cc, description,guid,repeat,time,repeat_end_time,is_all_day,is_deleted,start_time_type,end_time_type,repeat_interval,remind_time,calendar_id,sync_time, location) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?) ";
                    }
                    command.Parameters.Add("priority", DbType.Int32).Value = priority;
                    command.Parameters.Add("start_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(startTime);
                    command.Parameters.Add("end_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(endTime);
                    command.Parameters.Add("subject", DbType.String).Value = subject;
                    command.Parameters.Add("project_id", DbType.Int32).Value = project_id;
                    command.Parameters.Add("todo_type", DbType.Int32).Value = todoType;
                    command.Parameters.Add("email", DbType.String).Value = email;
                    command.Parameters.Add("phone_number", DbType.String).Value = phoneNumber;
                    command.Parameters.Add("type", DbType.Int32).Value = type;
                    command.Parameters.Add("status", DbType.Int32).Value = status;
                    command.Parameters.Add("update_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    command.Parameters.Add("mail_cc", DbType.String).Value = mailCcTo;
                    command.Parameters.Add("description", DbType.String).Value = description;
                    command.Parameters.Add("guid", DbType.String).Value = guid;
                    command.Parameters.Add("repeat", DbType.Int32).Value = repeat;
                    // The time column is always written as null. The time field itself is never
                    // stored.
                    command.Parameters.Add("time", DbType.DateTime).Value = null;
                    String endDate = null;
                    if (repeatEndDate != null)
                    {
                        endDate = SQLiteUtil.ToDbTimeString(repeatEndDate.Value);
                    }
                    // A null repeat end is written as a null value. Otherwise it is formatted by
                    // ToDbTimeString like the other dates.
                    command.Parameters.Add("repeat_end_time", DbType.String).Value = endDate;
                    command.Parameters.Add("is_all_day", DbType.Int32).Value = isAllDay;
                    command.Parameters.Add("is_deleted", DbType.Int32).Value = isDeleted;
                    command.Parameters.Add("start_time_type", DbType.Int32).Value = startTimeType;
                    command.Parameters.Add("end_time_type", DbType.Int32).Value = endTimeType;
                    command.Parameters.Add("repeat_interval", DbType.Int32).Value = repeatInterval;
                    // No reminder is stored as an empty string. On reading, DoPackage turns a
                    // remind time equal to DateTime.MinValue back into null.
                    command.Parameters.Add("remind_time", DbType.String).Value = 
                        remindTime==null?"":SQLiteUtil.ToDbTimeString(remindTime.Value);
                    command.Parameters.Add("calendar_id", DbType.Int32).Value = calendarId;
                    // sync_time is stamped with the local clock on every insert and update.
                    command.Parameters.Add("sync_time", DbType.String).Value 
                        = SQLiteUtil.ToDbTimeString(System.DateTime.Now);
                    command.Parameters.Add("location", DbType.String).Value = location;

                    // task_id is added only for the UPDATE, as the last positional parameter that
                    // fills the WHERE clause.
                    if (taskId > 0)
                    {
                        command.Parameters.Add("task_id", DbType.Int32).Value = taskId;
                    }
                    if (command.ExecuteNonQuery() > 0)
                    {
                        saved = true;
                        if (taskId <= 0)
                        {
                            // On insert, the new row id becomes taskId. DoSaveTask relies on this
                            // for the recurrence and occurrence writes that follow.
                            taskId = SQLiteUtil.GetLastInsertRowid(connection);
                        }

                        // saved is always true at this point. The GoogleItem is built from the
                        // current fields, including googleItemId, so an existing link is passed on
                        // with its id.
                        if (saved && !String.IsNullOrEmpty(gcId))
                        {
                            GoogleItem gi = new GoogleItem();
                            gi.GoogleAccountId = accountId;
                            gi.ItemId = taskId;
                            gi.GoogleItemId = googleItemId;
                            gi.Type = type;
                            gi.GcId = gcId;
                            gi.DoSave();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return saved;
        }

        #region insterpolate Calendar info after save task

        /// <summary>
        /// Removes all calendar_task rows of this task and regenerates them from the current
        /// fields. It returns true on every path, so errors show only in the log and DoSaveTask
        /// still reports success.
        /// </summary>
        private bool DoSave4Calendar()
        {
            try
            {
                if (repeatInterval < 1)
                {
                    repeatInterval = 1;
                }
                // The delete runs first, so a failure during generation leaves the task with no
                // occurrence rows rather than with stale ones.
                String sql = String.Format("delete from calendar_task where task_id={0}", taskId);
                SQLiteUtil.ExcuteUpdate(sql);

                // Generation starts from the task's own start; the horizon and stepping are worked
                // out from repeat inside.
                InterpolateItem(startTime);
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(String.Format("Exception in doSave4Calendar,repeat:{0}" + 
                    "  Start:{1}  interval:{2} " + 
                      "\r\nException:{3}\r\n{4} ", repeat, 
                      startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, 
                      ex.StackTrace));
            }
            return true;
        }

        /// <summary>
        /// Calendar entries get dated occurrence rows. Tasks get one undated row. Any other type
        /// writes nothing and still returns true.
        /// </summary>
        private bool InterpolateItem(DateTime pStartDate)
        {
            if (type == TASK_TYPE_CALENDAR)
            {
                return InterpolateCalendarForNew(pStartDate);
            }
            else if (type == TASK_TYPE_TASK)
            {

                return InterpolateTask();
            }
            return true;
        }

        private bool InterpolateTask()
        {
            // A to-do item is listed by a single calendar_task row holding only its id and type,
            // whatever its dates or repeat settings.
            String sql = String.Format("insert into calendar_task(task_id, type) values({0}, {1});", 
                taskId, TASK_TYPE_TASK);
            SQLiteUtil.ExcuteBatchUpdate(sql);
            return true;
        }

        /// <summary>
        /// Builds one INSERT per occurrence into a single batch: start and end shifted to each
        /// occurrence date, an optional shifted reminder, and the year and month of the occurrence.
        /// The batch then runs once. A repeating entry with no recurrence returns false without
        /// writing anything, which leaves it with no rows after DoSave4Calendar's delete.
        /// </summary>
        private bool InterpolateCalendarForNew(DateTime pStartDate)
        {
            if(repeat > 0 && recurrence == null)
            {
                return false;
            }

            //from task
            DateInfo startDateInfo = DateTimeUtil.getDateInfo(pStartDate);
            DateInfo startNextDateInfo = startDateInfo.clone();

            // to task
            DateInfo endDateInfo = new DateInfo();

            // This value is spliced into both templates as the last VALUES item, so it fills the
            // type column of every occurrence row.
            int realTaskId = 1; // because of views, maybe not so simple
            // Two templates: onceInsert1 carries a reminder column and onceInsert2 does not. Times
            // are quoted because they are passed as formatted strings; taskId, year and month go
            // in as numbers.
            String onceInsert1 = "insert into calendar_task(task_id,actual_start_time,actual_end_time,actual_remind_time, year, month, type) values({0},'{1}','{2}','{3}',{4},{5}," + realTaskId + ");";
            String onceInsert2 = "insert into calendar_task(task_id,actual_start_time,actual_end_time, year, month, type) values({0},'{1}','{2}',{3},{4}," + realTaskId + ");";
            // Capacity estimate of one template length plus 20 characters for each of
            // TASK_SUPPORT_TIMES rows. It only presizes the buffer; a longer batch still grows the
            // StringBuilder.
            int length1 = (onceInsert1.Length + 20) * TASK_SUPPORT_TIMES;

            /* create a StringBuilder larger than the totally string, can impove performance a lot */
            int sqlBufLength = length1;
            StringBuilder sqlBuf = new StringBuilder(sqlBufLength);
            int isOverEndDate = 0;

            DateTime lasetDate = DateTime.Now;
            // Horizon of generation. Daily and weekly scale 366 days by the interval; for example,
            // interval 3 gives 1098 days. Monthly and Nth-weekday monthly add 24 months, and
            // yearly and Nth-weekday yearly add 24 years, whatever the interval.
            switch (repeat)
            {
                case RepeatType.RepeatTypeNone:
                    lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES);
                    break;

                case RepeatType.RepeatTypeDaily:
					lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES * repeatInterval);
                    break;

                case RepeatType.RepeatTypeWeekly:
					lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES * repeatInterval);
					break;

                case RepeatType.RepeatTypeMonthly:
                    lasetDate = pStartDate.AddMonths(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                case RepeatType.RepeatTypeYearly:
					lasetDate = pStartDate.AddYears(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                case RepeatType.RepeatTypeMonthNth:
                    lasetDate = pStartDate.AddMonths(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                case RepeatType.RepeatTypeYearNth:
                    lasetDate = pStartDate.AddYears(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                default:
                    lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES);
                    break;
            }

            // A repeat end date earlier than the horizon replaces it, so no occurrence is
            // generated past the user's end date. Non-repeating items ignore repeatEndDate.
            if (repeat > RepeatType.RepeatTypeNone && repeatEndDate != null)
            {
                if (lasetDate.CompareTo(repeatEndDate) < 0)
                {
                    isOverEndDate = 0;
                }
                else
                {
                    lasetDate = repeatEndDate.Value;
                    isOverEndDate = 1;
                }
            }
            // Loops compare DateInfo values against this end, so the horizon date itself is
            // inclusive.
            endDateInfo = DateTimeUtil.getDateInfo(lasetDate);

            switch (repeat)
            {
                // A non-repeating entry gets exactly one row with its stored start and end, filed
                // under the year and month of the start date.
                case RepeatType.RepeatTypeNone:
                    {
                        try
                        {
                            int year = startDateInfo.year;
                            int month = startDateInfo.monthOfYear;
                            int day = startDateInfo.dayOfMonth;

                            if (remindTime == null)
                            {
                                sqlBuf.AppendFormat(onceInsert2, taskId,
                                                SQLiteUtil.ToDbTimeString(startTime),
                                                SQLiteUtil.ToDbTimeString(endTime),
                                                year, month);
                            }
                            else
                            {
                                sqlBuf.AppendFormat(onceInsert1, taskId,
                                                SQLiteUtil.ToDbTimeString(startTime),
                                                SQLiteUtil.ToDbTimeString(endTime),
                                                SQLiteUtil.ToDbTimeString((DateTime)remindTime),
                                                year, month);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                 " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval,
                                 ex.Message, ex.StackTrace));
                        }
                        break;
                    }

                // Daily occurrences are generated only inside the start month. If the horizon lies
                // in a later month, the loop runs to the last day of the start month; otherwise it
                // runs to the horizon's day. For example, starting on day 25 of a 30-day month
                // with interval 2 gives days 25, 27 and 29.
                case RepeatType.RepeatTypeDaily:
                    {
                        DateInfo lastdateInfo = endDateInfo;
                        try
                        {
                            int nextYear = startDateInfo.year;
                            int nextMonth = startDateInfo.monthOfYear;
                            int nextDay = startDateInfo.dayOfMonth;
                            int endMonthOfB0 = lastdateInfo.dayOfMonth;

                            if (nextYear < lastdateInfo.year || nextMonth < lastdateInfo.monthOfYear)
                            {
                                endMonthOfB0 = DateTimeUtil.getDaysOfMonthByYear(nextYear, nextMonth);
                            }

                            while (nextDay <= endMonthOfB0)
                            {
                                // Each occurrence keeps the original time of day. The end is
                                // shifted by the same amount as the start, so a 2-hour entry stays
                                // 2 hours long on every date.
                                DateTime start = new DateTime(nextYear, nextMonth, nextDay,
                                    startTime.Hour, startTime.Minute, startTime.Second);
                                DateTime end = endTime.Add(start - startTime);

                                if (remindTime == null)
                                {
                                    sqlBuf.AppendFormat(onceInsert2, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          nextYear, nextMonth);
                                }
                                else
                                {
                                    // end - endTime equals the shift applied to the start, so the
                                    // reminder keeps the same lead time before each occurrence as
                                    // before the original.
                                    DateTime rtime =
                                        ((DateTime)remindTime).Add(end - endTime);
                                    sqlBuf.AppendFormat(onceInsert1, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          SQLiteUtil.ToDbTimeString(rtime),
                                          nextYear, nextMonth);
                                }

                                nextDay += repeatInterval;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                 " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval,
                                 ex.Message, ex.StackTrace));
                        }
                        break;
                    }

                case RepeatType.RepeatTypeWeekly:
                    {
                        try
                        {
                            // Holds the month of the first occurrence. The loop stops as soon as
                            // an occurrence falls in a different month, so only weeks of the
                            // starting month are written.
                            int temp_month_of_year = -1;

							while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
							{
                                if(temp_month_of_year == -1)
                                {
                                    temp_month_of_year = startDateInfo.monthOfYear;
                                }
                                if(startDateInfo.monthOfYear - temp_month_of_year != 0)
                                {
                                    break;
                                }

                                DateTime start = new DateTime(startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, startTime.Hour, startTime.Minute, startTime.Second);
                                DateTime end = endTime.Add(start - startTime);

                                if (remindTime == null)
                                {
                                    sqlBuf.AppendFormat(onceInsert2, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                else
                                {
                                    DateTime rtime =
                                        ((DateTime)remindTime).Add(end - endTime);
                                    sqlBuf.AppendFormat(onceInsert1, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          SQLiteUtil.ToDbTimeString(rtime),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                
                                // Steps to the next allowed weekday using the interval and the
                                // recurrence's DayOfWeekMask. recurrence is known to be non-null
                                // here because repeating entries without one returned earlier.
                                startDateInfo = DateTimeUtil.move2NextWeekDay(startDateInfo, repeatInterval, recurrence.DayOfWeekMask);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                 " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval,
                                 ex.Message, ex.StackTrace));
                        }

                        break;
                    }

                case RepeatType.RepeatTypeMonthly:
                    {
                        try
                        {
                            int dayOfmonth;
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                dayOfmonth = startDateInfo.dayOfMonth;
                                // Fix issue for monthly recurring task set based on 28 or above dates.
                                if (dayOfmonth > 28)
                                {
                                    int daysCountOfMonth = DateTimeUtil.getDaysOfMonthByYear(startDateInfo.year, 
                                        startDateInfo.monthOfYear);
                                    if (dayOfmonth > daysCountOfMonth)
                                    {
                                        dayOfmonth = daysCountOfMonth;
                                    }
                                }

                                DateTime start = new DateTime(startDateInfo.year, startDateInfo.monthOfYear, dayOfmonth,
                                    startTime.Hour, startTime.Minute, startTime.Second);
                                DateTime end = endTime.Add(start - startTime);

                                if (remindTime == null)
                                {
                                    sqlBuf.AppendFormat(onceInsert2, taskId,
                                          SQLiteUtil.ToDbTimeString(start), SQLiteUtil.ToDbTimeString(end),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                else
                                {
                                    DateTime rtime = 
                                        ((DateTime)remindTime).Add(end - endTime);
                                    sqlBuf.AppendFormat(onceInsert1, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          SQLiteUtil.ToDbTimeString(rtime),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                // The stepper receives the DateInfo still holding its own day, not
                                // the clamped dayOfmonth, so the clamp affects only the row
                                // written for this month.
                                startDateInfo = DateTimeUtil.move2NextMonth(startDateInfo,
                                    repeatInterval);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval,
                                 ex.Message, ex.StackTrace));
                        }
                        break;
                    }

                case RepeatType.RepeatTypeYearly:
                    {
                        try
                        {
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                int day = startDateInfo.dayOfMonth;
                                // Fix issue for yearly recurring task set based on 28 or above dates.
                                if (day > 28)
                                {
                                    int daysCountOfMonth = DateTimeUtil.getDaysOfMonthByYear(startDateInfo.year, startDateInfo.monthOfYear);
                                    if (day > daysCountOfMonth)
                                    {
                                        day = daysCountOfMonth;
                                    }
                                }

                                DateTime start = new DateTime(startDateInfo.year, startDateInfo.monthOfYear, day, startTime.Hour, startTime.Minute, startTime.Second);
                                DateTime end = endTime.Add(start - startTime);

                                if (remindTime == null)
                                {
                                    sqlBuf.AppendFormat(onceInsert2, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                else
                                {
                                    DateTime rtime =
                                        ((DateTime)remindTime).Add(end - endTime);
                                    sqlBuf.AppendFormat(onceInsert1, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          SQLiteUtil.ToDbTimeString(rtime),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                startDateInfo = DateTimeUtil.move2NextYear(startDateInfo, repeatInterval);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                        }
                        break;
                    }

                case RepeatType.RepeatTypeMonthNth:
                    {
                        try
                        {
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                // Nth-weekday dates come straight from the stepper and are used
                                // without clamping.
                                DateTime start = new DateTime(startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, startTime.Hour, startTime.Minute, startTime.Second);
                                DateTime end = endTime.Add(start - startTime);

                                if (remindTime == null)
                                {
                                    sqlBuf.AppendFormat(onceInsert2, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                else
                                {
                                    DateTime rtime =
                                        ((DateTime)remindTime).Add(end - endTime);
                                    sqlBuf.AppendFormat(onceInsert1, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          SQLiteUtil.ToDbTimeString(rtime),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                // Moves to the Nth weekday (recurrence.Instance) matching
                                // DayOfWeekMask in the month interval months ahead.
                                startDateInfo = DateTimeUtil.move2NextMonthNth(startDateInfo,
                                    repeatInterval,
                                    recurrence.Instance, recurrence.DayOfWeekMask);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));
                        }
                        break;
                    }

                case RepeatType.RepeatTypeYearNth:
                    {

                        try
                        {
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                DateTime start = new DateTime(startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, startTime.Hour, startTime.Minute, startTime.Second);
                                DateTime end = endTime.Add(start - startTime);

                                if (remindTime == null)
                                {
                                    sqlBuf.AppendFormat(onceInsert2, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                else
                                {
                                    DateTime rtime =
                                        ((DateTime)remindTime).Add(end - endTime);
                                    sqlBuf.AppendFormat(onceInsert1, taskId,
                                          SQLiteUtil.ToDbTimeString(start),
                                          SQLiteUtil.ToDbTimeString(end),
                                          SQLiteUtil.ToDbTimeString(rtime),
                                          startDateInfo.year, startDateInfo.monthOfYear);
                                }
                                // The current month is passed as the target month, so each yearly
                                // step lands on the Nth weekday of the same month of a later year.
                                startDateInfo = DateTimeUtil.move2NextYearNth(startDateInfo,
                                        repeatInterval,
                                        startDateInfo.monthOfYear,
                                        recurrence.Instance, recurrence.DayOfWeekMask);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));
                        }
                        break;
                    }

                default:
                    break;
            }
            
            // The whole batch runs in one call after the switch. For an unrecognised repeat value,
            // or after a generator logged an exception, it holds only the rows appended so far.
            SQLiteUtil.ExcuteBatchUpdate(sqlBuf.ToString());
            return true;       
        }

		/// <summary>
		/// Alternative generator that writes one calendar_task row per occurrence date as separate
		/// year, month and day values, with type 1. When the series runs past the horizon, it also
		/// replaces this task's need_insert_task row with the next date still to be generated. It
		/// returns false without writing when a repeating entry has no recurrence.
		/// </summary>
		private bool InterpolateCalendar(DateTime pStartDate)
		{
            if (repeat > 0 && recurrence == null)
            {
                return false;
            }

			//from task
			DateInfo startDateInfo = DateTimeUtil.getDateInfo(pStartDate);
			// Copy taken before the loops advance startDateInfo. Each catch uses it to record the
			// original start date as the next date to generate.
			DateInfo startNextDateInfo = startDateInfo.clone();

			// to task
			DateInfo endDateInfo = new DateInfo();

            // oneInsert writes one occurrence. oneDelete replaces any earlier need_insert_task row
            // for the task with a single new marker; taskId fills both its {0} and its {4}.
            String oneInsert = "insert into calendar_task(year,month,day,task_id,type) values({0},{1},{2},{3},{4});";
            String oneDelete = "DELETE FROM need_insert_task WHERE task_id={0}; insert into need_insert_task(year,month,day,task_id) values({1},{2},{3},{4});";
            // Capacity estimate: room for TASK_SUPPORT_TIMES inserts plus two marker statements.
            int length1 = (oneInsert.Length + 20) * TASK_SUPPORT_TIMES;
            int length2 = oneDelete.Length + 30;

            /* create a StringBuilder larger than the totally string, can impove performance a lot */
            int sqlBufLength = length1 + length2 + length2;
            StringBuilder sqlBuf = new StringBuilder(sqlBufLength);
            int isOverEndDate = 0;
            int next_task_year = 0;
            int next_task_month = 0;
            int next_task_day = 0;

            DateTime lasetDate = DateTime.Now; 
            // The horizon rules match InterpolateCalendarForNew: 366 days times the interval for
            // daily and weekly, 24 months or 24 years for the others, then capped by repeatEndDate
            // for repeating items.
            switch(repeat)
            {
                case RepeatType.RepeatTypeNone:
                    lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES);
                    break;

                case RepeatType.RepeatTypeDaily: 
                    lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES * repeatInterval);
                    break;

                case RepeatType.RepeatTypeWeekly: 
                    lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES * repeatInterval);
                    break;

                case RepeatType.RepeatTypeMonthly:
                    lasetDate = pStartDate.AddMonths(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                case RepeatType.RepeatTypeYearly: 
                    lasetDate = pStartDate.AddYears(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                case RepeatType.RepeatTypeMonthNth: 
                    lasetDate = pStartDate.AddMonths(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                case RepeatType.RepeatTypeYearNth: 
                    lasetDate = pStartDate.AddYears(TASK_SUPPORT_YEARS_MONTHS);
                    break;

                default:
                    lasetDate = pStartDate.AddDays(TASK_SUPPORT_TIMES);
                    break;
            }

            if (repeat > RepeatType.RepeatTypeNone && repeatEndDate != null)
            {
                if (lasetDate.CompareTo(repeatEndDate) < 0)
                {
                    isOverEndDate = 0;
                }
                else
                {
                    lasetDate = repeatEndDate.Value;
                    isOverEndDate = 1;
                }
            }
            endDateInfo = DateTimeUtil.getDateInfo(lasetDate);

            switch (repeat)
            {
                // A non-repeating entry gets one row for every day from its start to the earlier
                // of the horizon and its end time. A multi-day entry is thus listed on each day it
                // spans.
                case RepeatType.RepeatTypeNone:
                    {
                        DateInfo lastdateInfo = endDateInfo;
                        try
                        {
                            // If the horizon comes before endTime, days up to the horizon are
                            // written and isOverEndDate stays 0, so a marker for the remaining
                            // days is added after the loop. Otherwise the last day is the end
                            // time's date.
                            if (lasetDate.CompareTo(endTime) < 0)
                            {
                                isOverEndDate = 0;
                            }
                            else
                            {
                                lastdateInfo = DateTimeUtil.getDateInfo(endTime);
                                isOverEndDate = 1;
                            }

                            int year = startDateInfo.year;
                            int month = startDateInfo.monthOfYear;
                            int day = startDateInfo.dayOfMonth;

                            // Walks year by year and month by month. Months before the final month
                            // run to their full length; the final month runs only to the last
                            // date's day.
                            while (year <= lastdateInfo.year)
                            {
                                int endMonthOfB0 = lastdateInfo.monthOfYear;
                                if (year < lastdateInfo.year)
                                {
                                    endMonthOfB0 = 12;
                                }

                                // month is not reset when the year advances, so a value of 13
                                // carried from December is wrapped to January here.
                                if (month > 12)
                                {
                                    month = 1;
                                }

                                while (month <= endMonthOfB0)
                                {
                                    int daysOfb0Month = lastdateInfo.dayOfMonth;

                                    if (year < lastdateInfo.year || month < lastdateInfo.monthOfYear)
                                    {
                                        daysOfb0Month = DateTimeUtil.getDaysOfMonthByYear(year, month);
                                    }

                                    while (day <= daysOfb0Month)
                                    {
                                        sqlBuf.AppendFormat(oneInsert, year, month, day, taskId, 1);

                                        day++;
                                    }
                                    // After the last day of a month, day is one past its length.
                                    // Subtracting the length restarts at 1; for example, 31 - 30 =
                                    // 1 after a 30-day month.
                                    day -= daysOfb0Month;
                                    month++;
                                }
                                year++;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }
                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            // The marker points at the day after the last generated date. For
                            // example, day 31 of a 31-day December becomes day 32, which rolls
                            // over to day 1 of January of the next year.
                            next_task_year = lastdateInfo.year;
                            next_task_month = lastdateInfo.monthOfYear;
                            next_task_day = lastdateInfo.dayOfMonth + 1;
                            // not just add 1 to day
                            int days_of_month = DateTimeUtil.getDaysOfMonthByYear(next_task_year, next_task_month);
                            if (next_task_day > days_of_month)
                            {
                                next_task_day -= days_of_month;
                                next_task_month++;
                                if (next_task_month > 12)
                                {
                                    next_task_month = 1;
                                    next_task_year++;
                                }
                            }

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }
                        break;
                    }

                // Same year and month walk as the non-repeating case, but day advances by
                // repeatInterval. The overshoot carries into the next month; for example, interval
                // 3 from day 29 of a 30-day month continues on day 2.
                case RepeatType.RepeatTypeDaily:
                    {
                        DateInfo lastdateInfo = endDateInfo;
                        try
                        {
                            int year = startDateInfo.year;
                            int month = startDateInfo.monthOfYear;
                            int day = startDateInfo.dayOfMonth;

                            while (year <= lastdateInfo.year)
                            {
                                int endMonthOfB0 = lastdateInfo.monthOfYear;
                                if (year < lastdateInfo.year)
                                {
                                    endMonthOfB0 = 12;
                                }

                                while (month <= endMonthOfB0)
                                {
                                    int daysOfb0Month = lastdateInfo.dayOfMonth;
                                    if (year < lastdateInfo.year || month < lastdateInfo.monthOfYear)
                                    {
                                        daysOfb0Month = DateTimeUtil.getDaysOfMonthByYear(year, month);
                                    }

                                    while (day <= daysOfb0Month)
                                    {
                                        sqlBuf.AppendFormat(oneInsert, year, month, day, taskId, 1);

                                        // Keeps the last day written in the final month; the
                                        // marker is computed from it after the loop.
                                        if (year == lastdateInfo.year && month == lastdateInfo.monthOfYear)
                                        {
                                            next_task_day = day;

                                        }

                                        day += repeatInterval;
                                    }
                                    day -= daysOfb0Month;
                                    month++;
                                }
                                // Unlike the non-repeating case, month is reset directly when the
                                // year advances.
                                month = 1;
                                year++;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }
                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            next_task_year = lastdateInfo.year;
                            next_task_month = lastdateInfo.monthOfYear;
                            // The next due date is the last written day plus the interval,
                            // normalised across month ends. For example, day 30 of a 31-day month
                            // with interval 5 gives 35, then day 4 of the next month.
                            next_task_day += repeatInterval;
                            int daysOfMonth = DateTimeUtil.getDaysOfMonthByYear(next_task_year, next_task_month);
                            // A while loop rather than an if, because a large interval can skip
                            // more than one month.
                            while (next_task_day > daysOfMonth)
                            {
                                next_task_day -= daysOfMonth;
                                next_task_month++;
                                if (next_task_month > 12)
                                {
                                    next_task_month = 1;
                                    next_task_year++;
                                }

                                daysOfMonth = DateTimeUtil.getDaysOfMonthByYear(next_task_year, next_task_month); 
                            }
        

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }
                        break;
                    }

                case RepeatType.RepeatTypeWeekly:
                    {
                        try
                        {
							// Writes every allowed weekday up to the inclusive end date. When the
							// loop exits, startDateInfo already holds the first occurrence past
							// the end, and that date becomes the marker.
							while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
							{
                                sqlBuf.AppendFormat(oneInsert, startDateInfo.year, startDateInfo.monthOfYear,
                                    startDateInfo.dayOfMonth, taskId, 1); 
                                
                                startDateInfo = DateTimeUtil.move2NextWeekDay(startDateInfo, repeatInterval, recurrence.DayOfWeekMask);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }
                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            next_task_year = startDateInfo.year;
                            next_task_month = startDateInfo.monthOfYear;
                            next_task_day = startDateInfo.dayOfMonth;

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }


                        break;
                    }

                case RepeatType.RepeatTypeMonthly: 
                    {
                        try
                        {
                            // Writes the same day of month every repeatInterval months until past
                            // the end. As with weekly, the marker is the first date the stepper
                            // produced beyond the horizon.
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                sqlBuf.AppendFormat(oneInsert, startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, taskId, 1);

                                startDateInfo = DateTimeUtil.move2NextMonth(startDateInfo, repeatInterval);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }

                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            next_task_year = startDateInfo.year;
                            next_task_month = startDateInfo.monthOfYear;
                            next_task_day = startDateInfo.dayOfMonth;

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }
                        break;
                    }
                case RepeatType.RepeatTypeYearly: 
                    {
                        try
                        {
                            // Steps repeatInterval years at a time; the marker is the first yearly
                            // occurrence past the horizon.
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                sqlBuf.AppendFormat(oneInsert, startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, taskId, 1);

                                startDateInfo = DateTimeUtil.move2NextYear(startDateInfo, repeatInterval);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }


                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            next_task_year = startDateInfo.year;
                            next_task_month = startDateInfo.monthOfYear;
                            next_task_day = startDateInfo.dayOfMonth;

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }
                        break;
                    }

                case RepeatType.RepeatTypeMonthNth: 
                    {
                        try
                        {
                            // The Nth-weekday stepper reads recurrence.Instance and DayOfWeekMask;
                            // the marker again comes from the first date past the end.
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                sqlBuf.AppendFormat(oneInsert, startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, taskId, 1);

                                startDateInfo = DateTimeUtil.move2NextMonthNth(startDateInfo, repeatInterval,
                                    recurrence.Instance, recurrence.DayOfWeekMask);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }

                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            next_task_year = startDateInfo.year;
                           next_task_month = startDateInfo.monthOfYear;
                            next_task_day = startDateInfo.dayOfMonth;

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }
                        break;
                    }

                case RepeatType.RepeatTypeYearNth: 
                    {
                        try
                        {
                            // Yearly Nth-weekday stepping keeps the current month as the target,
                            // like the matching case in InterpolateCalendarForNew.
                            while (DateTimeUtil.myCompareDateInfo(startDateInfo, endDateInfo) <= 0)
                            {
                                sqlBuf.AppendFormat(oneInsert, startDateInfo.year, startDateInfo.monthOfYear, startDateInfo.dayOfMonth, taskId, 1);

                                startDateInfo = DateTimeUtil.move2NextYearNth(startDateInfo,
                                        repeatInterval,
                                        startDateInfo.monthOfYear,
                                        recurrence.Instance, recurrence.DayOfWeekMask);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.AppendLog(String.Format("Exception in interpolateCalendar,repeat:{0} \t" +
                                                             " Start:{1}  interval:{2} \r\nException:{3}\r\n{4} ",
                                 repeat, startTime.ToString("yyyyMMdd"), repeatInterval, ex.Message, ex.StackTrace));

                            // record repeat none task who's task date beyond the support period.
                            sqlBuf = new StringBuilder(length2);
                            sqlBuf.AppendFormat(oneDelete, taskId, startNextDateInfo.year, startNextDateInfo.monthOfYear, startNextDateInfo.dayOfMonth, taskId);
                            break;
                        }


                        if (isOverEndDate == 0)/* Repeat none has a chance to become a daily task */
                        {
                            next_task_year = startDateInfo.year;
                            next_task_month = startDateInfo.monthOfYear;
                            next_task_day = startDateInfo.dayOfMonth;

                            sqlBuf.AppendFormat(oneDelete, taskId,
                                   next_task_year,
                                   next_task_month,
                                   next_task_day,
                                   taskId);
                        }
                        break;
                    }

                default:
                    break;
            }

            {
                // Runs the inserts together with the marker statements, or only the single marker
                // when a catch replaced the buffer.
                SQLiteUtil.ExcuteBatchUpdate(sqlBuf.ToString());
            }
            return true;
		}

        #endregion

        /// <summary>
        /// Touches only update_time, from the field, and sync_time, set to now, on an already saved
        /// row. It returns false for an unsaved object, on exception, or when no row matches.
        /// </summary>
        public bool SaveUpdateTime()
        {
            bool saved = false;
            if (taskId <= 0)
            {
                return false;
            }

            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = "UPDATE task SET update_time=?, sync_time=? WHERE task_id =? ";
                    command.Parameters.Add("update_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    command.Parameters.Add("sync_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(System.DateTime.Now);
                    command.Parameters.Add("task_id", DbType.Int32).Value = taskId;
                    if (command.ExecuteNonQuery() > 0)
                    {
                        saved = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return saved;
        }

        /// <summary>
        /// Stores generate_repeat_to for a saved row, following the same guards and result rules as
        /// SaveUpdateTime.
        /// </summary>
        private bool SaveGenerateRepeatTo(DateTime repeatTo)
        {
            bool saved = false;
            if (taskId <= 0)
            {
                return false;
            }

            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = "UPDATE task SET generate_repeat_to=? WHERE task_id =? ";
                    command.Parameters.Add("generate_repeat_to", DbType.String).Value = SQLiteUtil.ToDbTimeString(repeatTo);
                    command.Parameters.Add("task_id", DbType.Int32).Value = taskId;
                    if (command.ExecuteNonQuery() > 0)
                    {
                        saved = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return saved;
        }

        #endregion

        /// <summary>
        /// Soft delete: sets is_deleted on the row and leaves its calendar_task and recurrence rows
        /// in place. ListAll later returns such rows from the view as deleted items carrying only a
        /// guid.
        /// </summary>
        public bool Delete()
        {
            bool saved = false;
            if (taskId <= 0)
            {
                return false;
            }

            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = "update task set is_deleted=1 where task_id=? ";
                    command.Parameters.Add("task_id", DbType.Int32).Value = taskId;
                    if (command.ExecuteNonQuery() > 0)
                    {
                        saved = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return saved;
        }
        /// <summary>
        /// Copies one view row into task by column name. A deleted row stops after guid and
        /// isDeleted, so its other fields keep their defaults. Any read error is logged and leaves
        /// the fields read so far in place.
        /// </summary>
        private static void DoPackage(SQLiteDataReader dataReader, Task task)
        {
            if (task == null)
            {
                task = new Task();
            }

            try
            {
                task.isDeleted = dataReader.GetInt32(dataReader.GetOrdinal("is_deleted"));
                task.guid = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("guid"), null);
                if (task.isDeleted == TASK_IS_DELETED_YES)
                {
                    return;
                }
                task.taskId = dataReader.GetInt32(dataReader.GetOrdinal("task_id"));
                // A null priority column becomes -1. start_time_type, end_time_type,
                // repeat_interval, calendar_id, type and status are read with plain GetInt32, so a
                // NULL in any of them ends up in the catch.
                task.priority = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("priority"), -1);
                task.startTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("start_time"));
                task.endTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("end_time"));
                task.subject = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("subject"), null);
                task.project_id = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("project_id"), 0);
                task.todoType = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("todo_type"), 0);
                task.email = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("email"), null);
                task.phoneNumber = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("phone_number"), null);
                task.location = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("location"), null);
                task.type = dataReader.GetInt32(dataReader.GetOrdinal("type"));
                task.status = dataReader.GetInt32(dataReader.GetOrdinal("status"));
                task.updateTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("update_time"));
                task.mailCcTo = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("mail_cc"), null);
                task.description = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("description"), null);
                task.repeat = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("repeat"), 0);
                task.repeatEndDate = SQLiteUtil.GetDateTime4Nullable(dataReader, dataReader.GetOrdinal("repeat_end_time"));
                task.isAllDay = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("is_all_day"), 0);
                task.startTimeType = dataReader.GetInt32(dataReader.GetOrdinal("start_time_type"));
                task.endTimeType = dataReader.GetInt32(dataReader.GetOrdinal("end_time_type"));
                task.repeatInterval = dataReader.GetInt32(dataReader.GetOrdinal("repeat_interval"));
                task.calendarId = dataReader.GetInt32(dataReader.GetOrdinal("calendar_id"));
                task.remindTime = SQLiteUtil.GetDateTime4Nullable(dataReader, dataReader.GetOrdinal("remind_time"));
                // A remind time equal to DateTime.MinValue is treated as no reminder and set to
                // null, so generation adds no reminder column.
                if (task.remindTime != null && DateTime.MinValue == ((DateTime)task.remindTime))
                {
                    task.remindTime = null;
                }
                
                // The Google link columns default to 0 or null when the task has no google_item
                // row.
                task.googleItemId = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("google_item_id"), 0);
                task.accountId = SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("google_account_id"), 0);
                task.gcId = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("gc_id"), null);
                

                // Fields were set directly rather than through the properties, so the flag still
                // holds its constructor value. Clearing it means a loaded repeating item keeps its
                // occurrences on save unless a setter or its rule reports a change.
                task.isChanged = false;
            }
            catch (Exception)
            {
                LogUtil.AppendLog("Fdata error!");
            }
        }

        /// <summary>
        /// Removes the task row and its tombstone with the given guid in one command. It returns
        /// true when the command reports affected rows, and false when nothing was affected or an
        /// exception was logged.
        /// </summary>
        public static bool DeletePermanentlyByGuid(String guid)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = "DELETE FROM task WHERE guid=@g1; DELETE FROM deleted_guid WHERE guid=@g2;";
                    command.Parameters.Add("g1", DbType.String).Value = guid;
                    command.Parameters.Add("g2", DbType.String).Value = guid;
                    if (command.ExecuteNonQuery() > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return false;
        }
    }
}
