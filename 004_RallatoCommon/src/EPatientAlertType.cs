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
	}
}
