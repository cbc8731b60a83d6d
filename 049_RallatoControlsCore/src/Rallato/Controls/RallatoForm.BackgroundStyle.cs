// The suite's own base form (continued): its background, plain colour or a gradient of its BackColor
// (as RallatoGroupBox draws its own).
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public partial class RallatoForm
	{
		private ERallatoBackgroundStyle _backgroundStyle = ERallatoBackgroundStyle.Color;

		public ERallatoBackgroundStyle BackgroundStyle
		{
			get { return _backgroundStyle; }
			set { _backgroundStyle = value; Invalidate(); }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (_backgroundStyle != ERallatoBackgroundStyle.Gradient && _backgroundStyle != ERallatoBackgroundStyle.GradientInverted
				|| ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
			{
				base.OnPaintBackground(e);
				return;
			}
			Color light = ControlPaint.LightLight(BackColor);
			bool inverted = _backgroundStyle == ERallatoBackgroundStyle.GradientInverted;
			using (var brush = new LinearGradientBrush(ClientRectangle, inverted ? BackColor : light, inverted ? light : BackColor, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
		}
	}
}
