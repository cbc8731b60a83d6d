/*
 * Holds an appointment reason and gets or sets the procedure code that replaces it.
 */
namespace Rallato.Office.API.ProcedureCodes
{
    using Rallato.Office.API.ProcedureCodes.Models;

    public interface IApptReasonProcedureCodeReplacer
    {
        ApptReason Reason { get; }
        ProcedureCode GetReplacement();
        void SetReplacement(ProcedureCode replacement);
    }
}
