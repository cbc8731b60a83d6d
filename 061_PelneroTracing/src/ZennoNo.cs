/*
 * Static tracing helper over System.Diagnostics.Trace, gated by a TraceSwitch named AppSwitch that
 * is read from configuration. InitializeTracing attaches a text-file listener, and the Write
 * methods emit tab-separated lines that start with a timestamp. StartTimer and StopTimer use a
 * shared stack to time nested sections. Every output method checks the switch first, so with the
 * switch off nothing is written and no timers are pushed. Close closes every Trace listener,
 * including any added elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Pelnero.Tracing
{
    public class ZennoNo
    {
        /// <summary>
        /// TraceSwitch levels run Off, Error, Warning, Info, Verbose. TraceError, TraceWarning and
        /// TraceInfo are true when the configured level is at least that level, so Info also
        /// enables warnings and errors.
        /// </summary>
        private static TraceSwitch AppSwitch = new TraceSwitch("AppSwitch", "Switch in config file");
        private static string TraceDateTimeFormatString = "MM/dd/yyyy hh:mm:ss.ffff";
        /// <summary>
        /// Placeholder 0 is the timer name, 1 the timestamp, 2 the message and 3 the elapsed time.
        /// The line reads timestamp, Timer(name), message and elapsed time, separated by tabs.
        /// </summary>
        private static string TimerOutputFormatString = "{1}\tTimer({0})\t{2}\t{3}";
        private static string PerformanceOutputFormatString = "{0}\tPerformance\t{1}";
        private static string WarningOutputFormatString = "{0}\tWarning\t{1}";
        private static string ErrorOutputFormatString = "{0}\tError\t{1}";
        /// <summary>
        /// Shared by all callers. Timers nest last-in first-out, and StopTimer ends whichever timer
        /// started most recently, whatever its name.
        /// </summary>
        private static Stack<TracerDateTime> m_TimerStack = new Stack<TracerDateTime>();

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private ZennoNo()
        {
        }

        public static void InitializeTracing(string TraceLogFilename)
        {
            // Nothing is attached when the switch is Off. Each call adds another listener, so
            // after two calls every line goes to both files.
            if (AppSwitch.Level != TraceLevel.Off)
            {
                Trace.Listeners.Add(new TextWriterTraceListener(TraceLogFilename));
            }

            return;
        }

        public static void WritePerformanceLine(string outputInfo)
        {
            if (AppSwitch.TraceInfo)
            {
                Trace.WriteLine(string.Format(PerformanceOutputFormatString, DateTime.Now.ToString(TraceDateTimeFormatString), outputInfo));
            }

            return;
        }

        public static void WriteErrorLine(string outputInfo)
        {
            if (AppSwitch.TraceError)
            {
                Trace.WriteLine(string.Format(ErrorOutputFormatString, DateTime.Now.ToString(TraceDateTimeFormatString), outputInfo));
            }

            return;
        }

        public static void WriteWarningLine(string outputInfo)
        {
            if (AppSwitch.TraceWarning)
            {
                Trace.WriteLine(string.Format(WarningOutputFormatString, DateTime.Now.ToString(TraceDateTimeFormatString), outputInfo));
            }

            return;
        }

        public static void Close()
        {
            Trace.Close();
        }

        public static void StartTimer(string timerName)
        {
            if (AppSwitch.TraceInfo)
            {
                Trace.WriteLine(string.Format(TimerOutputFormatString, timerName, DateTime.Now.ToString(TraceDateTimeFormatString), "Starting Timer", ""));
                // A timer is pushed only when Info tracing is on, so starts and stops stay paired
                // only while the switch level is unchanged between them.
                m_TimerStack.Push(new TracerDateTime(timerName));
            }

            return;
        }

        /// <summary>
        /// Same as the one-argument overload, but logs the caller's text in place of "Starting
        /// Timer".
        /// </summary>
        public static void StartTimer(string outputInfo, string timerName)
        {
            if (AppSwitch.TraceInfo)
            {
                Trace.WriteLine(string.Format(TimerOutputFormatString, timerName, DateTime.Now.ToString(TraceDateTimeFormatString), outputInfo, ""));
                m_TimerStack.Push(new TracerDateTime(timerName));
            }

            return;
        }

        public static void StopTimer(string outputInfo)
        {
            // An empty stack makes this do nothing, so an unmatched stop writes nothing. For
            // example, StartTimer("A"), StartTimer("B"), StopTimer("x") reports B's elapsed time,
            // and a second StopTimer then reports A's.
            if (AppSwitch.TraceInfo && m_TimerStack.Count > 0)
            {
                TracerDateTime sTracerDateTime = m_TimerStack.Pop();
                // Elapsed time is measured with local DateTime.Now at start and stop, and prints
                // in TimeSpan's default hh:mm:ss.fffffff form.
                TimeSpan sTime = DateTime.Now - sTracerDateTime.TraceDateTime;
                Trace.WriteLine(string.Format(TimerOutputFormatString, sTracerDateTime.Name, DateTime.Now.ToString(TraceDateTimeFormatString), outputInfo, sTime.ToString()));
            }

            return;
        }

        /// <summary>
        /// Holds one timer's name and the local time it was created; StartTimer pushes one of these
        /// for each timer.
        /// </summary>
        public class TracerDateTime
        {
            public string Name;
            public DateTime TraceDateTime;

            public TracerDateTime(string name)
            {
                this.Name = name;
                this.TraceDateTime = DateTime.Now;
            }
        }
    }
}
