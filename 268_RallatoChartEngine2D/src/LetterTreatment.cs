using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rallato.Chart.Engine2D{	
	
	/// <summary>
	/// A letter for a single letter tooth treatment.
	/// </summary>
	internal class LetterTreatment: ITreatment
	{
		private char m_TreatmentChar;
		private TreatmentDrawingTools m_DrawingTools;
		/// <summary>
		/// The corners are in the tooth's local coordinates and are mapped through the current
		/// transform when drawing.
		/// </summary>
		private Point[] m_BoundingPoints = new Point[2]; //Upper Left [0], Lower Right [1];

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="DrawTools"></param>
		public LetterTreatment(TreatmentDrawingTools DrawTools, char c, Point UpperLeft, Point LowerRight)
		{
			m_DrawingTools = DrawTools;
			m_BoundingPoints[0] = UpperLeft;
			m_BoundingPoints[1] = LowerRight;
			m_TreatmentChar = c;
		}

		/// <summary>
		/// Double dispatch draw function.
		/// </summary>
		/// <param name="WinGraphics"></param>
		public void Draw(Graphics WinGraphics)
		{
			const float DEFAULT_FONT_SIZE = 15f;
			
			//Save the current state.
			GraphicsState Prev = WinGraphics.Save();

			//Find out where the points land on the bondary rectangle, it includes OFFSET.
			Point[] BoundingRect = new Point[2];
			BoundingRect[0] = new Point(m_BoundingPoints[0].X,m_BoundingPoints[0].Y);
			BoundingRect[1] = new Point(m_BoundingPoints[1].X,m_BoundingPoints[1].Y);

			// Only the two corners are mapped, so a rotated transform still gives an axis-aligned
			// box spanned by those corners.
			WinGraphics.Transform.TransformPoints(BoundingRect);
			
			// Min and Abs keep the width and height non-negative when the transform flips an axis.
			Rectangle TransformedBoundingRect = new Rectangle(Math.Min(BoundingRect[0].X, BoundingRect[1].X),
				Math.Min(BoundingRect[0].Y, BoundingRect[1].Y),
				Math.Abs(BoundingRect[1].X - BoundingRect[0].X),
				Math.Abs(BoundingRect[1].Y - BoundingRect[0].Y));

			//Reset transformation matrix to the identity matrix
			//This will affect everything draw from now until WinGraphics.Restore() is called
			WinGraphics.Transform = new Matrix();

			//Find the real font size we need to use.
			Font SizeCheckFont = new Font("Arial", DEFAULT_FONT_SIZE, FontStyle.Bold, GraphicsUnit.Point);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			// The font is scaled in proportion to its measured height. For example, a 30 pixel
			// tall box with a 24 pixel measured height gives 15 * 30 / 24 = 18.75 points.
			SizeF SizeCheck = WinGraphics.MeasureString(m_TreatmentChar.ToString(), SizeCheckFont); 
			float size = DEFAULT_FONT_SIZE * TransformedBoundingRect.Height / SizeCheck.Height;
			// An empty or flat box would give zero, which Font rejects, so the size is clamped to
			// 1.
			if(size < 1)
			{
				size = 1;
			}
			SizeCheckFont.Dispose();
			SizeCheckFont = new Font("Arial", size, FontStyle.Bold, GraphicsUnit.Point);

			// The brush is shared and owned by the drawing tools, so only the font is disposed
			// here.
			WinGraphics.DrawString(m_TreatmentChar.ToString(), SizeCheckFont, m_DrawingTools.GetBrush(TreatmentFillType.Solid), TransformedBoundingRect, format);
			
			SizeCheckFont.Dispose();

			//Restore back to the right transformation matrix.
			WinGraphics.Restore(Prev);
		}
	}

	/// <summary>
	/// Sealant treatment, a specific case of the letter treatments, this one has an 'S'.
	/// </summary>
	internal class SealantTreatment: LetterTreatment
	{
		/// <summary>
		/// The 'S' box spans 40 by 50 units, centred on x 0.
		/// </summary>
		public SealantTreatment(TreatmentDrawingTools DrawTools):base(DrawTools, 'S', new Point(-20, 65), new Point(20, 115)){}
	}

	/// <summary>
	/// Watch treatment, a specific case of the letter treatments, this one has a 'W'.
	/// </summary>
	internal class WatchTreatment: LetterTreatment
	{
		public WatchTreatment(TreatmentDrawingTools DrawTools):base(DrawTools, 'W', new Point(-20, 280), new Point(20, 320)){}
	}

	internal class UneruptedTreatment: LetterTreatment
	{
		/// <summary>
		/// This uses the same box as sealant, so the two marks draw in the same place.
		/// </summary>
		public UneruptedTreatment(TreatmentDrawingTools DrawTools):base(DrawTools, 'U', new Point(-20, 65), new Point(20, 115)){}
	}
}
