/*
 * Kinds of entity a broker message concerns, from Unknown (0) through RecallPending (9), as int
 * values.
 */
namespace Rallato.Common.Broker
{
    public enum EEntityType : int
    {
        Unknown = 0,
        Patient = 1,
        Appointment = 2,
        ClinicalNote = 3,
        ProgressItem = 4,
        TreatmentPlan = 5,
        DentitionInfo = 6,
        Operatory = 7,
        Provider = 8,
        RecallPending = 9
    }
}
