using System;

namespace Rallato.Common.Timer
{
    /// <summary>
    /// ITimer over System.Timers.Timer: TimerElapsed is raised on a pool thread each Interval
    /// (milliseconds, as its callers set it) while started.
    /// </summary>
    public class TestableTimer : ITimer, IDisposable
    {
        private readonly System.Timers.Timer timer = new System.Timers.Timer();

        public TestableTimer()
        {
            timer.Elapsed += (sender, args) => TimerElapsed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TimerElapsed;

        public void Start() => timer.Start();

        public void Stop() => timer.Stop();

        public bool Enabled => timer.Enabled;

        public double Interval
        {
            get => timer.Interval;
            set => timer.Interval = value;
        }

        public void Dispose() => timer.Dispose();
    }
}
