/*
 * Passes device add, edit and list requests unchanged to the injected use case and returns its
 * response. The controller keeps no state of its own besides that use case.
 */
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices
{
    public partial class ManageConnectedDeviceController
    {

        private readonly IManageConnectedDeviceUseCase manageConnectedDeviceUseCase;


        public ManageConnectedDeviceController(IManageConnectedDeviceUseCase manageConnectedDeviceUseCase)
        {
            this.manageConnectedDeviceUseCase = manageConnectedDeviceUseCase;
        }


        public ManageConnectedDeviceResponse AddDevice(IInvoker invoker, IDataId dataId)
        {
            return manageConnectedDeviceUseCase.AddDevice(invoker, dataId);
        }

        /// <summary>
        /// selectedLaneId chooses the lane whose settings are edited. With
        /// ManageConnectedDeviceUseCase, a null device lookup for that lane opens the form for a
        /// new lane instead.
        /// </summary>
        public ManageConnectedDeviceResponse EditDevice(IInvoker invoker, IDataId dataId, int selectedLaneId)
        {
            return manageConnectedDeviceUseCase.EditDevice(invoker, dataId, selectedLaneId);
        }

        /// <summary>
        /// Reads the device list again without changing anything.
        /// </summary>
        public ManageConnectedDeviceResponse GetUpdatedDeviceList(IDataId dataId)
        {
            return manageConnectedDeviceUseCase.GetUpdatedDeviceList(dataId);
        }
    }
}
