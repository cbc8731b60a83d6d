using System;

namespace Rallato.Common
{
	/// <summary>
	/// Each member is a single bit, so areas combine with | and are tested with HasFlag or &amp;,
	/// e.g. AutoDial | CreatAppt == 0x9.
	/// </summary>
	[Flags]
	public enum EPatientAlertDisplayAreas : long										// C# flags are not Unsigned
	{
		AutoDial            = (long)0x00000001,
		ContinuingCare      = (long)0x00000002,
		CreateInsClaim      = (long)0x00000004,
		CreatAppt           = (long)0x00000008,
		DocumentCenter      = (long)0x00000010,
		EditAppt            = (long)0x00000020,
		EditInsClaim        = (long)0x00000040,
		EnterPayment        = (long)0x00000080,
		LabCase             = (long)0x00000100,
		FamilyFile          = (long)0x00000200,
		LedgerModule        = (long)0x00000400,
		OfficeJournal       = (long)0x00000800,
		PatientChart        = (long)0x00001000,
		PayAgreement        = (long)0x00002000,
		Rx                  = (long)0x00004000,
		PresenterPlanner    = (long)0x00008000,
		QuickLabels         = (long)0x00010000,
		SendMessage         = (long)0x00020000,
		PaTreamentPlan      = (long)0x00040000,
		BridaTo               = (long)0x00080000,
		PerioLetters        = (long)0x00100000,
		SendReferrals       = (long)0x00200000,
		MoveAppt            = (long)0x00400000,
		GuarantorNotes      = (long)0x00800000,
		PatientPicture      = (long)0x01000000,
		RefToAddRef         = (long)0x02000000,
		AddFamMember        = (long)0x04000000,
		PrintWalkout        = (long)0x08000000,
		PrintStatement      = (long)0x10000000,
		PrintLedger         = (long)0x20000000,
		FastCheckout        = (long)0x40000000,
		/// <summary>
		/// Bit 31 as a long is 2147483648 and stays positive; as an int it would be negative. This
		/// is why the enum is long-backed.
		/// </summary>
		Image               = (long)0x80000000,
	    /// <summary>
	    /// Bits 32 and above exist only because the enum is 64-bit. The next free bit is
	    /// 0x4000000000.
	    /// </summary>
	    Perio               = (long)0x0100000000,
	    Questionnaire       = (long)0x0200000000,
	    HealthHistory       = (long)0x0400000000,
	    // The areas that 214's new patient alerts show in, besides the chart and Document Center
	    ModifyEligibility   = (long)0x0800000000,
	    CheckIn             = (long)0x1000000000,
	    EReferral           = (long)0x2000000000
	}
}
