namespace Rallato.Common.Reports
{
    /// <summary>
    /// Interface specification for a Standard registered report. A standard registered report is used to set settings which can be common for all uses of the report. These settings are then used to run that report.
    /// </summary>
    public interface IStandardReportTemplate : IRegisteredReportTemplate
    {
        /// <summary>
        /// Returns one settings entry shared by all uses of the report.
        /// </summary>
        bool GetReportSettings(out ReportData data);
    }
}
