using System;
namespace Rallato.Common.Timer
{
    public interface ITimer
    {
        /// <summary>
        /// Interval is measured in minutes, not the milliseconds that framework timers use, so
        /// convert before passing it on.
        /// </summary>
        event EventHandler TimerElapsed;

        /// <summary>
        /// Start to record data
        /// </summary>
        void Start();
        /// <summary>
        /// Reset the timer
        /// </summary>
        void Stop();
        /// <summary>
        /// Enable property
        /// </summary>
        bool Enabled { get; }
        /// <summary>
        /// Interval of the timer, in minute
        /// </summary>
        double Interval { get; set; }
    }
}
