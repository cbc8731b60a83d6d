using System;

namespace Rallato.POAssist
{
    /// <summary>Why an object's information changed.</summary>
    public enum EInfoChangedReason
    {
        profile,
        newPatient,
        changePatient,
        FilterModified,
        // The Document Center manager's changes: a document's attachments or the document itself were changed,
        // attachments were added or removed, or an action (Specifics: insert, delete, update) was done.
        AttachmentChanged,
        DocumentChanged,
        AttachmentsModified,
        Action,
        // The treatment explorer bar's (068) reasons: a payment, a procedure or a procedure's status changed.
        PaymentChanged,
        ProcedureChanged,
        ProcedureStatusUpdate,
        // The 3D chart engine's (270) reasons: the teeth's dentition, the mouth's tooth models, the teeth's
        // placements or the chart's region changed.
        DentitionState,
        MouthTypes,
        MovedTeeth,
        ActiveRegionChanged,
        // The presenter's (187): its item list was emptied; a patient was deleted.
        CollectionCleared,
        patientDeleted
    }

    public partial class POAEventArgs : EventArgs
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
