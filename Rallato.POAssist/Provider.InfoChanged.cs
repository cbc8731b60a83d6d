namespace Rallato.POAssist
{
    public partial class Provider
    {
        /// <summary>Raised after another user was selected into this one or it was cleared.</summary>
        public event InfoChanged InfoChangedEvent;

        /// <summary>Selects the user of that id (clears this one when no user has it).</summary>
        public void Select(string providerId)
        {
            Select(RallatoSysCache.Users.FindById(providerId));
        }

        private void OnInfoChanged()
        {
            InfoChangedEvent?.Invoke(this, new POAEventArgs(EInfoChangedReason.profile));
        }
    }
}
