/*
 * Event data that carries one log entry text raised by the inactivation logger.
 */
using System;

namespace Rallato.Office.API.InactivateProvider
{
    public class LogUpdatedEventArgs : EventArgs
    {
        public LogUpdatedEventArgs(string message)
        {
            LogEntry = message;
        }

        public string LogEntry { get; private set; }
    }
}
