/*
 * Represents a named label that can be attached to tasks, kept in a tag table and linked to tasks
 * through a task_tag table. SaveToTaskId first makes sure the tag exists by name through Save,
 * which either adopts a matching stored row via DoPackage or inserts or updates its own row. It
 * then adds the task link only when one is not already present. DeleteFromDB removes the tag row
 * by id, and database errors are logged and turned into a false result.
 */
using System;
using System.Text;
using Rallelia.Util;
using System.Data.SQLite;

namespace braraRex.BaseSync
{
    /// <summary>
    /// 事项的标签信息
    /// </summary>
    public class Tag
    {
        #region Field
        private int tagId = 0;
        private string name;
        /// <summary>
        /// Neither loaded nor saved by this class, so it stays at its default unless a caller sets
        /// it.
        /// </summary>
        private DateTime createTime;
        private DateTime updateTime;
        #endregion

        #region Properties
        public int TagId
        {
            get { return tagId; }
            set { tagId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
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
        #endregion

        public bool SaveToTaskId(int taskId)
        {
            // Save's result is not checked. The link below uses whatever tagId holds afterwards:
            // the adopted, updated or newly inserted id, or the earlier value if Save returned
            // early.
            this.Save();

            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    cmd.CommandText = "SELECT count(*) FROM task_tag WHERE task_id = ? AND tag_id = ?";

                    cmd.Parameters.Add("task_id", System.Data.DbType.Int32).Value = taskId;
                    cmd.Parameters.Add("tag_id", System.Data.DbType.Int32).Value = tagId;
                    // SQLite returns count(*) as a 64-bit integer, hence the Int64 cast. A count
                    // above zero means the link already exists, so the method reports success
                    // without inserting a duplicate.
                    object obj = cmd.ExecuteScalar();
                    if (obj != null && (Int64)obj > 0)
                    {
                        return true;
                    }
                }

                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    cmd.CommandText = "INSERT INTO task_tag(task_id, tag_id) VALUES(?, ?)";

                    cmd.Parameters.Add("task_id", System.Data.DbType.Int32).Value = taskId;
                    cmd.Parameters.Add("tag_id", System.Data.DbType.Int32).Value = tagId;
                    if (cmd.ExecuteNonQuery() > 0)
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

        /// <summary>
        /// 从数据库中删除标签数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteFromDB()
        {
            bool success = false;
            if (tagId <= 0)
            {
                return false;
            }
            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    // Only the tag row is deleted; rows in task_tag that point at this id are not
                    // touched here.
                    cmd.CommandText = "DELETE FROM tag WHERE tag_id =? ";
                    cmd.Parameters.Add("tag_id", System.Data.DbType.Int32).Value = tagId;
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

        private bool Save()
        {
            bool success = false;

            // Rejects a null name, or one made only of spaces and line breaks, before any database
            // access.
            if (name == null || name.Trim().Trim("\r\n".ToCharArray()).Length <= 0)
            {
                return false;
            }

            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();
                //先查询库中是否有当前标签如果有，则返回当前的标签，如果没有则创建
                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    // SQLite's LIKE compares ASCII letters case-insensitively and treats % and _
                    // as wildcards, so the name "Work" finds a stored "work".
                    cmd.CommandText = "SELECT * FROM tag WHERE name like ?";
                    cmd.Parameters.Add("name", System.Data.DbType.String).Value = name;
                    using (SQLiteDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader != null && dataReader.Read())
                        {
                            //现有数据包含，则不需要再添加
                            DoPackage(dataReader, this);
                            // Adopting the stored row replaces this object's id, name and update
                            // time, and nothing is written, so an updateTime the caller set is not
                            // saved on this path.
                            return true;
                        }
                    }
                }

                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    // A positive tagId updates that row; otherwise a new row is inserted.
                    if (tagId > 0)
                    {
                        //修改
                        cmd.CommandText = "UPDATE tag SET name = ?, update_time = ? WHERE tag_id = ? ";
                    }
                    else
                    {
                        //新添加
                        cmd.CommandText = "INSERT INTO tag(name, update_time) VALUES(?, ?) ";
                    }
                    cmd.Parameters.Add("name", System.Data.DbType.String).Value = name;
                    // If updateTime was never set, DateTime.MinValue is what gets formatted and
                    // stored.
                    cmd.Parameters.Add("update_time", System.Data.DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    if (tagId > 0)
                    {
                        // Added last because tag_id is the third ? in the UPDATE; the INSERT has
                        // only two markers, so it is skipped there.
                        cmd.Parameters.Add("tag_id", System.Data.DbType.Int32).Value = tagId;
                    }
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                        if (tagId <= 0)
                        {
                            tagId = SQLiteUtil.GetLastInsertRowid(connection);
                        }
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
        /// Looks columns up by name with GetOrdinal, so unlike Recurrence's positional read it does
        /// not depend on column order. A null reader returns the given tag untouched, and a null
        /// tag gets a new instance.
        /// </summary>
        private static Tag DoPackage(SQLiteDataReader dataReader, Tag tag)
        {
            if (dataReader == null) { return tag; }

            if (tag == null) { tag = new Tag(); }

            tag.tagId = dataReader.GetInt32(dataReader.GetOrdinal("tag_id"));
            tag.name = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("name"), null);
            tag.updateTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("update_time"));
            return tag;
        }
    }
}
