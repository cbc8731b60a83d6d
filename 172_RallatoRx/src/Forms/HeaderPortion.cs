/*
 * Builds and draws the header block of a form. The Rectangle constructor places the practice
 * address lines on the left and the provider labels and values on the right, and DrawDebugBoxes
 * renders each visible item. At the start of each draw, SetMultiLineAdjust computes a vertical
 * shift that GetAddressRect then adds to items flagged MultiLineAdjust, so that call has to come
 * first. An item's text is its fixed TextString, or, when that is empty, the form data keyed by
 * the item's name.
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
	/// A Header control.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	[XmlRoot("HeaderPortion")]
	[XmlInclude(typeof(RxTextItem))]
	public class HeaderPortion
	{
		/// <summary>
		/// Private, so XML serialization does not carry it; only the Rectangle constructor sets it.
		/// </summary>
		private Rectangle _headerRect;
		/// <summary>
		/// Pixel shift for flagged items, recomputed at the start of every DrawDebugBoxes call.
		/// </summary>
		private int _multiLineAdjust;

		public List<RxTextItem> TextItems { get; set; } = new List<RxTextItem>();

		/// <summary>
		/// Don't use this constructor, it is for xml de-serialization only
		/// </summary>
		[System.Obsolete("This constructor is meant to be used for deserilization only, when used programatically use HeaderPortion(Rectangle header)")]
		public HeaderPortion()
		{
			
		}

		public HeaderPortion(Rectangle header)
		{
			_headerRect = header;
			// All items built here share this one Font instance.
			Font font = new Font("Courier New", 7);
			
			// Rows are 13 px apart (Top+6, 19, 32, 45) and each line is 13 px high. The address
			// column is 249 px wide from Left+9, so it ends just before the labels that start at
			// Left+260.
			TextItems.Add(new RxTextItem("PracName", true, new Rectangle(header.Left + 9, header.Top + 6, 249, 13), font, true, false, Color.AliceBlue, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("PracStreet1", true, new Rectangle(header.Left + 9, header.Top + 19, 249, 13), font, true, false, Color.Beige, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("PracStreet2", true, new Rectangle(header.Left + 9, header.Top + 32, 249, 13), font, true, false, Color.Chartreuse, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("PracCitySTZip", true, new Rectangle(header.Left + 9, header.Top + 45, 249, 13), font, true, false, Color.DeepPink, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvNameLbl", true, new Rectangle(header.Left + 260, header.Top + 6, 68, 13), font, true, false, Color.Firebrick, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvTelephoneLbl", true, new Rectangle(header.Left + 260, header.Top + 19, 68, 13), font, true, false, Color.Gainsboro, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvDEALbl", true, new Rectangle(header.Left + 260, header.Top + 32, 47, 13), font, true, false, Color.Honeydew, 4, string.Empty, false, false));
			// The state ID label and value are built invisible (the fifth argument is false). They
			// share the Top+45 row with the NPI items added below, so by default only the NPI pair
			// shows on that row.
			TextItems.Add(new RxTextItem("ProvStateIDLbl", true, new Rectangle(header.Left + 260, header.Top + 45, 68, 13), font, false, false, Color.Ivory, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvName", true, new Rectangle(header.Left + 330, header.Top + 6, 160, 13), font, true, false, Color.Khaki, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvTelephone", true, new Rectangle(header.Left + 330, header.Top + 19, 160, 13), font, true, false, Color.Lavender, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvDEA", true, new Rectangle(header.Left + 309, header.Top + 32, 176, 13), font, true, false, Color.Magenta, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvStateID", true, new Rectangle(header.Left + 330, header.Top + 45, 176, 13), font, false, false, Color.OldLace, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvNPILbl", true, new Rectangle(header.Left + 260, header.Top + 45, 47, 13), font, true, false, Color.Green, 4, string.Empty, false, false));
			TextItems.Add(new RxTextItem("ProvNPI", true, new Rectangle(header.Left + 309, header.Top + 45, 176, 13), font, true, false, Color.Red, 4, string.Empty, false, false));
		}

		override public string ToString()
		{
			return "Header Portion Control";
		}

		/// <summary>
		/// Draw lines around text boxes, for debug purposes
		/// </summary>
		public void DrawDebugBoxes(Graphics cont, RxForm form, bool preprintedform, bool toScreen = true, bool fromGenerator = false)
		{
			// Must run before GetAddressRect, which reads the shift computed here.
			SetMultiLineAdjust(form, fromGenerator);
			using (Pen debugPen = new Pen(Brushes.Black))
			{
				foreach (RxTextItem rti in TextItems)
				{
					if (rti.Visible)
					{
						var rect = GetAddressRect(form, rti);

						if (toScreen)
						{
							if (!preprintedform || rti.ShowOnPreprintedForm)
							{
								if (form.FillFieldColors)
								{
									cont.FillRectangle(new SolidBrush(rti.DebugBackgroundColor), rect);
								}
							}
						}

						// Top and bottom rules are drawn for every visible item, whatever the
						// preprinted-form filter says.
						if (rti.DrawRectTopLine)
						{
							cont.DrawLine(debugPen, rect.Left, rect.Top, rect.Right, rect.Top);
						}

						if (rti.DrawRectBottomLine)
						{
							cont.DrawLine(debugPen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
						}

						// An item named LineRect draws only a rule along its top edge, with no box
						// and no text.
						if (rti.Name == "LineRect")
						{
							cont.DrawLine(debugPen, rect.Left, rect.Top, rect.Right, rect.Top);
						}
						else
						{
							StringFormat strFormat = rti.TextStringFormat;
							if (rti.DrawDesignerBoxes)
							{
								if (!preprintedform || rti.ShowOnPreprintedForm)
								{
									cont.DrawRectangle(debugPen, rect);
								}
							}

							if (!preprintedform || rti.ShowOnPreprintedForm)
							{
								if (rti.TextString.Length > 0)
								{
									cont.DrawString(rti.TextString, rti.TextFont, Brushes.Black, rect, strFormat);
								}
								else
								{
									cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rect, strFormat);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the item onto the form by its offsets; for example, offsets (5, 10) with TextRect
		/// (9, 32) give (14, 42). The shift is then added to Y when the item is flagged.
		/// </summary>
		private Rectangle GetAddressRect(RxForm form, RxTextItem rti)
		{
			var r = new Rectangle(form.Offsets.X + rti.TextRect.X, form.Offsets.Y + rti.TextRect.Y, rti.TextRect.Width, rti.TextRect.Height);
			if (rti.MultiLineAdjust)
			{
				r.Y += _multiLineAdjust;
			}
			return r;
		}
		
		private void SetMultiLineAdjust(RxForm form, bool fromGenerator = false)
		{
			// Reset here so a shift from an earlier draw does not carry over. When fromGenerator
			// is true, the shift stays zero.
			_multiLineAdjust = 0;

			int street1Offset = 0;
			int street2Offset = 0;

			if (!fromGenerator)
			{
				foreach (var rti in TextItems)
				{
					// If either street item is missing, its Y stays 0; if a name appears twice,
					// the last match wins.
					if (string.Compare(rti.Name, "PracStreet2") == 0)
					{
						street2Offset = rti.TextRect.Y;
					}

					if (string.Compare(rti.Name, "PracStreet1") == 0)
					{
						street1Offset = rti.TextRect.Y;
					}
				}

				// With the constructor layout and an empty second street line, the shift is 19 -
				// 32 = -13, which moves flagged items up by one row.
				if (form.StrData.GetDataStr("PracStreet2").Length < 1)
				{
					_multiLineAdjust = street1Offset - street2Offset;
				}
			}
		}
	}
}
