/*
 * Writes each message, status or exception text to the console, then raises the matching event
 * with the same text, so subscribers see an entry after it is printed. Each event starts with an
 * empty delegate, so raising it needs no null check.
 */
using System;
using Rallato.Shared;

namespace Rallato.Office.API.InactivateProvider
{
    internal class InactivateProviderLogger : IInactivateProviderLogger, ISimpleLogger
    {
        public event EventHandler<LogUpdatedEventArgs> NewStatusLogged = delegate { };
        public event EventHandler<LogUpdatedEventArgs> NewMessageLogged = delegate { };
        public event EventHandler<LogUpdatedEventArgs> ExceptionMessageLogged = delegate { };

        public void LogMessage(string message)
        {
            Console.WriteLine(message);
            NewMessageLogged(this, new LogUpdatedEventArgs(message));
        }

        public void LogStatus(string status)
        {
            Console.WriteLine(status);
            NewStatusLogged(this, new LogUpdatedEventArgs(status));
        }

        public void LogException(string exception)
        {
            Console.WriteLine(exception);
            ExceptionMessageLogged(this, new LogUpdatedEventArgs(exception));
        }
    }
}
