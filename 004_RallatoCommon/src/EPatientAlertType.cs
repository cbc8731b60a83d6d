namespace Rallato.Common
{
	/// <summary>
	/// No zero member, so default(EPatientAlertType) matches no named value.
	/// </summary>
	public enum EPatientAlertType : short
	{
		Patient             = 1,
		CompleteFamily      = 2,
		PartialFamily       = 3,
		// A guarantor's financial alerts, which the Daily Huddle (058) lists as past-due warnings and to-dos.
		FinancialWarning    = 4,
		FinancialTodo       = 5,
	}
}
