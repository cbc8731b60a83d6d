/*
 * Supplies settings from the local machine registry: the install node type and the directory of
 * the engine service's executable. The directory comes from the service's ImagePath value. If it
 * cannot be determined, an error is shown and the process exits, so callers never receive an empty
 * path.
 */
using System;
using Microsoft.Win32;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class RegistrySettingsProvider : IRegistrySettingsProvider
    {
        #region Constants
        private const string PELNERO_GENERAL_REGISTRY_KEY_PATH = @"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General";
        private const string PELNERO_ACE_SERVICE_REGISTRY_KEY_PATH = @"SYSTEM\CurrentControlSet\Services\PelneroACEServer";
        private const string PELNERO_NODE_TYPE_REGISTRY_VALUE_NAME = "NodeType";
        private const string SERVICE_IMAGE_PATH_REGISTRY_VALUE_NAME = "ImagePath";
        #endregion
        #region Variables

        private readonly IRegistryHelper registryHelper;
        private readonly IMessageService messageService;
        #endregion
        /// <summary>
        /// Both constructors create their own message service for the fatal-error dialog.
        /// </summary>
        public RegistrySettingsProvider()
        {
            registryHelper = new RegistryHelper();
            messageService= new MessageService();
        }

        /// <summary>
        /// Uses the given registryHelper and a default message service.
        /// </summary>
        public RegistrySettingsProvider(IRegistryHelper registryHelper)
        {
            this.registryHelper = registryHelper;
            messageService = new MessageService();
        }

        /// <summary>
        /// Returns the NodeType value under the general settings key, or null when the key or value
        /// is absent or unreadable.
        /// </summary>
        public string GetPelneroInstallType()
        {
            return registryHelper.GetRegistryStringValue(Registry.LocalMachine, PELNERO_GENERAL_REGISTRY_KEY_PATH,
                                                         PELNERO_NODE_TYPE_REGISTRY_VALUE_NAME);
        }

        public string GetAceEnginePath()
        {
            string acePath = String.Empty;

            try
            {
                // Strips quotes from the image path and keeps its directory, so
                // "C:\Engine\server.exe" becomes C:\Engine; a missing value makes Replace throw,
                // which lands in the catch.
                acePath = new System.IO.FileInfo(registryHelper.GetRegistryStringValue(Microsoft.Win32.Registry.LocalMachine, PELNERO_ACE_SERVICE_REGISTRY_KEY_PATH, SERVICE_IMAGE_PATH_REGISTRY_VALUE_NAME).Replace("\"", "")).DirectoryName;
            }
            catch
            {
                acePath = String.Empty;
            }

            if (String.IsNullOrWhiteSpace(acePath))
            {
                messageService.ShowErrorMessage("Critical Error:\r\n\r\nUnable to continue, cannot read current settings!");

                // Ends the whole process with exit code -1, so the return below is reached only
                // with a non-empty path.
                Environment.Exit(-1);
            }


            return acePath;
        }

    }
}
