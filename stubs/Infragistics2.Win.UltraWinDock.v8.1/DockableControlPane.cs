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

		public Control Control
		{
			get { return control; }
			set { control = value; Changed(); }
		}

		/// <summary>The size of the pane while it flies out unpinned.</summary>
		public Size FlyoutSize
		{
			get { return flyoutSize; }
			set { flyoutSize = value; }
		}
	}
}
