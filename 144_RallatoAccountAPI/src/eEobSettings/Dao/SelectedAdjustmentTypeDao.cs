/*
 * Loads and saves the eEOB settings as integer option values through OptionsProviderService,
 * mapping them to and from an EobSettings object. LoadAll turns the flag options into booleans,
 * where any nonzero value is true. It also resolves the default refund and write-off adjustment
 * types, falling back to LEDGER values read with RegFuncs.ReadInfInt when the option holds 0.
 * SaveAll writes the nine properties back to their option keys, while SaveIndividual and Load
 * access a single key.
 */
using Rallato.AccountAPI.eEobSettings.Entities;
using Rallato.AccountAPI.Settings.Models;
using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Rallato.AccountAPI.eEobSettings.Dao
{
    public class SelectedAdjustmentTypeDao : SettingsDataSourceBaseModel
    {
        public SelectedAdjustmentTypeDao() : base(OptionsProvider.Default)
        { }

        public EobSettings LoadAll()
        {
            // These LEDGER values are used only as fallbacks and are read with 0 passed as the
            // default.
            int vDefWriteOffAdjID = RegFuncs.ReadInfInt("LEDGER", "DefWriteOffAdjID", 0);
            int vDefRefundAdjId = RegFuncs.ReadInfInt("LEDGER", "DefRefundAdjID", 0);

            int templatePaymentWriteOffAdjTypeId         = OptionsProviderService.GetOptionValue(OptionKey.DefaultInsWriteOffAdjType, 0);
            int templatePaymentRefundAdjTypeId           = OptionsProviderService.GetOptionValue(OptionKey.DefaultInsRefundAdjType, 0);
            int templatePaymentWriteOffOverpaymentAdjTypeId = OptionsProviderService.GetOptionValue(OptionKey.DefaultInsOverpaymentAdjType, 0);
            int templatePaymentWriteOffUnderpaymentAdjTypeId = OptionsProviderService.GetOptionValue(OptionKey.DefaultInsUnderpaymentAdjType, 0);

            // Example: DefaultInsRefundAdjType 0 and DefRefundAdjID 7 gives 7, while an option
            // value of 12 gives 12. Overpayment and underpayment types have no fallback.
            // CopyeEobToDocCenter passes 1 as its default where the other flags pass 0.
            return new EobSettings()
            {
                EnableAutomaticWriteOff              = OptionsProviderService.GetOptionValue(OptionKey.EnableAutomaticWriteOff, 0) == 0 ? false : true,
                UpdatePaymentTable                   = OptionsProviderService.GetOptionValue(OptionKey.UpdatePaymentTable, 0) == 0 ? false : true,
                EnableAutomaticInsuranceCorrection   = OptionsProviderService.GetOptionValue(OptionKey.EnableAutomaticInsCorrection, 0) == 0 ? false : true,
                CopyeEobToDocCenter                  = OptionsProviderService.GetOptionValue(OptionKey.CopyeEobToDocCenter, 1) == 0 ? false : true,
                DefaultInsuranceRefundAdjustmentType = templatePaymentRefundAdjTypeId != 0 ? templatePaymentRefundAdjTypeId : vDefRefundAdjId,
                DefaultInsuranceWriteOffAdjustmentType = templatePaymentWriteOffAdjTypeId != 0 ? templatePaymentWriteOffAdjTypeId : vDefWriteOffAdjID,
                DefaultInsuranceOverpaymentAdjustmentType = templatePaymentWriteOffOverpaymentAdjTypeId,
                DefaultInsuranceUnderpaymentAdjustmentType = templatePaymentWriteOffUnderpaymentAdjTypeId,
                HowToGetAdjustments= (AutomaticAdjustments)OptionsProviderService.GetOptionValue(OptionKey.HowToGetAdjustments, 0),
            };
        }

        /// <summary>
        /// Writes all nine values, including a refund or write-off type that LoadAll took from the
        /// LEDGER fallback. After a load and save, the option key holds that value, so the fallback
        /// is not consulted again unless the option is set back to 0. The LEDGER values themselves
        /// are never written here.
        /// </summary>
        public void SaveAll(EobSettings EobSettings)
        {
            OptionsProviderService.SetOptionValue(OptionKey.EnableAutomaticWriteOff, EobSettings.EnableAutomaticWriteOff);
            OptionsProviderService.SetOptionValue(OptionKey.UpdatePaymentTable, EobSettings.UpdatePaymentTable);
            OptionsProviderService.SetOptionValue(OptionKey.EnableAutomaticInsCorrection, EobSettings.EnableAutomaticInsuranceCorrection);
            OptionsProviderService.SetOptionValue(OptionKey.CopyeEobToDocCenter, EobSettings.CopyeEobToDocCenter);
            OptionsProviderService.SetOptionValue(OptionKey.DefaultInsRefundAdjType, EobSettings.DefaultInsuranceRefundAdjustmentType);
            OptionsProviderService.SetOptionValue(OptionKey.DefaultInsWriteOffAdjType, EobSettings.DefaultInsuranceWriteOffAdjustmentType);
            OptionsProviderService.SetOptionValue(OptionKey.DefaultInsOverpaymentAdjType, EobSettings.DefaultInsuranceOverpaymentAdjustmentType);
            OptionsProviderService.SetOptionValue(OptionKey.DefaultInsUnderpaymentAdjType, EobSettings.DefaultInsuranceUnderpaymentAdjustmentType);
            OptionsProviderService.SetOptionValue(OptionKey.HowToGetAdjustments, (int)EobSettings.HowToGetAdjustments);
        }

        /// <summary>
        /// These overloads let a caller set one bool or int option without building a full
        /// EobSettings.
        /// </summary>
        public void SaveIndividual(Rallato.Common.OptionKey key, bool value)
        {
            OptionsProviderService.SetOptionValue(key, value);
        }

        public void SaveIndividual(Rallato.Common.OptionKey key, int value)
        {
            OptionsProviderService.SetOptionValue(key, value);
        }

        /// <summary>
        /// Returns the option as an int with 0 as the default; for flag keys nonzero means true, as
        /// in LoadAll.
        /// </summary>
        public int Load(Rallato.Common.OptionKey key)
        {
            return OptionsProviderService.GetOptionValue(key, 0);
        }
    }
}
