/*
 * Declares entry points that start the standard or provider/staff audit report and return an int,
 * plus one that creates a report for an inactivated provider.
 */
namespace Rallato.Office.API.AuditReport
{
    using Pelnero.Common.DataAccess;

    public interface IAuditReportLauncher
    {
        int LaunchStandardReport(IPasswordCheckService passwordCheckService);
        int LaunchProviderStaffReport(IPasswordCheckService passwordCheckService);
        void CreateInactivedUserAuditReport(string inactivedProviderId);
    }
}
