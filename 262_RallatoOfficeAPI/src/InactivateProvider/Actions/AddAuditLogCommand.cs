/*
 * Writes the audit log that the other provider-inactivation commands fill through their AuditLog
 * sections, sending it to the audit service in a single call. It records only what those commands
 * added before this one runs, and a failed write is raised as an InactivateProviderException that
 * names this command.
 */
using System;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class AddAuditLogCommand : InactivateProviderCommandBase
    {
        private readonly IAuditLogService _auditService;

        public AddAuditLogCommand
        (
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger,
            IAuditLogService auditService) : base(unitOfWork, auditLog, logger)
        {
            _auditService = auditService;
        }

        public override string StepName => "Add Audit Log";

        public override void Execute(IInactivateProviderContext context)
        {
            Logger?.LogStatus("Recording all completed changes for the Provider/Staff Audit Trail...");

            // A false return from WriteAuditLogEntry is the only failure signal checked here; it
            // is wrapped so the caller can tell which step failed.
            if (!_auditService.WriteAuditLogEntry(AuditLog))
            {
                throw new InactivateProviderException(this,
                    new Exception("Could not write audit report entry."));
            }
            
            Logger?.LogMessage("All completed changes were recorded for the Provider/Staff Audit Trail.");
        }
    }
}
