// Stand-in for Infragistics' UltraColorPicker: a box showing the colour; a click opens the colour
// dialog. The colour is read and set as a Color or as a Win32 (COLORREF) value; each change raises
// ColorWin32Changed, ColorOleChanged and ColorHtmlChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraColorPicker : Control, ISupportInitialize
	{
		private Color color = Color.Black;

		public event EventHandler ColorWin32Changed;
		public event EventHandler ColorOleChanged;
		public event EventHandler ColorHtmlChanged;

		public Color Color
		{
			get { return color; }
			set
			{
				if (color.ToArgb() == value.ToArgb())
					return;
				color = value;
				Invalidate();
				ColorWin32Changed?.Invoke(this, EventArgs.Empty);
				ColorOleChanged?.Invoke(this, EventArgs.Empty);
				ColorHtmlChanged?.Invoke(this, EventArgs.Empty);
				ColorChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public int ColorWin32
		{
			get { return ColorTranslator.ToWin32(color); }
			set { Color = ColorTranslator.FromWin32(value); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle box = new Rectangle(2, 2, Math.Max(1, Height - 5), Math.Max(1, Height - 5));
			using (var brush = new SolidBrush(color))
				e.Graphics.FillRectangle(brush, box);
			e.Graphics.DrawRectangle(Pens.Black, box);
			TextRenderer.DrawText(e.Graphics, ColorTranslator.ToHtml(color), Font, new Point(box.Right + 4, 2), ForeColor);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			var cancel = new CancelEventArgs();
			BeforeDropDown?.Invoke(this, cancel);
			if (cancel.Cancel)
				return;
			using (var dialog = new ColorDialog { Color = color, CustomColors = CustomColorsWin32 })
			{
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
					Color = dialog.Color;
				for (int i = 0; i < CustomColors.Length && i < dialog.CustomColors.Length; i++)
					CustomColors[i].Color = ColorTranslator.FromWin32(dialog.CustomColors[i]);
			}
			AfterCloseUp?.Invoke(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
