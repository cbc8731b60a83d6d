namespace Rallato.PaymentSettings.Entities
{
    /// <summary>Opens the statements' text message consent window (244's ShowConsentService).</summary>
    public interface IShowConsentService
    {
        void Execute();
    }
}
