/*
 * Turns the use case's model into a view model bound to the given invoker and hands it straight to
 * the view. Both lists are wrapped in BindingList so the view can bind to them. COM ports are
 * first converted to display entries through ComPortPresenter. The presenter keeps no state
 * between calls apart from the view it was constructed with.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.ComPorts;
using ComPort = Brivino.Pos.Entities.ComPort;


namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public class ManageConnectedDevicePresenter : IManageConnectedDevicePresenter
    {
        private readonly IManageConnectedDeviceView manageConnectedDeviceView;

        public ManageConnectedDevicePresenter(IManageConnectedDeviceView manageConnectedDeviceView)
        {
            this.manageConnectedDeviceView = manageConnectedDeviceView;
        }

        public void Present(IInvoker invoker, ManageConnectedDeviceModel model)
        {
            var viewModel = BuildViewModel(invoker, model);
            manageConnectedDeviceView.View(viewModel);
        }

        private ManageConnectedDeviceViewModel BuildViewModel(IInvoker invoker, ManageConnectedDeviceModel manageConnectedDeviceModel)
        {
            // The invoker goes to the view model's base class; everything else is copied field by
            // field from the model.
            return new ManageConnectedDeviceViewModel(invoker)
            {
                Description = manageConnectedDeviceModel.Description,
                SelectedPinPadDriver = manageConnectedDeviceModel.SelectedPinPadDriver,
                AvailablePinPads = new BindingList<Pos.Entities.PinPad>(manageConnectedDeviceModel.AvailablePinPads),
                ComPorts = BuildComPortsViewModel(manageConnectedDeviceModel.AvailableComPorts),
                LaneId = manageConnectedDeviceModel.LaneId,
                IdleScreenMessage = manageConnectedDeviceModel.IdleScreenMessage,
                IsNewLane = manageConnectedDeviceModel.IsNewLane,
                TerminalId = manageConnectedDeviceModel.TerminalId,
                SelectedComPort = manageConnectedDeviceModel.ComPort,
                DataId = manageConnectedDeviceModel.DataId
            };
        }

        private BindingList<ComPortViewModel> BuildComPortsViewModel(HashSet<ComPort> availablePorts)
        {
            return new BindingList<ComPortViewModel>(ComPortPresenter.GetAvailablePortsPresentation(availablePorts));
        }
    }
}
