// Stand-in for Infragistics' tool collections: the manager's Tools (where each tool is defined
// once), and the Tools of a toolbar or menu (instances of those tools, by key, in their order).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolsCollectionBase : IEnumerable<ToolBase>
	{
		protected readonly List<ToolBase> items = new List<ToolBase>();

		internal abstract UltraToolbarsManager ToolbarsManager { get; }

		/// <summary>The order the tools had before the user customised them (see RallatoCustomizationHelper).</summary>
		internal ArrayList UnCustomizedCollection { get; private set; }

		public int Count
		{
			get { return items.Count; }
		}

		public ToolBase this[int index]
		{
			get { return items[index]; }
		}

		public ToolBase this[string key]
		{
			get
			{
				ToolBase tool = GetItem(key);
				if (tool == null)
					throw new ArgumentException("No tool has the key '" + key + "'.", nameof(key));
				return tool;
			}
		}

		internal ToolBase GetItem(string key)
		{
			int index = IndexOf(key);
			return index < 0 ? null : items[index];
		}

		public bool Exists(string key)
		{
			return IndexOf(key) >= 0;
		}

		public int IndexOf(string key)
		{
			return items.FindIndex(t => t.Key == key);
		}

		public int IndexOf(ToolBase tool)
		{
			return items.IndexOf(tool);
		}

		public void Remove(ToolBase tool)
		{
			if (items.Remove(tool))
			{
				tool.OwnerCollection = null;
				OnToolsChanged();
			}
		}

		public void Clear()
		{
			foreach (ToolBase tool in items)
				tool.OwnerCollection = null;
			items.Clear();
			OnToolsChanged();
		}

		/// <summary>Moves a tool of this collection to the given position.</summary>
		internal void ChangeIndexOf(ToolBase tool, int index)
		{
			if (!items.Remove(tool))
				throw new ArgumentException("The tool is not in this collection.", nameof(tool));
			if (index < 0 || index > items.Count)
			{
				items.Add(tool);
				throw new ArgumentOutOfRangeException(nameof(index));
			}
			items.Insert(index, tool);
			OnToolsChanged();
		}

		internal ArrayList CloneCollection()
		{
			return new ArrayList(items);
		}

		internal void SetUnCustomizedCollection(ArrayList tools)
		{
			UnCustomizedCollection = tools;
		}

		/// <summary>Puts these tool instances back, in this order, without their customisations.</summary>
		internal void Restore(ArrayList tools)
		{
			foreach (ToolBase tool in items)
				tool.OwnerCollection = null;
			items.Clear();
			foreach (ToolBase tool in tools)
			{
				tool.OwnerCollection = this;
				tool.ResetCustomizations();
				items.Add(tool);
			}
			OnToolsChanged();
		}

		protected void AddItem(ToolBase tool)
		{
			tool.OwnerCollection = this;
			items.Add(tool);
			OnToolsChanged();
		}

		/// <summary>Called when a tool is added, removed, moved or changed.</summary>
		internal virtual void OnToolsChanged()
		{
		}

		public IEnumerator<ToolBase> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>The manager's Tools: every tool that toolbars and menus may show.</summary>
	public class RootToolsCollection : ToolsCollectionBase
	{
		private readonly UltraToolbarsManager manager;

		internal RootToolsCollection(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		internal override UltraToolbarsManager ToolbarsManager
		{
			get { return manager; }
		}

		public void Add(ToolBase tool)
		{
			if (Exists(tool.Key))
				throw new ArgumentException("A tool with the key '" + tool.Key + "' already exists.", nameof(tool));
			AddItem(tool);
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
				Add(tool);
		}

		internal override void OnToolsChanged()
		{
			manager?.RefreshToolbars();
		}
	}

	/// <summary>The tools of one toolbar or menu: instances of the manager's tools.</summary>
	public partial class ToolsCollection : ToolsCollectionBase
	{
		private readonly object owner;

		internal ToolsCollection(UltraToolbar toolbar)
		{
			owner = toolbar;
		}

		internal ToolsCollection(PopupMenuTool menu)
		{
			owner = menu;
		}

		internal override UltraToolbarsManager ToolbarsManager
		{
			get { return (owner as UltraToolbar)?.ToolbarsManager ?? (owner as PopupMenuTool)?.ToolbarsManager; }
		}

		/// <summary>Adds an instance of the manager's tool with this key.</summary>
		public ToolBase AddTool(string key)
		{
			UltraToolbarsManager manager = ToolbarsManager;
			if (manager == null)
				throw new InvalidOperationException("The toolbar or menu belongs to no toolbars manager.");
			ToolBase tool = manager.Tools.GetItem(key);
			if (tool == null)
				throw new ArgumentException("The manager has no tool with the key '" + key + "'.", nameof(key));
			ToolBase instance = tool.CreateInstance();
			AddItem(instance);
			return instance;
		}

		public void AddToolRange(string[] keys)
		{
			foreach (string key in keys)
				AddTool(key);
		}

		internal override void OnToolsChanged()
		{
			if (owner is UltraToolbar toolbar)
				toolbar.RebuildItems();
			else
				ToolbarsManager?.RefreshToolbars();
		}

		/// <summary>Disposes the dropdowns under these items, nested ones first. Under Mono each dropdown is a
		/// window of its own, which stays until the dropdown itself is disposed (disposing its item or its
		/// parent dropdown does not), so the items that a rebuild replaces would leave their windows behind.</summary>
		internal static void DisposeDropDowns(IEnumerable items)
		{
			foreach (ToolStripItem item in items)
				if (item is ToolStripDropDownItem dropDownItem && dropDownItem.HasDropDownItems)
				{
					DisposeDropDowns(dropDownItem.DropDownItems);
					dropDownItem.DropDown.Dispose();
				}
		}

		/// <summary>Fills a ToolStrip's items with the visible tools, a separator before each group.</summary>
		internal static void FillItems(ToolStripItemCollection target, ToolsCollectionBase tools, bool inMenu)
		{
			target.Clear();
			foreach (ToolBase tool in tools)
			{
				// An instance shows its manager tool's SharedProps (visibility included).
				tool.LinkToManagerTool();
				if (!tool.VisibleResolved)
					continue;
				if (tool.IsFirstInGroupResolved && target.Count > 0)
					target.Add(new ToolStripSeparator());
				target.Add(tool.CreateItem(inMenu));
			}
		}
	}
}
