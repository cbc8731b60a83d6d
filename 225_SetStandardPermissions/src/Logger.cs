/*
 * Records errors and verbose events for a permissions run. The log goes under the common folder
 * when one is found and under the temp folder otherwise, and output falls back to the console when
 * a file write fails. The constructor fixes both file paths and deletes any earlier log and
 * failed-users file, so each run starts empty. LogError also keeps the first non-success return
 * code, which Program uses as the exit code. LogEvent writes only when extended logging is enabled
 * in the system configuration.
 */
using SetStandardPermissions.Classes.BusinessLogic;
using SetStandardPermissions.Classes.Enums;
using SetStandardPermissions.Classes.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SetStandardPermissions
{
    public class Logger : ILogger
    {
        private const string LOG_FILE_PATH_AND_NAME = @"Doc\Exports\SetPermissionError.Log";
        private const string FAILED_USERS_FILE_PATH_AND_NAME = @"Doc\Exports\SetPermissionsFailedUsers.txt";
        private const string GENERIC_LOG_FILE_PATH = @"BRIVINO\SetPermissionError.log";
        private const string GENERIC_USERS_FILE_PATH = @"BRIVINO\SetPermissionsFailedUsers.txt";
        private const string DATE_TIME_FORMAT = "MM/dd/yyyy HH:mm:ss";

        private readonly string logFilePath;
        private readonly string failedUsersFilePath;
        private readonly SystemConfigurationChecker systemConfigurationChecker;

        private ReturnCodes returnCode;

        public bool IsVerboseLogging { get; private set; }

        public bool IsDebug { get; private set; }

        public ReturnCodes ReturnCode
        {
            get => returnCode;
            private set
            {
                // Only the first error code sticks: once the code is anything but Success, later
                // values are ignored. For example, RegistryError followed by InheritError keeps
                // RegistryError.
                if (returnCode == value || returnCode != ReturnCodes.Success) { return; }

                returnCode = value;
            }
        }

        public Logger(SystemConfigurationChecker systemConfigurationChecker)
        {
            this.systemConfigurationChecker = systemConfigurationChecker;
            // The paths start empty so that, if the path lookup below throws, the logger still
            // works and writes to the console only.
            logFilePath = string.Empty;
            failedUsersFilePath = string.Empty;

            IsVerboseLogging = systemConfigurationChecker.IsExtendedLoggingEnabled();
            IsDebug = systemConfigurationChecker.IsDebugEnabled();

            try
            {
                // The argument here is true, while the executor's own lookups pass
                // performDriveMappingCheck: false.
                var commonFolderPath = systemConfigurationChecker.GetCommonFolderPath(true);

                if (!string.IsNullOrWhiteSpace(commonFolderPath))
                {
                    logFilePath = Path.Combine(commonFolderPath, LOG_FILE_PATH_AND_NAME);
                    failedUsersFilePath = Path.Combine(commonFolderPath, FAILED_USERS_FILE_PATH_AND_NAME);
                }
                else
                {
                    // Without a common folder, both files go to a subfolder of the current user's
                    // temp directory.
                    logFilePath = Path.Combine(Path.GetTempPath(), GENERIC_LOG_FILE_PATH);
                    failedUsersFilePath = Path.Combine(Path.GetTempPath(), GENERIC_USERS_FILE_PATH);
                }

                // Later writes append, so deleting the old files makes the log and the
                // failed-users list reflect only this run.
                DeleteFileSafely(logFilePath);
                DeleteFileSafely(failedUsersFilePath);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Any exception from File.Delete, such as a locked file or a missing directory, is
        /// swallowed so that startup continues.
        /// </summary>
        public void DeleteFileSafely(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch
            {
                // Ignore any exceptions in this unlikely case.
            }
        }

        public void LogError(Exception ex, ReturnCodes retCode)
        {
            // The code is recorded before anything is written, so the exit code reflects the error
            // even when the message only reaches the console.
            ReturnCode = retCode;

            var formattedMessage = GetFormattedMessage(ex, retCode);
            
            if (!string.IsNullOrWhiteSpace(logFilePath))
            {
                try
                {
                    // No directory is created here. If the folder does not exist yet, the append
                    // throws and the catch prints the message to the console instead.
                    File.AppendAllText(logFilePath, formattedMessage);
                    Console.WriteLine("Error logged to file: {0}", logFilePath);
                }
                catch
                {
                    Console.WriteLine(formattedMessage);
                }
            }
            else
            {
                Console.WriteLine(formattedMessage);
            }
        }

        public void LogEvent(string description)
        {
            // Events are dropped entirely, including from the console, unless extended logging is
            // enabled.
            if (!IsVerboseLogging) { return; }

            var date = DateTime.Now;
            // The invariant culture keeps the month-first layout with slash separators regardless
            // of the machine's locale.
            var message = date.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture) + " - " + description;

            Console.WriteLine(message);
            if (!string.IsNullOrWhiteSpace(logFilePath))
            {
                try
                {
                    // The newline is added after the console write, so only the file copy gets the
                    // extra line break.
                    message += Environment.NewLine;
                    Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
                    File.AppendAllText(logFilePath, message);
                }
                catch
                {
                    // Failure to log an event shouldn't be significant enough to break the code. Continue processing.
                }
            }
        }

        public void WriteFailedUsers(List<string> users)
        {
            if (!string.IsNullOrWhiteSpace(failedUsersFilePath))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(failedUsersFilePath));
                    // Appends one line per name. A null list makes AppendAllLines throw, which
                    // lands in the catch, and the catch prints an empty list.
                    File.AppendAllLines(failedUsersFilePath, users);
                    Console.WriteLine("Failed Users written to file: {0}", failedUsersFilePath);
                }
                catch
                {
                    Console.WriteLine("Failed Users:");
                    Console.WriteLine(string.Join(Environment.NewLine, users ?? new List<string>()));
                }
            }
            else
            {
                Console.WriteLine("Failed Users:");
                Console.WriteLine(string.Join(Environment.NewLine, users ?? new List<string>()));
            }
        }

        /// <summary>
        /// Builds a block of timestamp, error code, exception type name, message and stack trace,
        /// ending in a blank line so that errors appended one after another stay separated. An
        /// exception that was never thrown has a null StackTrace, which AppendLine writes as an
        /// empty line.
        /// </summary>
        private string GetFormattedMessage(Exception ex, ReturnCodes errorCode)
        {
            var date = DateTime.Now;

            // Locale-specific formatting of error could be more confusing
            var message = date.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            
            var exceptionName = ex.GetType().Name;
            var messageString = ex.Message;
            var stackTrace = ex.StackTrace;

            var strBuilder = new StringBuilder();
            
            strBuilder.AppendLine(message);
            // Formatting an enum with {0} prints the member name, not its number.
            strBuilder.AppendFormat("Error Code: {0}", errorCode);
            strBuilder.AppendLine();
            strBuilder.AppendFormat("Exception Type: {0}", exceptionName);
            strBuilder.AppendLine();
            strBuilder.AppendFormat("Error Message: {0}", messageString);
            strBuilder.AppendLine();
            strBuilder.AppendLine("Stack Trace:");
            strBuilder.AppendLine(stackTrace);
            strBuilder.AppendLine();
            
            return strBuilder.ToString();
        }
    }
}
