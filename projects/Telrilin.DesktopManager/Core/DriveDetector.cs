using System;
using System.Collections.Generic;
using System.Threading;
using Telrilin.DesktopManager.Framework.DeviceManager;

namespace Telrilin.DesktopManager.Core
{
    public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);

    /// <summary>
    /// Tells that a phone came or went on the USB connection.
    /// </summary>
    public class DriveDetectorEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Watches the phones plugged in over USB. A background thread asks adb for its device list
    /// every POLL_INTERVAL milliseconds; each serial that appears raises DeviceArrived, each one
    /// that goes raises DeviceRemoved. The phones already there when watching starts raise nothing.
    /// The events are raised on the thread that created the detector (through its
    /// SynchronizationContext, so create it on the UI thread, e.g. in a form's Load); with no
    /// context they are raised on the watching thread.
    /// </summary>
    public class DriveDetector
    {
        private const int POLL_INTERVAL = 2000;

        public event DriveDetectorEventHandler DeviceArrived;
        public event DriveDetectorEventHandler DeviceRemoved;

        private readonly SynchronizationContext context;

        public DriveDetector()
        {
            context = SynchronizationContext.Current;
            Thread watcher = new Thread(Watch);
            watcher.IsBackground = true;
            watcher.Name = "DriveDetector";
            watcher.Start();
        }

        private void Watch()
        {
            ICollection<string> known = null;
            while (true)
            {
                ICollection<string> serials;
                try
                {
                    // The plain adb listing (retried for a couple of seconds while empty, which
                    // also rides out an adb restart); unlike GetAllDevices it leaves the
                    // connection type and the current connection alone.
                    serials = DeviceUtil.GetAllUSBDevices().Keys;
                }
                catch
                {
                    serials = new List<string>();
                }
                if (known != null)
                {
                    foreach (string serial in serials)
                    {
                        if (!known.Contains(serial))
                        {
                            Raise(DeviceArrived);
                        }
                    }
                    foreach (string serial in known)
                    {
                        if (!serials.Contains(serial))
                        {
                            Raise(DeviceRemoved);
                        }
                    }
                }
                known = serials;
                Thread.Sleep(POLL_INTERVAL);
            }
        }

        private void Raise(DriveDetectorEventHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            if (context == null)
            {
                handler(this, new DriveDetectorEventArgs());
            }
            else
            {
                context.Post(delegate { handler(this, new DriveDetectorEventArgs()); }, null);
            }
        }
    }
}
