/*
 * Stores case status records keyed by CaseId, so a record can be looked up by its case id.
 */
using System.Collections.ObjectModel;
using Rallato.PORep.Production;

namespace RptDailyHuddle
{
    public class TxCaseStatusRecordCollection : KeyedCollection<int, TxCaseStatusRecord>
    {
        public TxCaseStatusRecordCollection()
        {
        }

        protected override int GetKeyForItem(TxCaseStatusRecord item)
        {
            // Adding a second record with an existing CaseId throws ArgumentException.
            return item.CaseId;
        }
    }
}
