/*
 * Two file helpers: one makes sure a file and its parent folder exist, reporting any failure as
 * false instead of throwing, and one reads a file through Crc32 and returns the hash as uppercase
 * hex. LogUtil calls the first before each flush and when the log path changes.
 */
using Telrilin.DesktopManager.Framework.Util;
using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace Rallelia.Util
{
    public class FileUtil
    {
        /// <summary>
        /// 创建文件及其父目录
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Boolean CreateDirectoryAndFile(String filePath)
        {
            if (filePath == null) return false;

            String parentDir = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(parentDir))
            {
                try
                {
                    Directory.CreateDirectory(parentDir);
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                // OpenOrCreate keeps an existing file's contents and creates an empty file
                // otherwise; the handle is closed at once, so only existence is ensured.
                File.Open(filePath, FileMode.OpenOrCreate).Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string HashFile(string fileName)
        {
            Crc32 crc32 = new Crc32();

            StringBuilder sb = new StringBuilder();

            // FileShare.ReadWrite allows the hash to be read while another handle has the file
            // open for writing; each hash byte becomes two uppercase hex digits.
            using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                foreach (Byte b in crc32.ComputeHash(fs)) 
                {
                    sb.Append(b.ToString("x2").ToUpper());
                }
                return sb.ToString();
            }
        }
    }
}
