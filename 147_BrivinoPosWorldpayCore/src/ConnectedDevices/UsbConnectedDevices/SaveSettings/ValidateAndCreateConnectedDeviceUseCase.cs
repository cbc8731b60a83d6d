/*
 * Validates the manage-device form and creates a new serial lane while a device status display is
 * shown. Execute checks the COM port, description and idle message flags. CreateNewLane then runs
 * the lane creation on a separate task, shows the status display on the calling thread and waits
 * for the task's result. Inside the task, SaveDeviceException, TimeoutException and any other
 * exception are each mapped to a result after closing the status display and showing a matching
 * error dialog.
 */
using System;
using System.Threading.Tasks;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class ValidateAndCreateConnectedDeviceUseCase
    {
        private readonly ICreateSerialLaneUseCase createSerialLaneUseCase;
        private readonly IMessagePresenter messagePresenter;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ValidateAndCreateConnectedDeviceUseCase));

        public ValidateAndCreateConnectedDeviceUseCase(ICreateSerialLaneUseCase createSerialLaneUseCase, IMessagePresenter messagePresenter, IDeviceStatusPresenter deviceStatusPresenter)
        {
            this.createSerialLaneUseCase = createSerialLaneUseCase;
            this.messagePresenter = messagePresenter;
            this.deviceStatusPresenter = deviceStatusPresenter;
        }

        public SaveSettingsResult Execute(ManageConnectedDeviceViewModel manageConnectedDeviceViewModel)
        {
            // Any failed validation flag skips creation and returns NotSaved, with no dialog from
            // this class.
            if (manageConnectedDeviceViewModel.SelectedComPortIsValid)
            {
                if (manageConnectedDeviceViewModel.DescriptionIsValid)
                {
                    if (manageConnectedDeviceViewModel.IdleScreenMessageIsValid)
                    {
                        try
                        {
                            return CreateNewLane(manageConnectedDeviceViewModel);
                        }
                        catch
                        {
                            // Catches exceptions that escape CreateNewLane, for example from the
                            // presenter calls, or an AggregateException from Wait if a handler
                            // inside the task throws. It shows the generic communication dialog
                            // and falls through to NotSaved.
                            ShowErrorMessage();
                        }
                    }
                }
            }
            return SaveSettingsResult.NotSaved;
        }

        private SaveSettingsResult CreateNewLane(ManageConnectedDeviceViewModel manageConnectedDeviceViewModel)
        {
            // Puts the status display into its setting-up state before the work starts, so it is
            // ready when it is shown below.
            deviceStatusPresenter.DeviceIsSettingUp();
            // The presenter is also passed into the create use case, which can drive the same
            // display while the task runs.
            var createNewSerialLane = Task.Factory.StartNew(() =>
            {
                try
                {
                    return CreateNewSerialLane(manageConnectedDeviceViewModel);
                }
                catch (SaveDeviceException ex)
                {
                    return HandleSaveDeviceException(ex);
                }
                catch (TimeoutException)
                {
                    return HandleTimeoutException();
                }
                catch (Exception ex)
                {
                    log.Error("Unable to create new serial lane", ex);
                    return HandleException();
                }
            });
            // Shown on the calling thread while the task runs; each path inside the task closes it
            // again through CloseDeviceStatus.
            deviceStatusPresenter.PresentDeviceStatus();
            // Blocks until the task finishes. Because the task body catches every Exception,
            // Result is normally the mapped SaveSettingsResult rather than a rethrown fault.
            createNewSerialLane.Wait();
            return createNewSerialLane.Result;
        }

        private SaveSettingsResult HandleSaveDeviceException(SaveDeviceException ex)
        {
            deviceStatusPresenter.CloseDeviceStatus();
            ShowSaveDeviceException(ex);
            return SaveSettingsResult.NotSaved;
        }

        private SaveSettingsResult HandleTimeoutException()
        {
            deviceStatusPresenter.CloseDeviceStatus();
            ShowTimeoutException();
            // Unlike the other two handlers, a timeout returns Saved, after closing the display
            // and showing the COM-port troubleshooting steps.
            return SaveSettingsResult.Saved;
        }

        private SaveSettingsResult HandleException()
        {
            deviceStatusPresenter.CloseDeviceStatus();
            ShowErrorMessage();
            return SaveSettingsResult.NotSaved;
        }
        /// <summary>
        /// Copies the form fields into a Device, while the dataId travels separately to select
        /// settings and triPOS headers. The display is closed here on success; when Execute throws,
        /// this close is skipped and the matching handler closes the display.
        /// </summary>
        private SaveSettingsResult CreateNewSerialLane(ManageConnectedDeviceViewModel manageConnectedDeviceViewModel)
        {
            var result = createSerialLaneUseCase.Execute(manageConnectedDeviceViewModel.DataId, new Device
            {
                ComPort = manageConnectedDeviceViewModel.SelectedComPort,
                Description = manageConnectedDeviceViewModel.Description,
                Driver = manageConnectedDeviceViewModel.SelectedPinPadDriver,
                IdleScreenMessage = manageConnectedDeviceViewModel.IdleScreenMessage,
                LaneId = manageConnectedDeviceViewModel.LaneId,
                TerminalId = manageConnectedDeviceViewModel.TerminalId,
            }, deviceStatusPresenter);
            deviceStatusPresenter.CloseDeviceStatus();
            return result;
        }

        private void ShowSaveDeviceException(SaveDeviceException saveDeviceException)
        {
            var messageDetails = new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message = $"Error saving device settings: {saveDeviceException.Message}"
            };
            messagePresenter.DisplayErrorMessage(messageDetails);
        }

        /// <summary>
        /// Generic dialog used both for unexpected exceptions inside the task and for failures
        /// caught in Execute.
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

        private void ShowTimeoutException()
        {
            // The application name is read once and inserted into the title and into steps 1 and
            // 2.
            var applicationName = BrivinoProductFactory.ApplicationName;
            var messageDetails = new MessageDetails
            {
                Title = applicationName,
                Message = $"triPos is taking longer than expected to add the device.",
                ActionStep = "This may be the result of selecting an invalid COM port for the device or the program is unable to communicate with triPOS.\r\n\r\n" +
                             "Please try the following to correct the issue:\r\n" +
                             "  1. Close " + applicationName + " settings\r\n" +
                             "  2. Open " + applicationName + " settings\r\n" +
                             "  3. Select 'Manage Device'\r\n" +
                             "  4. Verify the correct COM port is selected for the payment device\r\n" +
                             "  5. Verify the Description has been entered for the device and click OK\r\n\r\n" +
                             "If the above steps do not resolve the issue, it may be necessary to restart Windows and then retry steps 2-3 from the above list.\r\n\r\n" +
                             $"If the problem persists, please contact the {BrivinoProductFactory.SupportName} team at {BrivinoProductFactory.SupportPhoneNumber} and press the option for Support.",
            };
            messagePresenter.DisplayErrorMessage(messageDetails);
        }
    }
}
