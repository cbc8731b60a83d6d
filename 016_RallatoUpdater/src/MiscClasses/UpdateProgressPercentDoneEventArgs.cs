namespace Rallato.Updater.MiscClasses
{
    /// <summary>
    /// Reports update progress. PercentDone is ignored when the marquee style is used.
    /// </summary>
    public class UpdateProgressPercentDoneEventArgs
    {
        public object Sender { get; set; }

        /// <summary>
        /// Should a marquee style progress bar be used? SFI-2494
        /// </summary>
        public bool ProgressUseMarqueeStyle { get; set; }

        public int PercentDone { get; set; }
    }
}
