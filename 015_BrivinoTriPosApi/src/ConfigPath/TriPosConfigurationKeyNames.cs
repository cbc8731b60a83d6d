/*
 * Holds the names used to locate the config: the x86 and x64 registry paths, the registry value
 * name, the app-config key and the config file name. The constructor rejects any blank argument
 * and composes each registry path once from the base key, manufacturer and product. After
 * construction, the values are read-only outside the class. Readers take their lookup locations
 * from here, and the not-found exception takes its message values from here.
 */
using System;

namespace Brivino.TriPos.Api.ConfigPath {
    public class TriPosConfigurationKeyNames {

        public string X86RegistryPathOfTriPosConfig { get; private set; }
        /// <summary>
        /// Appends the manufacturer once more to the composed path. For example, base
        /// "HKEY_LOCAL_MACHINE\Software", manufacturer M and product P give
        /// "HKEY_LOCAL_MACHINE\Software\M\P\M". In this code, only the not-found message uses this
        /// value.
        /// </summary>
        public string X86FullRegistryPathOfTriPosConfig { get { return String.Format("{0}\\{1}", X86RegistryPathOfTriPosConfig, Manufacturer); } }

        public string X64RegistryPathOfTriPosConfig { get; private set; }
        public string X64FullRegistryPathOfTriPosConfig { get { return String.Format("{0}\\{1}", X64RegistryPathOfTriPosConfig, Manufacturer); } }
        
        public string Manufacturer { get; private set; }
        public string ProductName { get; private set; }

        public string TriPosConfigRegistrySubKeyName { get; private set; }
        public string ApplicationConfigurationKeyForTriPosConfig { get; private set; }

        public string NameOfTriPosConfigFile { get; private set; }


        public static TriPosConfigurationKeyNames CreateWithDefaults() {
            // Returns a new instance on each call. Readers built with their parameterless
            // constructors, and the provider when it throws, each create their own instance.
            return new TriPosConfigurationKeyNames(
                "HKEY_LOCAL_MACHINE\\Software", //x86 base key
                    "HKEY_LOCAL_MACHINE\\Software\\Wow6432Node", //x64 base key
                    "Vantiv", //manufacturer
                    "triPOS", //product name
                    "InstallFolder", //registry sub key name
                    "triPosConfig", //app-config key name
                    "triPOS.config" //name of config file 
            );
        }

        /// <summary>
        /// Null, empty and whitespace arguments all throw ArgumentNullException naming the
        /// parameter, so no stored name is ever blank.
        /// </summary>
        public TriPosConfigurationKeyNames(string x86RegBaseKey, string x64RegBaseKey, string manufacturer, string productName, string registrySubKeyName, string applicationConfigKey, string nameOfTriPosConfigFile) {

            if (string.IsNullOrWhiteSpace(x86RegBaseKey)) {
                throw new ArgumentNullException("x86RegBaseKey");
            }

            if (string.IsNullOrWhiteSpace(x64RegBaseKey)) {
                throw new ArgumentNullException("x64RegBaseKey");
            }

            if (string.IsNullOrWhiteSpace(manufacturer)) {
                throw new ArgumentNullException("manufacturer");
            }

            if (string.IsNullOrWhiteSpace(productName)) {
                throw new ArgumentNullException("productName");
            }

            if (string.IsNullOrWhiteSpace(registrySubKeyName)) {
                throw new ArgumentNullException("registrySubKeyName");
            }

            if (string.IsNullOrWhiteSpace(applicationConfigKey)) {
                throw new ArgumentNullException("applicationConfigKey");
            }

            if (string.IsNullOrWhiteSpace(nameOfTriPosConfigFile)) {
                throw new ArgumentNullException("nameOfTriPosConfigFile");
            }

            

            X86RegistryPathOfTriPosConfig = String.Format("{0}\\{1}\\{2}", x86RegBaseKey, manufacturer, productName);
            X64RegistryPathOfTriPosConfig = String.Format("{0}\\{1}\\{2}", x64RegBaseKey, manufacturer, productName);
            Manufacturer = manufacturer;
            ProductName = productName;

            // The registry readers use this as the value name inside the composed key, not as a
            // further subkey.
            TriPosConfigRegistrySubKeyName = registrySubKeyName;
            ApplicationConfigurationKeyForTriPosConfig = applicationConfigKey;
            NameOfTriPosConfigFile = nameOfTriPosConfigFile;
        }


    }
}
