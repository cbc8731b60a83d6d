/*
 * Supplies a serial number string for the tracking context.
 */
namespace Pelnero.Tracing.EventTracking.Pelnero.SerialNumber
{
    public interface ISerialNumberService
    {
        string GetSerialNumber();
    }
}
