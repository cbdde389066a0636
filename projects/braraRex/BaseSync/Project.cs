/*
 * Loads and stores one project row in a SQLite database, together with an optional link record to
 * a Google item. ReloadData and UniqueSave read the v_project_google view and copy the first
 * matching row into this instance through DoPackage. Save inserts or updates the project table and
 * then saves the link when both a gc id and a link item are present. UniqueSave reuses an existing
 * row with the same guid or gc id, and otherwise makes the name unique before saving. Database
 * errors are logged and turned into a false result or an unchanged object instead of being thrown.
 */
using System;
using System.Text;
using System.Data.SQLite;
using Rallelia.Util;
using System.Data;

namespace braraRex.BaseSync
{
    public class Project
    {
        int projectId;
        string name;
        string guid;
        string gcId;
        DateTime createTime;
        DateTime updateTime;
        /// <summary>
        /// Stays null until DoPackage fills it from a row; until then Save writes no link record.
        /// </summary>
        SyncService.GoogleItem item = null;
        /// <summary>
        /// Set to true by each successful Save, which always writes the current time as sync_time.
        /// </summary>
        bool isSaveSyncTime = false;//是否同步更新SyncTime为当前时间

        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool IsSaveSyncTime
        {
            get { return isSaveSyncTime; }
            set { isSaveSyncTime = value; }
        }

        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public string GcId
        {
            get { return gcId; }
            set { gcId = value; }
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

        /// <summary>
        /// Does nothing for an id of zero or less. When no row is found, or the query throws, the
        /// fields keep their old values. The instance itself is returned either way.
        /// </summary>
        public Project ReloadData()
        {
            if (projectId > 0)
            {
                SQLiteConnection conn = null;
                try
                {
                    conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        // The ? placeholders are positional, so values bind in the order they are
                        // added, not by their names.
                        cmd.CommandText = "SELECT * FROM v_project_google WHERE project_id = ?";
                        cmd.Parameters.Add("project_id",DbType.Int32).Value =projectId;

                        using (SQLiteDataReader sqlDataReader = cmd.ExecuteReader())
                        {
                            if (sqlDataReader.Read())
                            {
                                DoPackage(sqlDataReader, this);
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
        /// Copies one reader row into the given project, creating a new one when it is null.
        /// createTime is not read from the row.
        /// </summary>
        static Project DoPackage(SQLiteDataReader dataReader, Project project)
        {
            if (dataReader == null) return project;
            if (project == null) project = new Project();

            project.projectId = dataReader.GetInt32(dataReader.GetOrdinal("project_id"));
            project.name = SQLiteUtil.GetString(dataReader, dataReader.GetOrdinal("name"));
            project.guid = dataReader.GetString(dataReader.GetOrdinal("guid"));
            project.updateTime = SQLiteUtil.GetDateTime(dataReader, dataReader.GetOrdinal("update_time"));

            //google 属性
            try
            {
                project.gcId = dataReader.GetString(dataReader.GetOrdinal("gc_id"));
                project.item = new SyncService.GoogleItem();
                project.item.GcId = project.gcId;
                project.item.GoogleAccountId = dataReader.GetInt32(dataReader.GetOrdinal("google_account_id"));
                project.item.GoogleItemId = dataReader.GetInt32(dataReader.GetOrdinal("google_item_id"));
                project.item.ItemId = project.projectId;
                project.item.Type = SyncItem.SYNC_ITEM_TYPE_PROJECT;
            }
            catch { }

            return project;
        }

        public bool Save()
        {
            bool success = false;
            // Rejects a null name or one that is empty after trimming spaces, CR and LF. The
            // stored name itself is not trimmed.
            if (name == null || name.Trim().Trim("\r\n".ToCharArray()).Length <= 0)
            {
                return false;
            }

            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    if (projectId > 0)
                    {
                        // The parameters below must be added in the placeholder order of both
                        // statements: name, guid, update_time, sync_time, and project_id last for
                        // the update only.
                        cmd.CommandText = "UPDATE project SET name = ?, guid = ?, update_time = ?, sync_time=?  WHERE project_id = ? ";
                    }
                    else
                    {
                        cmd.CommandText = "INSERT INTO project(name, guid, update_time, sync_time) VALUES(?, ?, ?, ?) ";
                    }
                    cmd.Parameters.Add("name", DbType.String).Value = name;
                    cmd.Parameters.Add("guid", DbType.String).Value = guid;
                    cmd.Parameters.Add("update_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(this.updateTime);
                    cmd.Parameters.Add("sync_time", DbType.String).Value = SQLiteUtil.ToDbTimeString(DateTime.Now);
                    if (projectId > 0)
                    {
                        cmd.Parameters.Add("project_id", DbType.Int32).Value = projectId;
                    }
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                        if (projectId <= 0)
                        {
                            // After an insert, the new row id becomes the project's id, so a
                            // second Save on the same instance updates that row.
                            projectId = SQLiteUtil.GetLastInsertRowid(conn);
                        }
                        //同时向google关联表插入记录
                        if (success && !string.IsNullOrEmpty(this.gcId) && this.item != null)
                        {
                            this.item.ItemId = projectId;
                            this.item.Type = SyncItem.SYNC_ITEM_TYPE_PROJECT;
                            this.item.GcId = this.gcId;
                            this.item.DoSave();
                        }

                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            if (success) isSaveSyncTime = true;
            return success;
        }

        /// <summary>
        /// Returns true without saving when a row with the same guid, or the same guid or gc id
        /// when a gc id is set, already exists; that row is then loaded into this instance. The
        /// trimmed copy is used only for the emptiness check.
        /// </summary>
        public bool UniqueSave()
        {
            if (name == null)
            {
                return false;
            }

            string prjName = name.Trim().Trim("\r\n".ToCharArray());

            if (prjName.Length < 1)
            {
                return false;
            }

            bool exist = false;
            SQLiteConnection conn = null;

            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    if (string.IsNullOrEmpty(gcId))
                    {
                        cmd.CommandText = "SELECT * FROM v_project_google WHERE guid = ? ";
                        cmd.Parameters.Add("guid", DbType.String).Value = guid;
                    }
                    else
                    {
                        cmd.CommandText = "SELECT * FROM v_project_google WHERE guid = ? or gc_id=?";
                        cmd.Parameters.Add("guid", DbType.String).Value = guid;
                        cmd.Parameters.Add("gc_id", DbType.String).Value = gcId;
                    }
                    using (SQLiteDataReader sqlDataReader = cmd.ExecuteReader())
                    {
                        if (sqlDataReader.Read())
                        {
                            DoPackage(sqlDataReader, this);
                            exist = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }     
            
            if (exist)
            {
                return exist;
            }

            // Appends "(1)" until no project has the name, e.g. "Work" becomes "Work(1)" and then
            // "Work(1)(1)". A lookup error ends the loop because ExistProjectByName then returns
            // false.
            while (ExistProjectByName())
            {
                name += "(1)";
            }

            updateTime = DateTime.Now;
            return Save();
        }

        /// <summary>
        /// Exact match on the current name in the project table. Any error is logged and yields
        /// false.
        /// </summary>
        public bool ExistProjectByName()
        {
            bool exist = false;
            SQLiteConnection conn = null;

            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT * FROM project WHERE name = ? ";
                    cmd.Parameters.Add("name", DbType.String).Value = name;
                    using (SQLiteDataReader sqlDataReader = cmd.ExecuteReader())
                    {
                        if (sqlDataReader.Read())
                        {
                            exist = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return exist;
        }


        /// <summary>
        /// Requires a positive id. It deletes the task rows carrying this project_id and returns
        /// true only if at least one row was removed, so a project with no such rows gives false.
        /// </summary>
        public bool DeleteFromDB()
        {
            bool success = false;
            if (projectId <= 0)
            {
                return false;
            }

            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "DELETE FROM task WHERE project_id =? ";
                    cmd.Parameters.Add("project_id", DbType.Int32).Value = projectId;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return success;
        }
    }
}
