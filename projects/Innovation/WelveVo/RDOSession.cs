/*
 * Wraps the Outlook default Contacts folder to create, update, delete and find contacts by
 * EntryID. Query fills contactItems with the contacts of that folder and its direct subfolders.
 * After that, lookups search this cache first, Create adds newly saved contacts to it and Delete
 * removes deleted ones. Before any Query the cache stays null and every lookup walks the folders.
 * Contact fields are copied and saved by the RDOContactItem passed in, through its ToContactItem
 * and Save methods.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace Innovation.WelveVo
{
    public class RDOSession
    {
        /// <summary>
        /// Every folder access goes through this object's Session, so it must be a live Outlook
        /// application.
        /// </summary>
        public _Application applicationObject;
        /// <summary>
        /// Null until Query runs; code that adds or removes entries checks for null, so the cache
        /// is optional.
        /// </summary>
        public List<_ContactItem> contactItems = null;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="applicationObject"></param>
        public RDOSession(_Application applicationObject)
        {
            this.applicationObject = applicationObject;
        }

        /// <summary>
        /// Save item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Save(RDOContactItem item)
        {
            bool result = false;
            // Handles both a known EntryID (update) and a new item (create); the returned id is
            // discarded.
            CreateAndSave(item, ref result);
            return result;
        }

        /// <summary>
        /// Create item
        /// </summary>
        /// <param name="item"></param>
        /// <returns>返回新建项的EntryId，否则返回字符串"false"</returns>
        public string Create(RDOContactItem item)
        {
            bool result = false;
            string EntryId = CreateAndSave(item, ref result);
            // Only the create path fills the id, so an item that already has an EntryID also
            // yields "false" here, whatever the update's outcome; an empty id after a create gives
            // "false" too.
            if (string.IsNullOrEmpty(EntryId))
                EntryId = "false";
            return EntryId;
        }

        private string CreateAndSave(RDOContactItem item, ref bool result)
        {
            // Stays empty unless a new contact is created and converted; it is read even when Save
            // returned false.
            string EntryId = "";
            _ContactItem outlookItem;
            try
            {
                if (!string.IsNullOrEmpty(item.EntryID)) //if EntryID not null ,use it
                {
                    // If the id matches no contact, nothing is saved and result stays false.
                    outlookItem = GetContactItemFromEntryId(item.EntryID);
                    if (outlookItem != null)
                    {
                        result = item.Save(outlookItem);
                    }
                }
                else
                {
                    outlookItem = CreateContactItem(); //else create
                    // A null from ToContactItem skips saving and caching.
                    outlookItem = item.ToContactItem(outlookItem);
                    if (outlookItem != null)
                    {
                        result = item.Save(outlookItem);
                        EntryId = outlookItem.EntryID;
                        // Only successfully saved new items enter the cache, and only once Query
                        // has created it.
                        if (result && contactItems != null)
                            contactItems.Add(outlookItem);
                    }
                }
            }
            catch { }
            // Any exception is swallowed; result keeps whatever value it had, false unless Save
            // already returned.
            return EntryId;
        }

        /// <summary>
        /// 删除item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Delete(RDOContactItem item)
        {
            bool result = false;
            _ContactItem outlookItem;
            // An empty EntryID returns false without searching.
            if (!string.IsNullOrEmpty(item.EntryID))
            {
                outlookItem = GetContactItemFromEntryId(item.EntryID);
                if (outlookItem != null)
                {
                    // As in Delete(string), the deleted item is also removed from
                    // contactItems.
                    outlookItem.Delete();
                    if (contactItems != null)
                        contactItems.Remove(outlookItem);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 删除item - use EntryID
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        public bool Delete(string entryID)
        {
            bool result = false;
            _ContactItem outlookItem;
            if (!string.IsNullOrEmpty(entryID))
            {
                outlookItem = GetContactItemFromEntryId(entryID);
                if (outlookItem != null)
                {
                    // Neither Delete overload catches exceptions, so an error from Outlook here
                    // reaches the caller.
                    outlookItem.Delete();
                    if (contactItems != null)
                        contactItems.Remove(outlookItem);
                    result = true;
                }
            }
            return result;
        }

        public _ContactItem CreateContactItem()
        {
            // Adds an unsaved item of message class IPM.Contact to the default Contacts folder; it
            // gets its EntryID only after being saved.
            return (_ContactItem)applicationObject.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.Add("IPM.Contact");
        }

        /// <summary>
        /// 查询outlook指向的设备可联系人
        /// </summary>
        /// <returns></returns>
        public int Query()
        {
            // Reusing and clearing the same list drops old results while keeping any outside
            // reference to it current.
            if (contactItems == null)
                contactItems = new List<_ContactItem>();
            else
                contactItems.Clear();

            try
            {
                MAPIFolder mapiFolder = applicationObject.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                _ContactItem contact;
                // Non-contact items such as distribution lists are skipped; any other error
                // surfaces as an ApplicationException with only the message kept.
                foreach (object contactItem in mapiFolder.Items)
                {
                    contact = contactItem as _ContactItem;
                    if (contact != null)
                        contactItems.Add(contact);
                }
                // Only direct subfolders are read; folders nested deeper are not collected.
                foreach (MAPIFolder child in mapiFolder.Folders)
                {
                    foreach (object item in child.Items)
                    {
                        contact = item as _ContactItem;
                        if (contact != null)
                            contactItems.Add(contact);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Wrapping keeps only the message, so the caller loses the original exception type
                // and stack trace.
                throw new ApplicationException(e.Message);
            }
            // The count covers the top folder and subfolders together, e.g. 3 plus 2 contacts
            // gives 5.
            return contactItems.Count;
        }

        /// <summary>
        /// 根据entryID得到对应ContactItem对象
        /// </summary>
        /// <param name="entryID"></param>
        /// <returns></returns>
        public _ContactItem GetContactItemFromEntryId(string entryID)
        {
            _ContactItem outlookItem = null;
            try
            {
                // Searches in three stages and stops at the first match: the cache if Query has
                // filled it, then the top Contacts folder, then each direct subfolder.
                if (contactItems != null)
                {
                    foreach (_ContactItem item in contactItems)
                    {
                        if (item != null)
                        {
                            // A contact met with an empty EntryID is deleted as a side effect of
                            // the search, in the cache as in both folder passes.
                            if (string.IsNullOrEmpty(item.EntryID))
                                item.Delete();
                            else if (item.EntryID.Equals(entryID))
                            {
                                outlookItem = item;
                                break;
                            }
                        }
                    }
                }
                if (outlookItem == null) //若未找到，则遍历所有contact
                {
                    MAPIFolder mapiFolder = applicationObject.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                    foreach (object entry in mapiFolder.Items)
                    {
                        _ContactItem item = entry as _ContactItem;
                        if (item != null)
                        {
                            if (string.IsNullOrEmpty(item.EntryID))
                                item.Delete();
                            else if (item.EntryID.Equals(entryID))
                            {
                                outlookItem = item;
                                break;
                            }
                        }
                    }
                    if (outlookItem == null) //仍未找到，则遍历子目录contact
                    {
                        foreach (MAPIFolder child in mapiFolder.Folders)
                        {
                            foreach (object entry in child.Items)
                            {
                                _ContactItem item = entry as _ContactItem;
                                if (item != null)
                                {
                                    if (string.IsNullOrEmpty(item.EntryID))
                                        item.Delete();
                                    else if (item.EntryID.Equals(entryID))
                                    {
                                        outlookItem = item;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception) { }
            // Errors during the search are swallowed, so a failure looks the same as not found:
            // null.
            return outlookItem;
        }

        /// <summary>
        /// 加载Contact下的子目录
        /// </summary>
        /// <returns></returns>
        public string LoadContactFoldersCombo()
        {
            // Builds one string of folder names, each followed by "#FLD#", starting with "Default"
            // for the top folder; e.g. subfolders Work and Home give
            // "Default#FLD#Work#FLD#Home#FLD#".
            string Folders = "Default#FLD#";
            MAPIFolder mapiFolder = applicationObject.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            foreach (MAPIFolder folder in mapiFolder.Folders)
            {
                // The test checks the whole accumulated string, so a repeated name, or one already
                // contained in it, is not added again.
                if (!Folders.Contains(folder.Name))
                {
                    Folders += folder.Name + "#FLD#";
                }
            }
            return Folders;
        }
    }
}
