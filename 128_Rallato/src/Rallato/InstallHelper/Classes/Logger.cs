// Missing from the tree: appends time-stamped lines to the log file that DatabaseAccess names.
using System;
using System.IO;

namespace Rallato.InstallHelper.Classes
{
    /// <summary>
    /// Appends each message to a text file; a write that fails is dropped so logging never stops
    /// the install step.
    /// </summary>
    public class Logger
    {
        private readonly string logFilePath;

        public Logger(string logFilePath)
        {
            this.logFilePath = logFilePath;
        }

        public void LogMessage(string message)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
                File.AppendAllText(logFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
            }
            catch
            {
            }
        }
    }
}
