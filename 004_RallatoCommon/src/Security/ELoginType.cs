/*
 * Kinds of login step, with Undefined as the zero default.
 */
namespace Rallato.Common.Security
{
    public enum ELoginType : int
    {
        Undefined,
        Initial,
        Override,
        Verify,
        Confirm
    }
}
