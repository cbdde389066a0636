// Stand-in for Outlook's object model: folders, their item collections and tables. A folder holds
// its saved items; an item created in it joins the list when first saved and leaves it when
// deleted or moved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public class MAPIFolder
    {
        private readonly NameSpace session;
        private readonly MAPIFolder parent;
        private readonly string name;
        private readonly string entryId = NameSpace.NewEntryID();
        private readonly Folders folders;
        private readonly Items items;
        internal readonly OlItemType DefaultItemType;
        internal readonly List<ItemState> Stored = new List<ItemState>();

        internal MAPIFolder(NameSpace session, MAPIFolder parent, string name, OlItemType defaultItemType)
        {
            this.session = session;
            this.parent = parent;
            this.name = name;
            DefaultItemType = defaultItemType;
            folders = new Folders(this);
            items = new Items(this);
        }

        public string Name
        {
            get { return name; }
        }

        public string EntryID
        {
            get { return entryId; }
        }

        public string StoreID
        {
            get { return session.StoreID; }
        }

        public Folders Folders
        {
            get { return folders; }
        }

        public Items Items
        {
            get { return items; }
        }

        internal NameSpace Session
        {
            get { return session; }
        }

        /// <summary>Removes the folder, its items and its sub-folders. Default folders stay.</summary>
        public void Delete()
        {
            if (parent == null)
            {
                throw new COMException("A default folder cannot be deleted.");
            }
            parent.Folders.Remove(this);
        }

        /// <summary>A table of the folder's items (of one type when tableContents is an
        /// OlItemType), with the columns EntryID, Subject and LastModificationTime until they are
        /// changed. No filter is supported.</summary>
        public Table GetTable(object filter = null, object tableContents = null)
        {
            if (filter is string && ((string)filter).Length > 0)
            {
                throw new COMException("Table filters are not supported.");
            }
            List<object> rows = new List<object>();
            foreach (ItemState state in Stored)
            {
                if (!(tableContents is OlItemType) || state.ItemType == (OlItemType)tableContents)
                {
                    rows.Add(state.Owner);
                }
            }
            return new Table(rows);
        }

        /// <summary>The item of this folder or of a sub-folder with the EntryID.</summary>
        internal object Find(string entryID)
        {
            foreach (ItemState state in Stored)
            {
                if (state.EntryID.Equals(entryID))
                {
                    return state.Owner;
                }
            }
            foreach (MAPIFolder child in folders)
            {
                object found = child.Find(entryID);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Folders : IEnumerable
    {
        private readonly MAPIFolder owner;
        private readonly List<MAPIFolder> list = new List<MAPIFolder>();

        internal Folders(MAPIFolder owner)
        {
            this.owner = owner;
        }

        /// <summary>A new sub-folder holding the items of the given default folder's type
        /// (OlDefaultFolders), or of its parent's type.</summary>
        public MAPIFolder Add(string name, object type = null)
        {
            foreach (MAPIFolder folder in list)
            {
                if (folder.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    throw new COMException("A folder named " + name + " already exists.");
                }
            }
            OlItemType itemType = owner.DefaultItemType;
            if (type is OlDefaultFolders)
            {
                itemType = owner.Session.GetDefaultFolder((OlDefaultFolders)type).DefaultItemType;
            }
            MAPIFolder added = new MAPIFolder(owner.Session, owner, name, itemType);
            list.Add(added);
            return added;
        }

        internal void Remove(MAPIFolder folder)
        {
            list.Remove(folder);
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToArray().GetEnumerator();
        }
    }

    public class Items : IEnumerable
    {
        private readonly MAPIFolder folder;

        internal Items(MAPIFolder folder)
        {
            this.folder = folder;
        }

        /// <summary>A new, unsaved item in this folder: of the folder's type, or of the type given
        /// as an OlItemType or a message class ("IPM.Contact", "IPM.Appointment", "IPM.Task",
        /// "IPM.StickyNote").</summary>
        public object Add(object type = null)
        {
            OlItemType itemType = folder.DefaultItemType;
            if (type is OlItemType)
            {
                itemType = (OlItemType)type;
            }
            else if (type is string)
            {
                switch ((string)type)
                {
                    case "IPM.Contact":
                        itemType = OlItemType.olContactItem;
                        break;
                    case "IPM.Appointment":
                        itemType = OlItemType.olAppointmentItem;
                        break;
                    case "IPM.Task":
                        itemType = OlItemType.olTaskItem;
                        break;
                    case "IPM.StickyNote":
                        itemType = OlItemType.olNoteItem;
                        break;
                    default:
                        throw new COMException("Unknown message class " + type);
                }
            }
            switch (itemType)
            {
                case OlItemType.olAppointmentItem:
                    return new AppointmentItem(folder);
                case OlItemType.olTaskItem:
                    return new TaskItem(folder);
                case OlItemType.olNoteItem:
                    return new NoteItem(folder);
                default:
                    return new ContactItem(folder);
            }
        }

        /// <summary>The saved items as they are when the walk starts.</summary>
        public IEnumerator GetEnumerator()
        {
            return folder.Stored.ConvertAll(state => state.Owner).GetEnumerator();
        }
    }

    public class Table
    {
        private readonly List<object> rows;
        private readonly Columns columns = new Columns();
        private int position;

        internal Table(List<object> rows)
        {
            this.rows = rows;
        }

        public Columns Columns
        {
            get { return columns; }
        }

        /// <summary>Up to maxRows rows from the current one on, as [row, column] values read from
        /// the items' properties of the columns' names; reading moves past them.</summary>
        public object GetArray(int maxRows)
        {
            int count = Math.Max(0, Math.Min(maxRows, rows.Count - position));
            object[,] array = new object[count, columns.Names.Count];
            for (int row = 0; row < count; row++)
            {
                object item = rows[position + row];
                for (int column = 0; column < columns.Names.Count; column++)
                {
                    var property = item.GetType().GetProperty(columns.Names[column]);
                    array[row, column] = property == null ? null : property.GetValue(item, null);
                }
            }
            position += count;
            return array;
        }
    }

    public class Columns
    {
        internal readonly List<string> Names = new List<string> { "EntryID", "Subject", "LastModificationTime" };

        public void RemoveAll()
        {
            Names.Clear();
        }

        public void Add(string name)
        {
            Names.Add(name);
        }
    }
}
