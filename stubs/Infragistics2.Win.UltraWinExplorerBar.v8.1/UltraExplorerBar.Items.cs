// Stand-in for Infragistics' explorer bar items and the group members that go with them: keyed
// groups and items, the active and selected group, the active item, expanding and collapsing, and
// the item and group events. The active group's items are listed in the bar's middle area; a
// click on one makes it the active item and raises ItemClick, a double click ItemDoubleClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum ItemStyle
	{
		Default,
		Button
	}

	public class UltraExplorerBarItem
	{
		public UltraExplorerBarItem(string key, string text)
		{
			Key = key;
			Text = text ?? string.Empty;
		}

		public string Key { get; set; }

		public string Text { get; set; }

		public UltraExplorerBarGroup Group { get; internal set; }

		public ItemSettings Settings { get; } = new ItemSettings();

		public int Index
		{
			get { return Group == null ? -1 : Group.Items.IndexOf(this); }
		}

		/// <summary>Setting it makes the item the bar's active item.</summary>
		public bool Active
		{
			get { return Group?.ExplorerBar != null && Group.ExplorerBar.ActiveItem == this; }
			set
			{
				UltraExplorerBar bar = Group?.ExplorerBar;
				if (bar == null)
					return;
				if (value)
					bar.ActiveItem = this;
				else if (bar.ActiveItem == this)
					bar.ActiveItem = null;
			}
		}

		public override string ToString()
		{
			return Text;
		}
	}

	public class ItemsCollection : IEnumerable<UltraExplorerBarItem>
	{
		private readonly List<UltraExplorerBarItem> _items = new List<UltraExplorerBarItem>();
		private readonly UltraExplorerBarGroup _group;

		internal ItemsCollection(UltraExplorerBarGroup group)
		{
			_group = group;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public UltraExplorerBarItem this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>The item with this key; null when there is none.</summary>
		public UltraExplorerBarItem this[string key]
		{
			get { return _items.Find(i => i.Key == key); }
		}

		public UltraExplorerBarItem Add(string key, string text)
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem(key, text) { Group = _group };
			_items.Add(item);
			_group.ExplorerBar?.OnItemsChanged(_group);
			return item;
		}

		public int IndexOf(UltraExplorerBarItem item)
		{
			return _items.IndexOf(item);
		}

		public IEnumerator<UltraExplorerBarItem> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}

	public partial class UltraExplorerBarGroup
	{
		private ItemsCollection _items;
		private bool _expanded = true;

		public UltraExplorerBarGroup() { }

		public UltraExplorerBarGroup(string key, string text)
		{
			Key = key;
			Text = text ?? string.Empty;
		}

		public string Key { get; set; }

		public object Tag { get; set; }

		public ItemsCollection Items
		{
			get { return _items ?? (_items = new ItemsCollection(this)); }
		}

		/// <summary>Setting it makes the group the bar's active group.</summary>
		public bool Active
		{
			get { return ExplorerBar != null && ExplorerBar.ActiveGroup == this; }
			set
			{
				if (ExplorerBar == null)
					return;
				if (value)
					ExplorerBar.ActiveGroup = this;
				else if (ExplorerBar.ActiveGroup == this)
					ExplorerBar.ActiveGroup = null;
			}
		}

		/// <summary>Expanding asks GroupExpanding first (a handler may cancel); collapsing raises GroupCollapsed.</summary>
		public bool Expanded
		{
			get { return _expanded; }
			set
			{
				if (_expanded == value)
					return;
				if (value && ExplorerBar != null && !ExplorerBar.OnGroupExpanding(this))
					return;
				_expanded = value;
				if (!value)
					ExplorerBar?.OnGroupCollapsed(this);
			}
		}
	}

	public partial class GroupsCollection
	{
		/// <summary>The group with this key; null when there is none.</summary>
		public UltraExplorerBarGroup this[string key]
		{
			get { return _groups.Find(g => g.Key == key); }
		}

		public UltraExplorerBarGroup Add(string key, string text)
		{
			return Add(new UltraExplorerBarGroup(key, text));
		}

		public void Insert(int index, UltraExplorerBarGroup group)
		{
			group.ExplorerBar = _owner;
			_groups.Insert(index, group);
			_owner.OnGroupsChanged();
		}

		public void Remove(UltraExplorerBarGroup group)
		{
			if (!_groups.Remove(group))
				return;
			group.ExplorerBar = null;
			_owner.OnGroupRemoved(group);
			_owner.OnGroupsChanged();
		}

		public void Clear()
		{
			foreach (UltraExplorerBarGroup group in _groups)
				group.ExplorerBar = null;
			_groups.Clear();
			_owner.OnGroupRemoved(null);
			_owner.OnGroupsChanged();
		}

		/// <summary>The group at this index.</summary>
		public UltraExplorerBarGroup GetItem(int index)
		{
			return _groups[index];
		}

		public void CollapseAll()
		{
			foreach (UltraExplorerBarGroup group in _groups.ToArray())
				group.Expanded = false;
		}
	}

	public partial class ExplorerBarAppearances
	{
		public Appearance ActiveHeaderAppearance { get; set; } = new Appearance();

		public Appearance SelectedAppearance { get; set; } = new Appearance();

		public Appearance SelectedHeaderAppearance { get; set; } = new Appearance();
	}

	public partial class GroupSettings
	{
		public DefaultableBoolean ShowExpansionIndicator { get; set; }
	}

	public partial class ItemSettings
	{
		public int Indent { get; set; }

		public ItemStyle Style { get; set; }
	}

	public class CancelableGroupEventArgs : CancelEventArgs
	{
		public CancelableGroupEventArgs(UltraExplorerBarGroup group)
		{
			Group = group;
		}

		public UltraExplorerBarGroup Group { get; }
	}

	public class GroupDroppedEventArgs : GroupEventArgs
	{
		public GroupDroppedEventArgs(UltraExplorerBarGroup group) : base(group) { }
	}

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item)
		{
			Item = item;
		}

		public UltraExplorerBarItem Item { get; }
	}

	public class ItemDroppedEventArgs : ItemEventArgs
	{
		public ItemDroppedEventArgs(UltraExplorerBarItem item) : base(item) { }
	}

	public delegate void GroupDroppedEventHandler(object sender, GroupDroppedEventArgs e);
	public delegate void GroupCollapsedEventHandler(object sender, GroupEventArgs e);
	public delegate void GroupExpandingEventHandler(object sender, CancelableGroupEventArgs e);
	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemDoubleClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemDroppedEventHandler(object sender, ItemDroppedEventArgs e);

	public partial class UltraExplorerBar
	{
		private ListBox _itemList;
		private UltraExplorerBarItem _activeItem;

		public event GroupDroppedEventHandler GroupDropped;
		public event GroupCollapsedEventHandler GroupCollapsed;
		public event GroupExpandingEventHandler GroupExpanding;
		public event ItemClickEventHandler ItemClick;
		public event ItemDoubleClickEventHandler ItemDoubleClick;
		public event ItemDroppedEventHandler ItemDropped;

		public DefaultableBoolean AcceptsFocus { get; set; }

		public DefaultableBoolean UseOsThemes { get; set; }

		public UltraExplorerBarGroup SelectedGroup { get; set; }

		public UltraExplorerBarItem ActiveItem
		{
			get { return _activeItem; }
			set
			{
				_activeItem = value;
				SelectActiveItem();
			}
		}

		/// <summary>
		/// The list box shows the active item once it is tall enough for one: Mono's ListBox, given a
		/// selection while it has no height, scrolls past its items and throws at the next change.
		/// </summary>
		private void SelectActiveItem()
		{
			if (_itemList != null && _activeItem != null && _activeItem.Group == ActiveGroup && _itemList.ClientSize.Height >= _itemList.ItemHeight)
				_itemList.SelectedItem = _activeItem;
		}

		/// <summary>Once laid out, the list box may have grown tall enough for the active item.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			SelectActiveItem();
		}

		/// <summary>Shows the items again (the bar draws each change at once).</summary>
		public void EndUpdate(bool invalidate)
		{
			if (invalidate)
				ShowItems();
		}

		internal bool OnGroupExpanding(UltraExplorerBarGroup group)
		{
			CancelableGroupEventArgs e = new CancelableGroupEventArgs(group);
			GroupExpanding?.Invoke(this, e);
			return !e.Cancel;
		}

		internal void OnGroupCollapsed(UltraExplorerBarGroup group)
		{
			GroupCollapsed?.Invoke(this, new GroupEventArgs(group));
		}

		internal void OnGroupRemoved(UltraExplorerBarGroup group)
		{
			if (group == null || _activeGroup == group)
				_activeGroup = null;
			if (group == null || SelectedGroup == group)
				SelectedGroup = null;
			if (_activeItem != null && (group == null || _activeItem.Group == group))
				_activeItem = null;
		}

		internal void OnItemsChanged(UltraExplorerBarGroup group)
		{
			if (group == _activeGroup)
				ShowItems();
		}

		/// <summary>Lists the active group's items in the middle area (groups with a container show that instead).</summary>
		private void ShowItems()
		{
			if (_initializing)
				return;
			UltraExplorerBarGroup group = _activeGroup;
			bool hasItems = group != null && group.Container == null && group.Items.Count > 0;
			if (!hasItems)
			{
				if (_itemList != null)
					_itemList.Visible = false;
				return;
			}
			if (_itemList == null)
			{
				_itemList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
				_itemList.Click += (s, e) => RaiseItemEvent(false);
				_itemList.DoubleClick += (s, e) => RaiseItemEvent(true);
				Controls.Add(_itemList);
			}
			_itemList.BeginUpdate();
			_itemList.Items.Clear();
			foreach (UltraExplorerBarItem item in group.Items)
				_itemList.Items.Add(item);
			_itemList.EndUpdate();
			SelectActiveItem();
			_itemList.Visible = true;
			_itemList.BringToFront();
		}

		private void RaiseItemEvent(bool doubleClick)
		{
			UltraExplorerBarItem item = _itemList.SelectedItem as UltraExplorerBarItem;
			if (item == null)
				return;
			_activeItem = item;
			if (doubleClick)
				ItemDoubleClick?.Invoke(this, new ItemEventArgs(item));
			else
				ItemClick?.Invoke(this, new ItemEventArgs(item));
		}
	}
}
