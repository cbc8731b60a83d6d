using System;

namespace Brivino.Logging
{
    /// <summary>
    /// A named logger: one plain, one with-exception and one formatted method per level.
    /// </summary>
    public interface ILog
    {
        void Debug(string message);
        void Debug(string message, Exception ex);
        void DebugFormat(string format, params object[] args);

        void Trace(string message);
        void Trace(string message, Exception ex);
        void TraceFormat(string format, params object[] args);

        void Info(string message);
        void Info(string message, Exception ex);
        void InfoFormat(string format, params object[] args);

        void Warn(string message);
        void Warn(string message, Exception ex);
        void WarnFormat(string format, params object[] args);

        void Error(string message);
        void Error(string message, Exception ex);
        void ErrorFormat(string format, params object[] args);

        void Fatal(string message);
        void Fatal(string message, Exception ex);
        void FatalFormat(string format, params object[] args);
    }
}
