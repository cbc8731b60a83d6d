/*
 * Splits the record's DEA string for the header: the first nine characters print as the DEA, the
 * rest as the state ID.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class AlabamaStateFormPrintData : RxBasePrintData
    {
        public AlabamaStateFormPrintData(RxRecord rec, RxForm form)
            : base(rec, form)
        {
        }

        public override string HeaderProvDEA
        {
            // Needs at least nine characters, or Substring throws.
            get { return _data.DEA.Substring(0, 9); }
        }

        public override string HeaderProvStateID
        {
            get { return _data.DEA.Substring(9); }
        }
    }
}
