/*
 * Turns a connected-device model into a view model and hands it to the view: Present builds the
 * view model, then passes it to the view's View method. The view also serves as the view model's
 * invoker. The port list is wrapped in a BindingList so bound controls follow changes. A device
 * counts as detected only when the model carries a non-empty COM port.
 */
using System.Linq;
using Brivino.Pos.Core.ComPorts;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDevicePresenter : IManageConnectedDevicePresenter
    {
        private readonly IManageConnectedDeviceView view;

        public ManageConnectedDevicePresenter(IManageConnectedDeviceView view)
        {
            this.view = view;
        }

        public void Present(ManageConnectedDeviceModel model)
        {
            var viewModel = BuildViewModel(model);
            view.View(viewModel);
        }

        private ManageConnectedDeviceViewModel BuildViewModel(ManageConnectedDeviceModel model)
        {
            return new ManageConnectedDeviceViewModel(view)
            {
                SerialNumber = model.SerialNumber,
                EcrId = model.EcrId,
                AvailableComPorts = BuildAvailableComPortsForViewModel(model.AvailableComPorts),
                SelectedComPort = model.ComPort,
                DeviceDetected = !string.IsNullOrEmpty(model.ComPort)
            };
        }

        private static System.ComponentModel.BindingList<ComPortViewModel> BuildAvailableComPortsForViewModel(System.Collections.Generic.IEnumerable<Entities.ComPort> availableComPorts)
        {
            return new System.ComponentModel.BindingList<ComPortViewModel>(
                ComPortPresenter.GetAvailablePortsPresentation(availableComPorts).ToList());
        }
    }
}
