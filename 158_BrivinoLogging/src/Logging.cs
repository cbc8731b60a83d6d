/*
 * Static entry point that hands out loggers from a pluggable factory, or a new DiagnosticsDebugLog
 * on each call while no factory is assigned.
 */
using System;

namespace Brivino.Logging
{
    public static class Logging
    {
        /// <summary>
        /// The factory can only be set from outside; null selects the fallback, and replacing it
        /// affects only later calls.
        /// </summary>
        public static ILogFactory Factory { set; private get; }

        public static ILog MakeLogger<T>()
        {
            if (Factory == null)
            {
                return new DiagnosticsDebugLog(typeof(T));
            }

            return Factory.MakeLogger<T>();
        }

        public static ILog MakeLogger(Type type)
        {
            if (Factory == null)
            {
                return new DiagnosticsDebugLog(type);
            }

            return Factory.MakeLogger(type);
        }

        public static ILog MakeLogger(string name)
        { 
            if  (Factory == null)
            {
                return new DiagnosticsDebugLog(name);
            }

            return Factory.MakeLogger(name);
        }

        public static void ConfigureLogging()
        {
            if (Factory != null)
            {
                // A new manager is made on each call, and nothing happens without a factory.
                Factory.MakeLogManager().ConfigureLogging();
            }
        }
    }
}
