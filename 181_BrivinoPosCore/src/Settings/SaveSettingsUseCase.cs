/*
 * Applies the edited settings to the stored global settings and the stored terminal settings, then
 * saves both. Execute loads and updates each part first, and writes only after both are built. Any
 * exception along the way is logged and reported as NotSaved instead of being thrown. Global
 * settings are stored per data id, while terminal settings come from the local settings service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class SaveSettingsUseCase : ISaveSettingsUseCase
    {
        private readonly IGlobalSettingsService globalSettingsService;
        private readonly ILocalDorroRixSettingsService localDorroRixSettingsService;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof (SaveSettingsUseCase));

        public SaveSettingsUseCase(IGlobalSettingsService globalSettingsService, ILocalDorroRixSettingsService localDorroRixSettingsService)
        {
            this.globalSettingsService = globalSettingsService;
            this.localDorroRixSettingsService = localDorroRixSettingsService;
        }

        /// <summary>
        /// Both updates run before any write, so a failure while loading stops before anything is
        /// saved.
        /// </summary>
        public SaveSettingsResult Execute(SettingsModel settingsModel)
        {
            try
            {
                var globalSettings = UpdateGlobalSettings(settingsModel);
                var localSettings = UpdateLocalDorroRixSettings(settingsModel);
                // The global settings are written before the local ones. If the local save throws,
                // the global write has already happened and the result is still NotSaved.
                SaveSettings(settingsModel.DataId, globalSettings, localSettings);
                return SaveSettingsResult.Saved;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Save settings has failed with exception: {0}", ex));
                return SaveSettingsResult.NotSaved;
            }
        }

        private GlobalSettings UpdateGlobalSettings(SettingsModel settingsModel)
        {
            // Starts from the stored global settings and overwrites only the five fields below.
            // Every other field keeps its stored value.
            var globalSettings = globalSettingsService.GetGlobalSettings(settingsModel.DataId);
            globalSettings.PrintCustomReceiptFooter = settingsModel.PrintCustomReceiptFooter;
            globalSettings.CustomReceiptFooter = settingsModel.CustomReceiptFooter;
            globalSettings.PrintReceiptOption = settingsModel.SelectedPrintReceiptOption;
            globalSettings.PaymentTypeIDs = GetGlobalSettingsPaymentTypes(settingsModel);
            globalSettings.PaymentAgreementPaymentType = settingsModel.PaymentAgreementPaymentType;
            return globalSettings;
        }

        private static List<byte> GetGlobalSettingsPaymentTypes(SettingsModel settingsModel)
        {
            // Keeps the ids of the flagged types. For example, types 1 (flagged), 4 (unflagged)
            // and 7 (flagged) give [1, 7]. A null PaymentTypes throws here, and Execute turns that
            // into NotSaved.
            return settingsModel.PaymentTypes.Where(paymentType => paymentType.DorroRixPayment).Select(paymentType => paymentType.Id).ToList();
        }

        private TerminalSettings UpdateLocalDorroRixSettings(SettingsModel settingsModel)
        {
            // With TerminalSettingsService behind the interface, a failed load yields a new
            // default TerminalSettings. Only the printer and signing flag are then set on it
            // before saving.
            var localDorroRixSetttings = localDorroRixSettingsService.GetLocalDorroRixSettings();
            localDorroRixSetttings.ReceiptPrinter = settingsModel.ReceiptPrinter;
            localDorroRixSetttings.SignTransaction = settingsModel.SignTransaction;
            return localDorroRixSetttings;
        }


        private void SaveSettings(IDataId dataId, GlobalSettings globalSettings, TerminalSettings terminalSettings)
        {
            globalSettingsService.SaveGlobalSettings(dataId, globalSettings);
            localDorroRixSettingsService.SaveLocalDorroRixSettings(terminalSettings);
        }
    }
}
