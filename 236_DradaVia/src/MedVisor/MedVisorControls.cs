using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DradaVia.MedVisor
{
	/// <summary>A panel painted with a brush of its own or with its nearest ancestor's (TransformBackgroundControl).</summary>
	[DesignerCategory("Code")]
	internal class BackBrushPanel : TransformBackgroundControl
	{
	}

	/// <summary>
	/// The viewer's flat button: a rounded face in BackColor with its image (or text) centred, drawn pressed
	/// while Sunken or held down, and greyed when disabled. Double clicks are raised only with AllowDoubleClicks.
	/// </summary>
	[DesignerCategory("Code")]
	internal class SquareButton : TransformBackgroundControl
	{
		private Image image;
		private bool sunken;
		private bool pressed;

		public SquareButton()
		{
			SetStyle(ControlStyles.StandardDoubleClick, false);
			SetStyle(ControlStyles.Selectable, false);
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool Sunken
		{
			get { return sunken; }
			set { sunken = value; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool AllowDoubleClicks
		{
			get { return GetStyle(ControlStyles.StandardDoubleClick); }
			set { SetStyle(ControlStyles.StandardDoubleClick, value); }
		}

		protected virtual GraphicsPath Shape(Rectangle bounds)
		{
			GraphicsPath gp = new GraphicsPath();
			Utility.AddRoundedRect(gp, bounds, 5f, 0f);
			return gp;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) { pressed = true; Invalidate(); }
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			bool down = (sunken || pressed) && Enabled;
			using (GraphicsPath gp = Shape(r))
			{
				using (Brush face = new SolidBrush(down ? ControlPaint.Dark(BackColor, 0.1f) : BackColor))
					g.FillPath(face, gp);
				g.DrawPath(MedVisorGraphics.BorderPen, gp);
			}
			int shift = down ? 1 : 0;
			if (image != null)
			{
				Point p = new Point((Width - image.Width) / 2 + shift, (Height - image.Height) / 2 + shift);
				if (Enabled)
					g.DrawImage(image, p.X, p.Y, image.Width, image.Height);
				else
					ControlPaint.DrawImageDisabled(g, image, p.X, p.Y, BackColor);
			}
			if (!string.IsNullOrEmpty(Text))
			{
				Rectangle tr = ClientRectangle;
				tr.Offset(shift, shift);
				TextRenderer.DrawText(g, Text, Font, tr, Enabled ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}

	/// <summary>A SquareButton with a round face (the play, previous and next buttons).</summary>
	[DesignerCategory("Code")]
	internal class CircularButton : SquareButton
	{
		protected override GraphicsPath Shape(Rectangle bounds)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddEllipse(bounds);
			return gp;
		}
	}

	/// <summary>
	/// The scrub bar: a groove with a thumb between Minimum and Maximum. Dragging moves the thumb and raises
	/// Scroll (ThumbTrack while dragging, EndScroll on release).
	/// </summary>
	[DesignerCategory("Code")]
	internal class MedvisorTrackBar : TransformBackgroundControl
	{
		private const int ThumbWidth = 14;
		private int _min;
		private int _max = 100;
		private int _value;
		private bool dragging;

		public event ScrollEventHandler Scroll;

		public int Minimum
		{
			get { return _min; }
			set { _min = value; if (_max < _min) _max = _min; Value = _value; }
		}

		public int Maximum
		{
			get { return _max; }
			set { _max = value; if (_min > _max) _min = _max; Value = _value; }
		}

		public int Value
		{
			get { return _value; }
			set { _value = Math.Max(_min, Math.Min(_max, value)); Invalidate(); }
		}

		private int ValueAt(int x)
		{
			int span = Width - ThumbWidth;
			if (span <= 0 || _max == _min)
				return _min;
			return _min + (int)Math.Round((double)(x - ThumbWidth / 2) * (_max - _min) / span);
		}

		private void Track(int x, ScrollEventType type)
		{
			int old = _value;
			Value = ValueAt(x);
			if (Scroll != null)
				Scroll(this, new ScrollEventArgs(type, old, _value));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && Enabled)
			{
				dragging = true;
				Track(e.X, ScrollEventType.ThumbTrack);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragging)
				Track(e.X, ScrollEventType.ThumbTrack);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (dragging)
			{
				dragging = false;
				Track(e.X, ScrollEventType.EndScroll);
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			int mid = Height / 2;
			Rectangle groove = new Rectangle(ThumbWidth / 2, mid - 3, Math.Max(1, Width - ThumbWidth), 6);
			g.FillRectangle(Brushes.White, groove);
			g.DrawRectangle(MedVisorGraphics.BorderPen, groove);
			int x = _max == _min ? 0 : (int)((long)(_value - _min) * (Width - ThumbWidth) / (_max - _min));
			Rectangle thumb = new Rectangle(x, mid - Height / 3, ThumbWidth, 2 * Height / 3);
			using (GraphicsPath gp = new GraphicsPath())
			{
				Utility.AddRoundedRect(gp, thumb, 4f, 0f);
				g.FillPath(Enabled ? Brushes.SteelBlue : Brushes.Gray, gp);
				g.DrawPath(MedVisorGraphics.BorderPen, gp);
			}
		}
	}

	/// <summary>A label whose text, when wider than the label, scrolls across it.</summary>
	[DesignerCategory("Code")]
	public class ScrollingLabel : Label
	{
		private readonly Timer timer = new Timer();
		private int offset;

		public ScrollingLabel()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			timer.Interval = 50;
			timer.Tick += delegate
			{
				int textWidth = TextRenderer.MeasureText(Text, Font).Width;
				offset = textWidth > Width ? (offset + 1) % (textWidth + 20) : 0;
				Invalidate();
			};
			timer.Start();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (offset == 0)
			{
				base.OnPaint(e);
				return;
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, new Point(-offset, 0), ForeColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Shows one control at a time, sized to fill the panel, or to the largest centred rectangle of a given
	/// aspect ratio. Other controls that a caller adds (such as a message label) are left where they are.
	/// </summary>
	[DesignerCategory("Code")]
	internal class SizingContentPanel : TransformBackgroundControl
	{
		private Control shown;
		private float aspect;

		public void ShowControl(Control c)
		{
			ShowControl(c, 0f);
		}

		public void ShowControl(Control c, float aspectRatio)
		{
			aspect = aspectRatio;
			if (c != shown || Controls.Count != 1 || (c != null && Controls[0] != c))
			{
				Controls.Clear();
				if (c != null)
					Controls.Add(c);
				shown = c;
			}
			if (c != null)
				c.Visible = true;
			PlaceShown();
		}

		private void PlaceShown()
		{
			if (shown == null)
				return;
			Rectangle r = ClientRectangle;
			if (aspect > 0 && r.Width > 0 && r.Height > 0)
			{
				int w = r.Width, h = (int)(r.Width / aspect);
				if (h > r.Height) { h = r.Height; w = (int)(r.Height * aspect); }
				r = new Rectangle((r.Width - w) / 2, (r.Height - h) / 2, w, h);
			}
			shown.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			shown.Bounds = r;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			PlaceShown();
		}
	}
}
