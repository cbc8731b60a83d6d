/*
 * Decodes a binary paint record into a list of shapes and colour commands, then draws them in
 * order. The ToothTreatment constructor reads CmdCount commands, each a type byte followed by its
 * own data, which the matching shape class reads from the shared reader. Draw walks the list, and
 * each colour command replaces the pen and brush for the shapes after it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;

using Rallato.Common.Mouth;
using Rallato.PORep.Chart;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.Engine2D
{
	//// Private Painting Type classes
	internal class PaintPolygon : IPaintShape
	{
		private readonly Point[] m_Points;
		private readonly TreatmentFillType m_FillType;

		/// <summary>
		/// Data is an Int16 point count, then that many pairs of Int32 X and Y, so a 3-point
		/// polygon takes 2 + 24 bytes.
		/// </summary>
		public PaintPolygon(BinaryReader dataReader, TreatmentFillType FillType)
		{
			//Read the points in the polygon
			short points = dataReader.ReadInt16();
			m_FillType = FillType;
			m_Points = new Point[points];
			for (int i = 0; i < points; i++)
			{
				m_Points[i] = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
			}
		}

		/// <summary>
		/// Fills unless the type is None, and outlines unless it is Solid or SolidTranslucent. So
		/// None gives only an outline, the solid types only a fill, and any other type both.
		/// </summary>
		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			if (m_FillType != TreatmentFillType.None)
				g.FillPolygon(DrawBrush, m_Points);

			if (m_FillType != TreatmentFillType.Solid && m_FillType != TreatmentFillType.SolidTranslucent)
				g.DrawPolygon(DrawPen, m_Points);
		}

	}

	internal class PaintPolyline : IPaintShape
	{
		private readonly Point[] m_Points;

		public PaintPolyline(BinaryReader dataReader)
		{
			//Read the points in the polygon
			short points = dataReader.ReadInt16();
			m_Points = new Point[points];
			for (int i = 0; i < points; i++)
				m_Points[i] = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
		}

		public PaintPolyline(Point[] Points)
		{
			m_Points = Points;
		}

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			g.DrawLines(DrawPen, m_Points);
		}

	}

	internal class PaintCircle : IPaintShape
	{
		private readonly Rectangle m_BoundingRect;
		private readonly TreatmentFillType m_FillType;

		/// <summary>
		/// Reads an Int16 and two Int32 points, 18 bytes in all; the points are opposite corners,
		/// so (10,20) and (30,50) give a 20 by 30 rectangle at (10,20).
		/// </summary>
		public PaintCircle(BinaryReader dataReader, TreatmentFillType FillType)
		{
			//This is unused
			dataReader.ReadInt16();

			//Set the type of fill
			m_FillType = FillType;

			//Read the next two points for the start of the circle data
			Point SPoint = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
			Point EPoint = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());

			//Create the Bounding Rectangle
			m_BoundingRect = new Rectangle(SPoint.X, SPoint.Y, EPoint.X - SPoint.X, EPoint.Y - SPoint.Y);
		}

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			if (m_FillType != TreatmentFillType.None)
				g.FillEllipse(DrawBrush, m_BoundingRect);

			if (m_FillType != TreatmentFillType.Solid && m_FillType != TreatmentFillType.SolidTranslucent)
				g.DrawEllipse(DrawPen, m_BoundingRect);
		}
	}

	internal class PaintColor : IPaintShape
	{
		private Color m_Color;

		/// <summary>
		/// Three bytes in red, green, blue order; alpha is always 255.
		/// </summary>
		public PaintColor(BinaryReader dataReader)
		{
			//Read the color to change to
			m_Color = Color.FromArgb(dataReader.ReadByte(), dataReader.ReadByte(), dataReader.ReadByte());
		}

		public PaintColor(Color NewColor)
		{
			m_Color = NewColor;
		}

		public Color NewColor
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			//This is handled in ToothTreatment.  Did this to be safe
		}
	}

	////////////////////////////////////////////

	////////////////////////////////////////////
	//// ToothTreatment Class
	internal class ToothTreatment : ITreatment
	{
		private readonly ArrayList m_PaintShapes;

		private readonly TreatmentFillType m_FillType;
		private readonly TreatmentPenType m_PenType;
		private Pen m_CurrentPen;
		private Brush m_CurrentBrush;

		private readonly TreatmentDrawingTools m_DrawingTools;

		public ToothTreatment(TreatmentFillType FillType, TreatmentPenType PenType, TreatmentDrawingTools DrawTools, Paint2dRecord PaintData)
		{
			m_PaintShapes = new ArrayList();

			// Solid becomes SolidTranslucent before any shape is read, so polygons and circles
			// keep the converted type and get the matching brush.
			if (RegFuncs.GetAppSettingsBool("Chart", "UseTransparentSolid", false))
			{
				if (FillType == TreatmentFillType.Solid)
				{
					m_FillType = TreatmentFillType.SolidTranslucent;
				}
				else
				{
					m_FillType = FillType;
				}
			}
			else
			{
				m_FillType = FillType;
			}


			m_PenType = PenType;
			m_DrawingTools = DrawTools;

			//Read in the data
			BinaryReader readStream = new BinaryReader(new MemoryStream(PaintData.Data, 0, PaintData.Data.Length, false, false));
			// Commands are read in sequence from one reader, so each shape must consume all of its
			// bytes for the next type byte to line up.
			for (int i = 0; i < PaintData.CmdCount; i++)
			{
				EPaintCommandType CmdType = (EPaintCommandType)readStream.ReadByte();
				switch (CmdType)
				{
					case EPaintCommandType.Polygon:
						m_PaintShapes.Add(new PaintPolygon(readStream, m_FillType));
						break;

					case EPaintCommandType.Polyline:
						m_PaintShapes.Add(new PaintPolyline(readStream));
						break;

					case EPaintCommandType.Circle:
						m_PaintShapes.Add(new PaintCircle(readStream, m_FillType));
						break;

					case EPaintCommandType.Color:
						m_PaintShapes.Add(new PaintColor(readStream));
						break;
				}
			}
		}

		/// <summary>
		/// Starts with the pen and brush the drawing tools give for this pen and fill type. A
		/// colour command swaps in new ones for the shapes after it: Color red, Polygon, Color
		/// blue, Polyline draws the polygon red and the polyline blue. Only pens and brushes
		/// created here are disposed, each when replaced or at the end.
		/// </summary>
		public void Draw(Graphics WinGraphics)
		{
			bool ColorChange = false;

			m_CurrentPen = m_DrawingTools.GetPen(m_PenType);

			m_CurrentBrush = m_DrawingTools.GetBrush(m_FillType);

			//Draw the data
			foreach (IPaintShape shape in m_PaintShapes)
			{
				//Skip over Color until the Polygon or Polyline command is drawn
				if (shape is PaintColor)
				{
					//Dispose of the Pen and Brush if it's changing the Color
					if (ColorChange)
					{
						m_CurrentPen.Dispose();
						m_CurrentBrush.Dispose();
					}
					//Create the new Pen and Brush
					m_CurrentPen = new Pen(((PaintColor)shape).NewColor);
					m_CurrentBrush = new SolidBrush(((PaintColor)shape).NewColor);

					ColorChange = true;
				}
				else
				{
					shape.Draw(WinGraphics, m_CurrentPen, m_CurrentBrush);
				}
			}
			
			if (ColorChange)
			{
				m_CurrentPen.Dispose();
				m_CurrentBrush.Dispose();
			}
		}
	}
}
