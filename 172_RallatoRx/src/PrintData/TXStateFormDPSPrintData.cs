/*
 * Print data that prints the record's OtherID in the provider state ID field; everything else
 * comes from the base class.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TXStateFormDPSPrintData : RxBasePrintData 
	{
        public TXStateFormDPSPrintData(RxRecord rec, RxForm form)
            : base(rec, form)
		{

        }


        public override string HeaderProvStateID
        {
            get
            {
                return _data.OtherID;
            }
        }

    }
}
