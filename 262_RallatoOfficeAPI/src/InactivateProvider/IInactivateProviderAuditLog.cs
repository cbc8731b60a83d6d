/*
 * Declares what the inactivation audit log offers its writers. It has one accessor per report
 * section, a way to set the header from the inactivated and replacement provider ids, and a way to
 * add a numbered sub-section marker.
 */
namespace Rallato.Office.API.InactivateProvider
{
    using AuditProvider.Base;
    using Rallato.Common;
    using Rallato.Office.API.InactivateProvider.AuditSections;

    public interface IInactivateProviderAuditLog : IAuditLogEntry
    {
        TreatmentPlannedProceduresSection TreatmentPlannedProceduresSection { get; }
        PatientProvidersSection PatientProvidersSection { get; }
        ContinuingCarePendingSection ContinuingCarePendingSection { get; }
        ContinuingCareDefaultSection ContinuingCareDefaultSection { get; }
        AuditSortedComplexElement ContinuingCareTypesSection { get; }
        PatientTotalsSection PatientTotalsSection { get; }
        DefaultInsuranceClaimSection DefaultInsuranceClaimSection { get; }
        OffsettingAdjustmentsSection OffsettingAdjustmentsSection { get; }
        AppointmentsSection AppointmentsSection { get; }
        FutureDuePayPlansSection FutureDuePayPlansSection { get; }

        /// <summary>
        /// Returns the header element that was set.
        /// </summary>
        IAuditElement SetHeaderElement(string providerId, string replacementProviderId);

        /// <summary>
        /// Returns the marker element it created.
        /// </summary>
        IAuditElement AddSubSectionElement(
            EAuditDataSubType type);
    }
}
