using System;
using System.Windows.Forms;

namespace DebugTool
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			ResetOutlookRegister();
		}

		/// <summary>
		/// Method to reset the Outlook registry when Outlook fails to start.
		/// First reset the current state of debug switch and then try to start Outlook.
		/// </summary>
		private static void ResetOutlookRegister()
		{
			System.Diagnostics.Process[] m_arrProcess = null;

			try
			{
				m_arrProcess = System.Diagnostics.Process.GetProcessesByName("OUTLOOK");
				if (m_arrProcess != null && m_arrProcess.Length > 0)
				{
					MessageBox.Show("Please save your work first, it will restart Outlook.", "ZenvoNo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Processes are listed again because Outlook instances may start or exit while
					// the warning is open. Killing one that has already exited throws, and the
					// catch below then ends the whole reset.
					m_arrProcess = System.Diagnostics.Process.GetProcessesByName("OUTLOOK");
					for (int i = 0; i < m_arrProcess.Length; i++)
					{
						m_arrProcess[i].Kill();
					}
				}
			}
			catch
			{
				// Any failure in listing or killing Outlook stops here, before the registry or the
				// batch file is touched.
				return;
			}

			//reset debug mode
			LoadAddinBehavior();
			string strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\MB4Outlook";
			if (!System.IO.Directory.Exists(strFolder))
			{
				try
				{
					System.IO.Directory.CreateDirectory(strFolder);
				}
				catch { }
			}

			string strFilePath = strFolder + @"\debug.bat";
			System.Security.Permissions.FileIOPermission filePermission = new System.Security.Permissions.FileIOPermission(
				System.Security.Permissions.FileIOPermissionAccess.AllAccess, strFilePath);

			// Ask if file access permission is granted
			if (System.Security.SecurityManager.IsGranted(filePermission))
			{
				// FileMode.Create replaces any debug.bat left from an earlier run.
				using (System.IO.FileStream fs = new System.IO.FileStream(strFilePath, System.IO.FileMode.Create))
				{
					using (System.IO.TextWriter fw = new System.IO.StreamWriter(fs))
					{
						// The variable is set inside the batch, so only the Outlook started from
						// it sees error alerts turned on.
						fw.WriteLine(@"set VSTO_SUPPRESSDISPLAYALERTS=0");

						Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE");
						object pathValue = reg != null ? reg.GetValue("Path") : null;

						string strPath = pathValue != null ? System.IO.Path.Combine(pathValue.ToString(), "OUTLOOK.EXE") : "OUTLOOK.EXE";

						// The path is quoted because it may contain spaces.
						fw.WriteLine("\"" + strPath + "\"");
						fw.Close();
					}
				}
			}
			else
				return;

			try
			{
				System.Diagnostics.ProcessStartInfo proc = new System.Diagnostics.ProcessStartInfo(strFilePath);
				proc.UseShellExecute = false;
				proc.CreateNoWindow = true;
				System.Diagnostics.Process.Start(proc);
			}
			catch {  }
		}

		/// <summary>
		/// Method to set the LoadBehavior/startup value so our addin can be started automatically.
		/// </summary>
		/// <returns>-1 if error, 0 if no change, 1 if changed to loadbehavior = 3</returns>
		private static int LoadAddinBehavior()
		{
			try
			{
				Microsoft.Win32.RegistryKey AddinKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software")
					.OpenSubKey("Microsoft")
					.OpenSubKey("Office")
					.OpenSubKey("Outlook")
					.OpenSubKey("Addins");

				Microsoft.Win32.RegistryKey OutlookAddinKey = AddinKey.OpenSubKey("ZenvoNo", true);

				// A missing LoadBehavior value makes ToString throw, so the method returns -1. A
				// DWord 3 reads back as the string "3", so an unchanged value returns 0.
				if (!OutlookAddinKey.GetValue("LoadBehavior").ToString().Equals("3"))
				{
					// The string "3" is stored with DWord kind, so it is written as the number 3.
					OutlookAddinKey.SetValue("LoadBehavior", "3", Microsoft.Win32.RegistryValueKind.DWord);
					return 1;
				}
				else 
					return 0;
			}
			catch (Exception)
			{// ignore
			}

			return -1;
		}

	}
}
