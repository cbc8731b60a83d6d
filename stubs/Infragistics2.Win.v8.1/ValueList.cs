// Stand-in for Infragistics' ValueList: the items of a drop-down, kept in the order of its sort style.
using System;
using System.Collections.Generic;

namespace Infragistics.Win
{
	public enum ValueListSortStyle
	{
		None = 0,
		Ascending = 1,
		Descending = 2
	}

	public class ValueList
	{
		public ValueList()
		{
			ValueListItems = new ValueListItemsCollection(this);
		}

		public ValueList(int key) : this()
		{
		}

		public ValueListSortStyle SortStyle { get; set; }
		public ValueListItemsCollection ValueListItems { get; private set; }

		/// <summary>
		/// Raised when the items change.
		/// </summary>
		internal event EventHandler ItemsChanged;

		internal void OnItemsChanged()
		{
			ItemsChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public partial class ValueListItemsCollection : List<ValueListItem>
	{
		private readonly ValueList owner;

		internal ValueListItemsCollection(ValueList owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Adds an item showing the value; a sorted list puts it in its place by text.
		/// </summary>
		public new ValueListItem Add(object dataValue)
		{
			var item = new ValueListItem(dataValue, dataValue == null ? string.Empty : dataValue.ToString());
			int at = Count;
			if (owner.SortStyle != ValueListSortStyle.None)
			{
				at = 0;
				while (at < Count && Compare(this[at], item) <= 0)
					at++;
			}
			Insert(at, item);
			owner.OnItemsChanged();
			return item;
		}

		public new void Clear()
		{
			base.Clear();
			owner.OnItemsChanged();
		}

		private int Compare(ValueListItem a, ValueListItem b)
		{
			int c = string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
			return owner.SortStyle == ValueListSortStyle.Descending ? -c : c;
		}
	}
}
