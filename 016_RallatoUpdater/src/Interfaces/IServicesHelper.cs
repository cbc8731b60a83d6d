namespace Rallato.Updater.Interfaces
{
    /// <summary>
    /// Finds the Pelnero service and the drive it runs from.
    /// </summary>
    public interface IServicesHelper
    {
        bool PelneroServiceExists();
        bool ServiceExists(string serviceName);
        /// <summary>
        /// Two lookups of the same drive, one through WMI and one through the registry.
        /// </summary>
        string GetPelneroServiceDriveFromWMI();
        string GetPelneroServiceDriveFromReg();
    }
}
