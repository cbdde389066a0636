// Stand-in for Outlook's object model: what every item shares (its EntryID, folder and
// modification time) and how saving, moving and deleting it change its folder.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class ItemState
    {
        internal readonly object Owner;
        internal readonly OlItemType ItemType;
        internal MAPIFolder Folder;
        internal string EntryID = "";
        internal DateTime LastModificationTime = Now();
        private bool deleted;

        internal ItemState(object owner, OlItemType itemType, MAPIFolder folder)
        {
            Owner = owner;
            ItemType = itemType;
            Folder = folder;
        }

        /// <summary>Outlook's "no date" (1 January 4501), the value of every unset date.</summary>
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        /// <summary>The first save gives the item its EntryID and puts it in its folder.</summary>
        internal void Save()
        {
            if (deleted)
            {
                throw new COMException("The item has been deleted.");
            }
            if (EntryID.Length == 0)
            {
                EntryID = NameSpace.NewEntryID();
                Folder.Stored.Add(this);
            }
            LastModificationTime = Now();
        }

        internal void Delete()
        {
            Folder.Stored.Remove(this);
            deleted = true;
        }

        /// <summary>Saves the item into the destination folder and returns it.</summary>
        internal object Move(MAPIFolder destination)
        {
            if (destination == null)
            {
                throw new COMException("No destination folder.");
            }
            Folder.Stored.Remove(this);
            Folder = destination;
            if (EntryID.Length > 0)
            {
                Folder.Stored.Add(this);
            }
            Save();
            return Owner;
        }

        /// <summary>Modification times are kept to the second.</summary>
        private static DateTime Now()
        {
            DateTime now = DateTime.Now;
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        }
    }
}
