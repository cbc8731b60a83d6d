namespace Rallato.POAssist.Progress.Mouth
{
    public partial class ChartMouthFilter : IPOAssistInfoChanging
    {
        private Patient _patient = new Patient();

        /// <summary>Raised before the mouth's teeth change (a chart engine saves what belongs to the old mouth).</summary>
        public event InfoChanging InfoChangingEvent;

        /// <summary>The patient whose mouth this is; a new (not valid) patient for a generic mouth.</summary>
        public Patient Patient
        {
            get { return _patient; }
            set { _patient = value ?? new Patient(); }
        }

        /// <summary>Tells the listeners that the mouth's teeth are about to change; false when one cancels.</summary>
        public bool OnInfoChanging()
        {
            var e = new POAssistCancelEventArgs(this);
            InfoChangingEvent?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}
