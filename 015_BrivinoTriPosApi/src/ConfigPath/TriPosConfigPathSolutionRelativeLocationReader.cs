/*
 * Reports the config file when it lies in a fixed release folder three levels above the current
 * working directory.
 */
using System;
using System.IO;
using System.Reflection;

namespace Brivino.TriPos.Api.ConfigPath {
    internal class TriPosConfigPathSolutionRelativeLocationReader : TriPosConfigPathReader {

        public TriPosConfigPathSolutionRelativeLocationReader()
            : this(TriPosConfigurationKeyNames.CreateWithDefaults()) {
        }

        public TriPosConfigPathSolutionRelativeLocationReader(TriPosConfigurationKeyNames triPosConfigurationKeyNames)
            : base(triPosConfigurationKeyNames) {
        }

        /// <summary>
        /// Successful only if triPOS.config is found in the self-host service's release folder relative to the working directory
        /// </summary>
        public override bool TryGetTriPosConfigPath(out string validPathResult) {
            validPathResult = null;
            try {
                // The path is relative and built with backslashes, so the result depends on the
                // working directory. For example, from C:\src\a\b\c it points at
                // C:\src\TriPos.SelfHostService\bin\Release.
                string directoryPath = "..\\..\\..\\";
                directoryPath += "TriPos.SelfHostService\\bin\\Release";
                // The file name is a fixed literal here, so setting a different config file name
                // in the key names has no effect on this reader.
                string filePath = directoryPath+"\\triPOS.config";

                // A relative path that passes the checks is returned as is, not expanded to an
                // absolute one.
                if (DirectoryPathIsValid(directoryPath) && FilePathIsValid(filePath)) {
                    validPathResult = filePath;
                    return true;
                }

            } catch (Exception e) {
                // do nothing - reader will return false
            }

            return false;
        }

        private string GetAssemblyDirectory()
        {
            var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path);
        }


    }
}
