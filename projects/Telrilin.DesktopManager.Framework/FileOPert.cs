using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Net;
using System.Collections.Specialized;
using System.Globalization;

namespace Telrilin.DesktopManager.Framework
{
     /// <summary>
     /// File and diagnostics helpers: capped local logging plus feedback upload with environment
     /// details.
     /// </summary>
     public  class FileOPert
	{
		 [DllImport("kernel32.dll")]
        public static extern int GetSystemDefaultLCID();
		  /// <summary>
		  /// 20 KB cap; a log over this is deleted before the next line is written, so the file
		  /// never grows far past it.
		  /// </summary>
		  private const long maxSize = 1024 * 20;
		  private enum MachineType
            {
                Native = 0x0000,
                I386 = 0x014c,
                Itanium = 0x0200,
                x64 = 0x8664
            }

        public static string logFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\MB4Outlook\\MB4Outlook.log";

		/// <summary>
		/// Returns false for a null path or any directory or file creation failure; an existing
		/// file is opened and closed without being truncated.
		/// </summary>
		public static bool CreateDirectoryAndFile(string filePath)
		{
			if(filePath == null)
			{
				return false;
			}
			string directoryPath = Path.GetDirectoryName(filePath);
			//如果目录不存在，创建目录
            if (!Directory.Exists(directoryPath))
			{
                try
                {
                    Directory.CreateDirectory(directoryPath);
                }
                catch
                {
                    return false;
                }
			}
            try
            {
                // OpenOrCreate leaves existing content intact and only makes sure the file exists.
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
                FileInfo info = new FileInfo(filePath);
                if (!info.Exists)
                {
                    CreateDirectoryAndFile(filePath);
                    // Refresh is needed because FileInfo caches Exists and Length from before the
                    // file was created.
                    info.Refresh();
                }
                long length = info.Length;
                if (length > maxSize)
                {
                    // Deleting rather than trimming drops the whole old log; AppendAllText below
                    // then recreates the file.
                    info.Delete();
                }
                // Timestamp goes inside the encoded text, so each line decodes to "message;
                // yyyy-MM-dd HH:mm:ss.fff".
                content += "; " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                File.AppendAllText(filePath, Base64Encoder.EncodeBase64(content) + "\n");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends nothing unless an OUTLOOK process is running; every failure, including the upload,
        /// is swallowed.
        /// </summary>
        public static void LogToServer(String email, string subject, string desc)
        {
            desc += ":\r\n " + GetEnvironmentInfo();
            try
            {
                Process[] mailprocessARR = Process.GetProcessesByName("OUTLOOK");
                if ((mailprocessARR == null) || (mailprocessARR.Length <= 0))
                {
                    return;
                }

                WebClient client = new WebClient();//webClient可从网站向本机下载文件，也可从本机上传文件到网站  
                NameValueCollection collection = new NameValueCollection();//NameValueCollection集合类中可以存储多个Name相同的项  
                collection.Add("product_name", "Brinovan");
                collection.Add("subject", subject);
                collection.Add("description", desc);
                collection.Add("email", email);

                // Each log is read on its own so a missing file only empties its section of the
                // combined "log" field.
                String outlookLog = "";
                try
                {
                    outlookLog = File.ReadAllText(logFilePath);
                }
                catch
                {
                    outlookLog = "";
                }

                String mliLog = "";
                try
                {
                    mliLog = File.ReadAllText(Constant.LOG_FILE_NAME);
                }
                catch
                {
                    mliLog = "";
                }

                String moffice = "";
                try
                {
                    moffice = File.ReadAllText(Constant.MOFFICE_LOCAL_LOG_FILE_PATH);
                }
                catch
                {
                    moffice = "";
                }
                collection.Add("log", mliLog + "\r\nMB4Outlook:\r\n" + outlookLog + "\r\nmOffice:\r\n"+ moffice);

                client.UploadValues("https://www.product-feedback.example/feedback.php", "POST", collection);//用指定的方法上传指定的URI的一个文档
            }
            catch
            {
            }
        }

        private static string GetEnvironmentInfo()
        {
            string info = Environment.OSVersion.VersionString;
            string tail = "";
            try
            {
                // Any missing key or value leaves the architecture text empty instead of aborting
                // the report.
                tail = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM").OpenSubKey("CurrentControlSet").OpenSubKey("Control").OpenSubKey("Session Manager").OpenSubKey("Environment").GetValue("PROCESSOR_ARCHITECTURE").ToString();
            }
            catch
            {

            }
            string arch = "unknown";
            try
            {
                // Looks up where OUTLOOK.EXE is installed through App Paths and reads its PE
                // header; if anything fails, arch stays "unknown".
                Microsoft.Win32.RegistryKey outlookPathKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("App Paths").OpenSubKey("OUTLOOK.EXE");
                string officeExe = Path.Combine(outlookPathKey.GetValue("Path").ToString(), "OUTLOOK.EXE");
                MachineType officeType = GetMachineType(officeExe);
                switch (officeType)
                {
                    case MachineType.Native: arch = "native"; break;
                    case MachineType.I386: arch = "x86"; break;
                    case MachineType.Itanium: arch = "itanium"; break;
                    case MachineType.x64: arch = "x64"; break;
                }
            }
            catch { }

            // The final line takes the form "OS:<version>, <cpu arch>; Office: <version>, <exe
            // arch>; ...;LCID:<n>,DisplayName:<region>".
            info = "OS:" + info + ", " + tail + "; Office: " + Constant.OUTLOOK_VERSION + ", " + arch + "; Brinovan:V2.1.1.11; MB4Outlook:" + Constant.MB4OUTLOOKVERSION;
            info += ";LCID:" + GetSystemDefaultLCID() + ",DisplayName:" + RegionInfo.CurrentRegion.DisplayName;
            return info;
        }

		/// <summary>
		/// Reads only the first 4096 bytes, so a PE header offset past that range throws; callers
		/// catch it.
		/// </summary>
		private static MachineType GetMachineType(string fileName)
        {
            const int PE_POINTER_OFFSET = 60;
            const int MACHINE_OFFSET = 4;
            byte[] data = new byte[4096];
            using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                s.Read(data, 0, 4096);
            }
            // dos header is 64 bytes, last element, long (4 bytes) is the address of the PE header
            int PE_HEADER_ADDR = BitConverter.ToInt32(data, PE_POINTER_OFFSET);
            // The machine field is two bytes, four bytes past the header start, just after the
            // signature.
            int machineUint = BitConverter.ToUInt16(data, PE_HEADER_ADDR + MACHINE_OFFSET);
            return (MachineType)machineUint;
        }

	}


	
}
