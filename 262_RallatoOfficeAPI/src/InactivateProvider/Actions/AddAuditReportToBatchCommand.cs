/*
 * Inactivation step that asks the audit report controller to build an audit report for the
 * provider being inactivated, logging a status line before the call and a done message after it.
 * The base class validates the context before Execute runs, and the report name and description
 * are exposed through overridable properties.
 */
using System;
using Rallato.Office.API.AuditReport;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Shared.Legacy;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class AddAuditReportToBatchCommand : InactivateProviderCommandBase
    {
        private const String ReportNameText = "Prov Staff Audit";
        private const String ReportDescriptionText = "Provider/Staff Audit Trail Report";
        private const String ActionStatusText = "Sending a \"Provider/Staff Audit Trail Report\" to the Batch Processor...";
        private const String ActionDoneText = "A \"Provider/Staff Audit Trail Report\" was sent to the Batch Processor.";

        public AddAuditReportToBatchCommand(IInactivateProviderUnitOfWork unitOfWork,
                                            IInactivateProviderAuditLog auditLog, 
                                            IInactivateProviderLogger logger) 
            : base(unitOfWork, 
                   auditLog, 
                   logger)
        {
        }

        public override String StepName
        {
            get { return "Add Audit Report To Batch"; }
        }

        protected virtual String ReportName
        {
            get { return AddAuditReportToBatchCommand.ReportNameText; }
        }

        protected virtual String ReportDescription
        {
            get { return AddAuditReportToBatchCommand.ReportDescriptionText; }
        }

        public override void Execute(IInactivateProviderContext context)
        {
            // The provider's Id is passed as the operator id to the report controller; nothing
            // else from the context is used.
            String operatorId = context.Provider.Id;
            // Logger may be null, so both log calls use the null-conditional operator and are
            // skipped when it is.
            this.Logger?.LogStatus(ActionStatusText);
            AuditReportController.CreateInactivedUserAuditReport(operatorId);
            this.Logger?.LogMessage(ActionDoneText);
        }

        /// <summary>
        /// Reads the logged-in user's id from Password and falls back to a string of four spaces
        /// when it is null or empty, so callers get a non-empty value.
        /// </summary>
        protected virtual String GetLoggedInUserId()
        {
            String userId = Password.GetLoggedUserId();
            if (String.IsNullOrEmpty(userId))
            {
                userId = new String(' ', 4);
            }

            return userId;
        }
    }
}
