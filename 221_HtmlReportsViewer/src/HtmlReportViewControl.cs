using System;
using Rallato.Common.ReportViewControl;
using HtmlReportsViewer.Secure;
using HtmlReportsViewer.ReportProcessors;

namespace HtmlReportsViewer
{
    /// <summary>
    /// HTML version of report preview.
    /// </summary>
	public class HtmlReportViewControl : IPreviewableDoc, IDisposable
    {
        /// <summary>
        /// Only this wrapper creates the inner control, and Dispose clears it to null, so members
        /// other than Dispose must not be called after disposal.
        /// </summary>
        private HtmlViewControl m_htmlViewControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlReportViewControl"/> class.
        /// </summary>
        /// <param name="htmlReportProcessor">The HTML report processor.</param>
        public HtmlReportViewControl(IHtmlReportProcessor htmlReportProcessor)
        {
            m_htmlViewControl = new HtmlViewControl(htmlReportProcessor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlReportViewControl"/> class.
        /// </summary>
        /// <param name="htmlReportProcessor">The HTML report processor.</param>
        /// <param name="useSecureViewer">
        /// If set to <c>true</c> <see cref="Secure.HtmlViewControl"/> will be used.
        /// </param>
        public HtmlReportViewControl(IHtmlReportProcessor htmlReportProcessor, bool useSecureViewer)
        {
            if (useSecureViewer)
            {
                // The secure variant is a subclass of HtmlViewControl, so either one fits this
                // field. The second argument's meaning is defined in that class.
                m_htmlViewControl = new Secure.HtmlViewControl(htmlReportProcessor, false);
            }
            else
            {
                m_htmlViewControl = new HtmlViewControl(htmlReportProcessor);
            }
        }

        /// <summary>
        /// Returns <c>true</c>, if the report contains no data.
        /// </summary>
        public bool NoDataInReport
        {
            get { return m_htmlViewControl.NoDataInReport; }
        }

        /// <summary>
        /// Gets or sets the report view control (IRptViewControl).
        /// </summary>
        public IRptViewControl PreviewControl
        {
            get { return m_htmlViewControl; }
            // The setter ignores its value. The preview control is fixed at construction.
            set { }
        }

        /// <summary>
        /// This forwards to AddData, which builds every page bitmap synchronously. Report errors
        /// become a StateAlert event rather than an exception.
        /// </summary>
        public void AddReportData(string xmlText)
        {
            m_htmlViewControl.AddData(xmlText);
        }

        /// <summary>
        /// The inner ProcessReport is empty, so all the work happens in AddReportData.
        /// </summary>
        public void ProcessReport()
        {
            m_htmlViewControl.ProcessReport();
        }

        /// <summary>
        /// Deletes any temporary files that might have been created during this preview.
        /// </summary>
        public void Dispose()
        {
            if (m_htmlViewControl != null) 
            {
                m_htmlViewControl.Dispose();
            }

            // Clearing the field makes a second Dispose call a no-op.
            m_htmlViewControl = null;
        }
    }
}
