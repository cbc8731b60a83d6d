/*
 * Prints RxPrescriberNum in the slot the base class uses for the NPI field; the type converter
 * lets property grids expand the object.
 */
using System.ComponentModel;
using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class OntarioStandard : RxBasePrintData
	{
		public OntarioStandard(RxRecord rec, RxForm form ) : base(rec, form )
		{
		}

		public override string HeaderProvNPI				{ get{ return _data.RxPrescriberNum  ;} }
	}
}
