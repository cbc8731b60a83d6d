/*
 * Writes tracker diagnostics to a custom Windows event log, and registers its event source first
 * if this machine does not have it yet.
 */
using System;
using System.Diagnostics;
using UsageTracker;

namespace Rallato.UsageTracker
{
    public class WindowsEventLogger : ITrackLogger
    {
        private EventLog evlog;
        private string EventLog_SourceStr = @"RallatoClientService";
        private string EventLog_LogFile= @"RallatoClSvcLog";
        public WindowsEventLogger()
        {
            // Creation runs only while the source is unregistered on this machine, so later runs
            // skip it.
            if (!EventLog.SourceExists(EventLog_SourceStr))
            {
                EventLog.CreateEventSource(EventLog_SourceStr,
                    EventLog_LogFile);
            }

            // The dot targets the local machine.
            evlog = new EventLog(EventLog_LogFile, ".", EventLog_SourceStr);
        }

        public void WriteToLog(string message)
        {
            try
            {
                evlog.WriteEntry(message);
            }
            catch (Exception)
            {
                // A failed write goes to the console instead of throwing back into the tracker.
                Console.WriteLine("Failed to write log entry");
            }
        }
    }
}
