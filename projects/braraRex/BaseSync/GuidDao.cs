/*
 * Keeps a local SQLite store that maps item guids to local entry ids and types, and links them to
 * remote ids, update times, soft-deleted and purged guids and the account name. The static
 * constructor makes sure the database file exists, seeding it from an embedded resource, and opens
 * one connection that every static method shares. Each method reopens that connection if it is
 * closed, runs its command, logs any exception and returns a false, zero, null or partial result
 * instead of throwing. Writes can be grouped between BeginTransaction and Commit or Rollback, and
 * both of those close the shared connection afterwards. Deletion is two-step: DeleteByGuid flags
 * rows, and MoveDeletedItemToDeletedGuid later copies flagged rows into deleted_guid and removes
 * them along with their orphaned entry_google rows.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SQLite;
using Rallelia.Util;


namespace braraRex.BaseSync
{
    /// <summary>
    /// Static data-access class: all state is held in static fields, so every caller in the process
    /// works on the same connection and the same pending transaction.
    /// </summary>
    public class GuidDao
    {
        /// <summary>
        /// save the guid info
        /// </summary>
        private static readonly string guid_db_path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                      @"\MB4Outlook\" +
                                      "brararex_guid.sqlite";

        /// <summary>
        /// db contection object
        /// </summary>
        private static SQLiteConnection current_connection = null;

        /// <summary>
        /// transaction object
        /// </summary>
        private static SQLiteTransaction current_transaction = null;

        /// <summary>
        /// static constructor
        /// </summary>
        static GuidDao()
        {
            // File preparation and connection opening sit in separate try blocks, so a failure to
            // write the seed file is logged and the connection is still attempted.
            try
            {
                // On first run the database is the embedded resource byte array written out
                // verbatim, which gives the tables the queries below expect.
                if (!File.Exists(guid_db_path))
                {
                    // Creates the missing folder chain first, because File.OpenWrite cannot create
                    // intermediate directories.
                    Rallelia.Util.FileUtil.CreateDirectoryAndFile(guid_db_path);
                    FileStream fs = File.OpenWrite(guid_db_path);
                    fs.Write(SyncService.Properties.Resource.brararex_guid, 0, SyncService.Properties.Resource.brararex_guid.Length);
                    fs.Close();
                }
                else
                {
                    // An existing file shorter than the seed resource is treated as incomplete and
                    // overwritten. For example, a 2 KB file against a 40 KB resource is rewritten,
                    // while a file as large as or larger than the resource is kept with its data.
                    FileInfo fi = new FileInfo(guid_db_path);
                    if (fi.Length < SyncService.Properties.Resource.brararex_guid.Length)
                    {
                        // OpenWrite starts at offset 0 without truncating. Because the resource is
                        // longer than the current file, writing all of it replaces every old byte.
                        FileStream fs = File.OpenWrite(guid_db_path);
                        fs.Write(SyncService.Properties.Resource.brararex_guid, 0, SyncService.Properties.Resource.brararex_guid.Length);
                        fs.Close();
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog("DBFile: " + e.Message + "\r\n" + e.StackTrace);
            }

            try
            {
                // The 'as' cast leaves the field null, with no exception, if the helper returns a
                // connection of another type.
                current_connection = SQLiteUtil.GetConnectionWithPath(guid_db_path) as SQLiteConnection;
            }
            catch (Exception e)
            {
                LogUtil.AppendLog("Open DB:" + e.Message + "\r\n" + e.StackTrace);
            }
        }

        #region transaction operation

        /// <summary>
        /// BeginTransaction
        /// </summary>
        /// <returns></returns>
        public static bool BeginTransaction()
        {
            try
            {
                // A transaction still pending from an earlier Begin is rolled back first, so its
                // uncommitted writes are discarded rather than merged into the new one. Failures
                // of that rollback are only logged.
                if (current_transaction != null)
                {
                    try
                    {
                        current_transaction.Rollback();
                    }
                    catch (Exception ex)
                    {
                        LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
                    }
                    current_transaction = null;
                }
                // The connection may have been closed by a previous Commit or Rollback, so it is
                // reopened before starting the transaction.
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }
                // Commands created later on current_connection run inside this transaction until
                // Commit or Rollback, because SQLite transactions belong to the connection.
                current_transaction = current_connection.BeginTransaction();
                return true;
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Commit
        /// </summary>
        /// <returns></returns>
        public static bool Commit()
        {
            try
            {
                // With no pending transaction nothing is committed and the method returns false,
                // but the finally block still closes the connection.
                if (current_transaction != null)
                {
                    if (current_connection.State == ConnectionState.Closed)
                    {
                        current_connection.Open();
                    }
                    current_transaction.Commit();
                    current_transaction = null;
                    return true;
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            finally
            {
                // The connection is closed after every Commit, whether it succeeds or fails. The
                // next data method reopens it on demand.
                if (current_connection != null)
                {
                    if (current_connection.State == ConnectionState.Open)
                    {
                        current_connection.Close();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rollback
        /// </summary>
        /// <returns></returns>
        public static bool Rollback()
        {
            try
            {
                // Unlike Commit, this does not reopen the connection before rolling back. The
                // return value is true only when a pending transaction was rolled back without
                // error.
                if (current_transaction != null)
                {
                    current_transaction.Rollback();
                    current_transaction = null;
                    return true;
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }
            finally
            {
                // Same closing rule as Commit: the connection is closed whether or not a
                // transaction existed.
                if (current_connection != null)
                {
                    if (current_connection.State == ConnectionState.Open)
                    {
                        current_connection.Close();
                    }
                }
            }
            return false;
        }

        #endregion


        /// <summary>
        /// Returns every ENTRY_DATA row, flagged deleted or not, except those whose type belongs to
        /// a category the caller switched off. On an error partway through, the rows read so far
        /// are returned.
        /// </summary>
        public static List<SyncItem> GetAllNormalGuids(bool fetchCalendar, bool fetchTask, bool fetchNote, bool fetchContact)
        {
            List<SyncItem> guids = new List<SyncItem>();

            #region normal guids choice

            // The always-true '1 = 1' lets each optional filter below be appended as ' AND ...'
            // without tracking whether it is the first condition.
            const string subNormalSql = " WHERE 1 = 1";
            StringBuilder builder = new StringBuilder(subNormalSql);

            if (!fetchCalendar)
            {
                // Each disabled category removes its type codes. For example, fetchCalendar true,
                // fetchTask false and the rest true gives ' WHERE 1 = 1 AND type != 2 AND type !=
                // 3'.
                builder.Append(" AND type != " + 1).Append(" AND type != " + 0);
            }

            if (!fetchTask)
            {
                builder.Append(" AND type != " + 2).Append(" AND type != " + 3);
            }

            if (!fetchNote)
            {
                builder.Append(" AND type != " + 5).Append(" AND type != " + 4);
            }

            if (!fetchContact)
            {
                // Type 6 is the only code tied to fetchContact, while the other three flags each
                // remove two codes.
                builder.Append(" AND type != " + 6);
            }

            string normalSql = builder.ToString();

            #endregion
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    // Only integer constants are concatenated into the SQL here, so no caller text
                    // enters the statement.
                    query.CommandText = "SELECT * FROM ENTRY_DATA" + normalSql;
                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr != null)
                    {
                        while (dr.Read())
                        {
                            SyncItem entryGuid = new SyncItem();
                            // guid and entry_id are read with the plain reader getters, outside
                            // the inner try, so a row where either is null raises, ends the loop
                            // and leaves the list with the rows before it.
                            entryGuid.Guid = dr.GetString(dr.GetOrdinal("guid"));
                            entryGuid.PrivateId = dr.GetString(dr.GetOrdinal("entry_id"));
                            // is_deleted is stored as an integer flag, and only the value 1 counts
                            // as deleted.
                            entryGuid.IsDeleted = dr.GetInt32(dr.GetOrdinal("is_deleted")) ==
                                                  1
                                                      ? true
                                                      : false;
                            entryGuid.Type = dr.GetInt32(dr.GetOrdinal("type"));
                            // guid_id is read outside the inner try here, so a missing value stops
                            // the whole read. In GetGuidByEntryId it is read inside the tolerant
                            // block.
                            entryGuid.GuidId = dr.GetInt32(dr.GetOrdinal("guid_id"));
                            try
                            {
                                // If any of these three reads throws, the item is still added.
                                // Fields assigned before the failing read keep their values and
                                // the rest stay at their defaults.
                                entryGuid.GoogleId = SQLiteUtil.GetString(dr, dr.GetOrdinal("google_id"));
                                entryGuid.EntryTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("entry_updated"));
                                entryGuid.RemoteUpdateTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("google_updated"));
                            }
                            catch { }   // there are some old items models
                            guids.Add(entryGuid);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return guids;
        }

        /// <summary>
        /// Reads purged guids from deleted_guid and marks each one as deleted with an empty
        /// PrivateId, because those rows have no local entry id.
        /// </summary>
        public static List<SyncItem> GetAllDeletedGuids(bool fetchCalendar, bool fetchTask, bool fetchNote, bool fetchContact)
        {
            List<SyncItem> guids = new List<SyncItem>();

            #region deleted guids choice

            const string subDeletedSql = " WHERE 1 = 1";
            StringBuilder builder = new StringBuilder(subDeletedSql);

            // Types 0, 3 and 4 are excluded no matter what the flags say. These are the same codes
            // that MoveDeletedItemToDeletedGuid counts but never copies into deleted_guid.
            builder.Append(" AND type != " + 0);
            builder.Append(" AND type != " + 3);
            builder.Append(" AND type != " + 4);

            if (!fetchCalendar)
            {
                // Each remaining category has a single code here, unlike GetAllNormalGuids. For
                // example, fetchNote false adds only ' AND type != 5'.
                builder.Append(" AND type != " + 1);
            }

            if (!fetchTask)
            {
                builder.Append(" AND type != " + 2);
            }

            if (!fetchNote)
            {
                builder.Append(" AND type != " + 5);
            }

            if (!fetchContact)
            {
                builder.Append(" AND type != " + 6);
            }

            string deletedSql = builder.ToString();

            #endregion

            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    query.CommandText = "SELECT * FROM deleted_guid" + deletedSql;
                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr != null)
                    {
                        while (dr.Read())
                        {
                            SyncItem entryGuid = new SyncItem();
                            entryGuid.Guid = dr.GetString(dr.GetOrdinal("guid"));
                            entryGuid.Type = dr.GetInt32(dr.GetOrdinal("type"));

                            // An empty string, not null, marks 'no local entry' in this method.
                            // GetAllGoogleSyncContacts uses null for the same case.
                            entryGuid.PrivateId = "";
                            entryGuid.IsDeleted = true;

                            // google_id goes through the SQLiteUtil helper, while guid and type
                            // use the plain getters, so only those two columns must be non-null.
                            entryGuid.GoogleId = SQLiteUtil.GetString(dr, dr.GetOrdinal("google_id"));

                            guids.Add(entryGuid);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return guids;
        }

        /// <summary>
        /// Inserts a new, not-deleted guid_item row. The return value is true when a row was
        /// written, and false on failure or exception.
        /// </summary>
        public static bool Add(string guid, string entryID, int type)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    // The '?' placeholders are filled positionally, in the order the parameters
                    // are added below, so that order must match the column list.
                    insert.CommandText = "INSERT INTO guid_item(guid, entry_id, type, is_deleted) VALUES(?,?,?,?)";
                    insert.Parameters.Add("guid", DbType.String).Value = guid;
                    insert.Parameters.Add("entry_id", DbType.String).Value = entryID;
                    insert.Parameters.Add("type", DbType.Int32).Value = type;
                    // New rows always start with is_deleted 0. Only DeleteByGuid sets the flag
                    // later.
                    insert.Parameters.Add("is_deleted", DbType.Int32).Value = 0;

                    if (insert.ExecuteNonQuery() > 0)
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
        /// Same insert as Add, but it returns the new row id. The value 0 means nothing was
        /// inserted or an error occurred.
        /// </summary>
        public static int AddGuidItem(string guid, string entryID, int type)
        {
            int guidId = 0;
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "INSERT INTO guid_item(guid, entry_id, type, is_deleted) VALUES(?,?,?,?)";
                    insert.Parameters.Add("guid", DbType.String).Value = guid;
                    insert.Parameters.Add("entry_id", DbType.String).Value = entryID;
                    insert.Parameters.Add("type", DbType.Int32).Value = type;
                    insert.Parameters.Add("is_deleted", DbType.Int32).Value = 0;

                    if (insert.ExecuteNonQuery() > 0)
                    {
                        // The row id is read right after the insert on the same shared connection.
                        // Another insert on that connection in between would change the value
                        // returned.
                        guidId = SQLiteUtil.GetLastInsertRowid(current_connection);
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return guidId;
        }

        /// <summary>
        /// Soft delete: the row stays in guid_item with is_deleted 1 until
        /// MoveDeletedItemToDeletedGuid moves it. Returns false when no row has this guid.
        /// </summary>
        public static bool DeleteByGuid(string guid)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand update = new SQLiteCommand(current_connection))
                {
                    update.CommandText = "UPDATE guid_item SET is_deleted = ? WHERE guid = ?";
                    update.Parameters.Add("is_deleted", DbType.Int32).Value = 1;
                    update.Parameters.Add("guid", DbType.String).Value = guid;

                    if (update.ExecuteNonQuery() > 0)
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
        /// Hard delete of a guid from both guid_item and deleted_guid. entry_google rows are not
        /// touched here.
        /// </summary>
        public static bool DeletePermanentlyByGuid(string guid)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    // Two statements run in one command, each with its own named parameter for the
                    // same value. The affected-row count checked below covers the batch, so a
                    // match in either table gives true.
                    query.CommandText = "DELETE FROM guid_item WHERE guid = @g1; DELETE FROM deleted_guid WHERE guid = @g2";
                    query.Parameters.Add("g1", DbType.String).Value = guid;
                    query.Parameters.Add("g2", DbType.String).Value = guid;

                    if (query.ExecuteNonQuery() > 0)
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
        /// Looks up the live, not-deleted row for a local entry id of a given type. Only the first
        /// matching row is used, and null means no match or an error.
        /// </summary>
        public static SyncItem GetGuidByEntryId(int itemType, string entryId)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    query.CommandText = "SELECT * FROM ENTRY_DATA WHERE type = ? AND is_deleted = ? AND entry_id=?";
                    query.Parameters.Add("type", DbType.Int32).Value = itemType;
                    // Flagged rows are excluded, so an entry that was soft-deleted and not yet
                    // moved is not found here.
                    query.Parameters.Add("is_deleted", DbType.Int32).Value = 0;
                    query.Parameters.Add("entry_id", DbType.String).Value = entryId;

                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr.Read())
                    {
                        SyncItem entryGuid = new SyncItem();
                        entryGuid.Guid = dr.GetString(dr.GetOrdinal("guid"));
                        entryGuid.PrivateId = dr.GetString(dr.GetOrdinal("entry_id"));
                        entryGuid.IsDeleted = dr.GetInt32(dr.GetOrdinal("is_deleted")) ==
                                              1
                                                  ? true
                                                  : false ;
                        entryGuid.Type = dr.GetInt32(dr.GetOrdinal("type"));
                        try
                        {
                            // Here guid_id is part of the tolerant block as well, so a row that
                            // lacks it still produces an item, with GuidId left at its default.
                            entryGuid.GuidId = SQLiteUtil.GetInt32(dr, dr.GetOrdinal("guid_id"));
                            entryGuid.GoogleId = SQLiteUtil.GetString(dr, dr.GetOrdinal("google_id"));
                            entryGuid.EntryTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("entry_updated"));
                            entryGuid.RemoteUpdateTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("google_updated"));
                        }
                        catch { }   // there are some old items models
                        return entryGuid;
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Same lookup as the overload above, limited to one account. Rows whose account_id is null
        /// also match, so entries not linked to any account are returned for every account.
        /// </summary>
        public static SyncItem GetGuidByEntryId(int itemType, int accountId, string entryId)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    // The parameter order type, is_deleted, account_id, entry_id follows the order
                    // of the placeholders in this statement.
                    query.CommandText = "SELECT * FROM ENTRY_DATA WHERE type = ? AND is_deleted = ? AND (account_id is null or account_id = ?) AND entry_id=?";
                    query.Parameters.Add("type", DbType.Int32).Value = itemType;
                    query.Parameters.Add("is_deleted", DbType.Int32).Value = 0;
                    query.Parameters.Add("account_id", DbType.Int32).Value = accountId;
                    query.Parameters.Add("entry_id", DbType.String).Value = entryId;

                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr.Read())
                    {
                        SyncItem entryGuid = new SyncItem();
                        entryGuid.Guid = dr.GetString(dr.GetOrdinal("guid"));
                        entryGuid.PrivateId = dr.GetString(dr.GetOrdinal("entry_id"));
                        entryGuid.IsDeleted = dr.GetInt32(dr.GetOrdinal("is_deleted")) ==
                                              1
                                                  ? true
                                                  : false;
                        entryGuid.Type = dr.GetInt32(dr.GetOrdinal("type"));
                        try
                        {
                            entryGuid.GuidId = SQLiteUtil.GetInt32(dr, dr.GetOrdinal("guid_id"));
                            entryGuid.GoogleId = SQLiteUtil.GetString(dr, dr.GetOrdinal("google_id"));
                            entryGuid.EntryTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("entry_updated"));
                            entryGuid.RemoteUpdateTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("google_updated"));
                        }
                        catch { }   // there are some old items models
                        return entryGuid;
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return null;
        }
        
        /// <summary>
        /// Inserts a guid_item row and writes its new row id into 'id'. On failure 'id' keeps the
        /// value the caller passed in.
        /// </summary>
        public static bool Add(string guid, string entryID, int type, ref int id)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                // A second command on the same connection is used for the row-id query, so it runs
                // after the insert and sees that connection's last insert.
                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "INSERT INTO guid_item(guid, entry_id, type, is_deleted) VALUES(?,?,?,?)";
                    insert.Parameters.Add("guid", DbType.String).Value = guid;
                    insert.Parameters.Add("entry_id", DbType.String).Value = entryID;
                    insert.Parameters.Add("type", DbType.Int32).Value = type;
                    insert.Parameters.Add("is_deleted", DbType.Int32).Value = 0;

                    if (insert.ExecuteNonQuery() > 0)
                    {
                        // last_insert_rowid() is scoped to the connection, so it returns the row
                        // id of the insert just executed.
                        query.CommandText = "select last_insert_rowid() id";
                        SQLiteDataReader dr = query.ExecuteReader();
                        if (dr != null)
                        {
                            if (dr.Read())
                            {
                                id = dr.GetInt32(0);
                            }
                            dr.Close();
                        }
                        // true is returned once the insert succeeded, even if the id query gave no
                        // row and 'id' was left unchanged.
                        return true;
                    }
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
        /// Links a guid_item row, by its numeric id, to a remote id and two timestamps for one
        /// account, by inserting a new entry_google row.
        /// </summary>
        public static bool Add(int accountId, int guidId, string googleId,
            DateTime entryUpdated, DateTime googleItemUpdated)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "INSERT INTO entry_google(account_id, guid_id, google_id, entry_updated, google_updated) VALUES(?,?,?,?,?)";
                    insert.Parameters.Add("account_id", DbType.Int32).Value = accountId;
                    insert.Parameters.Add("guid_id", DbType.Int32).Value = guidId;
                    insert.Parameters.Add("google_id", DbType.String).Value = googleId;
                    // Timestamps are stored through DbType.DateTime, and the readers in this class
                    // get them back with GetDateTime.
                    insert.Parameters.Add("entry_updated", DbType.DateTime).Value = entryUpdated;
                    insert.Parameters.Add("google_updated", DbType.DateTime).Value = googleItemUpdated;

                    if (insert.ExecuteNonQuery() > 0)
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
        /// Refreshes both timestamps of an existing entry_google link. Returns false when no row
        /// matches the account and guid id, and never inserts.
        /// </summary>
        public static bool Update(int accountId, int guidId, DateTime entryUpdated, DateTime googleItemUpdated)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand update = new SQLiteCommand(current_connection))
                {
                    update.CommandText = "UPDATE entry_google SET entry_updated = ?, google_updated = ? WHERE account_id = ? and guid_id = ?";
                    update.Parameters.Add("entry_updated", DbType.DateTime).Value = entryUpdated;
                    update.Parameters.Add("google_updated", DbType.DateTime).Value = googleItemUpdated;
                    update.Parameters.Add("account_id", DbType.Int32).Value = accountId;
                    update.Parameters.Add("guid_id", DbType.Int32).Value = guidId;

                    if (update.ExecuteNonQuery() > 0)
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
        /// Purges soft-deleted entries. Each flagged row whose type is not 0, 3 or 4 is copied to
        /// deleted_guid. Then every flagged guid_item row is removed, followed by entry_google rows
        /// left without a guid_item. The return value is false if any step reports no effect or
        /// throws.
        /// </summary>
        public static bool MoveDeletedItemToDeletedGuid()
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                using (SQLiteCommand update = new SQLiteCommand(current_connection))
                {
                    query.CommandText = "SELECT * FROM ENTRY_DATA WHERE is_deleted = 1;";
                    SQLiteDataReader dr = query.ExecuteReader();
                    // count is the number of flagged rows seen, including those that are skipped.
                    // It gates the delete phase, so with no flagged rows nothing is deleted and
                    // the method returns true.
                    int count = 0;
                    if (dr != null)
                    {
                        while (dr.Read())
                        {
                            #region delete item move to deleted guid

                            const string deleteGuidSql = "INSERT INTO deleted_guid(guid, type, google_id, account_id) VALUES(?,?,?,?);";

                            int type = dr.GetInt32(dr.GetOrdinal("type"));
                            // Types 0, 3 and 4 are counted but not recorded in deleted_guid, which
                            // matches the fixed exclusions in GetAllDeletedGuids.
                            if (type == 3 || type == 0 || type == 4)
                            {
                                count++;
                            }
                            else
                            {
                               update.CommandText = deleteGuidSql;
                               // The command is reused for every row, so its parameters are
                               // cleared first to keep the previous row's values from being bound.
                               update.Parameters.Clear();
                               update.Parameters.Add("guid", DbType.String).Value = dr.GetString(dr.GetOrdinal("guid"));
                               update.Parameters.Add("type", DbType.Int32).Value = type;
                               try
                               {
                                   // A row without readable remote id or account columns is still
                                   // recorded. The catch stores null for both instead.
                                   update.Parameters.Add("google_id", DbType.String).Value = SQLiteUtil.GetString(dr, dr.GetOrdinal("google_id"));
                                   update.Parameters.Add("account_id", DbType.Int32).Value = SQLiteUtil.GetInt32(dr, dr.GetOrdinal("account_id"));
                               }
                               catch
                               {
                                   update.Parameters.Add("google_id", DbType.String).Value = null;
                                   update.Parameters.Add("account_id", DbType.Int32).Value = null;
                               }
                               if (update.ExecuteNonQuery() <= 0)
                               {
                                   // If any single insert affects no rows, the method returns
                                   // false at once, and no guid_item rows are deleted.
                                   return false;
                               }
                               // Example: flagged rows of types 0, 1 and 6 give two inserts and
                               // count 3, and the delete phase then runs.
                               count++;
                            }
                            #endregion
                        }
                        dr.Close();
                    }

                    #region delete item

                    if (count > 0)
                    {
                        const string deleteGuidItemsSql = "DELETE FROM guid_item WHERE is_deleted = 1;";
                        query.CommandText = deleteGuidItemsSql;
                        // Deleting zero flagged rows here is treated as failure, because count > 0
                        // means flagged rows were read.
                        if (query.ExecuteNonQuery() <= 0)
                        {
                            return false;
                        }

                        // entry_google rows are matched to guid_item through guid_item._id, so
                        // removing the flagged rows first leaves their links orphaned and selected
                        // here.
                        const string deleteOldEntryGoogleSql = "DELETE FROM entry_google WHERE guid_id not in (select _id from guid_item);";
                        query.CommandText = deleteOldEntryGoogleSql;
                        // The check is '< 0' rather than '<= 0', so having no orphaned links to
                        // remove still counts as success.
                        if (query.ExecuteNonQuery() < 0)
                        {
                            return false;
                        }
                    }
                    #endregion
                }
                return true;
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return false;
        }

        #region account op

        /// <summary>
        /// Reads the first row of the account table into id and name. When the table is empty both
        /// refs keep their incoming values and the result is still true. Only an exception returns
        /// false.
        /// </summary>
        public static bool GetCurrentAccount(ref int id, ref string name)
        {
            bool retVal = true;
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    query.CommandText = "SELECT _id, account_name FROM account;";
                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr != null)
                    {
                        if (dr.Read())
                        {
                            id = dr.GetInt32(0);
                            name = dr.GetString(1);
                        }
                        dr.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // The database path is appended to the log entry, next to the stack trace, to show
                // which file was being read.
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace + guid_db_path);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the _id of the first account with this exact name, or 0 when none matches or an
        /// error occurs.
        /// </summary>
        public static int GetAccountId(string email)
        {
            int id = 0;
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    query.CommandText = "SELECT _id FROM account WHERE account_name = ?;";
                    query.Parameters.Add("account_name", DbType.String).Value = email;

                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr != null)
                    {
                        if (dr.Read())
                        {
                            id = dr.GetInt32(0);
                        }
                        dr.Close();
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return id;
        }

        /// <summary>
        /// Adds an account row with the given name. The result is true when a row was inserted.
        /// </summary>
        public static bool AddAccount(string email)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "INSERT INTO account(account_name) VALUES(?);";
                    insert.Parameters.Add("account_name", DbType.String).Value = email;

                    if (insert.ExecuteNonQuery() <= 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// Same insert as AddAccount, returning the new _id through the connection's last insert
        /// row id. The value 0 means failure.
        /// </summary>
        public static int AddAccountAndRtnId(string email)
        {
            int id = 0;
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "INSERT INTO account(account_name) VALUES(?);";
                    insert.Parameters.Add("account_name", DbType.String).Value = email;

                    if (insert.ExecuteNonQuery() > 0)
                    {
                        id = SQLiteUtil.GetLastInsertRowid(current_connection);
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return id;
        }

        /// <summary>
        /// Removes every account row. Linked rows in other tables are not touched.
        /// </summary>
        public static bool DeleteAccount()
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "delete from account;";

                    // Checks '< 0', so an already empty account table still returns true.
                    if (insert.ExecuteNonQuery() < 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Collects one account's type-6 items from ENTRY_DATA, including flagged ones, followed by
        /// that account's type-6 rows from deleted_guid, in a single list.
        /// </summary>
        public static List<SyncItem> GetAllGoogleSyncContacts(int accountId)
        {
            List<SyncItem> items = new List<SyncItem>();
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                using (SQLiteCommand query2 = new SQLiteCommand(current_connection))
                {
                    // accountId is an int, so the suffix holds only numbers. The same suffix
                    // filters both tables below.
                    string subfix = " WHERE account_id = " + accountId + " AND type = " + 6;
                    query.CommandText = "SELECT * FROM ENTRY_DATA" + subfix;
                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr != null)
                    {
                        while (dr.Read())
                        {
                            SyncItem entryGuid = new SyncItem();
                            entryGuid.GuidId = dr.GetInt32(dr.GetOrdinal("guid_id"));
                            entryGuid.Guid = dr.GetString(dr.GetOrdinal("guid"));
                            entryGuid.PrivateId = dr.GetString(dr.GetOrdinal("entry_id"));
                            entryGuid.IsDeleted = dr.GetInt32(dr.GetOrdinal("is_deleted")) ==
                                                  1
                                                      ? true
                                                      : false;
                            entryGuid.Type = dr.GetInt32(dr.GetOrdinal("type"));
                            // These reads use the plain getters with no tolerant block, so a live
                            // item lacking a remote id or timestamps throws. That ends the method
                            // with only the items gathered so far, and the deleted_guid part is
                            // skipped.
                            entryGuid.GoogleId = dr.GetString(dr.GetOrdinal("google_id"));
                            entryGuid.EntryTime = dr.GetDateTime(dr.GetOrdinal("entry_updated"));
                            entryGuid.RemoteUpdateTime = dr.GetDateTime(dr.GetOrdinal("google_updated"));
                            items.Add(entryGuid);
                        }
                        dr.Close();
                    }

                    query2.CommandText = "SELECT * FROM deleted_guid" + subfix;
                    SQLiteDataReader dr2 = query2.ExecuteReader();
                    if (dr2 != null)
                    {
                        while (dr2.Read())
                        {
                            SyncItem entryGuid = new SyncItem();
                            // For purged items GuidId carries deleted_guid's own _id, not a
                            // guid_item id, so it cannot be used with Update or the entry_google
                            // insert.
                            entryGuid.GuidId = dr2.GetInt32(dr2.GetOrdinal("_id"));
                            entryGuid.Guid = dr2.GetString(dr2.GetOrdinal("guid"));
                            // Purged items have no local entry, so PrivateId is null and the
                            // timestamps stay at their defaults.
                            entryGuid.PrivateId = null;
                            entryGuid.IsDeleted = true;
                            entryGuid.Type = dr2.GetInt32(dr2.GetOrdinal("type"));
                            entryGuid.GoogleId = dr2.GetString(dr2.GetOrdinal("google_id"));
                            items.Add(entryGuid);
                        }
                        dr2.Close();
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return items;
        }

        /// <summary>
        /// Finds the first not-deleted row with this guid. The fields are filled the same way as in
        /// GetGuidByEntryId, and null means no match or an error.
        /// </summary>
        public static SyncItem GetSyncItemByGuid(string guid)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand query = new SQLiteCommand(current_connection))
                {
                    query.CommandText = "SELECT * FROM ENTRY_DATA WHERE is_deleted = ? AND guid=?";
                    query.Parameters.Add("is_deleted", DbType.Int32).Value = 0;
                    query.Parameters.Add("guid", DbType.String).Value = guid;

                    SQLiteDataReader dr = query.ExecuteReader();
                    if (dr.Read())
                    {
                        SyncItem entryGuid = new SyncItem();
                        entryGuid.Guid = dr.GetString(dr.GetOrdinal("guid"));
                        entryGuid.PrivateId = dr.GetString(dr.GetOrdinal("entry_id"));
                        entryGuid.IsDeleted = dr.GetInt32(dr.GetOrdinal("is_deleted")) ==
                                              1
                                                  ? true
                                                  : false;
                        entryGuid.Type = dr.GetInt32(dr.GetOrdinal("type"));
                        try
                        {
                            entryGuid.GuidId = SQLiteUtil.GetInt32(dr, dr.GetOrdinal("guid_id"));
                            entryGuid.GoogleId = SQLiteUtil.GetString(dr, dr.GetOrdinal("google_id"));
                            entryGuid.EntryTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("entry_updated"));
                            entryGuid.RemoteUpdateTime = SQLiteUtil.GetDateTime(dr, dr.GetOrdinal("google_updated"));
                        }
                        catch { }   // there are some old items models
                        return entryGuid;
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Renames a guid in guid_item only. Rows already in deleted_guid keep the old value.
        /// Returns false when nothing had oldGuid.
        /// </summary>
        public static bool UpdateGuid(string oldGuid, string newGuid)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    // Named parameters are used here, so their binding does not depend on the
                    // order they are added.
                    insert.CommandText = "UPDATE guid_item SET guid = @ng WHERE guid = @og";
                    insert.Parameters.Add("ng", DbType.String).Value = newGuid;
                    insert.Parameters.Add("og", DbType.String).Value = oldGuid;

                    if (insert.ExecuteNonQuery() > 0)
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
        /// Removes every type-6 row from guid_item, flagged or not. The affected-row count is
        /// ignored, so true is returned even when nothing matched, and false only on an exception.
        /// </summary>
        public static bool DeleteAllContactFromDB()
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "DELETE FROM guid_item WHERE type = ?";
                    insert.Parameters.Add("type", DbType.String).Value = 6;
                    insert.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as DeleteAllContactFromDB but for the purged list in deleted_guid. An empty match
        /// also returns true.
        /// </summary>
        public static bool DeleteAllDeletedContactFromDB()
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand insert = new SQLiteCommand(current_connection))
                {
                    insert.CommandText = "DELETE FROM deleted_guid WHERE type = ?";
                    insert.Parameters.Add("type", DbType.String).Value = 6;
                    insert.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                LogUtil.AppendLog(e.Message + "\r\n" + e.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Points every guid_item row carrying this guid at a new local entry id. Returns false
        /// when no row has the guid.
        /// </summary>
        public static bool UpdateEntryIDByGuid(string entryID, string guid)
        {
            try
            {
                if (current_connection.State == ConnectionState.Closed)
                {
                    current_connection.Open();
                }

                using (SQLiteCommand update = new SQLiteCommand(current_connection))
                {
                    update.CommandText = "UPDATE guid_item SET entry_id = ? WHERE guid = ?";
                    update.Parameters.Add("entry_id", DbType.String).Value = entryID;
                    update.Parameters.Add("guid", DbType.String).Value = guid;

                    if (update.ExecuteNonQuery() > 0)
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
    }
}
