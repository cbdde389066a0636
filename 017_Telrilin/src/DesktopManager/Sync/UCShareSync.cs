using System.Windows.Forms;

namespace Telrilin.DesktopManager.Sync
{
    /// <summary>
    /// The braraRex tab: the Outlook sync's state and its cancel.
    /// </summary>
    public class UCShareSync : UserControl
    {
        /// <summary>
        /// True while an Outlook sync runs, whichever side started it.
        /// </summary>
        public static bool isSync = false;

        public void CancelSync()
        {
        }

        public void DoActivation()
        {
        }
    }
}
