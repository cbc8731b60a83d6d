/*
 * Keeps every inherited field except the signature line text, which it blanks; the type converter
 * lets property grids expand the object.
 */
using System.ComponentModel;
using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
	{

	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class DelawareStateFormPrintData : RxBasePrintData
	{
		public DelawareStateFormPrintData(RxRecord rec, RxForm form ) : base(rec, form )
		{
		
		}

		public override string RxInfoSignatureLineRect 
		{ 
			get{ return string.Empty ;}
		}
	}
}
