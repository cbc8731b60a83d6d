/*
 * Adapts a log4net logger to the Brivino.Logging.ILog interface, so callers depend on that
 * interface rather than on log4net. Each instance holds one log4net logger, chosen by type or by
 * name in its constructor. Every method passes its message, exception or format arguments straight
 * to that logger at the matching level. The Trace methods are the one exception: they write at
 * log4net's Debug level.
 */
using System;

namespace Pelnero.Main.Logging
{
    /// <summary>
    /// Log class, wrapping log4net.
    /// </summary>
    internal class Log : Brivino.Logging.ILog
    {
        /// <summary>
        /// The underlying log4net logger. It is assigned once in a constructor and is the target of
        /// every logging call.
        /// </summary>
        private readonly log4net.ILog log;

        /// <summary>
        /// Create instance of logger, working off Type.
        /// </summary>
        /// <param name="type">Type for the log.</param>
        public Log(Type type)
        {
            // log4net names a type-based logger after the type's full name, so settings for a
            // namespace prefix also apply to this logger.
            this.log = log4net.LogManager.GetLogger(type);
        }

        /// <summary>
        /// Create instance of logger, working off Name.
        /// </summary>
        /// <param name="name">Name for the log.</param>
        public Log(string name)
        {
            // The name is used as given, so every Log created with the same name uses the same
            // log4net settings.
            this.log = log4net.LogManager.GetLogger(name);
        }

        /// <inheritdoc/>
        public void Debug(string message)
        {
            this.log.Debug(message);
        }

        /// <inheritdoc/>
        public void Debug(string message, Exception ex)
        {
            this.log.Debug(message, ex);
        }

        /// <inheritdoc/>
        public void DebugFormat(string format, params object[] args)
        {
            this.log.DebugFormat(format, args);
        }

        /// <inheritdoc/>
        public void Trace(string message)
        {
            // Trace output goes out at Debug level, so it is switched on and off with debug output
            // and cannot be told apart from it by level.
            this.log.Debug(message);
        }

        /// <inheritdoc/>
        public void Trace(string message, Exception ex)
        {
            this.log.Debug(message, ex);
        }

        /// <inheritdoc/>
        public void TraceFormat(string format, params object[] args)
        {
            this.log.DebugFormat(format, args);
        }

        /// <inheritdoc/>
        public void Info(string message)
        {
            this.log.Info(message);
        }

        /// <inheritdoc/>
        public void Info(string message, Exception ex)
        {
            this.log.Info(message, ex);
        }

        /// <inheritdoc/>
        public void InfoFormat(string format, params object[] args)
        {
            this.log.InfoFormat(format, args);
        }

        /// <inheritdoc/>
        public void Warn(string message)
        {
            this.log.Warn(message);
        }

        /// <inheritdoc/>
        public void Warn(string message, Exception ex)
        {
            this.log.Warn(message, ex);
        }

        /// <inheritdoc/>
        public void WarnFormat(string format, params object[] args)
        {
            this.log.WarnFormat(format, args);
        }

        /// <inheritdoc/>
        public void Error(string message)
        {
            this.log.Error(message);
        }

        /// <inheritdoc/>
        public void Error(string message, Exception ex)
        {
            this.log.Error(message, ex);
        }

        /// <inheritdoc/>
        public void ErrorFormat(string format, params object[] args)
        {
            this.log.ErrorFormat(format, args);
        }

        /// <inheritdoc/>
        public void Fatal(string message)
        {
            this.log.Fatal(message);
        }

        /// <inheritdoc/>
        public void Fatal(string message, Exception ex)
        {
            this.log.Fatal(message, ex);
        }

        /// <inheritdoc/>
        public void FatalFormat(string format, params object[] args)
        {
            this.log.FatalFormat(format, args);
        }
    }
}
