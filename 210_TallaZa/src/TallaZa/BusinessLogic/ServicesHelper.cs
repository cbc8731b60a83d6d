/*
 * Tells whether a Windows service with the given name is installed, comparing names without regard
 * to case; any exception while listing or comparing services gives false.
 */
using System.Linq;
using ServiceController = System.ServiceProcess.ServiceController;

using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class ServicesHelper : IServicesHelper
    {
        #region Methods
        #region Internal
        public bool ServiceExists(string serviceName)
        {
            try
            {
                return ServiceController.GetServices().Any(s => s.ServiceName.ToUpperInvariant() == serviceName.ToUpperInvariant());
            }
            catch
            {
                return false;
            }
        }
        #endregion Internal
        #endregion Methods
    }
}
