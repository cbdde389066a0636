using System;
using System.IO;

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A file or folder, on the phone (as its FileService lists it) or on the PC.
    /// </summary>
    public class DMFile
    {
        public DMFile()
        {
        }

        public DMFile(DirectoryInfo directory)
        {
            Name = directory.Name;
            FullName = directory.FullName;
            ModifyTime = directory.LastWriteTime;
        }

        public DMFile(FileInfo file)
        {
            Name = file.Name;
            FullName = file.FullName;
            IsFile = true;
            Size = file.Length;
            ModifyTime = file.LastWriteTime;
        }

        public string Name { get; set; }

        public string FullName { get; set; }

        public bool IsFile { get; set; }

        public long Size { get; set; }

        public DateTime ModifyTime { get; set; }
    }
}
