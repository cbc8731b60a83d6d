/*
 * ToothDrawTools holds the font, pen and brushes for tooth numbers and disposes any of them it
 * replaces. ToothDrawingHelper draws one tooth at a time against its Graphics and Matrix. It keeps
 * measured sizes and computed rectangles in fields between calls, so its methods depend on order:
 * measure the number size, transform the matrix points, populate the rectangles, then draw.
 * Highlights and treatments are drawn under the matrix in model space; numbers and icons are drawn
 * in device coordinates.
 */
using System;
using System.Collections;
using System.Drawing;
using Rallato.Shared;
using Rallato.Shared.Settings.Chart;
using Rallato.Common.Mouth;

namespace Rallato.Chart.Engine2D
{
	public class ToothDrawTools
	{
		private Font m_NumberFont;
		private Pen m_CirclePen;
		private SolidBrush m_SelectionBrush;
		private SolidBrush m_NumberBrush;

		public ToothDrawTools()
		{
			m_NumberFont = null;
			m_CirclePen = null;
			m_SelectionBrush = null;
			m_NumberBrush = null;
		}

		public ToothDrawTools(Font NumberFont, Pen CirclePen, SolidBrush SelectionBrush, SolidBrush NumberBrush)
		{
			m_NumberFont = NumberFont;
			m_CirclePen = CirclePen;
			m_SelectionBrush = SelectionBrush;
			m_NumberBrush = NumberBrush;
		}

		public Font NumberFont
		{
			get { return m_NumberFont; }
			// Replacing a value disposes the previous non-null object, so an object given to a
			// setter must not be used after another replaces it.
			set { if (m_NumberFont != null) m_NumberFont.Dispose(); m_NumberFont = value; }
		}
		public Pen CirclePen
		{
			get { return m_CirclePen; }
			set { if (m_CirclePen != null) m_CirclePen.Dispose(); m_CirclePen = value; }
		}
		public SolidBrush SelectionBrush
		{
			get { return m_SelectionBrush; }
			set { if (m_SelectionBrush != null) m_SelectionBrush.Dispose(); m_SelectionBrush = value; }
		}
		public SolidBrush NumberBrush
		{
			get { return m_NumberBrush; }
			set { if (m_NumberBrush != null) m_NumberBrush.Dispose(); m_NumberBrush = value; }
		}
	}

  public class ToothDrawingHelper : IToothDrawingHelper
  {
	  private PointF[] _matrixPointArray = new PointF[2];
	  /// <summary>
	  /// The number box is sized from this fixed string, so every tooth gets the same box whatever
	  /// its own label.
	  /// </summary>
	  private const string WidestToothNumber = "88";
    
    #region Member variables

    private System.Drawing.Graphics _graphics { get; set; }
    private System.Drawing.RectangleF _iconRect;
    private System.Drawing.RectangleF _stringRect;
    private System.Drawing.Drawing2D.Matrix _matrix;
    private System.Drawing.SizeF _numberStringSize;

    public System.Drawing.Graphics Graphics
    {
      get { return _graphics; }
      set { _graphics = value; }
    }

    public RectangleF IconRect
    {
      get { return _iconRect; }
    }

    public System.Drawing.Drawing2D.Matrix Matrix
    {
      get { return _matrix; }
      set { _matrix = value; }
    }

    #endregion

    

    public void SetNumberStringSize(ToothDrawTools drawTools)
    {
      _numberStringSize = _graphics.MeasureString(WidestToothNumber, drawTools.NumberFont);
    }

    /// <summary>
    /// The string rectangle is filled first because PopulateIconRect places the icon rectangle
    /// against it.
    /// </summary>
    public void PopulateToothRectangles(PaintOptions paintOpts, ToothDrawTools drawTools, int internalToothNum, RectangleF paintRect, short toothWindowID)
    {
      // 1. Get the Tooth rectangle
      PopulateStringRect(paintRect, toothWindowID);

      // 2. Get the tooth icon rectangle
      PopulateIconRect(paintRect, toothWindowID);
    }

    /// <summary>
    /// Maps model points (0,350) and (0,0) through the current Matrix. Only the first point's Y is
    /// read afterwards, by PopulateStringRect, as the line the number box is anchored to.
    /// </summary>
    public void TransformMatrixPointArray()
    {
      // 2. Calculate the dividing lines between the top of the arch and the gingiva
      _matrixPointArray = new PointF[2];
      _matrixPointArray[0] = new PointF(0f, 350f);
      _matrixPointArray[1] = new PointF(0f, 0f);
      _matrix.TransformPoints(_matrixPointArray);
    }

    private void PopulateStringRect(System.Drawing.RectangleF paintRect, short toothWindowID)
    {
      // 3. Setup the special rectangles
      _stringRect = new RectangleF();
      // Upper teeth (window IDs below 16) hang the number box below that line, and lower teeth
      // stand it on the line. For a lower tooth, line Y 366 and height 12 give a box from 354 to
      // 366.
      if (toothWindowID < 16)
      {
        _stringRect.X = paintRect.Left;
        _stringRect.Y = _matrixPointArray[0].Y;
        _stringRect.Width = paintRect.Width;
        _stringRect.Height = _numberStringSize.Height;
      }
      else // lower jaw
      {
        _stringRect.X = paintRect.Left;
        _stringRect.Y = _matrixPointArray[0].Y - _numberStringSize.Height;
        _stringRect.Width = paintRect.Width;
        _stringRect.Height = _numberStringSize.Height;
      }

    }

    private void PopulateIconRect(System.Drawing.RectangleF paintRect, short toothWindowID)
    {
      _iconRect = new RectangleF(0, 0, 0, 0);
      // The icon box sits 2 units beyond the number box, away from the line. With a number box
      // from 354 to 366 and height 12, a lower tooth's icon box runs from 340 to 352. An upper
      // tooth with a box from 10 to 22 gets icons from 24 to 36.
      if (toothWindowID < 16)
      {
        _iconRect.X = paintRect.Left;
        _iconRect.Y = _stringRect.Bottom + 2;
        _iconRect.Width = paintRect.Width;
        _iconRect.Height = _numberStringSize.Height;
      }
      else // lower jaw
      {
        _iconRect.X = paintRect.Left;
        _iconRect.Y = _stringRect.Top - _numberStringSize.Height - 2;
        _iconRect.Width = paintRect.Width;
        _iconRect.Height = _numberStringSize.Height;
      }
    }

    /// <summary>
    /// Under the tooth matrix, two 68-unit half circles joined into a capsule span model y -10 to
    /// 320. The capsule fades from 150-alpha selection colour at the centre to transparent at the
    /// edge. Saving and restoring the state keeps the transform out of later steps.
    /// </summary>
    public void DrawHighlightIfToothSelected(bool selected)
    {
      if (selected)
      {
				System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
				_graphics.Transform = _matrix;

        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddArc(-34, 252, 68, 68, 0, 180);
				path.AddArc(-34, -10, 68, 68, 180, 180);
        path.CloseFigure();

        System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
        brush.CenterColor = Color.FromArgb(150, ChartAppearance.SelectionColor);
        brush.SurroundColors = new Color[] { Color.Transparent };
        brush.FocusScales = new PointF(0.8f, 0.8f);

        _graphics.FillPath(brush, path);
        brush.Dispose();
				_graphics.Restore(state);
      }
    }

    /// <summary>
    /// The text hint and smoothing mode set here stay on the Graphics after the call, because no
    /// state is saved around them.
    /// </summary>
    public void DrawTheChartNumber(PaintOptions paintOpts, ToothDrawTools drawTools, bool selected, int internalToothNum)
    {
			//Enable Anti Aliasing for the chart number
			_graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
			//Enable High Quality for the chart number
			_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

      // 1. Draw the Circle if it's requested in the Paint Options
      if (paintOpts.DrawNumberCircles && internalToothNum != (short)ERallatoToothNumber.Mouth)
      {
        // 1a. Calculate some things that the circle drawing will use
        float diam = Math.Max(_numberStringSize.Width, _numberStringSize.Height) + 3;
        // The diameter is the larger side of the measured box plus 3, so a 14 by 12 box gives 17.
        // The circle is centred on the number box, shifted 0.5 left and 1 up.
        PointF circleCenter = new PointF(_stringRect.X + _stringRect.Width / 2, _stringRect.Y + _stringRect.Height / 2);

        if (selected == true)
					_graphics.FillEllipse(drawTools.SelectionBrush, circleCenter.X - 0.5f - diam / 2, circleCenter.Y - 1 - diam / 2, diam, diam);

        _graphics.DrawEllipse(drawTools.CirclePen, circleCenter.X - 0.5f - diam / 2, circleCenter.Y - 1 - diam / 2, diam, diam);
      }
      // 2. Draw the chart number
      StringFormat numberFormat = new StringFormat();
      numberFormat.Alignment = StringAlignment.Center;
      numberFormat.LineAlignment = StringAlignment.Center;
			// The Mouth pseudo-number shows this asterisk and gets no circle.
			string toothString = "*";
			if(internalToothNum != (short)ERallatoToothNumber.Mouth)
				toothString = ToothNumbering.ConvertToothNumber((ERallatoToothNumber)internalToothNum);

			_graphics.DrawString(
				toothString, 
				drawTools.NumberFont, 
				drawTools.NumberBrush, 
				_stringRect, 
				numberFormat);
    }

    /// <summary>
    /// Splits the icon box into four equal square slots, each no taller than the box, and centres
    /// the row. A box 72 wide and 12 high gives 18-unit slots cut to 12, so the row is 48 wide and
    /// starts 12 from the left. Slot positions are fixed: an empty slot draws nothing but still
    /// advances.
    /// </summary>
    public void DrawToothIcons(short toothWindowID, ToothIcons toothIcons)
    {
        if (toothIcons == null)
            return;
        // Split provided area up into four icons
        float w = IconRect.Width / 4;       // Area provided, divided up into 4
        if (w > IconRect.Height)            // We should be fine if height > Width
            w = IconRect.Height;            // If not, it is adjusted here

        // Spread icon block out along width
        float left = (IconRect.Width - (w * 4)) / 2 + IconRect.Left;
        // Zero is upper, so for lower teeth, we will reverse this vertically
        float top;
        // Squares sit on the edge away from the number box: the bottom for upper teeth and the top
        // for lower teeth.
        if (toothWindowID < 16)
            top = IconRect.Bottom - w;
        else
            top = IconRect.Top;

        RectangleF r = new RectangleF(left, top, w, w);

        if (null != toothIcons.LeftIcon)
        {
            _graphics.DrawImage(toothIcons.LeftIcon, r);
            // Only ToothIconsEx records where each drawn slot landed, and TryGetGlyphKey tests
            // against these rectangles; a slot with no icon keeps its old rectangle.
            if (toothIcons is ToothIconsEx)
                (toothIcons as ToothIconsEx).LeftRect = r;
        }
        r.X += w;
        if (null != toothIcons.MidLeftIcon)
        {
            _graphics.DrawImage(toothIcons.MidLeftIcon, r);
            if (toothIcons is ToothIconsEx)
                (toothIcons as ToothIconsEx).MidLeftRect = r;
        }
        r.X += w;
        if (null != toothIcons.MidRightIcon)
        {
            _graphics.DrawImage(toothIcons.MidRightIcon, r);
            if (toothIcons is ToothIconsEx)
                (toothIcons as ToothIconsEx).MidRightRect = r;
        }
        r.X += w;
        if (null != toothIcons.RightIcon)
        {
            _graphics.DrawImage(toothIcons.RightIcon, r);
            if (toothIcons is ToothIconsEx)
                (toothIcons as ToothIconsEx).RightRect = r;
        }
    }

    //Draw the tooth treatments
    public void DrawToothTreatments(ArrayList toothTreatments, bool drawBridge)
    {
      if (toothTreatments.Count == 0)
        return;
    
      System.Drawing.Drawing2D.GraphicsState state = 
				_graphics.Save();
      _graphics.Transform = _matrix;

      foreach (ITreatment treatment in toothTreatments)
      {
        if (treatment is BridgeLinesTreatment)
        {
          if (drawBridge == false)
          {
            BridgeLinesTreatment blt = treatment as BridgeLinesTreatment;
            blt.Draw(_graphics);
          }
          else
          {
            treatment.Draw(_graphics);
          }
        }
        else
          treatment.Draw(_graphics);
      }

      // Restore original Matrix
      _graphics.Restore(state);
    }
  }
}
