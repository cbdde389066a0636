/*
 * Keeps a table of contact sync records in SQLite, where each row ties a device id (pc_id) and a
 * contact guid to a stored version number and update time. The read method turns rows into
 * SyncItem objects, while the add, update and delete methods each take a SyncItem or device id and
 * run one parameterized statement. Each method opens its own connection through SQLiteUtil, logs
 * any exception through LogUtil instead of throwing, and reports failure with false or an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallelia.Util;
using System.Data.SQLite;

namespace braraRex.BaseSync
{
    /// <summary>
    /// 联系人
    /// </summary>
    public class ContactSync
    {
        /// <summary>
        /// 获取指定设备的所有联系人
        /// </summary>
        /// <param name="pcId"></param>
        /// <returns></returns>
        public static List<SyncItem> GetAllContactSyncByPCId(string pcId)
        {
            // The list is created before the try block, so the caller always gets a list. After an
            // error it is empty, or holds only the rows read before the failure.
            List<SyncItem> syncList = new List<SyncItem>();
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT * FROM contact_sync WHERE pc_id = ?";
                    // The "?" placeholder is positional and is bound in the order the parameters
                    // are added.
                    cmd.Parameters.Add("pc_id", System.Data.DbType.String).Value = pcId;
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            SyncItem syncItem = new SyncItem();
                            syncItem.Guid = reader.GetString(reader.GetOrdinal("guid"));
                            // PrivateId comes from the argument, not from the row, because the
                            // query already filtered on that pc_id.
                            syncItem.PrivateId = pcId;
                            // The stored brararex_version comes back as LocalVersion, the same
                            // column that Add fills from RemoteVersion.
                            syncItem.LocalVersion = reader.GetInt32(reader.GetOrdinal("brararex_version"));
                            syncItem.RemoteUpdateTime = SQLiteUtil.GetDateTime(reader, reader.GetOrdinal("update_time"));
                            // Every item from this table gets the fixed type 6 and is marked as
                            // not deleted.
                            syncItem.Type = 6;
                            syncItem.IsDeleted = false;
                            syncList.Add(syncItem);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return syncList;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public static bool Add(SyncItem newItem)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "INSERT INTO contact_sync(pc_id, guid, brararex_version, update_time) VALUES(?,?,?,?)";
                    cmd.Parameters.Add("pc_id", System.Data.DbType.String).Value = newItem.PrivateId;
                    cmd.Parameters.Add("guid", System.Data.DbType.String).Value = newItem.Guid;
                    // The remote version is written into the local version column, so a later
                    // GetAllContactSyncByPCId reports it as LocalVersion.
                    cmd.Parameters.Add("brararex_version", System.Data.DbType.Int32).Value = newItem.RemoteVersion;
                    //这里要注意,如果要保存更新时间为远程的最新时间
                    cmd.Parameters.Add("update_time", System.Data.DbType.String).Value = SQLiteUtil.ToDbTimeString(newItem.RemoteUpdateTime);
                    // A failed insert, for example a constraint error, raises an exception that is
                    // logged, and the method then returns false.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="deleteItem"></param>
        /// <returns></returns>
        public static bool DeleteFromDB(SyncItem deleteItem)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // A row is matched by the pc_id and guid pair together, so the same guid under
                    // another device is left alone.
                    cmd.CommandText = "DELETE FROM contact_sync WHERE pc_id = ? AND guid = ?";
                    cmd.Parameters.Add("pc_id", System.Data.DbType.String).Value = deleteItem.PrivateId;
                    cmd.Parameters.Add("guid", System.Data.DbType.String).Value = deleteItem.Guid;
                    // False can mean a database error or simply that no matching row existed.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        return true;
                    }

                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// 保存上传的新的版本号
        /// </summary>
        /// <param name="syncItem"></param>
        /// <returns></returns>
        public static bool SaveVersionAndUpdateTime(SyncItem syncItem)
        {
            bool saved = false;
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "UPDATE contact_sync SET brararex_version=?, update_time=? WHERE pc_id =? AND guid=? ";
                    // Parameters are added in placeholder order: version, time, then the two keys
                    // for the WHERE clause. Unlike Add, the version written here is LocalVersion.
                    cmd.Parameters.Add("brararex_version", System.Data.DbType.Int32).Value = syncItem.LocalVersion;
                    cmd.Parameters.Add("update_time", System.Data.DbType.String).Value = SQLiteUtil.ToDbTimeString(syncItem.RemoteUpdateTime);

                    cmd.Parameters.Add("pc_id", System.Data.DbType.String).Value = syncItem.PrivateId;
                    cmd.Parameters.Add("guid", System.Data.DbType.String).Value = syncItem.Guid;
                    // When no row matches, nothing is inserted and the method returns false.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        saved = true;
                    }

                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return saved;
        }

        /// <summary>
        /// 根据PC_ID删除所有的联系人
        /// </summary>
        /// <param name="pcId"></param>
        /// <returns></returns>
        public static bool DeleteAllContactSyncByPCId(string pcId)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = (SQLiteConnection)SQLiteUtil.GetConnection();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "DELETE FROM contact_sync WHERE pc_id = ?";
                    cmd.Parameters.Add("pc_id", System.Data.DbType.String).Value = pcId;
                    // The affected row count is ignored, so the method returns true even when the
                    // device had no rows. It returns false only when an exception occurs.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
                return false;
            }
            return true;
        }
    }
}
