/*
 * Checks the option holding the automatic pre-payment allocation provider and, if it names the
 * inactivated provider, points it at the replacement. A mismatch ends the step quietly. A failed
 * write throws an InactivateProviderException, and a missing options service throws before
 * anything is read.
 */
using System;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplaceDefaultPrePaymentAllocationProviderCommand : InactivateProviderCommandBase
    {
        private readonly IOptionsProviderService _optionsProvider;

        public ReplaceDefaultPrePaymentAllocationProviderCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger,
            IOptionsProviderService optionsProvider) : base(unitOfWork, auditLog, logger)
        {
            _optionsProvider = optionsProvider;
        }

        public override string StepName => "Replace Default Pre-Payment Allocation Provider";

        public override void Execute(IInactivateProviderContext context)
        {
            ReplaceDefaultPrePaymentAllocationProvider(context.Provider.Id, context.ReplacementProvider.Id);
        }

        protected virtual void ReplaceDefaultPrePaymentAllocationProvider(string providerId, string replacementProviderId)
        {
            // A missing options service raises a plain InvalidOperationException rather than an
            // InactivateProviderException.
            if (_optionsProvider == null)
            {
                throw new InvalidOperationException("Could not retrieve options provider");
            }

            Logger?.LogStatus("Changing the provider assigned as the DEFAULT PRE-PAYMENT ALLOCATION PROVIDER…");

            var currentPrePaymentDefaultProviderId = _optionsProvider.GetOptionValue(OptionKey.AutoPrePaymentAllocationProvider, string.Empty);

            // The comparison is an exact string match against the stored value, which reads as
            // empty when unset. When they differ, the step returns without logging a change
            // message.
            if (currentPrePaymentDefaultProviderId != providerId) return;

            if (!_optionsProvider.SetOptionValue(OptionKey.AutoPrePaymentAllocationProvider, replacementProviderId))
            {
                throw new InactivateProviderException(this,
                    new Exception("Could not set Default PrePayment Allocation Provider value."));
            }

            Logger?.LogMessage("The DEFAULT PRE-PAYMENT ALLOCATION PROVIDER was changed to " +
                               replacementProviderId + ".");
        }
    }
}
