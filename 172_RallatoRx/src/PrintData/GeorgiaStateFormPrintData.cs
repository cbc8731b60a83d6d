/*
 * Marks this form with an "X" for dispense-as-written, a circle round the patient's gender choice
 * and a circle round the refill count. AdjustForm makes two passes over the form items. The
 * patient pass honours Visible and the preprinted flag; the refill pass checks neither, so its
 * circle appears on every output.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Rallato.Rx.Forms ;

using Rallato.PORep.Rx ;
namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	internal class GeorgiaStateFormPrintData : RxBasePrintData
	{
		public GeorgiaStateFormPrintData( RxRecord rec, RxForm form ) : base(rec, form)
		{
		}

		public override string RxInfoDAWChkBoxStr 
		{
			get
			{
				// Only AsWritten equal to "True", ignoring case, yields "X".
				if (!_data.AsWritten.Equals("True",System.StringComparison.CurrentCultureIgnoreCase))
				{
					return string.Empty ;
				}
				return "X" ;

			}
		}

		public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			Rectangle rect;
			
			System.Drawing.Pen thePen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
			
			foreach( RxTextItem textItem in _form.Patinfo.TextItems)
			{
				if (textItem.Visible)
				{
					rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X, _form.Offsets.Y + textItem.TextRect.Y,
						textItem.TextRect.Width, textItem.TextRect.Height );
					if (!preprintedform || textItem.ShowOnPreprintedForm)
					{
						// Gender is compared ignoring case, so "male" or "MALE" circles
						// PatInfoMaleRect; a value other than male or female circles neither item.
						if(textItem.Name.CompareTo("PatInfoMaleRect") == 0 && _data.Gender.Equals("Male",System.StringComparison.CurrentCultureIgnoreCase))
						{
							cont.DrawEllipse(thePen, rect);
						}
						else if(textItem.Name.CompareTo("PatInfoFemaleRect") == 0 && _data.Gender.Equals("Female" ,System.StringComparison.CurrentCultureIgnoreCase) )
						{
							cont.DrawEllipse(thePen, rect);  
						}
					}
				}
			}

			// An empty or non-numeric refill string counts as 0.
			int refills;
			int.TryParse(_data.Refills, out refills);
			// Every refill item is considered whatever its Visible or ShowOnPreprintedForm flags;
			// refills "2" circles TwoRect only.
			foreach( RxTextItem textItem in _form.RxInfoRefill.TextItems)
			{
				rect = new Rectangle(_form.Offsets.X + textItem.TextRect.X, _form.Offsets.Y + textItem.TextRect.Y,
					textItem.TextRect.Width, textItem.TextRect.Height );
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
}
