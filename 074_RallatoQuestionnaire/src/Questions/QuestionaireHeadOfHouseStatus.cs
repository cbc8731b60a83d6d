/*
 * Five short-backed members, implicitly numbered 0 to 4, so Undefined is the default.
 */
namespace Rallato.Questionnaire.Questions
{
	public enum QuestionaireHeadOfHouseStatus : short
    {
		Undefined,
		Spouse,
		ResponsiblePerson,
		Both,
		Neither
    }
}
