/*
 * Key-exchange variant used when validation finds the device must be updated before its settings
 * can be saved. It warns that an update is required and may take several minutes, and proceeds
 * only on Yes. It differs from the requested variant only in the message text.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public class HandleDeviceUpdateRequired : HandleDeviceUpdate
    {
        public HandleDeviceUpdateRequired(SaveDeviceSettingsUseCase saveDeviceSettingsUseCase, IMessagePresenter messagePresenter, IDeviceStatusPresenter deviceStatusPresenter, KeyExchangeUseCase keyExchangeUseCase) : base(saveDeviceSettingsUseCase, messagePresenter, deviceStatusPresenter, keyExchangeUseCase)
        {
        }

        protected override bool DoesUserWantToUpdateTheDevice()
        {
            // Declining means the base class returns Error, so the changed ECR ID is not saved.
            return DisplayDeviceUpdateWarning() == BrivinoDialogResult.Yes;
        }

        private BrivinoDialogResult DisplayDeviceUpdateWarning()
        {
            return MessagePresenter.WarnUserWithQuestion(CreateDeviceUpdateWarningMessage());
        }

        private static MessageDetails CreateDeviceUpdateWarningMessage()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = @"An update of the PINpad device is required to continue. This can take several minutes to complete.",
                ActionStep = @"Would you like to continue?"
            };
        }
    }
}
