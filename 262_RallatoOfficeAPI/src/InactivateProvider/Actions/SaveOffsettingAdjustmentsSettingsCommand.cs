/*
 * An inactivate-provider step that runs only when balances are being transferred. It stores the
 * chosen offsetting charge and credit adjustment type ids under the default inactivate offsetting
 * option keys.
 */
namespace Rallato.Office.API.InactivateProvider.Actions
{
    using Data;
    using Rallato.Common;

    /// <summary>
    /// Command class that saves offsetting adjustments system settings.
    /// </summary>
    public class SaveOffsettingAdjustmentsSettingsCommand : InactivateProviderCommandBase
    {
        private readonly IOptionsProviderService _optionsProvider;

        public SaveOffsettingAdjustmentsSettingsCommand(IInactivateProviderUnitOfWork unitOfWork, IInactivateProviderAuditLog auditLog, IInactivateProviderLogger logger, IOptionsProviderService optionsProvider)
            : base(unitOfWork, auditLog, logger)
        {
            _optionsProvider = optionsProvider;
        }

        public override string StepName
        {
            get { return "Save Offsetting Adjustments Settings"; }
        }

        public override bool CanExecute(object parameter)
        {
            // A null or non-context parameter yields false through the null-conditional and the ??
            // fallback.
            return (parameter as IInactivateProviderContext)?.ShouldTransferBalances ?? false;
        }

        public override void Execute(IInactivateProviderContext context)
        {
            // Both adjustment types on the context must be set, because their Id is read without a
            // null check and cast to int.
            _optionsProvider.SetOptionValue(OptionKey.DefaultInactivateOffsettingChargeAdjustmentTypeId, (int)context.OffsettingChargeAdjustmentType.Id);
            _optionsProvider.SetOptionValue(OptionKey.DefaultInactivateOffsettingCreditAdjustmentTypeId, (int)context.OffsettingCreditAdjustmentType.Id);
        }
    }
}
