using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    /// <summary>The consent history dialog (062's ConsentHistoryView, which takes any view model).</summary>
    public interface IConsentHistoryView : IView<object>
    {
    }
}
