/*
 * Declares the settings use case: run it, build a model from settings and payment types, save, and
 * report unsaved changes.
 */
using System.Collections.Generic;
using Rallato.PaymentImport.Entities;
using Brivino.Pos.Entities;

namespace Rallato.PaymentImport.ImportSettings
{
    public interface IOnlinePaymentSettingsUseCase
    {
        void Execute();
        OnlinePaymentSettingsModel BuildOnlinePaymentSettingsModel(GeneralSettings onlinePaymentSettings, List<IPaymentType> paymentTypes);
        bool SaveSettings();
        bool SaveSettings(GeneralSettings generalSettings);
        bool HasUnsavedChanges();
    }
}
