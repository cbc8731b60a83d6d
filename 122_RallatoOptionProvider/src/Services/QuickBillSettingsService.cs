/*
 * Exposes QuickBill settings as typed properties, with each getter and setter passing a fixed
 * OptionKey to the injected options provider. Where the values live therefore depends on which
 * provider implementation is supplied. Unset bools read as false and unset integer ids read as 0.
 */
using Rallato.Common;
using Rallato.Common.QuickBill;

namespace Rallato.OptionProvider.Services
{
    public class QuickBillSettingsService : IQuickBillSettingsService
    {
        private readonly IOptionsProviderService optionsProviderService;
        public QuickBillSettingsService( IOptionsProviderService optionsProviderService )
        {
            this.optionsProviderService = optionsProviderService;
        }

        public bool IsItemizeAllocationOffsettingEnabled
        {
            // This goes through the bool overload, so it reads as true only when the provider
            // finds a stored 1.
            get { return optionsProviderService.GetOptionValue( OptionKey.IsItemizeAllocationOffsettingEnabled, false ); }
            set { optionsProviderService.SetOptionValue( OptionKey.IsItemizeAllocationOffsettingEnabled, value ); }
        }

        public int DefaultAllocationCreditAdjustmentTypeId
        {
            get { return optionsProviderService.GetOptionValue( OptionKey.DefaultAllocationCreditAdjustmentTypeId, 0 ); }
            set { optionsProviderService.SetOptionValue( OptionKey.DefaultAllocationCreditAdjustmentTypeId, value ); }
        }

        public int DefaultAllocationChargeAdjustmentTypeId
        {
            get { return optionsProviderService.GetOptionValue( OptionKey.DefaultAllocationChargeAdjustmentTypeId, 0 ); }
            set { optionsProviderService.SetOptionValue( OptionKey.DefaultAllocationChargeAdjustmentTypeId, value ); }
        }

        public bool IsPrePaymentAllocationEnabled
        {
            get { return optionsProviderService.GetOptionValue( OptionKey.IsPrePaymentAllocationEnabled, false ); }
            set { optionsProviderService.SetOptionValue( OptionKey.IsPrePaymentAllocationEnabled, value ); }
        }

        public DeliveryMethod DefaultDeliveryMethod
        {
            // The default is PracticeDefault; the value is stored as its int code.
            get { return (DeliveryMethod)optionsProviderService.GetOptionValue( OptionKey.DefaultDeliveryMethod, (short)DeliveryMethod.PracticeDefault ); }
            // The setter casts to int so the int overload is used. The getter's short default
            // widens to int and also picks the int overload, and its result is cast straight to
            // DeliveryMethod, so an integer with no matching member is returned as is.
            set { optionsProviderService.SetOptionValue( OptionKey.DefaultDeliveryMethod, (int)value ); }
        }
    }
}
