namespace Rallato.LegacyReports.Data
{
    /// <summary>
    /// How a batch report's body is kept (admin.reports.rpttype): a non-RTF report is plain text.
    /// </summary>
    public enum EReportType : short
    {
        ReportNonRTF = 1
    }
}
