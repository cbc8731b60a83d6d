namespace Report.Common.Helpers
{
    /// <summary>
    /// Home of the report data's XML serialization helpers (the reports' using directives name this namespace;
    /// the report data itself is serialized by <see cref="Report.Common.ReportBase.BaseHTMLReportMain{T}"/>).
    /// </summary>
    public static class ReportDataXmlSerializationHelper
    {
    }
}
