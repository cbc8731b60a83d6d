/*
 * Appends timestamped lines to one log file under the machine-wide application data folder. Each
 * line carries a thread id and a level prefix. When the file grows past a size limit, it is rolled
 * into numbered archives. Each public level method builds a prefix and passes the message to Log.
 * Log holds a lock, makes sure the folder and file exist, rotates the file if needed, and then
 * appends. Any I/O failure is swallowed, so logging never throws to the caller.
 */
using System;
using System.Threading;
using System.IO;
using System.Linq;

namespace SidexisLink
{
    public class Logger
    {
        /// <summary>
        /// Full path of the active file; for example, loggerName "Server" gives Server.log in the
        /// log folder.
        /// </summary>
        private readonly string _filePathLogFile;
        private readonly string _pathToLogFolder;
        /// <summary>
        /// Rotation threshold in bytes. The check runs before each append, so a file can exceed it
        /// by up to one message.
        /// </summary>
        private readonly int _maxLogFileSizeInBytes;
        /// <summary>
        /// Serializes writes from threads that share this instance. Other instances or processes
        /// writing the same file are not coordinated by it.
        /// </summary>
        private readonly object _lock = new object();

        public Logger(string loggerName, int maxLogFileSizeInBytes)
        {
            string nameOfLogFolder = @"Sirona\Log\SidexisLink";
            var nameOfLogFile = $"{loggerName}.log";
            _pathToLogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), nameOfLogFolder);
            _filePathLogFile = Path.Combine(_pathToLogFolder, nameOfLogFile);
            _maxLogFileSizeInBytes = maxLogFileSizeInBytes;
        }

        public void Info(string message)
        {
            string msg = "[Info ] " + message;
            Log(msg);
        }

        public void Error(string message)
        {
            string msg = "[Error] " + message;
            Log(msg);
        }

        public void Warn(string message)
        {
            string msg = "[Warn ] " + message;
            Log(msg);
        }

        public void Debug(string message)
        {
            string msg = "[Debug] " + message;
            Log(msg);
        }

        private void Log(string message)
        {
            lock(_lock)
            {
                try
                {
                    // Runs inside the try, so a failure while creating or rotating the file drops
                    // only this message.
                    EnsureLogFileExists();

                    var currentTimeStamp = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss,fff} ";
                    var currentThreadId = $"[{Thread.CurrentThread.ManagedThreadId}] ";

                    File.AppendAllText(_filePathLogFile, currentTimeStamp + currentThreadId + message + Environment.NewLine);
                }
                catch (Exception) { }
            }
        }

        private void EnsureLogFileExists()
        {
            if (!Directory.Exists(_pathToLogFolder))
            {
                Directory.CreateDirectory(_pathToLogFolder);
            }
            if (!File.Exists(_filePathLogFile))
            {
                CreateNewLogFile();
            }

            var fileInfo = new FileInfo(_filePathLogFile);
            // The comparison is strictly greater, so a file exactly at the limit is kept.
            if (fileInfo.Length > _maxLogFileSizeInBytes)
            {
                MoveLogfileToArchive();
                // If archiving failed, its exception was swallowed and the old file remains; a new
                // file is created only when the move succeeded.
                if (!File.Exists(_filePathLogFile))
                {
                    CreateNewLogFile();
                }
            }
        }
        private void CreateNewLogFile()
        {
            // Create returns an open stream; disposing it at once releases the handle so
            // AppendAllText can open the file.
            using(File.Create(_filePathLogFile)) { }
        }
        private void MoveLogfileToArchive()
        {
            try
            {
                var sourceWithoutExtension = Path.GetFileNameWithoutExtension(_filePathLogFile);
                // The pattern also matches the active file, which is why a single hit means no
                // archives exist yet.
                var searchPattern = sourceWithoutExtension + "*.log";

                var allExistingArchivedFiles = Directory.GetFiles(_pathToLogFolder, searchPattern);

                string destinationFile = string.Empty;

                if (allExistingArchivedFiles.Length == 1)
                {
                    // if there are no archived files, the first archived file gets the log file name with the suffix 1
                    destinationFile = $"{sourceWithoutExtension}1.log";
                }
                else
                {
                    // if there are already archived files, the naming must go on
                    var nameOfLastArchivedFilesWithoutExtension = Path.GetFileNameWithoutExtension(allExistingArchivedFiles.OrderBy(f => f.Length).ThenBy(f => f, StringComparer.OrdinalIgnoreCase).Last());
                    // Ordering by path length and then by name puts Server10.log after
                    // Server9.log, so the last entry has the highest number. Its suffix after the
                    // base name, "10", plus one gives Server11.log.
                    if (nameOfLastArchivedFilesWithoutExtension != null && sourceWithoutExtension != null)
                    {
                        // If the number cannot be parsed, the exception is caught and no archive
                        // is made; the caller then keeps writing to the old file.
                        var lastArchivedFileNumber = Convert.ToInt32(nameOfLastArchivedFilesWithoutExtension.Substring(sourceWithoutExtension.Length)) + 1;
                        destinationFile = $"{sourceWithoutExtension}{lastArchivedFileNumber}.log";
                    } 
                }
 
                // Moving the file clears the active path, so the next write creates a fresh file.
                File.Move(_filePathLogFile, Path.Combine(_pathToLogFolder, destinationFile));
            }
            catch (Exception) { }
        }
    }
}
