/*
 * Extends the base audit view model with two provider/staff report options: reporting by
 * inactivated provider and including details.
 */
namespace Rallato.Office.API.AuditReport
{
    using Rallato.Common.RecurringTasks;

    public interface IProvStaffAuditReportViewModel :
        IBaseAuditReportViewModel,
        ISpecificDateOrRangeData {
            bool ReportByInactivatedProvider { get; set; }
            bool IncludeDetails { get; set; }
    }
}
