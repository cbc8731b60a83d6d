/*
 * Command that returns the whole text of log.txt from the entry assembly's folder, or from this
 * assembly's folder if that lookup throws. When the file is absent, Result is the fixed text "Log
 * file not found". Status is Success in both cases, so callers must inspect Result to tell them
 * apart.
 */
using System;
using System.IO;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class GetLogFileData : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Set the default state to the log file not being found
            string logFileData = "Log file not found";

            // Locate the log file by using the location of the agent
            string logFilePath = GetLogFilePath();
            logFilePath = logFilePath + @"\log.txt";
            if (File.Exists(logFilePath))
            {
                using (StreamReader reader = new StreamReader(logFilePath))
                {
                    // ReadToEnd loads the complete file into memory and into one XML string, so
                    // the response size grows with the log.
                    logFileData = reader.ReadToEnd();
                }
            }

            // Build the response
            return Serialization.XmlSerialize<CommandResponse>(new CommandResponse()
            {
                Status = CommandResponseStatus.Success,
                Type = this.GetType().ToString(),
                Result = logFileData
            });
        }

        private string GetLogFilePath()
        {
            string logFilePath = string.Empty;
            try
            {
                // GetEntryAssembly can return null, which makes .Location throw; the catch then
                // falls back to the executing assembly's folder.
                logFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
            catch
            {
                logFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            return logFilePath;
        }
    }
}
