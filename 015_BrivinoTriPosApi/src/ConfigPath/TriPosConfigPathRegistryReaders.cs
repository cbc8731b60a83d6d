/*
 * Reads the config folder from the registry, once under the x86 base path and once under the x64
 * base path, and reports the config file inside that folder. Both readers pass their own path and
 * the shared value name to the base method. That method reads the folder, appends the file name
 * and accepts the result only if both the folder and the file exist.
 */
using Microsoft.Win32;
using System;

namespace Brivino.TriPos.Api.ConfigPath {
    public class TriPosConfigPathX64RegistryReader : TriPosConfigRegistryReader {

        public TriPosConfigPathX64RegistryReader() : this(TriPosConfigurationKeyNames.CreateWithDefaults()) {
        }

        public TriPosConfigPathX64RegistryReader(TriPosConfigurationKeyNames triPosConfigurationKeyNames) : base(triPosConfigurationKeyNames) {
        }

        public override bool TryGetTriPosConfigPath(out string validPathResult) {
            return TryGetTriPosConfigPath(out validPathResult,
                TriPosConfigurationKeyNames.X64RegistryPathOfTriPosConfig,
                TriPosConfigurationKeyNames.TriPosConfigRegistrySubKeyName);
        }
    }
    
    public class TriPosConfigPathX86RegistryReader : TriPosConfigRegistryReader {

        public TriPosConfigPathX86RegistryReader() : this(TriPosConfigurationKeyNames.CreateWithDefaults()) {
        }

        public TriPosConfigPathX86RegistryReader(TriPosConfigurationKeyNames triPosConfigurationKeyNames) : base(triPosConfigurationKeyNames) {
        }

        public override bool TryGetTriPosConfigPath(out string validPathResult) {
            return TryGetTriPosConfigPath(out validPathResult, 
                TriPosConfigurationKeyNames.X86RegistryPathOfTriPosConfig,
                TriPosConfigurationKeyNames.TriPosConfigRegistrySubKeyName 
            );
        }
    }

    public abstract class TriPosConfigRegistryReader : TriPosConfigPathReader {

        protected TriPosConfigRegistryReader(TriPosConfigurationKeyNames triPosConfigurationKeyNames) : base(triPosConfigurationKeyNames) {
        }

        /// <summary>
        ///  Returns string from Windows x86/x64 registry 
        /// </summary>
        protected virtual string GetPathFromRegistry(string registryPath, string subKeyName) {
            // Returns null when the key or the value is absent, or when the stored value is not a
            // string.
            return Registry.GetValue(registryPath, subKeyName, null) as string;
        }

        /// <summary>
        /// The argument checks sit outside the try block, so a blank path or value name throws to
        /// the caller instead of returning false.
        /// </summary>
        protected bool TryGetTriPosConfigPath(out string validPathResult, string registryPath, string registrySubKeyName) {

            if (string.IsNullOrWhiteSpace(registryPath)) {
                throw new ArgumentNullException("registryPath");
            }

            if (string.IsNullOrWhiteSpace(registrySubKeyName)) {
                throw new ArgumentNullException("registrySubKeyName");
            }

            validPathResult = null;
            try {

                // Registry access errors, such as a key the process may not read, are caught below
                // and end in false.
                string directoryPath = GetPathFromRegistry(registryPath, registrySubKeyName);
                string filePath = AppendConfigFileNameToDirPath(directoryPath);

                // With the default key names, the x64 reader looks under
                // HKEY_LOCAL_MACHINE\Software\Wow6432Node\<manufacturer>\<product>, value
                // InstallFolder. A missing value leaves directoryPath null, so the directory check
                // fails and the method returns false.
                if (DirectoryPathIsValid(directoryPath) && FilePathIsValid(filePath)) {
                    validPathResult = filePath;
                    return true;
                }
                
            } catch (Exception e) {
                // do nothing - reader will return false
            }


            return false;
        }

    }
}
