/*
 * Device file operations plus local file helpers. Device calls build a command with
 * CommondFactory.GenCommond from SERVICE_DMFILE and a method constant, then pass it to DataUtil,
 * which turns the reply into a list of DMFile, an integer or a boolean. Transfers use the
 * NetworkFactory connection and go through a ".tmp" name. A push removes the old remote file,
 * sends the temp file and renames it on the device with UpdateDeviceFile. A pull deletes the local
 * target, receives the temp file and moves it into place. The local helpers list folders, create
 * folders and files, copy files, and format byte counts through FileSize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.ComponentModel;

using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Command;

namespace Telrilin.DesktopManager.Framework.Service
{
    public class FileService
    {
        /// <summary>
        /// Result of GetFormatSize. Size holds the value in the unit that GetFormatSize chose
        /// (bytes, K, M or G), and SizeDisplay holds the same value as text with its unit.
        /// </summary>
        public class FileSize
        {
            private double _size;

            public double Size
            {
                get { return _size; }
                set { _size = value; }
            }
            private String _sizeDisplay;

            public String SizeDisplay
            {
                get { return _sizeDisplay; }
                set { _sizeDisplay = value; }
            }
        }

        /// <summary>
        /// Gets the device files.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static IList<DMFile> GetDeviceFiles(String path)
        {
            String commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_GET_DMFILE_LIST, path);
            return DataUtil.getObjects<DMFile>(commond, typeof(DMFile).ToString());
        }


        public static IList<DMFile> GetDeviceFiles(String path, Int32 iter)
        {
            // iter is sent as an extra command argument after the path.
            string commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_GET_DMFILE_LIST, path, iter);
            return DataUtil.getObjects<DMFile>(commond, typeof(DMFile).ToString());
        }


        /// <summary>
        /// Add the file to device when vNext version protocol
        /// </summary>
        /// <param name="localFileFullName">localFileFullName</param>
        /// <param name="remoteFileName">remoteFileName</param>
        /// <param name="commondStr">commondStr</param>
        /// <param name="worker">backgroundWorker</param>
        /// <returns></returns>
        private static Boolean PushFileToDevice(String localFileFullName, String remoteFileName, String commondStr, BackgroundWorker worker)
        {
            // The removal result of the old file is ignored, because the file may not exist, so a
            // push to a new name proceeds the same way.
            try
            {
                //Delete Old File
                RemoveFile(remoteFileName);

                //Transfer to Temp File
                string remoteTempFileName = remoteFileName + ".tmp";
                // Data goes to remoteFileName plus ".tmp", e.g. "/sdcard/a.txt.tmp", so the target
                // is replaced only after a successful transfer. commondStr is passed through
                // unchanged, and PushFile always gives null.
                string value = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().PushFile(localFileFullName, remoteTempFileName, commondStr, worker);
                // The connection answers with XML that DataUtil.XMLToBool reads as success or
                // failure.
                Boolean result = DataUtil.XMLToBool(value);
                if (!result)
                {
                    // A failed transfer removes the temp file; the result of that removal is not
                    // checked.
                    RemoveFile(remoteTempFileName);
                }
                else
                {
                    // The rename needs only FullName on each DMFile: the temp name as old and the
                    // target as new. The push counts as successful only if this rename succeeds.
                    DMFile oldDMFile = new DMFile();
                    oldDMFile.FullName = remoteTempFileName;
                    DMFile newDMFile = new DMFile();
                    newDMFile.FullName = remoteFileName;
                    result = UpdateDeviceFile(oldDMFile, newDMFile);
                }
                return result;
            }
            catch { }

            // Any exception, whether from removal, transfer or rename, gives false.
            return false;
        }

        private static Boolean PullFileFormDevice(String remoteFileName, String localFileFullName, BackgroundWorker worker)
        {
            try
            {
                // The target is deleted first because FileInfo.MoveTo below throws when the
                // destination already exists. A failed delete is ignored here and surfaces as a
                // failed move.
                if (File.Exists(localFileFullName))
                {
                    File.Delete(localFileFullName);
                }
            }
            catch { }

            string tempLocalFileFullName = localFileFullName + ".tmp";

            // Exceptions from the connection's PullFile are not caught here and reach the caller.
            Boolean result = SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().PullFile(remoteFileName, tempLocalFileFullName, worker);
            if (!result)
            {
                try
                {
                    // On failure, any temp file left behind is deleted, and errors from that are
                    // ignored.
                    if (File.Exists(tempLocalFileFullName))
                    {
                        File.Delete(tempLocalFileFullName);
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    FileInfo fi = new FileInfo(tempLocalFileFullName);
                    // The temp file moves to the target only after a successful transfer, so
                    // localFileFullName never receives a partial file. If the move throws, the
                    // result becomes false.
                    fi.MoveTo(localFileFullName);
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Screens the capture.
        /// </summary>
        /// <param name="localFileFullName">Full name of the local file.</param>
        public static bool CaptureScreen(string localFileFullName, BackgroundWorker worker)
        {
            // The local path and the capture-screen method constant go to the connection's
            // GetRemoteFile along with the worker, and its boolean result is returned as is.
            return SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().GetRemoteFile(localFileFullName, Commond.METHOD_CAPTURE_SCREEN, worker);
        }

        /// <summary>
        /// Delete outcome codes: 0 failed, 1 success, 2 partial success.
        /// </summary>
        public static int RESULT_OF_FILE_DELETE_FAILED = 0;
        public static int RESULT_OF_FILE_DELETE_SUCCESS = 1;
        public static int RESULT_OF_FILE_DELETE_PARTY_SUCCESS = 2;

        /// <summary>
        /// 1.Gets the device files count.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static int GetDeviceFilesCount(String path)
        {
            string commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_FILES_COUNT, path);
            // Like the other device calls here without a try, exceptions from building or
            // executing the command reach the caller.
            return DataUtil.ExecuteToInteger(commond);
        }

        /// <summary>
        /// 2.Gets the device file.
        /// </summary>
        /// <param name="remoteFileName">Name of the remote file.</param>
        /// <param name="localFileFullName">Full name of the local file.</param>
        /// <param name="worker">The background worker.</param>
        /// <returns></returns>
        public static bool GetDeviceFile(String remoteFileName, String localFileFullName, BackgroundWorker worker)
        {
            return PullFile(remoteFileName, localFileFullName, worker);
        }

        /// <summary>
        /// 3. Adds the device files.
        /// </summary>
        /// <param name="localFileFullName">Full name of the local file.</param>
        /// <param name="remoteFileName">Name of the remote file.</param>
        /// <param name="worker">The background worker.</param>
        public static bool AddDeviceFiles(string localFileFullName, string remoteFileName, BackgroundWorker worker)
        {
            return PushFile(localFileFullName, remoteFileName, worker);
        }

        /// <summary>
        /// 4.Creates the device file.
        /// </summary>
        /// <param name="newFile">The new file.</param>
        /// <returns></returns>
        public static bool CreateDeviceFile(DMFile newFile)
        {
            // The whole DMFile object is passed to GenCommond, not just its name.
            String commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_CREATE_DMFILE, newFile);
            return DataUtil.Execute(commond);
        }

        public static bool UpdateDeviceFile(DMFile oldFile, DMFile newFile)
        {
            // Both DMFile objects go into one command. PushFileToDevice uses this to rename its
            // temp file, setting only FullName on each.
            string commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_UPDATE_DMFILE, oldFile, newFile);
            return DataUtil.Execute(commond);
        }

        /// <summary>
        /// Removes the device file.
        /// </summary>
        /// <param name="fileName"></param>
        public static bool RemoveDeviceFile(String fileName)
        {
            // Builds the same command as RemoveFile below.
            string commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_REMOVE_DMFILE, fileName);
            return DataUtil.Execute(commond);
        }


        public static int RemoveDeviceFiles(String[] fileNames)
        {
            // All names are sent in a single command, and the reply is read as an integer.
            String commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_REMOVE_DMFILES, fileNames);
            return DataUtil.ExecuteToInteger(commond);
        }

        public static bool DeviceFileExist(String remoteFileName)
        {
            String commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_FILE_EXIST, remoteFileName);
            // Returns true only when DataUtil reads the device's reply to the existence check as
            // success.
            return DataUtil.Execute(commond);
        }

        public static bool RemoveFile(String remoteFileName)
        {
            // Same command as RemoveDeviceFile; this is the one PushFileToDevice calls.
            String commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_REMOVE_DMFILE, remoteFileName);
            return DataUtil.Execute(commond);
        }

        public static bool AddDeviceFolder(String folder)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_DMFILE, Commond.METHOD_ADD_APP_FOLDER, folder);
                return DataUtil.Execute(commond);
            }
            catch { }
            // Any exception gives false.
            return false;
        }

        public static IList<DMFile> GetLocalFiles(String path)
        {
            IList<DMFile> localFiles = new BindingFiltering.FilteredBindingList<DMFile>();
            // An empty path means the user's Personal folder.
            if (path.Equals(""))
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            DirectoryInfo d = new DirectoryInfo(path);
            // A missing folder yields an empty list, not an error.
            if (!d.Exists)
                return localFiles;

            DirectoryInfo[] directoryInfos = d.GetDirectories();
            DMFile dm = null;
            if (directoryInfos != null)
            {
                // Folders are added before files, each in the order the file system returns them.
                foreach (DirectoryInfo di in directoryInfos)
                {
                    // Entries carrying the System attribute are skipped, for folders and files
                    // alike.
                    if ((di.Attributes & FileAttributes.System) != FileAttributes.System)
                    {
                        dm = new DMFile(di);
                        localFiles.Add(dm);
                    }
                }
            }
            FileInfo[] fis = d.GetFiles();
            if (fis != null)
            {
                foreach (FileInfo f in fis)
                {
                    if ((f.Attributes & FileAttributes.System) != FileAttributes.System)
                    {
                        dm = new DMFile(f);
                        localFiles.Add(dm);
                    }
                }
            }
            return localFiles;
        }

        /// <summary>
        /// Creates the local directory and file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>

        public static bool CreateLocalDirectoryAndFile(string filePath)
        {
            if (filePath == null)
            {
                return false;
            }

            // Missing parent folders are created first, and a failure there gives false.
            string directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                // OpenOrCreate followed by Close creates an empty file if none exists and leaves
                // the content of an existing file untouched.
                File.Open(filePath, FileMode.OpenOrCreate).Close();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool CreateLocalDirectoryAndCopyFile(string destFilePath, string sourceFilePath)
        {
            if (destFilePath == null || sourceFilePath == null)
            {
                return false;
            }

            FileInfo fileInfo = new FileInfo(sourceFilePath);
            // A missing source gives false before any folder is created.
            if (!fileInfo.Exists)
            {
                return false;
            }

            string directory = Path.GetDirectoryName(destFilePath);
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                // Overwrite is true, so an existing destination file is replaced.
                File.Copy(sourceFilePath, destFilePath, true);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the file size and size unit representation.
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static FileSize GetFormatSize(long size)
        {
            FileSize fs = new FileSize();
            // Each unit step divides by 1024 once more, and the first unit whose value falls under
            // 1024 is used.
            double dbSize = 0;
            // Zero and negative sizes both give "0 byte".
            if (size <= 0)
            {
                fs.Size = 0;
                fs.SizeDisplay = "0 byte";
            }
            else if (size < 1024)
            {
                fs.Size = size;
                fs.SizeDisplay = size.ToString() + " byte";
            }
            else if ((dbSize = size / 1024.0) < 1024)
            {
                fs.Size = dbSize;
                fs.SizeDisplay = string.Format("{0:F}", dbSize) + " K";
            }
            else if ((dbSize = size / 1024.0 / 1024) < 1024)
            {
                fs.Size = dbSize;
                fs.SizeDisplay = string.Format("{0:F}", dbSize) + " M";
            }
            else if ((dbSize = size / 1024.0 / 1024 / 1024) < 1024)
            {
                fs.Size = dbSize;
                fs.SizeDisplay = string.Format("{0:F}", dbSize) + " G";
            }
            // Sizes of 1024 G (2^40 bytes) or more match no branch, so the returned FileSize keeps
            // Size 0 and a null SizeDisplay.
            return fs;
        }

        public static Boolean PushFile(string localFileFullName, String remoteFileName, BackgroundWorker worker)
        {
            // Public push entry point; it always sends a null commondStr.
            return PushFileToDevice(localFileFullName, remoteFileName, null, worker);
        }

        public static Boolean PullFile(String remoteFileName, string localFileFullName, BackgroundWorker worker)
        {
            return PullFileFormDevice(remoteFileName, localFileFullName, worker);
        }
    }
}
