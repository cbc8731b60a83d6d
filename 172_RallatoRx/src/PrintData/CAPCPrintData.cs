/*
 * Fills a prescription print form from the record in _data. It produces a dispense-as-written mark
 * and folds the practice address and the patient address onto one line each. AdjustForm then
 * writes an X into the refill item that matches the refill count, drawing onto the supplied
 * Graphics at item positions taken from _form.
 */
using System.Drawing;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	public class CAPCPrintData:RxBasePrintData
	{
		public CAPCPrintData( Rallato.PORep.Rx.RxRecord rec, Rallato.Rx.Forms.RxForm form ) : base( rec, form )
		{
			
		}

		/// <summary>
		/// Gives "X" only when AsWritten reads "True" in any letter case, such as "true" or "TRUE";
		/// every other value leaves the box blank.
		/// </summary>
		public override string RxInfoDAWChkBoxStr 
		{ 
			get
			{
				if(!_data.AsWritten.Equals("True",System.StringComparison.CurrentCultureIgnoreCase))
				{
					return string.Empty;
				}
				return "X";
			}
		}

		/// <summary>
		/// Joins both clinic lines with a comma, so "12 Main St" and "Suite 4" become "12 Main St,
		/// Suite 4"; an empty second line adds no comma.
		/// </summary>
		public override string HeaderPracStreet1 
		{ 
			get
			{
				string ClinicAdd2 = string.Empty;
				if (_data.ClinicAdd2.Length > 0)
				{
					ClinicAdd2 =  ", " + _data.ClinicAdd2;
				}
				return _data.ClinicAdd1 + ClinicAdd2;
			}
		}

		/// <summary>
		/// Blank because its content is already folded into HeaderPracStreet1.
		/// </summary>
		public override string HeaderPracStreet2 
		{ 
			get
			{
				return string.Empty;
			}
		}

		public override string PatInfoPatAddr 
		{ 
			get
			{
				string Address2 = string.Empty;
				// Same folding as the practice address: a comma goes in only when Address2 has
				// text.
				if (_data.Address2.Length > 0)
				{
					Address2 =  ", " + _data.Address2;
				}
				return _data.Address1 + Address2;
			}
		}

		public override string PatInfoPatAddr2
		{
			get
			{
				return string.Empty;
			}
		}

		public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			System.Drawing.Pen thePen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
			Rectangle rect;
			int refills = 0;

			// A non-numeric refill string counts as 0; counts outside 0 to 5 mark nothing.
			int.TryParse(_data.Refills, out refills);
			foreach (RxTextItem textItem in _form.RxInfoRefill.TextItems)
			{
				// Item rectangles are relative to the form, so the form offsets are added to place
				// each one on the page.
				rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X,
					_form.Offsets.Y + textItem.TextRect.Y,
					textItem.TextRect.Width,
					textItem.TextRect.Height);

				// On a preprinted form only items flagged ShowOnPreprintedForm get a mark; on
				// other output every item can.
				if (!preprintedform || textItem.ShowOnPreprintedForm)
				{
					// Each branch pairs one count with one item name, so refills "3" writes X only
					// into ThreeRect, using that item's own font and string format.
					if (refills == 0 && textItem.Name == "NRRect")
					{
						cont.DrawString("X", textItem.TextFont, Brushes.Black, rect, textItem.TextStringFormat);
					}
					else if (refills == 1 && textItem.Name == "OneRect")
					{
						cont.DrawString("X", textItem.TextFont, Brushes.Black, rect, textItem.TextStringFormat);
					}
					else if (refills == 2 && textItem.Name == "TwoRect")
					{
						cont.DrawString("X", textItem.TextFont, Brushes.Black, rect, textItem.TextStringFormat);
					}
					else if (refills == 3 && textItem.Name == "ThreeRect")
					{
						cont.DrawString("X", textItem.TextFont, Brushes.Black, rect, textItem.TextStringFormat);
					}
					else if (refills == 4 && textItem.Name == "FourRect")
					{
						cont.DrawString("X", textItem.TextFont, Brushes.Black, rect, textItem.TextStringFormat);
					}
					else if (refills == 5 && textItem.Name == "FiveRect")
					{
						cont.DrawString("X", textItem.TextFont, Brushes.Black, rect, textItem.TextStringFormat);
					}
				}
			}
		}
	}
}
