/*
 * Represents a calendar row together with its optional link to a Google calendar, held as a
 * GoogleItem. Reads come from the v_calendar_google view through DoPackage, which overwrites this
 * object's fields and rebuilds the GoogleItem. Writes go to the calendar table through Save, which
 * also saves the GoogleItem when a gc id is set. UniqueSave adopts an existing row that matches by
 * guid or gc id; otherwise it renames the calendar until its name is free, then calls Save.
 */
using System;

namespace SyncService.Domain
{
    public class Calendar
    {
        private int calendarId;
        private string name;
        private string guid;
        private string gcId;
        private DateTime createTime;
        private DateTime updateTime;
        /// <summary>
        /// Set only by DoPackage from the sync_with_outlook column; no property exposes it.
        /// </summary>
        private bool isSyncWithOutlook;
        private GoogleItem item;
        /// <summary>
        /// Holds the is_default column's integer. IsDefault reads true only for exactly 1, so any
        /// other value, such as 2, reads as false.
        /// </summary>
        private int isDefault;
        private bool isSaveSyncTime;
        public int CalendarId
        {
            get
            {
                return calendarId;
            }
            set
            {
                calendarId = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public GoogleItem GoogleItem
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public bool IsDefault
        {
            get
            {
                if (isDefault == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                isDefault = value ? 1 : 0;
            }
        }

        public string Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        public string GcId
        {
            get
            {
                return gcId;
            }
            set
            {
                gcId = value;
            }
        }

        public bool IsSaveSyncTime
        {
            get { return isSaveSyncTime; }
            set { isSaveSyncTime = value; }
        }

        public DateTime CreateTime
        {
            get
            {
                return createTime;
            }
            set
            {
                createTime = value;
            }
        }

        public DateTime UpdateTime
        {
            get
            {
                return updateTime;
            }
            set
            {
                updateTime = value;
            }
        }
        /// <summary>
        /// Fills this object from the view row with the same id and returns this, so calls can be
        /// chained. With an id of 0 or less, no matching row, or an exception, the fields stay as
        /// they were.
        /// </summary>
        public Calendar ReloadData()
        {
            if (calendarId > 0)
            {
                System.Data.SQLite.SQLiteConnection conn = null;
                try
                {
                    conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                    {
                        cmd.CommandText = "SELECT * FROM v_calendar_google WHERE calendar_id = ?";
                        cmd.Parameters.Add("calendar_id", System.Data.DbType.Int32).Value = calendarId;
                        using (System.Data.SQLite.SQLiteDataReader dataReader = cmd.ExecuteReader())
                        {
                            if (dataReader.Read())
                            {
                                DoPackage(dataReader, this);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            return this;
        }

        /// <summary>
        /// Returns the given calendar, or a new one when it is null, filled from the reader's
        /// current row; the caller must already have moved to a row with Read. guid is read with
        /// GetString, so that column is expected to be non-null, while name and gc_id fall back to
        /// null.
        /// </summary>
        private static Calendar DoPackage(System.Data.SQLite.SQLiteDataReader dataReader, Calendar calendar)
        {
            if (dataReader == null)
            {
                return calendar;
            }
            if (calendar == null)
            {
                calendar = new Calendar();
            }
            calendar.calendarId = dataReader.GetInt32(dataReader.GetOrdinal("calendar_id"));
            calendar.name = Rallelia.Util.SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("name"), null);
            calendar.guid = dataReader.GetString(dataReader.GetOrdinal("guid"));
            calendar.isDefault = dataReader.GetInt32(dataReader.GetOrdinal("is_default"));
            calendar.updateTime = Rallelia.Util.SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("update_time"));
            calendar.isSyncWithOutlook = dataReader.GetBoolean(dataReader.GetOrdinal("sync_with_outlook"));
            calendar.gcId = Rallelia.Util.SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("gc_id"), null);
            // A fresh GoogleItem replaces any previous one. The Google account and item ids
            // default to 0 when the view has no Google link, and ItemId points back at this
            // calendar with Type 0.
            calendar.item = new GoogleItem();
            calendar.item.GcId = calendar.gcId;
            calendar.item.GoogleAccountId = Rallelia.Util.SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("google_account_id"), 0);
            calendar.item.GoogleItemId = Rallelia.Util.SQLiteUtil.GetInt32(dataReader, dataReader.GetOrdinal("google_item_id"), 0);
            calendar.item.ItemId = calendar.calendarId;
            calendar.item.Type = 0;
            return calendar;
        }


        /// <summary>
        /// Returns false without touching the database when the name is null or holds only
        /// whitespace and line breaks, such as a name of two spaces. The name and guid are written
        /// as given, untrimmed.
        /// </summary>
        public bool Save()
        {
            bool isSuccess = false;
            if (name == null || name.Trim().Trim(new char[] { '\r', '\n' }).Length <= 0)
            {
                return false;
            }

            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    // Uses UPDATE when CalendarId is positive, otherwise INSERT with hidden = 0.
                    // The ? placeholders bind by position, so each branch's parameters are added
                    // in its column order, with calendar_id or hidden last.
                    if (calendarId > 0)
                    {
                        cmd.CommandText = "UPDATE calendar SET name = ?, guid = ?, update_time = ?, sync_time=? WHERE calendar_id = ? ";
                    }
                    else
                    {
                        cmd.CommandText = "INSERT INTO calendar(name, guid, update_time, sync_time, hidden) VALUES(?, ?, ?, ?, ?) ";
                    }
                    cmd.Parameters.Add("name", System.Data.DbType.String).Value = name;

                    cmd.Parameters.Add("guid", System.Data.DbType.String).Value = guid;
                    cmd.Parameters.Add("update_time", System.Data.DbType.String).Value = Rallelia.Util.SQLiteUtil.ToDbTimeString(updateTime);
                    cmd.Parameters.Add("sync_time", System.Data.DbType.String).Value = Rallelia.Util.SQLiteUtil.ToDbTimeString(System.DateTime.Now);
                    if (calendarId > 0)
                    {
                        cmd.Parameters.Add("calendar_id", System.Data.DbType.Int32).Value = calendarId;
                    }
                    else
                    {
                        cmd.Parameters.Add("hidden", System.Data.DbType.Int32).Value = 0;
                    }
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        isSuccess = true;
                        // After an insert, the new rowid becomes CalendarId, which the GoogleItem
                        // below needs as its ItemId.
                        if (calendarId <= 0)
                        {
                            calendarId = Rallelia.Util.SQLiteUtil.GetLastInsertRowid(conn);
                        }
                        // The Google link is saved only when a gc id is set and a GoogleItem
                        // exists; the result of DoSave does not affect the returned value.
                        if (isSuccess && !String.IsNullOrEmpty(gcId) && item != null)
                        {
                            item.ItemId = this.calendarId;
                            item.Type = 0;
                            item.GcId = this.gcId;
                            item.DoSave();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// A row matching this calendar's guid, or its gc id when one is set, is loaded into this
        /// object and counts as success without any write. Otherwise the name is made unique and
        /// the calendar is saved with the current time as its update time.
        /// </summary>
        public bool UniqueSave()
        {
            if (name == null)
            {
                return false;
            }
            // Used only for the blank check; the name saved later is the untrimmed field.
            string name_unique = name.Trim().Trim(new char[] { '\r', '\n' });
            if (name_unique.Length < 1)
            {
                return false;
            }

            bool isUpdate = false;

            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    // Without a gc id, only the guid is matched; with one, either match is enough,
                    // and the first row read wins.
                    if (String.IsNullOrEmpty(gcId))
                    {
                        cmd.CommandText = "SELECT * FROM v_calendar_google WHERE guid = ? ";
                        cmd.Parameters.Add("guid", System.Data.DbType.String).Value = guid;
                    }
                    else
                    {
                        cmd.CommandText = "SELECT * FROM v_calendar_google WHERE guid = ? or gc_id=?";
                        cmd.Parameters.Add("guid", System.Data.DbType.String).Value = guid;
                        cmd.Parameters.Add("gc_id", System.Data.DbType.String).Value = gcId;
                    }
                    using (System.Data.SQLite.SQLiteDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            DoPackage(dataReader, this);
                            isUpdate = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            // An exception during the lookup leaves isUpdate false, so the code falls through to
            // the rename-and-save path.
            if (isUpdate)
            {
                return isUpdate;
            }
            // Appends "(1)" until no calendar has the name: if Work and Work(1) both exist, the
            // name becomes Work(1)(1). An exception in ExistCalendarByName reports false and ends
            // the loop.
            while (ExistCalendarByName())
            {
                name += "(1)";
            }
            updateTime = DateTime.Now;
            // When CalendarId is still positive, Save updates that row; otherwise it inserts a new
            // one.
            return Save();
        }

        /// <summary>
        /// Checks the calendar table, not the view, for any row with exactly this name. Errors are
        /// logged and read as the name not existing.
        /// </summary>
        public bool ExistCalendarByName()
        {
            bool isExist = false;
            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT * FROM calendar WHERE name = ? ";
                    cmd.Parameters.Add("name", System.Data.DbType.String).Value = name;
                    using (System.Data.SQLite.SQLiteDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            isExist = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return isExist;
        }

        /// <summary>
        /// Deletes the task rows that belong to this calendar; the calendar row itself is not
        /// removed here. Returns true only when at least one task row was deleted, so a calendar
        /// with no tasks reports false, as does an id of 0 or less.
        /// </summary>
        public bool DeleteFromDB()
        {
            bool isSuccess = false;
            if (calendarId <= 0)
            {
                return false;
            }

            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    cmd.CommandText = "DELETE FROM task WHERE calendar_id =? ";
                    cmd.Parameters.Add("calendar_id", System.Data.DbType.Int32).Value = calendarId;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        isSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Returns the calendar_id of the first row flagged is_default = 1, or 0 when there is none
        /// or the query fails.
        /// </summary>
        public static int GetDefaultCalendarId()
        {
            int calendarId = 0;
            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT calendar_id FROM calendar WHERE is_default = 1 ";
                    System.Data.SQLite.SQLiteDataReader dataReader = cmd.ExecuteReader();
                    if (dataReader != null)
                    {
                        if (dataReader.Read())
                        {
                            calendarId = dataReader.GetInt32(0);
                        }
                        dataReader.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }

            return calendarId;
        }
    }
}
