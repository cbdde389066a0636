/*
 * Builds zip archives with SharpZipLib from either a directory tree or a single file, with an
 * optional password. Zip checks whether the path is a directory or a file and sends it to the
 * matching helper. The directory path opens one ZipOutputStream at level 6 and hands it to a
 * recursive helper. That helper writes a folder entry, then each file's bytes with a precomputed
 * CRC and size, then recurses into each subfolder, passing down the relative path built so far.
 * The single-file path reads the whole file into memory and writes one entry named after the file.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ICSharpCode.SharpZipLib.Checksums;

namespace Telrilin.DesktopManager
{
    public class ZipUtil
    {
        #region 压缩文件夹

        /// <summary>
        /// Entry names are built relative to the zipped folder. The root call passes "" so the
        /// folder itself becomes the top-level entry. Zipping C:\a that holds b\x.txt yields "a/",
        /// then the recursion gets parent "a" and yields "a/b/" and "a/b/x.txt".
        /// </summary>
        static bool ZipFileDictory(string FolderToZip, ZipOutputStream s, string ParentFolderName)
        {
            bool res = true;
            string[] folders, filenames;
            ZipEntry entry = null;
            FileStream fs = null;
            Crc32 crc = new Crc32();

            try
            {
                //创建当前文件夹   
                //去掉根目录
                entry = new ZipEntry(Path.Combine(ParentFolderName, Path.GetFileName(FolderToZip) + "/").Replace(Path.DirectorySeparatorChar, '/'));   //加上 “/” 才会当成是文件夹创建   
                s.PutNextEntry(entry);
                s.Flush();

                //先压缩文件，再递归压缩文件夹   
                filenames = Directory.GetFiles(FolderToZip);
                foreach (string file in filenames)
                {

                    //打开压缩文件   
                    fs = File.OpenRead(file);

                    // Each file is held in memory whole, so the buffer is as large as the file.
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    //去掉根目录
                    entry = new ZipEntry(Path.Combine(ParentFolderName, Path.GetFileName(FolderToZip) + "/" + Path.GetFileName(file)).Replace(Path.DirectorySeparatorChar, '/'));
                    entry.DateTime = DateTime.Now;
                    entry.Size = fs.Length;

                    fs.Close();

                    // The CRC is reset per file and, with Size, set on the entry before
                    // PutNextEntry so the entry header carries both values.
                    crc.Reset();
                    crc.Update(buffer);

                    entry.Crc = crc.Value;
                    s.PutNextEntry(entry);

                    s.Write(buffer, 0, buffer.Length);
                }
            }
            catch
            {
                // A failure while writing files only marks the result false. Execution still falls
                // through to the subfolder recursion below.
                res = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                if (entry != null)
                {
                    entry = null;
                }
                GC.Collect();
                GC.Collect(1);
            }

            // This call sits outside the try block, so an exception from listing subfolders
            // propagates to the caller instead of returning false.
            folders = Directory.GetDirectories(FolderToZip);

            // The first subfolder that fails returns false at once, and the remaining subfolders
            // are not added.
            foreach (string folder in folders)
                if (!ZipFileDictory(folder, s, Path.Combine(ParentFolderName, Path.GetFileName(FolderToZip))))
                    return false;

            return res;
        }

        #endregion

        #region 压缩文件夹API

        /// <summary>
        /// Returns false without creating anything when the folder is absent. Otherwise the target
        /// file is created, or overwritten by File.Create, before any entries are written.
        /// </summary>
        static bool ZipFileDictory(string FolderToZip, string ZipedFile, string Password)
        {
            bool res;

            if (!Directory.Exists(FolderToZip))
                return false;

            ZipOutputStream s = new ZipOutputStream(File.Create(ZipedFile));
            // Compression level on SharpZipLib's 0–9 scale.
            s.SetLevel(6);
            s.Password = Password;
            res = ZipFileDictory(FolderToZip, s, "");

            // Finish writes the zip central directory after all entries, so it must run before
            // Close even when res is false.
            s.Finish();
            s.Close();

            return res;
        }

        #endregion

        #region 压缩单个文件

        /// <summary>
        /// Unlike the folder path, a missing source throws FileNotFoundException rather than
        /// returning false. Zip only calls this after File.Exists succeeds.
        /// </summary>
        private static bool ZipFile(string FileToZip, string ZipedFile, string Password)
        {
            bool result = true;
            if (!File.Exists(FileToZip))
                throw new FileNotFoundException("指定要压缩的文件: " + FileToZip + " 不存在!");

            FileStream ZipFile = null;
            ZipOutputStream ZipStream = null;
            ZipEntry ZipEntry = null;
            try
            {
                // The source is read fully and closed first, so the same variable can then hold
                // the output file stream.
                ZipFile = File.OpenRead(FileToZip);
                byte[] buffer = new byte[ZipFile.Length];
                ZipFile.Read(buffer, 0, buffer.Length);
                ZipFile.Close();

                ZipFile = File.Create(ZipedFile);
                ZipStream = new ZipOutputStream(ZipFile);
                ZipStream.Password = Password;
                ZipEntry = new ZipEntry(Path.GetFileName(FileToZip));
                ZipStream.PutNextEntry(ZipEntry);
                ZipStream.SetLevel(6);

                ZipStream.Write(buffer, 0, buffer.Length);
            }
            catch
            {
                result = false;
            }
            finally
            {
                if (ZipEntry != null)
                {
                    ZipEntry = null;
                }
                if (ZipStream != null)
                {
                    // Runs even after an exception, so a partly written archive is still finished
                    // and closed.
                    ZipStream.Finish();
                    ZipStream.Close();
                }
                if (ZipFile != null)
                {
                    ZipFile.Close();
                    ZipFile = null;
                }
                GC.Collect();
                GC.Collect(1);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// 压缩文件夹或文件
        /// </summary>
        /// <param name="FileToZip">path需压缩文件或文件夹＋文件名</param>
        /// <param name="ZipedFile">path压缩后文件及文件名</param>
        /// <param name="Password">密码</param>
        public static bool Zip(string FileToZip, string ZipedFile, string Password)
        {
            // The directory check comes first. A path that is neither a directory nor a file
            // returns false.
            if (Directory.Exists(FileToZip))
            {
                return ZipFileDictory(FileToZip, ZipedFile, Password);
            }
            else if (File.Exists(FileToZip))
            {
                return ZipFile(FileToZip, ZipedFile, Password);
            }

            return false;
        }

    }
}
