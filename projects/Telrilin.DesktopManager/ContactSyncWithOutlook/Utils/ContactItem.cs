/*
 * Wraps one RDOClient to count, read, save, create and delete contact items in a named folder.
 * Most calls pass straight through to the client. Delete also clears the matching sync records
 * through SyncManager, and the read methods report their outcome through the ref status argument.
 */
using System.Collections.Generic;
using Innovation.WelveVo;
using Innovation.WelveVo.Client;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.ContactSyncWithOutlook.Utils
{
    public class ContactItem
    {
        private RDOClient client;

        public ContactItem()
        {
            client = new RDOClient();
        }

        public int GetContactCount(string folderName, ref int status)
        {
            return client.GetContactCount(folderName, ref status);
        }

        public RDOContactItem GetContact(string folderName, int index, ref int status)
        {
            return client.GetContactItem(folderName, ref status, index);
        }

        public List<RDOContactItem> GetContactItems(string folderName, ref int status)
        {
            return client.Query(folderName, ref status);
        }

        public bool Save(RDOContactItem item)
        {
            return client.Save(item);
        }

        public string Create(RDOContactItem item)
        {
            return client.Create(item);
        }

        /// <summary>
        /// Returns true only when the client delete does not throw and both SyncManager deletes,
        /// first by EntryID and then by syncId, return true. Any exception gives false.
        /// </summary>
        public bool Delete(RDOContactItem item, string deviceId, int syncId)
        {
            bool status = false;
            try
            {
                client.Delete(item.EntryID);
                if (SyncManager.Delete(item.EntryID))
                {
                    status = SyncManager.Delete(syncId);
                }
            }
            catch { }
            return status;
        }	

        public void Close()
        {
            client.Close();
        }
    }
}
