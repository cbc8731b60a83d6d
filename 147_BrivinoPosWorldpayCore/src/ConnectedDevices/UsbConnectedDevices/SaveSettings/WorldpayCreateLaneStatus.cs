/*
 * Waits for triPOS to finish creating a lane by polling the device status and reading the triPOS
 * verbose log, until success, time-out or a user cancel. Execute loads the timing and retry
 * settings, then loops. A short phase queries the device status a configured number of times. On
 * the first pass only, it checks the log for an application-version entry to decide whether a
 * device update has started. A long phase then rereads the log for the latest pin pad
 * configuration entry naming the lane. The retry counter, cancel flag and token source live in
 * fields shared by these methods and are reset at the start of each Execute.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.LogFile;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class WorldpayCreateLaneStatus
    {
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private LocalWorldpaySettings localWorldpaySettings;
        private readonly IVerboseLogFileDao verboseLogFileDao;
        private int tries;
        private bool userCanceled;
        private CancellationTokenSource cancellationTokenSource;

        public WorldpayCreateLaneStatus(ILocalWorldpaySettingsDao localWorldpaySettingsDao,
            ITriPosService triPosService, ITriPosHeaderData triPosHeaderData, IVerboseLogFileDao verboseLogFileDao)
        {
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
            this.verboseLogFileDao = verboseLogFileDao;
        }

        /// <summary>
        /// Bound to the status display's button: it sets the flag checked by each of the three
        /// loops and cancels the token, so any running delay ends at once.
        /// </summary>
        private void UserCanceled()
        {
            userCanceled = true;
            cancellationTokenSource.Cancel();
        }

        public CreateLaneStatus Execute(IDataId dataId, int laneId, IDeviceStatusPresenter deviceStatusPresenter)
        {
            SetupUserCloseButton(deviceStatusPresenter);
            localWorldpaySettings = localWorldpaySettingsDao.Load(dataId);
            tries = 0;
            do
            {
                if (userCanceled)
                {
                    // After a cancel, one direct status query decides between Success and Unknown.
                    return GetDeviceStatus(dataId, laneId);
                }

                var laneCreateStatus = ShortWaitForLaneCreation(dataId, laneId);
                if (laneCreateStatus == CreateLaneStatus.Success)
                {
                    return CreateLaneStatus.Success;
                }

                // The firmware-update check runs only on the first pass; a missing 'Application
                // Version:' entry ends the wait as TimedOut.
                if (tries == 0)
                {
                    deviceStatusPresenter.DeviceIsUpdating();
                    if (CheckIfStartedADeviceUpdate() == CreateLaneStatus.TimedOut)
                    {
                        return CreateLaneStatus.TimedOut;
                    }
                }

                // A Found result keeps looping while tries is below the limit, which repeats the
                // short phase. NotFound means the log-read limit was used up.
                if (!userCanceled && LongWaitForLaneCreation(laneId, deviceStatusPresenter) == ConnectionStatus.NotFound)
                {
                    return CreateLaneStatus.TimedOut;
                }
            } while (tries < localWorldpaySettings.NumberOfTimesToCheckLogForLaneCreation);

            return CreateLaneStatus.TimedOut;
        }

        private void SetupUserCloseButton(IDeviceStatusPresenter deviceStatusPresenter)
        {
            userCanceled = false;
            cancellationTokenSource = new CancellationTokenSource();
            deviceStatusPresenter.SetUserInputButtonCommand(UserCanceled);
        }

        private CreateLaneStatus CheckIfStartedADeviceUpdate()
        {
            WaitForTriPosLogUpdateStatus();
            // A cancel during the wait yields Unknown, which is not TimedOut, so when the limit
            // allows another pass Execute goes on and returns the direct status.
            return userCanceled
                ? CreateLaneStatus.Unknown
                : CheckIfFirmwareUpdateStarted() <= -1
                    ? CreateLaneStatus.TimedOut
                    : CreateLaneStatus.Updating;
        }

        private int CheckIfFirmwareUpdateStarted()
        {
            var verboseLogFile = verboseLogFileDao.ReadFile();
            var appVersionLocation = "Application Version:";
            // LastIndexOf gives -1 when the marker is absent, which the caller treats as TimedOut.
            return verboseLogFile.LastIndexOf(appVersionLocation, StringComparison.Ordinal);
        }

        private ConnectionStatus LongWaitForLaneCreation(int laneId, IDeviceStatusPresenter deviceStatusPresenter)
        {
            ConnectionStatus connectedDeviceStatus;
            do
            {
                WaitForTriPosLogUpdateStatus();
                connectedDeviceStatus = LookForConnectionStatusInLog(laneId);
            } while (!userCanceled && connectedDeviceStatus == ConnectionStatus.NotFound && tries++ < localWorldpaySettings.NumberOfTimesToCheckLogForLaneCreation);
            return connectedDeviceStatus;
        }

        private ConnectionStatus LookForConnectionStatusInLog(int laneId)
        {
            var isConfiguredString = "PIN pad configuration status";
            var verboseLog = verboseLogFileDao.ReadFile();
            // Only the most recent configuration entry in the log counts.
            var isConfiguredLocation = verboseLog.LastIndexOf(isConfiguredString, StringComparison.Ordinal);
            if (isConfiguredLocation <= -1)
            {
                return ConnectionStatus.NotFound;
            }
            isConfiguredLocation += isConfiguredString.Length;

            var isConfigured = IsLaneConfigured(verboseLog, isConfiguredLocation);
            var laneIdFoundInLog = GetLaneId(verboseLog, isConfiguredLocation);
            // Found requires both a configured flag and a lane id equal to the one being waited
            // for.
            return laneId == laneIdFoundInLog && isConfigured ? ConnectionStatus.Found : ConnectionStatus.NotFound;
        }

        /// <summary>
        /// The first 'T' or 'F' among the four characters starting at index decides. For example,
        /// ': True' after the marker skips the colon and the space and returns true; text with
        /// neither letter returns false.
        /// </summary>
        private static bool IsLaneConfigured(string verboseLog, int index)
        {
            var c = verboseLog[index];
            for (int i = 1; i < 5; i++)
            {
                if (c == 'T' || c == 'F')
                {
                    return c == 'T';
                }
                c = verboseLog[index + i];
            }
            return false;
        }

        /// <summary>
        /// Starts after the first ':' at or beyond index and collects consecutive digits, so ':12,'
        /// gives 12. If no digit follows the colon, the empty string fails int.Parse and 0 is
        /// returned.
        /// </summary>
        private int GetLaneId(string verboseLog, int index)
        {
            index = verboseLog.IndexOf(":", index, StringComparison.Ordinal) + 1;
            var foundLaneId = string.Empty;

            var drillDownIndex = 0;
            while (char.IsDigit(verboseLog[index + drillDownIndex]))
            {
                foundLaneId += verboseLog[index + drillDownIndex];
                drillDownIndex++;
            }

            try
            {
                return int.Parse(foundLaneId);
            }
            catch
            {
                return 0;
            }
        }

        private CreateLaneStatus ShortWaitForLaneCreation(IDataId dataId, int laneId)
        {
            WaitForTriPosToInitiallyCreateAndReadNewLane();
            // Makes up to NumberOfTimesToCheckLaneCreateStatus queries after the initial wait,
            // stopping early on success or cancel.
            for (var i = 0; !userCanceled && i < localWorldpaySettings.NumberOfTimesToCheckLaneCreateStatus; i++)
            {
                CreateLaneStatus laneCreateStatus = GetDeviceStatus(dataId, laneId);
                if (laneCreateStatus == CreateLaneStatus.Success)
                {
                    return CreateLaneStatus.Success;
                }
                WaitToTryAgain();
            }
            return CreateLaneStatus.TimedOut;
        }

        private CreateLaneStatus GetDeviceStatus(IDataId dataId, int laneId)
        {
            // Any response without an ExceptionType counts as Success; otherwise the result is
            // Unknown.
            return StatusResponseIsASuccess(triPosService.GetDeviceStatus(laneId, triPosHeaderData.GetHeaderData(dataId))) 
                ? CreateLaneStatus.Success : CreateLaneStatus.Unknown;
        }

        private void WaitForTriPosLogUpdateStatus()
        {
            try
            {
                // Cancelling the token makes Wait throw, and the catch turns that into an early
                // return; any other failure from the delay is ignored too.
                Task.Delay(localWorldpaySettings.TimeToWaitForLogUpdateStatus).Wait(cancellationTokenSource.Token);
            }
            catch
            {
                // ignored
            }
        }

        private void WaitForTriPosToInitiallyCreateAndReadNewLane()
        {
            try
            {
                // Initial pause before the first status query; a cancel cuts it short like the
                // other waits.
                Task.Delay(localWorldpaySettings.InitialWaitTimeAfterLaneCreate).Wait(cancellationTokenSource.Token);
            }
            catch
            {
                // ignored
            }
        }

        private void WaitToTryAgain()
        {
            try
            {
                // Pause between consecutive status queries in the short phase.
                Task.Delay(localWorldpaySettings.WaitTimeBetweenLaneCreateStatusCheck).Wait(cancellationTokenSource.Token);
            }
            catch
            {
                // ignored
            }
        }

        private static bool StatusResponseIsASuccess(StatusResponse statusResponse)
        {
            return string.IsNullOrWhiteSpace(statusResponse.ExceptionType);
        }
    }
}
