/*
 * Test processor that ignores its XML input and returns pagesCount copies of one fixed HTML path
 * in the folder that RegFuncs reports. It also reports a fixed XML file path in that same folder.
 */
using System.Collections.Generic;
using System.IO;
using Rallato.Shared.Nondb;

namespace HtmlReportsViewer.ReportProcessors
{
    public class FakeHtmlReportProcessor : IHtmlReportProcessor
    {
        private const string FakeHtmlPageName = "FakeHtmlPage.html";
        private const string FakeXMLName = "FakeXMLName.xml";
        private readonly int pagesCount;

        public FakeHtmlReportProcessor(int pagesCount = 1)
        {
            this.pagesCount = pagesCount;
        }

        public List<string> PrepareReportPages(string xmlData)
        {
            string filePath = Path.Combine(RegFuncs.GetPelneroExePath(), FakeHtmlPageName);

            var result = new List<string>();
            // A pagesCount of zero or less yields an empty list, which leads AddData to set
            // NoDataInReport.
            for (int i = 0; i < pagesCount; i++)
            {
                result.Add(filePath);
            }

            return result;
        }

        public string XMLDataFile
        {
            get { return Path.Combine(RegFuncs.GetPelneroExePath(), FakeXMLName); }
        }
    }
}
