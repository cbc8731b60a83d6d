/*
 * Reassigns continuing-care (recall) records from the inactivated provider to the replacement.
 * Both the recall types and the pending recalls tied to the provider are loaded first. Pending
 * recalls are then processed, followed by recall types. Each group adds its audit lines and then
 * runs one bulk repository update that sets provid to the replacement ID for rows matching the old
 * provider. A failed bulk update throws. A success message is logged only when either group had
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplaceContinuingCareProvidersCommand : InactivateProviderCommandBase
    {
        public ReplaceContinuingCareProvidersCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger): base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName => "Replace Continuing Care Providers";

        public override void Execute(IInactivateProviderContext context)
        {
            ReplaceContinuingCareProviders(context.Provider, context.ReplacementProvider);
        }

        protected virtual void ReplaceContinuingCareProviders(Provider provider, Provider replacementProvider)
        {
           Logger.LogStatus("Changing the provider assigned as the \"Specific Provider\" for applicable CONTINUING CARE...");

            // Both sets are loaded before any update runs, so they reflect the records as they
            // were before reassignment.
            var recallTypes =
                UnitOfWork.GetRepository<RecallType>().Load("ProviderIdFilter", provider.Id);
            var recallPendings =
                UnitOfWork.GetRepository<RecallPending>().Load("ProviderIdFilter", provider.Id);

            // Pending recalls are reassigned before recall types; a failure in the first group
            // stops the step before the second group is touched.
            if (!ProcessRecallPendings(provider.Id, replacementProvider.Id, recallPendings))
                throw new InactivateProviderException(this,
                    new Exception("Could not update Recall Pending records."));

            if (!ProcessRecallTypes(provider.Id, replacementProvider.Id, recallTypes))
                throw new InactivateProviderException(this, new Exception("Could not update Recall Type records."));

            if (recallTypes.Any() || recallPendings.Any())
                Logger.LogMessage("The \"Specific Provider\" for applicable CONTINUING CARE changed to " +
                                  replacementProvider.Id + ".");
        }

        protected virtual bool ProcessRecallPendings(string providerId, string replacementProviderId,
            IEnumerable<RecallPending> recallPendings)
        {
            // An empty set counts as success and skips the repository update entirely.
            if (!recallPendings.Any())
            {
                return true;
            }

            foreach (var recallPending in recallPendings)
            {
                AuditLog.ContinuingCarePendingSection.AddDetailsLine(recallPending.Patient.ToString(),
                    recallPending.DueDate,
                    recallPending.Type?.Name);
            }

            // The first value fills the "provid=?" assignment and the second is the
            // ProviderIdFilter argument. This single call reassigns every matching row, not just
            // the ones enumerated above.
            return UnitOfWork.GetRepository<RecallPending>()
                .Update("provid=?", "ProviderIdFilter", replacementProviderId, providerId);
        }

        protected virtual bool ProcessRecallTypes(string providerId, string replacementProviderId,
            IEnumerable<RecallType> recallTypes)
        {
            if (!recallTypes.Any())
                return true;
            
            // Recall types tied to a real patient (a non-null Patient with a nonzero Id) go to the
            // default section with the patient's name.
            foreach (var tile in recallTypes.Where(t => t.Patient != null && t.Patient.Id != 0))
            {
                AuditLog.ContinuingCareDefaultSection.AddDetailsLine(tile.Patient.ToString(), tile.Name);
            }

            // This filter is the exact complement of the one above, so each recall type produces
            // exactly one audit entry. Those with no patient, or a patient whose Id is 0, are
            // listed by name only in the types section.
            foreach (var tile in recallTypes.Where(t => t.Patient == null || t.Patient?.Id == 0))
            {
                AuditLog.ContinuingCareTypesSection.AddElement("{0} \n", tile.Name);
            }

            return UnitOfWork.GetRepository<RecallType>()
                .Update("provid=?", "ProviderIdFilter", replacementProviderId, providerId);
        }
    }
}
