/*
 * Key-exchange variant used when the user asks for an update. It asks a yes/no warning that setup
 * can take several minutes and proceeds only on Yes. It differs from the required variant only in
 * the message text.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.HandleDeviceSettingsValidationResponse
{
    public class HandleDeviceUpdateRequested : HandleDeviceUpdate
    {
        public HandleDeviceUpdateRequested(SaveDeviceSettingsUseCase saveDeviceSettingsUseCase, IMessagePresenter messagePresenter, IDeviceStatusPresenter deviceStatusPresenter, KeyExchangeUseCase keyExchangeUseCase) : base(saveDeviceSettingsUseCase, messagePresenter, deviceStatusPresenter, keyExchangeUseCase)
        {
        }

        protected override bool DoesUserWantToUpdateTheDevice()
        {
            // Any answer other than Yes makes the base class return Error without touching the
            // device.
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
                Message = @"The PINpad will be setup and updated. This can take several minutes to complete.",
                ActionStep = @"Would you like to continue?"
            };
        }
    }
}
