/*
 * Contract of three string-returning members, where GetQuestion's result depends on an
 * EQResponseType argument.
 */
using Rallato.Common.Questionaire;

namespace Rallato.Questionnaire.Conversions
{
	public interface IHTMLData
	{
		#region Methods (3)

		// Public Methods (3) 

		string GetHeader();
		string GetHTMLDocument();
		string GetQuestion(EQResponseType type);
		#endregion Methods
	}
}
