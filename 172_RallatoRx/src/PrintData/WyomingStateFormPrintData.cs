/*
 * Print data for the Wyoming state form with no overrides; all fields come from the base class.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class WyomingStateFormPrintData : RxBasePrintData
	{
        public WyomingStateFormPrintData(RxRecord rec, RxForm form)
            : base(rec, form)
		{ }
	}
}
