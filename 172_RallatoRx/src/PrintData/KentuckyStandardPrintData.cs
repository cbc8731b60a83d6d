/*
 * Adds the DEA number to the provider name, joins the patient and clinic address lines with a
 * space, and circles the refill count. AdjustForm makes no visibility or preprinted check, so the
 * circle appears on all outputs.
 */
using System.ComponentModel;
using System.Drawing;
using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class KentuckyStandardPrintData : RxBasePrintData
	{
		public KentuckyStandardPrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
		}
		public override string HeaderProvName
		{ 
			get 
			{ 
				// GetProvName supplies the name and the DEA number follows after " DEA# ".
				return string.Format("{0} DEA# {1}",GetProvName(), _data.DEA);
			} 
		}

		public override string PatInfoPatAddr 
		{ 
			get
			{
				// A single space is the only separator, so an empty Address2 leaves a trailing
				// space.
				return _data.Address1 + " " +	_data.Address2;
			}
		}

		public override string HeaderPracStreet1
		{ 
			get
			{
				return _data.ClinicAdd1 + " " +	_data.ClinicAdd2;
			}
		}

		public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			Pen thePen;
			int refills;
			Rectangle rect;
			thePen = new Pen(Brushes.Black);
				// Empty or non-numeric Refills parse to 0 and circle NRRect; counts above 5 circle
				// nothing.
				int.TryParse(_data.Refills, out refills);
				foreach (RxTextItem textItem in _form.RxInfoRefill.TextItems)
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
}
