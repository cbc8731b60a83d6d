/*
 * Repoints the workstation's default-provider option at the replacement when it currently holds
 * the inactivated provider's ID. Execute checks that the options service exists, the Should method
 * reads and compares the stored value, and the Replace method writes the new ID. It logs the
 * change only after a successful write.
 */
using System;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider.Actions
{
    public class ReplaceDefaultWorkstationProviderCommand : InactivateProviderCommandBase
    {
        private readonly IOptionsProviderService _optionsProvider;

        public ReplaceDefaultWorkstationProviderCommand(
            IInactivateProviderUnitOfWork unitOfWork,
            IInactivateProviderAuditLog auditLog,
            IInactivateProviderLogger logger,
            IOptionsProviderService optionsProvider) : base(unitOfWork, auditLog, logger)
        {
            _optionsProvider = optionsProvider;
        }

        public override string StepName => "Replace default workstation provider";

        public override void Execute(IInactivateProviderContext context)
        {
            // The null check is in Execute, so calling ReplaceDefaultWorkstationProvider directly
            // skips it.
            if (_optionsProvider == null)
            {
                throw new InvalidOperationException("Could not retrieve options provider");
            }

            ReplaceDefaultWorkstationProvider(context.Provider, context.ReplacementProvider);
        }

        protected virtual void ReplaceDefaultWorkstationProvider(Provider contextProvider, Provider replacementProvider)
        {
            Logger?.LogStatus("Changing the provider assigned as the DEFAULT PROVIDER...");

            if (ShouldReplaceDefaultWorkstationProvider(contextProvider.Id))
            {
                var newProviderId = replacementProvider.Id;

                if (!_optionsProvider.SetOptionValue(OptionKey.DefaultWorkstationProvider, newProviderId))
                {
                    throw new InactivateProviderException(this,
                        new Exception("Could not set Default Workstation Provider value."));
                }

                Logger?.LogMessage("The DEFAULT PROVIDER was changed to " +
                                   newProviderId + ".");
            }
        }

        protected virtual bool ShouldReplaceDefaultWorkstationProvider(string providerId)
        {
            var workstationDefaultPrintingProviderId =
                _optionsProvider.GetOptionValue(OptionKey.DefaultWorkstationProvider, string.Empty);

            // The comparison is an exact, case-sensitive string match; an unset option reads as
            // empty and never equals a provider ID.
            return workstationDefaultPrintingProviderId == providerId;
        }
    }
}
