/*
 * Builds a view model from a cloud device model and hands it to the device view, with the adding
 * flag deciding whether the dialog works as a new-device form or an edit form.
 */
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Entities;
using System.Collections.Generic;
using System.ComponentModel;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class TriPosCloudDevicePresenter
    {
        readonly ITriPosDeviceView triPosDeviceView;

        public TriPosCloudDevicePresenter(ITriPosDeviceView triPosDeviceView)
        {
            this.triPosDeviceView = triPosDeviceView;
        }

        /// <summary>
        /// The model's fields are copied unchanged; addingDevice becomes IsNewDevice, which in the
        /// view model shows the activation code and hides the lane id.
        /// </summary>
        public void Present(IInvoker invoker, TriPosCloudDeviceModel model, bool addingDevice)
        {
            var viewModel = BuildViewModel(invoker, model, addingDevice);
            triPosDeviceView.View(viewModel);
        }

        TriPosCloudDeviceViewModel BuildViewModel(IInvoker invoker, TriPosCloudDeviceModel triPosCloudDeviceModel, bool addingDevice)
        {
            return new TriPosCloudDeviceViewModel(invoker)
            {
                Description = triPosCloudDeviceModel.Description,
                LaneId = triPosCloudDeviceModel.LaneId,
                IdleMessage = triPosCloudDeviceModel.IdleMessage,
                ActivationCode = triPosCloudDeviceModel.ActivationCode,
                IsNewDevice = addingDevice,
                DataId = triPosCloudDeviceModel.DataId
            };
        }

        /// <summary>
        /// Wraps the port presentations in a BindingList so a bound view can observe additions and
        /// removals.
        /// </summary>
        BindingList<ComPortViewModel> BuildComPortsViewModel(HashSet<ComPort> availablePorts)
        {
            var availablePortPresentations = ComPortPresenter.GetAvailablePortsPresentation(availablePorts);
            return new BindingList<ComPortViewModel>(availablePortPresentations);
        }

    }
}
