/*
 * Appends timestamped messages to a log file as one Base64 line each, creating missing folders and
 * the file first and starting the file over once it exceeds 40960 bytes.
 */
using System;
using System.IO;
using Telrilin.DesktopManager.Framework;

namespace Innovation.WelveVo
{
    public class FileOP
    {
        public static bool CreateDirectoryAndFile(string filePath)
        {
            if (filePath is null)
            {
                return false;
            }

            try
            {
                var directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                File.Open(filePath, FileMode.OpenOrCreate).Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Append(string filePath, string content)
        {
            try
            {
                var fileInfo = new FileInfo(filePath);
                if (fileInfo.Exists == false)
                {
                    CreateDirectoryAndFile(filePath);
                    // Refresh is needed because FileInfo cached Exists and Length before the file
                    // was made; without it Length would throw.
                    fileInfo.Refresh();
                }
                var length = fileInfo.Length;
                if (length > 40960)
                {
                    // Deleting here makes AppendAllText below start a fresh file holding just this
                    // line.
                    fileInfo.Delete();
                }
                // The timestamp is joined without a separator, and encoding the whole line keeps
                // newlines inside content from splitting an entry.
                content = content + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                File.AppendAllText(filePath, Base64Encoder.EncodeBase64(content) + "\n");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
