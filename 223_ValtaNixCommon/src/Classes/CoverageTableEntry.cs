/*
 * Read-only adapter that exposes one v_CoverageTableRec row as IRallatoCovTableData;
 * InsuranceCarrier.CoverageData builds one for each coverage row of a plan.
 */
using Rallato.Common.Claims;
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;

namespace ValtaNix.Common.Classes
{
    internal class CoverageTableEntry : IRallatoCovTableData
    {
        private v_CoverageTableRec _covRec;

        internal CoverageTableEntry(v_CoverageTableRec covRec)
        {
            _covRec = covRec;
        }

        public int TableId => _covRec.Table_id;

        public string BeginingProc => _covRec.Begining_proc;

        public string EndingProc => _covRec.Ending_proc;

        public decimal CoPayment => _covRec.Copayment;

        public int PercentCov => _covRec.Percent_cov;

        public bool RequiresPreAuth
        {
            get
            {
                // Requires_preauth is stored as a number: any non-zero value reads as true (for
                // example 1 or 2), and 0 reads as false.
                if (_covRec.Requires_preauth != 0)
                {
                    return (true);
                }
                return (false);
            }
        }

        public string Name => _covRec.Name;

        public int Cutoff_Age => _covRec.Cutoff_age;

        public EDeductibleType DeductibleType => _covRec.Deductible_type;
    }
}
