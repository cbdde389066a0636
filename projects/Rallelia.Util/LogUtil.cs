/*
 * Buffers log lines in a static StringBuilder and appends them to a file when the buffer passes a
 * size threshold or FlushLog is called. StartLog must run first: while sbLog is null, AppendLog
 * calls FlushLog, which returns false without writing, and the line is dropped. Each flush first
 * deletes the file if it has grown past maxSize, so the log is reset rather than rotated.
 */
using System;
using System.Text;
using System.IO;

namespace Rallelia.Util
{
    /// <summary>
    /// 统一的日志接口，不受任何业务逻辑的影响，我们前端开发也可以使用
    /// </summary>
    public class LogUtil
    {
        /// <summary>
        /// 日志文件最大字节数
        /// </summary>
        const Int64 maxSize = 20 * 1024;

        /// <summary>
        /// 日志缓冲区大小
        /// </summary>
        const Int64 bufSize = 1 * 1024;

        /// <summary>
        /// 字符串构建器
        /// </summary>
        public static StringBuilder sbLog = null;

        /// <summary>
        /// 日志文件路径
        /// </summary>
        public static string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\MB4Outlook\\MB4Outlook.log";

        /// <summary>
        /// Each entry is the bracketed timestamp, a tab, the message and a newline;
        /// logTimeFormatter puts milliseconds after a space following the seconds.
        /// </summary>
        public static string logFormatter = "[{0}]\t{1}\n";

        public static string logTimeFormatter = "yyyy-MM-dd HH:mm:ss fff";

        public static bool IsDebug { get; set; }

        /// <summary>
        /// The path is switched only after the file and its folder have been created; otherwise the
        /// previous path stays in use.
        /// </summary>
        public static bool SetLogFilePath(string pLogFilePath)
        {
            if (FileUtil.CreateDirectoryAndFile(pLogFilePath))
            {
                logFilePath = pLogFilePath;
                return true;
            }
            return false;
        }

        public static void StartLog()
        {
            sbLog = new StringBuilder();
            sbLog.AppendFormat("\n");
        }

        public static void Debug(string logString)
        {
            // Lines are dropped unless IsDebug has been set, since the auto-property starts as
            // false.
            if (IsDebug) 
            {
                AppendLog(logString);
            }
        }

        /// <summary>
        /// 字符串追加日志
        /// </summary>
        /// <param name="logString"></param>
        public static void AppendLog(string logString)
        {
            // The buffer is flushed before appending once its length exceeds bufSize (1024
            // characters), so each write holds a little over 1024 characters and the new line
            // starts the next batch.
            if (sbLog == null || sbLog.Length > bufSize)
            {
                FlushLog();
            }
            if (sbLog != null)
            {
                sbLog.AppendFormat(logFormatter, System.DateTime.Now.ToString(logTimeFormatter), logString);
            }
        }
    
        public static void AppendLog(string format , params object[] args)
        {
            // string.Format throws if the placeholders do not match args, before anything reaches
            // the buffer.
            AppendLog(string.Format(format, args));
        }

        /// <summary>
        /// 刷写Log文件
        /// </summary>
        /// <returns></returns>
        public static bool FlushLog()
        {
            if (sbLog != null && logFilePath != null && FileUtil.CreateDirectoryAndFile(logFilePath))
            {
                try
                {
                    FileInfo logFile = new FileInfo(logFilePath);

                    // The size is checked before appending, so the file can exceed maxSize by up
                    // to one buffer until a later flush deletes it.
                    Int64 fileLenght = logFile.Length;
                    if (fileLenght > maxSize)
                    {
                        logFile.Delete();
                    }

                    // The buffer is cleared only after a successful write; if the write throws,
                    // the buffered text, including this extra newline, stays for the next flush.
                    sbLog.Append("\n");
                    File.AppendAllText(logFilePath, sbLog.ToString());
                    sbLog.Remove(0, sbLog.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Passes the text unchanged to AppendLog.
        /// </summary>
        public static void AppendEncodingLog(String p)
        {
            AppendLog(p);
        }
    }
}
