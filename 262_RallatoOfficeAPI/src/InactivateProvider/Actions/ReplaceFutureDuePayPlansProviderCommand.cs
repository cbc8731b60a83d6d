/*
 * Handles the inactivated provider's payment plans. It loads them once, then splits them by
 * remaining charges. Plans with charges left are moved to the replacement provider unless the
 * replacement already has a plan for the same patient and guarantor. Plans with no charges left
 * are deleted. Every plan that is moved or deleted gets an audit line. A failed update or delete
 * throws an InactivateProviderException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Repository;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplaceFutureDuePayPlansProviderCommand : InactivateProviderCommandBase
    {
        public ReplaceFutureDuePayPlansProviderCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger) : base(unitOfWork, auditLog, logger)
        {
        }

        public override string StepName => "Replace Future Due Pay Plans";

        public override void Execute(IInactivateProviderContext context)
        {
            ProcessFutureDuePayPlans(context.Provider, context.ReplacementProvider);
        }

        protected virtual void ProcessFutureDuePayPlans(Provider provider, Provider replacementProvider)
        {
            var payPlansWithProvider = UnitOfWork.GetRepository<PayPlan>()
                .Load("ProviderIdFilter", provider.Id);

            // The split uses strict comparisons, so a plan with 3 charges remaining is moved and a
            // plan with 0 is deleted. A plan with a negative count falls into neither group and
            // stays as it is.
            ReplaceProviderForPayPlans(replacementProvider,
                payPlansWithProvider.Where(p => p.ChargesRemaining > 0));

            DeleteRepaidPayPlans(provider,
                payPlansWithProvider.Where(p => p.ChargesRemaining == 0));
        }

        protected virtual void ReplaceProviderForPayPlans(
            Provider replacementProvider,
            IEnumerable<PayPlan> payPlansToUpdate)
        {
            var isNeedAudit = false;

            Logger.LogStatus("Changing the provider assigned to applicable FUTURE DUE PAYMENT PLANS...");

            if (payPlansToUpdate.Any())
            {
                foreach (var payPlan in payPlansToUpdate)
                {
                    // A plan is keyed by patient, guarantor and provider together. A lookup under
                    // the replacement's ID shows whether moving this plan would collide with an
                    // existing one.
                    var alternativePayPlan = UnitOfWork.GetRepository<PayPlan>()
                        .Load("CompositeKeyFilter",
                            payPlan.PatientId, payPlan.GuarantorId, replacementProvider.Id);

                    // When the replacement already holds a matching plan, this plan is skipped. It
                    // keeps the old provider and gets no audit line.
                    if (!alternativePayPlan.Any())
                    {
                        // The audited amount is the unbilled balance: a total of 1200 with 800
                        // charged records 400. The final false marks this entry apart from the
                        // deletion entries, which pass true.
                        AuditLog.FutureDuePayPlansSection.AddDetailsLine(payPlan.Patient.ToString(), payPlan.Date,
                            payPlan.TotalAmount - payPlan.TotalAmountCharged,
                            false);

                        // The arguments are the new provid value first, followed by the three
                        // composite-key parts that identify the existing row.
                        if (!UnitOfWork.GetRepository<PayPlan>().Update(
                            "provid = ?",
                            "CompositeKeyFilter",
                            replacementProvider.Id, payPlan.PatientId, payPlan.GuarantorId, payPlan.ProviderId))
                        {
                            throw new InactivateProviderException(this,
                                new Exception("Could not update Future Due Payment Plan."));
                        }

                        isNeedAudit = true;
                    }
                }

                // The message is logged only if at least one plan was actually moved, not merely
                // when plans were found.
                if (isNeedAudit)
                {
                    Logger.LogMessage("Applicable FUTURE DUE PAYMENT PLANS, that have remaining charges, changed to " +
                                      replacementProvider.Id + ".");
                }
            }
        }

        protected virtual void DeleteRepaidPayPlans(Provider provider, IEnumerable<PayPlan> payPlansToDelete)
        {
            Logger.LogStatus("Removing applicable FUTURE DUE PAYMENT PLANS with no remaining charges...");

            if (payPlansToDelete.Any())
            {
                foreach (var payPlan in payPlansToDelete)
                {
                    // The audit line is written before the delete, so a plan whose delete fails
                    // still has its line in AuditLog.
                    AuditLog.FutureDuePayPlansSection.AddDetailsLine(payPlan.Patient.ToString(), payPlan.Date,
                        payPlan.TotalAmount - payPlan.TotalAmountCharged, true);

                    if (!UnitOfWork.GetRepository<PayPlan>().Delete("CompositeKeyFilter",
                        payPlan.PatientId, payPlan.GuarantorId, payPlan.ProviderId))
                    {
                        throw new InactivateProviderException(this,
                            new Exception("Could not delete Future Due Payment Plan."));
                    }
                }

                Logger.LogMessage("FUTURE DUE PAYMENT PLANS for " + provider.Id + " " +
                                  "that do not have remaining charges were removed.");
            }
        }
    }
}
