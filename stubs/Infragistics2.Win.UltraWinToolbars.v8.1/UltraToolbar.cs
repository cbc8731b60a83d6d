// Stand-in for Infragistics' toolbar: a keyed row of tools, shown as a ToolStrip (a MenuStrip for
// the main menu bar) docked at one side of the manager's container at a row and column, or
// floating in a small tool window.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class UltraToolbarBase : KeyedSubObjectBase
	{
		protected UltraToolbarBase(string key) : base(key)
		{
			QuickCustomizeTool = new QuickCustomizeTool(this);
		}

		public UltraToolbarsManager ToolbarsManager { get; internal set; }

		/// <summary>The toolbar's "more buttons" dropdown with its add/remove buttons menu.</summary>
		public ToolBase QuickCustomizeTool { get; }
	}

	/// <summary>Per-toolbar settings; Default values are resolved against the manager.</summary>
	public partial class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; } = DefaultableBoolean.Default;
	}

	public class ToolbarSettingsResolved
	{
		private readonly UltraToolbar toolbar;

		internal ToolbarSettingsResolved(UltraToolbar toolbar)
		{
			this.toolbar = toolbar;
		}

		/// <summary>The main menu bar and a locked manager take no customising.</summary>
		public bool AllowCustomizeResolved
		{
			get
			{
				if (toolbar.Settings.AllowCustomize != DefaultableBoolean.Default)
					return toolbar.Settings.AllowCustomize == DefaultableBoolean.True;
				return !toolbar.IsMainMenuBar && (toolbar.ToolbarsManager == null || !toolbar.ToolbarsManager.LockToolbars);
			}
		}
	}

	public partial class UltraToolbar : UltraToolbarBase
	{
		private bool visible = true;
		private int dockedColumn;
		private int dockedRow;
		private DockedPosition dockedPosition = DockedPosition.Top;
		private Point floatingLocation;
		private Size floatingSize;
		private bool isMainMenuBar;

		public UltraToolbar(string key) : base(key)
		{
			Tools = new ToolsCollection(this);
			Settings = new ToolbarSettings();
			SettingsResolved = new ToolbarSettingsResolved(this);
			Text = key;
		}

		public string Text { get; set; }

		public ToolsCollection Tools { get; }

		public ToolbarSettings Settings { get; }

		public ToolbarSettingsResolved SettingsResolved { get; }

		/// <summary>Where the toolbar goes in its docked row the next time it is docked.</summary>
		internal int TargetPositionInDockedRow { get; set; }

		/// <summary>The ToolStrip that shows the toolbar, once the manager has a container.</summary>
		internal ToolStrip Strip { get; set; }

		internal Form FloatingForm { get; set; }

		/// <summary>The items that the last rebuild took off the strip. Their dropdowns are disposed at the next
		/// rebuild, not at once: one may still be closing from the click that asked for the rebuild.</summary>
		private ToolStripItem[] replacedItems = new ToolStripItem[0];

		public bool IsMainMenuBar
		{
			get { return isMainMenuBar; }
			set
			{
				// The main menu bar is a MenuStrip, another toolbar a ToolStrip: the strip is made again.
				isMainMenuBar = value;
				ToolbarsManager?.RemoveToolbarStrip(this);
				Relayout();
			}
		}

		public bool Visible
		{
			get { return visible; }
			set { bool changed = visible != value; visible = value; Relayout(); if (changed) ToolbarsManager?.OnToolbarModified(this); }
		}

		/// <summary>The row on its side of the container; while shown, read from where the user dragged it.</summary>
		public int DockedRow
		{
			get { ReadDockedPlace(); return dockedRow; }
			set { dockedRow = value; PlaceSet = true; Relayout(); }
		}

		/// <summary>The place in its docked row; while shown, read from where the user dragged it.</summary>
		public int DockedColumn
		{
			get { ReadDockedPlace(); return dockedColumn; }
			set { dockedColumn = value; PlaceSet = true; Relayout(); }
		}

		public DockedPosition DockedPosition
		{
			get { ReadDockedPlace(); return dockedPosition; }
			set { dockedPosition = value; PlaceSet = true; Relayout(); }
		}

		public Point FloatingLocation
		{
			get { return FloatingForm != null && FloatingForm.Visible && !PlaceSet ? FloatingForm.Location : floatingLocation; }
			set { floatingLocation = value; PlaceSet = true; Relayout(); }
		}

		public Size FloatingSize
		{
			get { return FloatingForm != null && FloatingForm.Visible && !PlaceSet ? FloatingForm.Size : floatingSize; }
			set { floatingSize = value; PlaceSet = true; Relayout(); }
		}

		private void Relayout()
		{
			ToolbarsManager?.RefreshToolbars();
		}

		/// <summary>Set while a place set in code (docked or floating) has not yet been laid out, so it is not read back.</summary>
		internal bool PlaceSet { get; set; }

		/// <summary>Takes the side, row and column from where the strip sits now (the user may have dragged it).</summary>
		internal void ReadDockedPlace()
		{
			if (PlaceSet || dockedPosition == DockedPosition.Floating || Strip == null || !Strip.Visible || !(Strip.Parent is ToolStripPanel panel))
				return;
			switch (panel.Dock)
			{
				case DockStyle.Top: dockedPosition = DockedPosition.Top; break;
				case DockStyle.Bottom: dockedPosition = DockedPosition.Bottom; break;
				case DockStyle.Left: dockedPosition = DockedPosition.Left; break;
				case DockStyle.Right: dockedPosition = DockedPosition.Right; break;
			}
			// Rows are told apart by the strips' offsets across the side, columns by their order along it.
			bool horizontal = panel.Orientation == Orientation.Horizontal;
			var shown = panel.Controls.OfType<ToolStrip>().Where(s => s.Visible).ToList();
			var rows = shown.Select(s => horizontal ? s.Top : s.Left).Distinct().OrderBy(v => v).ToList();
			int across = horizontal ? Strip.Top : Strip.Left;
			dockedRow = rows.IndexOf(across);
			dockedColumn = shown.Where(s => (horizontal ? s.Top : s.Left) == across)
				.OrderBy(s => horizontal ? s.Left : s.Top).ToList().IndexOf(Strip);
		}

		/// <summary>Fills the strip again from the tools, with the quick customise dropdown at the end.</summary>
		internal void RebuildItems()
		{
			if (Strip == null)
				return;
			Strip.SuspendLayout();
			// An open dropdown would lose its owner item.
			foreach (ToolStripItem item in Strip.Items)
				(item as ToolStripDropDownItem)?.HideDropDown();
			ToolsCollection.DisposeDropDowns(replacedItems);
			replacedItems = Strip.Items.Cast<ToolStripItem>().ToArray();
			ToolsCollection.FillItems(Strip.Items, Tools, isMainMenuBar);
			if (SettingsResolved.AllowCustomizeResolved)
				Strip.Items.Add(((QuickCustomizeTool)QuickCustomizeTool).CreateItem(false));
			Strip.ResumeLayout();
		}

		/// <summary>Disposes the dropdowns of the strip's items and of those it replaced, as the strip is let go.</summary>
		internal void DisposeDropDowns()
		{
			ToolsCollection.DisposeDropDowns(replacedItems);
			replacedItems = new ToolStripItem[0];
			if (Strip != null)
				ToolsCollection.DisposeDropDowns(Strip.Items);
		}

		internal void SaveFloatingPlace()
		{
			if (FloatingForm != null && FloatingForm.Visible && !PlaceSet)
			{
				floatingLocation = FloatingForm.Location;
				floatingSize = FloatingForm.Size;
			}
		}
	}
}
