namespace Rallato.Common.Reports
{
	/// <summary>
	/// Summary description for DocumentCenterIQuestionnaireReport.
	/// </summary>
	public interface IQuestionnaireReport
	{
		/// <summary>
		/// The questionnaire as XML text; Preview selects preview rather than print.
		/// </summary>
		string GetXML { get; }
		bool Preview { get; }
	}
}
