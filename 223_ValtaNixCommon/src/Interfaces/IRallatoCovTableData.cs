/*
 * Read-only contract for a coverage table row: a procedure range from BeginingProc to EndingProc
 * with copayment, percent, preauthorization, age cutoff and deductible type.
 */
using Rallato.Common.Claims;

namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoCovTableData
    {
        int TableId { get; }
        string BeginingProc { get; }
        string EndingProc { get; }
        decimal CoPayment { get; }
        int PercentCov { get; }
        bool RequiresPreAuth { get; }
        string Name { get; }
        int Cutoff_Age { get; }
        EDeductibleType DeductibleType { get; }
    }
}
