/*
 * Pass-through entry point that hands a manage-device view model to
 * ValidateAndCreateConnectedDeviceUseCase and returns its save result. Instances are obtained
 * through the settable static Factory.
 */
using Brivino.Core;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class ValidateAndCreateConnectedDeviceController
    {
        private readonly ValidateAndCreateConnectedDeviceUseCase useCase;

        public static IFactory<ValidateAndCreateConnectedDeviceController> Factory { get; set; }

        public ValidateAndCreateConnectedDeviceController(ValidateAndCreateConnectedDeviceUseCase useCase)
        {
            this.useCase = useCase;
        }

        public SaveSettingsResult Execute(ManageConnectedDeviceViewModel manageConnectedDeviceViewModel)
        {
            return useCase.Execute(manageConnectedDeviceViewModel);
        }
    }
}
