namespace Rallato.Common.Progress
{
	/// <summary>
	/// CHANGED 07/02/2005 - Prog_CaseStatus of EProgressColumnType removed
	/// </summary>
	public enum EChartStatus : byte
	{
		/// <summary>
		/// Values are character codes, not positions; Undefined is the only zero, and PreAuth '_'
		/// is 95.
		/// </summary>
		Undefined = 0,
		Financial = (byte) 'Z',
		PreAuth = (byte) '_', //95
		ExistingOther = (byte) 'd',
		Existing = (byte) 'e',
		Completed = (byte) 'f',
		TreatmentPlanA = (byte) 'i',
		TreatmentPlanB = (byte) 'j',
		TreatmentPlanC = (byte) 'k',
		RejectedTxCaseStatus = (byte) 'p',
		PerioCharting = (byte) 'l',
		Condition = (byte) 'm',
		// Posted diagnostic codes (images taken) are completed work.
		Diagnostic = Completed,
		// Finance charges, payments and adjustments are proclog rows of the financial status (90).
		FinanceCharge = Financial,
		Finance = Financial,
		Alternative = Financial,

		// The names that Rallato.PORep's record classes use.
		COMPLETE = Completed,
		Procedure = Completed,
		Payment = Financial,
		TREATMENT_PLANNED = TreatmentPlanA,
		RINGFENCED_TREATMENTPLANNED = TreatmentPlanB,
		PERIO_TREATMENTPLANNED = TreatmentPlanC,
		QUOTED = (byte) 'q',
		Unbilled = (byte) 'g',
		Billed = (byte) 'h',
		ExistingByCarrier = (byte) 'c',
		TxCaseOpenNoProcs = (byte) 'n',
		TxCaseOpenWithProcs = (byte) 'o',
		Active = (byte) 'a',

        // The names that ClaimsApi (266) uses.
        // a dentition's marks of a missing tooth
        Extracted = (byte) 'x',
        Exfoliated = (byte) 'y',
        ExtractedViaTreatment = (byte) 'w'
    }
}
