using System;
using Newtonsoft.Json;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;

namespace Rallato.PaymentImport.DataAccess
{
    /// <summary>
    /// The online payment import settings: the practice's (payment type, adjustment type, posting
    /// rules) as JSON in admin.options, and whether this workstation shows the pending payments
    /// notice in its own settings (PaymentImport\DisplayNotification).
    /// </summary>
    public class GeneralSettingsDao : IGeneralSettingsDao
    {
        private const string Section = "OnlinePaymentSettings";
        private const string Key = "Data";

        public GeneralSettings LoadSettings()
        {
            GeneralSettings settings;
            try
            {
                var stored = OptionsRecord.GetOptionsValue(Section, Key, string.Empty);
                settings = string.IsNullOrWhiteSpace(stored) ? new GeneralSettings() : JsonConvert.DeserializeObject<GeneralSettings>(stored) ?? new GeneralSettings();
            }
            catch (Exception)
            {
                settings = new GeneralSettings();
            }
            settings.DisplayOnlinePaymentsNotificationOnThisMachine = RegFuncs.GetAppSettingsBool("PaymentImport", "DisplayNotification", true);
            return settings;
        }

        public void SaveSettings(GeneralSettings settings)
        {
            OptionsRecord.SetOptionsValue(Section, Key, JsonConvert.SerializeObject(settings));
            RegFuncs.WriteAppSettings("PaymentImport", "DisplayNotification", settings.DisplayOnlinePaymentsNotificationOnThisMachine ? 1 : 0);
        }
    }
}
