// Stand-in for Infragistics' DockableGroupPane: a pane holding other panes, split side by side,
// one above another, or as tabs.
using System;

namespace Infragistics.Win.UltraWinDock
{
	public class DockableGroupPane : DockablePaneBase
	{
		private ChildPaneStyle childPaneStyle = ChildPaneStyle.HorizontalSplit;
		private int selectedTabIndex;

		/// <summary>A group with the given id; the floating and docked parents and places are taken from where it is added.</summary>
		public DockableGroupPane(Guid internalId, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
			: base(string.Empty, internalId)
		{
			Panes = new DockablePanesCollection(this);
		}

		protected DockableGroupPane(string key, Guid internalId) : base(key, internalId)
		{
			Panes = new DockablePanesCollection(this);
		}

		public DockablePanesCollection Panes { get; }

		public ChildPaneStyle ChildPaneStyle
		{
			get { return childPaneStyle; }
			set { childPaneStyle = value; Changed(); }
		}

		/// <summary>The tab shown in a tab group; out of range throws.</summary>
		public int SelectedTabIndex
		{
			get { return selectedTabIndex; }
			set
			{
				if (value < 0 || (value > 0 && value >= Panes.Count))
					throw new ArgumentOutOfRangeException(nameof(value));
				selectedTabIndex = value;
				Changed();
			}
		}

		/// <summary>Empties the group.</summary>
		public void ResetPanes()
		{
			Panes.Clear();
		}
	}
}
