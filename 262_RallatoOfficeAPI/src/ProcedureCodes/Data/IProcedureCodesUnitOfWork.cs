/*
 * Exposes the multi-code, procedure-code and appointment-reason repositories together through one
 * unit-of-work interface.
 */
using Rallato.Common.Repository;

namespace Rallato.Office.API.ProcedureCodes.Data
{
    public interface IProcedureCodesUnitOfWork: IUnitOfWork
    {
        MultiCodeRepository MultiCodes { get; }
        ProcedureCodeRepository ProcedureCodes { get; }
        ApptReasonRepository ApptReasons { get; }
    }
}
