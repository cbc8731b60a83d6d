using System;
using System.Diagnostics;

namespace Brivino.Logging
{
    /// <summary>
    /// Times a block: <c>using (new InstrumentationLogger("name")) { ... }</c> logs the block's name and
    /// its elapsed milliseconds at Debug level when the block ends.
    /// </summary>
    public sealed class InstrumentationLogger : IDisposable
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(InstrumentationLogger));
        private readonly string _name;
        private readonly Stopwatch _watch = Stopwatch.StartNew();

        public InstrumentationLogger(string name)
        {
            _name = name;
        }

        public void Dispose()
        {
            _watch.Stop();
            log.Debug(string.Format("{0} took {1} ms", _name, _watch.ElapsedMilliseconds));
        }
    }
}
