/*
 * Inactivation step that marks the context's provider as inactive, clears its ExternalId and saves
 * it through the unit of work's staff repository, logging before and after. An already inactive
 * provider or a failed update throws InactivateProviderException with the extra true argument.
 */
using System;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class InactivateProviderCommand : InactivateProviderCommandBase
    {
        public InactivateProviderCommand(IInactivateProviderUnitOfWork unitOfWork,
                                         IInactivateProviderAuditLog auditLog, 
                                         IInactivateProviderLogger logger) 
            : base(unitOfWork, auditLog, logger)
        {
        }

        public override String StepName
        {
            get { return "Inactivate Provider"; }
        }

        public override void Execute(IInactivateProviderContext context)
        {
            this.UpdateProviderInactiveStatus(context.Provider);
        }

        /// <summary>
        /// Public, so it can be called directly with a Staff record without the base class context
        /// checks; it therefore checks for null itself.
        /// </summary>
        public void UpdateProviderInactiveStatus(Staff provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            // A provider that is already inactive fails instead of passing silently, so the step
            // cannot run twice on the same record.
            if (provider.IsInactive)
            {
                throw new InactivateProviderException(this,
                                                      new InvalidOperationException(
                                                          "The provider already has inactivate status."),
                                                      true);
            }

            this.Logger?.LogStatus("Changing " + provider.Id + " status to Inactive...");
            // Both fields change on the in-memory object before Update; if Update returns false
            // the object keeps the changed values.
            provider.IsInactive = true;
            provider.ExternalId = String.Empty;

            if (!this.UnitOfWork.Staff.Update(provider))
            {
                throw new InactivateProviderException(this,
                                                      new Exception(
                                                          "Failed to update provider record."),
                                                      true);
            }

            this.Logger?.LogMessage(provider.Id + " status was changed to Inactive.");
        }
    }
}
