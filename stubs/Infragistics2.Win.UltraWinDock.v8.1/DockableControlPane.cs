// Stand-in for Infragistics' DockableControlPane: the pane that shows one control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public partial class DockableControlPane : DockablePaneBase
	{
		private Control control;
		private Size flyoutSize = new Size(200, 200);

		public DockableControlPane(string key) : base(key, Guid.Empty)
		{
		}

		public DockableControlPane(string key, string text, Control control) : base(key, Guid.Empty)
		{
			Text = text;
			Control = control;
		}

		/// <summary>A pane of the control, keyed and captioned by the control's name and text.</summary>
		public DockableControlPane(Control control) : this(control.Name, control.Text, control)
		{
		}

		/// <summary>The pane's control; one taken off leaves the pane's frame, so the frame does not dispose it with itself.</summary>
		public Control Control
		{
			get { return control; }
			set
			{
				if (control != null && control != value)
					control.Parent?.Controls.Remove(control);
				control = value;
				Changed();
			}
		}

		/// <summary>The size of the pane while it flies out unpinned.</summary>
		public Size FlyoutSize
		{
			get { return flyoutSize; }
			set { flyoutSize = value; }
		}
	}
}
