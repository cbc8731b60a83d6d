/*
 * A Windows Forms control that draws a 32-tooth dental chart, lets the user select teeth, and
 * turns mouth-filter data into per-tooth treatment drawings. Setting ChartView chooses the arch
 * and side styles, hides or shows tooth windows, and calls ResizeTeethWindows. That method
 * rebuilds the shared _Matrix and places each visible Tooth2D in a grid. Painting draws the
 * background in chart units through _Matrix, then asks every Tooth2D to draw itself with shared
 * pens and brushes. Setting Mouth subscribes to the filter and runs PaintMouth, which looks up
 * paint records over one database connection. The export methods temporarily swap the paint
 * options and the image set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Rallato.Shared.Settings.Chart;
using Rallato.PORep.Chart;
using Rallato.Persist.Core;

namespace Rallato.Chart.Engine2D
{

	public class Rallato2DTeethControl : System.Windows.Forms.UserControl, IChartEngine, IContainerControl
	{
		const int BorderSpaceX = 0;
		/// <summary>
		/// PaintTeeth draws no teeth when the client area is under 50 pixels in either direction.
		/// The background is still painted.
		/// </summary>
		const int MinimumPaintingWidth = 50;
		const int MinimumPaintingHeight = 50;

		/// <summary>
		/// MouseDown sets LeftMouseButtonDown. The first MouseMove in Multiple selection mode
		/// promotes it to MouseSelectionActive, which draws a rubber-band frame. MouseUp returns
		/// the state to None.
		/// </summary>
		enum RallatoMouseState
		{
			LeftMouseButtonDown,
			MouseSelectionActive,
			None,
		}

		/// <summary>
		/// While Shift is held, keys A–J (key values 65–74) become 4–13 and keys K–T (75–84) become
		/// 20–29. For example, Shift+J gives 74 - 61 = 13, and Shift+K gives 75 - 55 = 20. These
		/// numbers feed the same typed-number buffer as the digit keys.
		/// </summary>
		private const int UpperPrimaryToothKeyValueToIndexOffset = 61;
		private const int LowerPrimaryToothKeyValueToIndexOffset = 55;

		/// <summary>
		/// HandleKeyboardShortcut uses these to turn two-digit international numbers into 1-based
		/// positions. Traced: 11→8, 18→1, 21→9, 28→16, 31→24, 38→17, 41→25, 48→32. For primary
		/// teeth: 51→8, 55→4, 61→9, 65→13, 71→24, 75→20, 81→25, 85→29.
		/// </summary>
		private const int UpperLeftToothIndexOffsetForInternational = 19;
		private const int LowerLeftToothIndexOffsetForInternational = 16;
		private const int UpperRightToothIndexOffsetForInternational = 12;
		private const int LowerRightToothIndexOffsetForInternational = 55;
		private const int UpperLeftPrimaryToothIndexOffsetForInternational = 59;
		private const int LowerLeftPrimaryToothIndexOffsetForInternational = 56;
		private const int UpperRightPrimaryToothIndexOffsetForInternational = 52;
		private const int LowerRightPrimaryToothIndexOffsetForInternational = 95;

		/// <summary>
		/// PaintMouth uses this to track its walk along a run of retainer and pontic teeth, so it
		/// can decide which sides of each tooth get bridge connector lines.
		/// </summary>
		enum BridgeState
		{
			NoBridge,
			BridgeStarted,
			MiddleOfBridge
		}


		private System.ComponentModel.Container components = null;

		private RectangleF			_TeethRect;
		/// <summary>
		/// Index i holds the tooth window for EToothPosition i+1. Indexes 0–15 form the upper row
		/// from left to right. The lower row is laid out from index 31 down to 16, so position 32
		/// sits at the left.
		/// </summary>
		private Tooth2D[]			_ToothCollection = new Tooth2D[32];
		private Rallato.POAssist.Progress.EChartViewFlavor _ChartView;
		/// <summary>
		/// Maps each EToothSets value to an index in _ToothImageSetCollection, where -1 means that
		/// set is not loaded yet. There are five slots, so only set values 0–4 can be looked up.
		/// The constructor fixes Outline at 0 and Shaded at 1.
		/// </summary>
		private int[]                       _ToothImageSetMapping = { -1, -1, -1, -1, -1 };
		private List<IRallatoToothImageSet>		_ToothImageSetCollection = new List<IRallatoToothImageSet>();



		private Rallato.POAssist.Progress.Mouth.IChartMouthFilter _ChartMouthFilter;

		private LinearGradientBrush _GradientBrush;

		/// <summary>
		/// The size of one tooth cell in pixels, set by ResizeTeethWindows. It is also used to size
		/// the L/R legend font.
		/// </summary>
		private Size			_ToothWindowSize = new Size(1, 1);

		/// <summary>
		/// Maps chart units to client pixels. The full mouth width is 4608 units and the origin
		/// sits on the centerline. CalculateTotalTeethWindowRect rebuilds it, and PaintBackground
		/// relies on it for the centerline, the ±750 inner band and the gingival lines.
		/// </summary>
		private Matrix			_Matrix = new Matrix();
		private RallatoMouseState	_MouseState = RallatoMouseState.None;
		/// <summary>
		/// X and Y hold the mouse-down point. Width and Height are the drag offsets and go negative
		/// when the user drags up or to the left.
		/// </summary>
		private Rectangle		_SelectionRect = new Rectangle(0, 0, 0, 0);
		private ControlHorizontalStyle _HorizontalStyle = ControlHorizontalStyle.Both;
		private ControlVerticalStyle   _VerticalStyle = ControlVerticalStyle.Both;
		/// <summary>
		/// PaintMouth indexes this array with the integer value of a ToothTreatmentType, so those
		/// enum values must line up with the ETreatmentLayerType slots filled here.
		/// </summary>
		private TreatmentDrawingTools[] _DrawingTools = new TreatmentDrawingTools[(int)ETreatmentLayerType.NumTreatmentTypes];
		private ToothControlSelectionType _SelectionType = ToothControlSelectionType.Multiple;

		private bool _selectionEnabled = true;
		private bool _RightClickedEnabled = true;

		/// <summary>
		/// Font, pens and brushes shared by every Tooth2D.DrawTooth call. ResizeTeethWindows
		/// recreates them because the number font depends on cell width. The appearance handler
		/// updates the color-dependent ones.
		/// </summary>
		private ToothDrawTools _toothDrawingTools = new ToothDrawTools();
		/// <summary>
		/// The export methods replace this with their own options while drawing and put the
		/// previous value back afterwards.
		/// </summary>
		private PaintOptions _CurrentPaintOptions = new PaintOptions();

		/// <summary>
		/// The order matters. Both image sets are registered before the teeth exist, and all 32
		/// teeth exist before SetTeethImageSet runs, because that call assigns the set to every
		/// element of _ToothCollection. ResizeTeethWindows comes last, once the drawing tools
		/// exist.
		/// </summary>
		public Rallato2DTeethControl()
		{
			InitializeComponent();

			_ChartMouthFilter = null;
			_ChartView = Rallato.POAssist.Progress.EChartViewFlavor.FullMouth;

			// With user painting, paint-message-only painting and double buffering, the background
			// and the teeth are both drawn by this class into one off-screen buffer.
			SetStyle(   ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
						| ControlStyles.DoubleBuffer
						, true );

			ResourceManager imagesetA = new ResourceManager("Rallato.Chart.Engine2D.res.Set3Da", Assembly.GetExecutingAssembly());

			RallatoToothWMFSet monoSet = new RallatoToothWMFSet();
			_ToothImageSetCollection.Add( monoSet );
			_ToothImageSetMapping[(int)EToothSets.Outline] = 0;

			RallatoToothBmpSet boneSet = new RallatoToothBmpSet("Shaded", imagesetA);
			_ToothImageSetCollection.Add(boneSet);
			_ToothImageSetMapping[(int)EToothSets.Shaded] = 1;

			for(short toothPos = 0; toothPos < 32; toothPos++)
			{
				_ToothCollection[toothPos] = new Tooth2D(toothPos);
				_ToothCollection[toothPos].Parent = this;
			}

		    // If the configured set is neither Outline nor Shaded, this tries to load it from a
		    // .dat file on disk.
		    SetTeethImageSet(ChartAppearance.TeethSet);

			//Register for appearence changed events
			ChartAppearance.AppearanceChanged += new ChartAppearanceEventHandler(ChartAppearance_AppearanceChanged);

			//Set up arrays of drawing tools
			_DrawingTools[(int)ETreatmentLayerType.TreatmentPlan] = new TreatmentDrawingTools( ChartAppearance.TreatmentPlanColor );
			_DrawingTools[(int)ETreatmentLayerType.Completed] = new TreatmentDrawingTools( ChartAppearance.CompletedWorkColor );
			_DrawingTools[(int)ETreatmentLayerType.Existing] = new TreatmentDrawingTools( ChartAppearance.ExistingWorkColor );
			_DrawingTools[(int)ETreatmentLayerType.ExisitingOther] = new TreatmentDrawingTools( ChartAppearance.ExistingOtherWorkColor);
			_DrawingTools[(int)ETreatmentLayerType.Condition] = new TreatmentDrawingTools( ChartAppearance.ConditionColor );

			ResizeTeethWindows();
		}

		/// <summary>
		/// The appearance event is static, so the handler is removed on disposal. Otherwise
		/// ChartAppearance would keep calling into this control after it is gone.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			if (disposing)
			{
				ChartAppearance.AppearanceChanged -= new ChartAppearanceEventHandler(ChartAppearance_AppearanceChanged);
			}

			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			//
			// Teeth2D
			//
			this.BackColor = SystemColors.Control;
			this.Name = "Rallato2DTeethControl";
			this.Resize += new System.EventHandler(this.Teeth2DControl_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Teeth2DControl_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Rallato2DTeethControl_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Teeth2DControl_MouseDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Rallato2DTeethControl_KeyUp);
		}

		public int ToothWindowWidth => _ToothWindowSize.Width;

        public int ToothWindowHeight => _ToothWindowSize.Height;

        /// <summary>
        /// Changing the mode first clears the selection. That raises SelectionChanged if any tooth
        /// was selected.
        /// </summary>
        public ToothControlSelectionType SelectionType
		{
			get	{ return _SelectionType;}
			set	{ SelectedToothPositions = null; _SelectionType = value;}
		}

		/// <summary>
		/// Counts across all 32 teeth, hidden ones included.
		/// </summary>
		public int SelectionCount
		{
			get
			{
				int selected=0;
				foreach( Tooth2D tooth in _ToothCollection )
				{
					if( tooth.Selected )
						selected++;
				}
				return selected;
			}
		}

		/// <summary>
		/// Each color bit set in flags recolors its drawing-tools entry in place. Several bits can
		/// arrive in one call and each is handled independently.
		/// </summary>
		private void UpdateTreatmentDrawingTools(EChangedSettingsFlag flags)
		{
			if( ( flags & EChangedSettingsFlag.TreatmentPlanColor ) > 0 )
			{
				_DrawingTools[(int)ETreatmentLayerType.TreatmentPlan].ChangeColor( ChartAppearance.TreatmentPlanColor );
			}

			if( ( flags & EChangedSettingsFlag.CompletedWorkColor ) > 0 )
			{
				_DrawingTools[(int)ETreatmentLayerType.Completed].ChangeColor( ChartAppearance.CompletedWorkColor );
			}

			if( ( flags & EChangedSettingsFlag.ExistingWorkColor ) > 0 )
			{
				_DrawingTools[(int)ETreatmentLayerType.Existing].ChangeColor( ChartAppearance.ExistingWorkColor );
			}

			if( ( flags & EChangedSettingsFlag.ExistingOtherWorkColor ) > 0 )
			{
				_DrawingTools[(int)ETreatmentLayerType.ExisitingOther].ChangeColor( ChartAppearance.ExistingOtherWorkColor );
			}

			if( ( flags & EChangedSettingsFlag.ConditionColor ) > 0 )
			{
				_DrawingTools[(int)ETreatmentLayerType.Condition].ChangeColor( ChartAppearance.ConditionColor );
			}
		}

		/// <summary>
		/// Rebuilds the number circle pen and the number brush from the current options.
		/// PaintToBitmap calls it after swapping in black numbers.
		/// </summary>
		public void UpdateNumberColorTools()
		{
			_toothDrawingTools.CirclePen = new Pen( _CurrentPaintOptions.NumberColor, 1.5F);
			_toothDrawingTools.NumberBrush = new SolidBrush( _CurrentPaintOptions.NumberColor );
		}


		/// <summary>
		/// Only the Y of chart point (0,0), the centerline in pixels, is used. Without a Lower-only
		/// view, the gradient rect runs from the client top down to the centerline. For example, a
		/// 0–200 client with the centerline at 100 gives Height 101. TileFlipXY mirrors the
		/// gradient beyond the rect, so the area below the centerline fades back the other way.
		/// </summary>
		private void CreateGradientBrush()
		{
			System.Drawing.PointF[] pts = new System.Drawing.PointF[2];
			pts[0] = new System.Drawing.PointF(0, 0);
			pts[1] = new System.Drawing.PointF(0, 0);
			Rectangle grect = new Rectangle(ClientRectangle.Location, ClientRectangle.Size);
			_Matrix.TransformPoints(pts);

			if (_HorizontalStyle != ControlHorizontalStyle.Lower)
			{
				grect.Height = ((int)pts[0].Y - grect.Top)+1;
				_GradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(grect, ChartAppearance.GingivaColor, ChartAppearance.InnerColor, LinearGradientMode.Vertical);
			}
			else
			{
				// In the lower-only view, the height is the distance from the centerline to the
				// bottom. The rect ends at the centerline, and the mirrored tiling supplies the
				// part below.
				grect.Height = (grect.Bottom - (int)pts[0].Y)+1;
				grect.Y = (int)pts[0].Y - grect.Height;
				_GradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(grect, ChartAppearance.GingivaColor, ChartAppearance.InnerColor, LinearGradientMode.Vertical);
			}

			_GradientBrush.WrapMode = WrapMode.TileFlipXY;
		}

		/// <summary>
		/// Paints in this order: the fill, the centerline, the optional L/R legends, then the
		/// optional gingival lines. Every position comes from chart units passed through _Matrix,
		/// with X then widened to the client edges.
		/// </summary>
		private void PaintBackground(Graphics WindowGraphics)
			{
				// Obviously, if the control is zero width or hieght then skip this.
				if(ClientRectangle.Width==0 || ClientRectangle.Height==0)
				{
					return;
				}
				System.Drawing.PointF[] pts = new System.Drawing.PointF[2];
				pts[0] = new System.Drawing.PointF(0, 0);
				pts[1] = new System.Drawing.PointF(0, 0);
				Pen tmppen;
				
				// Export paths set FillBackground to false so only the white cleared surface shows
				// behind the lines.
				if( _CurrentPaintOptions.FillBackground )
				{
					if (ChartAppearance.BackgroundStyle==EBackgroundStyle.Radial)
					{
						CreateGradientBrush();
						WindowGraphics.FillRectangle(_GradientBrush, ClientRectangle);
						_GradientBrush.Dispose();
					}
					else
					{
						RectangleF ToothRect = new RectangleF( ClientRectangle.Location, ClientRectangle.Size );
						SolidBrush _solidBrush = new SolidBrush(ChartAppearance.GingivaColor);
						WindowGraphics.FillRectangle(_solidBrush, ClientRectangle);
						_solidBrush.Color = ChartAppearance.InnerColor;
						// The inner band spans chart Y -750 to +750 around the centerline. Only
						// its transformed Y and height are used; its X and width stay at the full
						// client width.
						pts[0].Y=-750;
						pts[1].Y=750;
						_Matrix.TransformPoints( pts );
						ToothRect.Y = pts[0].Y;
						ToothRect.Height = pts[1].Y-pts[0].Y;

						WindowGraphics.FillRectangle(_solidBrush, ToothRect);
						_solidBrush.Dispose();
					}
				}

				tmppen = new Pen(_CurrentPaintOptions.CenterLineColor, 1.5f);

				pts[0].X = -2400;
				pts[0].Y = 0;
				pts[1].X = 2400;
				pts[1].Y = 0;
				_Matrix.TransformPoints( pts );
				// Only the transformed Y is kept. The line always runs the full client width,
				// whatever the horizontal scale.
				pts[0].X = ClientRectangle.Left;
				pts[1].X = ClientRectangle.Right;
				WindowGraphics.DrawLine(tmppen, pts[0], pts[1]);

				if(ChartAppearance.LandRLegends)
				{
					// Calculate a font size based on the width of the a tooth window.
					float fontSize = (float)(_ToothWindowSize.Width/4);
					// The font is a quarter of the tooth width, using integer division. A 60-pixel
					// tooth gives 15; a 3-pixel tooth gives 0, which is raised to 1 so Font
					// accepts it.
					if(Convert.ToInt32(fontSize)<=0)
					{
						fontSize = 1.0f;
					}
					SolidBrush solidColor = new SolidBrush(_CurrentPaintOptions.NumberColor);
					Font tmpFont = new Font("Arial", fontSize, FontStyle.Bold);
					StringFormat sFmt = new StringFormat();
					sFmt.Alignment = StringAlignment.Near;
					sFmt.LineAlignment = StringAlignment.Center;
					WindowGraphics.DrawString("R", tmpFont, solidColor, pts[0], sFmt);
					// "R" is placed at the left end of the centerline. Right-to-left direction
					// anchors "L" so it ends at the right end.
					sFmt.FormatFlags = StringFormatFlags.DirectionRightToLeft;
					WindowGraphics.DrawString("L", tmpFont, solidColor, pts[1], sFmt);
					tmpFont.Dispose();
					solidColor.Dispose();
				}



				if(_CurrentPaintOptions.DrawGingivalLines)
				{
					// Lines are drawn at 750, 800, … 1150 chart units from the centerline, which
					// is 9 steps. Alpha falls 25 per step, from 255 down to 55. Lines below the
					// centerline are skipped in the upper-only view, and lines above it in the
					// lower-only view.
					int markerLinePosition = 750;

					int lineColorAlpha = 255;
					while( markerLinePosition < 1200 )
					{
						Pen tmpGumZonePen = new Pen(System.Drawing.Color.FromArgb(lineColorAlpha, ChartAppearance.InnerColor.R, ChartAppearance.InnerColor.G, ChartAppearance.InnerColor.B), 1.5f);
						if(_HorizontalStyle != ControlHorizontalStyle.Upper)
						{
							pts[0].X = -2400;
							pts[0].Y = markerLinePosition;
							pts[1].X = -2400;
							pts[1].Y = markerLinePosition;
							_Matrix.TransformPoints( pts );
							pts[0].X = ClientRectangle.Left;
							pts[1].X = ClientRectangle.Right;
							WindowGraphics.DrawLine(tmpGumZonePen, pts[0], pts[1]);
						}
						if(_HorizontalStyle != ControlHorizontalStyle.Lower)
						{
							pts[0].X = -2400;
							pts[0].Y = -markerLinePosition;
							pts[1].X = -2400;
							pts[1].Y = -markerLinePosition;
							_Matrix.TransformPoints( pts );
							pts[0].X = ClientRectangle.Left;
							pts[1].X = ClientRectangle.Right;
							WindowGraphics.DrawLine(tmpGumZonePen, pts[0], pts[1]);
						}
						tmpGumZonePen.Dispose();
						markerLinePosition+=50;
						lineColorAlpha-=25;
					}
				}
				return;
			}

		/// <summary>
		/// Replaces the default background erase with the chart background, so OnPaint only has to
		/// draw teeth.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs pevent)
		{
			PaintBackground( pevent.Graphics );
		}

		private void PaintTeeth(Graphics WindowGraphics)
		{
			// Teeth do not draw if the window is too small to do any good.
			if(this.ClientRectangle.Width<MinimumPaintingWidth || this.ClientRectangle.Height<MinimumPaintingHeight)
			{
				return;
			}


			// A new drawing helper is made for each tooth. It carries the shared Graphics and that
			// tooth's own matrix.
			for(int i = 0; i < 32; i++)
			{
				IToothDrawingHelper iTH = new ToothDrawingHelper();
				iTH.Graphics = WindowGraphics;
				iTH.Matrix = _ToothCollection[i].matrix;
				_ToothCollection[i].DrawTooth(iTH, _CurrentPaintOptions, _toothDrawingTools);
			}
		}

		/// <summary>
		/// AfterPaintEvent fires after the teeth are drawn, so handlers can draw on top of them.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			PaintTeeth( e.Graphics );

        if (AfterPaintEvent != null)
        {
            AfterPaintEvent.Invoke(this, new EventArgs());
        }
    }


		/// <summary>
		/// Fits the largest rectangle with height = width × heightratio into the client area and
		/// centers it. It then sets _Matrix so the chart width (4608 units, halved for half-mouth
		/// views) fills that rectangle, with the origin placed by the two styles. Tooth views use
		/// the default ratio of 5.2.
		/// </summary>
		private RectangleF CalculateTotalTeethWindowRect()
		{

			float heightratio;
			float newleft=0;
			float newtop=0;
			int pWidth;


			// the default width for calculating teeth
			float scaledTeethWindowWidth = 4608f;

			pWidth = ClientSize.Width;
			switch(_ChartView)
			{
				case EChartViewFlavor.SingleRightQuad:
				case EChartViewFlavor.SingleLeftQuad:
					// The ratio of width to height is twice that inherent on the standard 1/4 mouth layout.
					heightratio = 1.3f;

					// The width of the teeth window.
					scaledTeethWindowWidth /= 2;

					break;
				case EChartViewFlavor.SingleUpperArch:
				case EChartViewFlavor.SingleLowerArch:
					heightratio = 0.325f;
					break;
				case EChartViewFlavor.SingleLowerLeft:
				case EChartViewFlavor.SingleLowerRight:
				case EChartViewFlavor.SingleUpperLeft:
				case EChartViewFlavor.SingleUpperRight:
					heightratio = 0.65f;
					scaledTeethWindowWidth /= 2;
					break;
				case EChartViewFlavor.FullMouth:
					heightratio = 0.65f;
					break;
				default:
					heightratio = 5.2f;
					break;
			}

			/*
			 Mouth Width is 4608
			 */
			RectangleF retRect = new RectangleF();
			// A tall client is limited by width; otherwise height limits. For FullMouth in a
			// 1000×500 client: 500/0.65 ≈ 769 ≤ 1000, so the rect is 769×500 at X ≈ 115. The scale
			// is 769/4608 ≈ 0.167 and the origin lands at (500, 250).
			if((ClientSize.Height / heightratio) > pWidth)
			{
				retRect.Width = pWidth;
				retRect.Height = pWidth*heightratio;
				retRect.Y = (ClientSize.Height - retRect.Height)/2;
				retRect.X = 0;
			}
			else
			{
				retRect.Width = ClientSize.Height/heightratio;
				retRect.Height = ClientSize.Height;
				retRect.X = (ClientSize.Width - retRect.Width)/2;
				retRect.Y = 0;
			}
			// Reset before scaling, because each call rebuilds the transform from scratch rather
			// than adding to the old one.
			_Matrix.Reset();
			_Matrix.Scale( retRect.Width / scaledTeethWindowWidth, retRect.Width / scaledTeethWindowWidth, MatrixOrder.Append );

			// The chart origin's X goes to the rect's center for both sides, its left edge for
			// Right, and its right edge for Left.
			if(_VerticalStyle == ControlVerticalStyle.Both)
			{
				newleft = retRect.Width / 2 + retRect.Left;
			}
			else if(_VerticalStyle == ControlVerticalStyle.Right)
			{
				newleft = retRect.Left;
			}
			else if(_VerticalStyle == ControlVerticalStyle.Left)
			{
				newleft = retRect.Left+retRect.Width;
			}
			else	// from distance
			{
				newleft = retRect.Left;
			}

			// The origin's Y goes to the rect's middle for both arches. It goes to the top edge
			// for the lower-only view and the bottom edge for the upper-only view, so the
			// centerline sits on the edge toward the missing arch.
			if(_HorizontalStyle == ControlHorizontalStyle.Both)
			{
				newtop = retRect.Height/2+retRect.Top;
			}
			else if(_HorizontalStyle == ControlHorizontalStyle.Lower)
			{
				newtop = retRect.Top;
			}
			else if(_HorizontalStyle == ControlHorizontalStyle.Upper)
			{
				newtop = retRect.Top+retRect.Height;
			}
			else // from distance, doesn't matter
			{
				newtop = 0; 
			}
			_Matrix.Translate( newleft, newtop, MatrixOrder.Append );
			return retRect;
		}

		/// <summary>
		/// Cells are 16, 8 or 1 columns wide and 2 or 1 rows tall. Visible teeth are packed from
		/// the left in array order; hidden teeth keep their old bounds. For a 769×500 rect with
		/// both arches, each cell is 769/16 = 48 by 250.
		/// </summary>
		private void ResizeTeethWindows()
		{
			_TeethRect = CalculateTotalTeethWindowRect();	// get the different sizes depending on the style passed..

			// We will split the teeth between two rows if
			// the horizontal style is set to both..
			// leave as is otherwise..  
			int y_split;
			if(_HorizontalStyle==ControlHorizontalStyle.Both)
			{
				y_split = 2;
			}
			else
			{
				y_split = 1;
			}
			int x_split;
			if(_VerticalStyle==ControlVerticalStyle.Both)
			{
				x_split = 16;
			}
			else if(_VerticalStyle==ControlVerticalStyle.SingleTooth)
			{
				x_split=1;
			}
			else
			{
				x_split=8;
			}
			int _sl = (int)_TeethRect.Left;
			int _st = (int)_TeethRect.Top;
			int _sw = (int)_TeethRect.Width / x_split;
			int _sh = (int)_TeethRect.Height / y_split;

			// _sw/5 is integer division done before the float conversion. A 48-pixel cell gives
			// font size 9.
			float fontSize = _sw/5;
			if(fontSize<1)
			{
				fontSize = 1;
			}
			_toothDrawingTools.NumberFont = new Font("Arial", fontSize, FontStyle.Bold);
			_toothDrawingTools.CirclePen = new Pen( _CurrentPaintOptions.NumberColor, 1.5F);
			_toothDrawingTools.SelectionBrush = new SolidBrush( System.Drawing.Color.FromArgb(150,ChartAppearance.SelectionColor) );
			_toothDrawingTools.NumberBrush = new SolidBrush( _CurrentPaintOptions.NumberColor );

			// The upper row is drawn unless only the lower arch is shown.
			if(_HorizontalStyle!=ControlHorizontalStyle.Lower)
			{
				int i;
				for(i=0;i<16;i++)
				{
					if(_ToothCollection[i].Visible == true)
					{
						_ToothCollection[i].Left=_sl;
						_ToothCollection[i].Top=_st;
						_ToothCollection[i].Width=_sw;
						_ToothCollection[i].Height=_sh;
						_sl+=_sw;
					}
				}
			}

			// The lower row is drawn unless only the upper arch is shown.
			if(_HorizontalStyle!=ControlHorizontalStyle.Upper)
			{
				_sl = (int)_TeethRect.Left;
				if(_HorizontalStyle==ControlHorizontalStyle.Both)
				{
					_st+=_sh;
				}

				// The lower row walks from index 31 down to 16, so position 32 is placed first at
				// the left.
				for(int i=31;i>15;i--)
				{
					if(_ToothCollection[i].Visible == true)
					{
						_ToothCollection[i].Left=_sl;
						_ToothCollection[i].Top=_st;
						_ToothCollection[i].Width=_sw;
						_ToothCollection[i].Height=_sh;
						_sl+=_sw;
					}
				}
			}
			// Invalidate(false) repaints only this control, not its child controls.
			_ToothWindowSize.Width = _sw;
			_ToothWindowSize.Height = _sh;
			Invalidate(false);
		}

		private void Teeth2DControl_Resize(object sender, System.EventArgs e)
		{
			ResizeTeethWindows();
		}

		/// <summary>
		/// The first request for a set beyond the two built-in ones reads "Set{n}.dat" from the
		/// program folder and caches its slot. A missing file leaves mappingIndex at -1, so the
		/// teeth keep their current set. A file that fails to read falls back to slot 0 for Outline
		/// and slot 1 for any other set.
		/// </summary>
		public void SetTeethImageSet(EToothSets eToothSet)
		{
			int mappingIndex = _ToothImageSetMapping[(int)eToothSet];

			if( mappingIndex == -1 )
			{
				ResourceReader imagesetDat=null;

				// Load a dat file.
				string datFile = String.Format("{0}Rallato.Chart.Engine2D.Set{1}.dat", RegFuncs.GetPelneroExePath(), (int)eToothSet);

				if( File.Exists( datFile ) )
				{
					try
					{
						imagesetDat = new ResourceReader( datFile );
					}
					catch( Exception x )
					{
						Console.WriteLine( x.Message );
						imagesetDat = null;

						// Unable to read dat file, switch to fallback
						if( eToothSet == EToothSets.Outline )
							mappingIndex = 0;
						else
							mappingIndex = 1;
					}
				}

				if( imagesetDat != null )
				{
					RallatoToothBmpSet ToothSet = new RallatoToothBmpSet( "  ", imagesetDat );
					_ToothImageSetCollection.Add( ToothSet );
					// The new set goes at the end of the list, and its index is stored in the
					// mapping so later calls skip the file.
					_ToothImageSetMapping[(int)eToothSet] = mappingIndex = _ToothImageSetCollection.Count - 1;
				}
			}

			// The chosen set is assigned to all 32 teeth, hidden or not.
			if( mappingIndex != -1 )
			{
				IRallatoToothImageSet ToothSet = _ToothImageSetCollection[mappingIndex];
				foreach( Tooth2D t in _ToothCollection )
				{
					t.TeethSet = ToothSet;
				}
			}
		}


		/// <summary>
		/// Only the settings flagged in e are re-read. Background colors are read directly at paint
		/// time, so invalidating the whole client is enough for them.
		/// </summary>
		private void ChartAppearance_AppearanceChanged( ChartAppearanceEventArgs e )
		{
			if( (e.flags & EChangedSettingsFlag.TeethSet) > 0 )
			{
				SetTeethImageSet( ChartAppearance.TeethSet );
			}

			if(( e.flags & EChangedSettingsFlag.NumberColor ) >0 )
			{
				_CurrentPaintOptions.NumberColor = ChartAppearance.NumberColor;
				_toothDrawingTools.CirclePen = new Pen( _CurrentPaintOptions.NumberColor, 1.5F);
				_toothDrawingTools.NumberBrush = new SolidBrush( _CurrentPaintOptions.NumberColor );
			}

			if((e.flags & EChangedSettingsFlag.SelectionColor)>0)
			{
				_toothDrawingTools.SelectionBrush = new SolidBrush( System.Drawing.Color.FromArgb(150,ChartAppearance.SelectionColor) );
			}

			if((e.flags & EChangedSettingsFlag.ShowGingivaLines)>0)
			{
				_CurrentPaintOptions.DrawGingivalLines = ChartAppearance.ShowGingivaLines;
			}

			UpdateTreatmentDrawingTools(e.flags);

			Invalidate(this.ClientRectangle);

		}

		/// <summary>
		/// A left release ends either a rubber-band drag or a click. A right release raises a
		/// right-click for the visible tooth under the cursor. Unlike left clicks, right clicks are
		/// not blocked by SelectionEnabled, only by RightClickEnabled.
		/// </summary>
		private void Teeth2DControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Selection code block
			// I would love to make the right click code more general..  but
			// it's just so damn convenient to shadow the left button code..
			if( e.Button == MouseButtons.Left && _selectionEnabled )
			{
				bool changed=false;
				if(_MouseState == RallatoMouseState.MouseSelectionActive)
				{
					// Drawing the same reversible frame again removes the last frame drawn by
					// MouseMove from the screen.
					ControlPaint.DrawReversibleFrame(RectangleToScreen(_SelectionRect), Color.Black, FrameStyle.Dashed);
					Rectangle SelReg = new Rectangle(0, 0, 0, 0);
					// A drag with zero width or height falls through to click handling below.
					// Otherwise the rect is normalized: a drag from (100,80) with offsets
					// (-40,-30) gives the region (60,50,40,30).
					if(_SelectionRect.Width != 0 && _SelectionRect.Height != 0)
					{
						if(_SelectionRect.Width < 0)
						{
							SelReg.X = _SelectionRect.X + _SelectionRect.Width;
						}
						else
						{
							SelReg.X = _SelectionRect.X;
						}

						if(_SelectionRect.Height < 0)
						{
							SelReg.Y = _SelectionRect.Y + _SelectionRect.Height;
						}
						else
						{
							SelReg.Y = _SelectionRect.Y;
						}
						SelReg.Width = Math.Abs(_SelectionRect.Width);
						SelReg.Height = Math.Abs(_SelectionRect.Height);
						// A drag only adds teeth and never deselects. SelectionChanged fires only
						// if at least one tooth was newly selected.
						foreach(Tooth2D tooth in _ToothCollection)
						{
							if(tooth.IntersectsWith(SelReg) && tooth.Selected == false)
							{
								tooth.Selected = true;
								changed = true;
							}
						}
						_MouseState = RallatoMouseState.None;
						if(changed)
						{
							OnSelectionChanged();
						}
						return;
					}
				}
				int selCount = SelectionCount;
				foreach(Tooth2D tooth in _ToothCollection)
				{
					if(tooth.Visible && tooth.IsPointInToothRect(e.X,e.Y))
					{
						string glyphKey;
						// Only the first visible tooth under the point is handled. A glyph hit
						// raises OdontogramClicked, using ToothWindowID+1 as the position, and
						// leaves the selection alone.
						if (tooth.TryGetGlyphKey(e.Location, out glyphKey))
						{
							OnOdontogramGlyphClicked((EToothPosition) (tooth.ToothWindowID + 1), glyphKey);
						}
						else if(tooth.Selected == false)
						{
							// In Single mode, an unselected tooth is not selected while another
							// tooth is already selected. Clicking a selected tooth still deselects
							// it.
							if(selCount != 0 && _SelectionType == ToothControlSelectionType.Single)
							{
								break;
							}
							tooth.Selected = true;
						}
						else
						{
							tooth.Selected = false;
						}
						break;
					}
				}
				// This fires after every left click, even one that hit no tooth or changed
				// nothing.
				OnSelectionChanged();
				_MouseState = RallatoMouseState.None;
			}
			else if(e.Button == MouseButtons.Right)
			{
				// Stays at -1 when no visible tooth is under the cursor. The event is raised only
				// when the value differs from EToothPosition.Invalid.
				EToothPosition toothPosition = (EToothPosition)(-1);

				foreach(Tooth2D tooth in _ToothCollection)
				{
					if(tooth.Visible && tooth.IsPointInToothRect(e.X,e.Y))
					{
						toothPosition = (EToothPosition)(tooth.ToothWindowID + 1);
						break;
					}
				}
				if(toothPosition != EToothPosition.Invalid)
				{
					OnToothRightClicked(toothPosition, e.X, e.Y);
				}
			} // End selection code..
		}

		/// <summary>
		/// Records the anchor point for a possible rubber-band drag.
		/// </summary>
		private void Teeth2DControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the left click is used for selection
			// right clicks and other buttons are ignored
			// Just set the state to indicate the mouse has been depressed.
			if( e.Button == MouseButtons.Left && _selectionEnabled)
			{
				_MouseState = RallatoMouseState.LeftMouseButtonDown;
				_SelectionRect.X = e.X;
				_SelectionRect.Y = e.Y;
			}
		}

		/// <summary>
		/// The first move after a left press starts the rubber band, and only in Multiple mode.
		/// Later moves redraw the old frame to erase it before changing the size, so each step
		/// leaves exactly one frame on screen.
		/// </summary>
		private void Rallato2DTeethControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only allow left click activities on this control
			if(_MouseState == RallatoMouseState.LeftMouseButtonDown && _SelectionType == ToothControlSelectionType.Multiple)
			{
				_SelectionRect.Width = e.X - _SelectionRect.X;
				_SelectionRect.Height = e.Y - _SelectionRect.Y;
				ControlPaint.DrawReversibleFrame(RectangleToScreen(_SelectionRect), Color.Black, FrameStyle.Dashed);
				_MouseState = RallatoMouseState.MouseSelectionActive;
				return;
			}
			if(_MouseState == RallatoMouseState.MouseSelectionActive)
			{
				ControlPaint.DrawReversibleFrame(RectangleToScreen(_SelectionRect), Color.Black, FrameStyle.Dashed);
				_SelectionRect.Width = e.X - _SelectionRect.X;
				_SelectionRect.Height = e.Y - _SelectionRect.Y;
				ControlPaint.DrawReversibleFrame(RectangleToScreen(_SelectionRect), Color.Black, FrameStyle.Dashed);
			}
		}

    /// <summary>
    /// Collects the tooth number typed while Shift is held. It is cleared whenever the number is
    /// processed or the input becomes invalid.
    /// </summary>
    private readonly System.Text.StringBuilder keysPressed = new System.Text.StringBuilder();

		/// <summary>
		/// Releasing Shift with something in the buffer processes it, which is how a one-digit
		/// number is entered. A key without Shift clears the buffer. Shift+A adds "4" and waits.
		/// Shift+J adds "13", which reaches two characters and is processed at once.
		/// </summary>
		private void Rallato2DTeethControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ShiftKey && this.keysPressed.Length > 0)
			{
				HandleKeyboardShortcut();
				return;
			}

      if (!e.Shift)
      {
        this.keysPressed.Clear();
        return;
      }

			string lastKeyPress;
			int i;
			if (e.KeyValue >= 65 && e.KeyValue <= 74)
			{
				i = e.KeyValue - UpperPrimaryToothKeyValueToIndexOffset;
				lastKeyPress = i.ToString();
			}
			else if (e.KeyValue >= 75 && e.KeyValue <= 84)
			{
				i = e.KeyValue - LowerPrimaryToothKeyValueToIndexOffset;
				lastKeyPress = i.ToString();
			}
			else
			{
				// Other keys go through KeysConverter. Any key whose converted name is not an
				// integer clears the buffer.
				System.Windows.Forms.KeysConverter keysConv = new KeysConverter();
				lastKeyPress = keysConv.ConvertToString(e.KeyCode);

				if (!int.TryParse(lastKeyPress, out i))
				{
					// Invalid digits, start over
					this.keysPressed.Clear();
					return;
				}
			}
			
      this.keysPressed.Append(lastKeyPress);

      if (this.keysPressed.Length < 2)
	      return;

			HandleKeyboardShortcut();
		}

		/// <summary>
		/// The buffer is cleared before validation, so a rejected number never carries over to the
		/// next attempt. With international numbering, the quadrant mapping below replaces the 1–32
		/// range check. For example, "18" maps to position 1 and toggles index 0.
		/// </summary>
		private void HandleKeyboardShortcut()
		{
			int selection = int.Parse(this.keysPressed.ToString());
			this.keysPressed.Clear();//cleanup
				
			if (Rallato.Shared.Settings.Chart.ChartAppearance.NumberSystem != EToothNumberingSystem.International)
			{
				if (selection < 1 || selection > 32)
				{
					return;// Invalid number?
				}
			}
			if (Rallato.Shared.Settings.Chart.ChartAppearance.NumberSystem == 
				EToothNumberingSystem.International)
			{
				if (selection >= 11 && selection <= 18) // Adult teeth upper right
				{
					selection = -selection + UpperLeftToothIndexOffsetForInternational;
				}
				else if (selection >= 41 && selection <= 48) // adult teeth lower right
				{
					selection = selection - LowerLeftToothIndexOffsetForInternational;
				}
				else if (selection >= 21 && selection <= 28) // adult teeth upper left
				{
					selection = selection - UpperRightToothIndexOffsetForInternational;
				}
				else if (selection >= 31 && selection <= 38) // adult teeth lower left
				{
					selection = -selection + LowerRightToothIndexOffsetForInternational;
				}
				else if (selection >= 51 && selection <= 55) // peadiatrics upper right
				{
					selection = -selection + UpperLeftPrimaryToothIndexOffsetForInternational;
				}
				else if (selection >= 81 && selection <= 85) // pediatrics lower right
				{
					selection = selection - LowerLeftPrimaryToothIndexOffsetForInternational;
				}
				else if (selection >= 61 && selection <= 65) // pediatrics upper left
				{
					selection = selection - UpperRightPrimaryToothIndexOffsetForInternational;
				}
				else if (selection >= 71 && selection <= 75) // pediatrics lower left
				{
					selection = -selection + LowerRightPrimaryToothIndexOffsetForInternational;
				}
				else
				{
					return; // Invalid number
				}
			}
			// Toggles the tooth even if the current view hides it, then raises SelectionChanged.
			_ToothCollection[selection-1].Selected=!_ToothCollection[selection-1].Selected;
			OnSelectionChanged();	
		}

		/// <summary>
		/// -1 shows the teeth that belong to the current view, chosen by each tooth's Side, Arch or
		/// Quad. Any other value shows only that array index. Visibility controls both layout
		/// packing and mouse hit-testing.
		/// </summary>
		private void SetTeethVisibleForSelectedView( int ViewedTooth )
		{
			if(ViewedTooth == -1)
			{
				foreach( Tooth2D tooth in _ToothCollection )
				{
					if((_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.FullMouth) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleLeftQuad && tooth.Side == ToothPositionSide.Left) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleRightQuad && tooth.Side == ToothPositionSide.Right) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleUpperArch && tooth.Arch == EMouthArch.Maxillary) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleLowerArch && tooth.Arch == EMouthArch.Mandibullary) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleUpperLeft && tooth.Quad == EMouthQuadrant.UpperLeft) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleUpperRight && tooth.Quad == EMouthQuadrant.UpperRight) ||
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleLowerLeft && tooth.Quad == EMouthQuadrant.LowerLeft) || 
						(_ChartView == Rallato.POAssist.Progress.EChartViewFlavor.SingleLowerRight && tooth.Quad == EMouthQuadrant.LowerRight)
						)
						tooth.Visible = true;
					else
						tooth.Visible = false;
				}
			}
			else
			{
				foreach(Tooth2D tooth in _ToothCollection)
				{
					tooth.Visible=false;
				}
				_ToothCollection[ViewedTooth].Visible=true;
			}
			
			Invalidate();
		}

		public Rallato.POAssist.Progress.Mouth.IChartMouthFilter Mouth
		{
			get { return _ChartMouthFilter; }
			set
			{
				// The InfoChanged subscription moves from the old filter to the new one. The
				// filter must implement IPOAssistInfoChanged, or the cast throws.
				if(_ChartMouthFilter != null)
					((IPOAssistInfoChanged)_ChartMouthFilter).InfoChangedEvent -= new POAssist.InfoChanged(this.MouthFilter_InfoChangedEvent);
				if( value != null)
					((IPOAssistInfoChanged)value).InfoChangedEvent += new POAssist.InfoChanged(this.MouthFilter_InfoChangedEvent);
				_ChartMouthFilter = value;
				// If the new value is null, PaintMouth returns at once, so the treatments already
				// on the teeth stay in place.
				PaintMouth();
			}
		}

		public Rallato.POAssist.Progress.EChartViewFlavor ChartView
		{
			get	{ return _ChartView; }
			set
			{
				// Setting the current view again, or EChartViewFlavor.Invalid, does nothing, and
				// in particular does not clear the selection.
				if(value == _ChartView) return;   
				if( value != EChartViewFlavor.Invalid )
				{
					int _viewTooth = -1;
					SelectedToothPositions=null;
					_ChartView = value;
					switch(_ChartView)
					{
						case EChartViewFlavor.SingleUpperRight:
							_HorizontalStyle=ControlHorizontalStyle.Upper;
							_VerticalStyle=ControlVerticalStyle.Right;
							break;
						case EChartViewFlavor.SingleUpperLeft:
							_HorizontalStyle=ControlHorizontalStyle.Upper;
							_VerticalStyle=ControlVerticalStyle.Left;
							break;
						case EChartViewFlavor.SingleLowerLeft:
							_HorizontalStyle=ControlHorizontalStyle.Lower;
							_VerticalStyle=ControlVerticalStyle.Left;
							break;
						case EChartViewFlavor.SingleLowerRight:
							_HorizontalStyle=ControlHorizontalStyle.Lower;
							_VerticalStyle=ControlVerticalStyle.Right;
							break;
						case EChartViewFlavor.SingleRightQuad:
							_HorizontalStyle=ControlHorizontalStyle.Both;
							_VerticalStyle=ControlVerticalStyle.Right;
							break;
						case EChartViewFlavor.SingleLeftQuad:
							_HorizontalStyle=ControlHorizontalStyle.Both;
							_VerticalStyle=ControlVerticalStyle.Left;
							break;
						case EChartViewFlavor.SingleUpperArch:
							_VerticalStyle=ControlVerticalStyle.Both;
							_HorizontalStyle=ControlHorizontalStyle.Upper;
							break;
						case EChartViewFlavor.SingleLowerArch:
							_VerticalStyle=ControlVerticalStyle.Both;
							_HorizontalStyle=ControlHorizontalStyle.Lower;
							break;
						case EChartViewFlavor.FullMouth:
							_HorizontalStyle=ControlHorizontalStyle.Both;
							_VerticalStyle=ControlVerticalStyle.Both;
							break;
						default:
							// Per-tooth views give an index from ToothOne. Indexes under 16 use
							// the upper-row layout; for example, ToothOne+20 gives index 20, shown
							// alone in the lower row.
							_viewTooth = (int)_ChartView - (int)(EChartViewFlavor.ToothOne);
							if(_viewTooth < 16)
							{
								_HorizontalStyle=ControlHorizontalStyle.Upper;
							}
							else
							{
								_HorizontalStyle=ControlHorizontalStyle.Lower;
							}
							_VerticalStyle=ControlVerticalStyle.SingleTooth;
							break;
					}
					// Since we don't actually hide the windows, just exclude rendering
					// them then all we have to do is indicate which windows to render
					// then recalculate the sizes
					SetTeethVisibleForSelectedView( _viewTooth );
					// Runs after the visibility update, because layout packs only visible teeth.
					ResizeTeethWindows();
				}
			}
		}

		public EToothPosition[] SelectedToothPositions
		{
			get
			{
				// Returns positions in ascending order as a new array each time. It is empty when
				// nothing is selected.
				List<EToothPosition> selectedToothList = new List<EToothPosition>();
				foreach(Tooth2D tooth in _ToothCollection)
				{
					if(tooth.Selected == true)
						selectedToothList.Add((EToothPosition)(tooth.ToothWindowID+1));
				}
				return selectedToothList.ToArray();
			}
			set
			{
				bool hasChanged = false;
				// Null or empty clears the selection. Otherwise the selection becomes exactly the
				// positions given: values outside 1–32 are ignored and duplicates count once.
				// SelectionChanged fires once, and only if some tooth changed.
				if(value == null || value.Length == 0)
				{
					foreach(Tooth2D tooth in _ToothCollection)
					{
						if(tooth.Selected == true)
						{
							tooth.Selected = false;
							hasChanged = true;
						}
					}
				}
				else
				{
					bool[] isInSelectedArray = new bool[32] {false, false, false, false, false, false, false, false,
															 false, false, false, false, false, false, false, false,
															 false, false, false, false, false, false, false, false,
															 false, false, false, false, false, false, false, false};
					foreach(EToothPosition toothPos in value)
					{
						short subscript = (short)toothPos;
						if(subscript > 0 && subscript < 33)
						{
							isInSelectedArray[subscript-1] = true;
						}
					}
					for(int i = 0; i < 32; i++)
					{
						if(_ToothCollection[i].Selected != isInSelectedArray[i])
						{
							hasChanged = true;
							_ToothCollection[i].Selected = isInSelectedArray[i];
						}
					}
				}
				if(hasChanged)
				{
					OnSelectionChanged();
				}
			}
		}

		public bool SelectionEnabled
		{
			get
			{
				return _selectionEnabled;
			}
			set
			{
				_selectionEnabled = value;
			}
		}

		public event SelectionChangedHandler SelectionChanged;
		/// <summary>
		/// Handlers receive a fresh copy of the selected positions, so changing that array does not
		/// touch the control.
		/// </summary>
		internal void OnSelectionChanged()
		{
			if(SelectionChanged != null)
				SelectionChanged(SelectedToothPositions);
		}

		public event ToothRightClickHandler ToothRightClicked;
		public event OdontogramGlyphClickedHandler OdontogramClicked;

		internal void OnOdontogramGlyphClicked(EToothPosition ePosition, string key)
		{
			if (this.OdontogramClicked != null)
				this.OdontogramClicked(new OdontogramClickedEventArg(ePosition, key));
		}

		/// <summary>
		/// Dropped silently while RightClickEnabled is false.
		/// </summary>
		internal void OnToothRightClicked(EToothPosition toothPos, int X, int Y)
		{
			if(_RightClickedEnabled && ToothRightClicked != null)
				ToothRightClicked( new ToothRightClickedEventArg(toothPos, X, Y) );
		}

		public bool RightClickEnabled
		{
			get
			{
				return _RightClickedEnabled;
			}
			set
			{
				_RightClickedEnabled = value;
			}
		}
		#region Miscellaneous Painting

		public bool PaintToBitmap(Bitmap bmp)
		{
			// Do this to make the font look crisper.
			float ResX = bmp.HorizontalResolution;
			float ResY = bmp.VerticalResolution;
			// Raises the bitmap's DPI by 25% (96 becomes 120). Point-sized fonts then cover more
			// pixels, while layout stays in pixels.
			bmp.SetResolution(ResX * 1.25f, ResY * 1.25f);
			
			PaintOptions _CurrentPaintOptionsBompMateMoo = _CurrentPaintOptions;
			
			// Setting Size raises Resize only when the size actually changes, so
			// ResizeTeethWindows is also called directly to be sure the layout matches the bitmap.
			Location=new Point(0,0);
			Size = bmp.Size;
			ResizeTeethWindows();   // Needed to align the teeth with the custom border..

			Graphics g = Graphics.FromImage(bmp);
			g.Clear(Color.White);	// Need to clear the background to the specified border color

			// Export options: no gingival lines, no background fill, black numbers with circles.
			// The previous options object is put back after drawing.
			_CurrentPaintOptions = new PaintOptions();
			_CurrentPaintOptions.DrawGingivalLines = false;
			_CurrentPaintOptions.FillBackground = false;
			_CurrentPaintOptions.NumberColor = Color.Black;
			_CurrentPaintOptions.DrawNumberCircles = true;
			UpdateNumberColorTools();
			PaintBackground(g);
			PaintTeeth(g);
			_CurrentPaintOptions = _CurrentPaintOptionsBompMateMoo;

			return true;
		}

		/// <summary>
		/// Draws with the current screen options. The layout follows the new Size through the
		/// Resize handler when the size changes.
		/// </summary>
		public bool ToBitmap(Bitmap bmp)
		{
			Location = new System.Drawing.Point(0,0);
			Size = bmp.Size;

			Graphics g = Graphics.FromImage(bmp);
			PaintBackground(g);
			PaintTeeth(g);

			return true;
		}

		public Metafile PaintToMetafile(Size size)
		{
			return PaintToMetafile(IntPtr.Zero, size);
		}

		/// <summary>
		/// Paint the complete image to a metafile
		/// The Metafile is only suitable for printing
		/// and screen view. Use ToBitmap for
		/// bitmap conversions
		/// </summary>
		/// <param name="hDC">
		/// The device context handle of a graphics object.
		/// If IntPtr.Zero then this function uses the control
		/// graphics object to create the metafile
		/// </param>
		/// <returns>
		/// The Metafile of the Tooth Selectior
		/// </returns>
		public Metafile PaintToMetafile(IntPtr hDC, Size size)
		{
			Graphics curGraph = null;
			PaintOptions _CurrentPaintOptionsBackup = _CurrentPaintOptions;

			// Without a device context, one is borrowed from the control as the metafile's
			// reference. It is released right after the Metafile is created because only the
			// constructor needs it.
			if(hDC == IntPtr.Zero)
			{
				curGraph = this.CreateGraphics();
				hDC = curGraph.GetHdc();
			}
			// The metafile is written as an .emf file in the temp folder, named after a fresh temp
			// file name.
			Metafile mf = new Metafile(Path.GetTempPath()+Path.GetFileNameWithoutExtension(Path.GetTempFileName())+".emf", hDC);
			if(curGraph != null)
			{
				curGraph.ReleaseHdc(hDC);
				curGraph.Dispose();
			}
			Graphics g = Graphics.FromImage(mf);
			Location=new Point(0,0);
			Size = size;
			ResizeTeethWindows();   // Needed to align the teeth with the custom border..

			// Like PaintToBitmap, but the centerline is light gray.
			_CurrentPaintOptions = new PaintOptions();
			_CurrentPaintOptions.DrawGingivalLines = false;
			_CurrentPaintOptions.CenterLineColor = Color.LightGray;
			_CurrentPaintOptions.FillBackground = false;
			_CurrentPaintOptions.NumberColor = Color.Black;
			_CurrentPaintOptions.DrawNumberCircles = true;
			// This switches every tooth to the monochrome set while the metafile is drawn. The
			// configured set is applied again afterwards.
			SetTeethImageSet( EToothSets.Outline );

			g.Clear(Color.White);
			PaintBackground(g);
			PaintTeeth(g);
			g.Dispose();

			// Erase existing change
			_CurrentPaintOptions = _CurrentPaintOptionsBackup;
			// Puts the configured image set back after drawing with the Outline set.
			SetTeethImageSet( ChartAppearance.TeethSet );


			return mf;
		}
		#endregion
		/// <summary>
		/// Allows the mouth view to display on the screen visual indicators
		/// that represent clinnically relevant information about specific teeth
		/// indicated by the index.
		/// </summary>
		/// <param name="icons">An array of icons to be assigned to the individual teeth
		/// sorted by tooth index.</param>
		public void SetToothIcons( ToothIcons[] icons )
		{
			// Element i goes to position i+1. Extra elements beyond 32 are ignored, and a shorter
			// array leaves the remaining teeth unchanged.
			for(int i=0;i<icons.Length && i<32;i++)
			{	
				_ToothCollection[i].ToothIcons = icons[i];
			}
			Invalidate();
		}
		/// <summary>
		/// Positions failing RangeValid are ignored. Only the one tooth window is invalidated.
		/// </summary>
		public void SetToothIcons(EToothPosition toothPosition, ToothIcons icons)
		{
			if(toothPosition.RangeValid())
			{
				_ToothCollection[(short)toothPosition-1].ToothIcons = icons;
				_ToothCollection[(short)toothPosition-1].Invalidate();
			}
		}
		/// <summary>
		/// The position is not checked, so it must be 1–32 to index the array.
		/// </summary>
		public ToothIcons GetToothIcon(EToothPosition toothPosition)
		{
			return _ToothCollection[(short)toothPosition-1].ToothIcons;
		}

		public EEngineFlavor EngineMode
		{
			get{ return EEngineFlavor.eRallatoWindowsEngine; }
			// The engine kind is fixed; assignments are ignored.
			set {;}
		}

		public event System.EventHandler AfterPaintEvent;

		#region fake db code

		/// <summary>
		/// Pontic-type paints get bridge lines in PaintMouth, with the line sides decided by the
		/// neighbouring teeth rather than by bridge state.
		/// </summary>
		private bool IsPaintTypeBridgePonticType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintBridgePontic ||
				paintType == EPaintType.PaintBridgeRetainerBox ||
				paintType == EPaintType.PaintBridgeSplint )
			{
				return true;
			}
			return (false);
		}

		private bool IsPaintTypeBridgeRetainerType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintSplintWideRounded ||
				paintType == EPaintType.PaintPreClinicalBridge ||
				paintType == EPaintType.PaintRetainerCrown )
			{
				return true;
			}
			return (false);
		}


		private bool IsPaintTypeOutlinedType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintBridgeRetainerBox ||
				paintType == EPaintType.PaintBox ||
				paintType == EPaintType.PaintMetalCrown ||
				paintType == EPaintType.PaintVeneer ||
				paintType == EPaintType.PaintRetainerCrown )
			{
				return true;
			}
			return (false);
		}

		private bool IsPaintTypeHatchedType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintBridgeSplint ||
				paintType == EPaintType.PaintStainHot ||
				paintType == EPaintType.PaintCore ||
				paintType == EPaintType.PaintPreClinicalCrown ||
				paintType == EPaintType.PaintSealant ||
				paintType == EPaintType.PaintPreClinicalBridge )
			{
				return true;
			}
			return (false);
		}

		private bool IsPaintTypeDottedType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintStainSensitive  )
			{
				return true;
			}
			return (false);
		}

		private bool IsPaintTypeHollowType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintBarreScreen ||
				paintType == EPaintType.PaintX )
			{
				return true;
			}
			return (false);
		}

		private bool IsPaintTypeTranslucentType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintSeal )
			{
				return true;
			}
			return (false);
		}

		/// <summary>
		/// Checked in order Outlined, Hatched, Dotted, Hollow (None) and Translucent. A paint type
		/// in none of these lists is filled Solid.
		/// </summary>
		private TreatmentFillType GetTreatmentFillType(EPaintType paintType)
		{
			if(IsPaintTypeOutlinedType(paintType))
				return TreatmentFillType.Outlined;
			if(IsPaintTypeHatchedType(paintType))
				return TreatmentFillType.Hatched;
			if(IsPaintTypeDottedType(paintType))
				return TreatmentFillType.Dotted;
			if(IsPaintTypeHollowType(paintType))
				return TreatmentFillType.None;
			if(IsPaintTypeTranslucentType(paintType))
				return TreatmentFillType.SolidTranslucent;

			return TreatmentFillType.Solid;

		}

		/// <summary>
		/// The four stain or artificial-crown types are drawn with a thin pen; all others use a
		/// thick pen.
		/// </summary>
		private TreatmentPenType GetTreatmentPenType(EPaintType paintType)
		{
			if(	paintType == EPaintType.PaintArtificialCrown ||
				paintType == EPaintType.PaintStainCold ||
				paintType == EPaintType.PaintStainHot ||
				paintType == EPaintType.PaintStainSensitive )
			{
				return TreatmentPenType.Thin;
			}
			return TreatmentPenType.Thick;
		}

		/// <summary>
		/// Groups paint types into the database categories that decide how PaintMouth looks up
		/// records. A type not listed passes its own EPaintType number through as the database
		/// paint type.
		/// </summary>
		private short MapPaintTypeToDBPaintType(EPaintType paintType)
		{
			short dbPaintType;
			switch(paintType)
			{
				case EPaintType.PaintStainCold:
				case EPaintType.PaintStainHot:
				case EPaintType.PaintStainSensitive:
					dbPaintType = (short)EPaint2DPaintTypeFlags.FilledSurface;
					break;
				case EPaintType.PaintPreClinicalCrown:
				case EPaintType.PaintVeneer:
				case EPaintType.PaintBridgePontic:
				case EPaintType.PaintBridgeSplint:
				case EPaintType.PaintBridgeRetainerBox:
				case EPaintType.PaintSplintWideRounded:
				case EPaintType.PaintPreClinicalBridge:
				case EPaintType.PaintRetainerCrown:
					dbPaintType = (short)EPaint2DPaintTypeFlags.ShadedMask;
					break;
				case EPaintType.PaintCore:
				case EPaintType.PaintMetalCrown:
					dbPaintType = (short)EPaint2DPaintTypeFlags.OutlineMask;
					break;
				case EPaintType.PaintClassFive:
				case EPaintType.PaintSealant:
				case EPaintType.PaintBox:
					dbPaintType = (short)EPaint2DPaintTypeFlags.ClassFive;
					break;
				case EPaintType.PaintSeal:
				case EPaintType.PaintUnErupted:
				case EPaintType.PaintWatch:
					dbPaintType = (short)EPaint2DPaintTypeFlags.ConditionPaint;
					break;
				default:
					dbPaintType = (short)paintType;
					break;
			}
			return dbPaintType;
		}



		/// <summary>
		/// UpperRight and LowerLeft teeth take Distal toward the previous tooth; other quadrants
		/// take Mesial. GetLineTypeToNextTooth is the mirror image, so lines to both neighbours
		/// always fall on opposite sides of a tooth.
		/// </summary>
		internal BridgeLinesType GetLineTypeToPreviousTooth( EToothPosition toothPos )
		{
			BridgeLinesType ret = BridgeLinesType.None;
			EMouthQuadrant quad = _ToothCollection[(short)toothPos-1].Quad;
			
			if(quad == EMouthQuadrant.UpperRight || quad == EMouthQuadrant.LowerLeft)
			{
				ret = BridgeLinesType.Distal;
			}
			else
			{
				ret = BridgeLinesType.Mesial;
			}
			return ret;
		}

		internal BridgeLinesType GetLineTypeToNextTooth( EToothPosition toothPos )
		{
			BridgeLinesType ret = BridgeLinesType.None;
			EMouthQuadrant quad = _ToothCollection[(short)toothPos-1].Quad;

			if(quad == EMouthQuadrant.UpperRight || quad == EMouthQuadrant.LowerLeft)
			{
				ret = BridgeLinesType.Mesial;
			}
			else
			{
				ret = BridgeLinesType.Distal;
			}
			return ret;
		}

		/// <summary>
		/// Compares the Arch of the two tooth windows. Both positions must be 1–32.
		/// </summary>
		internal bool TeethOnSameArch( EToothPosition toothPos1, EToothPosition toothPos2 )
		{
			if(_ToothCollection[(short)toothPos1-1].Arch == _ToothCollection[(short)toothPos2-1].Arch)
			{
				return (true);
			}
			return (false);

		}

		/// <summary>
		/// Rebuilds every listed tooth's treatments from the filter, in the filter's order. It
		/// opens one connection for all record lookups and disposes it in the finally block even if
		/// a lookup throws; the final Invalidate runs only on success. A Paint2dRecord with
		/// PaintCategoryId 0 counts as no match and adds nothing.
		/// </summary>
		private void PaintMouth()
		{
			BridgeState	_BridgeState = BridgeState.NoBridge;

			if(_ChartMouthFilter == null)
				return;
			DisplayTooth t;
			Paint2dRecord Abs;

			// We will need this later.
			Connection conn = new Manager().CreateConnection();
			try
			{
				conn.Open();
				EToothPosition bridgeStartPos = (EToothPosition)(-1);

				for(int i=0; i < _ChartMouthFilter.AllTeeth.Count; i++)
				{
					// Neighbours are kept only when they sit on the same arch and have the same
					// BridgeChartStatus. This keeps bridge lines from crossing arches or linking
					// different statuses.
					DisplayTooth tmpWatchToothForTryToRelax=null;
					DisplayTooth previousTemporaryShit=null;

					t = _ChartMouthFilter.AllTeeth[i];
					Tooth2D tooth = _ToothCollection[(short)t.ToothPosition-1];
					if(i+1 < _ChartMouthFilter.AllTeeth.Count)
					{
						tmpWatchToothForTryToRelax = _ChartMouthFilter.AllTeeth[i+1];
						if(!TeethOnSameArch (t.ToothPosition, tmpWatchToothForTryToRelax.ToothPosition) || t.BridgeChartStatus != tmpWatchToothForTryToRelax.BridgeChartStatus)
						{
							tmpWatchToothForTryToRelax = null;
						}
					}
					// When the previous tooth is dropped as a neighbour, any bridge in progress
					// ends, so a new retainer starts a fresh bridge.
					if(i>0)
					{
						previousTemporaryShit = _ChartMouthFilter.AllTeeth[i-1];
						if(!TeethOnSameArch (t.ToothPosition, previousTemporaryShit.ToothPosition) || t.BridgeChartStatus != previousTemporaryShit.BridgeChartStatus)
						{
							_BridgeState = BridgeState.NoBridge;
							previousTemporaryShit=null;
						}
					}

					//
					// We just reset the tooth.		 
					//
					tooth.ClearToothTreatments();

					// Set the dentition
					tooth.SetDentition( t.DentitionState );
					// The tooth is reset and its dentition set before the paint codes are checked,
					// so a tooth with no codes is left blank.
					tooth.ToothRemoved = t.Hidden;
					tooth.Unerupted= t.Unerupted;
					if(t.PaintCodes.Length == 0)
					{
						_BridgeState = BridgeState.NoBridge;
						continue;
					}
	
					// A tooth that is neither pontic nor retainer crown breaks any bridge run.
					if(!t.Pontic && !t.RetainerCrown)
					{
						_BridgeState = BridgeState.NoBridge;
					}

					foreach(PaintInformation ti in t.PaintCodes)
					{
						EPaint2DSurfMaskFlags		apmFlags = EPaint2DSurfMaskFlags.NoSurfaceMask;
						// A surface enters the combined mask only if it is marked and not already
						// flagged restored or pre-existing. For example, with Mesial and Distal
						// marked and DistalRestored set, only MesialMask remains. The restored
						// distal is drawn later through the restoration mapping.
						if(ti.Mesial == true && !((ti.SurfaceRestorationFlag & (ESurfaceRestorationFlags.MesialRestored | ESurfaceRestorationFlags.MesialPreExisting)) > 0))
						{
							apmFlags |= EPaint2DSurfMaskFlags.MesialMask;
						}
						if(ti.Occulsal == true && !((ti.SurfaceRestorationFlag & (ESurfaceRestorationFlags.BuccalLingualIncisalRestored | ESurfaceRestorationFlags.BuccalLingualIncisalPreExisting)) > 0))
						{
							apmFlags |= EPaint2DSurfMaskFlags.OcculsalMask;
						}
						if(ti.Distal == true && !((ti.SurfaceRestorationFlag & (ESurfaceRestorationFlags.DistalRestored | ESurfaceRestorationFlags.DistalPreExisting)) > 0))
						{
							apmFlags |= EPaint2DSurfMaskFlags.DistalMask;
						}
						if(ti.Lingual == true && !((ti.SurfaceRestorationFlag & (ESurfaceRestorationFlags.LingualPalatalRestored | ESurfaceRestorationFlags.LingualPalatalPreExisting)) > 0))
						{
							apmFlags |= EPaint2DSurfMaskFlags.LingualMask;
						}
						if(ti.Facial == true && !((ti.SurfaceRestorationFlag & (ESurfaceRestorationFlags.BuccalLabialRestored | ESurfaceRestorationFlags.BuccalLabialPreExisting)) > 0))
						{
							apmFlags |= EPaint2DSurfMaskFlags.BuccalMask;
						}
						if(ti.Classfive == true)
						{
							apmFlags |= EPaint2DSurfMaskFlags.ClassFiveMask;
						}

						ToothTreatmentType tt;

						// Treatment plans A, B and C all share the TP color. Any unlisted status
						// falls back to Complete.
						switch(ti.ChartStatus)
						{
							case EChartStatus.Existing:
								tt = ToothTreatmentType.Existing;
								break;
							case EChartStatus.ExistingOther:
								tt = ToothTreatmentType.ExistO;
								break;
							case EChartStatus.TreatmentPlanA:
							case EChartStatus.TreatmentPlanB:
							case EChartStatus.TreatmentPlanC:
								tt = ToothTreatmentType.TP;
								break;
							case EChartStatus.Condition:
								tt = ToothTreatmentType.Condition;
								break;
							default:
								tt = ToothTreatmentType.Complete;
								break;
						}

						short dbpt = MapPaintTypeToDBPaintType(ti.PaintType);
						if(dbpt == (short)EPaint2DPaintTypeFlags.FilledSurface)
						{
							short toothImageId = (short)tooth.GetToothImageId();
							TreatmentFillType fillType = GetTreatmentFillType(ti.PaintType);
							TreatmentPenType penType = GetTreatmentPenType(ti.PaintType);
							TreatmentDrawingTools drawingTools = _DrawingTools[(int)tt];

							// The combined-mask lookup is skipped when every surface was excluded.
							if((short)apmFlags > 0)
							{
								Abs = new Paint2dRecord( toothImageId, dbpt, (short)apmFlags, conn);
								if(Abs.PaintCategoryId != 0)
								{
									tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
								}
								else if((apmFlags & EPaint2DSurfMaskFlags.ClassFiveMask) > 0)
								{
									// If no record exists for the combined mask with class five
									// included, the lookup is retried once without class five.
									apmFlags &= ~(EPaint2DSurfMaskFlags.ClassFiveMask);
									Abs = new Paint2dRecord( toothImageId, dbpt, (short)apmFlags, conn);
									if(Abs.PaintCategoryId != 0)
									{
										tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
									}
								}
							}

							if(ti.SurfaceRestorationFlag != ESurfaceRestorationFlags.None)
							{
								foreach(SurfaceRestorationMappingElement el in SurfaceRestorationMapping.GetMappings())
								{
									// Each restoration flag present on the paint code adds its own
									// mapped surface record, using the same fill and pen.
									if(((int)ti.SurfaceRestorationFlag & (int)el._SRFlag) > 0)
									{
										Abs = new Paint2dRecord( toothImageId, dbpt, (short)el._PaintSurfMaskFlag, conn);
										if(Abs.PaintCategoryId != 0)
										{
											tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
										}
									}
								}
							}
						}
						else if(dbpt == (short)EPaint2DPaintTypeFlags.PolygonSurface)
						{
							short toothImageId = (short)tooth.GetToothImageId();
							TreatmentFillType fillType = GetTreatmentFillType(ti.PaintType);
							TreatmentPenType penType = GetTreatmentPenType(ti.PaintType);
							TreatmentDrawingTools drawingTools = _DrawingTools[(int)tt];

							// Polygon surfaces are looked up one surface bit at a time, not as a
							// combined mask.
							if((short)apmFlags > 0)
							{
								if((apmFlags & EPaint2DSurfMaskFlags.MesialMask)>0)
								{
									Abs = new Paint2dRecord( toothImageId, dbpt, (short)EPaint2DSurfMaskFlags.MesialMask, conn);
									if(Abs.PaintCategoryId != 0)
									{
										tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
									}
								}
								if((apmFlags & EPaint2DSurfMaskFlags.OcculsalMask)>0)
								{
									Abs = new Paint2dRecord( toothImageId, dbpt, (short)EPaint2DSurfMaskFlags.OcculsalMask, conn);
									if(Abs.PaintCategoryId != 0)
									{
										tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
									}
								}
								if((apmFlags & EPaint2DSurfMaskFlags.DistalMask)>0)
								{
									Abs = new Paint2dRecord( toothImageId, dbpt, (short)EPaint2DSurfMaskFlags.DistalMask, conn);
									if(Abs.PaintCategoryId != 0)
									{
										tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
									}
								}
								if((apmFlags & EPaint2DSurfMaskFlags.LingualMask)>0)
								{
									Abs = new Paint2dRecord( toothImageId, dbpt, (short)EPaint2DSurfMaskFlags.LingualMask, conn);
									if(Abs.PaintCategoryId != 0)
									{
										tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
									}
								}
								if((apmFlags & EPaint2DSurfMaskFlags.BuccalMask)>0)
								{
									Abs = new Paint2dRecord( toothImageId, dbpt, (short)EPaint2DSurfMaskFlags.BuccalMask, conn);
									if(Abs.PaintCategoryId != 0)
									{
										tooth.AddToothTreatment(new ToothTreatment(fillType, penType, drawingTools, Abs));
									}
								}
							}
						}
						else
						{
							// Craziness for determining which additional image type is necessary to draw in this case.
							if (dbpt == (short)EPaint2DPaintTypeFlags.ConditionPaint)
							{
								// Condition paints are drawn by dedicated treatment objects with
								// no database lookup. The continue skips the generic record below.
								switch(ti.PaintType)
								{
									case EPaintType.PaintSeal:
										tooth.AddToothTreatment(new SealantTreatment(_DrawingTools[(int)tt]));
										break;
									case EPaintType.PaintUnErupted:
										tooth.AddToothTreatment(new UneruptedTreatment(_DrawingTools[(int)tt]));
										break;
									case EPaintType.PaintWatch:
										tooth.AddToothTreatment(new WatchTreatment(_DrawingTools[(int)tt]));
										break;
									default:
										break;
								}
								continue;
							}

							// All other types use one lookup with the combined mask, which may be
							// empty.
							Abs = new Paint2dRecord( (short) _ToothCollection[(short)t.ToothPosition - 1].GetToothImageId(), 
								dbpt,
								(short) apmFlags,
								conn);
							if(Abs.PaintCategoryId != 0)
							{
								if ( IsPaintTypeBridgePonticType( ti.PaintType ) )
								{
									BridgeLinesType lineTypes = BridgeLinesType.None;
									// A pontic marks the middle of a bridge. It draws lines toward
									// each neighbour that is itself a pontic or a retainer crown.
									_BridgeState = BridgeState.MiddleOfBridge;
									if(previousTemporaryShit != null)
									{
										if(previousTemporaryShit.Pontic || previousTemporaryShit.RetainerCrown)
										{
											lineTypes |= GetLineTypeToPreviousTooth(t.ToothPosition);
										}
									}
									if(tmpWatchToothForTryToRelax != null)
									{
										if(tmpWatchToothForTryToRelax.Pontic || tmpWatchToothForTryToRelax.RetainerCrown)
										{
											lineTypes |= GetLineTypeToNextTooth(t.ToothPosition);
										}
									}
									tooth.AddToothTreatment(	new BridgeLinesTreatment( GetTreatmentPenType( ti.PaintType ),
										_DrawingTools[(int)tt],
										lineTypes ) );

								}
								else if( IsPaintTypeBridgeRetainerType( ti.PaintType ) )
								{
									BridgeLinesType lineTypes = BridgeLinesType.None;

									// The first retainer starts the bridge, remembers its
									// position, and draws a line toward the next tooth only if
									// that tooth continues the bridge.
									if(_BridgeState == BridgeState.NoBridge)
									{
										_BridgeState = BridgeState.BridgeStarted;
										bridgeStartPos = t.ToothPosition;
										if(tmpWatchToothForTryToRelax != null && (tmpWatchToothForTryToRelax.Pontic || tmpWatchToothForTryToRelax.RetainerCrown) )
										{
											lineTypes  |= GetLineTypeToNextTooth(t.ToothPosition);
										}
									}
									else if(_BridgeState == BridgeState.BridgeStarted)
									{
										if(bridgeStartPos != t.ToothPosition)
										{
											// A retainer between two retainer crowns closes the
											// bridge with a line toward the previous tooth only.
											// Otherwise it links back, and also forward when the
											// next tooth is bridged.
											if(previousTemporaryShit != null && tmpWatchToothForTryToRelax != null &&
												previousTemporaryShit.RetainerCrown && 
												tmpWatchToothForTryToRelax.RetainerCrown)
											{
												lineTypes = GetLineTypeToPreviousTooth(t.ToothPosition);
												_BridgeState = BridgeState.NoBridge;
											}
											else
											{
												lineTypes = GetLineTypeToPreviousTooth(t.ToothPosition);
												if(tmpWatchToothForTryToRelax != null && (tmpWatchToothForTryToRelax.Pontic || tmpWatchToothForTryToRelax.RetainerCrown) )
												{
													lineTypes |= GetLineTypeToNextTooth(t.ToothPosition);
												}
											}
										}
									}
									else if(tmpWatchToothForTryToRelax != null && tmpWatchToothForTryToRelax.Pontic)
									{
										// End of the bridge.
										if(t.DentitionState == EDentitionState.Permanent)
										{
											// Mid-bridge, with a pontic next: both sides get
											// lines, except on a permanent position 1 or 32, where
											// only the line toward the next tooth is drawn.
											if( t.ToothPosition != EToothPosition.Position1 && t.ToothPosition != EToothPosition.Position32)
											{
												lineTypes = BridgeLinesType.Both;
											}
											else
											{
												lineTypes |= GetLineTypeToNextTooth(t.ToothPosition);
											}
										}
										else if(t.DentitionState == EDentitionState.Primary)
										{
											// Primary dentition uses positions 1 and 29 as the end
											// teeth for this check.
											if( t.ToothPosition != EToothPosition.Position1 && t.ToothPosition != EToothPosition.Position29)
											{
												lineTypes = BridgeLinesType.Both;
											}
											else
											{
												lineTypes |= GetLineTypeToNextTooth(t.ToothPosition);
											}
										}
									}
									else if(tmpWatchToothForTryToRelax != null && tmpWatchToothForTryToRelax.RetainerCrown)
									{
										// end of the bridge..
										DisplayTooth tmpWatchToothForTryToRelax1=null;
										if(previousTemporaryShit != null && previousTemporaryShit.RetainerCrown)
										{
											lineTypes = GetLineTypeToPreviousTooth(t.ToothPosition);
											_BridgeState = BridgeState.NoBridge;
										}
										else
										{
											// Looks two teeth ahead on the same arch. If that
											// tooth is not a pontic, or does not exist, this
											// retainer links both ways. Otherwise it links back
											// and closes the bridge.
											if (i+2 < _ChartMouthFilter.AllTeeth.Count)
											{
												tmpWatchToothForTryToRelax1 = _ChartMouthFilter.AllTeeth[i+2];
												if(!TeethOnSameArch (tmpWatchToothForTryToRelax.ToothPosition, tmpWatchToothForTryToRelax1.ToothPosition))
												{
													tmpWatchToothForTryToRelax1 = null;
												}
											}
											if(tmpWatchToothForTryToRelax1 == null || !tmpWatchToothForTryToRelax1.Pontic)
											{
												lineTypes = BridgeLinesType.Both;
											}
											else
											{
												lineTypes = GetLineTypeToPreviousTooth(t.ToothPosition);
												_BridgeState = BridgeState.NoBridge;
											}
										}
									}
									else
									{
										// No bridged tooth follows, so this retainer ends the
										// bridge with a line toward the previous tooth.
										lineTypes = GetLineTypeToPreviousTooth(t.ToothPosition);
										_BridgeState = BridgeState.NoBridge;
									}
									tooth.AddToothTreatment(  new BridgeLinesTreatment( GetTreatmentPenType( ti.PaintType ), 
																						_DrawingTools[(int)tt],
																						lineTypes ) );
								}
								

								// Every matched record also draws the treatment itself, after any
								// bridge lines added for it.
								tooth.AddToothTreatment(  new ToothTreatment( GetTreatmentFillType( ti.PaintType ),
															GetTreatmentPenType( ti.PaintType ),
															_DrawingTools[(int)tt],
															Abs)  );

							}
						}
					}

				}
			}
			finally
			{
				// clean up..
				if(conn!=null)
				{
					((IDisposable) conn).Dispose();
					conn=null;	
				}
			}
 			Invalidate();
		}

		/// <summary>
		/// Any change reported by the filter rebuilds all tooth treatments from scratch.
		/// </summary>
		private void MouthFilter_InfoChangedEvent(object changedObject, POAEventArgs e)
		{			
			PaintMouth();
		}

		#endregion

	}
}
