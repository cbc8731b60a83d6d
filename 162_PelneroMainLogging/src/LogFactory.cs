using System;

using Brivino.Logging;

namespace Pelnero.Main.Logging
{
    /// <summary>
    /// Log factory to generate logging interface.
    /// </summary>
    public class LogFactory : ILogFactory
    {
        /// <summary>
        /// Make logger for specified type.
        /// </summary>
        /// <typeparam name="T">Type of logger.</typeparam>
        /// <returns>Logger.</returns>
        public ILog MakeLogger<T>()
        {
            // Each call returns a new wrapper, but log4net hands back the same underlying logger
            // for the same type, so wrappers are cheap.
            return new Log(typeof(T));
        }

        /// <summary>
        /// Make the logger for the specified type - good if the type is generated.
        /// </summary>
        /// <param name="type">Type of logger to create.</param>
        /// <returns>Logger.</returns>
        public ILog MakeLogger(Type type)
        {
            // Used when the type is only known at runtime; the logger is named after the type's
            // full name.
            return new Log(type);
        }

        /// <summary>
        /// Make the logger with the given name.
        /// </summary>
        /// <param name="name">Name of logger.</param>
        /// <returns>Logging interface.</returns>
        public ILog MakeLogger(string name)
        {
            // Names should be kept in the same dotted form as type names so that logger hierarchy
            // settings still apply.
            return new Log(name);
        }

        /// <summary>
        /// Create the Log Manager.
        /// </summary>
        /// <returns>Log manager.</returns>
        public ILogManager MakeLogManager()
        {
            // Each call returns a new manager, but configuring sets process-wide log4net
            // properties, so every instance has the same effect.
            return new LogManager();
        }
    }
}
