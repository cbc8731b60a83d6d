/*
 * Inactivation step that removes the provider from appointment book setup records. It loads every
 * ProviderApptBookSetup; the record whose RscId equals the provider id has its resource data
 * cleared except the colour, and any other record listing the provider among its aliases has that
 * alias removed. Each changed record is saved at once, and a failed save throws
 * InactivateProviderException.
 */
using System;
using System.Linq;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class RemoveProviderApptBookSetupCommand : InactivateProviderCommandBase
    {
        public RemoveProviderApptBookSetupCommand(IInactivateProviderUnitOfWork unitOfWork,
                                                  IInactivateProviderAuditLog auditLog,
                                                  IInactivateProviderLogger logger) 
            : base(unitOfWork, 
                   auditLog, 
                   logger)
        {
        }

        public override String StepName
        {
            get { return "Remove provider's appointment book setup information"; }
        }

        public override void Execute(IInactivateProviderContext context)
        {
            this.RemoveApptBookSetupInfo(context.Provider.Id);
        }

        protected virtual void RemoveApptBookSetupInfo(String providerId)
        {
            this.Logger?.LogStatus("Removing applicable Appointment Book SETUP information...");

            var setups = this.UnitOfWork.GetRepository<ProviderApptBookSetup>().LoadAll();

            // An empty table returns early, so no completion message is logged.
            if (!setups.Any())
            {
                return;
            }

            foreach (var setup in setups)
            {
                // Because of the if/else, RemoveAlias is never called on the provider's own
                // record, only on records of other resources.
                if (setup.RscId == providerId)
                {
                    setup.ClearAllRscDataExceptColor();
                    this.UpdateProviderSetupWithValidation(setup);
                }
                else if (setup.Aliases.Contains(providerId))
                {
                    setup.RemoveAlias(providerId);
                    this.UpdateProviderSetupWithValidation(setup);
                }
            }

            // Logged whenever any setups exist, even if none of them matched the provider.
            this.Logger?.LogMessage("Appointment Book SETUP information for " + providerId + " was removed.");
        }

        protected virtual void UpdateProviderSetupWithValidation(ProviderApptBookSetup providerApptBookSetup)
        {
            if (!this.UnitOfWork.GetRepository<ProviderApptBookSetup>().Update(providerApptBookSetup))
            {
                throw new InactivateProviderException(this,
                                                      new Exception("Could not update Appointment Resource record."));
            }
        }
    }
}
