/*
 * Implements ILog for six severities, each with a plain, an exception and a format overload. Every
 * overload turns its input into one string and hands it, with a fixed level label, to
 * LogToDiagnosticsDebugger, the single sink method. Exception overloads join the message and the
 * exception through FormatExceptionMessage, and format overloads expand with string.Format before
 * the call. The name given at construction is kept in logName.
 */
using System;
using System.Diagnostics;

namespace Brivino.Logging
{
    public class DiagnosticsDebugLog : ILog
    {
        /// <summary>
        /// Set once by either constructor; the Type constructor stores the namespace-qualified
        /// name, so type Foo in Brivino.Logging yields "Brivino.Logging.Foo".
        /// </summary>
        private readonly string logName;

        /// <summary>
        /// Each label is passed as the first argument to LogToDiagnosticsDebugger by the three
        /// overloads of its severity.
        /// </summary>
        private const string DebugLabel = "DEBUG";
        private const string TraceLabel = "TRACE";
        private const string InfoLabel = "INFO";
        private const string WarnLabel = "WARN";
        private const string ErrorLabel = "ERROR";
        private const string FatalLabel = "FATAL";

        public DiagnosticsDebugLog(Type type)
        {
            // FullName is read at once, so a null type throws NullReferenceException here rather
            // than when a message is logged.
            logName = type.FullName;
        }

        public DiagnosticsDebugLog(string name)
        {
            // The name is stored as given, with no check, so a null or empty name is accepted.
            this.logName = name;
        }

        public void Debug(string message)
        {
            LogToDiagnosticsDebugger(DebugLabel, message);
        }

        public void Debug(string message, Exception ex)
        {
            LogToDiagnosticsDebugger(DebugLabel, FormatExceptionMessage(message, ex));
        }

        public void DebugFormat(string format, params object[] args)
        {
            // Formatting runs before the sink is called, as in every *Format overload:
            // string.Format throws FormatException when, say, {2} is used with only two args, and
            // ArgumentNullException on a null format.
            LogToDiagnosticsDebugger(DebugLabel, string.Format(format, args));
        }

        public void Trace(string message)
        {
            LogToDiagnosticsDebugger(TraceLabel, message);
        }

        public void Trace(string message, Exception ex)
        {
            LogToDiagnosticsDebugger(TraceLabel, FormatExceptionMessage(message, ex));
        }

        public void TraceFormat(string format, params object[] args)
        {
            LogToDiagnosticsDebugger(TraceLabel, string.Format(format, args));
        }

        public void Info(string message)
        {
            LogToDiagnosticsDebugger(InfoLabel, message);
        }

        public void Info(string message, Exception ex)
        {
            LogToDiagnosticsDebugger(InfoLabel, FormatExceptionMessage(message, ex));
        }

        public void InfoFormat(string format, params object[] args)
        {
            LogToDiagnosticsDebugger(InfoLabel, string.Format(format, args));
        }

        public void Warn(string message)
        {
            LogToDiagnosticsDebugger(WarnLabel, message);
        }

        public void Warn(string message, Exception ex)
        {
            LogToDiagnosticsDebugger(WarnLabel, FormatExceptionMessage(message, ex));
        }

        public void WarnFormat(string format, params object[] args)
        {
            LogToDiagnosticsDebugger(WarnLabel, string.Format(format, args));
        }

        public void Error(string message)
        {
            LogToDiagnosticsDebugger(ErrorLabel, message);
        }

        public void Error(string message, Exception ex)
        {
            LogToDiagnosticsDebugger(ErrorLabel, FormatExceptionMessage(message, ex));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            LogToDiagnosticsDebugger(ErrorLabel, string.Format(format, args));
        }

        public void Fatal(string message)
        {
            LogToDiagnosticsDebugger(FatalLabel, message);
        }

        public void Fatal(string message, Exception ex)
        {
            LogToDiagnosticsDebugger(FatalLabel, FormatExceptionMessage(message, ex));
        }

        public void FatalFormat(string format, params object[] args)
        {
            LogToDiagnosticsDebugger(FatalLabel, string.Format(format, args));
        }

        /// <summary>
        /// The two parts are joined with one space, and the exception is rendered by its ToString,
        /// which gives its type, message and any stack trace. For example, "Save failed" plus an
        /// IOException gives "Save failed System.IO.IOException: ...". A null message or exception
        /// becomes empty text in its slot.
        /// </summary>
        static string FormatExceptionMessage(string message, Exception ex)
        {
            return string.Format("{0} {1}", message, ex);
        }

        /// <summary>
        /// Every public overload ends here once the label and final text are fixed.
        /// </summary>
        void LogToDiagnosticsDebugger(string level, string message)
        {
        }
    }

}
