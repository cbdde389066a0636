// Stand-in for Outlook's object model: the application and its MAPI namespace. A new Application
// is an Outlook with one default store, empty but for its default folders; everything lives in
// memory for as long as the Application does.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        NameSpace Session { get; }
        NameSpace GetNamespace(string type);
        object CreateItem(OlItemType itemType);
    }

    public class Application : _Application
    {
        private readonly NameSpace session = new NameSpace();

        public NameSpace Session
        {
            get { return session; }
        }

        /// <summary>"MAPI" is the only namespace Outlook has.</summary>
        public NameSpace GetNamespace(string type)
        {
            if (!"MAPI".Equals(type, StringComparison.OrdinalIgnoreCase))
            {
                throw new COMException("Unknown namespace " + type);
            }
            return session;
        }

        /// <summary>A new, unsaved item whose home is the default folder for its type.</summary>
        public object CreateItem(OlItemType itemType)
        {
            return session.GetDefaultFolder(NameSpace.DefaultFolderOf(itemType)).Items.Add(itemType);
        }
    }

    public class NameSpace
    {
        private readonly string storeId = Guid.NewGuid().ToString("N").ToUpperInvariant();
        private readonly MAPIFolder calendar, contacts, notes, tasks;

        internal NameSpace()
        {
            calendar = new MAPIFolder(this, null, "Calendar", OlItemType.olAppointmentItem);
            contacts = new MAPIFolder(this, null, "Contacts", OlItemType.olContactItem);
            notes = new MAPIFolder(this, null, "Notes", OlItemType.olNoteItem);
            tasks = new MAPIFolder(this, null, "Tasks", OlItemType.olTaskItem);
        }

        internal string StoreID
        {
            get { return storeId; }
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            switch (folderType)
            {
                case OlDefaultFolders.olFolderCalendar:
                    return calendar;
                case OlDefaultFolders.olFolderContacts:
                    return contacts;
                case OlDefaultFolders.olFolderNotes:
                    return notes;
                case OlDefaultFolders.olFolderTasks:
                    return tasks;
            }
            throw new COMException("No default folder " + folderType);
        }

        /// <summary>The saved item with this EntryID, in any folder of the store.</summary>
        public object GetItemFromID(string entryIDItem, object entryIDStore = null)
        {
            if (entryIDStore is string && !storeId.Equals(entryIDStore))
            {
                throw new COMException("The store " + entryIDStore + " is not open.");
            }
            foreach (MAPIFolder folder in new[] { calendar, contacts, notes, tasks })
            {
                object found = folder.Find(entryIDItem);
                if (found != null)
                {
                    return found;
                }
            }
            throw new COMException("The item " + entryIDItem + " cannot be found.");
        }

        internal static OlDefaultFolders DefaultFolderOf(OlItemType itemType)
        {
            switch (itemType)
            {
                case OlItemType.olAppointmentItem:
                    return OlDefaultFolders.olFolderCalendar;
                case OlItemType.olTaskItem:
                    return OlDefaultFolders.olFolderTasks;
                case OlItemType.olNoteItem:
                    return OlDefaultFolders.olFolderNotes;
                default:
                    return OlDefaultFolders.olFolderContacts;
            }
        }

        internal static string NewEntryID()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }
}
