/*
 * Describes a procedure log entry with its dates, amounts, ids, provider, class and flags, saved
 * through Update or Delete. IsOffsettingAdjustment, ADAcode and Description are read-only, so
 * callers cannot set them directly.
 */
using Rallato.Persist.Common;
using System;
using Rallato.Common.Progress;

namespace FamilyEdit.Data
{
    public interface IProcLogRecFamEdit
    {
        byte AdjustmentFlag { get; set; }
        decimal Amount { get; set; }
        EChartStatus ChartStatus { get; set; }
        DateTime CreateDate { get; set; }
        DateTime Date { get; set; }
        int GuarId { get; set; }
        bool History { get; set; }
        bool IsOffsettingAdjustment { get; }
        int PatId { get; set; }
        /// <summary>
        /// A patient id separate from PatId.
        /// </summary>
        int Pay_Adj_PatientID { get; set; }
        int ProcCodeId { get; set; }
        int ProcedureId { get; set; }
        EProcLogClass ProcLogClass { get; set; }
        byte ProcLogOrder { get; set; }
        string ProviderId { get; set; }
        byte SurfM { get; set; }
        DateTime TpDate { get; set; }
        decimal AmtPInsPaid { get; set; }
        decimal AmtSInsPaid { get; set; }
        decimal Material { get; set; }
        decimal LabExpense { get; set; }
        string ADAcode { get; } 
        string Description { get; }
        /// <summary>
        /// Both calls report their outcome as a bool and use a connection the caller supplies.
        /// </summary>
        bool Update(IConnection con);
        bool Delete(IConnection con);
    }
}
