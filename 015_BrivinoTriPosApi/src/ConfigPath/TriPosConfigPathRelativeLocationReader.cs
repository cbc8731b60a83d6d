/*
 * Reports the config file when it sits in the same folder as the assembly that contains this
 * reader. It turns the assembly's code-base URI into a local folder path. Any failure along the
 * way, including a malformed URI, ends in false.
 */
using System;
using System.IO;
using System.Reflection;

namespace Brivino.TriPos.Api.ConfigPath {
    internal class TriPosConfigPathRelativeLocationReader : TriPosConfigPathReader {

        public TriPosConfigPathRelativeLocationReader()
            : this(TriPosConfigurationKeyNames.CreateWithDefaults()) {
        }

        public TriPosConfigPathRelativeLocationReader(TriPosConfigurationKeyNames triPosConfigurationKeyNames) : base(triPosConfigurationKeyNames) {
        }

        /// <summary>
        /// Successful only if located in the same directory as triPOS.config
        /// </summary>
        public override bool TryGetTriPosConfigPath(out string validPathResult) {
            validPathResult = null;
            try {
                string directoryPath = GetAssemblyDirectory();
                string filePath = AppendConfigFileNameToDirPath(directoryPath);

                if (DirectoryPathIsValid(directoryPath) && FilePathIsValid(filePath)) {
                    validPathResult = filePath;
                    return true;
                }

            } catch(Exception e) {
                // do nothing - reader will return false
            }

            return false;
        }

        private string GetAssemblyDirectory() {
            // CodeBase is a URI, so escaped characters such as %20 are decoded back to spaces. The
            // file name is then stripped to leave the folder.
            var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path);
        }


    }
}
