namespace Rallato.POAssist
{
    public partial class Provider
    {
        /// <summary>Raised after another user was selected into this one or it was cleared.</summary>
        public event InfoChanged InfoChangedEvent;

        /// <summary>Selects the user of that id (clears this one when no user has it).</summary>
        public void Select(string providerId)
        {
            Provider other = RallatoSysCache.Users.FindById(providerId);
            if (other != null)
                Select(other);
            else
                Clear(true);
        }

        private void OnInfoChanged()
        {
            InfoChangedEvent?.Invoke(this, new POAEventArgs(EInfoChangedReason.profile));
        }
    }

    public partial class Patient
    {
        /// <summary>Drops the health history read before (the medical alerts), so that it is read again; notify tells the listeners.</summary>
        public void RefreshHealthHistoryForPatient(bool notify)
        {
            _medicalAlertStrings = null;
            _medAlertNote = null;
            if (notify)
                OnInfoChanged(EInfoChangedReason.profile);
        }
    }
}
