/*
 * Event data for progress reporting, built either as a bar update (marquee style and percentage)
 * or as a status-text update.
 */
using System;

namespace Rallato.Updater.Core.Proxy
{
    public class UpdateProgressFormEventArgs : EventArgs
    {
        public UpdateProgressFormEventArgs(bool useMarqueeStyle, int percentDone)
        {
            ProgressUseMarqueeStyle = useMarqueeStyle;
            PercentDone = percentDone;
        }

        /// <summary>
        /// This form leaves PercentDone at 0, and the other form leaves StatusText null. Neither
        /// constructor sets IsFinished, so it stays false.
        /// </summary>
        public UpdateProgressFormEventArgs(string statusText)
        {
            StatusText = statusText;
            ProgressUseMarqueeStyle = false;
        }

        public string StatusText { get; private set; }
        public bool ProgressUseMarqueeStyle { get; private set; }
        public int PercentDone { get; private set; }
        public bool IsFinished { get; private set; }
    }
}
