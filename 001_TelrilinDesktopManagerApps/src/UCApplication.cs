using System.Windows.Forms;

namespace Telrilin.DesktopManager.Apps
{
    /// <summary>
    /// The Apps page: the phone's applications.
    /// </summary>
    public class UCApplication : UserControl
    {
        public void ReLoad(bool isRefresh)
        {
        }

        public void filter(string text)
        {
        }
    }
}
