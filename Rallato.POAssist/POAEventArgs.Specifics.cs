namespace Rallato.POAssist
{
    /// <summary>What an Action change did to the objects it names.</summary>
    public enum EPOAEventSpecifics
    {
        Insert,
        Update,
        Delete,
        // The 3D chart engine's (270): one step of dentition for the teeth named, teeth moved or rotated.
        DentitionUpArrow,
        MovedTeeth,
        // The chart's (243) plug-in notifications: another object put in place of the instance, and
        // a procedure's experimental or cancelled state or a plan's coverage changed.
        ChangeToInstance,
        ProcExperimentalStatusModified,
        ProcCanceledStatusModified,
        InsurancePlanCoverageStatusChanged
    }

    public partial class POAEventArgs
    {
        /// <summary>The objects are set afterwards (ModifiedObjects), as the presenter's item list does.</summary>
        public POAEventArgs(EInfoChangedReason reason, EPOAEventSpecifics specifics) : this(reason, specifics, null)
        {
        }

        public POAEventArgs(EInfoChangedReason reason, EPOAEventSpecifics specifics, object[] modifiedObjects) : this(reason)
        {
            Specifics = specifics;
            ModifiedObjects = modifiedObjects;
        }

        /// <summary>For an Action change: whether the objects were inserted, updated or deleted.</summary>
        public EPOAEventSpecifics Specifics { get; private set; }

        /// <summary>For an Action change: the objects it touched (may be null).</summary>
        public object[] ModifiedObjects { get; set; }
    }
}
