using Rallato.Common;

namespace Rallato.Shared.Nondb.RegModels
{
    /// <summary>
    /// Holds the ledger allocation options as plain properties so a page can edit them and write
    /// them back in one step.
    /// </summary>
    public class LedgerAllocationOptionsSetupModel
    {
        /// <summary>
        /// Reads every option once at construction, with defaults of false, an empty provider id
        /// and adjustment type 0 when an option has no value.
        /// </summary>
        public LedgerAllocationOptionsSetupModel()
        {
            IsDisplayCreditAmountEnabled = OptionsProvider.Default.GetOptionValue(OptionKey.LedgerAccountAllocationDisplayCreditAmount, false);
            IsPrePayEnabled = OptionsProvider.Default.GetOptionValue(OptionKey.LedgerAccountAllocationIsPrePay, false);
            PrePayProviderId = OptionsProvider.Default.GetOptionValue(OptionKey.LedgerAccountAllocationPrePayProviderId, string.Empty);
            CreditAdjustmentTypeID = OptionsProvider.Default.GetOptionValue(OptionKey.LedgerAccountAllocationCreditAdjustmentTypeId, 0);
            DebitAdjustmentTypeID = OptionsProvider.Default.GetOptionValue(OptionKey.LedgerAccountAllocationDebitAdjustmentTypeId, 0);
            IsItemizeAllocationEnabled = OptionsProvider.Default.GetOptionValue(OptionKey.LedgerAccountAllocationItemizeAllocation, false);
        }

        /// <summary>
        /// Writes all six options back, including ones the page never changed, so values read at
        /// construction overwrite any made since.
        /// </summary>
        public void Apply()
        {
            OptionsProvider.Default.SetOptionValue(OptionKey.LedgerAccountAllocationDisplayCreditAmount, IsDisplayCreditAmountEnabled);
            OptionsProvider.Default.SetOptionValue(OptionKey.LedgerAccountAllocationIsPrePay, IsPrePayEnabled);
            OptionsProvider.Default.SetOptionValue(OptionKey.LedgerAccountAllocationPrePayProviderId, PrePayProviderId);
            OptionsProvider.Default.SetOptionValue(OptionKey.LedgerAccountAllocationCreditAdjustmentTypeId, CreditAdjustmentTypeID);
            OptionsProvider.Default.SetOptionValue(OptionKey.LedgerAccountAllocationDebitAdjustmentTypeId, DebitAdjustmentTypeID);
            OptionsProvider.Default.SetOptionValue(OptionKey.LedgerAccountAllocationItemizeAllocation, IsItemizeAllocationEnabled);
        }

        public bool IsPrePayEnabled { get; set; }

        public string PrePayProviderId { get; set; }

        public bool IsDisplayCreditAmountEnabled { get; set; }

        public int CreditAdjustmentTypeID { get; set; }           
               
        public int DebitAdjustmentTypeID { get; set; }

        public bool IsItemizeAllocationEnabled { get; set; }
    }
}
