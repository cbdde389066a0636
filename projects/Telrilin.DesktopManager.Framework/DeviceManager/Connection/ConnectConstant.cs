using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Telrilin.DesktopManager.Framework.DeviceManager.Connection
{
    /// <summary>
    /// Helpers shared by the connection dialogs.
    /// </summary>
    public class ConnectConstant
    {
        private const int SW_SHOWNORMAL = 1;

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Brings the main window of a running process (such as a driver setup just started) to
        /// the front, restored if it was minimized. Where user32 is missing (Mono) or the process
        /// has no window yet, nothing happens.
        /// </summary>
        public static void HandleRunningInstance(Process instance)
        {
            try
            {
                if (instance == null || instance.HasExited)
                {
                    return;
                }
                IntPtr handle = instance.MainWindowHandle;
                if (handle == IntPtr.Zero)
                {
                    return;
                }
                ShowWindowAsync(handle, SW_SHOWNORMAL);
                SetForegroundWindow(handle);
            }
            catch
            {
            }
        }
    }
}
