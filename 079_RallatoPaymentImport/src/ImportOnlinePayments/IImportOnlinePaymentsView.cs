using Brivino.Gui.Mvvm;

namespace Rallato.PaymentImport.ImportOnlinePayments
{
    /// <summary>The import window (097's ImportOnlinePaymentsView).</summary>
    public interface IImportOnlinePaymentsView : IView<ImportOnlinePaymentsViewModel>
    {
    }
}
