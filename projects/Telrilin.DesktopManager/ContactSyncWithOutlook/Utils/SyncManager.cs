using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Rallelia.Util;
using Telrilin.DesktopManager.Framework;

namespace Telrilin.DesktopManager.ContactSyncWithOutlook.Utils
{
    /// <summary>
    /// A pairing of a phone contact with an Outlook contact for one device, kept in the table
    /// sync_manager of the sync database (Constant.sysDbPath, made from Brinovan.sqlite).
    /// IsDeleted 1 marks a pairing whose Outlook contact is gone.
    /// </summary>
    public class SyncManager
    {
        public int SyncId { get; set; }

        public int ContactId { get; set; }

        public string AddressEntryId { get; set; }

        public string DeviceId { get; set; }

        public int IsDeleted { get; set; }

        public DateTime SyncTime { get; set; }

        private static int Execute(string sql, params object[] values)
        {
            using (DbConnection conn = SQLiteUtil.GetConnectionWithPath(Constant.sysDbPath))
            {
                conn.Open();
                DbCommand command = Command(conn, sql, values);
                int rows = command.ExecuteNonQuery();
                if (sql.StartsWith("INSERT"))
                {
                    command = Command(conn, "SELECT last_insert_rowid()");
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                return rows;
            }
        }

        private static DbCommand Command(DbConnection conn, string sql, params object[] values)
        {
            DbCommand command = conn.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i];
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>
        /// Inserts a new pairing or updates this one.
        /// </summary>
        public bool Save()
        {
            try
            {
                string time = SQLiteUtil.ToDbTimeString(SyncTime);
                if (SyncId == 0)
                {
                    SyncId = Execute("INSERT INTO sync_manager (contact_id, address_entry_id, device_id, is_deleted, sync_time) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        ContactId, AddressEntryId, DeviceId, IsDeleted, time);
                    return SyncId > 0;
                }
                return Execute("UPDATE sync_manager SET contact_id = @p0, address_entry_id = @p1, device_id = @p2, is_deleted = @p3, sync_time = @p4 WHERE sync_id = @p5",
                    ContactId, AddressEntryId, DeviceId, IsDeleted, time, SyncId) == 1;
            }
            catch
            {
                return false;
            }
        }

        public bool Delete()
        {
            return Delete(SyncId);
        }

        public static bool Delete(int syncId)
        {
            try
            {
                Execute("DELETE FROM sync_manager WHERE sync_id = @p0", syncId);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Marks the pairings of an Outlook contact that is gone.
        /// </summary>
        public static bool Delete(string addressEntryId)
        {
            try
            {
                Execute("UPDATE sync_manager SET is_deleted = 1 WHERE address_entry_id = @p0", addressEntryId);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Forgets every pairing of the device.
        /// </summary>
        public static void Reset(string deviceId)
        {
            try
            {
                Execute("DELETE FROM sync_manager WHERE device_id = @p0", deviceId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The device's pairings.
        /// </summary>
        public static List<SyncManager> GetSyncInfoFromContactId(string deviceId)
        {
            List<SyncManager> list = new List<SyncManager>();
            try
            {
                using (DbConnection conn = SQLiteUtil.GetConnectionWithPath(Constant.sysDbPath))
                {
                    conn.Open();
                    using (DbDataReader reader = Command(conn, "SELECT sync_id, contact_id, address_entry_id, device_id, is_deleted, sync_time FROM sync_manager WHERE device_id = @p0", deviceId).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            SyncManager sm = new SyncManager();
                            sm.SyncId = reader.GetInt32(0);
                            sm.ContactId = reader.GetInt32(1);
                            sm.AddressEntryId = reader.GetString(2);
                            sm.DeviceId = reader.GetString(3);
                            sm.IsDeleted = reader.GetInt32(4);
                            sm.SyncTime = SQLiteUtil.GetDateTime((SQLiteDataReader)reader, 5);
                            list.Add(sm);
                        }
                    }
                }
            }
            catch
            {
            }
            return list;
        }
    }
}
