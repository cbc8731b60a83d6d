/*
 * Generates system requirement information through an install-helper library in server or
 * workstation mode, chosen by whether the settings identify this machine as a server. It also
 * clears earlier requirement data on request.
 */
using TallaZa.Interfaces;
using Rallato.InstallHelper.Classes;
using Rallato.InstallHelper.Classes.DataObjects;

namespace TallaZa.BusinessLogic
{
    public class SystemRequirementsHelper : ISystemRequirementsHelper
    {
        private readonly ISettingsProvider SettingsProvider;

        public SystemRequirementsHelper(IocContainer container)
        {
            SettingsProvider = container.ResolveSettingsProvider();
        }

        public void UpdateSystemRequirementsInfo()
        {
            // Configure InstallHelper for Silent Operation when packaging updates
            StaticFuncs.IsSilentMode = true;

            // The silent flag set just above is static on the library and stays set for the rest
            // of the process. The mode follows the settings provider's server check, which reads
            // the registry and the service list on every call.
            if (SettingsProvider.IsRallatoServer)
            {
                RequirementsComplianceHelper.GenerateSystemRequirementsInformation(SystemRequirementsModes.ServerMode);
            }
            else
            {
                RequirementsComplianceHelper.GenerateSystemRequirementsInformation(SystemRequirementsModes.WkstnMode);
            }
        }

        public bool ClearOldSystemRequirementsData()
        {
            return RequirementsComplianceHelper.ClearOldSystemRequirementsInformation();
        }
    }
}
