/*
 * User control whose background is filled with a brush that can be inherited from ancestor
 * controls of the same type. Without its own brush, painting shifts the graphics by the offsets of
 * itself and each inheriting ancestor. The owner's brush is therefore sampled in the owner's
 * coordinates and continues seamlessly across nested controls.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;


namespace DradaVia.MedVisor
{
	[DesignerCategory("Code")]
	class TransformBackgroundControl : UserControl
	{
		Brush backbrush;

		public TransformBackgroundControl()
		{
			// OnPaint fills the whole clip itself, so separate background erasing is turned off.
			SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.Opaque |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Brush BackBrush
		{
			set
			{
				backbrush = value;
				Invalidate();
				// Only direct children of this type are invalidated here.
				foreach (Control c in Controls)
					if (c is TransformBackgroundControl)
						c.Invalidate();
			}
			get
			{
				if (backbrush != null)
					return backbrush;

				TransformBackgroundControl c = Parent as TransformBackgroundControl;
				if (c != null)
					return c.BackBrush;

				return backbrush;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		protected bool BackgroundInherited
		{
			get
			{
				return (backbrush == null);
			}
		}

		protected void TransformFromParents(Graphics g, ref RectangleF rect)
		{
			if (!BackgroundInherited)
				return;

			// Example: a control at (10,20) inside an owner with its own brush translates by
			// (-10,-20) and offsets the rectangle by (10,20). It covers the same pixels while the
			// brush uses owner coordinates, and the loop stops at the first ancestor that has its
			// own brush.
			g.TranslateTransform(-Location.X, -Location.Y);
			rect.Offset(Location);

			TransformBackgroundControl parent = this;
			while ((parent = (parent.Parent as TransformBackgroundControl)) != null)
				if (parent.BackgroundInherited)
				{
					g.TranslateTransform(-parent.Location.X, -parent.Location.Y);
					rect.Offset(parent.Location);
				}
				else
					break;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (backbrush != null)
			{
				e.Graphics.FillRectangle(backbrush, e.ClipRectangle);
			}
			else
			{
				Brush b = BackBrush;

				if (b != null)
				{
					RectangleF new_clip = e.ClipRectangle;
					Matrix old_transform = e.Graphics.Transform;
					TransformFromParents(e.Graphics, ref new_clip);
					e.Graphics.FillRectangle(b, new_clip);
					e.Graphics.Transform = old_transform;
				}
				else
					using (Brush br = new SolidBrush(BackColor))
						e.Graphics.FillRectangle(br, e.ClipRectangle);
			}
			base.OnPaint(e);
		}
	}
}
