// The suite's own bordered combo box (not in the tree): a flat combo box with a border line of its own
// colour and width drawn around it (and around the drop-down arrow when asked).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public class BorderedComboBox : ComboBox
	{
		private const int WM_PAINT = 0x000F;
		private Color borderColor = Color.DarkGray;
		private float borderWidth = 1F;
		private bool drawBorderAroundSelectionArrow;

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; Invalidate(); }
		}

		public float BorderWidth
		{
			get { return borderWidth; }
			set { borderWidth = value; Invalidate(); }
		}

		public bool DrawBorderAroundSelectionArrow
		{
			get { return drawBorderAroundSelectionArrow; }
			set { drawBorderAroundSelectionArrow = value; Invalidate(); }
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg != WM_PAINT || borderWidth <= 0)
				return;
			using (var g = Graphics.FromHwnd(Handle))
			using (var pen = new Pen(borderColor, borderWidth))
			{
				var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
				g.DrawRectangle(pen, bounds);
				if (drawBorderAroundSelectionArrow)
				{
					int arrowLeft = Width - SystemInformation.VerticalScrollBarWidth - 1;
					g.DrawLine(pen, arrowLeft, 0, arrowLeft, Height - 1);
				}
			}
		}
	}
}
