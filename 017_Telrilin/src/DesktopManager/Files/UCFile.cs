using System.Windows.Forms;

namespace Telrilin.DesktopManager.Files
{
    /// <summary>
    /// The Files page: the phone's storage.
    /// </summary>
    public class UCFile : UserControl
    {
        public void LoadDeviceFiles()
        {
        }
    }
}
