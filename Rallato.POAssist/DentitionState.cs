using Rallato.Common.Mouth;

namespace Rallato.POAssist
{
    /// <summary>
    /// A dentition state as the chart's parts hold it; the same value as the mouth's
    /// EDentitionState, into which it turns either way.
    /// </summary>
    public struct DentitionState
    {
        private readonly EDentitionState _state;

        public DentitionState(EDentitionState state)
        {
            _state = state;
        }

        public static implicit operator EDentitionState(DentitionState state) { return state._state; }

        public static implicit operator DentitionState(EDentitionState state) { return new DentitionState(state); }
    }
}
