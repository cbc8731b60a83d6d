/*
 * Draws short horizontal bridge lines to one or both sides of x = 0 for a tooth, choosing sides
 * from a BridgeLinesType flag set. The pen comes from the shared TreatmentDrawingTools, so it
 * takes that object's colour and width.
 */
using System;
using System.Drawing;

namespace Rallato.Chart.Engine2D{	
	/// <summary>
	/// Flags for the type of bridge lines desired.
	/// </summary>
	[Flags()]
	internal enum BridgeLinesType
	{
		None = 0x0,
		Mesial = 0x01,
		Distal = 0x02,
		Both = Mesial | Distal,
	}

	/// <summary>
	/// The bridge lines treatment.  This is a painting class.
	/// </summary>
	internal class BridgeLinesTreatment : ITreatment
	{
		private TreatmentPenType m_PenType;
		private BridgeLinesType m_LinesType;
		private TreatmentDrawingTools m_DrawingTools;

		public BridgeLinesTreatment(TreatmentPenType PenType, TreatmentDrawingTools DrawTools, BridgeLinesType LinesType)
		{
			m_PenType = PenType;
			m_DrawingTools = DrawTools;
			m_LinesType = LinesType;
		}

		public void Draw(Graphics WinGraphics)
		{
			// Mesial and Distal each draw four 36-unit lines at y = 140, 150, 160 and 170. Mesial
			// goes left of x = 0 and Distal goes right. Both draws all eight lines, and None draws
			// nothing.
			if((m_LinesType & BridgeLinesType.Mesial) > 0)
			{
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 140, -36, 140);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 150, -36, 150);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 160, -36, 160);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 170, -36, 170);
			}
			if((m_LinesType & BridgeLinesType.Distal) > 0)
			{
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 140, 36, 140);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 150, 36, 150);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 160, 36, 160);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 170, 36, 170);
			}
		}
	}
}
