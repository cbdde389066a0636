using System;
using System.ComponentModel;
using System.Drawing;

namespace Telrilin.DesktopManager.Framework.Network
{
    /// <summary>
    /// The link to the phone's command channel, over USB, Wi-Fi or Bluetooth.
    /// </summary>
    public interface INetworkConn
    {
        string DeviceAddress { get; set; }

        void Init();

        String Execute(String commond);

        string PushFile(String localFileFullName, String remoteFileName, String commondStr, BackgroundWorker worker);

        bool PullFile(String remoteFileName, String localFileFullName, BackgroundWorker worker);

        bool GetRemoteFile(String localFileFullName, String command, BackgroundWorker worker);

        Bitmap GetBitmap(String commond);
    }
}
