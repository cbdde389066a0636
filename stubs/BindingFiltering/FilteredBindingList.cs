// Stand-in for BindingFiltering's FilteredBindingList<T>: the project's code only creates it
// empty, adds, indexes, counts and removes items, and tells it apart by its type name
// ("FilteredBindingList`1"); no caller sets a filter, so it is a plain bindable list.
using System.ComponentModel;

namespace BindingFiltering
{
    /// <summary>
    /// A bindable list (BindingList&lt;T&gt;, so IList&lt;T&gt; and IBindingList) that raises
    /// ListChanged on every change. No call site filters it, so it holds no filter.
    /// </summary>
    public class FilteredBindingList<T> : BindingList<T>
    {
    }
}
