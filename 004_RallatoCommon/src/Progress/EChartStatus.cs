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
		Diagnostic = Completed
	}
}
