using System;

namespace Rallato.POAssist
{
    /// <summary>Why an object's information changed.</summary>
    public enum EInfoChangedReason
    {
        profile,
        newPatient,
        changePatient,
        FilterModified
    }

    public class POAEventArgs : EventArgs
    {
        public POAEventArgs(EInfoChangedReason reason)
        {
            Reason = reason;
        }

        public EInfoChangedReason Reason { get; private set; }
    }

    /// <summary>Raised by a POAssist object (the sender) when its information changed.</summary>
    public delegate void InfoChanged(object changedObject, POAEventArgs e);
}
