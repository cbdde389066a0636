// Stand-in for the IListView library's IListView control: a ListView that sorts its rows by a
// column (numbers as numbers, dates as dates, else text), toggling the order when the same column
// is sorted twice, and that locates the rows holding a search text. Written from the project's
// call sites only (UCPhoto, UCVideo).
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace IListView
{
    /// <summary>
    /// A ListView with column sorting and search. With AutoSort a column click sorts by that column;
    /// without it the owner handles ColumnClick, may set SortColumn (e.g. to a hidden raw-value
    /// column) and calls HandleColumnClick.
    /// </summary>
    public class IListView : ListView
    {
        private bool descending;

        public IListView()
        {
            AutoSort = true;
            SortColumn = -1;
            LastSortColumn = -1;
        }

        public IListView(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>When true, a column click sorts by the clicked column.</summary>
        [DefaultValue(true)]
        public bool AutoSort { get; set; }

        /// <summary>The column the next sort uses; -1 means the clicked column.</summary>
        [DefaultValue(-1)]
        public int SortColumn { get; set; }

        /// <summary>The column of the last sort, -1 before any; sorting it again reverses the order.</summary>
        [DefaultValue(-1)]
        public int LastSortColumn { get; set; }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (AutoSort)
            {
                SortColumn = e.Column;
                HandleColumnClick(this, e);
            }
        }

        /// <summary>
        /// Sorts the rows by SortColumn (the clicked column when it is -1): ascending on a new
        /// column, reversed when it is the column sorted last.
        /// </summary>
        public void HandleColumnClick(object sender, ColumnClickEventArgs e)
        {
            int column = SortColumn >= 0 ? SortColumn : e.Column;
            descending = column == LastSortColumn ? !descending : false;
            LastSortColumn = column;
            ListViewItemSorter = new RowComparer(column, descending);
            Sort();
            // Sorting once is enough; later additions keep their place.
            ListViewItemSorter = null;
        }

        /// <summary>
        /// Selects the rows whose text (any column) contains key, ignoring case, and scrolls the
        /// first of them into view. An empty key clears the selection.
        /// </summary>
        public void LocationByKey(string key)
        {
            SelectedItems.Clear();
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            ListViewItem first = null;
            foreach (ListViewItem item in Items)
            {
                foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                {
                    if (sub.Text != null && sub.Text.IndexOf(key, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        item.Selected = true;
                        if (first == null)
                        {
                            first = item;
                        }
                        break;
                    }
                }
            }
            if (first != null)
            {
                first.Focused = true;
                first.EnsureVisible();
            }
        }

        private class RowComparer : IComparer
        {
            private readonly int column;
            private readonly bool descending;

            public RowComparer(int column, bool descending)
            {
                this.column = column;
                this.descending = descending;
            }

            public int Compare(object x, object y)
            {
                int result = CompareText(TextOf((ListViewItem)x), TextOf((ListViewItem)y));
                return descending ? -result : result;
            }

            private string TextOf(ListViewItem item)
            {
                return column < item.SubItems.Count ? item.SubItems[column].Text ?? "" : "";
            }

            private static int CompareText(string a, string b)
            {
                decimal da, db;
                if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.CurrentCulture, out da)
                    && decimal.TryParse(b, NumberStyles.Any, CultureInfo.CurrentCulture, out db))
                {
                    return da.CompareTo(db);
                }
                DateTime ta, tb;
                if (DateTime.TryParse(a, out ta) && DateTime.TryParse(b, out tb))
                {
                    return ta.CompareTo(tb);
                }
                return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
