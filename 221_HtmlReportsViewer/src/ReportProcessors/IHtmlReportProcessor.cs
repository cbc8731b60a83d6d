using System.Collections.Generic;

namespace HtmlReportsViewer.ReportProcessors
{
    public interface IHtmlReportProcessor
    {
        /// <summary>
        /// Data file name the processor was created with.
        /// </summary>
        string XMLDataFile { get; }

        List<string> PrepareReportPages(string xmlData);
    }
}
