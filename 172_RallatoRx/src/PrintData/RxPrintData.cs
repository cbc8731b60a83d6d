/*
 * Base print data unchanged; the record constructor fills it through PullData.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;

namespace Rallato.Rx.PrintData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RxPrintData : RxBasePrintData
	{
		public RxPrintData()
		{}
		
		public RxPrintData(RxRecord rec)
		{
			PullData(rec);
		}
	}

}
