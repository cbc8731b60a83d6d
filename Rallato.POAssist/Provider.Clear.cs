namespace Rallato.POAssist
{
    public partial class Provider
    {
        /// <summary>
        /// Makes this an invalid provider (no provider selected: a null id and no names); notify tells
        /// the listeners (InfoChangedEvent).
        /// </summary>
        public void Clear(bool notify)
        {
            ProviderId = null;
            IsValid = false;
            _firstName = string.Empty;
            _middleInitial = string.Empty;
            _lastName = string.Empty;
            if (notify)
                OnInfoChanged();
        }
    }
}
