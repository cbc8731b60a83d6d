/*
 * Audit entry kinds stored as int, from AuditTypeUnknown (-1) through AuditTypeCDT5 (31).
 */
namespace Rallato.Common
{
	public enum EAuditType
	{
		// Starting the range at -1 to allow this to serve as a default value in code
		AuditTypeUnknown = -1,
		/// <summary>
		/// Zero is AuditTypeSpecial, so a field of this type left at its default value reads as
		/// Special, not Unknown.
		/// </summary>
		AuditTypeSpecial = 0,
        AuditTypeCompletedWork = 1,
        AuditTypePayment = 2,
        AuditTypeInsurancePayment = 3,
        AuditTypeAdjustment = 4,
        AuditTypeTreatmentPlan = 5,
        AuditTypePatientChange = 6,
        AuditTypeAppoinmentChange = 7,
        AuditTypeOld = 8,
        AuditTypeHistInsurancePayment = 9,
        AuditTypeHistAdjustment = 10,
        AuditTypeHistPayment = 11,
        AuditTypeHistTreatmentPlan = 12,
        AuditTypeHistCompletedWork = 13,
        AuditTypeRx = 14,
		AuditTypeInactivateProvider	= 15,
        AuditTypeInactivateStaff    = 16,
        AuditTypeActivateProvider   = 17,
        AuditTypeActivateStaff      = 18,
        AuditTypeUpdateFeeSchedule  = 19,
        AuditTypePasswordLogin      = 20,
        AuditTypeInsEmpJoin         = 21,
        AuditTypeGenByDaySheet      = 22,
        AuditTypeGenByAuditReport   = 23,
        /// <summary>
        /// Values 24 to 29 are unassigned, so the CDT entries begin at 30. A cast from one of those
        /// numbers yields an unnamed value, and Enum.IsDefined reports false for it.
        /// </summary>
        AuditTypeCDT4               = 30,
        AuditTypeCDT5               = 31
    }
}
