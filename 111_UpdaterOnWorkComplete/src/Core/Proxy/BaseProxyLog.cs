/*
 * Log wraps a string in LogMessageEventArgs and raises LogRequestEvent, letting subscribers decide
 * where the message goes; with no subscribers it is dropped. Derived classes may override
 * FireLogRequestEvent to change how the event is raised.
 */
using System;

namespace Updater_OnWorkComplete.Core.Proxy
{
    public class BaseProxyLog
    {
        public delegate void LogMessagesEventHandler(object sender, LogMessageEventArgs e);
        public event LogMessagesEventHandler LogRequestEvent;

        protected virtual void FireLogRequestEvent(LogMessageEventArgs e)
        {
            if (LogRequestEvent != null)
                LogRequestEvent(this, e);
        }

        protected void Log(string value)
        {
            FireLogRequestEvent(new LogMessageEventArgs(value));
        }
    }

    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
