/*
 * Read-only ledger entry: amount, chart status, create and entry dates, procedure, guarantor,
 * patient, provider and linked patient ids, plus the class and order used to sort entries.
 */
using System;
using Rallato.Common.Progress;

namespace Rallato.Common.Finance
{
    public interface ITransactionEntry
    {
        decimal Amount { get; }
        EChartStatus ChartStatus { get; }
        DateTime CreateDate { get; }
        DateTime Date { get; }
        int ProcedureId { get; }
        int GuarantorId { get; }
        int PatientId { get; }
        string ProviderId { get; }
        int LinkedToPatientID { get; }
        //Used to Sort for FIFO
        EProcLogClass ProcLogClass { get; }
        byte ProcLogOrder { get; }
    }
}
