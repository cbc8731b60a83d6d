/*
 * Validates the manage-device form and, when the COM port, description and idle message flags all
 * pass, updates the existing serial lane through the update use case on the calling thread, with
 * no status display. Errors become dialogs instead of exceptions: a SaveDeviceException shows its
 * own message, and anything else is logged and shows a generic triPOS communication message. Every
 * path other than a completed update returns NotSaved.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using System;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class ValidateAndUpdateConnectedDeviceUseCase
    {
        private readonly IUpdateSerialLaneUseCase updateSerialLaneUseCase;
        private readonly IMessagePresenter messagePresenter;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ValidateAndUpdateConnectedDeviceUseCase));

        public ValidateAndUpdateConnectedDeviceUseCase(IUpdateSerialLaneUseCase updateSerialLaneUseCase, IMessagePresenter messagePresenter)
        {
            this.updateSerialLaneUseCase = updateSerialLaneUseCase;
            this.messagePresenter = messagePresenter;
        }

        public SaveSettingsResult Execute(ManageConnectedDeviceViewModel manageConnectedDeviceViewModel)
        {
            // A failed flag returns NotSaved without showing a message.
            if (manageConnectedDeviceViewModel.SelectedComPortIsValid)
            {
                if (manageConnectedDeviceViewModel.DescriptionIsValid)
                {
                    if (manageConnectedDeviceViewModel.IdleScreenMessageIsValid)
                    {
                        try
                        {
                            // Returns the update use case's result directly; the lane id sent is
                            // the one already held in the view model.
                            return updateSerialLaneUseCase.Execute(manageConnectedDeviceViewModel.DataId, new Device
                            {
                                ComPort = manageConnectedDeviceViewModel.SelectedComPort,
                                Description = manageConnectedDeviceViewModel.Description,
                                Driver = manageConnectedDeviceViewModel.SelectedPinPadDriver,
                                IdleScreenMessage = manageConnectedDeviceViewModel.IdleScreenMessage,
                                LaneId = manageConnectedDeviceViewModel.LaneId,
                                TerminalId = manageConnectedDeviceViewModel.TerminalId,
                            });
                        }
                        catch (SaveDeviceException ex)
                        {
                            // Shows, for example, 'Error updating device settings: PinPad device
                            // is not supported.' when triPOS reports the driver field as required.
                            ShowUpdateDeviceException(ex);
                        }
                        catch (Exception ex)
                        {
                            // Only unexpected exceptions are logged; a SaveDeviceException is
                            // shown without logging.
                            log.Error("Error updating serial lane", ex);
                            ShowErrorMessage();
                        }
                    }
                }
            }
            return SaveSettingsResult.NotSaved;
        }

        private void ShowUpdateDeviceException(SaveDeviceException saveDeviceException)
        {
            var messageDetails = new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = $"Error updating device settings: {saveDeviceException.Message}"
            };
            messagePresenter.DisplayErrorMessage(messageDetails);
        }

        /// <summary>
        /// Same wording as the create flow's generic dialog.
        /// </summary>
        private void ShowErrorMessage()
        {
            var messageDetails = new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = $"Unable to communicate with triPOS.",
                ActionStep = $"This issue may be resolved by restarting Windows. If the problem persists, please contact the {BrivinoProductFactory.SupportName} team at {BrivinoProductFactory.SupportPhoneNumber} and press the option for Support.",
            };
            messagePresenter.DisplayErrorMessage(messageDetails);
        }
    }
}
