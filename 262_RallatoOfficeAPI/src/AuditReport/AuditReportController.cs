/*
 * Entry points that either open an audit report form or write an audit record for one inactivated
 * provider. Each static controller method has a parameterless overload that builds a default
 * AuditReportLauncher (and a PasswordCheckService where one is needed) and forwards to an overload
 * taking the interfaces, so callers can supply their own. The launcher checks the SendAuditToBatch
 * right. It then builds a form and its view model, sets the provider data source, shows the form
 * and returns the view model's ReportId. It returns 0 when the right is missing.
 */
using Pelnero.Common.DataAccess;
using Rallato.LegacyReports.Audit;
using Rallato.LegacyReports.Data;
using System;
using System.Collections.Generic;

namespace Rallato.Office.API.AuditReport
{
    public static class AuditReportController
    {
        public static int LaunchStandardReport()
        {
            return LaunchStandardReport(new AuditReportLauncher(), new PasswordCheckService());
        }

        /// <summary>
        /// The result is whatever the launcher returns; for AuditReportLauncher that is 0 when the
        /// user lacks the SendAuditToBatch right.
        /// </summary>
        public static int LaunchStandardReport(IAuditReportLauncher auditReportLauncher, IPasswordCheckService passwordCheckService)
        {
            return auditReportLauncher.LaunchStandardReport(passwordCheckService);
        }

        public static int LaunchProviderStaffReport()
        {
            return LaunchProviderStaffReport(new AuditReportLauncher(), new PasswordCheckService());
        }

        public static int LaunchProviderStaffReport(IAuditReportLauncher auditReportLauncher, IPasswordCheckService passwordCheckService)
        {
            return auditReportLauncher.LaunchProviderStaffReport(passwordCheckService);
        }

        public static void CreateInactivedUserAuditReport(string inactivedProviderId)
        {
            CreateInactivedUserAuditReport(inactivedProviderId, new AuditReportLauncher());
        }

        public static void CreateInactivedUserAuditReport(string inactivedProviderId, IAuditReportLauncher auditReportLauncher)
        {
            auditReportLauncher.CreateInactivedUserAuditReport(inactivedProviderId);
        }
    }

    public class AuditReportLauncher : IAuditReportLauncher
    {
        /// <summary>
        /// Builds an absolute-range audit record with details for a single provider and stores it
        /// without writing a file. Any exception is caught and written to the console, so the
        /// caller gets no sign of failure.
        /// </summary>
        public void CreateInactivedUserAuditReport(string inactivedProviderId)
        {
            try
            {
                var generator = new AuditUsersReportRecordGenerator();
                generator.UseAbsoluteRange = true;
                // The report date and both range ends share one server-time reading, so the range
                // starts and ends at the same value.
                generator.ReportDate = generator.ToAbsoluteDate = generator.FromAbsoluteDate = Persist.Core.Connection.GetTheServerTime();
                generator.ProviderIds = new List<string> { inactivedProviderId };
                generator.ByInactivatedProvider = true;
                generator.PrintToFile = false;
                generator.IncludeDetails = true;
                IReportsRecord reportRec;
                // The record is created on a fresh connection from the manager, not on the core
                // connection used for the time.
                generator.CreateReportRecord(out reportRec, Persist.Core.Manager.GetNewConnection());
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to generate report record : " + ex.Message);
            }
        }

        public int LaunchProviderStaffReport(IPasswordCheckService passwordCheckService)
        {
            // Without the SendAuditToBatch right no form is shown and 0 is returned in place of a
            // report id.
            if (passwordCheckService.CheckRights(Common.Security.EPermission.SendAuditToBatch))
            {
                var form = new ProvStaffAuditReportForm();
                var viewModel = new ViewModels.ProvStaffViewModel(form, new Data.AuditReportDao(), new AuditUsersReportRecordGenerator(), new Common.Forms.MessageProvider());
                // Called before View so ProviderControlProvider is already set when the form
                // receives the view model.
                viewModel.InitStandardProviderDataSource();

                form.View(viewModel);
                // Read after View returns, so it reflects whatever the view model set while the
                // form was in use.
                return viewModel.ReportId;
            }

            return 0;
        }

        /// <summary>
        /// Same flow as LaunchProviderStaffReport, but with the standard form,
        /// StdAuditReportViewModel and an AuditReportRecordGenerator.
        /// </summary>
        public int LaunchStandardReport(IPasswordCheckService passwordCheckService)
        {
            if (passwordCheckService.CheckRights(Common.Security.EPermission.SendAuditToBatch))
            {
                var form = new StandardAuditReportForm();
                var viewModel = new StdAuditReportViewModel(form, new Data.AuditReportDao(), new AuditReportRecordGenerator(), new Common.Forms.MessageProvider());
                viewModel.InitStandardProviderDataSource();

                form.View(viewModel);
                return viewModel.ReportId;
            }

            return 0;
        }
    }
}
