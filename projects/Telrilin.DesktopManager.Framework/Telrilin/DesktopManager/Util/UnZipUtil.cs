using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Telrilin.DesktopManager.Util
{
    public class UnZipUtil
    {
        /// <summary>
        /// 解压文件
        /// Extracts every entry of ZipedFile into TargetFolder, keeping the folders inside the
        /// archive and overwriting files already there. An entry whose path would leave
        /// TargetFolder is skipped. Returns false when the archive is missing or cannot be read.
        /// </summary>
        /// <param name="ZipedFile">path压缩文件</param>
        /// <param name="TargetFolder">path解压到的文件夹</param>
        /// <param name="Password">密码, null or "" for none</param>
        public static bool UnZip(string ZipedFile, string TargetFolder, string Password)
        {
            if (!File.Exists(ZipedFile))
            {
                return false;
            }
            string root = Path.GetFullPath(TargetFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            Directory.CreateDirectory(root);

            ZipInputStream s = null;
            try
            {
                s = new ZipInputStream(File.OpenRead(ZipedFile));
                if (!String.IsNullOrEmpty(Password))
                {
                    s.Password = Password;
                }
                byte[] buffer = new byte[8192];
                ZipEntry entry;
                while ((entry = s.GetNextEntry()) != null)
                {
                    string name = entry.Name.Replace('\\', '/').TrimStart('/');
                    if (name.Length == 0)
                    {
                        continue;
                    }
                    string path = Path.GetFullPath(Path.Combine(root, name.Replace('/', Path.DirectorySeparatorChar)));
                    if (!path.StartsWith(root))
                    {
                        continue;
                    }
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (FileStream fs = File.Create(path))
                    {
                        int read;
                        while ((read = s.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fs.Write(buffer, 0, read);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return true;
        }
    }
}
