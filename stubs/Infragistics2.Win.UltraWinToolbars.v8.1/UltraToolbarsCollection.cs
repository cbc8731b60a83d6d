// Stand-in for Infragistics' collection of a manager's toolbars, found by key.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsCollection : IEnumerable<UltraToolbar>
	{
		private readonly UltraToolbarsManager manager;
		private readonly List<UltraToolbar> items = new List<UltraToolbar>();

		internal UltraToolbarsCollection(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public UltraToolbar this[int index]
		{
			get { return items[index]; }
		}

		public UltraToolbar this[string key]
		{
			get
			{
				UltraToolbar toolbar = items.Find(t => t.Key == key);
				if (toolbar == null)
					throw new ArgumentException("No toolbar has the key '" + key + "'.", nameof(key));
				return toolbar;
			}
		}

		public bool Exists(string key)
		{
			return items.Exists(t => t.Key == key);
		}

		public UltraToolbar AddToolbar(string key)
		{
			UltraToolbar toolbar = new UltraToolbar(key);
			Add(toolbar);
			return toolbar;
		}

		public void Add(UltraToolbar toolbar)
		{
			if (Exists(toolbar.Key))
				throw new ArgumentException("A toolbar with the key '" + toolbar.Key + "' already exists.", nameof(toolbar));
			toolbar.ToolbarsManager = manager;
			items.Add(toolbar);
			manager.RefreshToolbars();
		}

		public void Remove(UltraToolbar toolbar)
		{
			if (items.Remove(toolbar))
				manager.RemoveToolbarStrip(toolbar);
		}

		public IEnumerator<UltraToolbar> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
