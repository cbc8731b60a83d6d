namespace Rallato.PaymentSettings.Entities
{
    /// <summary>Opens the payment settings window (244's PaymentSettingsController).</summary>
    public interface IPaymentSettingsController
    {
        void Execute();

        void Execute(int tab);
    }
}
