/*
 * Carries a questionnaire's XML and a preview flag to report code through IQuestionnaireReport.
 * The XML is fixed at construction, while the preview flag can still be changed afterwards.
 */
using Rallato.Common.Reports;

namespace Rallato.Questionnaire
{
    internal class QuestionnaireReportData :  IQuestionnaireReport
    {
        private string _XML;
        private bool _preview;

        /// <param name="XMLString">mandatory</param>
        /// <param name="preview">mandatory</param>
        public QuestionnaireReportData(string XMLString, bool preview)
        {
            this._XML = XMLString;
            this._preview = preview;
        }

        public string GetXML
        {
            get { return this._XML; }
        }

        public bool Preview
        {
            get { return this._preview; }
            set { this._preview = value; }
        }       
        
    }
}
