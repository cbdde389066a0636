/*
 * Wraps System.Data.SQLite access for the database file named by DbPath. Outside a transaction
 * each statement opens its own connection and disposes it afterwards; BeginTransaction instead
 * stores one open connection and transaction in static fields, and GetConnection hands that
 * connection to ExcuteUpdate and ExcuteBatchUpdate until CommitTransactionAndCloseConnection or
 * RollbackTransactionAndCloseConnection releases both. Reader helpers map NULL columns to defaults
 * and parse TEXT timestamps against a list of patterns. All state is static and shared by every
 * caller in the process, so there is at most one transaction at a time.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Globalization;


namespace Rallelia.Util
{
    #region SQLite 上下文

    public class SQLiteUtil
    {
        #region varibles
        // db path
        private static string dbPath = null;

        /// <summary>
        /// Alternatives tried by ParseExact in GetDateTime and GetDateTime4Nullable; a stored
        /// string must match one whole pattern, and the time-only patterns take the current date.
        /// </summary>
        private static string[] datatimeFormats = new string[]{
            @"THHmmss", @"THHmm",
            @"HH:mm:ss",
            @"HH:mm",
            @"HH:mm:ss.FFFFFFF"
            ,@"yy'-'MM'-'dd"
            ,@"yyyy'-'MM'-'dd"
            ,@"yyyy'-'MM'-'dd HH:mm:ss"
            ,@"yyyy'-'MM'-'dd HH:mm:ss zzzz"
            ,@"yyyy'-'MM'-'dd HH:mm:ss zz"
            ,@"yyyy'-'MM'-'dd HH:mm:ss.FFFFFFF"
            ,@"yyyy'-'MM'-'dd HH:mm:ss"
            ,@"yyyy'-'MM'-'dd HH:mm"
            ,@"yyyy'-'MM'-'dd THH:mm:ss.FFFFFFF"
            ,@"yyyy'-'MM'-'dd THH:mm"
            ,@"yyyy'-'MM'-'dd THH:mm:ss"
            ,@"yyyyMMddHHmmss"
            ,@"yyyyMMddHHmm"
            ,@"yyyyMMddTHHmmssFFFFFFF"
            ,@"yyyyMMdd"};

        //db instance
        private static SQLiteFactory factory = null;
        /// <summary>
        /// Set together with trans by BeginTransaction and cleared by the commit and rollback
        /// methods; GetConnection returns it only while trans is set and it is open.
        /// </summary>
        private static DbConnection connection = null;
        private static SQLiteTransaction trans = null;

        #region  db Property
        /// <summary>
        /// 数据库的存储路径
        /// </summary>
        public static string DbPath
        {
            get { return dbPath; }
            set { dbPath = value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// 开始事务
        /// </summary>
        /// <returns></returns>
        public static bool BeginTransaction()
        {
            try
            {
                // A transaction left from an earlier call is committed, not rolled back, before
                // the new one starts, and its connection is closed.
                if (trans != null)
                {
                    trans.Commit();
                    trans.Dispose();
                }
                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
                // GetConnection(false) returns a new, unopened connection to dbPath, so it is
                // opened here before the transaction begins.
                connection = GetConnection(false);
                connection.Open();
                trans = (SQLiteTransaction)(connection.BeginTransaction());
                return true;
            }
            catch (Exception e)
            {
                // On failure both fields are cleared even if closing throws, so a later call
                // starts with no shared transaction; the message is logged and false returned.
                try
                {
                    if (trans != null)
                    {
                        trans.Commit();
                        trans = null;
                    }
                    if (connection != null)
                    {
                        connection.Close();
                        connection.Dispose();
                        connection = null;
                    }
                }
                catch (Exception)
                {
                    trans = null;
                    connection = null;
                }
                LogUtil.AppendLog(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 提交事务,关闭连接
        /// </summary>
        /// <returns></returns>
        public static bool CommitTransactionAndCloseConnection()
        {
            try
            {
                // Returns true only when a transaction was committed; without one the connection
                // is still closed and false is returned.
                if (trans != null)
                {
                    trans.Commit();
                    trans.Dispose();
                    connection.Close();
                    connection.Dispose();
                    trans = null;
                    connection = null;
                    return true;
                }
                else
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection.Dispose();
                        connection = null;
                    }
                    return false;

                }
            }

            catch (Exception e)
            {
                // Any failure is logged and both fields are reset to null, leaving no shared
                // connection for GetConnection to return.
                if (connection != null)
                {
                    try
                    {
                        connection.Close();
                        connection.Dispose();
                        connection = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                trans = null;
                connection = null;
                LogUtil.AppendLog(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 回滚事务,关闭连接
        /// </summary>
        /// <returns></returns>
        public static bool RollbackTransactionAndCloseConnection()
        {
            try
            {
                if (trans != null)
                {
                    // Mirrors the commit path with Rollback, with the same return values and the
                    // same cleanup on failure.
                    trans.Rollback();
                    trans.Dispose();
                    connection.Close();
                    connection.Dispose();
                    trans = null;
                    connection = null;
                    return true;
                }
                else
                {
                    if (connection != null)
                    {
                        connection.Close();
                        connection.Dispose();
                        connection = null;
                    }
                    return false;

                }
            }

            catch (Exception e)
            {
                if (connection != null)
                {
                    try
                    {
                        connection.Close();
                        connection.Dispose();
                        connection = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                trans = null;
                connection = null;
                LogUtil.AppendLog(e.Message);
                return false;
            }
        }

        /// <summary>
        /// get db provider factory
        /// </summary>
        /// <returns></returns>
        public static DbProviderFactory getDbProviderFactory()
        {
            try
            {
                // GetFactory throws when no provider is registered under the invariant name
                // System.Data.SQLite, and the catch falls back to SQLiteFactory.Instance.
                return DbProviderFactories.GetFactory("System.Data.SQLite");
            }
            catch
            {
                return SQLiteFactory.Instance;
            }
        }

        /// <summary>
        /// 获取数据库连接
        /// </summary>
        public static DbConnection GetConnection()
        {
            // Inside a transaction the shared open connection is returned so statements join it;
            // otherwise a new connection to dbPath is opened and the caller must dispose it, as
            // the update methods do by comparing against the field.
            if (trans != null && SQLiteUtil.connection != null && SQLiteUtil.connection.State == ConnectionState.Open)
            {
                return SQLiteUtil.connection;
            }
            // 获取SQLite的provider factory
            try
            {
                factory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");
            }
            catch
            {
                factory = SQLiteFactory.Instance;
            }
            // 创建sql连接
            DbConnection connection = factory.CreateConnection();
            // 设置数据库
            connection.ConnectionString = "Data Source=" + dbPath;
            // 打开数据库
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Helper for BeginTransaction: with useCached false it disposes any stored connection and
        /// fetches the factory again; it returns the stored connection, creating an unopened one
        /// when there is none.
        /// </summary>
        private static DbConnection GetConnection(bool useCached)
        {
            if (!useCached && connection != null)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
            // 获取SQLite的provider factory
            try
            {
                if (!useCached)
                {
                    factory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");
                }

                if (factory == null)
                {
                    factory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");
                }

            }
            catch
            {
                factory = SQLiteFactory.Instance;
            }

            // 创建sql连接
            if (connection == null)
            {
                connection = factory.CreateConnection();
                // 设置数据库
                connection.ConnectionString = "Data Source=" + dbPath;
            }

            return connection;
        }

        /// <summary>
        /// Creates an unopened connection to any file without touching the shared fields; the
        /// caller opens and disposes it. A null path gives null.
        /// </summary>
        public static DbConnection GetConnectionWithPath(String path)
        {
            if (path == null)
            {
                return null;
            }

            SQLiteFactory localFactory = null;
            // 获取SQLite的provider factory
            try
            {
                localFactory = (SQLiteFactory)DbProviderFactories.GetFactory("System.Data.SQLite");

            }
            catch
            {
                localFactory = SQLiteFactory.Instance;
            }

            // 创建sql连接            
            DbConnection conn = localFactory.CreateConnection();
            // 设置数据库
            conn.ConnectionString = "Data Source=" + path;

            return conn;
        }

        /// <summary>
        /// 使用SQLiteConnection 获取最近插入数据的Rowid,super important
        /// 一定要使用 using (SQLiteCommand x = new SQLiteCommand(conn)),因为执行完sql要优先释放资源
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static int GetLastInsertRowid(SQLiteConnection conn)
        {
            // A closed connection is opened here and left open afterwards.
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }

            using (SQLiteCommand command = new SQLiteCommand(conn))
            {
                command.CommandText = "SELECT last_insert_rowid()";
                Object o = command.ExecuteScalar();
                if (o != null)
                {
                    // last_insert_rowid is kept per connection, so this must run on the connection
                    // that did the INSERT; the 64-bit id is cast down to int.
                    return (int)((Int64)o);
                }
                return 0;
            }
        }

        /// <summary>
        /// 获取parameter中的TEXT值，将其解析成时间的形式
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(SQLiteDataReader dataReader, int columnIndex)
        {
            // NULL and text matching none of datatimeFormats both give DateTime.MinValue. Patterns
            // that include an offset yield a value converted to local time.
            if (dataReader.IsDBNull(columnIndex))
            {
                return DateTime.MinValue;
            }
            DateTime datetime;
            string timeString = dataReader.GetString(columnIndex);
            try
            {
                datetime = DateTime.ParseExact(timeString,
                    datatimeFormats,
                    DateTimeFormatInfo.InvariantInfo,
                    DateTimeStyles.None);
            }
            catch (Exception)
            {
                datetime = DateTime.MinValue;
            }
            return datetime;
        }

        /// <summary>
        /// 获取parameter中的TEXT值，将其解析成时间的形式
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public static DateTime? GetDateTime4Nullable(SQLiteDataReader dataReader, int columnIndex)
        {
            // Unlike GetDateTime, NULL gives null here, while text that fails to parse still gives
            // DateTime.MinValue.
            if (dataReader.IsDBNull(columnIndex))
            {
                return null;
            }
            DateTime datetime;
            string timeString = dataReader.GetString(columnIndex);
            try
            {
                datetime = DateTime.ParseExact(timeString,
                    datatimeFormats,
                    DateTimeFormatInfo.InvariantInfo,
                    DateTimeStyles.None);
            }
            catch (Exception)
            {
                datetime = DateTime.MinValue;
            }
            return datetime;
        }

        /// <summary>
        /// 将时间转换成数据库中存储的iso格式
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static String ToDbTimeString(DateTime dateTime)
        {
            // The offset is written as hours and minutes without a colon, e.g. +08:00 gives
            // "2015-01-26 03:37:44 +0800" and +05:30 gives "+0530".
            string s = dateTime.ToString("yyyy-MM-dd HH:mm:ss zzz", CultureInfo.InvariantCulture);
            // Index Length-3 is the colon inside the trailing "+hh:mm" written by zzz, so Remove
            // drops exactly that one character.
            return s.Remove(s.Length - 3, 1);
        }

        /// <summary>
        /// 获取service层的string， 如果数据库中的文件是空的话返回默认值
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="columnIndex"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string GetString(SQLiteDataReader dataReader, int columnIndex, string defaultValue)
        {
            // NULL gives defaultValue; any other value is read with the reader's GetString.
            if (dataReader.IsDBNull(columnIndex))
            {
                return defaultValue;
            }
            return dataReader.GetString(columnIndex);
        }

        /// <summary>
        /// 获取service层的Int32， 如果数据库中的文件是空的话返回默认值
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="columnIndex"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetInt32(SQLiteDataReader dataReader, int columnIndex, int defaultValue)
        {
            // NULL gives defaultValue; any other value is read with the reader's GetInt32.
            if (dataReader.IsDBNull(columnIndex))
            {
                return defaultValue;
            }
            return dataReader.GetInt32(columnIndex);
        }

        /// <summary>
        /// GetString with null for an empty column, GetInt32 with 0.
        /// </summary>
        public static string GetString(SQLiteDataReader dataReader, int columnIndex)
        {
            return GetString(dataReader, columnIndex, null);
        }

        public static int GetInt32(SQLiteDataReader dataReader, int columnIndex)
        {
            return GetInt32(dataReader, columnIndex, 0);
        }

        /// <summary>
        /// 
        /// 执行更新数据库操作
        /// INSERT, DELETE, UPDATE.
        /// please use try catch to catch possible exception
        /// 
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExcuteUpdate(string sql)
        {
            //连接数据库
            int result = -1;

            // Inside a transaction this reuses the shared connection; otherwise the opened
            // connection is closed here.
            SQLiteConnection connection = (SQLiteConnection)GetConnection();
            try
            {
                // Returns the count that ExecuteNonQuery reports; an exception propagates to the
                // caller after the finally block has run.
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = sql;

                    //执行SQL
                    result = command.ExecuteNonQuery();

                }
            }
            finally
            {
                // A connection equal to the shared field belongs to the open transaction and stays
                // open for its commit or rollback; any other was opened by GetConnection for this
                // call and is disposed here.
                if (connection != SQLiteUtil.connection)
                {
                    connection.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// 
        /// 执行数据库批量更新操作
        /// INSERT, DELETE, UPDATE.
        /// please use try catch to catch possible exception
        /// 
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static bool ExcuteBatchUpdate(string sql)
        {
            //连接数据库
            bool result = false;

            // Same connection handling as ExcuteUpdate; the whole sql text runs in one
            // ExecuteNonQuery call, and any non-negative count is reported as true.
            SQLiteConnection connection = (SQLiteConnection)GetConnection();
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = sql;

                    //执行SQL
                    result = command.ExecuteNonQuery() >= 0 ? true : false;

                }
            }
            finally
            {
                if (connection != SQLiteUtil.connection)
                {
                    connection.Dispose();
                }
            }
            return result;

        }


    }
    #endregion

}
