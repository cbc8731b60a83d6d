/*
 * Reads and writes the stored "show primary appointment providers only" option, which the list
 * data service also consults under the same section and key. While the feature flag is on, reading
 * first overwrites the stored value with false, so the getter then returns false.
 */
using Rallato.PORep.Misc;
using FeatuerFlipperHelper;
using SignatureManager.Entities;
// ReSharper disable InconsistentNaming

namespace SignatureManager
{
    public class SignatureManagerSettingsService : ISignatureManagerSettingsService
    {
        private const string SignatureManagerSettingsKey = "MissingNotesShowPrimaryAppointmentProvidersOnly";
        private const string SignatureManagerSettingsSection = "SignatureManager";
        private const string FeatureFlipperName = "DoNotShowPrimaryAppointmentProvidersOption";

        public bool GetIsPrimaryProviderSetting()

        {
            if (FeatureFlipperHelper.IsFeatureEnabled(FeatureFlipperName))
            {
                OptionsRecord.SetOptionsValue(SignatureManagerSettingsSection, SignatureManagerSettingsKey, false);
            }
            return OptionsRecord.GetOptionsValue(SignatureManagerSettingsSection, SignatureManagerSettingsKey, false);
        }

        /// <summary>
        /// Writes the value as given; the flag is not checked here.
        /// </summary>
        public void SetIsPrimaryProviderSetting(bool optionvalue)
        {
            OptionsRecord.SetOptionsValue(SignatureManagerSettingsSection, SignatureManagerSettingsKey, optionvalue);
        }
    }
}
