using System;
using Rallato.Common.Mouth;

namespace Rallato.POAssist.Progress
{
    public partial class PatientProgress : IPOAssistInfoChanging
    {
        /// <summary>Told before the progress changes (its items tell their own changes).</summary>
        public event InfoChanging InfoChangingEvent;
    }

    /// <summary>What a dentition change asks of a tooth position.</summary>
    public enum EDentitionChangeRequest
    {
        /// <summary>Takes the tooth's prefix off (the primary tooth becomes the permanent one).</summary>
        RemoveToothPrefix = 0,
    }

    public partial class Dentition
    {
        public event InfoChanged InfoChangedEvent;

        /// <summary>
        /// Changes the dentition the position holds. No dentition changes are kept in this library
        /// (every position holds its permanent tooth), so only a change that leaves the position
        /// permanent succeeds; the listeners are told of it.
        /// </summary>
        public bool SetDentition(EToothPosition position, EDentitionChangeRequest request)
        {
            if (request != EDentitionChangeRequest.RemoveToothPrefix)
                return false;
            InfoChangedEvent?.Invoke(this, new POAEventArgs(EInfoChangedReason.DentitionState, EPOAEventSpecifics.Update,
                new object[] { new ToothChangeInfo(position, GetDentitionState(position)) }));
            return true;
        }

        /// <summary>The dentition that the position holds today.</summary>
        public EDentitionState GetDentitionState(EToothPosition position)
        {
            return GetDentitionState(position, DateTime.Now);
        }

        /// <summary>True when a position holds a primary tooth.</summary>
        public bool HasPrimaryTeeth()
        {
            for (int position = 1; position <= 32; position++)
                if (GetDentitionState((EToothPosition)position) != EDentitionState.Permanent)
                    return true;
            return false;
        }
    }
}
