// Stand-in for the dock manager members that Infragistics' designer code sets (look, animation,
// drag style, the panes' settings, the designer's pane constructor) and a few calls on them:
// PinAll pins every pane; AddRange adds panes and areas as Add does; ShowCloseButton and a pane's AllowClose
// hide the close button of its caption. The look settings are kept as set.
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinDock
{
	public enum AnimationSpeed { VerySlow }

	public enum DragWindowStyle { Live }

	public enum WindowStyle { VS2009 }

	/// <summary>Margins on the four sides.</summary>
	public class Margins
	{
		public Margins(int left, int right, int top, int bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
		public int Bottom { get; set; }
	}

	public class PaneSettings
	{
		public DefaultableBoolean AllowClose { get; set; }
	}

	public abstract partial class DockablePaneBase
	{
		public PaneSettings Settings { get; } = new PaneSettings();
	}

	public partial class DockableControlPane
	{
		/// <summary>The designer's constructor: the pane's id, its parent's id and index, its floating parent's id and index.</summary>
		public DockableControlPane(Guid internalId, Guid parentId, int index, Guid floatingParentId, int floatingIndex) : base(string.Empty, internalId)
		{
		}

		/// <summary>Where the control stood on the form before it was docked.</summary>
		public Rectangle OriginalControlBounds { get; set; }
	}

	public partial class DockablePanesCollection
	{
		public void AddRange(DockablePaneBase[] panes)
		{
			foreach (DockablePaneBase pane in panes)
				Add(pane);
		}
	}

	public partial class DockAreasCollection
	{
		public void AddRange(DockAreaPane[] areas)
		{
			foreach (DockAreaPane area in areas)
				Add(area);
		}
	}

	public partial class UltraDockManager
	{
		public bool AnimationEnabled { get; set; } = true;

		public AnimationSpeed AnimationSpeed { get; set; }

		public int AutoHideDelay { get; set; }

		public DragWindowStyle DragWindowStyle { get; set; }

		public bool ShowCloseButton { get; set; } = true;

		public WindowStyle WindowStyle { get; set; }

		public void PinAll()
		{
			foreach (DockableControlPane pane in ControlPanes)
				if (!pane.Pinned)
					pane.Pin();
		}
	}
}
