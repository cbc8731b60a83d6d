/*
 * Moves patients' primary and secondary provider assignments from the inactivated provider to the
 * replacement. It then transfers the deleted-patients count from the inactivated provider's totals
 * to the replacement's totals. Execute runs the patient pass first and the totals transfer second.
 * Every step that fails throws an InactivateProviderException.
 */
using System;
using System.Linq;
using Rallato.Common.Repository;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplacePatientProvidersCommand : InactivateProviderCommandBase
    {
        public ReplacePatientProvidersCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger): base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName => "Replace Patient's Prov1/Prov2";

        public override void Execute(IInactivateProviderContext context)
        {
            // The patient pass runs before the totals transfer, so a throw during the patient pass
            // leaves the totals untouched.
            ReplaceProviders(context.Provider, context.ReplacementProvider);
            UpdateTotals(context.Provider, context.ReplacementProvider);
        }

        public virtual void ReplaceProviders(Provider provider, Provider replacementProvider)
        {
            Logger?.LogStatus("Changing Prov1/Prov2 for each applicable patient...");

            var patientsWithProvider = UnitOfWork.Patients.LoadAllByProviderId(provider.Id);
            var isNeedAuditLog = patientsWithProvider.Any();

            var replacePrimary = false;
            var replaceSecondary = false;

            foreach (var patient in patientsWithProvider)
            {
                // The flags are reset for each patient, so each audit line shows only that
                // patient's changes.
                replacePrimary = false;
                replaceSecondary = false;

                if (patient.PrimaryProviderId == provider.Id)
                {
                    // The check happens only when the primary slot would change, so a
                    // secondary-only replacement can still take over patients' secondary slot.
                    // Patients handled earlier in the loop have already been saved when this
                    // throws.
                    if (replacementProvider.IsSecondary)
                    {
                        throw new InactivateProviderException(this,
                            new InvalidOperationException("Cannot set Secondary Provider as Patient's Primary Provider."));
                    }

                    patient.PrimaryProviderId = replacementProvider.Id;
                    replacePrimary = true;
                }
                if (patient.SecondaryProviderId == provider.Id)
                {
                    patient.SecondaryProviderId = replacementProvider.Id;
                    replaceSecondary = true;
                }

                // Every loaded patient is saved and audited, including one whose two provider IDs
                // both differ from the inactivated provider's.
                if (!UnitOfWork.Patients.Update(patient))
                {
                    throw new InactivateProviderException(this, new Exception("Could not update patient."));
                }

                AuditLog.PatientProvidersSection.AddDetailsLine(replacePrimary, replaceSecondary, patient);
            }

            if (isNeedAuditLog)
                Logger?.LogMessage("The Prov1/Prov2 for each applicable PATIENT was changed to " +
                                    replacementProvider.Id + ".");
        }

        private void UpdateTotals(Provider contextProvider, Provider replacementProvider)
        {
            // This snapshot of the replacement's totals, taken before the reload, is the "before"
            // value for the audit; it must already be loaded on the provider.
            var oldTotals = replacementProvider.CurrentTotals;

            if (oldTotals == null)
            {
                throw new InactivateProviderException(this,
                        new Exception($"No initial totals data for {replacementProvider.Id} provider is loaded."));
            }

            // Both totals records are reloaded from the repository so the transfer works on stored
            // values rather than the copies held on the providers.
            contextProvider.CurrentTotals = UnitOfWork.GetRepository<CurrentTotals>()
                .LoadByID(contextProvider.Id) ??
                throw new InactivateProviderException(this, new Exception($"Error on loading Totals for {contextProvider.Id}"));

            replacementProvider.CurrentTotals = UnitOfWork.GetRepository<CurrentTotals>()
                    .LoadByID(replacementProvider.Id) ??
                throw new InactivateProviderException(this, new Exception($"Error on loading Totals for {replacementProvider.Id}"));

            // The count moves rather than adds: if the replacement has 4 and the inactivated
            // provider has 3, they end at 7 and 0.
            replacementProvider.CurrentTotals.DeletedPatientsCount += contextProvider.CurrentTotals.DeletedPatientsCount;
            contextProvider.CurrentTotals.DeletedPatientsCount = 0;

            // The replacement's record is saved first. Because || short-circuits, a failure there
            // means the inactivated provider's record is not saved at all.
            if (!UnitOfWork.GetRepository<CurrentTotals>().Update(replacementProvider.CurrentTotals) ||
                !UnitOfWork.GetRepository<CurrentTotals>().Update(contextProvider.CurrentTotals))
            {
                throw new InactivateProviderException(this,
                    new Exception("Error on updating Totals records."));
            }

            AuditLog.PatientTotalsSection.AddTotalsDetails(oldTotals, replacementProvider.CurrentTotals);
        }
    }
}
