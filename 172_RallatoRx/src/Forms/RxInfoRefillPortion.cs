/*
 * Builds and draws a single refill row. The Rectangle constructor places a label, a run of boxes
 * and a void-date field along the top edge of the given rectangle. DrawDebugBoxes renders the
 * visible items only when the form's RxInfoShowRefillRect is set. Text comes from an item's fixed
 * TextString or, when that is empty, from the form data keyed by its name. VoidDateRect is drawn
 * differently from the rest.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
#endregion

namespace Rallato.Rx.Forms
{
	/// <summary>
	/// An RxInfoRefillPortion control.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	[XmlRoot("RxInfoRefillPortion")]
	[XmlInclude(typeof(RxTextItem))]
	public class RxInfoRefillPortion
	{
		/// <summary>
		/// Private, so XML serialization does not carry it; only the Rectangle constructor sets it.
		/// </summary>
		private Rectangle _rxRefillInfoRect;

		public bool DrawBoxAroundPatInfo { get; set; } = true;

		public List<RxTextItem> TextItems { get; set; } = new List<RxTextItem>();

		/// <summary>
		/// Don't use this constructor, it is for xml de-serialization only
		/// </summary>
		[System.Obsolete("This constructor is meant to be used for deserilization only)")]
		public RxInfoRefillPortion()
		{

		}

		public RxInfoRefillPortion(Rectangle rxInfo)
		{
			_rxRefillInfoRect = rxInfo;

			// All items sit on one row at rxInfo.Top and are 13 px high. OneRect to FiveRect are
			// 13 px wide on a 15 px pitch (Left+64, 79, 94, 109, 124), NRRect is 20 px wide, and
			// the void-date field runs 150 px from Left+200.
			TextItems.Add(new RxTextItem("RefillLbl", true, new Rectangle(rxInfo.Left + 5, rxInfo.Top, 35, 13), new Font("Arial", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("NRRect", true, new Rectangle(rxInfo.Left + 42, rxInfo.Top, 20, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("OneRect", true, new Rectangle(rxInfo.Left + 64, rxInfo.Top, 13, 13), new Font("Arial", 8), true, false, Color.Chartreuse, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("TwoRect", true, new Rectangle(rxInfo.Left + 79, rxInfo.Top, 13, 13), new Font("Arial", 8), true, false, Color.DeepPink, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ThreeRect", true, new Rectangle(rxInfo.Left + 94, rxInfo.Top, 13, 13), new Font("Arial", 8), true, false, Color.Firebrick, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("FourRect", true, new Rectangle(rxInfo.Left + 109, rxInfo.Top, 13, 13), new Font("Arial", 8), true, false, Color.Gainsboro, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("FiveRect", true, new Rectangle(rxInfo.Left + 124, rxInfo.Top, 13, 13), new Font("Arial", 8), true, false, Color.Gainsboro, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("VoidAfterLbl", true, new Rectangle(rxInfo.Left + 139, rxInfo.Top, 60, 13), new Font("Arial", 8), true, false, Color.Honeydew, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("VoidDateRect", true, new Rectangle(rxInfo.Left + 200, rxInfo.Top, 150, 13), new Font("Arial", 8), true, false, Color.Lavender, 4, string.Empty, false, false));
		}

		override public string ToString()
		{
			return "RxInfo Portion Control";
		}

		public void DrawDebugBoxes(Graphics cont, RxForm form, bool preprintedform, bool dispAsText, bool toScreen = true, bool fromGenerator = false)
		{
			if (form.RxInfoShowRefillRect) {
				// Only a starting value; each drawn item replaces it with its own format before
				// any text is drawn.
				StringFormat strFormat = RxForm.LftMidFormat;
				Pen debugPen = new Pen(Brushes.Black);
				foreach (RxTextItem rti in TextItems) {
					if (rti.Visible) {
						// The form offsets shift the stored rectangle; for example, offsets (5,
						// 10) with TextRect (42, 0) give (47, 10).
						Rectangle rect = new Rectangle(form.Offsets.X + rti.TextRect.X, form.Offsets.Y + rti.TextRect.Y, rti.TextRect.Width, rti.TextRect.Height);
						if (!preprintedform || rti.ShowOnPreprintedForm) {
							strFormat = rti.TextStringFormat;
							// Colours are filled only on screen, and only when the form asks for
							// them.
							if (toScreen && form.FillFieldColors) {
								cont.FillRectangle(new SolidBrush(rti.DebugBackgroundColor), rect);
							}

							if (rti.Name == "VoidDateRect")	{
								// this is a workaround, this info box is not a standard string box, it's basically a line to right of the label with the void by date
								cont.DrawLine(debugPen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
								// Draws the form data even if TextString is set, and uses
								// RxForm.CtrTopFormat instead of the item's own format.
								cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, RxForm.CtrTopFormat);
							}
							else if (rti.TextString.Length > 0) {
								cont.DrawString(rti.TextString, rti.TextFont, Brushes.Black, rect, strFormat);
							}
							else {
								cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, strFormat);
							}
						}
					}
				}
			}
		}
	}
}
