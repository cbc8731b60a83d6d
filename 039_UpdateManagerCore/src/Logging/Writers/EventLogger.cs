/*
 * Writes each log message to the Windows event log named at construction, under a source named
 * after it: log "Updater" gets source "UpdaterSource". Every entry is written as Information,
 * errors included.
 */
using System;
using System.Diagnostics;

namespace UpdateManager.Core.Logging.Writers
{
    public class EventLogger : ILogWriter, IDisposable
    {        
        private readonly EventLog _eventLogger;

        public EventLogger(string logName)
        {            
            _eventLogger = new EventLog();
            Name = logName;

            var sourceName = logName + "Source";

            if (!EventLog.SourceExists(logName))
            {
                EventLog.CreateEventSource(sourceName, logName);
            }

            _eventLogger.Source = sourceName;
            _eventLogger.Log = logName;
        }
       
        public void Dispose()
        {
            // NOP
        }
        
        /// <summary>
        /// LogManager keys this writer under this name.
        /// </summary>
        public string Name { get; }

        public void WriteLog(string value)
        {            
            _eventLogger?.WriteEntry(value, EventLogEntryType.Information);
        }
    }
}
