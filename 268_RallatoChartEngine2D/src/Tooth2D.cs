/*
 * Represents one tooth slot on a 2D chart: its paint rectangle, selection, visibility, dentition
 * and attached treatments. Setting any position or size property rebuilds a matrix that maps a
 * tooth model space, 72 units wide and 376 tall, onto the paint rectangle, mirrored per quadrant.
 * DrawTooth hands this state to an IToothDrawingHelper in a fixed order and keeps the resulting
 * icon rectangle, which TryGetGlyphKey later hit-tests. Changes that alter the picture invalidate
 * the tooth's rectangle on Parent.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Rallato.Shared;
using Rallato.Shared.Settings.Chart;

using Rallato.Common.Mouth;

namespace Rallato.Chart.Engine2D
{
	////////////////////////////////////////////
	//// Tooth2D Class
	public class Tooth2D
	{
		private ToothDentition m_Dentition;
		private readonly Matrix m_Matrix;
		private bool m_bSelected;
		private RectangleF m_PaintRect = new RectangleF(0, 0, 1, 1);
		private ArrayList m_ToothTreatments = new ArrayList();
		private bool m_Visible = true;

		public Tooth2D(short toothWindowID)
		{
			ToothWindowID = toothWindowID;
			m_Matrix = new Matrix();
			GenerateMatrix();

			//Set the which side this tooth is on
			//This is the window side of the tooth (to the upper left or right)
			if ((ToothWindowID >= 8) && (ToothWindowID < 24))
			{
        // Window IDs 8 to 23 get Left and all others get Right; for example, ID 5 is Right and ID
        // 12 is Left.
        Side1 = ToothPositionSide.Left; //left
			}
			else
			{
        Side1 = ToothPositionSide.Right;
			}

			//Set the Arch and Quadrant enums
			Arch = MouthEnumExtensionHelper.Arch((EToothPosition)((short)(toothWindowID + 1)));
			Quad = MouthEnumExtensionHelper.Quadrant((EToothPosition)((short)(toothWindowID + 1)));
		}

		public Matrix matrix{ get { return m_Matrix; }}

		/// <summary>
		/// Scales model space by width/72 and height/376 and puts the origin at the rectangle's
		/// horizontal centre. Upper teeth (IDs below 16) flip Y, with the origin 360/376 of the way
		/// down; lower teeth keep Y, with the origin 16/376 down. IDs below 8 and from 24 upward
		/// also flip X. Example with top 0 and height 376: an upper tooth maps model y 0 to 360 and
		/// y 350 to 10; a lower tooth maps y 0 to 16 and y 350 to 366.
		/// </summary>
		private void GenerateMatrix()
		{
			m_Matrix.Reset();

			if (ToothWindowID < 8) //up left
			{
				m_Matrix.Scale(-m_PaintRect.Width / 72, -m_PaintRect.Height / 376);
				m_Matrix.Translate(m_PaintRect.Left + (m_PaintRect.Width / 2), m_PaintRect.Height * 360 / 376 + m_PaintRect.Top, MatrixOrder.Append);
			}
			else if (ToothWindowID < 16) //up right
			{
				m_Matrix.Scale(m_PaintRect.Width / 72, -m_PaintRect.Height / 376);
				m_Matrix.Translate(m_PaintRect.Left + (m_PaintRect.Width / 2), m_PaintRect.Height * 360 / 376 + m_PaintRect.Top, MatrixOrder.Append);
			}
			else if (ToothWindowID < 24) //lower right
			{
				m_Matrix.Scale(m_PaintRect.Width / 72, m_PaintRect.Height / 376);
				m_Matrix.Translate(m_PaintRect.Left + (m_PaintRect.Width / 2), m_PaintRect.Height * 16 / 376 + m_PaintRect.Top, MatrixOrder.Append);
			}
			else //lower left
			{
				m_Matrix.Scale(-m_PaintRect.Width / 72, m_PaintRect.Height / 376);
				m_Matrix.Translate(m_PaintRect.Left + (m_PaintRect.Width / 2), m_PaintRect.Height * 16 / 376 + m_PaintRect.Top, MatrixOrder.Append);
			}
		}

	private readonly static int[] TeethMap =
		{
			// Main Teeth (#1 - #16)
			7, 6, 5, 4, 3, 2, 1, 0,
			0, 1, 2, 3, 4, 5, 6, 7,
			//  Primary Teeth (#A - #T)
			8, 9, 10, 11, 12, 13, 14, 15,
			15, 14, 13, 12, 11, 10, 9, 8,
			//  Primary Teeth (#U - #Z)
			20, 19, 18, 17, 16, 16, 17, 18, 19, 20,
			// extra Teeth
			21, 22, 23, 24, 25, 25, 24, 23, 22, 21
		};


		/// <summary>
		/// Returns 26 for the Mouth pseudo-number. Otherwise it returns the TeethMap entry at
		/// InternalToothNumber - 1, so tooth number 1 reads entry 0 and gets image 7.
		/// </summary>
		public int GetToothImageId()
		{
			//reference for image in image list
			if (InternalToothNumber == (int)ERallatoToothNumber.Mouth)
			{
				//UnKnow Tooth has the blank image
				return 26;
			}
			else
			{
      return TeethMap[InternalToothNumber - 1];
			}
		}
		public short ToothWindowID { get; private set; }

		public bool Selected
		{
			get { return m_bSelected; }
			set
			{
				// Only a real change repaints, so setting the same value again costs nothing.
				if (m_bSelected != value)
				{
					m_bSelected = value;
					Invalidate();
				}
			}
		}

		public bool ToothRemoved { get; set; }
		public bool Unerupted { get; set; }

		public short InternalToothNumber
		{
			get
			{
      return (short)ToothWindowIdConvert.To(m_Dentition, ToothWindowID);
			}
		}

		public PointF Location
		{
			get { return m_PaintRect.Location; }
			// Each geometry setter rebuilds the matrix at once, which keeps drawing and hit
			// rectangles in step.
			set { m_PaintRect.Location = value; GenerateMatrix(); }
		}
		public SizeF Size
		{
			get { return m_PaintRect.Size; }
			set { m_PaintRect.Size = value; GenerateMatrix(); }
		}
		public float Left
		{
			get { return m_PaintRect.Left; }
			set { m_PaintRect.X = value; GenerateMatrix(); }
		}
		public float Top
		{
			get { return m_PaintRect.Top; }
			set { m_PaintRect.Y = value; GenerateMatrix(); }
		}
		public float Width
		{
			get { return m_PaintRect.Width; }
			set { m_PaintRect.Width = value; GenerateMatrix(); }
		}

		public float Height
		{
			get { return m_PaintRect.Height; }
			set { m_PaintRect.Height = value; GenerateMatrix(); }
		}

		public RectangleF ToothRectangleF
		{
			get { return m_PaintRect; }
		}
		public Rectangle ToothRectangle
		{
			// Truncates each float, so X 10.7 and width 20.9 become 10 and 20. The integer
			// rectangle can therefore end short of the float one.
			get { return new Rectangle((int)m_PaintRect.X, (int)m_PaintRect.Y, (int)m_PaintRect.Width, (int)m_PaintRect.Height); }
		}

    public IRallatoToothImageSet TeethSet { get; set; }

    public UserControl Parent { get; set; }

    public bool Visible
		{
			get { return m_Visible; }
			set 
      { 
        // Unlike Selected, this invalidates even when the value is unchanged, as long as Parent is
        // set.
        m_Visible = value;
        if (Parent != null)
          Parent.Invalidate(ToothRectangle); 
      }
		}
    public Rallato.Shared.ToothIcons ToothIcons { get; set; }

    public bool IsPointInToothRect(Point p)
		{
			PointF pf = new PointF((float)p.X, (float)p.Y);
			return m_PaintRect.Contains(pf);
		}

		public bool IsPointInToothRect(PointF p)
		{
			return m_PaintRect.Contains(p);
		}

		public bool IsPointInToothRect(int X, int Y)
		{
			PointF pf = new PointF((float)X, (float)Y);
			return m_PaintRect.Contains(pf);
		}

	  private bool IsPointInGlyphRange(PointF p)
	  {
	    return AllGlyphsRect.Contains(p);
	  }

    /// <summary>
    /// Returns false until DrawTooth has stored AllGlyphsRect. Within that area only ToothIconsEx
    /// slots count. They are checked from left to right, and the first slot rectangle containing
    /// the point supplies the key.
    /// </summary>
    public bool TryGetGlyphKey(PointF p, out string key)
    {
	    key = string.Empty;

      if (IsPointInGlyphRange(p))
        if (ToothIcons is ToothIconsEx)
        {
          if ((ToothIcons as ToothIconsEx).LeftRect.Contains(p))
          {
            key = (ToothIcons as ToothIconsEx).LeftKey;
          }
          else if ((ToothIcons as ToothIconsEx).MidLeftRect.Contains(p))
          {
            key = (ToothIcons as ToothIconsEx).MidLeftKey;
          }
          else if ((ToothIcons as ToothIconsEx).MidRightRect.Contains(p))
          {
            key = (ToothIcons as ToothIconsEx).MidRightKey;
          }
          else if ((ToothIcons as ToothIconsEx).RightRect.Contains(p))
          {
            key = (ToothIcons as ToothIconsEx).RightKey;
          }
        }

      return key != string.Empty;
    }

    public bool IntersectsWith(Rectangle rect)
	{
    return m_PaintRect.IntersectsWith(rect);
	}

    /// <summary>
    /// Switches only between Permanent and Primary. It repaints only when the stored dentition
    /// changes, which also changes InternalToothNumber and so the drawn image.
    /// </summary>
    public void SetDentition(EDentitionState eState)
	{
		//Allow only for chage from primary to permanent

		//Current Primary
		if (eState == EDentitionState.Primary)
		{
			//Current is default
			if (m_Dentition == ToothDentition.Permanent)
			{
				m_Dentition = ToothDentition.Primary;
        Parent.Invalidate(ToothRectangle);
			}
		}
		else if (eState == EDentitionState.Permanent) //permanent
		{
			//Current is Primary
			if (m_Dentition == ToothDentition.Primary)
			{
				m_Dentition = ToothDentition.Permanent;
        Parent.Invalidate(ToothRectangle);
      }
		}
	}

	public void AddToothTreatment(ITreatment ToothData)
	{
		m_ToothTreatments.Add(ToothData);
	}

	public void ClearToothTreatments()
	{
		m_ToothTreatments.Clear();
	}
  
    private RectangleF AllGlyphsRect { get; set; }

    /// <summary>
    /// Order matters. The number size is measured before the rectangles that use its height. The
    /// matrix points are transformed before the string rectangle reads them. The string rectangle
    /// is set before the icon rectangle placed against it, and that is set before icons are drawn
    /// into it.
    /// </summary>
    public void DrawTooth(IToothDrawingHelper toothDrawingHelper, PaintOptions paintOpts, ToothDrawTools drawTools)
	{
	    if (!m_Visible)
	    {
	        return;
	    }

	    int real = ToothWindowIdConvert.To(m_Dentition, ToothWindowID);

        //Set the number font size
        toothDrawingHelper.SetNumberStringSize(drawTools);

        // 1. Draw the Selection Highlight
        toothDrawingHelper.DrawHighlightIfToothSelected(m_bSelected);

		toothDrawingHelper.TransformMatrixPointArray();

		// 3. Set the Rectangles used in the draw functions
		toothDrawingHelper.PopulateToothRectangles(paintOpts, drawTools, real, m_PaintRect, ToothWindowID);

		// 4. Draw the Chart Number if it's requested in the Paint Options
		toothDrawingHelper.DrawTheChartNumber(paintOpts, drawTools, m_bSelected, real);

        // 5. Draw the Tooth Icons
        toothDrawingHelper.DrawToothIcons(ToothWindowID, ToothIcons);
            
        // 6. Draw the Tooth
        if (!ToothRemoved)
			{
          // A removed tooth still gets its number, icons and treatments; only the image is
          // skipped.
          TeethSet.DrawTooth(real, GetToothImageId(), toothDrawingHelper);
			}
			
		//7. Draw other tooth data (Tmt Plans, Procedures, Findings, etc)
			toothDrawingHelper.DrawToothTreatments(m_ToothTreatments, real != 1 && real != 17);

        // Stored for TryGetGlyphKey, so hit testing uses the icon rectangle from the latest draw.
        AllGlyphsRect = toothDrawingHelper.IconRect;
	}

    /// <summary>
    /// Side, Side1 and Side2 all read and write the one value kept in Side2.
    /// </summary>
    public ToothPositionSide Side
    {
        get { return Side1; }
    }

	// Side in window
	internal ToothPositionSide Side1
	{
		get { return Side2; }
		set { Side2 = value; }
	}

	public EMouthArch Arch { get; private set; }
    public EMouthQuadrant Quad { get; private set; }


	// This is used to track the side of the mouth locially
    internal ToothPositionSide Side2 { get; set; }

	public void Invalidate()
	{
		if (Parent != null)
			Parent.Invalidate(ToothRectangle);
	}

	}
	///////////////////////////////////////////

}
