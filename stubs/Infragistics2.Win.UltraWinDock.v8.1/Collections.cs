// Stand-in for Infragistics' pane collections: a group's child panes and a manager's dock areas.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinDock
{
	public partial class DockablePanesCollection : IEnumerable<DockablePaneBase>
	{
		private readonly DockableGroupPane owner;
		private readonly List<DockablePaneBase> items = new List<DockablePaneBase>();

		internal DockablePanesCollection(DockableGroupPane owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public DockablePaneBase this[int index]
		{
			get { return items[index]; }
		}

		public DockablePaneBase this[string key]
		{
			get { return items.Find(p => p.Key == key); }
		}

		/// <summary>Adds the pane, taking it out of the group it was in; a pane already here stays where it is.</summary>
		public void Add(DockablePaneBase pane)
		{
			if (items.Contains(pane))
				return;
			pane.Parent?.Panes.Remove(pane);
			items.Add(pane);
			pane.Parent = owner;
			owner.Manager?.Register(pane);
			owner.Manager?.RefreshLayout();
		}

		public bool Remove(DockablePaneBase pane)
		{
			if (!items.Remove(pane))
				return false;
			if (pane.Parent == owner)
				pane.Parent = null;
			owner.Manager?.RefreshLayout();
			return true;
		}

		public void Clear()
		{
			foreach (DockablePaneBase pane in items)
				if (pane.Parent == owner)
					pane.Parent = null;
			items.Clear();
			owner.Manager?.RefreshLayout();
		}

		public IEnumerator<DockablePaneBase> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public partial class DockAreasCollection : IEnumerable<DockAreaPane>
	{
		private readonly UltraDockManager manager;
		private readonly List<DockAreaPane> items = new List<DockAreaPane>();

		internal DockAreasCollection(UltraDockManager manager)
		{
			this.manager = manager;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public DockAreaPane this[int index]
		{
			get { return items[index]; }
		}

		/// <summary>Adds the area; an area already here is not added twice.</summary>
		public void Add(DockAreaPane area)
		{
			if (items.Contains(area))
				return;
			area.OwnerManager = manager;
			items.Add(area);
			manager.Register(area);
			manager.RefreshLayout();
		}

		public bool Remove(DockAreaPane area)
		{
			bool removed = items.Remove(area);
			manager.RefreshLayout();
			return removed;
		}

		public void Clear()
		{
			items.Clear();
			manager.RefreshLayout();
		}

		public IEnumerator<DockAreaPane> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
