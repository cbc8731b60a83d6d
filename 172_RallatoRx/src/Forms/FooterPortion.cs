/*
 * Builds and draws the footer block of a form. The Rectangle constructor lays out a fixed set of
 * named text items relative to the footer's corner, and DrawDebugBoxes renders each visible one,
 * shifted by the form's offsets. Each item's text comes from its own TextString when that is set,
 * or else from the form's string data looked up by the item's name. The names CutLineRect and Note
 * get special drawing. The parameterless constructor leaves TextItems empty for XML loading to
 * fill.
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
	/// A Footer control.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	[XmlRoot("FooterPortion")]
	[XmlInclude(typeof(RxTextItem))]
	public class FooterPortion
	{
		/// <summary>
		/// Private, so XML serialization does not carry it; only the Rectangle constructor sets it.
		/// DrawDebugBoxes outlines it as stored, without adding the form offsets.
		/// </summary>
		private Rectangle _footerRect;
		public bool DrawBoxAroundFooter { get; set; }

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

	
		private List<RxTextItem>  _textItems = new List<RxTextItem>();


		/// <summary>
		/// Don't use this constructor, it is for xml de-serialization only
		/// </summary>
		[System.Obsolete("This constructor is meant to be used for deserilization only)")]
		public FooterPortion()
		{
			
		}

		public FooterPortion(Rectangle footer)
		{
			_footerRect = footer;
			// Labels sit at Top+60, +75 and +90, 15 px apart, and each value sits 2 px lower than
			// its label (62, 77, 92) and to its right. Every item uses format code 4 and has no
			// fixed text, so all of them draw from the form data.
			TextItems.Add(new RxTextItem("PatientLbl", true, new Rectangle(footer.Left + 10, footer.Top + 60, 60, 15), new Font("Arial", 7), true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("PrescriptionLbl", true, new Rectangle(footer.Left + 10, footer.Top + 75, 92, 15), new Font("Arial", 7), true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("PrescribedByLbl", true, new Rectangle(footer.Left + 10, footer.Top + 90, 92, 15), new Font("Arial", 7), true, false, Color.Chartreuse, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("FooterDateLbl", true, new Rectangle(footer.Left + 325, footer.Top + 60, 40, 15), new Font("Arial", 7), true, false, Color.DeepPink, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("Patient", true, new Rectangle(footer.Left + 70, footer.Top + 62, 200, 15), new Font("Courier New", 9), true, false, Color.Firebrick, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("Prescription", true, new Rectangle(footer.Left + 92, footer.Top + 77, 200, 15), new Font("Courier New", 9), true, false, Color.Gainsboro, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("PrescribedBy", true, new Rectangle(footer.Left + 92, footer.Top + 92, 200, 15), new Font("Courier New", 9), true, false, Color.Honeydew, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("FooterDate", true, new Rectangle(footer.Left + 355, footer.Top + 62, 80, 15), new Font("Courier New", 9), true, false, Color.Ivory, 4, string.Empty, false, false));
			// Note is the one tall box here (45 px high), placed below the label rows at Top+140.
			TextItems.Add(new RxTextItem("Note", true, new Rectangle(footer.Left + 80, footer.Top + 140, 410, 45), new Font("Courier New", 9), true, false, Color.Honeydew, 4, string.Empty, false, false));
			// CutLineRect spans 507 px at Top+25, and DrawDebugBoxes draws a rule along its top
			// edge.
			TextItems.Add(new RxTextItem("CutLineRect", true, new Rectangle(footer.Left, footer.Top + 25, 507, 15), new Font("Courier New", 7), true, false, Color.IndianRed, 4, string.Empty, false, false));
		}

		override public string ToString()
		{
			return "Footer Portion Control";
		}

		public void DrawDebugBoxes(Graphics cont, RxForm form, bool preprintedform, bool toScreen = true, bool fromGenerator = false)
		{
			Pen debugPen = new Pen(Brushes.Black);
			StringFormat strFormat = RxForm.LftMidFormat;
			if (DrawBoxAroundFooter) {
				cont.DrawRectangle(debugPen, _footerRect);
			}
			foreach (RxTextItem rti in TextItems) {
				if (rti.Visible) {
					// Item rectangles are stored relative to the form, and the form's offsets
					// shift them; for example, offsets (5, 10) with TextRect (10, 60) give a
					// rectangle at (15, 70).
					Rectangle rect = new Rectangle(form.Offsets.X + rti.TextRect.X, form.Offsets.Y + rti.TextRect.Y, rti.TextRect.Width, rti.TextRect.Height);
					if (!preprintedform || rti.ShowOnPreprintedForm) {
					strFormat = rti.TextStringFormat;
					if (toScreen && form.FillFieldColors) {
						cont.FillRectangle(new SolidBrush(rti.DebugBackgroundColor), rect);
					}
					if (rti.DrawDesignerBoxes) {
						cont.DrawRectangle(debugPen, rect);
					}

					// Both named cases take their text from the form data even when TextString is
					// set. They also use fixed RxForm formats instead of the item's own format.
					if (rti.Name == "CutLineRect") {
						cont.DrawLine(new Pen(Brushes.Black), rect.Left, rect.Top, rect.Right, rect.Top);
						cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, RxForm.CtrBotFormat);
					}
					else if (rti.Name == "Note") {
						cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, RxForm.LftTopFormat);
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
