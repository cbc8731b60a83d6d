// The suite's own XP-style button (not in the tree): a flat button drawn in a colour scheme, with a
// tool tip ("Hint"), as its callers set it.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rallato.CustomControl.PinkieControls
{
	public class ButtonBase : Button
	{
		public enum Alignments
		{
			Center,
			MiddleCenter,
			BottomLeft
		}

		private Alignments _alignment = Alignments.Center;

		[DefaultValue(Alignments.Center)]
		public Alignments TextAlignment
		{
			get { return _alignment; }
			set
			{
				_alignment = value;
				TextAlign = value == Alignments.BottomLeft ? ContentAlignment.BottomLeft : ContentAlignment.MiddleCenter;
			}
		}
	}

	public class ButtonXP : ButtonBase
	{
		public enum Schemes
		{
			Blue,
			BlueWhite
		}

		private readonly ToolTip _toolTip = new ToolTip();
		private string _hint = string.Empty;
		private Schemes _scheme = Schemes.Blue;
		private Color _textColor = SystemColors.ControlText;
		private Color _borderColor = Color.FromArgb(0, 60, 116);

		public ButtonXP()
		{
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderColor = _borderColor;
		}

		/// <summary>The tool tip shown over the button.</summary>
		public string Hint
		{
			get { return _hint; }
			set { _hint = value ?? string.Empty; _toolTip.SetToolTip(this, _hint); }
		}

		public Schemes Scheme { get { return _scheme; } set { _scheme = value; Invalidate(); } }

		/// <summary>True: the button is drawn in its scheme; false: in its BackColor.</summary>
		public bool DefaultScheme { get; set; }

		public Color TextColor { get { return _textColor; } set { _textColor = value; ForeColor = value; } }

		public Color BorderColor { get { return _borderColor; } set { _borderColor = value; FlatAppearance.BorderColor = value; } }

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!DefaultScheme)
			{
				base.OnPaint(e);
				return;
			}
			Rectangle r = ClientRectangle;
			Color top = _scheme == Schemes.BlueWhite ? Color.White : Color.FromArgb(236, 244, 255);
			Color bottom = _scheme == Schemes.BlueWhite ? Color.FromArgb(214, 228, 250) : Color.FromArgb(176, 200, 240);
			if (r.Width > 0 && r.Height > 0)
				using (Brush b = new LinearGradientBrush(r, top, bottom, LinearGradientMode.Vertical))
					e.Graphics.FillRectangle(b, r);
			ControlPaint.DrawBorder(e.Graphics, r, _borderColor, ButtonBorderStyle.Solid);
			TextFormatFlags flags = TextAlign == ContentAlignment.BottomLeft
				? TextFormatFlags.Bottom | TextFormatFlags.Left
				: TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
			TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? _textColor : SystemColors.GrayText, flags);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
