namespace Rallato.Common.Questionaire
{
	/// <summary>
	/// Type of respondent
	/// </summary>
	public enum EQFormRespondentTypes : byte
	{
		/// <summary>
		/// Numbering starts at 1, so a zero byte matches no respondent type.
		/// </summary>
		Patient = 1, 
		Provider_Staff, //Provider or staff - this is intentionally one value only
	}
}
