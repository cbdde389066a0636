using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Setting;

namespace CalleDor.User
{
	public class ActivatedUser
	{
		// 登录名、登录密码、微博账号、密码、邮箱账号、密码、WIFI密码、照片列表是否DCIM、删除照片与文件夹、双向同步照片、自动同步照片、分享文件夹、音乐自动同步、删除音乐与播放列表、双向同步音乐、是否进行激活时的验证
		private const string SETTINGS_FILE = "settings";
		private const int TWITTER_USERNAME = 0;
		private const int TWITTER_PASSWORD = 1;
		private const int GMAIL_USERNAME = 3;
		private const int GMAIL_PASSWORD = 4;
		private const int WIFI_PASSWORD = 5;
		private const int PHOTO_LIST_IS_DCIM = 6;
		private const int PHOTO_DELET_LIB = 7;
		private const int PHOTO_SYNC_DOUBLE = 8;
		private const int PHOTO_AUTO_SYNC = 9;
		private const int MUSIC_SYNC_PLAYLIST = 10;
		private const int MUSIC_DELET_LIB = 11;
		private const int MUSIC_SYNC_DOUBLE = 12;
		private const int MUSIC_AUTO_SYNC = 13;
		//app
		private const int APP_FROM_DEVICE = 14;
		private const int APP_TO_DEVICE = 15;
		private const int APP_AUTO_SYNC = 16;
		//bluetooth
		private const int BLUETOOTH_PIN = 17;
		//video
		private const int VIDEO_FROM_DEVICE = 18;
		private const int VIDEO_TO_DEVICE = 19;
		//contact
		private const int CONTACT_AUTO_SYNC = 20;
		//sms
		private const int SMS_AUTO_BACKUP = 21;

		private const int BACKUP_PATH = 22;
		private const int AUTO_SCAN_MUSIC = 23;
		private const int AUTO_SCAN_MUSIC_PATH = 24;

		private const int IS_CHECK_SECURITYCODE = 25;
		private const int ACCOUNT_EMAIL = 26;
		private const int ACCOUNT_PWD = 27;
		private const int ACTIVATE_TIME = 28;
		private const int NEXT_ACTIVATE_TIME = 29;
		private const int ACTIVATE_SUCCESS_CODE = 30;
		private const int ACTIVATE_ITERS = 31;
		private const int ACTIVATE_MODULE = 32;
		private const int ACTIVATE_TRIAL = 33;
		private const int IPADDRESS_HISTORY = 34;
		private const int IS_ACTIVATE_MODULE = 35;
		private const int IS_AUTO_WITH_OUTLOOK = 36;
		private const int SETTINGS_COUNT = 37;

		private static readonly string fileSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Mobisynapse\settings");
		private static List<string> settings = null;

		public ActivatedUser()
		{
			LoadSettings();
			if (settings[0] == null) settings[0] = "";
			if (settings[1] == null) settings[1] = "";
			
			if(settings[BLUETOOTH_PIN]==null) settings[BLUETOOTH_PIN]="";

			if (settings[3] == null)
				settings[3] = "";
			if (settings[4] == null)
				settings[4] = "";
			if (settings[5] == null)
				settings[5] = "";
			if (settings[6] == null)
				settings[6] = "";
			if (settings[7] == null)
				settings[7] = "";
			if (settings[8] == null)
				settings[8] = "";
			if (settings[9] == null)
				settings[9] = "";
			if (settings[MUSIC_DELET_LIB] == null)
				settings[MUSIC_DELET_LIB] = "";
			if (settings[MUSIC_SYNC_DOUBLE] == null)
				settings[MUSIC_SYNC_DOUBLE] = "";
			if (settings[MUSIC_AUTO_SYNC] == null)
				settings[MUSIC_AUTO_SYNC] = "";
			if (settings[MUSIC_SYNC_PLAYLIST] == null)
				settings[MUSIC_SYNC_PLAYLIST] = "";

			if (settings[APP_FROM_DEVICE] == null)
				settings[APP_FROM_DEVICE] = "";
			if (settings[APP_TO_DEVICE] == null)
				settings[APP_TO_DEVICE] = "";
			if (settings[APP_AUTO_SYNC] == null)
				settings[APP_AUTO_SYNC] = "";

			if (settings[VIDEO_FROM_DEVICE] == null)
				settings[VIDEO_FROM_DEVICE] = "";
			if (settings[VIDEO_TO_DEVICE] == null)
				settings[VIDEO_TO_DEVICE] = "";

			if(settings[CONTACT_AUTO_SYNC] == null)
				settings[CONTACT_AUTO_SYNC] = "";

			if (settings[SMS_AUTO_BACKUP] == null)
				settings[SMS_AUTO_BACKUP] = "";

			if (settings[BACKUP_PATH] == null)
				settings[BACKUP_PATH] = "";

			if (settings[AUTO_SCAN_MUSIC] == null)
				settings[AUTO_SCAN_MUSIC] = "";

			if (settings[AUTO_SCAN_MUSIC_PATH] == null)
				settings[AUTO_SCAN_MUSIC_PATH] = "";

			if (settings[IS_CHECK_SECURITYCODE] == null)
				settings[IS_CHECK_SECURITYCODE] = "";
			if (settings[ACCOUNT_EMAIL] == null)
				settings[ACCOUNT_EMAIL] = "";
			if (settings[ACCOUNT_PWD] == null)
				settings[ACCOUNT_PWD] = "";
			if (settings[ACTIVATE_TIME] == null)
				settings[ACTIVATE_TIME] = "";
			if (settings[NEXT_ACTIVATE_TIME] == null)
				settings[NEXT_ACTIVATE_TIME] = "";
			if (settings[ACTIVATE_SUCCESS_CODE] == null)
				settings[ACTIVATE_SUCCESS_CODE] = "";
			if (settings[ACTIVATE_ITERS] == null)
				settings[ACTIVATE_ITERS] = "0";
			if (settings[ACTIVATE_MODULE] == null)
				settings[ACTIVATE_MODULE] = "";
			if (settings[ACTIVATE_TRIAL] == null)
				settings[ACTIVATE_TRIAL] = "";
			if (settings[IPADDRESS_HISTORY] == null)
				settings[IPADDRESS_HISTORY] = "";
			if (settings[IS_ACTIVATE_MODULE] == null)
				settings[IS_ACTIVATE_MODULE] = "";
		}

		private void LoadSettings()
		{
			FileInfo fileInfo = new FileInfo(fileSettings);

			if (!fileInfo.Exists && !fileInfo.Directory.Exists)
				fileInfo.Directory.Create();

			using (FileStream stream = new FileStream(fileSettings, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
			{
                if (fileInfo.Exists && fileInfo.Length > 2)
                {
                    StreamReader reader = new StreamReader(stream);
                    int type = 0;
                    string source = null;
                    if (reader.BaseStream.ReadByte() == 0xff)
                    {
                        type = reader.BaseStream.ReadByte();
                        source = reader.ReadToEnd();
                    }
                    reader.Close();

                    if (!String.IsNullOrEmpty(source))
                    {
                        string[] array = ArrayEncoder.GetDecodingArray(source, type);
                        if (array != null)
                            settings = new List<string>(array);
                    }

                }

				if (settings == null)
					settings = new List<string>(SETTINGS_COUNT);

				for (int i = settings.Count; i < SETTINGS_COUNT; i++)
					settings.Add(null);
			}
		}

		public bool IsDifferentVersion
		{
			get 
			{
				if (String.IsNullOrEmpty(settings[IS_ACTIVATE_MODULE]))
					return false;
				return Convert.ToBoolean(settings[IS_ACTIVATE_MODULE]);
			}
		}

		public string CustomerEmail
		{
			get
			{
				return settings[ACCOUNT_EMAIL]??"";
			}
		}

		public string CustomerPwd
		{
			get
			{
				return settings[ACCOUNT_PWD]??"";
			}
		}

		public bool IsCheckSecurityCode
		{
			get
			{
				if (String.IsNullOrEmpty(settings[IS_CHECK_SECURITYCODE]))
				{
					if (String.IsNullOrEmpty(WifiPassword))
						return false;
					return true;
				}
				return Convert.ToBoolean(settings[IS_CHECK_SECURITYCODE]);
			}
		}

		public string WifiPassword
		{
			get { return settings[WIFI_PASSWORD]; }
		}


		public string ActivitedSuccessCode
		{
			get { return Convert.ToString(settings[ACTIVATE_SUCCESS_CODE]??""); }
		}

		public DateTime NextActivateTime
		{
			get { return DateTimeUtil.DateFromUTCString(settings[NEXT_ACTIVATE_TIME]); }
		}

		public DateTime ActivateTime
		{
			get { return DateTimeUtil.DateFromUTCString(settings[ACTIVATE_TIME]); }
		}

		public string ActivatedModules
		{
			get { return settings[ACTIVATE_MODULE]; }
		}

		#region +Public Static Methods

		public static string GetMD5(string value)
		{
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] valueBytes = Encoding.ASCII.GetBytes(value);
			valueBytes = md5.ComputeHash(valueBytes);
			string md5Result = "";
			for (int i = 0; i < valueBytes.Length; i++)
			{
				md5Result += valueBytes[i].ToString("x2").ToLower();
			}
			return md5Result;
		}

		#endregion
	}
}
