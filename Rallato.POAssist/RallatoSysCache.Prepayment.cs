using Rallato.Common;
using Rallato.Common.Attributes;
using Rallato.PORep.Misc;

namespace Rallato.POAssist
{
    /// <summary>
    /// The practice's automatic prepayment allocation settings (the Ledger options that the allocation
    /// setup window saves in admin.options).
    /// </summary>
    public partial class RallatoSysPractice
    {
        public bool IsAutoPrepayAllocationEnabled => Option(OptionKey.IsPrePaymentAllocationEnabled, false);

        public string DefaultPrepayProviderId => Option(OptionKey.AutoPrePaymentAllocationProvider, string.Empty);

        public byte PrePayAdjCreditID => (byte)Option(OptionKey.DefaultAllocationCreditAdjustmentTypeId, 0);

        public byte PrePayAdjDebitID => (byte)Option(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 0);

        public bool PrePayAdjItemizeForBillStmts => Option(OptionKey.IsItemizeAllocationOffsettingEnabled, false);

        private static bool Option(OptionKey key, bool defaultValue) => OptionsRecord.GetOptionsValue(key.GetSectionName(), key.GetKeyName(), defaultValue);

        private static string Option(OptionKey key, string defaultValue) => OptionsRecord.GetOptionsValue(key.GetSectionName(), key.GetKeyName(), defaultValue);

        private static int Option(OptionKey key, int defaultValue) => OptionsRecord.GetOptionsValue(key.GetSectionName(), key.GetKeyName(), defaultValue);
    }
}
