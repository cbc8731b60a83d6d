namespace Rallato.POAssist.Progress.Items
{
    public partial class ProgressItems
    {
        private int _suspendCount;

        /// <summary>True between SuspendEvents and the matching ResumeEvents: a batch of changes is under way.</summary>
        public bool EventsSuspended
        {
            get { return _suspendCount > 0; }
        }

        public void SuspendEvents()
        {
            _suspendCount++;
        }

        /// <summary>Ends a batch; the last one tells the listeners of the changes made during it.</summary>
        public void ResumeEvents()
        {
            if (_suspendCount > 0)
                _suspendCount--;
            if (_suspendCount == 0)
                RaiseDeferredChange();
        }
    }
}
