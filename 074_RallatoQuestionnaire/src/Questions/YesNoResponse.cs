namespace Rallato.Questionnaire.Questions
{
	/// <summary>
	/// The stored answers of a yes/no question (QuestionYesNo): 0 and 1 are the answers, 2 leaves it unanswered,
	/// so that the respondent must answer a question the provider made required.
	/// </summary>
	public enum YesNoResponse : short
	{
		No = 0,
		Yes = 1,
		RequiredByProvider = 2,
	}
}
