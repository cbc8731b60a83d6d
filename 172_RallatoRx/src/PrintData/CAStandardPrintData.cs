/*
 * Adapts the print data for a form whose refill count drives several marks. The text properties
 * blank the signature and substitution slots, put "(zero)" in the DAW slot when there are no
 * refills, and give a positive count in words. AdjustForm then draws three passes. It underlines
 * four patient fields, crosses and boxes the substitution items when refills exist, and draws a
 * row of small square refill boxes with the matching one crossed out.
 */
using System.Drawing;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	public class CAStandardPrintData : RxBasePrintData
	{
		public CAStandardPrintData( Rallato.PORep.Rx.RxRecord rec, Rallato.Rx.Forms.RxForm form ) : base( rec, form )
		{
		}

		public override string RxInfoSignatureLineRect 
		{
			get{ return string.Empty;}
		}

		/// <summary>
		/// Shows "(zero)" when Refills parses to 0, which also covers empty or non-numeric text;
		/// any other count leaves it blank.
		/// </summary>
		public override string RxInfoDAWChkBoxStr 
		{
			get
			{
				int refills = 0;
				int.TryParse(_data.Refills, out refills);
				if (refills == 0)
				{
					return "(zero)" ;
				}
				return string.Empty ;
			}
		}

		/// <summary>
		/// int.Parse throws on empty, null or non-numeric text, and the catch turns that into an
		/// empty result, as happens for zero or negative counts; refills "2" gives "( " plus
		/// NumberToWords(2) plus " )".
		/// </summary>
		public override string RxInfoRefillVoidDateRect
		{
			get
			{
				try
				{
					int refills = int.Parse(_data.Refills) ;

					if (refills > 0)
					{
						return "( " + NumberToWords(refills) + " )";
					}
				}
				catch (System.Exception)
				{
				}

				return string.Empty;
			}
		}

		public override string RxInfoSubstitutionChkBoxRect
		{
			get{ return string.Empty;}
		}

		public override string RxInfoSubstitutionPermittedLineRect
		{
			get{ return string.Empty;}
		}

		/// <summary>
		/// Crosses rect corner to corner twice, so the X fills the whole rectangle; static because
		/// it uses only its arguments.
		/// </summary>
		static void PrintAnX(System.Drawing.Graphics cont, System.Drawing.Pen thePen, System.Drawing.Rectangle rect)
		{
			cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
			cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);

		}
		 
		public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			Rectangle rect;
			System.Drawing.Pen thePen = new System.Drawing.Pen(System.Drawing.Brushes.Black);

			// First pass: draws a line along the bottom edge of the visible PatName, PatCitySTZip,
			// DOB and PatInfoDate items.
			foreach (RxTextItem textItem in _form.Patinfo.TextItems)
			{
				if (textItem.Visible)
				{
					rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X,
						_form.Offsets.Y + textItem.TextRect.Y,
						textItem.TextRect.Width,
						textItem.TextRect.Height);

					if (!preprintedform || textItem.ShowOnPreprintedForm)
					{
						if (textItem.Name.CompareTo("PatName") == 0)
						{
							cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
						}
						else if (textItem.Name.CompareTo("PatCitySTZip") == 0)
						{
							cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
						}
						else if (textItem.Name.CompareTo("DOB") == 0)
						{
							cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
						}
						else if (textItem.Name.CompareTo("PatInfoDate") == 0)
						{
							cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
						}
					}
				}
			}

			// Like the properties above, an empty or non-numeric Refills leaves refills at 0.
			int refills = 0;
			int.TryParse(_data.Refills, out refills);
			foreach (RxTextItem textItem in _form.RxInfo.TextItems)
			{
				if (textItem.Visible)
				{
					rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X,
						_form.Offsets.Y + textItem.TextRect.Y,
						textItem.TextRect.Width,
						textItem.TextRect.Height);
					if (!preprintedform || textItem.ShowOnPreprintedForm)
					{
						// With at least one refill, SubstitutionChkBoxRect gets an X and
						// SubstitutionChkBoxStr gets a box drawn round it; with none, both stay
						// bare.
						if (refills > 0 && textItem.Name == "SubstitutionChkBoxRect")
						{
							cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
							cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
						}
						else if (refills > 0 && textItem.Name == "SubstitutionChkBoxStr")
						{
							cont.DrawRectangle(thePen, rect);
						}
					}
				}
			}

			foreach (RxTextItem textItem in _form.RxInfoRefill.TextItems)
			{
				rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X,
					_form.Offsets.Y + textItem.TextRect.Y,
					textItem.TextRect.Width,
					textItem.TextRect.Height);

				// Turns the item's area into a square box just left of its text: shifted 13 left
				// and 1 up, with the width set to the height. A TextRect at (100, 50) sized 40 by
				// 12, with zero offsets, yields a 12 by 12 box at (87, 49).
				rect.X -= 13  ;
				rect.Width	= rect.Height ;
				rect.Y -= 1  ;
				
				// The six refill boxes are drawn before the preprinted check and apart from it, so
				// only the X marks depend on that flag.
				if (textItem.Name == "NRRect" || textItem.Name == "OneRect" 
					|| textItem.Name == "TwoRect" || textItem.Name == "ThreeRect" 
					|| textItem.Name == "FourRect" || textItem.Name == "FiveRect" )
				{
					cont.DrawRectangle(thePen, rect);
				}

				if (!preprintedform || textItem.ShowOnPreprintedForm)
				{
					// The X reuses the adjusted square, so it lands inside the box just drawn;
					// counts above 5 cross nothing.
					if (refills == 0 && textItem.Name == "NRRect")
					{
						PrintAnX(cont, thePen, rect);
					}
					else if (refills == 1 && textItem.Name == "OneRect")
					{
						PrintAnX(cont, thePen, rect);
					}
					else if (refills == 2 && textItem.Name == "TwoRect")
					{
						PrintAnX(cont, thePen, rect);
					}
					else if (refills == 3 && textItem.Name == "ThreeRect")
					{
						PrintAnX(cont, thePen, rect);
					}
					else if (refills == 4 && textItem.Name == "FourRect")
					{
						PrintAnX(cont, thePen, rect);
					}
					else if (refills == 5 && textItem.Name == "FiveRect")
					{
						PrintAnX(cont, thePen, rect);
					}
				}
			}

		}
	}
}
