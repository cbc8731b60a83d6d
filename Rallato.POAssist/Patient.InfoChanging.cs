namespace Rallato.POAssist
{
    public partial class Patient : IPOAssistInfoChanging
    {
        /// <summary>Raised before the patient's information changes (another patient is opened); false when a listener cancelled.</summary>
        public event InfoChanging InfoChangingEvent;

        /// <summary>Asks the listeners before this patient's information changes; false when one of them cancels.</summary>
        public bool OnInfoChanging()
        {
            var e = new POAssistCancelEventArgs(this);
            InfoChangingEvent?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}
