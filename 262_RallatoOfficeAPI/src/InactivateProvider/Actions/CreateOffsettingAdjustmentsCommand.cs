/*
 * Inactivation step that moves each patient's balance from the inactivated provider to the
 * replacement provider by posting a pair of adjustments. It loads the transactions filtered by the
 * provider's id and groups them into per-patient, per-provider balances through the balance
 * calculator. For every non-zero balance it builds an offsetting adjustment that zeroes the old
 * provider and a transfer adjustment that puts the same amount on the replacement. The transfer is
 * added first so its link id can be copied onto the offsetting one, then both go to the audit
 * log's offsetting adjustments section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.Calculators;
using Rallato.Common.Finance;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class CreateOffsettingAdjustmentsCommand : InactivateProviderCommandBase
    {
        /// <summary>
        /// Both format strings take the inactivated provider's id as {0}; the first goes on the
        /// adjustment that zeroes the balance, the second on the one that carries it to the
        /// replacement.
        /// </summary>
        private const String OffsettingAdjustmentNoteText = "This is an adjustment to make the provider’s balance 0.00 when {0} was inactivated.";
        private const String TransferAdjustmentNoteText = "This is an adjustment to transfer the provider’s balance when {0} was inactivated.";

        public CreateOffsettingAdjustmentsCommand(IInactivateProviderUnitOfWork unitOfWork, 
                                                  IInactivateProviderAuditLog auditLog, 
                                                  IInactivateProviderLogger logger) 
            : base(unitOfWork, 
                   auditLog, 
                   logger)
        {
        }

        public override String StepName
        {
            get { return "Create Offsetting Adjustments"; }
        }

        protected virtual String OffsettingAdjustmentNote
        {
            get { return CreateOffsettingAdjustmentsCommand.OffsettingAdjustmentNoteText; }
        }

        protected virtual String TransferAdjustmentNote
        {
            get { return CreateOffsettingAdjustmentsCommand.TransferAdjustmentNoteText; }
        }

        /// <summary>
        /// Returns false for a parameter that is not an inactivation context, otherwise the
        /// context's ShouldTransferBalances flag, so a runner that checks CanExecute skips this
        /// step when no transfer was requested.
        /// </summary>
        public override Boolean CanExecute(Object parameter)
        {
            IInactivateProviderContext context = parameter as IInactivateProviderContext;
            return context == null ? false : context.ShouldTransferBalances;
        }

        public override void Execute(IInactivateProviderContext context)
        {
            this.CreateOffsettingAdjustments(context.Provider,
                                             context.ReplacementProvider,
                                             context.OffsettingChargeAdjustmentType,
                                             context.OffsettingCreditAdjustmentType);
        }

        protected virtual void CreateOffsettingAdjustments(Provider contextProvider, 
                                                           Provider replacementProvider,
                                                           IAdjustmentType offsettingChargeAdjustmentType,
                                                           IAdjustmentType offsettingCreditAdjustmentType)
        {
            Logger.LogStatus("Posting offsetting adjustments for applicable patients to transfer balances...");

            // All of the provider's transactions are materialised into a list before the balances
            // are calculated from them.
            List<Transaction> transactions =
                this.UnitOfWork.GetRepository<Transaction>()
                    .Load("ProviderIdFilter", contextProvider.Id)
                    .ToList();

            IEnumerable<BalanceInfo> balanceInfos = this.GetBalanceInfos(transactions);

            // Zero balances are skipped, so a patient with nothing owing gets no adjustments and
            // no audit lines.
            foreach (BalanceInfo balanceInfo in balanceInfos.Where(b => b.Amount != 0))
            {
                // The group id starts at 0 for each balance; the transfer is added with link id 0,
                // and after a successful Add the value then held in its LinkEntitytId becomes the
                // id shared with the offsetting adjustment.
                int nextAdjustmentGroupId = 0;

                Adjustment offsettingAdjustment =
                    this.BuildOffsettingAdjustment(balanceInfo,
                                                   replacementProvider,
                                                   offsettingChargeAdjustmentType,
                                                   offsettingCreditAdjustmentType,
                                                   false);

                // The same balance is built twice: with false it targets the old provider with the
                // negated amount, with true it targets the replacement with the original amount.
                Adjustment transferAdjustment =
                    this.BuildOffsettingAdjustment(balanceInfo,
                                                   replacementProvider,
                                                   offsettingChargeAdjustmentType,
                                                   offsettingCreditAdjustmentType,
                                                   true);

                transferAdjustment.LinkEntitytId = nextAdjustmentGroupId;

                // If either Add returns false an InactivateProviderException is thrown and the
                // loop stops; this method does not remove adjustments added for earlier balances.
                if (this.UnitOfWork.Adjustments.Add(transferAdjustment))
                {
                    if (nextAdjustmentGroupId == 0)
                    {
                        nextAdjustmentGroupId = transferAdjustment.LinkEntitytId;
                    }

                    offsettingAdjustment.LinkEntitytId = nextAdjustmentGroupId;

                    if (!this.UnitOfWork.Adjustments.Add(offsettingAdjustment))
                    {
                        throw new InactivateProviderException(
                            this,
                            new Exception("Error when adding an Offsetting Adjustment."));
                    }
                }
                else
                {
                    throw new InactivateProviderException(
                        this,
                        new Exception("Error when adding a transfer Offsetting Adjustment."));
                }

                // Audit lines are written only after both adjustments were added, offsetting first
                // and transfer second.
                this.AddAuditLine(offsettingAdjustment, offsettingChargeAdjustmentType, offsettingCreditAdjustmentType);

                this.AddAuditLine(transferAdjustment, offsettingChargeAdjustmentType, offsettingCreditAdjustmentType);
            }

            this.Logger.LogMessage("Offsetting adjustments were posted for applicable PATIENTS to transfer balances from "
                                   + contextProvider.Id + " to " + replacementProvider.Id + ".");
        }

        protected virtual IEnumerable<BalanceInfo> GetBalanceInfos(IEnumerable<Transaction> transactions)
        {
            return TransactionBalanceCalculator.CalculateByPatientsAndProviders(transactions);
        }

        /// <summary>
        /// Example: a balance of 120.00 for provider A gives an offsetting adjustment of -120.00 on
        /// A and a transfer of 120.00 on the replacement. Both share the server date, patient and
        /// guarantor, are flagged IsOffsetting, and carry a note formatted with A's id.
        /// </summary>
        protected virtual Adjustment BuildOffsettingAdjustment(BalanceInfo balanceInfo, 
                                                               Provider replacementProvider,
                                                               IAdjustmentType chargeType,
                                                               IAdjustmentType creditType, 
                                                               Boolean isTransferAdjustment)
        {
            Adjustment adjustment = new Adjustment
                                    {
                                        IsOffsetting = true, 
                                        Date = this.UnitOfWork.Adjustments.GetServerDateTime(), 
                                        LinkedToId = balanceInfo.PatientId,
                                        GuarantorId = balanceInfo.GuarantorId,
                                        ProviderId = isTransferAdjustment ? replacementProvider.Id : balanceInfo.ProviderId,
                                        Amount = isTransferAdjustment
                                                     ? balanceInfo.Amount
                                                     : Decimal.Negate(balanceInfo.Amount),
                                        Note = isTransferAdjustment
                                                   ? String.Format(TransferAdjustmentNote, balanceInfo.ProviderId)
                                                   : String.Format(OffsettingAdjustmentNote, balanceInfo.ProviderId)
                                    };

            // An amount above zero selects the charge type and zero or below the credit type, so
            // in the example the transfer gets the charge id and the offsetting one the credit id;
            // ids are stored as SByte.
            adjustment.DefinitionId =
                adjustment.Amount > 0.0m
                    ? (SByte)chargeType.Id
                    : (SByte)creditType.Id;

            return adjustment;
        }

        /// <summary>
        /// Finds the adjustment type by comparing the stored definition id with both type ids cast
        /// the same way, loads the linked patient, and adds a line with the patient's text, type,
        /// amount and provider id.
        /// </summary>
        protected virtual void AddAuditLine(Adjustment adjustment,
                                            IAdjustmentType chargeType,
                                            IAdjustmentType creditType)
        {
            IAdjustmentType type;

            if (adjustment.DefinitionId == (SByte)chargeType.Id)
            {
                type = chargeType;
            }
            else if (adjustment.DefinitionId == (SByte)creditType.Id)
            {
                type = creditType;
            }
            else
            {
                // Reached only when the definition id matches neither the charge nor the credit
                // type.
                throw new InvalidOperationException("Adjustment has incorrect definition id.");
            }

            Patient patient = this.UnitOfWork.GetRepository<Patient>().LoadByID(adjustment.LinkedToId);

            // A missing patient throws rather than writing an audit line without a name.
            if (patient == null)
            {
                throw new InvalidOperationException("Cannot retrieve a patient linked to an offsetting adjustment.");
            }

            this.AuditLog.OffsettingAdjustmentsSection.AddDetailsLine(patient.ToString(),
                                                                      type,
                                                                      adjustment.Amount,
                                                                      adjustment.ProviderId);
        }
    }
}
