/*
 * Shows the request-to-pay settings view with a new view model. That view model wraps the
 * already-loaded Worldpay settings view model and the services status. The data id is stamped onto
 * the Worldpay view model first, giving it the same id the use case loaded the Worldpay settings
 * with.
 */
using Rallato.RequestToPay.Entities;
using Rallato.WorldpaySettings;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;

namespace Rallato.RequestToPay.Settings
{
    public class RequestToPaySettingsPresenter
    {
        private readonly IRequestToPaySettingsUserControl requestToPaySettingsView;
        private readonly ICommandFactory commandFactory;

        public RequestToPaySettingsPresenter(IRequestToPaySettingsUserControl requestToPaySettingsView, ICommandFactory commandFactory)
        {
            this.requestToPaySettingsView = requestToPaySettingsView;
            this.commandFactory = commandFactory;
        }

        public void Present(WorldpaySettingsViewModel worldpaySettingsViewModel, RequestToPayServicesEnabledStatus requestToPayServicesEnabledStatus, IDataId dataId)
        {
            worldpaySettingsViewModel.DataId = dataId;
            requestToPaySettingsView.View(new RequestToPaySettingsViewModel(requestToPaySettingsView, commandFactory) 
                    { WorldpaySettingsViewModel = worldpaySettingsViewModel,
                      RequestToPayEnum = requestToPayServicesEnabledStatus
                    });
        }
    }
}
