/*
 * Pairs a display title with a PostponePeriod interval, both set through the constructor and
 * writable afterwards.
 */
using Rallato.Updater;

namespace UpdateManager.Shell.ViewModel
{
    public class Period
    {
        public Period(string name, PostponePeriod interval)
        {
            Title = name;
            Interval = interval;
        }

        public PostponePeriod Interval { get; set; }

        public string Title { get; set; }
    }
}
