/*
 * Byte validation result: Unkown is the zero default, then Valid, Warning and Rejected.
 */
namespace Rallato.Common.Claims
{
    public enum ValidationState:byte
    {
        Unkown,
        Valid,
        Warning,
        Rejected,
    }
}
