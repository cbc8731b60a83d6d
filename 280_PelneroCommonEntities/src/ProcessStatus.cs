/*
 * Lists processing outcomes; Processing is 0, so an unset status reads as Processing.
 */
namespace Pelnero.Common.Entities
{
    public enum ProcessStatus
    {
        Processing,
        Success,
        Unsuccessful,
        Error
    }
}
