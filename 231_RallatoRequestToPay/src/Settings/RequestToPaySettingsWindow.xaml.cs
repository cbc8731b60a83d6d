/*
 * View contract for the request-to-pay settings screen, which also hands back its current view
 * model.
 */
using Rallato.WorldpaySettings;
using Brivino.Gui.Mvvm;
using System.Windows.Controls;

namespace Rallato.RequestToPay.Settings
{
    public interface IRequestToPaySettingsUserControl 
        : IView<RequestToPaySettingsViewModel>
    {
        RequestToPaySettingsViewModel GetViewModel();
    }
}
