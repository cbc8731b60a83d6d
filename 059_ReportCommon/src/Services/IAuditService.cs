/*
 * Logs a generated report with one content line and returns an integer.
 */
namespace Report.Common.Services
{
    public interface IAuditService
    {
        int LogReportGenerated(AuditReportDefinition definition, string contentLine);
    }
}
