/*
 * Lays out and draws the area of a printed form that holds the main item fields. The constructor
 * places a fixed set of named RxTextItem entries at offsets from a given rectangle. DrawDebugBoxes
 * first calls SetMultiLineAdjust, which measures the "Sig" text and stores in _multiLineAdjust how
 * far it overflows its box. It then draws each visible item through GetRxInfoRect, which moves
 * every flagged item down by that amount, so the measuring step has to run before the drawing
 * loop. NumberToWords stands apart and turns an integer into English words.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

namespace Rallato.Rx.Forms
{
	/// <summary>
	/// XmlInclude lets XmlSerializer handle the RxTextItem entries in TextItems, and
	/// ExpandableObjectConverter lets a property grid expand this object.
	/// </summary>
	[XmlRoot("RxInfoPortion")]
	[XmlInclude(typeof(RxTextItem))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RxInfoPortion
	{
		#region Member variables

		/// <summary>
		/// Defaults to true and is read and written only through DrawBoxAroundPatInfo.
		/// </summary>
		bool _drawBoxAroundRxInfo = true;			
		List<RxTextItem> _textItems = new List<RxTextItem>();

		/// <summary>
		/// Set only by the rectangle constructor, so a deserialized instance keeps an empty
		/// rectangle.
		/// </summary>
		Rectangle _rxInfoRect;
		/// <summary>
		/// Pixels by which items flagged MultiLineAdjust are pushed down. It is reset to zero at
		/// the start of every DrawDebugBoxes call.
		/// </summary>
		int _multiLineAdjust;
		/// <summary>
		/// Zero means "not yet captured". Being private, it is not serialized by XmlSerializer, so
		/// it stays zero until the first measurement.
		/// </summary>
		int _sigBaseHeight;

        #endregion Member variables

        #region Public Properties
        public bool DrawBoxAroundPatInfo
		{
			get 	{ return _drawBoxAroundRxInfo; }
			set		{ _drawBoxAroundRxInfo = value; }
		}

		/// <summary>
		/// Replacing the list with null would make the foreach loops in the drawing methods throw.
		/// </summary>
		public List<RxTextItem> TextItems
		{
			get			{ return _textItems; }
			set			{ _textItems = value; }
		}
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Leaves TextItems empty, so the items come only from the serialized data.
        /// </summary>
        [Obsolete("This constructor is meant to be used for deserilization only)")]
		public RxInfoPortion() 	{	}

		public RxInfoPortion(Rectangle rxInfo)
		{
			_rxInfoRect = rxInfo;

			TextItems.Add(new RxTextItem("RxR", true, new Rectangle(rxInfo.Left +  5, rxInfo.Top +  0, 60, 38), new Font("Times New Roman", 30.0f), true, false, Color.AliceBlue, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("RxX", true, new Rectangle(rxInfo.Left + 35, rxInfo.Top + 14, 30, 20), new Font("Times New Roman", 16f), true, false, Color.Beige, MultiLineAdjustFlag.All, string.Empty, false, false));			
			TextItems.Add(new RxTextItem("DrugName", true, new Rectangle(rxInfo.Left +  75, rxInfo.Top +  21, 200, 13), new Font("Courier New",  8f), true, false, Color.Chartreuse, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("Disp", true, new Rectangle(rxInfo.Left +  75, rxInfo.Top +  44, 200, 13), new Font("Courier New",  8f), true, false, Color.DeepPink, MultiLineAdjustFlag.All, string.Empty, false, false));			
			TextItems.Add(new RxTextItem("Sig", true, new Rectangle(rxInfo.Left +  75, rxInfo.Top +  70, 200, 13), new Font("Courier New",  8f), true, false, Color.Firebrick, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("Refills", true, new Rectangle(rxInfo.Left +  75, rxInfo.Top +  92, 200, 13), new Font("Courier New",  8f), true, false, Color.Gainsboro, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("DAWChkBoxRect", true, new Rectangle(rxInfo.Left +  10, rxInfo.Top + 195, 15, 15), new Font("Courier New",  9f), true, false, Color.Honeydew, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("DAWChkBoxStr", true, new Rectangle(rxInfo.Left +  30, rxInfo.Top + 195, 150, 13), new Font("Courier New",  8f), true, false, Color.Ivory, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("SubstitutionChkBoxRect", true, new Rectangle(rxInfo.Left + 10, rxInfo.Top + 215, 15, 15), new Font("Courier New",  9f), true, false, Color.Honeydew, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("SubstitutionChkBoxStr", true, new Rectangle(rxInfo.Left + 30, rxInfo.Top + 215, 225, 13), new Font("Courier New",  8f), true, false, Color.Ivory, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("BrandNecessary", true, new Rectangle(rxInfo.Left +  65, rxInfo.Top + 120, 400, 75), new Font("Courier New",  8f), false, false, Color.Khaki, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("SignatureLineRect", true, new Rectangle(rxInfo.Left +  210, rxInfo.Top + 202, 290, 15), new Font("Arial", 8f), true, false, Color.Lavender, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("SubstitutionPermittedLineRect", true, new Rectangle(rxInfo.Left +  5, rxInfo.Top + 202, 245, 15), new Font("Arial", 8f), true, false, Color.Lavender, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("Copyright", true, new Rectangle(rxInfo.Left +  5, rxInfo.Bottom - 10, 250, 10), new Font("MS Sans Serif", 6F, FontStyle.Italic), true, false, Color.Magenta, MultiLineAdjustFlag.All, string.Empty, false, false));
			TextItems.Add(new RxTextItem("VoluntaryFormulaStr", true, new Rectangle(rxInfo.Left, rxInfo.Top + 185, rxInfo.Width, 13),  new Font("Courier New", 8f), false, false, Color.Olive, MultiLineAdjustFlag.All, string.Empty, false, false));
		}
        #endregion Constructors

        public override string ToString()
		{
			return "RxInfo Portion Control";
		}

		#region Drawing Methods....

		/// <summary>
		/// Items are hidden on a preprinted form unless ShowOnPreprintedForm is set. Background
		/// fills happen only when toScreen is true, and fromGenerator skips the Sig measurement,
		/// which leaves the shift at zero.
		/// </summary>
		public void DrawDebugBoxes(Graphics cont, RxForm form, bool preprintedform, bool dispAsText, bool toScreen = true, bool fromGenerator = false)
		{
			Pen blkPen = new Pen(Brushes.Black);

			SetMultiLineAdjust(cont, form, fromGenerator);

			StringFormat sf = RxForm.LftMidFormat;

			// Runs before any data strings are read from StrData in the loop below.
			form.StrData.AdjustForm(cont, preprintedform, toScreen, dispAsText);
			foreach(RxTextItem rti in TextItems)
			{
				if(rti.Visible)
				{
					Rectangle rxiRect = GetRxInfoRect(form, rti);

					if(!preprintedform || rti.ShowOnPreprintedForm)
					{
						if(toScreen && form.FillFieldColors)
						{
							Brush brshBackground = new SolidBrush(rti.DebugBackgroundColor);
							cont.FillRectangle(brshBackground, rxiRect);
						}
						// The two checkbox rectangles are always outlined, whatever
						// DrawDesignerBoxes says.
						if(rti.DrawDesignerBoxes || (rti.Name == "DAWChkBoxRect") || (rti.Name == "SubstitutionChkBoxRect"))
						{
							cont.DrawRectangle(blkPen, rxiRect);
						}		

						// These two items draw only a line along the top edge of their rectangle,
						// not a box.
						if(rti.Name == "SignatureLineRect")
						{
							cont.DrawLine(blkPen, rxiRect.Left, rxiRect.Top, rxiRect.Right, rxiRect.Top);
						}

						if(rti.Name == "SubstitutionPermittedLineRect")
						{
							cont.DrawLine(blkPen, rxiRect.Left, rxiRect.Top, rxiRect.Right, rxiRect.Top);
						}

                        _ = RxForm.LftMidFormat;
						sf = rti.TextStringFormat;
						if(rti.Name == "DAWChkBoxStr" || rti.Name == "SubstitutionChkBoxStr")
						{
							if(form.Name== "IN01" || form.Name == "IN02")
							{
								_ = RxForm.CtrMidFormat;
							}
						}
						
						// With dispAsText, "Disp" is drawn with no StringFormat, which gives
						// default top-left wrapping. Every other item uses its own format, and a
						// fixed TextString takes priority over the data string looked up by item
						// name.
						if((rti.Name == "Disp") && (dispAsText))
						{
							cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rxiRect);
						}
						else
						{
							if(rti.TextString.Length > 0)
							{
								cont.DrawString(rti.TextString, rti.TextFont, Brushes.Black, rxiRect, sf);
							}
							else
							{
								cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, Brushes.Black, rxiRect, sf);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Works recursively, by groups of millions, thousands and hundreds. For 1234, the
		/// thousands step gives "one thousand " and leaves 234, the hundreds step adds "two hundred
		/// " and leaves 34, then "and thirty-four" follows. Math.Abs throws OverflowException for
		/// int.MinValue.
		/// </summary>
		public string NumberToWords(int number)
		{
			if (number == 0) { return "zero"; }
			if (number < 0) { return "minus " + NumberToWords(Math.Abs(number)); }
			string words = "";

			// The group count is itself spelled out recursively, so 120000 becomes "one hundred
			// and twenty thousand " with a trailing space.
			if ((number/1000000) > 0)
			{
				words += NumberToWords(number / 1000000) + " million ";
				number %= 1000000;
			}
			if ((number / 1000) > 0)
			{
				words += NumberToWords(number / 1000) + " thousand ";
				number %= 1000;
			}
			if ((number / 100) > 0)
			{
				words += NumberToWords(number / 100) + " hundred ";
				number %= 100;
			}
			if (number > 0) 
			{
                // "and" appears only after a higher group was written: 105 becomes "one hundred
                // and five", but 5 stays "five".
                if (words != string.Empty)
                {
                    words += "and ";
                }

                string[] unitsMap = new string[]{$"zero", $"one", $"two", $"three", $"four", $"five", $"six", $"seven", $"eight", $"nine", $"ten", $"eleven", $"twelve", $"thirteen", $"fourteen", $"fifteen", $"sixteen", $"seventeen", $"eighteen", $"nineteen"};
				string[] tensMap = new string[]{$"zero", $"ten", $"twenty", $"thirty", $"forty", $"fifty", $"sixty", $"seventy", $"eighty", $"ninety"};

				// Values below 20 are looked up directly. Larger values combine a tens word with a
				// hyphenated unit, so 40 gives "forty" and 47 gives "forty-seven".
				if (number < 20) 
				{
					words += unitsMap[number];
				}
				else 
				{
					words += tensMap[number / 10];
					if ((number % 10) > 0)
						words += $"-{unitsMap[number % 10]}";
				}
			}
			return words;
		}

		/// <summary>
		/// Moves the item rectangle by the form offsets and adds the current shift for flagged
		/// items. For example, offsets (10,20), a rectangle at (175,270) and a shift of 13 give
		/// (185,303).
		/// </summary>
		private Rectangle GetRxInfoRect(RxForm form, RxTextItem rti)
		{
            Rectangle rxiRect = new Rectangle(form.Offsets.X + rti.TextRect.X, form.Offsets.Y + rti.TextRect.Y, rti.TextRect.Width, rti.TextRect.Height);
			if(rti.MultiLineAdjust)
			{
				rxiRect.Y = rxiRect.Y + _multiLineAdjust;
			}
			return rxiRect;
		}

		/// <summary>
		/// The Sig text is measured while wrapped at its rectangle width. If it is taller than the
		/// base height, the difference becomes the shift: a base of 13 and a measured 26 give 13.
		/// </summary>
		private void SetMultiLineAdjust(Graphics gr, RxForm form, bool fromGenerator = false)
		{
			_multiLineAdjust = 0;
            string textString = string.Empty;

			if(!fromGenerator)
			{
				foreach (RxTextItem rti in TextItems)
				{
					if (string.Compare(rti.Name, "Sig") == 0)
					{
						textString = form.StrData.GetDataStr("Sig");
						SizeF ss = gr.MeasureString(textString, rti.TextFont, rti.TextRect.Width);
						float testHeight = ss.Height;
						// The base height is captured from the first Sig rectangle seen and is
						// kept across later calls.
						if (_sigBaseHeight == 0)
						{
							_sigBaseHeight = rti.TextRect.Height;
						}

						if (testHeight > _sigBaseHeight)
						{
							_multiLineAdjust = ((int)testHeight - _sigBaseHeight);
							Rectangle newRect = new Rectangle(rti.TextRect.X, rti.TextRect.Y, rti.TextRect.Width, (int)testHeight);
							// The Sig rectangle is replaced with the taller one, and it stays that
							// way. A later call still compares against the original height rather
							// than the grown one.
							rti.TextRect = newRect;
						}
					}
				}
			}
		}

		#endregion

	}
}
