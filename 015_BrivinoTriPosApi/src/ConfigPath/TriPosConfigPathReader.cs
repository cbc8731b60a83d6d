/*
 * Base class for path readers. It holds the key names and supplies the shared existence checks and
 * the file-name join that the registry and location readers use before they report a path.
 */
using System;
using System.IO;

namespace Brivino.TriPos.Api.ConfigPath {
    public abstract class TriPosConfigPathReader : ITriposConfigPathReader {

        protected readonly TriPosConfigurationKeyNames TriPosConfigurationKeyNames;

        protected TriPosConfigPathReader(TriPosConfigurationKeyNames triPosConfigurationKeyNames) {
            if (triPosConfigurationKeyNames == null) {
                throw new ArgumentNullException("triPosConfigurationKeyNames");
            }

            TriPosConfigurationKeyNames = triPosConfigurationKeyNames;
        }

        public abstract bool TryGetTriPosConfigPath(out string validPathResult);

        /// <summary>
        /// Null, empty or whitespace input fails before the disk is touched. Relative paths resolve
        /// against the current working directory.
        /// </summary>
        protected virtual bool DirectoryPathIsValid(string candidateDirPath) {
            return !string.IsNullOrWhiteSpace(candidateDirPath) && Directory.Exists(candidateDirPath);
        }

        protected virtual bool FilePathIsValid(string candidateFilePath) {
            return !string.IsNullOrWhiteSpace(candidateFilePath) && File.Exists(candidateFilePath);
        }

        /// <summary>
        /// A separator is added only when the path lacks a trailing one, so "C:\app" and "C:\app\"
        /// both become "C:\app\" plus the config file name. A null or empty path yields the bare
        /// file name.
        /// </summary>
        protected string AppendConfigFileNameToDirPath(string directoryPath) {
            if (!string.IsNullOrEmpty(directoryPath)
                && !directoryPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                && !directoryPath.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
                directoryPath += Path.DirectorySeparatorChar;
            }
            return directoryPath + TriPosConfigurationKeyNames.NameOfTriPosConfigFile;
        }

    }
}
