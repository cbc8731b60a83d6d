/*
 * Writes messages to a Windows event log, registering the event source and creating one shared
 * EventLog the first time a message is written.
 */
using System.Diagnostics;

namespace Rallato.AdminCore
{
    public class EventLogger
    {
        private static string EventLog_SourceStr = "PelneroCommServer";
        private static string EventLog_LogFile = "PelneroCommLog";
        private static EventLog evlog = null;

        private EventLogger() { }

        public static void WriteToLog(string logMsg)
        {
            // Later calls reuse evlog and skip the source check.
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
