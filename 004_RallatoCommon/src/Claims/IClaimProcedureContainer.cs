/*
 * Claim line that wraps a procedure with its code, amount, surface, tooth range, provider and
 * patient; isDental is its only method.
 */
using Rallato.Common.Mouth;

namespace Rallato.Common.Claims
{
    public interface IClaimProcedureContainer
    {
        string AdaCode { get; }
        decimal Amount { get; }
        IClaimProcedure ClaimProcedure { get; }
        int ProcedureCodeId { get; }
        string Surface { get; }
        /// <summary>
        /// Both ends of the tooth range use ERallatoToothNumber.
        /// </summary>
        ERallatoToothNumber RangeStart { get; }
        ERallatoToothNumber RangeEnd { get; }
        int ProcedureId { get; }
        string ProviderId { get; }
        int PatientId { get; }
        bool isDental();
        string ToothString { get; }
    }

}
