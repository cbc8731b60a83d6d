namespace Rallato.PaymentSettings.Entities
{
    /// <summary>One tab of the payment settings window: QuickBill, Practice Pay, Request to Pay, import settings.</summary>
    public interface IPaymentSettingsModuleController
    {
        void LoadSettings();

        bool SaveSettings();

        bool HasUnsavedChanges();
    }
}
