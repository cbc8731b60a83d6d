using System.ComponentModel;
using System.Drawing;

using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class InterchangeIsMandatatedMassPrintData : RxBasePrintData
	{
		public InterchangeIsMandatatedMassPrintData( RxRecord rec, RxForm form ) : base( rec, form )
		{
		}

		public override string RxInfoDAWChkBoxStr 
		{ 
			get
			{
				return "Interchange Is Mandated Unless The Practitioner Writes The Words 'No Substitution' In This Space";
			}
		}
		public override string RxInfoCopyright
		{
			get
			{
				return "©1997-2020 Northwind Clinical Software, Inc. MA01";
			}
		}
		public override string RxInfoDisp
		{
			get
			{
				// With PrintNum set, Disp "30" gives "Disp: 30 (" plus NumberToWords(DispInt) plus
				// " )", the words coming from DispInt rather than from the Disp text.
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
				string info = string.Empty;
				// A non-numeric count counts as zero; only zero is also spelled out in words.
				int val;
				int.TryParse(_data.Refills, out val);
				if (val == 0)
				{
					info = "Refills: " + _data.RefillText + " (" + NumberToWords( val ) + ")";
				}
				else
				{
					info = "Refills: " + _data.RefillText;
				}
				return info;
			}
		}
	
		public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
		{
			Rectangle rect;
			System.Drawing.Pen thePen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
				
			// Hidden items are always skipped; on a preprinted form an item also needs
			// ShowOnPreprintedForm.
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
						if (textItem.Name == "DAWChkBoxStr")
						{
							cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Top);
						}
					}
				}
			}
		}
	}
}
