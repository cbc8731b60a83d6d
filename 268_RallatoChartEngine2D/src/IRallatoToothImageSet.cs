/*
 * Declares the tooth image-set and shape-painting contracts plus the enums shared across the 2D
 * chart engine.
 */
using System.Drawing;
using Rallato.Shared;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.Engine2D
{
	public interface IRallatoToothImageSet 
	{
		void DrawTooth(int InternalToothNum, int ToothImageId, IToothDrawingHelper toothDrawingHelper);
		string Name();
	}

	internal interface IPaintShape
	{
		void Draw(Graphics g,Pen DrawPen, Brush DrawBrush);
	}

	public enum ToothPaintParts : int
	{
		/// <summary>
		/// These values start at 501 and run one by one through 505 instead of starting at zero.
		/// </summary>
		Lingual = 501,
		Occlusal = 502,
		FacialRoot = 503,
		FacialCrown = 504,
		LingualRoot = 505
	}

	public enum ToothControlSelectionType
	{		
		Single,
		Multiple
	}

	internal enum ControlVerticalStyle
	{		
		Left,
		Both,
		Right,
		/// <summary>
		/// The explicit 3 equals the implicit value that follows Right (2), so it changes no
		/// numbering.
		/// </summary>
		SingleTooth = 3
	}

	internal enum ControlHorizontalStyle
	{
		Upper,
		Both,
		Lower
	}

	public enum ToothDentition
	{
		Permanent,
		Primary,
		Toggle
	}

	public enum ToothPositionSide
	{
		Undefined,
		Left,
		Right
	}

	internal enum ToothWMFDataDrawType
	{
		Polyline,
		Polygon
	}
}
