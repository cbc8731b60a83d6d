using System.Collections;
using System.Collections.Generic;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The lines that a job logs for a log box to show afterwards (262's CDT update log).
    /// </summary>
    public class LogBoxSource : IEnumerable<string>
    {
        private readonly List<string> _lines = new List<string>();

        public void Add(string line)
        {
            _lines.Add(line ?? string.Empty);
        }

        /// <summary>The number of lines logged.</summary>
        public int Count()
        {
            return _lines.Count;
        }

        /// <summary>A logger whose every message becomes one line of this source.</summary>
        public ISimpleLogger AsLogger()
        {
            return new Logger(this);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _lines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class Logger : ISimpleLogger
        {
            private readonly LogBoxSource _source;

            public Logger(LogBoxSource source)
            {
                _source = source;
            }

            public void LogMessage(string message)
            {
                _source.Add(message);
            }
        }
    }
}
