// Stand-in for Infragistics' popup menu entries: a menu item (the framework's ToolStripMenuItem)
// drawn and told about the mouse through its UI element, which decides its border.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class PopupMenuItem : ToolStripMenuItem
	{
		private UIElement element;

		public PopupMenuItem(string text) : base(text)
		{
		}

		public virtual UltraToolbarsManager ToolbarsManager
		{
			get { return null; }
		}

		/// <summary>True while the item is highlighted or its submenu is open.</summary>
		public bool DrawAsActive
		{
			get { return Selected || (HasDropDownItems && DropDown.Visible); }
		}

		public UIElement UIElement
		{
			get { return element ?? (element = CreateUIElement()); }
		}

		protected virtual UIElement CreateUIElement()
		{
			return new PopupMenuItemUIElement(null, this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			UIElement.Rect = new Rectangle(Point.Empty, Size);
			UIElement.DrawBorders(e.Graphics);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			UIElement.NotifyMouse(true);
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			UIElement.NotifyMouse(false);
			Invalidate();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			UIElement.NotifyDoubleClick();
		}
	}

	/// <summary>The UI element of a popup menu entry.</summary>
	public class PopupMenuItemUIElement : UIElement
	{
		public PopupMenuItemUIElement(UIElement parent, PopupMenuItem menuItem) : base(parent, menuItem)
		{
			MenuItem = menuItem;
		}

		public PopupMenuItem MenuItem { get; }

		public UltraToolbarsManager ToolbarsManager
		{
			get { return MenuItem.ToolbarsManager; }
		}
	}
}
