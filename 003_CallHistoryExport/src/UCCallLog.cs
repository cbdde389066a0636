using System.Collections.Generic;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.CallHistory
{
    /// <summary>
    /// The Call history page: the phone's call log.
    /// </summary>
    public class UCCallLog : UserControl
    {
        public delegate void OpenSendMessage(List<Contact> contacts);

        public event OpenSendMessage OpenSendMessageWindow;

        public void ReLoad(bool isRefresh)
        {
        }

        public void filter(string text)
        {
        }
    }
}
