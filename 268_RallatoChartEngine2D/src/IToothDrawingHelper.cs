using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Shared;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.Engine2D
{
	/// <summary>
	/// The helper interface used when drawing teeth.  This hides all the 'GDI' calls, so I don't have to
	/// spread them out through several files and I can do the drawing from within one helper class.
	/// </summary>
	/// 
	public interface IToothDrawingHelper
	{
		Graphics Graphics
		{
			get;set;
		}
		Matrix Matrix
		{
			get;set;
		}
		RectangleF IconRect
		{
			get;
		}


		void SetNumberStringSize(ToothDrawTools drawTools);
		void DrawHighlightIfToothSelected(bool selected);
		void TransformMatrixPointArray();
		/// <summary>
		/// This takes both the internal tooth number and the window ID, since the two are numbered
		/// differently.
		/// </summary>
		void PopulateToothRectangles(PaintOptions paintOpts,ToothDrawTools drawTools,int internalToothNum, RectangleF paintRect, short toothWindowID);
		void DrawTheChartNumber(PaintOptions paintOpts, ToothDrawTools drawTools, bool selected, int internalToothNum);
		void DrawToothIcons(short toothWindowID, ToothIcons toothIcons);
		/// <summary>
		/// The list is untyped, and each entry is expected to be an ITreatment.
		/// </summary>
		void DrawToothTreatments(ArrayList toothTreatments, bool drawBridge);
	}
}
