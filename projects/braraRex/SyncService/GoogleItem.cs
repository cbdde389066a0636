/*
 * Keeps one row in google_item that ties a local item id and type to a Google account id and a
 * remote identifier string. DoSave inserts the row while the id is zero or less and otherwise
 * updates it by id. After an insert it stores the new row id, so a later call updates that same
 * row instead of adding another.
 */
using System;
using System.Data.SQLite;
using Rallelia.Util;

namespace SyncService
{
    public class GoogleItem
    {
        #region Field
        /// <summary>
        /// Zero means not yet saved; DoSave fills it from the last inserted row id.
        /// </summary>
        private int id = 0;
        private int item_id;
        private int google_account_id;
        private string gc_id;
        private int type = 0;
        #endregion

        #region Properites
        public int GoogleItemId
        {
            get { return id; }
            set { id = value; }
        }

        public int ItemId
        {
            get { return item_id; }
            set { item_id = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public int GoogleAccountId
        {
            get { return google_account_id; }
            set { google_account_id = value; }
        }

        public string GcId
        {
            get { return gc_id; }
            set { gc_id = value; }
        }
        #endregion

        #region Save
        /// <summary>
        /// save the data to database.
        /// </summary>
        /// <returns></returns>
        public bool DoSave()
        {
            bool success = false;
            SQLiteConnection connection = null;
            try
            {
                connection = (SQLiteConnection)SQLiteUtil.GetConnection();

                using (SQLiteCommand cmd = new SQLiteCommand(connection))
                {
                    if (id > 0)
                    {
                        //update data.
                        cmd.CommandText = "UPDATE google_item SET type=?, item_id=?, google_account_id=?, gc_id=? WHERE google_item_id =? ";
                    }
                    else
                    {
                        //insert data.
                        cmd.CommandText = "INSERT INTO google_item(type, item_id, google_account_id, gc_id) VALUES(?,?,?,?) ";
                    }

                    // Parameters are added in the same order as the ? markers of both statements.
                    // google_item_id comes last because only the UPDATE has a fifth marker.
                    cmd.Parameters.Add("type", System.Data.DbType.Int32).Value = type;
                    cmd.Parameters.Add("item_id", System.Data.DbType.Int32).Value = item_id;
                    cmd.Parameters.Add("google_account_id", System.Data.DbType.Int32).Value = google_account_id;
                    cmd.Parameters.Add("gc_id", System.Data.DbType.String).Value = gc_id;
                    if (id > 0)
                    {
                        cmd.Parameters.Add("google_item_id", System.Data.DbType.Int32).Value = id;
                    }

                    // An update whose id matches no row affects zero rows and returns false;
                    // exceptions are logged and also give false.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        success = true;
                        if (id <= 0)
                        {
                            id = SQLiteUtil.GetLastInsertRowid(connection);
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
        #endregion
    }
}
