/*
 * Appends timestamped, level-tagged lines to one log file in the user's local application data
 * folder, filtered by a trace switch set in configuration. Each per-level wrapper funnels into
 * LogAny, which opens, appends to and closes the file on every call, so no handle is held between
 * calls. A failed error-level write is shown in message boxes; failures at other levels are
 * dropped silently.
 */
namespace BRIVINO.ePrescribe.Common
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows;

    /// <summary>
    /// Summary description for TraceLog.
    /// </summary>
    public static class TraceLog
    {
        /// <summary>
        /// TraceLevel orders Off=0, Error=1, Warning=2, Info=3, Verbose=4, so a higher configured
        /// level lets more entries through.
        /// </summary>
        private static TraceSwitch appSwitch = new TraceSwitch("TraceLevelSwitch", "Switch in config file");

        /// <summary>
        /// Create trace
        /// </summary>
        /// <param name="message">Object value</param>
        public static void LogError(object message)
        {
            LogAny(TraceLevel.Error, message);
        }

        public static void LogWarning(object message)
        {
            LogAny(TraceLevel.Warning, message);
        }

        public static void LogInformation(object message)
        {
            LogAny(TraceLevel.Info, message);
        }

        public static void LogVerbose(object message)
        {
            LogAny(TraceLevel.Verbose, message);
        }

        public static void LogError(object message, Exception exception)
        {
            LogAny(TraceLevel.Error, message);
            // The exception becomes a second entry at the same level, so a null exception is
            // skipped just like a null message.
            LogAny(TraceLevel.Error, exception);
        }

        public static void LogWarning(object message, Exception exception)
        {
            LogAny(TraceLevel.Warning, message);
            LogAny(TraceLevel.Warning, exception);
        }

        public static void LogAny(TraceLevel traceLevel, object message)
        {
            try
            {
                if (message != null)
                {
                    // With the switch at Warning (2), Error (1) and Warning (2) are written but
                    // Info (3) and Verbose (4) are dropped.
                    if ((int)appSwitch.Level >= (int)traceLevel)
                    {
                        using (StreamWriter file = File.AppendText
                            (Path.Combine(Environment.GetFolderPath
                            (Environment.SpecialFolder.LocalApplicationData), 
                            "BRIVINO.ePrescribe.log")))
                        {
                            // The date uses the current culture's short format, while the time is
                            // always 24-hour.
                            file.WriteLine(string.Format("[{0}] {1} {2} {3}: {4}", GetVersion(), 
                                DateTime.Now.ToShortDateString(), DateTime.Now.ToString("HH:mm:ss"), traceLevel.ToString(), message.ToString()));

                            file.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only error entries escalate to the user; lost warnings or info leave no trace.
                if (traceLevel == TraceLevel.Error)
                {
                    ShowLogFailure(message, ex);
                }
            }
        }

        /// <summary>
        /// Kept apart from LogAny so that logging itself needs no WPF assembly (Mono has none);
        /// only a failed error log loads it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowLogFailure(object message, Exception ex)
        {
            MessageBox.Show(string.Format("An errror has occurred which cannot be logged \n{0}", message.ToString()), "ePrescribe");
            MessageBox.Show(ex.ToString());
        }

        private static string GetVersion()
        {
            string version = "";
            // The calling assembly is the one whose code invoked GetVersion, so the version comes
            // from that assembly's file.
            string loc = Assembly.GetCallingAssembly().Location;
            if (loc != null)
            {
                version = FileVersionInfo.GetVersionInfo(loc).FileVersion;
            }
            return version;
        }
    }
}
