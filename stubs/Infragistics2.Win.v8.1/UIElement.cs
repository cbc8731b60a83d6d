// Stand-in for Infragistics' UIElement: a drawn piece of a control that owns a rectangle, a
// context object and a border (style and sides, both overridable), and gets mouse notifications
// from the WinForms control that hosts it.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public abstract partial class UIElement
	{
		private bool mouseInside;

		protected UIElement(UIElement parent, object primaryContext)
		{
			Parent = parent;
			PrimaryContext = primaryContext;
		}

		public UIElement Parent { get; }

		public object PrimaryContext { get; }

		public Rectangle Rect { get; set; }

		/// <summary>The sides the border is drawn on; without a parent's answer every side.</summary>
		public virtual Border3DSide BorderSides
		{
			get { return Parent != null ? Parent.BorderSides : Border3DSide.All; }
		}

		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Default; }
		}

		protected virtual void OnMouseEnter()
		{
		}

		protected virtual void OnMouseLeave()
		{
		}

		protected virtual void OnDoubleClick(bool adjustableArea)
		{
		}

		/// <summary>Called by the hosting control when the mouse moves into or out of Rect.</summary>
		public void NotifyMouse(bool inside)
		{
			if (inside == mouseInside)
				return;
			mouseInside = inside;
			if (inside)
				OnMouseEnter();
			else
				OnMouseLeave();
		}

		public void NotifyDoubleClick()
		{
			OnDoubleClick(true);
		}

		/// <summary>Draws the border that BorderStyle and BorderSides ask for around Rect.</summary>
		public void DrawBorders(Graphics g)
		{
			Rectangle r = Rect;
			if (r.Width <= 0 || r.Height <= 0)
				return;
			Border3DSide sides = BorderSides;
			switch (BorderStyle)
			{
				case UIElementBorderStyle.Solid:
					using (Pen pen = new Pen(SystemColors.Highlight))
						DrawSides(g, pen, new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), sides);
					break;
				case UIElementBorderStyle.Raised:
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, sides);
					break;
				case UIElementBorderStyle.Inset:
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter, sides);
					break;
			}
		}

		private static void DrawSides(Graphics g, Pen pen, Rectangle r, Border3DSide sides)
		{
			if ((sides & Border3DSide.Left) != 0) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
			if ((sides & Border3DSide.Top) != 0) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
			if ((sides & Border3DSide.Right) != 0) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
			if ((sides & Border3DSide.Bottom) != 0) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
		}
	}
}
