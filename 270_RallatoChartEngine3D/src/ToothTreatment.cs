/*
 * Holds the 2D shapes of a tooth treatment drawing and paints them with GDI+. Shapes are read from
 * a binary stream or built from points. ToothTreatment walks its PaintShapes list in order: a
 * PaintColor entry swaps the current pen and brush for the shapes after it, and every other entry
 * draws with the pen and brush that are current. TreatmentDrawingTools supplies the starting pen
 * and brush, indexed by the pen and fill type enums.
 */
using System;
using Microsoft.DirectX.Direct3D;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rallato.Chart.Engine3D
{
	internal class PaintPolygon : IPaintShape
	{
		private readonly Point[] m_Points;
		private readonly GraphicsPath m_Path;
		private readonly TreatmentFillType m_FillType;
		/// <summary>
		/// Stream layout is an Int16 point count followed by that many pairs of Int32 x and y. A
		/// negative count makes the array allocation throw.
		/// </summary>
		public PaintPolygon(BinaryReader dataReader, TreatmentFillType FillType)
		{
			Int16 NumPoints = dataReader.ReadInt16();
			m_FillType = FillType;
			m_Points = new Point[NumPoints];
			for(int i = 0; i < NumPoints; i++)
			{
				m_Points[i] = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
			}
		}

		/// <summary>
		/// Only one of m_Path and m_Points is set, depending on the constructor, and Draw prefers
		/// the path when it is present.
		/// </summary>
		public PaintPolygon(GraphicsPath points, TreatmentFillType FillType)
		{
			m_FillType = FillType;
			m_Path = points;
		}

		public PaintPolygon(Point[] points, TreatmentFillType FillType)
		{
			m_FillType = FillType;
			m_Points = points;
		}

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			//First fill it on the inside.
			if(this.m_FillType != TreatmentFillType.None)
			{
				if(this.m_Path != null)
					g.FillPath(DrawBrush, this.m_Path);
				else
					g.FillPolygon(DrawBrush, this.m_Points);
            }
		}
	}

	internal class PaintPolyline : IPaintShape
	{
		private readonly Point[] m_Points;

		/// <summary>
		/// Uses the same stream layout as PaintPolygon: an Int16 count, then Int32 x,y pairs.
		/// </summary>
		public PaintPolyline(BinaryReader dataReader)
		{
			Int16 NumPoints = dataReader.ReadInt16();
			m_Points = new Point[NumPoints];
			for(int i = 0; i < NumPoints; i++)
			{
				m_Points[i] = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
			}
		}

		public PaintPolyline(Point[] Points)
		{
			this.m_Points = Points;
		}

		//Points and Graphics.DrawLines here
		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			//No "Fill" on a polyline, just "Outline"
			g.DrawLines(DrawPen, m_Points);
		}
	}

	internal class PaintCircle : IPaintShape
	{
		private Rectangle m_BoundingRect;
		private readonly TreatmentFillType m_FillType;

		/// <summary>
		/// The leading Int16 is read only to step past it. The upper-left and lower-right corners
		/// follow as Int32 pairs, so UL (10,20) and LR (50,60) give a 40 by 40 rectangle at
		/// (10,20).
		/// </summary>
		public PaintCircle(BinaryReader dataReader, TreatmentFillType FillType)
		{
			//Expected Block Size
			dataReader.ReadInt16();
			m_FillType = FillType;
			Point UL = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
			Point LR = new Point(dataReader.ReadInt32(), dataReader.ReadInt32());
			m_BoundingRect = new Rectangle(UL.X, UL.Y, LR.X - UL.X, LR.Y - UL.Y);
		}

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			// Fills unless the type is None and outlines unless it is Solid or SolidTranslucent.
			// Hatched and dotted fills therefore get both, and None gets only the outline.
			if(m_FillType != TreatmentFillType.None)
				g.FillEllipse(DrawBrush, m_BoundingRect);

			if(m_FillType != TreatmentFillType.Solid && m_FillType != TreatmentFillType.SolidTranslucent)
				g.DrawEllipse(DrawPen, m_BoundingRect);
		}
	}

	internal class PaintColor:IPaintShape
	{
		public PaintColor(BinaryReader dataReader)
		{
			// Reads three bytes in red, green, blue order, and alpha is fully opaque.
			NewColor = Color.FromArgb(dataReader.ReadByte(), dataReader.ReadByte(), dataReader.ReadByte());
		}

		public PaintColor(Color NewColor)
		{
			this.NewColor = NewColor;
        }

		public Color NewColor
		{
			get; set;
		}
		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			//No drawing here, this is a state change
		}
	}

	/// <summary>
	/// Draws an ordered list of entries. Every entry must implement IPaintShape, because any other
	/// item becomes null at the cast and throws.
	/// </summary>
	internal class ToothTreatment : ITreatment
	{
		public ArrayList PaintShapes { get; set; } = new ArrayList();

		private readonly TreatmentFillType m_FillType;
		private readonly TreatmentPenType m_PenType;
		private Pen m_CurrentPen;
		private Brush m_CurrentBrush;
		
		private readonly TreatmentDrawingTools m_DrawingTools;
		public ToothTreatment(TreatmentFillType FillType, TreatmentPenType PenType, TreatmentDrawingTools DrawTools)
		{
			this.m_FillType = FillType;
			this.m_PenType = PenType;
			this.m_DrawingTools = DrawTools;
        }

		//Go through and tell all the shapes to draw
		public void Draw(Graphics WinGraphics)
		{
			bool m_Changed = false;
			// The starting pen and brush belong to the shared TreatmentDrawingTools and are not
			// disposed here. m_Changed stays false until a PaintColor replaces them with objects
			// this method owns.
			this.m_CurrentPen = this.m_DrawingTools.GetPen(this.m_PenType);
			this.m_CurrentBrush = this.m_DrawingTools.GetBrush(this.m_FillType);

			IEnumerator ie = this.PaintShapes.GetEnumerator();
			while(ie.MoveNext())
			{
				//First, if it is a color change, do not call draw, rather just change the pen & brush
				if((ie.Current is PaintColor))
				{
					//IF we changed our setup before, lets clean up
					if(m_Changed)
					{
						this.m_CurrentPen.Dispose();
						this.m_CurrentBrush.Dispose();
					}

					//Setup a new pen and brush
					this.m_CurrentPen = new Pen((ie.Current as PaintColor).NewColor);
					this.m_CurrentBrush = new SolidBrush((ie.Current as PaintColor).NewColor);

					//Need to know to clean this up at the end
					m_Changed = true;
				}
				else //not a color, lets go ahead and draw!
				{
					(ie.Current as IPaintShape).Draw(WinGraphics, this.m_CurrentPen, this.m_CurrentBrush);
				}
			}

			//Clean up if we changed it up
			if(m_Changed)
			{
				// Disposes only the last pair created from a PaintColor, because earlier pairs
				// were disposed when they were replaced.
				this.m_CurrentPen.Dispose();
				this.m_CurrentBrush.Dispose();

			}
		}			
	}

	/// <summary>
	/// This class holds the standard brushes and pens to use in the program
	/// </summary>
	internal class TreatmentDrawingTools : IDisposable
	{
		/// <summary>
		/// Indexed by the integer value of TreatmentFillType and TreatmentPenType. GetBrush and
		/// GetPen hand out these shared instances, so callers must not dispose them.
		/// </summary>
		private readonly Brush[] m_Brushes = new Brush[7];
		private readonly Pen[] m_Pens = new Pen[2];

		public TreatmentDrawingTools(Color DrawColor)
		{
			this.CreateBrushes(DrawColor);
			this.CreatePens(DrawColor);
		}

		private void CreateBrushes(Color DrawColor)
		{
			this.m_Brushes[(int)TreatmentFillType.Hatched] = new HatchBrush(HatchStyle.BackwardDiagonal, DrawColor, Color.White);
            this.m_Brushes[(int)TreatmentFillType.Dotted] = new HatchBrush(HatchStyle.DottedDiamond, DrawColor, Color.White);
			this.m_Brushes[(int)TreatmentFillType.Solid] = new SolidBrush(DrawColor);
			this.m_Brushes[(int)TreatmentFillType.SolidTranslucent] = new SolidBrush(Color.White);
			
			// Image.FromFile resolves the relative name against the working directory and throws
			// if the file is missing, which aborts the constructor.
			this.m_Brushes[(int)TreatmentFillType.HatchedTexture] = new TextureBrush(Image.FromFile(@"Lines.png"));

			this.m_Brushes[(int)TreatmentFillType.DottedTexture] = new TextureBrush(Image.FromFile(@"Dotted.png"));
		}

		private void CreatePens(Color DrawColor)
		{
			this.m_Pens[(int)TreatmentPenType.Thick] = new Pen(DrawColor, 3);
			this.m_Pens[(int)TreatmentPenType.Thick].Alignment = PenAlignment.Inset;
            this.m_Pens[(int)TreatmentPenType.Thin] = new Pen(DrawColor, 1);
			this.m_Pens[(int)TreatmentPenType.Thin].Alignment = PenAlignment.Inset;
		}

		/// <summary>
		/// Rebuilds every brush and pen in the arrays, so instances handed out earlier are no
		/// longer the ones stored.
		/// </summary>
		public void ChangeColor(Color newColor)
		{
			CreateBrushes(newColor);
			CreatePens(newColor);
		}

		public Brush GetBrush(TreatmentFillType BrushType)
		{
			// None has no brush, so callers get null and must skip filling, as the shapes' Draw
			// methods do.
			if(BrushType == TreatmentFillType.None)
				return null;
			else
				return m_Brushes[(int)BrushType];
		}

		public Pen GetPen(TreatmentPenType PenType)
		{
			return m_Pens[(int)PenType];
		}

		private void DestroyBrushes()
		{
			for(int i = 0; i < m_Brushes.Length; i++)
			{
				if(m_Brushes[i] != null)
					m_Brushes[i].Dispose();
                // Clearing each slot makes a second Dispose do nothing, and makes GetBrush return
                // null afterwards.
                m_Brushes[i] = null;
            }
        }

		private void DestroyPens()
		{
			for(int i = 0; i < m_Pens.Length; i++)
			{
				if(m_Pens[i] != null)
					m_Pens[i].Dispose();
                m_Pens[i] = null;
            }
        }

		#region IDisposable Members

		public void Dispose()
		{
			//Clean up our Brushes & Pens.
			DestroyBrushes();
			DestroyPens();
		}

		#endregion
	}
}
