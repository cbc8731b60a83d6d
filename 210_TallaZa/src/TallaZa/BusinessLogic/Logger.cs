/*
 * Wraps an optional Windows event log so callers can log without checks; with a null event log,
 * each WriteEntry does nothing.
 */
using System.Diagnostics;
using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class Logger : ILogger
    {
        private readonly EventLog eventLog;

        public Logger(EventLog eventLog)
        {
            this.eventLog = eventLog;
        }

        public void WriteEntry(string message, EventLogEntryType type)
        {
            eventLog?.WriteEntry(message, type);
        }
    }
}
