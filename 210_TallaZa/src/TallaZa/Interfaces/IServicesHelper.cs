/*
 * Declares a check for whether a service with a given name exists.
 */
namespace TallaZa.Interfaces
{
    public interface IServicesHelper
    {
        bool ServiceExists(string serviceName);
    }
}
