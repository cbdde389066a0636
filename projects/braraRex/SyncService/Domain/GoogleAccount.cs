/*
 * Reads and adds rows in the google_account table, pairing each id with its account name.
 * GetCurrentAccount takes the first row returned, and AddAccount inserts a name and builds the
 * object from the new rowid. Both return null instead of throwing when nothing is found or the
 * database call fails.
 */
using System;

namespace SyncService.Domain
{
    public class GoogleAccount
    {
        private int googleAccountId;
        public int GoogleAccountId
        {
            get { return googleAccountId; }
            set { googleAccountId = value; }
        }
        private string googleAccountName;
        public string GoogleAccountName
        {
            get { return googleAccountName; }
            set { googleAccountName = value; }
        }

        public GoogleAccount(int id, string name)
        {
            this.googleAccountId = id;
            this.googleAccountName = name;
        }

        /// <summary>
        /// The query has no WHERE or ORDER BY, so with several accounts stored the result is
        /// whichever row SQLite returns first, and an empty table gives null. The account_name
        /// column is read with GetString, so it is expected to be non-null.
        /// </summary>
        public static GoogleAccount GetCurrentAccount()
        {
            GoogleAccount googleAccount = null;
            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT * FROM google_account";
                    System.Data.SQLite.SQLiteDataReader dataReader = cmd.ExecuteReader();
                    if (dataReader != null)
                    {
                        if (dataReader.Read())
                        {
                            int google_account_id = dataReader.GetInt32(dataReader.GetOrdinal("google_account_id"));
                            string account_name = dataReader.GetString(dataReader.GetOrdinal("account_name"));
                            googleAccount = new GoogleAccount(google_account_id, account_name);
                        }
                        dataReader.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return googleAccount;
        }

        /// <summary>
        /// The email is stored as the account name without any check, and the id comes from the
        /// last inserted rowid on the connection that ran the insert. Returns null if the insert
        /// affected no rows or threw.
        /// </summary>
        public static GoogleAccount AddAccount(string email)
        {
            GoogleAccount googleAccount = null;
            System.Data.SQLite.SQLiteConnection conn = null;
            try
            {
                conn = (System.Data.SQLite.SQLiteConnection)Rallelia.Util.SQLiteUtil.GetConnection();

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    cmd.CommandText = "INSERT INTO google_account(account_name) values(?)";
                    cmd.Parameters.Add("account_name", System.Data.DbType.String).Value = email;
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        int google_account_id = Rallelia.Util.SQLiteUtil.GetLastInsertRowid(conn);
                        googleAccount = new GoogleAccount(google_account_id, email);
                    }
                }

            }
            catch (Exception ex)
            {
                Rallelia.Util.LogUtil.AppendLog(ex.Message + "\r\n" + ex.StackTrace);
            }
            return googleAccount;
        }
    }
}
