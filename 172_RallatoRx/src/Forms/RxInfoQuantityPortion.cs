/*
 * Builds and draws a column of quantity-range check boxes. The Rectangle constructor pairs each
 * 13×13 box item (name ending in Rect) with a text item 25 px to its right. DrawDebugBoxes renders
 * them only when the form's RxInfoShowQuantityRect is set. Box items are outlined whatever their
 * designer flag, and each item's text is its fixed TextString or, when that is empty, the form
 * data keyed by its name. A box item that has fixed text also gets its form data drawn over it in
 * a second pass.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Rallato.Rx.Forms
{
	/// <summary>
	/// A RxInfoQuantityPortion control.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	[XmlRoot("RxInfoQuantityPortion")]
	[XmlInclude(typeof(RxTextItem))]
	public class RxInfoQuantityPortion
	{
		public List<RxTextItem> TextItems
		{
			get
			{
				return _textItems;
			}
			set
			{
				_textItems = value;
			}
		}

		private List<RxTextItem> _textItems = new List<RxTextItem>();

		/// <summary>
		/// Don't use this constructor, it is for xml de-serialization only
		/// </summary>
		[System.Obsolete("This constructor is meant to be used for deserilization only)")]
		public RxInfoQuantityPortion()
		{
			
		}

		public RxInfoQuantityPortion(Rectangle rxInfo)
		{			
			// There are six rows 17 px apart (Top+0 to Top+85), each with a 13 px box at Left and
			// a 60 px text item at Left+25. All items use format code 4, and only the last text
			// item uses Arial Narrow.
			TextItems.Add(new RxTextItem("RxQuant1_24Rect", true, new Rectangle(rxInfo.Left, rxInfo.Top, 13, 13), new Font("Arial", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant1_24Str", true, new Rectangle(rxInfo.Left + 25, rxInfo.Top, 60, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant25_49Rect", true, new Rectangle(rxInfo.Left, rxInfo.Top + 17, 13, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant25_49Str", true, new Rectangle(rxInfo.Left + 25, rxInfo.Top + 17, 60, 13), new Font("Arial", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant50_74Rect", true, new Rectangle(rxInfo.Left, rxInfo.Top + 34, 13, 13), new Font("Arial", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant50_74Str", true, new Rectangle(rxInfo.Left + 25, rxInfo.Top + 34, 60, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant75_100Rect", true, new Rectangle(rxInfo.Left, rxInfo.Top + 51, 13, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant75_100Str", true, new Rectangle(rxInfo.Left + 25, rxInfo.Top + 51, 60, 13), new Font("Arial", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant101_150Rect", true, new Rectangle(rxInfo.Left, rxInfo.Top + 68, 13, 13), new Font("Arial", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant101_150Str", true, new Rectangle(rxInfo.Left + 25, rxInfo.Top + 68, 60, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant151PlusRect", true, new Rectangle(rxInfo.Left, rxInfo.Top + 85, 13, 13), new Font("Arial", 8), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxQuant151PlusStr", true, new Rectangle(rxInfo.Left + 25, rxInfo.Top + 85, 60, 13), new Font("Arial Narrow", 8), true, false, Color.AliceBlue, 4, string.Empty, false, false));
		}

		override public string ToString()
		{
			return "RxInfoQuantity Portion Control";
		}

		public void DrawDebugBoxes(Graphics cont, RxForm form, bool preprintedform, bool dispAsText, bool toScreen = true, bool fromGenerator = false)
		{
			if (form.RxInfoShowQuantityRect) {
				StringFormat strFormat = RxForm.LftMidFormat;
				using (Pen debugPen = new Pen(Brushes.Black)) {
					foreach (RxTextItem rti in TextItems) {
						// Computed before the visibility check because the mark pass further down
						// needs it for every item.
						Rectangle rect = new Rectangle(form.Offsets.X + rti.TextRect.X, form.Offsets.Y + rti.TextRect.Y, rti.TextRect.Width, rti.TextRect.Height);
						if (rti.Visible) {
							// Set only for visible items. The mark pass below also requires
							// visibility, so it always draws with this item's own format and never
							// with one left over from a previous item.
							strFormat = rti.TextStringFormat;

							if (!preprintedform || rti.ShowOnPreprintedForm) {
								// Field colours are filled only when drawing to the screen, and
								// never when printing.
								if (toScreen && form.FillFieldColors) {
									cont.FillRectangle(new SolidBrush(rti.DebugBackgroundColor), rect);
								}

								// Contains is case-sensitive, so any item whose name includes
								// Rect, such as RxQuant1_24Rect, gets an outline even when
								// DrawDesignerBoxes is off.
								if (rti.DrawDesignerBoxes || rti.Name.Contains("Rect")) {
									cont.DrawRectangle(debugPen, rect);
								}

								if (rti.TextString.Length > 0) {
									cont.DrawString(rti.TextString, rti.TextFont, Brushes.Black, rect, strFormat);
								}
								else {
									cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, strFormat);
								}
							}
						}

						// A drawn check box given fixed text still gets its mark drawn over that text.
						if (rti.Name.Contains("Rect") && rti.Visible && (!preprintedform || rti.ShowOnPreprintedForm) && rti.TextString.Length > 0)
						{
							cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, strFormat);
						}
					}
				}
			}
		}
	}
}
