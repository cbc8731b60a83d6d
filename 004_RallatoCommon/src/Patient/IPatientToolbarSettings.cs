/*
 * Read-only view of which patient toolbar items have content, plus the icon status as a long and
 * the kind of patient alert.
 */
namespace Rallato.Common.Patient
{
    public interface IPatientToolbarSettings
    {
        bool HasQuestionnaire { get; }
        bool HasRx { get; }
        bool HasDocumentCenterAttachments { get; }
        bool HasHealthHistoryItems { get; }
        bool HasPatientAlert { get; }
        bool HasPatientPicture { get; }
        bool HasPerio { get; }
        bool HasTreatmentPlan { get; }
        bool HasReferral { get; }
        long GetPatientIconsStatus { get; }
        EPatientAlert PatientAlert { get; }

    }
}
