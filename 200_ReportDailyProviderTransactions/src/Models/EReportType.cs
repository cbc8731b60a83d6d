namespace Report.DailyProviderTransactions.Models
{
    /// <summary>
    /// The report type to display.
    /// </summary>
    public enum EReportType
    {
        /// <summary>
        /// Display the Daily Provider Transactions report.
        /// </summary>
        DailyProviderTransactions,

        /// <summary>
        /// Display the Patient Overview report.
        /// </summary>
        PatientOverview
    }
}
