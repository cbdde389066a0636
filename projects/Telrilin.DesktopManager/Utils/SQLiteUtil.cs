/*
 * Keeps process-wide static SQLite state: a database path, a provider factory, one shared
 * connection and one shared transaction. It adds helpers that read typed column values and run
 * single SQL statements. DbPath must be set first, because every connection string is built as
 * "Data Source=" followed by it. BeginTransaction replaces the shared connection and transaction
 * with a fresh pair, and CommitTransactionAndCloseConnection commits and releases them. The update
 * helpers and the public getConnection each create their own separate connection, so their work is
 * not part of the shared transaction.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;

namespace Telrilin.DesktopManager.Utils
{
    public class SQLiteUtil
    {
        private static String dbPath = null;

        public static String DbPath
        {
            get { return SQLiteUtil.dbPath; }
            set { SQLiteUtil.dbPath = value; }
        }

        //RFC3339 is a profile of ISO8601
        //It possible and valid to have a numeric offset with seconds precision, even though ISO8601 doesn't(?)
        private static string[] datatimeFormats = { "THHmmss", "THHmm", "HH:mm:ss", "HH:mm", "HH:mm:ss.FFFFFFF",
                "yy'-'MM'-'dd",
                "yyyy'-'MM'-'dd",
                "yyyy'-'MM'-'dd HH:mm:ss",
                "yyyy'-'MM'-'dd HH:mm:ss zzzz",
                "yyyy'-'MM'-'dd HH:mm:ss zz",
                "yyyy'-'MM'-'dd HH:mm:ss.FFFFFFF",
                "yyyy'-'MM'-'dd HH:mm:ss",
                "yyyy'-'MM'-'dd HH:mm",
                "yyyy'-'MM'-'dd THH:mm:ss.FFFFFFF",
                "yyyy'-'MM'-'dd THH:mm",
                "yyyy'-'MM'-'dd THH:mm:ss",
                "yyyyMMddHHmmss",
                "yyyyMMddHHmm",  
                "yyyyMMddTHHmmssFFFFFFF", 
                "yyyyMMdd"  
            };

        /// <summary>
        /// These fields are static, so every caller in the process shares the same factory,
        /// connection and transaction; BeginTransaction, CommitTransactionAndCloseConnection and
        /// the private getConnection assign them.
        /// </summary>
        static SQLiteFactory factory = null;
        static DbConnection connection = null;
        static SQLiteTransaction trans = null;

        /// <summary>
        /// Any transaction still open is committed and disposed, and the old connection is closed,
        /// before a new pair is opened. Calling it twice in a row therefore commits the first batch
        /// rather than discarding it. On failure it tries to commit and drop what exists, nulls
        /// both fields even if that cleanup throws, and returns false.
        /// </summary>
        public static bool BeginTransaction()
        {
            try
            {
                if (SQLiteUtil.trans != null)
                {
                    SQLiteUtil.trans.Commit();
                    SQLiteUtil.trans.Dispose();
                }
                if (SQLiteUtil.connection != null)
                {
                    SQLiteUtil.connection.Close();
                    SQLiteUtil.connection.Dispose();
                    connection = null;
                }
                // Passing false forces a newly created connection and a re-fetched factory, so the
                // new transaction never runs on a connection left from an earlier session.
                connection = SQLiteUtil.getConnection(false);
                connection.Open();
                SQLiteUtil.trans = (SQLiteTransaction)connection.BeginTransaction();
                return true;
            }
            catch (Exception)
            {
                try
                {
                    if (SQLiteUtil.trans != null)
                    {
                        SQLiteUtil.trans.Commit();
                        SQLiteUtil.trans = null;
                    }
                    if (SQLiteUtil.connection != null)
                    {
                        SQLiteUtil.connection.Close();
                        SQLiteUtil.connection.Dispose();
                        SQLiteUtil.connection = null;
                    }
                }
                catch (Exception)
                {
                    SQLiteUtil.trans = null;
                    SQLiteUtil.connection = null;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true only when a transaction existed and its commit and the close both
        /// completed. With no transaction it just closes any open connection and returns false. If
        /// anything throws, it closes what it can, nulls both fields and returns false.
        /// </summary>
        public static bool CommitTransactionAndCloseConnection()
        {
            try
            {
                if (SQLiteUtil.trans != null)
                {
                    SQLiteUtil.trans.Commit();
                    SQLiteUtil.trans.Dispose();
                    SQLiteUtil.connection.Close();
                    SQLiteUtil.connection.Dispose();
                    SQLiteUtil.trans = null;
                    SQLiteUtil.connection = null;
                    return true;
                }
                else
                {
                    if (SQLiteUtil.connection != null)
                    {
                        SQLiteUtil.connection.Close();
                        SQLiteUtil.connection.Dispose();
                        SQLiteUtil.connection = null;
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                if (SQLiteUtil.connection != null)
                {
                    try
                    {
                        SQLiteUtil.connection.Close();
                        SQLiteUtil.connection.Dispose();
                        SQLiteUtil.connection = null;
                    }
                    catch (Exception) { }
                }
                SQLiteUtil.trans = null;
                SQLiteUtil.connection = null;
                return false;
            }
        }

        public static DbProviderFactory getDbProviderFactory()
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SQLite");
            return factory;
        }

        /// <summary>
        /// Creates a new, unopened connection on every call and leaves the shared connection
        /// untouched; the caller must open and dispose it.
        /// </summary>
        public static DbConnection getConnection()
        {
            SQLiteFactory factory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");
            DbConnection con = factory.CreateConnection();
            con.ConnectionString = "Data Source=" + SQLiteUtil.dbPath;
            return con;
        }

        /// <summary>
        /// With useCached false, the shared connection is closed and discarded and the factory is
        /// looked up again. With true, an existing connection is returned as is, and one is created
        /// only when none exists. The connection is never opened here.
        /// </summary>
        private static DbConnection getConnection(Boolean useCached)
        {
            if (!useCached && SQLiteUtil.connection != null)
            {
                SQLiteUtil.connection.Close();
                SQLiteUtil.connection.Dispose();
                SQLiteUtil.connection = null;
            }
            if (!useCached)
            {
                SQLiteUtil.factory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");
            }
            if (SQLiteUtil.factory == null)
            {
                SQLiteUtil.factory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");
            }

            if (SQLiteUtil.connection == null)
            {
                SQLiteUtil.connection = factory.CreateConnection();
                SQLiteUtil.connection.ConnectionString = "Data Source=" + SQLiteUtil.dbPath;
            }
            return SQLiteUtil.connection;
        }

        public static DbConnection getConnectionWithPath(String path)
        {
            if (path == null)
            {
                return null;
            }
            // The provider row is built by hand so that GetFactory(DataRow) loads SQLiteFactory
            // from the assembly-qualified name in the row. The given path is used instead of
            // DbPath, and a null path returns null rather than a connection.
            System.Data.DataTable table = DbProviderFactories.GetFactoryClasses();
            DataRow row = table.NewRow();
            row["Name"] = "SQLite Data Provider";
            row["Description"] = ".Net Framework Data Provider for SQLite"; ;
            row["InvariantName"] = "System.Data.SQLite";
            row["AssemblyQualifiedName"] = "System.Data.SQLite.SQLiteFactory, System.Data.SQLite";
            SQLiteFactory factory = (SQLiteFactory)DbProviderFactories.GetFactory(row);
            DbConnection con = factory.CreateConnection();
            con.ConnectionString = "Data Source=" + path;
            return con;
        }

        /// <summary>
        /// Opens conn if it is closed and asks SQLite for the rowid of the last insert on that same
        /// connection, so it must receive the connection that did the insert. The scalar is boxed
        /// as a long and must be unboxed to long before narrowing to int; for example, 42L becomes
        /// 42. A null result gives 0.
        /// </summary>
        public static int getLastInsertRowid(SQLiteConnection conn)
        {
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            using (SQLiteCommand command = new SQLiteCommand(conn))
            {
                command.CommandText = "SELECT last_insert_rowid()";
                object re = command.ExecuteScalar();
                if (re != null)
                {
                    return (int)(long)re;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// A NULL column and text that matches none of datatimeFormats both give DateTime.MinValue.
        /// ParseExact accepts the text only when it matches one format in full, using invariant
        /// culture.
        /// </summary>
        public static DateTime getDateTime(SQLiteDataReader dataReader, int columnIndex)
        {
            if (dataReader.IsDBNull(columnIndex))
            {
                return DateTime.MinValue;
            }
            else
            {
                string s = dataReader.GetString(columnIndex);
                DateTime dt;
                try
                {
                    dt = DateTime.ParseExact(s, SQLiteUtil.datatimeFormats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
                }
                catch (Exception)
                {
                    
                    dt =  DateTime.MinValue;
                }
                return dt;
            }
        }

        /// <summary>
        /// Differs from getDateTime only for NULL, which gives null here. Text that fails to parse
        /// still gives DateTime.MinValue, not null.
        /// </summary>
        public static DateTime? getDateTime4Nullable(SQLiteDataReader dataReader, int columnIndex)
        {
            if (dataReader.IsDBNull(columnIndex))
            {
                return null;
            }
            else
            {
                string s = dataReader.GetString(columnIndex);
                DateTime dt;
                try
                {
                    dt = DateTime.ParseExact(s, SQLiteUtil.datatimeFormats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
                }
                catch (Exception)
                {
                    dt = DateTime.MinValue;
                }
                return dt;
            }
        }

        /// <summary>
        /// The offset is written as hours and minutes without a colon, e.g. UTC+2 gives "2024-01-05
        /// 13:04:09 +0200". Offsets with minutes such as +05:30 give "+0530".
        /// </summary>
        public static String toDbTimeString(DateTime dateTime)
        {
            // The "zzz" specifier always ends in a colon and two minute digits, so removing the
            // single character three from the end drops exactly that colon.
            string s = dateTime.ToString("yyyy-MM-dd HH:mm:ss zzz", CultureInfo.InvariantCulture);
            return s.Remove(s.Length - 3, 1);
        }

        /// <summary>
        /// Returns defaultValue for NULL; otherwise it uses GetString, which expects the column to
        /// hold text.
        /// </summary>
        public static String getString(SQLiteDataReader dataReader, int columnIndex, String defaultValue)
        {
            if (dataReader.IsDBNull(columnIndex))
            {
                return defaultValue;
            }
            else
            {
                return dataReader.GetString(columnIndex);
            }
        }

        /// <summary>
        /// Opens its own connection for this one statement and disposes it afterwards, so the
        /// statement is outside the shared transaction. It returns ExecuteNonQuery's count of
        /// affected rows, and open or execution errors propagate to the caller.
        /// </summary>
        public static int excuteUpdate(String sql)
        {
            int re = -1;
            using (SQLiteConnection conn = (SQLiteConnection)(SQLiteUtil.getConnection()))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    command.CommandText = sql;
                    re = command.ExecuteNonQuery();
                }
            }
            return re;
        }

        /// <summary>
        /// Uses the same connection handling as excuteUpdate. The text may hold several
        /// semicolon-separated statements, which ExecuteNonQuery runs in turn, and any non-negative
        /// result counts as success.
        /// </summary>
        public static bool excuteBatchUpdate(string sql)
        {
            bool re = false;
            using (SQLiteConnection conn = (SQLiteConnection)(SQLiteUtil.getConnection()))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    command.CommandText = sql;
                    re = command.ExecuteNonQuery() >= 0;
                }
            }
            return re;
        }
    }
}
