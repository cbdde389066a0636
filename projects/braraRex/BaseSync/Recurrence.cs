/*
 * Stores one repetition rule for a task and reads, replaces or deletes it in the recurrence table
 * through connections from SQLiteUtil. The rule is made of a weekday mask, day of month, month,
 * instance, occurrence count, end type and a regenerate flag. The rule-field setters raise
 * isChanged only when a value actually differs, and loading a row through ReloadWithTaskId and
 * DoPackage clears it, so callers can tell whether the rule was edited after it was read.
 * SaveToTask deletes the task's existing rows before inserting, so a save replaces the stored rule
 * rather than adding another. Every database method logs exceptions and reports failure through
 * its return value instead of throwing.
 */
using System;
using System.Data.SQLite;
using Rallelia.Util;

namespace braraRex.BaseSync
{
    /// <summary>
    /// 事件的周期性信息
    /// </summary>
    public class Recurrence
    {
        #region Field
        /// <summary>
        /// Set from the database on load or after a successful insert; DeleteFromDB refuses to run
        /// while it is zero or less.
        /// </summary>
        private int recurrenceId;
        private int taskId = 0;
        private int dayOfWeekMask = 0;
        private int dayOfMonth = 0;
        private int monthOfYear = 0;
        /// <summary>
        /// Has no initializer, so it starts at 0 like the other numeric rule fields.
        /// </summary>
        private int instance;
        private bool regenerate = false;
        private int occurrences = 0;
        private int endType = RecurrenceEndType.UseNoDate; //default end with no date.

        /// <summary>
        /// Starts true, so a rule that was never loaded counts as changed. In this class only
        /// DoPackage sets it back to false; a successful SaveToTask leaves it as it was.
        /// </summary>
        private bool isChanged = true;
        #endregion

        #region Properties

        /// <summary>
        /// Neither id setter touches isChanged; only the rule-field setters below do.
        /// </summary>
        public int RecurrenceId
        {
            get { return recurrenceId; }
            set { recurrenceId = value; }
        }

        public int TaskId
        {
            get { return taskId; }
            set { taskId = value; }
        }

        public int DayOfWeekMask
        {
            get { return dayOfWeekMask; }
            set 
            {
                // Writing the same value again, such as 5 over 5, leaves isChanged as it was; no
                // setter ever clears the flag.
                if (dayOfWeekMask != value)
                {
                    isChanged = true;
                }
                dayOfWeekMask = value; 
            }
        }

        public int DayOfMonth
        {
            get { return dayOfMonth; }
            set
            {
                if (dayOfMonth != value)
                {
                    isChanged = true;
                }
                dayOfMonth = value;
            }
        }

        public int MonthOfYear
        {
            get { return monthOfYear; }
            set 
            {
                if (monthOfYear != value)
                {
                    isChanged = true;
                }
                monthOfYear = value; 
            }
        }

        public int Instance
        {
            get { return instance; }
            set 
            {
                if (instance != value)
                {
                    isChanged = true;
                }
                instance = value; 
            }
        }

        public bool Regenerate
        {
            get { return regenerate; }
            set 
            {
                if (regenerate != value)
                {
                    isChanged = true;
                }
                regenerate = value; 
            }
        }

        public int Occurrences
        {
            get { return occurrences; }
            set
            {
                if (occurrences != value)
                {
                    isChanged = true;
                }
                occurrences = value; 
            }
        }

        public int EndType
        {
            get { return endType; }
            set
            {
                if (endType != value)
                {
                    isChanged = true;
                }
                endType = value; 
            }
        }

        /// <summary>
        /// Settable from outside; nothing in this class resets it after a save.
        /// </summary>
        public bool IsChanged
        {
            get { return isChanged; }
            set { isChanged = value; }
        }
        #endregion

        #region Load&Save

        /// <summary>
        /// 使用TaskID，查询绑定到TaskID的周期信息，如果没有查到信息则创建一个默认属性信息
        /// </summary>
        /// <returns></returns>
        public Recurrence ReloadWithTaskId()
        {
            // A task id of zero or less skips the query, and a task with no row also leaves every
            // field as it was. Either way the caller gets back the same object, defaults included.
            if (taskId > 0)
            {
                SQLiteConnection connection = null;
                try
                {
                    connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                    using (SQLiteCommand cmd = new SQLiteCommand(connection))
                    {
                        cmd.CommandText = "SELECT * FROM recurrence WHERE task_id = ?";
                        cmd.Parameters.Add("task_id", System.Data.DbType.Int32).Value = taskId;
                        using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                        {
                            // Only the first row is read; any further rows for the same task are
                            // ignored.
                            if (dataReader.Read())
                            {
                                this.DoPackage(dataReader);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so to the caller a failed load looks the
                    // same as a task with no recurrence.
                    LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            //如果任务没有周期信息则使用默认创建的此任务信息
            return this;
        }

        /// <summary>
        /// 将周期信息保存至某个具体的任务
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool SaveToTask(Task task)
        {
            bool success = false;
            SQLiteConnection connection = null;
            // The task's id is stored before it is checked, so a rejected call, e.g. TaskId 0,
            // still overwrites taskId with 0 and returns false without touching the database.
            taskId = task.TaskId;
            if (taskId <= 0)
            {
                return false;
            }
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    string sql;
                    //先删除数据
                    sql = "delete from recurrence where task_id=?;";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add("task_id", System.Data.DbType.Int32).Value = taskId;
                    cmd.ExecuteNonQuery();
                    // The command is reused and its positional ? markers bind parameters in the
                    // order they were added. A leftover task_id from the delete would be bound
                    // first and shift every insert value by one.
                    cmd.Parameters.Clear();

                    //修改时同样
                    cmd.CommandText = "INSERT INTO recurrence(task_id, day_of_week_mask, day_of_month, month_of_year, instance, regenerate, occurrences,end_type) VALUES(?,?,?,?,?,?,?,?)";
                    cmd.Parameters.Add("task_id", System.Data.DbType.Int32).Value = taskId;
                    cmd.Parameters.Add("day_of_week_mask", System.Data.DbType.Int32).Value = dayOfWeekMask;
                    cmd.Parameters.Add("day_of_month", System.Data.DbType.Int32).Value = dayOfMonth;
                    cmd.Parameters.Add("month_of_year", System.Data.DbType.Int32).Value = monthOfYear;
                    cmd.Parameters.Add("instance", System.Data.DbType.Int32).Value = instance;
                    // Stored as 1 or 0; DoPackage reads it back as true only for exactly 1.
                    cmd.Parameters.Add("regenerate", System.Data.DbType.Int32).Value = regenerate ? 1 : 0;
                    cmd.Parameters.Add("occurrences", System.Data.DbType.Int32).Value = occurrences;
                    cmd.Parameters.Add("end_type", System.Data.DbType.Int32).Value = endType;
                    // Success depends only on the insert, since the delete before it may remove
                    // zero rows for a task that had none. If the insert throws after the delete
                    // has run, the task is left with no recurrence row.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                        // Each save replaces the row, so the id follows the row just inserted.
                        recurrenceId = SQLiteUtil.GetLastInsertRowid(connection);
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }

            return success;
        }
        /// <summary>
        /// 直接删除任务相关的周期性数据
        /// </summary>
        /// <returns></returns>
        public static bool Delete4Task(int taskId)
        {
            // Needs only the task id, not a loaded Recurrence; an id of zero or less returns false
            // without touching the database.
            if (taskId <= 0)
            {
                return false;
            }

            bool success = false;
            SQLiteConnection connection = null;
            try
            {
                //先删除数据
                string sql = "delete from recurrence where task_id=?;";
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add("task_id", System.Data.DbType.Int32).Value = taskId;
                    cmd.ExecuteNonQuery();
                    // Set whether or not any row matched, so a task with no recurrence still
                    // yields true, unlike DeleteFromDB, which needs at least one deleted row.
                    success = true;
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
                success = false;
            }
            return success;
        }
        #endregion

        /// <summary>
        /// 从数据库中删除周期数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteFromDB()
        {
            bool success = false;
            // Works from recurrenceId, so it needs an earlier load or save; a fresh object with id
            // 0 returns false at once.
            if (recurrenceId <= 0)
            {
                return false;
            }
            SQLiteConnection connection = null;

            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    cmd.CommandText = "DELETE FROM recurrence WHERE recurrence_id =? ";
                    cmd.Parameters.Add("recurrence_id", System.Data.DbType.Int32).Value = recurrenceId;
                    // False when the id matched no row, e.g. after a later SaveToTask has replaced
                    // the row under a new id.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return success;
        }
        #region tool
        private Recurrence DoPackage(SQLiteDataReader dataReader)
        {
            // Columns are read by position, index 0 through 8, so the table's column order must
            // match the field order below. A reordered or inserted column shifts every later
            // value.
            int recordIndex = 0;
            try
            {
                recurrenceId = dataReader.GetInt32(recordIndex++);
                taskId = dataReader.GetInt32(recordIndex++);
                dayOfWeekMask = dataReader.GetInt32(recordIndex++);
                dayOfMonth = dataReader.GetInt32(recordIndex++);
                monthOfYear = dataReader.GetInt32(recordIndex++);
                instance = dataReader.GetInt32(recordIndex++);
                regenerate = dataReader.GetInt32(recordIndex++) == 1;
                occurrences = dataReader.GetInt32(recordIndex++);
                endType = dataReader.GetInt32(recordIndex++);
                isChanged = false;
            }
            catch (Exception)
            {
                // A failing read keeps the fields already overwritten, leaves isChanged as it was
                // and logs only a fixed message.
                LogUtil.AppendLog("Fdata error!");
            }
            return this;
        }
        #endregion
    }
    /// <summary>
    /// 周期，同时界面上使用改属性的值设定界面的选项。类型不属于数据库设计的Type，只用保存重复日期的结束方式
    /// </summary>
    public class RecurrenceEndType
    {
        /// <summary>
        /// 没有结束时间
        /// </summary>
        public const int UseNoDate = 0;

        /// <summary>
        /// 固定重复结束计算
        /// </summary>
        public const int UseDate = 1;

        /// <summary>
        /// 固定次数结束计算
        /// </summary>
        public const int UseOccurrence = 2;
    }
}
