namespace ClearDatabaseCorruptionWarning.BusinessLogic
{
    using Microsoft.Win32;
    using Interfaces;

    /// <summary>
    /// Registry service provider class
    /// </summary>
    public class RegistrySettingsProvider : IRegistrySettingsProvider
    {
        #region constants

        // see HKLM -> Software -> Pelnero Dental Systems, Inc. -> Pelnero -> General
        // to change value to something else, like "PelneroClient" or "Standalone"
        private const string PELNERO_GENERAL_REGISTRY_KEY_PATH = @"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General";
        /// <summary>
        /// The value read under the General key; a missing key or value yields null from the
        /// registry helper.
        /// </summary>
        private const string PELNERO_NODE_TYPE_REGISTRY_VALUE_NAME = "NodeType";

        #endregion

        private readonly IRegistryHelper registryHelper;

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="RegistrySettingsProvider" /> class.
        /// </summary>
        public RegistrySettingsProvider()
        {
            // The parameterless constructor always uses the real registry; the other overload lets
            // a different IRegistryHelper be supplied, as in tests.
            this.registryHelper = new RegistryHelper();
        }

        /// <summary>
        /// Initializes an instance of the <see cref="RegistrySettingsProvider" /> class.
        /// </summary>
        /// <param name="registryHelper">Registry helper interface</param>
        public RegistrySettingsProvider(IRegistryHelper registryHelper)
        {
            this.registryHelper = registryHelper;
        }

        #endregion

        /// <summary>
        /// Gets the Pelnero install type
        /// </summary>
        /// <returns>Pelnero install type</returns>
        public string GetPelneroInstallType()
        {
            // Reads from HKLM, so on 64-bit Windows a 32-bit build of this process sees the
            // WOW6432Node view of the key.
            return this.registryHelper.GetRegistryStringValue(Registry.LocalMachine, PELNERO_GENERAL_REGISTRY_KEY_PATH, PELNERO_NODE_TYPE_REGISTRY_VALUE_NAME);
        }
    }
}
