/*
 * Fills the provider state ID field from ProviderIdNum; the ExpandableObjectConverter attribute
 * lets property grids expand the object's properties.
 */
using System.ComponentModel;

using Rallato.Rx.Forms ;
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	public class DC_Standard : RxBasePrintData
	{
		public DC_Standard(RxRecord rec, RxForm form ) : base(rec, form )
		{
			
		}
		public override string HeaderProvStateID { get{ return _data.ProviderIdNum  ;} }
	}
}
