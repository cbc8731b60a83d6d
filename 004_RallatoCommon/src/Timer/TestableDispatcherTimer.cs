using System;
using System.Windows.Threading;

namespace Rallato.Common.Timer
{
    /// <summary>
    /// ITimer over WPF's DispatcherTimer: TimerElapsed is raised on the thread that created the timer
    /// (the window's) each Interval (milliseconds, as its callers set it) while started.
    /// </summary>
    public class TestableDispatcherTimer : ITimer
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public TestableDispatcherTimer()
        {
            timer.Tick += (sender, args) => TimerElapsed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TimerElapsed;

        public void Start() => timer.Start();

        public void Stop() => timer.Stop();

        public bool Enabled => timer.IsEnabled;

        public double Interval
        {
            get => timer.Interval.TotalMilliseconds;
            set => timer.Interval = TimeSpan.FromMilliseconds(value);
        }
    }
}
