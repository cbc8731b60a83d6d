// The suite's own group box (not in the tree): a GroupBox whose title bar and background are drawn in
// the style that the callers' designers set. Only the members that the callers use.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rallato.Controls
{
	/// <summary>How a RallatoGroupBox fills its background.</summary>
	public enum ERallatoBackgroundStyle
	{
		Color,
		Gradient,
		GradientInverted,
		ImageGradient,
		OutlookGroup
	}

	/// <summary>Where and in which direction a RallatoGroupBox draws its title.</summary>
	public enum ETextOrientation
	{
		Horizontal,
		Left,
		BottomTop,
		TopLeft,
		OutsideTopHorz
	}

	public class RallatoGroupBox : GroupBox
	{
		private ERallatoBackgroundStyle _style = ERallatoBackgroundStyle.Color;
		private ETextOrientation _orientation = ETextOrientation.Horizontal;
		private LinearGradientMode _gradientMode = LinearGradientMode.Vertical;
		private Color _titleBarColor = SystemColors.ControlDark;
		private bool _gradientInTitle;
		private Color _gradientColor1 = Color.FromArgb(209, 209, 209);
		private Color _gradientColor2 = Color.White;

		public RallatoGroupBox()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		[DefaultValue(ERallatoBackgroundStyle.Color)]
		public ERallatoBackgroundStyle GroupBoxStyle { get { return _style; } set { _style = value; Invalidate(); } }

		[DefaultValue(ETextOrientation.Horizontal)]
		public ETextOrientation TextOrientation { get { return _orientation; } set { _orientation = value; Invalidate(); } }

		[DefaultValue(LinearGradientMode.Vertical)]
		public LinearGradientMode LinearGradientMode { get { return _gradientMode; } set { _gradientMode = value; Invalidate(); } }

		public Color TitleBarColor { get { return _titleBarColor; } set { _titleBarColor = value; Invalidate(); } }

		[DefaultValue(false)]
		public bool UseBackgroundGradientInTitle { get { return _gradientInTitle; } set { _gradientInTitle = value; Invalidate(); } }

		/// <summary>The gradient's first colour (top or left), used by the gradient styles.</summary>
		public Color GradientColor1 { get { return _gradientColor1; } set { _gradientColor1 = value; Invalidate(); } }

		/// <summary>The gradient's second colour.</summary>
		public Color GradientColor2 { get { return _gradientColor2; } set { _gradientColor2 = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle all = ClientRectangle;
			if (all.Width <= 0 || all.Height <= 0)
				return;
			Color light = _gradientColor2;
			switch (_style)
			{
				case ERallatoBackgroundStyle.Color:
					using (Brush b = new SolidBrush(BackColor)) e.Graphics.FillRectangle(b, all);
					break;
				case ERallatoBackgroundStyle.GradientInverted:
					using (Brush b = new LinearGradientBrush(all, _gradientColor2, _gradientColor1, _gradientMode)) e.Graphics.FillRectangle(b, all);
					break;
				default:
					using (Brush b = new LinearGradientBrush(all, _gradientColor1, _gradientColor2, _gradientMode)) e.Graphics.FillRectangle(b, all);
					break;
			}
			Size textSize = TextRenderer.MeasureText(Text, Font);
			bool vertical = _orientation == ETextOrientation.Left || _orientation == ETextOrientation.BottomTop;
			Rectangle title = vertical
				? new Rectangle(0, 0, textSize.Height + 4, all.Height)
				: new Rectangle(0, 0, all.Width, textSize.Height + 4);
			if (_orientation != ETextOrientation.OutsideTopHorz && _orientation != ETextOrientation.TopLeft)
			{
				if (_gradientInTitle)
					using (Brush b = new LinearGradientBrush(title, light, _titleBarColor, _gradientMode)) e.Graphics.FillRectangle(b, title);
				else
					using (Brush b = new SolidBrush(_titleBarColor)) e.Graphics.FillRectangle(b, title);
			}
			ControlPaint.DrawBorder(e.Graphics, all, _titleBarColor, ButtonBorderStyle.Solid);
			if (string.IsNullOrEmpty(Text))
				return;
			using (Brush tb = new SolidBrush(ForeColor))
			{
				if (vertical)
				{
					var state = e.Graphics.Save();
					e.Graphics.TranslateTransform(2, all.Height - 4);
					e.Graphics.RotateTransform(-90);
					e.Graphics.DrawString(Text, Font, tb, 0, 0);
					e.Graphics.Restore(state);
				}
				else
				{
					e.Graphics.DrawString(Text, Font, tb, 4, 2);
				}
			}
		}
	}
}
