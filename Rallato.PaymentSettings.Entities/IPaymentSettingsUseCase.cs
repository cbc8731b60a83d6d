namespace Rallato.PaymentSettings.Entities
{
    /// <summary>Shows the payment settings window on a tab (244's PaymentSettingsUseCase).</summary>
    public interface IPaymentSettingsUseCase
    {
        void ShowSettingsTab(int paymentSettingsTab);
    }
}
