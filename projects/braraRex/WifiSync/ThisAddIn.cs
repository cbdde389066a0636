using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace braraRex.WifiSync
{
    /// <summary>
    /// The MB4Outlook add-in: on Outlook's startup it starts the Wi-Fi sync server with Outlook's
    /// application, and stops it on shutdown.
    /// </summary>
    [StartupObject(0)]
    public sealed class ThisAddIn : Microsoft.Office.Tools.AddIn, IStartup
    {
        private IRuntimeServiceProvider RuntimeCallback;

        internal Microsoft.Office.Interop.Outlook.Application Application;

        private WifiSyncService syncService;

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            syncService = new WifiSyncService(Application);
            syncService.StartService();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            syncService.StopService();
        }

        public ThisAddIn(IRuntimeServiceProvider RuntimeCallback)
            : base((IHostItemProvider)RuntimeCallback.GetService(typeof(IHostItemProvider)),
                   RuntimeCallback, "AddIn", null, "ThisAddIn")
        {
            this.RuntimeCallback = RuntimeCallback;
        }

        public void Initialize()
        {
            object hostObject = null;
            ((IHostItemProvider)RuntimeCallback.GetService(typeof(IHostItemProvider))).GetHostObject("Microsoft.Office.Interop.Outlook.Application", "Application", out hostObject);
            Application = (Microsoft.Office.Interop.Outlook.Application)hostObject;
        }

        public void FinishInitialization()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
            OnStartup();
        }

        public void InitializeDataBindings()
        {
        }
    }
}
