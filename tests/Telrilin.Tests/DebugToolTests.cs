using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Telrilin.Tests
{
    public class DebugToolTests
    {
        [Fact]
        public void ResetTurnsTheAddinOnAndWritesTheBatchWithTheOutlookPath()
        {
            // .ci/run points HOME and MONO_REGISTRY_PATH at the test run's own folders.
            const string outlookFolder = @"C:\Program Files\Microsoft Office\Office14\";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\Addins\ZenvoNo"))
            {
                key.SetValue("LoadBehavior", 2);
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE"))
            {
                key.SetValue("Path", outlookFolder);
            }

            Assembly.Load("DebugTool").GetType("DebugTool.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            Assert.Equal(3, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Outlook\Addins\ZenvoNo").GetValue("LoadBehavior"));
            string batch = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MB4Outlook\debug.bat");
            Assert.Contains("set VSTO_SUPPRESSDISPLAYALERTS=0", batch);
            Assert.Contains("\"" + Path.Combine(outlookFolder, "OUTLOOK.EXE") + "\"", batch);
        }

        [Fact]
        public void ResetStillWritesTheBatchWithoutOutlooksAppPath()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE", false);

            Assembly.Load("DebugTool").GetType("DebugTool.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            string batch = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\MB4Outlook\debug.bat");
            Assert.Contains("\"OUTLOOK.EXE\"", batch);
        }
    }
}
