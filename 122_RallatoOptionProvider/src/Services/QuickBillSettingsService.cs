using Rallato.Common;
using Rallato.Common.QuickBill;

namespace Rallato.OptionProvider.Services
{
    /// <summary>
    /// Typed quick-billing settings over whichever options store is injected.
    /// </summary>
    public class QuickBillSettingsService : IQuickBillSettingsService
    {
        private readonly IOptionsProviderService optionsProviderService;
        public QuickBillSettingsService( IOptionsProviderService optionsProviderService )
        {
            this.optionsProviderService = optionsProviderService;
        }

        public bool IsItemizeAllocationOffsettingEnabled
        {
            get { return optionsProviderService.GetOptionValue( OptionKey.ItemizationAdjustmentOffset, false ); }
            set { optionsProviderService.SetOptionValue( OptionKey.ItemizationAdjustmentOffset, value ); }
        }

        public int DefaultAllocationCreditAdjustmentTypeId
        {
            // 0 is returned when no adjustment type is set.
            get { return optionsProviderService.GetOptionValue( OptionKey.DefaultProrateCreditAdjustmentType, 0 ); }
            set { optionsProviderService.SetOptionValue( OptionKey.DefaultProrateCreditAdjustmentType, value ); }
        }

        public int DefaultAllocationChargeAdjustmentTypeId
        {
            get { return optionsProviderService.GetOptionValue( OptionKey.DefaultProrateChargeAdjustmentType, 0 ); }
            set { optionsProviderService.SetOptionValue( OptionKey.DefaultProrateChargeAdjustmentType, value ); }
        }

        public bool IsPrePaymentAllocationEnabled
        {
            get { return optionsProviderService.GetOptionValue( OptionKey.PrePaymentAllocation, false ); }
            set { optionsProviderService.SetOptionValue( OptionKey.PrePaymentAllocation, value ); }
        }

        public DeliveryMethod DefaultDeliveryMethod
        {
            // The default is Unassigned; the value is stored as its int code.
            get { return (DeliveryMethod)optionsProviderService.GetOptionValue( OptionKey.DefaultDeliveryMethod, (short)DeliveryMethod.Unassigned ); }
            set { optionsProviderService.SetOptionValue( OptionKey.DefaultDeliveryMethod, (int)value ); }
        }
    }
}
