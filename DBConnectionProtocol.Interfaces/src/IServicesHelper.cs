namespace DBConnectionProtocol.Interfaces
{
    public interface IServicesHelper
    {
        bool StartService(string serviceName);
        bool StopService(string serviceName);
    }
}
