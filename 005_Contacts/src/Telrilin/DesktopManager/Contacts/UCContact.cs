using System.Collections.Generic;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Contacts
{
    /// <summary>
    /// The Contacts page: the phone's contacts.
    /// </summary>
    public class UCContact : UserControl
    {
        public delegate void OpenSendMessage(List<Contact> contacts);

        public event OpenSendMessage OpenSendMessageWindow;

        private float version;

        public void SetVersion(float version)
        {
            this.version = version;
        }

        public void ReLoad(bool isRefresh)
        {
        }

        public void filter(string text)
        {
        }
    }
}
