/*
 * Sets up a connected PINpad for a Moneris store. It first checks that a store ID and API token
 * are present and that the user confirms a warning. It then detects the device on a background
 * thread while the device status view is shown, and passes the detected ECR ID, COM port and
 * serial number with the account settings to the manage use case. The list of paired serial
 * numbers and ECR IDs that the use case returns is kept on the instance and placed in every result
 * built afterwards, whatever its error code.
 */
using System.Collections.Generic;
using System.Threading;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.DetectDevice;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDeviceController : IManageConnectedDeviceController
    {
        /// <summary>
        /// Static factory that callers such as the settings view model use to obtain a controller;
        /// it has to be assigned before Make is called on it.
        /// </summary>
        public static IFactory<IManageConnectedDeviceController> Factory { get; set; }

        private readonly ManageConnectedDeviceUseCase manageConnectedDeviceUseCase;
        private readonly DetectDeviceUseCase detectDeviceUseCase;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly IMessagePresenter messagePresenter;

        /// <summary>
        /// Written by the detection thread and read when the request is built; DetectDevice joins
        /// that thread first, so the read sees the stored result.
        /// </summary>
        private DetectDeviceResults detectDeviceResults;
        /// <summary>
        /// Set only by ManageConnectedDevice, so it is null until a run on this instance gets that
        /// far.
        /// </summary>
        private List<SerialNumberEcrIdPair> pairedDevices;

        public ManageConnectedDeviceController(ManageConnectedDeviceUseCase manageConnectedDeviceUseCase,
                                               DetectDeviceUseCase detectDeviceUseCase,
                                               IDeviceStatusPresenter deviceStatusPresenter, IMessagePresenter messagePresenter)
        {
            this.manageConnectedDeviceUseCase = manageConnectedDeviceUseCase;
            this.detectDeviceUseCase = detectDeviceUseCase;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.messagePresenter = messagePresenter;
        }

        public ManageConnectedDeviceResult Execute(string storeId, string apiToken)
        {
            if (AreMonerisAccountSettingsInValid(storeId, apiToken))
            {
                return BuildManageConnectedDeviceResult(ManageConnectedDeviceResult.ErrorCode.ValidationError);
            }
            // Only an OK answer continues; any other dialog result is reported as UserCancelled,
            // and neither detection nor the manage use case is called.
            if (messagePresenter.DisplayWarnMessage(CreateWarningMessageDetails()) == BrivinoDialogResult.OK)
            {
                // Detection has to finish first because the request built in the next step reads
                // detectDeviceResults.
                DetectDevice();
                ManageConnectedDevice(storeId, apiToken);
                return BuildManageConnectedDeviceResult(ManageConnectedDeviceResult.ErrorCode.NoError);
            }
            return BuildManageConnectedDeviceResult(ManageConnectedDeviceResult.ErrorCode.UserCancelled);
        }

        /// <summary>
        /// Every result carries pairedDevices as it stands, so a validation error or cancellation
        /// can still return pairs from an earlier successful run on this instance.
        /// </summary>
        private ManageConnectedDeviceResult BuildManageConnectedDeviceResult(ManageConnectedDeviceResult.ErrorCode errorCode)
        {
            return new ManageConnectedDeviceResult
            {
                Error = errorCode,
                SerialNumberEcrIdPairs = pairedDevices
            };
        }

        /// <summary>
        /// Null and empty strings both count as invalid, so the warning dialog is never shown
        /// unless both values are present.
        /// </summary>
        private static bool AreMonerisAccountSettingsInValid(string storeId, string apiToken)
        {
            return string.IsNullOrEmpty(storeId) || string.IsNullOrEmpty(apiToken);
        }

        private static MessageDetails CreateWarningMessageDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message =
@"The settings will be saved if you continue. Please make sure that the PINpad device is plugged into the computer and wait for its screen to say 'INIT REQUIRED', 'LOGON REQUIRED', or 'WELCOME' before continuing.",
                ActionStep = "Click OK to save the settings and continue to setup and or update the device."
            };
        }

        /// <summary>
        /// Starts detection, shows the device status, then blocks on Join until the worker thread
        /// has stored its results.
        /// </summary>
        private void DetectDevice()
        {
            Thread detectDeviceThread = StartDetectingDevice();
            deviceStatusPresenter.PresentDeviceStatus();
            detectDeviceThread.Join();
        }

        private Thread StartDetectingDevice()
        {
            var detectDeviceThread = new Thread(() =>
            {
                // The worker asks the status presenter to close once detection returns, so the
                // calling thread does not close it.
                detectDeviceResults = detectDeviceUseCase.DetectDevice();
                deviceStatusPresenter.CloseDeviceStatus();
            })
            {
                Name = "DeviceDetectionThread"
            };
            detectDeviceThread.Start();
            return detectDeviceThread;
        }

        private void ManageConnectedDevice(string storeId, string apiToken)
        {
            ManageConnectedDeviceRequest manageConnectedDeviceRequest = CreateManageConnectedDeviceRequest(storeId, apiToken);
            pairedDevices = manageConnectedDeviceUseCase.Execute(manageConnectedDeviceRequest);
        }
        private ManageConnectedDeviceRequest CreateManageConnectedDeviceRequest(string storeId, string apiToken)
        {
            return new ManageConnectedDeviceRequest
            {
                StoreId = storeId,
                ApiToken = apiToken,
                EcrId = detectDeviceResults.EcrId,
                ComPort = detectDeviceResults.ComPortDeviceIsOn,
                SerialNumber = detectDeviceResults.SerialNumber
            };
        }
    }
}
