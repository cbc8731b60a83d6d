using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rallato.AccountAPI.Data
{
    /// <summary>
    /// A binding list that a DataGridView can sort by clicking a column header (the claim and
    /// procedure lists of the batch insurance payment window and the find-claim picker).
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool m_IsSorted;
        private ListSortDirection m_Direction;
        private PropertyDescriptor m_Property;

        public SortableBindingList() { }

        public SortableBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => m_IsSorted;
        protected override ListSortDirection SortDirectionCore => m_Direction;
        protected override PropertyDescriptor SortPropertyCore => m_Property;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = Items.ToList();
            IEnumerable<T> sorted = direction == ListSortDirection.Ascending
                ? items.OrderBy(i => prop.GetValue(i))
                : items.OrderByDescending(i => prop.GetValue(i));
            List<T> result = sorted.ToList();
            Items.Clear();
            foreach (T item in result)
                Items.Add(item);
            m_Property = prop;
            m_Direction = direction;
            m_IsSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            m_IsSorted = false;
            m_Property = null;
        }
    }
}
