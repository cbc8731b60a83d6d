/*
 * Replaces the inactivated provider in the three default insurance-claim options: billing,
 * rendering and pay-to. Each option is checked and set on its own through the options service. An
 * audit entry tagged with the matching subtype is added for every option that changed. A single
 * message is logged if at least one option changed. A failed write throws, naming which claim role
 * could not be set.
 */
using System;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.Properties;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplaceDefaultInsuranceClaimProviderCommand : InactivateProviderCommandBase
    {
        /// <summary>
        /// The options service is assigned only by the four-argument constructor; every option read
        /// and write in this command goes through it.
        /// </summary>
        private readonly IOptionsProviderService _infOptionsProvider;

        public ReplaceDefaultInsuranceClaimProviderCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger) : base(unitOfWork, auditLog, logger)
        {
        }

        public ReplaceDefaultInsuranceClaimProviderCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger,
            IOptionsProviderService optionsProvider)
            : this(unitOfWork, auditLog, logger)
        {
            _infOptionsProvider = optionsProvider;
        }

        public override string StepName => "Replace default insurance claim provider";

        public override void Execute(IInactivateProviderContext context)
        {
            bool isNeedToAddAuditLog = false;

            // The three options are handled in a fixed order and independently. If the first
            // option was set and the second write throws, the first change has already been made.
            if (ReplaceDefaultInsuranceClaimProvider(OptionKey.DefaultClaimBillingProviderID, context.Provider,
                context.ReplacementProvider))
            {
                AuditLog.DefaultInsuranceClaimSection.AddClaimDetails(EAuditDataSubType.ClaimBilling);

                isNeedToAddAuditLog = true;
            }

            if (ReplaceDefaultInsuranceClaimProvider(OptionKey.DefaultClaimRenderingProviderID, context.Provider,
                context.ReplacementProvider))
            {
                AuditLog.DefaultInsuranceClaimSection.AddClaimDetails(EAuditDataSubType.ClaimRendering);

                isNeedToAddAuditLog = true;
            }

            if (ReplaceDefaultInsuranceClaimProvider(OptionKey.DefaultClaimPayToProviderID, context.Provider,
                context.ReplacementProvider))
            {
                AuditLog.DefaultInsuranceClaimSection.AddClaimDetails(EAuditDataSubType.ClaimPayTo);

                isNeedToAddAuditLog = true;
            }

            // One summary message covers all three options; it is skipped when none of them named
            // the inactivated provider.
            if (isNeedToAddAuditLog)
                Logger?.LogMessage(string.Format(Resources.MessageOfDefaultInsuranceClaimProvider,
                    context.ReplacementProvider.Id));
        }

        protected virtual bool ShouldReplaceDefaultInsuranceClaimProvider(OptionKey optionKey, Provider provider)
        {
            // The option is replaced whenever it names the provider, whether primary or not.
            if (_infOptionsProvider.GetOptionValue(optionKey, string.Empty) == provider.Id)
            {
                return true;
            }

            return false;
        }

        protected virtual bool ReplaceDefaultInsuranceClaimProvider(OptionKey optionKey, Provider provider,
            Provider replacementProvider)
        {
            // This status line is logged on every call, so Execute logs it three times, once per
            // option.
            Logger?.LogStatus(Resources.StatusOfDefaultInsuranceClaimProvider);

            if (ShouldReplaceDefaultInsuranceClaimProvider(optionKey, provider))
            {
                // The switch runs only on a failed write and only to choose the word used in the
                // error. A key outside the three claim options turns the failure into an
                // InvalidOperationException instead.
                if (!_infOptionsProvider.SetOptionValue(optionKey, replacementProvider.Id))
                {
                    string type = string.Empty;

                    switch (optionKey)
                    {
                        case OptionKey.DefaultClaimBillingProviderID:
                            type = "billing";
                            break;
                        case OptionKey.DefaultClaimRenderingProviderID:
                            type = "rendering";
                            break;
                        case OptionKey.DefaultClaimPayToProviderID:
                            type = "pay to";
                            break;
                        default:
                            throw new InactivateProviderException(this, new InvalidOperationException("Trying to update Default Insurance Claim Provider with the wrong settings key."));
                    }

                    throw new InactivateProviderException(this, new Exception("Could not replace " + type + " Insurance Claim Provider."));
                }

                return true;
            }

            return false;
        }
    }
}
