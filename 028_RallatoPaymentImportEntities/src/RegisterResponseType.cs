/*
 * Outcome codes for a registration attempt; undefined is the zero default.
 */
namespace Rallato.PaymentImport.Entities
{
    public enum RegisterResponseType
    {
        undefined = 0,
        OK = 1,
        Error = 2,
        Warn = 3,
        Busy = 4,
        HealthCheckFailed = 5
    }
}
