using System;

namespace Rallato.Common.ReportViewControl
{
    /// <summary>
    /// In synch with the PreviewToolStrip.cs class.
    /// IPreviewableDoc sets the external report view control reference and guarantees that the report document 
    /// can be converted to a report view source
    /// </summary>
    public interface IPreviewableDoc : IDisposable
    {
        /// <summary>
        /// The viewer control must be set before ProcessReport can display anything; the data added
        /// is XML text.
        /// </summary>
        IRptViewControl PreviewControl { get; set; }
        void AddReportData(string xmlText);
        void ProcessReport();
    }
}
