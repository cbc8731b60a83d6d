using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    /// <summary>The delivery method dialog (062's DeliveryMethodView).</summary>
    public interface IDeliveryMethodView : IView<LaunchDeliveryMethodDialogViewModel>
    {
    }
}
