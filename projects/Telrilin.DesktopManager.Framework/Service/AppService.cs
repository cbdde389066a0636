/*
 * Static app-management calls for the connected device. Most methods build a command string with
 * CommondFactory.GenCommond from SERVICE_APP and one method constant, then pass it to a DataUtil
 * helper that turns the reply into a string, integer, boolean or list. Installs and uninstalls go
 * instead through the current device held by SingletonProvider<Common>, and icons go through the
 * NetworkFactory connection. The class keeps no state of its own. Most methods catch every
 * exception and return null, false or 0, while the two count methods and GotoGMarket let
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Framework.Service
{
    public class AppService
    {
        public static String GetAppVersion()
        {
            try
            {
                // No argument is sent with this method.
                String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_APP_VERSION, null);
                return DataUtil.ExecuteToString(commond);
            }
            catch { }
            // Reached only when building or executing the command threw.
            return null;
        }

        public static Boolean Install(String appPath, BackgroundWorker worker)
        {
            try
            {
                // The worker is handed on unchanged, so progress reporting for a single install is
                // left to the device's InstallApp.
                return SingletonProvider<Common>.Instance.CurrentDevice.InstallApp(appPath, worker);
            }
            catch { }

            return false;
        }

        public static Boolean Install(System.IO.FileInfo[] files, BackgroundWorker worker)
        {
            // A null array installs nothing and returns true.
            if (files != null)
            {
                Int32 i = 0;
                foreach (System.IO.FileInfo apk in files)
                {
                    // Each file is installed with a null worker, so only the per-file count below
                    // is reported. The method stops at the first failure: files already installed
                    // stay installed, and later ones are not tried.
                    if (!Install(apk.FullName, null))
                        return false;

                    i += 1;
                    // Reports the number of files done, not a percentage; three files give 1, 2
                    // and 3.
                    worker.ReportProgress(i);
                }
            }
            return true;
        }

        public static Boolean Uninstall(App app)
        {
            try
            {
                // Removal is by package name alone.
                return SingletonProvider<Common>.Instance.CurrentDevice.UninstallApp(app.PackageName);
            }
            catch
            {
                return false;
            }
        }

        public static IList<App> GetApps()
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_APPLICTION_LIST, null);
                // Any exception yields null rather than an empty list, which keeps a failed query
                // apart from a device with no apps.
                return DataUtil.getObjects<App>(commond, typeof(App).ToString());
            }
            catch { return null; }
        }

        public static IList<App> GetNonSystemApps()
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_NONSYSTEM_APPLICTION_LIST, null);
                return DataUtil.getObjects<App>(commond, typeof(App).ToString());
            }
            catch { return null; }
        }

        public static Int32 getAppVersion(String packageName)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_APPLICTION_VERSIONCODE, packageName);
                return DataUtil.ExecuteToInteger(commond);
            }
            catch { }
            // 0 on any exception.
            return 0;
        }

        public static Int32 GetAppsCount()
        {
            // There is no catch here, so exceptions from building or executing the command reach
            // the caller.
            String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_APPLICTION_COUNT, null);
            return DataUtil.ExecuteToInteger(commond);
        }

        public static Int32 GetNonSystemAppsCount()
        {
            String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_NON_APPLICTION_COUNT, null);
            return DataUtil.ExecuteToInteger(commond);
        }

        public static Bitmap GetAppIcon(String packageName)
        {
            try
            {
                String commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GET_APPLICTION_ICON, packageName);
                // The icon is fetched straight from the network connection, not through DataUtil.
                return SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().GetBitmap(commond);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Pulls each app's APK into the app library folder and returns the apps copied, their
        /// SourceDir now the PC copy.
        /// </summary>
        public static IList<App> BackupApps(IList<App> backupApps, BackgroundWorker worker)
        {
            IList<App> backedUp = new List<App>();
            string folder = Telrilin.DesktopManager.Framework.XML.ReadXml.GetDefaultAppPath();
            foreach (App app in backupApps)
            {
                // The local name is the text after the last '/' of the device path, e.g.
                // "/data/app/foo.apk" becomes "foo.apk" in the library folder. With no '/',
                // LastIndexOf gives -1 and the whole path is kept.
                string localFile = System.IO.Path.Combine(folder, app.SourceDir.Substring(app.SourceDir.LastIndexOf("/") + 1));
                try
                {
                    // All pulls report to the same worker.
                    if (FileService.PullFile(app.SourceDir, localFile, worker))
                    {
                        // The App object passed in is changed in place. Apps whose pull failed or
                        // threw keep their device path and are not returned.
                        app.SourceDir = localFile;
                        backedUp.Add(app);
                    }
                }
                catch { }
            }
            return backedUp;
        }

        public static bool GotoGMarket(string pckName)
        {
            string commond = CommondFactory.GenCommond(Commond.SERVICE_APP, Commond.METHOD_GOTO_GM, pckName);
            // There is no catch here, so exceptions reach the caller.
            return DataUtil.Execute(commond);
        }
    }
}
