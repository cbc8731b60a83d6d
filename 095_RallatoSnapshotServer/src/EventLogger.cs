/*
 * Writes messages to a dedicated Windows event log on the local machine. The first call registers
 * the event source under that log if it is missing. It then caches the EventLog in a static field
 * that later writes reuse.
 */
using System.Diagnostics;

namespace Rallato.Snapshot.Server
{
    public class EventLogger
    {
        private const string EventLog_SourceStr = "PelneroCommServer";
        private const string EventLog_LogFile = "PelneroCommLog";
        private static EventLog evlog;

        private EventLogger() { }

        public static void WriteToLog(string logMsg)
        {
            if (evlog == null)
            {
                if (!EventLog.SourceExists(EventLog_SourceStr))
                {
                    EventLog.CreateEventSource(EventLog_SourceStr, EventLog_LogFile);
                }
                evlog = new EventLog(EventLog_LogFile, ".", EventLog_SourceStr);
            }
            evlog.WriteEntry(logMsg);	
        }
    }
}
