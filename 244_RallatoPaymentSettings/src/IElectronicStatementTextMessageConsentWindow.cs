using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings
{
    /// <summary>The statements' text message consent window (062's ElectronicStatementTextMessageConsentWindow).</summary>
    public interface IElectronicStatementTextMessageConsentWindow : IView<object>
    {
    }
}
