namespace Rallato.Common.Misc
{
	/// <summary>
	/// Outcome of a recurring task run as logged; None means nothing is logged.
	/// </summary>
	public enum ELogStatus
	{
		None = 0,
		NotStarted,
		Success,
		Success_With_Warnings,
		Completed,
		Warning,
		Fail,
		Fail_WithErrorMessages,
		Failure,
		Error,
		CriticalError,
		PasswordReset,
		PasswordResetFailure
	}
}
