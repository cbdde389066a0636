/*
 * Represents a note folder row in the note_folder table and keeps its fields in memory. The folder
 * can reload itself by id, or fill itself from the first row that matches its guid. Save inserts a
 * new row when the id is not positive, then stores the new rowid so that later saves become
 * updates. UniqueSave stops and returns true when the guid already exists; otherwise it appends
 * "(1)" until the name is unused, stamps the update time, and saves. DeleteFromDB removes the
 * notes in the folder. All database errors are logged and swallowed.
 */
using System;
using System.Text;
using Rallelia.Util;
using System.Data.SQLite;
using braraRex.BaseSync;
using SyncService.Properties;

namespace braraRex.BaseSync
{
    public class NoteFolder
    {
        /// <summary>
        /// 文件夹ID
        /// </summary>
        private int noteFolderId;
        /// <summary>
        /// 文件夹名称
        /// </summary>
        private string name;
        /// <summary>
        /// 文件夹的GUID值
        /// </summary>
        private string guid;
        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime createTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime updateTime;

        /// <summary>
        /// 文件夹ID
        /// </summary>
        public int NoteFolderId
        {
            get { return noteFolderId; }
            set { noteFolderId = value; }
        }

        /// <summary>
        /// 文件夹名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 文件夹的GUID值
        /// </summary>
        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        /// <summary>
        /// 判断是否是缺省文件夹
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // The folder whose id is exactly 1 counts as the default folder.
                if (1 == this.NoteFolderId)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 通过ID重新加载数据
        /// </summary>
        /// <returns></returns>
        public NoteFolder ReloadData()
        {
            // When the id is not positive, or no row matches, the object comes back unchanged. It
            // is always the same instance.
            if (noteFolderId > 0)
            {
                SQLiteConnection conn = null;
                try
                {
                    conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = "SELECT * FROM note_folder WHERE note_folder_id = ?";
                        cmd.Parameters.Add("note_folder_id", System.Data.DbType.Int32).Value = noteFolderId;
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                DoPackage(reader, this);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
                }
            }
            return this;
        }

        /// <summary>
        /// 包装对象
        /// </summary>
        /// <param name="dataReader"></param>
        /// <returns></returns>
        private static NoteFolder DoPackage(SQLiteDataReader dataReader, NoteFolder noteFolder)
        {
            // With a null reader, the passed object is returned as is, which may itself be null.
            if (dataReader == null)
            {
                return noteFolder;
            }
            if (noteFolder == null)
            {
                noteFolder = new NoteFolder();
            }
            noteFolder.noteFolderId = dataReader.GetInt32(dataReader.GetOrdinal("note_folder_id"));
            // The name column may be NULL and then maps to null. Note that createTime is never
            // read from the row here.
            noteFolder.name = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("name"), null);
            noteFolder.guid = dataReader.GetString(dataReader.GetOrdinal("guid"));
            noteFolder.updateTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("update_time"));
            return noteFolder;
        }

        /// <summary>
        /// 把对象保存到数据库
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            bool canSave = false;
            // Whitespace and then CR/LF are trimmed. For example, "  \r\n" becomes empty, so the
            // method returns false without touching the database.
            if (name == null || name.Trim().Trim("\r\n".ToCharArray()).Length <= 0)
                return canSave;
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    if (noteFolderId > 0)
                    {
                        cmd.CommandText = "UPDATE note_folder SET name = ?, guid = ?, update_time = ?, sync_time=? WHERE note_folder_id = ? ";
                    }
                    else
                    {
                        cmd.CommandText = "INSERT INTO note_folder(name, guid, update_time, sync_time, create_time) VALUES(?, ?, ?, ?, ?) ";
                    }
                    // These four parameters fill the first four placeholders in both statements.
                    // The fifth one added below becomes the last placeholder: the id for UPDATE,
                    // or create_time for INSERT.
                    cmd.Parameters.Add("name", System.Data.DbType.String).Value = name;
                    cmd.Parameters.Add("guid", System.Data.DbType.String).Value = guid;
                    cmd.Parameters.Add("update_time", System.Data.DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    // sync_time is set to the current time on every successful save, whatever
                    // updateTime holds.
                    cmd.Parameters.Add("sync_time", System.Data.DbType.String).Value = SQLiteUtil.ToDbTimeString(DateTime.Now);
                    if (noteFolderId > 0)
                    {
                        cmd.Parameters.Add("ntoe_folder_id", System.Data.DbType.Int32).Value = noteFolderId;
                    }
                    else
                    {
                        // A new row's create_time is taken from updateTime, not from the
                        // createTime field.
                        cmd.Parameters.Add("create_time", System.Data.DbType.String).Value = SQLiteUtil.ToDbTimeString(updateTime);
                    }
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        canSave = true;
                        if (noteFolderId <= 0)
                        {
                            // Stores the generated rowid, so a second Save call on this object
                            // updates the row instead of inserting a duplicate.
                            noteFolderId = SQLiteUtil.GetLastInsertRowid(conn);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return canSave;
        }

        /// <summary>
        /// Saves the folder unless a row with the same guid already exists. In that case it loads
        /// that row into this object and returns true.
        /// </summary>
        public bool UniqueSave()
        {
            if (this.name == null)
            {
                return false;
            }
            else
            {
                string newName = this.name.Trim().Trim("\r\n".ToCharArray());
                if (newName.Length < 1)
                {
                    return false;
                }
            }
            bool isExited = false;
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT * FROM note_folder WHERE guid = ? ";
                    cmd.Parameters.Add("guid", System.Data.DbType.String).Value = this.guid;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // Overwrites id, name, guid and updateTime with the stored values, so
                            // the caller sees the existing folder.
                            DoPackage(reader, this);
                            isExited = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            // If the guid lookup threw, isExited stays false and the method goes on to save as if
            // no match existed.
            if (isExited)
            {
                return isExited;
            }
            // The suffix is appended repeatedly. For example, with "Work" and "Work(1)" both
            // taken, the name becomes "Work(1)" and then "Work(1)(1)".
            while (this.ExistNoteFolderByName())
            {
                this.name = this.name + "(1)";
            }
            // Save inserts when noteFolderId is not positive and updates otherwise.
            this.updateTime = DateTime.Now;
            return this.Save();
        }

        /// <summary>
        /// 判断是否存在相同名称的文件夹
        /// </summary>
        /// <returns></returns>
        public bool ExistNoteFolderByName()
        {
            bool exist = false;
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT * FROM note_folder WHERE name = ? ";
                    cmd.Parameters.Add("name", System.Data.DbType.String).Value = this.name;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // Any single row with an equal name is enough; the folder's own row also
                        // counts.
                        if (reader.Read())
                        {
                            exist = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error makes the method report false, which also ends the renaming loop in
                // UniqueSave.
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return exist;
        }

        /// <summary>
        /// 删除文件夹下的所有便笺
        /// </summary>
        /// <returns></returns>
        public bool DeleteFromDB()
        {
            bool deleted = false;
            // Without a saved id there is nothing to match, so the method returns false without a
            // query.
            if (noteFolderId <= 0)
            {
                return deleted;
            }
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    //删除该文件夹下的所有便笺
                    cmd.CommandText = "DELETE FROM note WHERE note_folder_id =? ";
                    // Only rows in the note table are removed. The note_folder row itself is not
                    // deleted by this statement.
                    cmd.Parameters.Add("note_folder_id", System.Data.DbType.Int32).Value = noteFolderId;
                    // An empty folder deletes zero notes and so returns false even though no error
                    // occurred.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        deleted = true;
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return deleted;
        }
    }
}
