/*
 * Minimal procedure view that exposes only its AdaCode string.
 */
namespace Rallato.Common.Claims
{
    public interface IClaimProcedureDetail
    {
        string AdaCode { get; }
    }
}
