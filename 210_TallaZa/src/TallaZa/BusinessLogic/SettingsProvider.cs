/*
 * Supplies the service's settings. The install and common paths, service port, node type and debug
 * flag come from registry values. The auto-download and auto-install choices are written to
 * AutoDLSettings.ini in the Installs folder under the common path. The INI adapter is bound at
 * construction, so CommonPath must be readable from the registry when the provider is first
 * resolved. Some values are cached after their first non-blank read.
 */
using System.IO;
using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class SettingsProvider : ISettingsProvider
    {
        /// <summary>
        /// Fallback ports, used only when the registry holds no port; useNewPort selects which one.
        /// </summary>
        private const string DEFAULT_UPDATER_SERVICE_PORT_NUMBER = "6608";
        private const string DEFAULT_NEW_UPDATER_SERVICE_PORT_NUMBER = "6609";
        private readonly IIocContainer iocContainer;
        private readonly IRegistryHelper registryHelper;
        private readonly IServicesHelper servicesHelper;
        protected readonly IIniSettingsAdapter iniSettingsAdapter;
        private string exePath;
        private string stagingPath;

        public SettingsProvider(IIocContainer container)
        {
            iocContainer = container;
            registryHelper = container.ResolveRegistryHelper();
            servicesHelper = container.ResolveServicesHelper();
            // The path is fixed here, so if CommonPath changes later this adapter keeps writing to
            // the old file. IsAutoInstallUpdatesEnabled, by contrast, builds its path again on
            // each call.
            string autoDLSettingsIniFilePath = Path.Combine(GetInstallsPath(), "AutoDLSettings.ini");
            iniSettingsAdapter = iocContainer.ResolveIniSettingsAdapter(autoDLSettingsIniFilePath);
        }

        public string GetExePath()
        {
            // Only a non-blank value is cached, so a blank result is read again on every call.
            if (string.IsNullOrWhiteSpace(exePath))
            {
                exePath = registryHelper.GetProductRegistryValue("General", "ExePath");
            }

            return exePath;
        }

        public string GetCommonPath()
        {
            return registryHelper.GetProductRegistryValue("General", "CommonPath");
        }

        public string GetInstallsPath()
        {
            return Path.Combine(this.GetCommonPath(), "Installs");
        }

        public string GetUpdaterServicePortNumber(bool useNewPort)
        {
            string portNumber = registryHelper.GetProductRegistryValue("General", "UpdaterServicePortNumber");

            // A stored value wins regardless of useNewPort; the flag only chooses the fallback.
            if (string.IsNullOrWhiteSpace(portNumber))
            {
                portNumber = useNewPort ? DEFAULT_NEW_UPDATER_SERVICE_PORT_NUMBER : DEFAULT_UPDATER_SERVICE_PORT_NUMBER;
            }

            return portNumber;
        }

        public bool SaveAutoDownloadSettings(bool isAutoDownloadEnabled, bool isAutoInstallEnabled)
        {
            bool result;

            try
            {
                // For prior SP1UP4 installations this flag was used to indicate WmAutoCheckForUpdates flag so ensure it is removed
                iniSettingsAdapter.RemoveIniValue(
                  "NetworkWide",
                  "AutoCheck");

                // WMSHIM and UpdaterShims use this value for UX preferences and getIsWmConfiguredForAutoCheck
                iniSettingsAdapter.RemoveIniValue(
                  "AUTOCHECK",
                  "CheckPref");

                // The legacy values are removed first, and if either removal throws, nothing is
                // written and the result is false. The &= still calls SetIsAutoInstallEnabled when
                // the first write failed, and the result is true only if both writes succeed.
                result = SetIsAutoDownLoadEnabled(isAutoDownloadEnabled);
                result &= SetIsAutoInstallEnabled(isAutoInstallEnabled);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public bool SetIsAutoDownLoadEnabled(bool isAutoDownLoadEnabled)
        {
            bool isIniUpdated;
            string lowLevelSettingValue = isAutoDownLoadEnabled? "1" : "0";
            // Any nonzero return from the adapter is taken as success, and zero as failure.
            isIniUpdated = iniSettingsAdapter.WriteIniString(
              "NetworkWide",
              "AutoDownLoad",
              lowLevelSettingValue) != 0;
            return isIniUpdated;
        }

        public bool SetIsAutoInstallEnabled(bool isAutoInstallEnabled)
        {
            bool isIniUpdated;
            string lowLevelSettingValue = isAutoInstallEnabled ? "1" : "0";
            isIniUpdated = iniSettingsAdapter.WriteIniString(
              "NetworkWide",
              "AutoInstall",
              lowLevelSettingValue) != 0;
            return isIniUpdated;
        }

        public bool IsRallatoServer
        {
            get
            {
                // The node type is read first and upper-cased; GetProductRegistryValue returns an
                // empty string rather than null, so ToUpperInvariant always has a string. The
                // result is true only when both services exist and the node type is SERVER or
                // SERVERANDWKSTN.
                var isAceServerSvr = registryHelper.GetProductRegistryValue("General", "NodeType").ToUpperInvariant();
                if (servicesHelper.ServiceExists("PelneroACEServer") && servicesHelper.ServiceExists("RallatoCommSrv"))
                {
                    if (isAceServerSvr == "SERVER" ||
                        isAceServerSvr == "SERVERANDWKSTN")
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public string SupportPhone
        {
            get { return "800.555.0100 (US), 800.555.0101 (CAN)"; }
        }

        public string ServerMachineName()
        {
            return registryHelper.GetProductRegistryValue("General", "ServerMachineName");
        }

        public string StagingPath
        {
            get
            {
                // Built once from the TEMP environment variable plus a fixed folder name, then
                // cached while it is non-blank.
                if (string.IsNullOrWhiteSpace(stagingPath))
                {
                    stagingPath = Path.Combine(iocContainer.ResolveSystemHelper().GetTempFolderPath(), "RallatoStaging");
                }

                return stagingPath;
            }
        }

        public bool IsAutoInstallUpdatesEnabled()
        {
            string autoDLSettingsIniFilePath = Path.Combine(GetInstallsPath(), "AutoDLSettings.ini");
            // Resolves a fresh adapter with the path computed now. An absent value defaults to
            // empty, so auto-install counts as enabled unless the value is T in either letter
            // case.
            var iniSettingsAdapter = iocContainer.ResolveIniSettingsAdapter(autoDLSettingsIniFilePath).GetIniStringOrDefault("General", "DisableAutoInstallUpdates", "").ToUpperInvariant();
            return iniSettingsAdapter != "T";
        }

        public bool IsDebugMode()
        {
            // Only the exact string 1 turns debug mode on; any other value, including empty, means
            // off.
            return registryHelper.GetProductRegistryValue("Install", "debug") == "1";
        }
    }
}
