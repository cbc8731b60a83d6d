/*
 * Exception thrown when no config file location can be found. Its message fills the template with
 * the app-config key name and the x86 and x64 full registry paths, all taken from the key names
 * passed in.
 */
using System;

namespace Brivino.TriPos.Api.ConfigPath.Exceptions {
    [Serializable]
    public class UnableToFindTriPosConfigurationException : Exception {

        private const string ErrorMessageTemplate =
            "Unable to find a valid triPOS.config path. "
            + "We check the path of the executable, "
            + "then the App.config in key \"{0}\", "
            + "then in the registry under path:{1}, "
            + "then in the registry under path: {2}";

        /// <summary>
        /// keys must not be null, because its properties are read while the base message is built.
        /// </summary>
        public UnableToFindTriPosConfigurationException(TriPosConfigurationKeyNames keys)
            : base(
                String.Format(
                    ErrorMessageTemplate,
                    keys.ApplicationConfigurationKeyForTriPosConfig,
                    keys.X86FullRegistryPathOfTriPosConfig,
                    keys.X64FullRegistryPathOfTriPosConfig
                )
            ) {

        }
    
    }
}
