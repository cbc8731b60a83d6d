/*
 * Writes one message with an event log entry type.
 */
using System.Diagnostics;

namespace TallaZa.Interfaces
{
    public interface ILogger
    {
        void WriteEntry(string message, EventLogEntryType type);
    }
}
