// The suite's own extended progress bar (not in the tree): a bar filled from Minimum to Value in the
// foreground colour, with only the members that its callers set.
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.CustomControl.ProgressBar
{
	public enum Orientation
	{
		Horizontal,
		Vertical
	}

	public class ProgressBarEx : Control
	{
		private int _minimum;
		private int _maximum = 100;
		private int _value;

		public ProgressBarEx()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Image BackgroundBitmap { get; set; }
		public Color BackgroundColor { get; set; } = SystemColors.Control;
		public Border3DStyle Border3D { get; set; } = Border3DStyle.Flat;
		public Color BorderColor { get; set; } = SystemColors.Highlight;
		public bool Enable3DBorder { get; set; }
		public Image ForegroundBitmap { get; set; }
		public Color ForegroundColor { get; set; } = SystemColors.Highlight;
		public Color GradientStartColor { get; set; }
		public Color GradientMiddleColor { get; set; }
		public Color GradientEndColor { get; set; }
		public Orientation Orientation { get; set; }
		public string ProgressText { get; set; } = string.Empty;
		public Color ProgressTextColor { get; set; }
		public Color ProgressTextHiglightColor { get; set; }
		public bool ShowProgressText { get; set; }
		public bool Smooth { get; set; }
		public int Step { get; set; } = 1;
		public int WaitingGradientSize { get; set; }
		public int WaitingSpeed { get; set; }
		public int WaitingStep { get; set; }

		public int Minimum { get { return _minimum; } set { _minimum = value; Value = _value; } }
		public int Maximum { get { return _maximum; } set { _maximum = value; Value = _value; } }

		public int Value
		{
			get { return _value; }
			set
			{
				_value = value < _minimum ? _minimum : value > _maximum ? _maximum : value;
				Invalidate();
			}
		}

		public void PerformStep()
		{
			Value = _value + Step;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			using (Brush b = new SolidBrush(BackgroundColor)) e.Graphics.FillRectangle(b, r);
			int range = _maximum - _minimum;
			if (range > 0)
			{
				Rectangle fill = Orientation == Orientation.Horizontal
					? new Rectangle(r.X, r.Y, r.Width * (_value - _minimum) / range, r.Height)
					: new Rectangle(r.X, r.Bottom - r.Height * (_value - _minimum) / range, r.Width, r.Height * (_value - _minimum) / range);
				using (Brush b = new SolidBrush(ForegroundColor)) e.Graphics.FillRectangle(b, fill);
			}
			ControlPaint.DrawBorder(e.Graphics, r, BorderColor, ButtonBorderStyle.Solid);
			if (ShowProgressText && !string.IsNullOrEmpty(ProgressText))
				TextRenderer.DrawText(e.Graphics, ProgressText, Font, r, ProgressTextColor.IsEmpty ? ForeColor : ProgressTextColor,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
