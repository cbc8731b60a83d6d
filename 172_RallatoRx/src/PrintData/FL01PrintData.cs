/*
 * Formats the patient date and address for one-line printing and circles the refill count on the
 * form. The two properties only reshape record text. AdjustForm draws an ellipse inscribed in the
 * refill item whose name matches the parsed count.
 */
using System.ComponentModel;
using System.Drawing;
using Rallato.Rx.Forms;
using Rallato.PORep.Rx;


namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class FL01PrintData : RxBasePrintData
	{
		public FL01PrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
			
		}
		/// <summary>
		/// Parsed in the current culture; an unparsable date is printed as it is. For example a
		/// 5 March value prints "Mar 05, 2024".
		/// </summary>
		public override string PatInfoPatInfoDate  { get { System.DateTime date; return System.DateTime.TryParse(_data.FullRxPatDate, out date) ? date.ToString("MMM dd, yyyy") : _data.FullRxPatDate;} }
		/// <summary>
		/// Puts the whole address on one line with single spaces, so an empty Address2 leaves two
		/// spaces: "1 Oak Rd", "", "Springfield", "ST", "12345" gives "1 Oak Rd  Springfield, ST
		/// 12345".
		/// </summary>
		public override string PatInfoPatAddr  { get { return _data.Address1 +" " + _data.Address2 +" " +_data.City +", " + _data.State+" " + _data.Zip;} }
		
		
		public override void AdjustForm(Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			Rectangle rect;
			
			System.Drawing.Pen thePen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
			int refills;
			// TryParse assigns refills on every path, giving 0 when the text is empty or
			// non-numeric, so NRRect is circled then.
			int.TryParse(_data.Refills, out refills);
			// There is no Visible or preprinted check here, so the circle is drawn on every
			// output; counts outside 0 to 5 circle nothing.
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
