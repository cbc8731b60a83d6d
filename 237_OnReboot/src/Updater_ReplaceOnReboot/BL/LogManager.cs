/*
 * Buffers log lines in a queue that one background thread appends to OnRebootLog.log, so callers
 * never wait on file access. Initialize must run first, and before it LogThis drops messages. The
 * first LogThis trims an oversized log down to its last sections, then writes a session header.
 * Close stops the writer once the queue drains or ten seconds pass.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Threading;
using Rallato.Updater.MiscClasses;
using System.Collections.Generic;

namespace Updater_ReplaceOnReboot.BL
{
    public class LogManager
    {
        private static LogManager _inst;
        /// <summary>
        /// Compared against the file length in bytes as 100 * 1024 = 102400.
        /// </summary>
        private const int LOG_FILE_SIZE_LIMIT_IN_KB = 100;  // 100 kb
        private const int NUMBER_OF_SECTIONS_TO_KEEP = 20;

        private string logFileDirectory;
        private bool cancelThread;
        /// <summary>
        /// A first-in first-out queue filled by LogThis on any thread and drained by the writer
        /// thread.
        /// </summary>
        private ConcurrentQueue<LogData> logDataStack;
        private Thread logWriterThread;
        private string LogFileName;
        private bool HeaderWritten;

        private string ProductName;
        private string Version;
        private bool isInitialized;
        private bool IsRunAsAdmin;
        private bool IsSilentMode;
        private bool IsVerifyFiles;

        /// <summary>
        /// Lines containing this text start a new section when trimming. WriteHeader changes it
        /// only after its trim has run, so the trim matches lines containing "*** ".
        /// </summary>
        private string SectionHeaderSample = "*** ";

        public static LogManager Inst
        {
            get
            {
                return _inst ?? (_inst = new LogManager());
            }
        }

        public LogManager()
        {
        }

        ~LogManager()
        {
            cancelThread = true;
            logWriterThread = null;
        }

        /// <summary>
        /// Initializes the specified location.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="version">The version.</param>
        /// <param name="runAsAdmin">if set to <c>true</c> [run as admin].</param>
        public void Initialize(string location, string productName, string version, bool runAsAdmin, bool isSilentMode, bool isVerifyFiles)
        {
            // A fresh queue is made on each call, so anything queued before a repeat Initialize is
            // dropped.
            logDataStack = new ConcurrentQueue<LogData>();
            ProductName = productName;
            Version = version;
            IsRunAsAdmin = runAsAdmin;
            IsSilentMode = isSilentMode;
            IsVerifyFiles = isVerifyFiles;

            string logFileName = "OnRebootLog.log";

            // With a blank location no writer thread starts, yet isInitialized still becomes true,
            // so messages are queued but never written.
            if (!String.IsNullOrWhiteSpace(location))
            {
                logFileDirectory = location.TrimEnd('\\');
                LogFileName = Path.Combine(location, logFileName);
                logWriterThread = new Thread(ConsumeLogDataFromStack);
                logWriterThread.IsBackground = true;
                logWriterThread.Priority = ThreadPriority.BelowNormal;
                logWriterThread.Start();
            }

            isInitialized = true;
        }
        
        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            try
            {
                // The writer keeps running until this flag is set and the queue is empty, so Join
                // waits for pending lines, up to ten seconds.
                cancelThread = true;
                if (logWriterThread != null)
                    logWriterThread.Join(10000);
            }
            catch (Exception)
            {
                //Fail Silently, we want the logging and thread to stop :-)
            }
        }

        /// <summary>
        /// Consumes the log data from stack.
        /// </summary>
        private void ConsumeLogDataFromStack()
        {
            if (String.IsNullOrWhiteSpace(logFileDirectory) || String.IsNullOrWhiteSpace(LogFileName))
                return;

            //since thread will only be fired when logfileDirectory is not empty, then check if it needs to be created
            if (CreateDirectoryIfNeeded(logFileDirectory))
            {
                // Loops until Close sets cancelThread and the queue has drained. If the directory
                // cannot be created, the thread exits and nothing is written.
                while ((!cancelThread) || (logDataStack.Count > 0))
                    TransferStackToLog();
            }
        }

        private bool CreateDirectoryIfNeeded(string theDirectory)
        {
            try
            {
                if (!Directory.Exists(theDirectory))
                    Directory.CreateDirectory(theDirectory);

                return true;
            }
            catch (Exception)
            {
                //Fail silently, someone changed permissions for the dir or no permission to make dir
                return false;
            }
        }
        
        private void TransferStackToLog()
        {
            const int INTERVAL = 100;

            // Each line gets up to three append attempts 100 ms apart; after the third failure it
            // is dropped and the next line is tried.
            while (logDataStack.TryDequeue(out LogData item))
            {
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        File.AppendAllText(LogFileName, item.Data + (item.AddMoreSpacing ? "\r\n\r\n" : "\r\n"));
                        break;
                    }
                    catch (Exception)
                    {
                        //Fail Silently, log file locked by someone
                    }
                    Thread.Sleep(INTERVAL);
                }
            }

            // Pauses between drains so an empty queue does not spin the thread.
            Thread.Sleep(INTERVAL);
        }

        private void WriteHeader()
        {
            // Set before trimming because the trim calls LogThis, which would otherwise re-enter
            // WriteHeader.
            HeaderWritten = true;
            DoTrimLogDownToSizeIfOverLimit();

            var df = new DateTimeFormats();
            LogThis("\r\n\r\n*** " + ProductName + " started " + df.Regdate + " at " + df.Regtime + " ***:\r\n" +
                $"Version = {Version}; IsRunAsAdmin = {IsRunAsAdmin}; IsSilentMode = {IsSilentMode}; IsVerifyFiles = {IsVerifyFiles}"+ "\r\n" +
                "___________________________________________________________", false);

            SectionHeaderSample = "*** " + ProductName + " started";
        }

        public void LogThis(string msg, bool addMoreSpacing = false)
        {
            if (!isInitialized)
                return;

            if (!HeaderWritten)
                WriteHeader();

            logDataStack.Enqueue(new LogData(msg, addMoreSpacing));
        }

        private class LogData
        {
            public string Data;
            public bool AddMoreSpacing;

            public LogData(string data, bool addMoreSpacing)
            {
                this.Data = data;
                this.AddMoreSpacing = addMoreSpacing;
            }
        }

        //Log Maintenance
        private void DoTrimLogDownToSizeIfOverLimit()
        {
            // Runs at most once per instance, from WriteHeader, and only when the file exceeds the
            // limit. Any error is ignored so logging carries on.
            var sections = new List<List<string>>();

            try
            {
                FileInfo fi = new FileInfo(LogFileName);                
                if (fi.Exists && fi.Length > (LOG_FILE_SIZE_LIMIT_IN_KB * 1024))
                {
                    LogThis($"  ** ** Log File > {LOG_FILE_SIZE_LIMIT_IN_KB}KB Limit - CHECKING / PARSING / COMPACTING LOG FILE ** **");
                    try
                    {
                        GetOnlyLastLimitedSections(sections);
                        RewriteRemainingSections(sections);
                    }
                    catch (Exception)
                    {
                        //Fail quietly because it does not impact the update
                    }
                }
            }
            catch (Exception)
            {
                //Fail quietly because it does not impact the update
            }            
        }

        /// <summary>
        /// Splits the file into sections that each start at a header line and keeps only the newest
        /// 20. With 25 headers, the first 5 sections and any lines before the first header are
        /// discarded. The last line of the file closes the final section.
        /// </summary>
        private void GetOnlyLastLimitedSections(List<List<string>> sectionList)
        {
            List<string> section = new List<string>();
            string[] lines = File.ReadAllLines(LogFileName);
            
            int linesRead = 0;
            foreach (string line in lines)
            {
                linesRead++;
                if (line.Contains(SectionHeaderSample) ||
                    linesRead == lines.Length) //is Last Line 
                {
                    if (linesRead == lines.Length)
                        section.Add(line);

                    if (section.Count > 0)
                    {
                        sectionList.Add(section);
                        section = new List<string>();
                    }

                    while (sectionList.Count > NUMBER_OF_SECTIONS_TO_KEEP)
                        sectionList.RemoveAt(0);
                }

                section.Add(line);
            }
        }
        /// <summary>
        /// Deletes the log and re-queues the kept lines through LogThis. They land after the trim
        /// notice and before the new header, and the writer thread rebuilds the file from them.
        /// </summary>
        private void RewriteRemainingSections(List<List<string>> sectionList)
        {
            File.Delete(LogFileName);
            foreach (var section in sectionList)
            {
                foreach (string line in section)
                {
                    LogThis(line);
                }
            }
        }
    }
}
