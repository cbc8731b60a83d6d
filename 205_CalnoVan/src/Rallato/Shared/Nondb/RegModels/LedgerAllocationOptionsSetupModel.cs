/*
 * Holds a snapshot of six ledger allocation options. The constructor reads each one from
 * OptionsProvider.Default, and Apply writes all six back. Edits to the properties are therefore
 * stored only when Apply is called.
 */
using Rallato.Common;

namespace Rallato.Shared.Nondb.RegModels
{
    public class LedgerAllocationOptionsSetupModel
    {
        public LedgerAllocationOptionsSetupModel()
        {
            // Each read passes a second argument of matching type: false, an empty string or 0.
            // Some property names differ from their keys; for example, DebitAdjustmentTypeID uses
            // the charge-adjustment key.
            IsDisplayCreditAmountEnabled = OptionsProvider.Default.GetOptionValue(OptionKey.DisplayCreditAmount, false);
            IsPrePayEnabled = OptionsProvider.Default.GetOptionValue(OptionKey.IsPrePaymentAllocationEnabled, false);
            PrePayProviderId = OptionsProvider.Default.GetOptionValue(OptionKey.AutoPrePaymentAllocationProvider, string.Empty);
            CreditAdjustmentTypeID = OptionsProvider.Default.GetOptionValue(OptionKey.DefaultAllocationCreditAdjustmentTypeId, 0);
            DebitAdjustmentTypeID = OptionsProvider.Default.GetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 0);
            IsItemizeAllocationEnabled = OptionsProvider.Default.GetOptionValue(OptionKey.IsItemizeAllocationOffsettingEnabled, false);
        }

        public void Apply()
        {
            // Writes every value, changed or not, to the same keys the constructor read.
            OptionsProvider.Default.SetOptionValue(OptionKey.DisplayCreditAmount, IsDisplayCreditAmountEnabled);
            OptionsProvider.Default.SetOptionValue(OptionKey.IsPrePaymentAllocationEnabled, IsPrePayEnabled);
            OptionsProvider.Default.SetOptionValue(OptionKey.AutoPrePaymentAllocationProvider, PrePayProviderId);
            OptionsProvider.Default.SetOptionValue(OptionKey.DefaultAllocationCreditAdjustmentTypeId, CreditAdjustmentTypeID);
            OptionsProvider.Default.SetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, DebitAdjustmentTypeID);
            OptionsProvider.Default.SetOptionValue(OptionKey.IsItemizeAllocationOffsettingEnabled, IsItemizeAllocationEnabled);
        }

        public bool IsPrePayEnabled { get; set; }

        public string PrePayProviderId { get; set; }

        public bool IsDisplayCreditAmountEnabled { get; set; }

        public int CreditAdjustmentTypeID { get; set; }           
               
        public int DebitAdjustmentTypeID { get; set; }

        public bool IsItemizeAllocationEnabled { get; set; }
    }
}
