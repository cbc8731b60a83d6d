/*
 * Hands out one read-write stream on Ledger.exe.config in the program directory, opened on first
 * request and reused by both accessors.
 */
using System.IO;
using Pelnero.DorroRix.ConfigUtility;
using Rallato.Shared.Nondb;

namespace Pelnero.DorroRix.Upgrade
{
    public class LedgerConfigDao : ILedgerConfigDao
    {
        private Stream configFileStream;

        public Stream ConfigFileStreamForReading()
        {
            EnsureConfigFileIsOpen();

            return configFileStream;
        }

        public Stream ConfigFileStreamForWriting()
        {
            EnsureConfigFileIsOpen();
            // Truncating to zero also moves the position back to 0, so writes start at the
            // beginning and no old bytes remain after the new content.
            TruncateFileBeforeWriting();

            return configFileStream;
        }

        private void EnsureConfigFileIsOpen()
        {
            if (configFileStream == null)
            {
                // OpenOrCreate creates an empty file when none exists, so ConfigFileExists reports
                // true after either accessor has run.
                configFileStream = new FileStream(ConfigFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
        }

        private void TruncateFileBeforeWriting()
        {
            configFileStream.SetLength(0);
        }

        public bool ConfigFileExists()
        {
            return File.Exists(ConfigFile);
        }

        private string ConfigFile
        {
            get { return Path.Combine(RegFuncs.GetPelneroExePath(), "Ledger.exe.config"); }
        }
    }
}
