// Stand-in for Infragistics' dock manager pane events: shown, hidden, activated, a caption
// button pressed, and a flyout about to open.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDock
{
	public class ControlPaneEventArgs : EventArgs
	{
		public ControlPaneEventArgs(DockableControlPane pane)
		{
			Pane = pane;
		}

		public DockableControlPane Pane { get; }
	}

	public class CancelableControlPaneEventArgs : CancelEventArgs
	{
		public CancelableControlPaneEventArgs(DockableControlPane pane)
		{
			Pane = pane;
		}

		public DockableControlPane Pane { get; }
	}

	public class PaneDisplayedEventArgs : EventArgs
	{
		public PaneDisplayedEventArgs(DockableControlPane pane)
		{
			Pane = pane;
		}

		public DockableControlPane Pane { get; }
	}

	public class PaneHiddenEventArgs : EventArgs
	{
		public PaneHiddenEventArgs(DockableControlPane pane)
		{
			Pane = pane;
		}

		public DockableControlPane Pane { get; }
	}

	public enum PaneButton
	{
		Close
	}

	public class CancelablePaneButtonEventArgs : CancelEventArgs
	{
		public CancelablePaneButtonEventArgs(DockablePaneBase pane, PaneButton button)
		{
			Pane = pane;
			Button = button;
		}

		public DockablePaneBase Pane { get; }

		public PaneButton Button { get; }
	}

	public delegate void ControlPaneEventHandler(object sender, ControlPaneEventArgs e);
	public delegate void CancelableControlPaneEventHandler(object sender, CancelableControlPaneEventArgs e);
	public delegate void PaneDisplayedEventHandler(object sender, PaneDisplayedEventArgs e);
	public delegate void PaneHiddenEventHandler(object sender, PaneHiddenEventArgs e);
	public delegate void CancelablePaneButtonEventHandler(object sender, CancelablePaneButtonEventArgs e);

	public partial class UltraDockManager
	{
		public event ControlPaneEventHandler PaneActivate;
		public event ControlPaneEventHandler PaneDeactivate;
		public event CancelableControlPaneEventHandler BeforeShowFlyout;
		public event PaneDisplayedEventHandler PaneDisplayed;
		public event PaneHiddenEventHandler PaneHidden;
		public event CancelablePaneButtonEventHandler BeforePaneButtonClick;

		/// <summary>Raised when a control pane is opened (Show) or closed.</summary>
		internal void OnPaneShownOrHidden(DockablePaneBase pane, bool shown)
		{
			if (!(pane is DockableControlPane controlPane))
				return;
			if (shown)
				PaneDisplayed?.Invoke(this, new PaneDisplayedEventArgs(controlPane));
			else
				PaneHidden?.Invoke(this, new PaneHiddenEventArgs(controlPane));
		}

		/// <summary>Holds the layout while several panes change (as BeginInit does).</summary>
		public void SuspendLayout()
		{
			BeginInit();
		}

		public void ResumeLayout()
		{
			EndInit();
		}

		/// <summary>The pane whose control holds the focus, as its control gains or loses it.</summary>
		internal void OnPaneFocus(DockableControlPane pane, bool active)
		{
			if (active)
				PaneActivate?.Invoke(this, new ControlPaneEventArgs(pane));
			else
				PaneDeactivate?.Invoke(this, new ControlPaneEventArgs(pane));
		}

		/// <summary>False when a handler cancels the caption button's action.</summary>
		internal bool OnBeforePaneButtonClick(DockablePaneBase pane, PaneButton button)
		{
			var e = new CancelablePaneButtonEventArgs(pane, button);
			BeforePaneButtonClick?.Invoke(this, e);
			return !e.Cancel;
		}

		/// <summary>False when a handler cancels the flyout.</summary>
		internal bool OnBeforeShowFlyout(DockableControlPane pane)
		{
			var e = new CancelableControlPaneEventArgs(pane);
			BeforeShowFlyout?.Invoke(this, e);
			return !e.Cancel;
		}
	}
}
