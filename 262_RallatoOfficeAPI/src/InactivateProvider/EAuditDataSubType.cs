/*
 * Subtypes that label sections of audit data. Numbering starts at 1, so Footer is 1, Patient 2 and
 * OffsettingAdjustments 16, and no member has the default value 0.
 */
namespace Rallato.Office.API.InactivateProvider
{
    public enum EAuditDataSubType
    {
        Footer = 1,
        Patient,
        Totals,
        TreatmentPlan,
        Appointment,
        PendingContinuingCare,
        DefaultContinuingCare,
        ContinuingCareTypes,
        FutureDuePayPlan,
        ClaimRendering,
        ClaimBilling,
        ClaimPayTo,
        AdminContact,
        HipaaOfficer,
        PracticeContacts,
        OffsettingAdjustments
    }
}
