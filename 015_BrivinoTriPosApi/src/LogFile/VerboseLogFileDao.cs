using System.IO;
using Brivino.TriPos.Api.ConfigPath;
using Brivino.TriPos.Api.ConfigPath.Exceptions;

namespace Brivino.TriPos.Api.LogFile {
    /// <summary>
    /// The triPOS service's verbose log (triPOS.verbose.log beside triPOS.config): reads what was
    /// written after this dao was made, so a lane's creation is looked for only in the new lines.
    /// </summary>
    public class VerboseLogFileDao : IVerboseLogFileDao {
        private readonly string logFilePath;
        private readonly long initialFilePosition;

        /// <summary>
        /// Where triPOS is not installed (no triPOS.config found) there is no log, and reading it gives
        /// nothing.
        /// </summary>
        public VerboseLogFileDao() {
            try {
                var configPath = TriPosConfigPathProvider.CreateWithDefaults().GetPathToValidTriPosConfig();
                logFilePath = Path.Combine(Path.GetDirectoryName(configPath) ?? string.Empty, "triPOS.verbose.log");
            } catch (UnableToFindTriPosConfigurationException) {
                logFilePath = null;
            }
            initialFilePosition = logFilePath != null && File.Exists(logFilePath) ? new FileInfo(logFilePath).Length : 0;
        }

        public long GetInitialFilePosition() {
            return initialFilePosition;
        }

        /// <summary>
        /// The log's text from the initial position; empty while the service has written nothing.
        /// The file is opened shared, as the service keeps writing it.
        /// </summary>
        public string ReadFile() {
            if (logFilePath == null || !File.Exists(logFilePath)) {
                return string.Empty;
            }
            using (var stream = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                stream.Seek(System.Math.Min(initialFilePosition, stream.Length), SeekOrigin.Begin);
                using (var reader = new StreamReader(stream)) {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
