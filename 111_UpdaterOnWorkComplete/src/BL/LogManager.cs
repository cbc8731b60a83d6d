/*
 * Queues log lines from any caller and appends them to OnRebootLog.log from one background thread.
 * Initialize must run first: until then LogThis drops messages, and the writer thread starts only
 * when a location is given. The first LogThis call queues a section header. Before that, if the
 * file is over 100 KB, it keeps the newest 20 sections, deletes the file and re-queues those
 * lines. Close asks the writer to stop and waits for it, and the writer empties the queue before
 * it ends.
 */
using Rallato.Updater.MiscClasses;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;


namespace Updater_OnWorkComplete.BL
{
    /// <summary> Main class for writing text strings to a log file. </summary>
    public class LogManager
    {
        /// <summary>
        /// Created on the first read of Inst, without locking.
        /// </summary>
        private static LogManager _inst;

        /// <summary>
        /// Also used as the 100 ms pause in the writer loop.
        /// </summary>
        private const int LOG_FILE_SIZE_LIMIT_IN_KB = 100;
        private const int NUMBER_OF_SECTIONS_TO_KEEP = 20;

        private string logFileDirectory;
        private bool cancelThread;
        private ConcurrentQueue<LogData> logDataStack;
        private Thread logWriterThread;
        private string LogFileName;
        private bool HeaderWritten;
        private string ProductName;
        private string Version;
        /// <summary>
        /// Splits the file into sections during a trim. Until the first header is queued it matches
        /// any line containing "*** ".
        /// </summary>
        private string SectionHeaderSample = "*** ";
        private bool isInitialized;
        private bool IsRunAsAdmin;
        private bool IsSilentMode;
        private bool IsVerifyFiles;

        /// <summary> The global instance of the LogManager, only one at a time. </summary>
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
            // Signals the writer loop to stop once the queue is empty.
            cancelThread = true;
            logWriterThread = null;
        }

        public void Initialize(string location, string productName, string version, bool runAsAdmin, bool isSilentMode, bool isVerifyFiles)
        {
            logDataStack = new ConcurrentQueue<LogData>();
            ProductName = productName;
            Version = version;
            IsRunAsAdmin = runAsAdmin;
            IsSilentMode = isSilentMode;
            IsVerifyFiles = isVerifyFiles;
            var logFilename = "OnRebootLog.log";
            if (!string.IsNullOrWhiteSpace(location))
            {
                // Only the directory has its trailing backslash removed; the file path is combined
                // from the untrimmed location.
                logFileDirectory = location.TrimEnd('\\');
                LogFileName = Path.Combine(location, logFilename);
                logWriterThread = new Thread(ConsumeLogDataFromStack)
                {
                    IsBackground = true,
                    Priority = ThreadPriority.BelowNormal
                };
                logWriterThread.Start();
            }
            // Set even when no location is given, so LogThis still queues messages although no
            // writer thread exists.
            isInitialized = true;
        }

        public void Close()
        {
            try
            {
                cancelThread = true;
                if (logWriterThread != null)
                {
                    // Waits at most 10 seconds for the writer to drain the queue, then returns
                    // regardless.
                    logWriterThread.Join(10000);
                }
            }
            catch (Exception)
            {
                //ignored
            }
        }

        private void ConsumeLogDataFromStack()
        {
            if (string.IsNullOrWhiteSpace(logFileDirectory) || string.IsNullOrWhiteSpace(LogFileName))
                return;
            if (CreateDirectoryIfNeeded(logFileDirectory))
            {
                // Runs until cancellation is requested and the queue is empty, so entries queued
                // before Close are still written.
                while (!cancelThread || logDataStack.Count > 0)
                {
                    TransferStackToLog();
                }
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
                return false;
            }
        }

        private void TransferStackToLog()
        {
            while (logDataStack.TryDequeue(out var logData))
            {
                // Each entry gets up to three append attempts with a pause after each failure;
                // after the third failure the entry is dropped.
                for (var i = 0; i < 3; i++)
                {
                    try
                    {
                        File.AppendAllText(LogFileName, logData.Data + (logData.AddMoreSpacing ? "\r\n\r\n" : "\r\n"));
                        break;
                    }
                    catch (Exception)
                    {
                        //ignored
                    }
                    Thread.Sleep(LOG_FILE_SIZE_LIMIT_IN_KB);
                }
            }
            // Pause after each drain so an idle writer doesn't spin.
            Thread.Sleep(LOG_FILE_SIZE_LIMIT_IN_KB);
        }

        private void WriteHeader()
        {
            // Set first because the trim and the header both go through LogThis, which would
            // otherwise call WriteHeader again.
            HeaderWritten = true;
            DoTrimLogDownToSizeIfOverLimit();
            DateTimeFormats dtf = new DateTimeFormats();
            LogThis("\r\n\r\n" + SectionHeaderSample + ProductName + " started " + dtf.Regdate + " at " + dtf.Regtime + " ***:\r\n" +
                $"Version = {Version}; IsRunAsAdmin = {IsRunAsAdmin}; IsSilentMode = {IsSilentMode}; IsVerifyFiles = {IsVerifyFiles}" +
                "\r\n___________________________________________________________", false);
            // Takes effect after the trim above, so that trim split sections on the shorter
            // marker.
            SectionHeaderSample = "*** " + ProductName + " started";
        }

        public void LogThis(string msg, bool addMoreSpacing)
        {
            if (!isInitialized)
                return;
            if (!HeaderWritten)
                WriteHeader();
            logDataStack.Enqueue(new LogData(msg, addMoreSpacing));
        }

        private void DoTrimLogDownToSizeIfOverLimit() //Keep size down by remove top records.
        {
            List<List<string>> sectionList = new List<List<string>>();
            try
            {
                FileInfo fi = new FileInfo(LogFileName);
                // The limit is 100 * 1024 = 102400 bytes; a smaller or missing file is left alone.
                if (fi.Exists && (fi.Length > LOG_FILE_SIZE_LIMIT_IN_KB * 1024)) //if over
                {
                    LogThis($"  ** ** Log File > {LOG_FILE_SIZE_LIMIT_IN_KB}KB Limit - CHECKING / PARSING / COMPACTING LOG FILE ** **", false);
                    try
                    {
                        GetOnlyLastLimitedSections(sectionList);
                        // The rewrite goes through the queue, so the writer thread recreates the
                        // file one line at a time.
                        RewriteRemainingSections(sectionList);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Starts a new section at every line containing the marker; lines before the first marker
        /// form a section of their own. The final line is added to the current section before that
        /// section is stored. Only the newest 20 survive: with 25 marker lines and no leading text,
        /// the first five sections are removed.
        /// </summary>
        private void GetOnlyLastLimitedSections(List<List<string>> sectionList)
        {
            List<string> section = new List<string>();
            string[] allLines = File.ReadAllLines(LogFileName);
            int index = 0;
            foreach (var item in allLines)
            {
                index++;
                if (item.Contains(SectionHeaderSample) || (index == allLines.Length)) //Look for section marker
                {
                    if (index == allLines.Length) section.Add(item); //add last line if not section marker.
                    if (section.Count > 0)
                    {
                        sectionList.Add(section);
                        section = new List<string>();
                    }
                    while (sectionList.Count > NUMBER_OF_SECTIONS_TO_KEEP)  //trim sections over limit
                    {
                        sectionList.RemoveAt(0);
                    }
                }
                section.Add(item);
            }
        }

        private void RewriteRemainingSections(List<List<string>> sectionList)
        {
            // The file stays absent until the writer appends the first re-queued line.
            File.Delete(LogFileName);
            foreach (var theSection in sectionList)
            {
                foreach (var theLine in theSection)
                {
                    // Each kept line is queued with a single line break; empty lines come back as
                    // they were read.
                    LogThis(theLine, false);
                }

            }
        }

        /// <summary>
        /// One queued entry; AddMoreSpacing ends it with two line breaks instead of one.
        /// </summary>
        private class LogData
        {
            public string Data;
            public bool AddMoreSpacing;

            public LogData(string data, bool addMoreSpacing)
            {
                Data = data;
                AddMoreSpacing = addMoreSpacing;
            }
        }
    }
}
