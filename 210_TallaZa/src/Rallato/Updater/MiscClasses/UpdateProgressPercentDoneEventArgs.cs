/*
 * Carries update progress: the sender, the percent done and a marquee-style flag.
 */
namespace Rallato.Updater.MiscClasses
{
    public class UpdateProgressPercentDoneEventArgs
    {
        public object Sender { get; set; }

        public bool ProgressUseMarqueeStyle { get; set; }

        public int PercentDone { get; set; }
    }
}
