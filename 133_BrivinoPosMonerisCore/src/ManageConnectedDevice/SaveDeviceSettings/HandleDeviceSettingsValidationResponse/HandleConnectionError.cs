/*
 * Handles a device that could not be reached on the chosen port. Execute ignores its arguments and
 * shows an error under the application name suggesting another port or auto-detect. It returns
 * Error so nothing is saved.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public class HandleConnectionError : IHandleValidationResponse
    {
        private readonly IMessagePresenter messagePresenter;

        public HandleConnectionError(IMessagePresenter messagePresenter)
        {
            this.messagePresenter = messagePresenter;
        }

        public UpdateDeviceResult Execute(string comPort, string ecrId, string serialNumber)
        {
            DisplayConnectionError();

            // The dialog's result check does not act on Error, so the dialog stays open for the
            // user to pick another port.
            return UpdateDeviceResult.Error;
        }

        private void DisplayConnectionError()
        {
            messagePresenter.DisplayErrorMessage(CreateConnectionErrorDetails());
        }

        private static MessageDetails CreateConnectionErrorDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = @"An invalid COM port has been specified for your PINPad device.",
                ActionStep = @"Please select the correct COM port corresponding to your PINPad device or click Auto-Detect Device to automatically detect the COM port for you."
            };
        }
    }
}
