/*
 * Inactivation step that loads the provider's goals for future months from the unit of work and
 * deletes them one at a time, throwing InactivateProviderException on the first delete that
 * returns false.
 */
using System;
using System.Linq;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class RemoveFutureGoalsCommand : InactivateProviderCommandBase
    {
        public RemoveFutureGoalsCommand(IInactivateProviderUnitOfWork unitOfWork,
                                        IInactivateProviderAuditLog auditLog,
                                        IInactivateProviderLogger logger) 
            : base(unitOfWork,
                   auditLog,
                   logger)
        {
        }

        public override String StepName
        {
            get { return "Remove provider's goals for future months"; }
        }

        public override void Execute(IInactivateProviderContext context)
        {
            this.RemoveGoalsForFutureMonths(context.Provider.Id);
        }

        protected virtual void RemoveGoalsForFutureMonths(String providerId)
        {
            this.Logger?.LogStatus("Removing all applicable GOALS for future months...");
            var goals = this.UnitOfWork.Goals.LoadForFutureMonths(providerId);

            // With no goals nothing is deleted and no completion message is logged; only the
            // status line appears.
            if (goals.Any())
            {
                foreach (var goal in goals)
                {
                    // Goals deleted before a failure are not restored by this method.
                    if (!this.UnitOfWork.Goals.Delete(goal))
                    {
                        throw new InactivateProviderException(this,
                                                              new Exception("Failed to delete future goal."));
                    }
                }

                this.Logger?.LogMessage("All GOALS for future months for " + providerId + " were removed.");
            }
        }
    }
}
