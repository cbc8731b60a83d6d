/*
 * Marks a form with quantity and refill check boxes while the Disp and Refills lines stay plain
 * text. AdjustForm draws three passes onto the Graphics. The first rules a line over the DAW and
 * substitution text items. The second crosses the quantity box whose band holds DispInt, and the
 * third circles the refill count.
 */
using System.ComponentModel;
using System.Drawing;
using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class QuantityCheckboxesIndianaPrintData : RxBasePrintData
	{
		public QuantityCheckboxesIndianaPrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
		}

		public override string PatInfoPatLbl { get { return "Name:" ; }	}

		public override string RxInfoDisp
		{
			get
			{
				// Words follow only when PrintNum is set and are taken from DispInt; without it
				// the line is just "Disp: " and the Disp text.
				string info = "Disp: " + _data.Disp;
				if (_data.PrintNum)
				{
					info += " (" + NumberToWords(_data.DispInt) + " )";
				}
				return info;
			}
		}
		public override string RxInfoRefills
		{
			get
			{
				// Prints the raw Refills text without parsing it.
				return "Refills: " + _data.Refills;
			}
		}
		public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			Rectangle rect;
			
			System.Drawing.Pen thePen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
			
			foreach( RxTextItem textItem in _form.RxInfo.TextItems)
			{
				if (textItem.Visible)
				{
					rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X, _form.Offsets.Y + textItem.TextRect.Y,
						textItem.TextRect.Width, textItem.TextRect.Height );
					// Only this pass honours the preprinted flag; the quantity and refill passes
					// below check Visible alone.
					if (!preprintedform || textItem.ShowOnPreprintedForm)
					{
						if(textItem.Name == "DAWChkBoxStr" || textItem.Name == "SubstitutionChkBoxStr")
						{
							cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Top);
						}
					}
				}
			}


			// An empty or non-numeric refill string counts as 0.
			int refills;
			// Parsed here but used only in the refill pass further down.
			int.TryParse(_data.Refills, out refills);
			foreach( RxTextItem textItem in _form.RxInfoQuantity.TextItems)
			{
				if (textItem.Visible)
				{
					rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X, _form.Offsets.Y + textItem.TextRect.Y,
						textItem.TextRect.Width, textItem.TextRect.Height );
					// The bands are 1-24, 25-49, 50-74, 75-100, 101-150 and 151 up, checked in
					// that order. DispInt 100 crosses RxQuant75_100Rect and 30 crosses
					// RxQuant25_49Rect, while 0 or a negative value crosses none.
					if (_data.DispInt > 0 && _data.DispInt < 25 && textItem.Name == "RxQuant1_24Rect")
					{
						cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
						cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					}
					else if (_data.DispInt >= 25 && _data.DispInt < 50 && textItem.Name == "RxQuant25_49Rect")
					{
						cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
						cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					}
					else if (_data.DispInt >= 50 && _data.DispInt < 75 && textItem.Name == "RxQuant50_74Rect")
					{
						cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
						cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					}
					else if (_data.DispInt >= 75 && _data.DispInt < 101 && textItem.Name == "RxQuant75_100Rect")
					{
						cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
						cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					}
					else if (_data.DispInt >= 101 && _data.DispInt < 151 && textItem.Name == "RxQuant101_150Rect")
					{
						cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
						cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					}
					else if (_data.DispInt >= 151 && textItem.Name == "RxQuant151PlusRect")
					{
						cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
						cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					}
				}
			}

			// Only visible refill items are circled; refills "4" circles FourRect, and counts
			// above 5 circle nothing.
			foreach (RxTextItem textItem in _form.RxInfoRefill.TextItems)
			{
				if (textItem.Visible)
				{
					rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X,
							_form.Offsets.Y + textItem.TextRect.Y,
							textItem.TextRect.Width,
							textItem.TextRect.Height);
					if (refills == 0 && textItem.Name == "NRRect")
					{
						cont.DrawEllipse(thePen, rect);
					}
					else if (refills == 1 && textItem.Name == "OneRect")
					{
						cont.DrawEllipse(thePen, rect);
					}
					else if (refills == 2 && textItem.Name == "TwoRect")
					{
						cont.DrawEllipse(thePen, rect);
					}
					else if (refills == 3 && textItem.Name == "ThreeRect")
					{
						cont.DrawEllipse(thePen, rect);
					}
					else if (refills == 4 && textItem.Name == "FourRect")
					{
						cont.DrawEllipse(thePen, rect);
					}
					else if (refills == 5 && textItem.Name == "FiveRect")
					{
						cont.DrawEllipse(thePen, rect);
					}
				}
			}
		}

		//These properties return an empty string because the preprinted versions of these forms no longer show any Quantity information.
		public override string RxQuant1_24Rect 
		{
			get { return string.Empty;}
		}

		public override string RxQuant25_49Rect
		{
			get { return string.Empty;}
		}

		public override string RxQuant50_74Rect
		{
			get { return string.Empty;}
		}

		public override string RxQuant75_100Rect
		{
			get { return string.Empty;}
		}

		public override string RxQuant101_150Rect
		{
			get { return string.Empty;}
		}

		public override string RxQuant151PlusRect
		{
			get { return string.Empty;}
		}
	}
}
