using System.ComponentModel;

namespace Rallato.LegacyReports.Data
{
    /// <summary>
    /// The categories of the audit trail report: the kinds of audit entry (admin.proclog3.audittype) that it
    /// can be limited to, with the texts the category list shows. REWAdd (an entry added when the audit
    /// is re-written) is never offered.
    /// </summary>
    public enum EAuditCategory
    {
        [Description("Completed Work")] CompletedWork = 1,
        [Description("Payments")] Payment = 2,
        [Description("Insurance Payments")] InsurancePayment = 3,
        [Description("Adjustments")] Adjustment = 4,
        [Description("Treatment Plans")] TreatmentPlan = 5,
        [Description("Patient Changes")] PatientChange = 6,
        [Description("Appointment Changes")] AppointmentChange = 7,
        [Description("Prescriptions")] Rx = 14,
        [Description("Provider/Staff Changes")] ProviderStaff = 15,
        [Description("Fee Schedule Updates")] FeeSchedule = 19,
        [Description("Logins")] PasswordLogin = 20,
        [Description("Audit Rewritten")] REWAdd = 99
    }
}
