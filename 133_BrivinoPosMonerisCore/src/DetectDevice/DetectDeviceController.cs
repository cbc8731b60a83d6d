/*
 * Drives device detection from the UI side. Execute first asks the user to confirm through a
 * warning dialog; without a Yes answer it returns a Cancelled result. On Yes, detection runs on a
 * worker thread, which stores its result in detectDeviceResults and closes the device status
 * display. Meanwhile the calling thread shows that display and then joins the worker, so the
 * stored result is read only after the worker finishes.
 */
using System;
using System.Threading;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.DetectDevice
{
    public class DetectDeviceController
    {
        private readonly DetectDeviceUseCase detectDeviceUseCase;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly IMessagePresenter messagePresenter;
        /// <summary>
        /// Set only when the user answers Yes to the warning dialog.
        /// </summary>
        private bool continueDetectingDevice;
        private DetectDeviceResults detectDeviceResults;

        public static IFactory<DetectDeviceController> Factory { get; set; }

        public DetectDeviceController(DetectDeviceUseCase detectDeviceUseCase, IDeviceStatusPresenter deviceStatusPresenter, IMessagePresenter messagePresenter)
        {
            this.detectDeviceUseCase = detectDeviceUseCase;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.messagePresenter = messagePresenter;
        }

        public DetectDeviceResults Execute()
        {
            DisplayDetectDeviceWarning();
            if (continueDetectingDevice)
            {
                // The worker is started before PresentDeviceStatus so that it can call
                // CloseDeviceStatus once detection finishes.
                Thread detectDeviceThread = StartDetectingDevice();
                deviceStatusPresenter.PresentDeviceStatus();
                detectDeviceThread.Join();
                // Only a failure shows an error. A found device has a port and a null Message,
                // while DetectDeviceUseCase's failure result has an empty port and a non-null
                // Message.
                if (String.IsNullOrEmpty(detectDeviceResults.ComPortDeviceIsOn) && detectDeviceResults.Message != null)
                {
                    messagePresenter.DisplayErrorMessage(detectDeviceResults.Message);
                }
                return detectDeviceResults;
            }
            return new DetectDeviceResults { Result = DetectDeviceResults.DetectDeviceResult.Cancelled };
        }

        private void DisplayDetectDeviceWarning()
        {
            BrivinoDialogResult result = messagePresenter.DisplayWarnMessage(CreateWarningMessage());
            if (result == BrivinoDialogResult.Yes)
            {
                continueDetectingDevice = true;
            }
        }

        private MessageDetails CreateWarningMessage()
        {
            return new MessageDetails
            {
                ActionStep = "Click OK to detect the device.",
                Message = "Before continuing, please make sure that the PINpad device is plugged into the computer" +
                          " and wait for its screen to say 'INIT REQUIRED', 'LOGON REQUIRED', or 'WELCOME'.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }

        private Thread StartDetectingDevice()
        {
            const string detectDeviceThreadName = "DeviceDetectionThread";
            var detectDeviceThread = new Thread(() =>
            {
                detectDeviceResults = detectDeviceUseCase.DetectDevice();
                deviceStatusPresenter.CloseDeviceStatus();
            }) { Name = detectDeviceThreadName };
            detectDeviceThread.Start();
            return detectDeviceThread;
        }
    }
}
