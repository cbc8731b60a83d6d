/*
 * Handles an ECR ID already tied to a different serial number. It shows an error asking for a
 * unique ECR ID and returns Error, so nothing is saved. The port, ECR ID and serial number passed
 * in are ignored.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public class HandleEcrIdError : IHandleValidationResponse
    {
        private readonly IMessagePresenter messagePresenter;

        public HandleEcrIdError(IMessagePresenter messagePresenter)
        {
            this.messagePresenter = messagePresenter;
        }

        public UpdateDeviceResult Execute(string comPort, string ecrId, string serialNumber)
        {
            DisplayEcrIdError();

            return UpdateDeviceResult.Error;
        }

        private void DisplayEcrIdError()
        {
            messagePresenter.DisplayErrorMessage(CreateEcrIdErrorDetails());
        }

        private static MessageDetails CreateEcrIdErrorDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = @"The ECR ID specified is already in use with another PINpad. Each PINpad must be setup with a unique ECR ID.",
                ActionStep = @"Please enter a unique ECR ID for this PINpad and try again."
            };
        }
    }
}
