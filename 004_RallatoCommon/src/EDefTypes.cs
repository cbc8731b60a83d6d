/*
 * Byte-valued definition categories from 0 to 46, with some numbers skipped.
 */
namespace Rallato.Common
{
	public enum EDefTypes : byte
	{
		Undefined           = 0,
		BillingType         = 1,
		MedAlert            = 2,
		RefTypeFollowUp     = 3,
		AltProcName         = 4,
		ApptCodeType        = 5,
		Payment             = 6,
		RsStatus            = 7,
		InitReason          = 8,
		Adjustment          = 9,
	    TableName           = 10,
		Perscriptions       = 11,
		RecallStatus        = 12,
		ClaimFormat         = 13,
		GlobalError         = 14,
		/// <summary>
		/// 15 is skipped, and no member holds it.
		/// </summary>
		ProcCodeCat         = 16,
		PaintType           = 17,
		Abnormality         = 18,
		FeeNames            = 19,
		InsPercent          = 20,
		Security            = 21,
		Annotate            = 22,
		TaxDiscount         = 23,
		Diagnostics         = 24,
		ProcSpeciality      = 25,
		AttachmentCode      = 26,
        ReferralSpeciality  = 28,
		ProviderIdCodes		= 29,
		TxFinancceDesc      = 30,
		TxTemplateName      = 31,
		CNoteTemplate       = 32,
		/// <summary>
		/// 33 and 34 are skipped between CNoteTemplate and PatEdCat.
		/// </summary>
		PatEdCat            = 35,
		Questionaire        = 36,
		BillingStatmentNote = 37,
		CustomClaimNote		= 38,
		CustomProcNote		= 39,
		AuditNumDaySheet    = 40,
		AuditNumReciepts    = 41,
		AuditNumAdjustments = 42,
		AuditNumDepositSlip = 43,
		AuditNumAuditTrail  = 44,
		PrescriptionId      = 45,
		MedicalSpeciality = 46,
		/// <summary>
		/// Declared last but valued 27, which fills the gap between AttachmentCode (26) and
		/// ReferralSpeciality (28). Its value, not its place in the list, identifies it, so
		/// Enum.GetValues lists it in value order.
		/// </summary>
		ProviderSpecialty   = 27,
	}
}
