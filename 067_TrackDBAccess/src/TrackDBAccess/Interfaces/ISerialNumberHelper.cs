/*
 * Provides the serial number reported with each tracked event.
 */
namespace TrackDBAccess.Interfaces
{
    public interface ISerialNumberHelper
    {
        string GetSerialNumber();
    }
}
