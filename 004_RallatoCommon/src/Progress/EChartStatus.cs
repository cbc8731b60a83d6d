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

		// The names that Rallato.PORep's record classes use.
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
