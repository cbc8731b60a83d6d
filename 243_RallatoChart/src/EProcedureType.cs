namespace Rallato.Chart
{
	/// <summary>
	/// The kind of a treatment plan procedure that another module names in its broker message
	/// (&lt;ProcedureType&gt;); commitments, confirmations and referrals change the patient's cases.
	/// </summary>
	public enum EProcedureType
	{
		Undefined = 0,
		Commitment = 1,
		Conformation = 2,
		Referral = 3,
	}
}
