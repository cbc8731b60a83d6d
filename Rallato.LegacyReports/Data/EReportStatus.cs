namespace Rallato.LegacyReports.Data
{
    /// <summary>
    /// A batch report's state (admin.reports.rptstatus): 0 unprinted, 1 printed, 2 completed; the
    /// claim reports go on with 3 displayed, 4 sent, 5 unsent and so on.
    /// </summary>
    public enum EReportStatus : short
    {
        ReportCompleted = 2
    }
}
