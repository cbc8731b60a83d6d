/*
 * Shared steps for use cases that send serial (COM-port) lane requests to triPOS. A subclass turns
 * a Device into a SerialLane with BuildRequest, which takes the line settings (baud rate, data
 * bits, parity and so on) from the supported pin pad whose driver matches. It logs the request and
 * response through LogSerialLane. On a failed response it throws what CreateError builds, and on
 * success it calls UpdateLaneId so the lane id in the response is stored in the local Worldpay
 * settings.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class SerialLaneBaseUseCase
    {
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IJsonConvertService jsonConvertService;
        private readonly ISupportedPinPadsDao supportedPinPadsDao;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(SerialLaneBaseUseCase));

        public SerialLaneBaseUseCase(ILocalWorldpaySettingsDao localWorldpaySettingsDao, IJsonConvertService jsonConvertService,
                                     ISupportedPinPadsDao supportedPinPadsDao)
        {
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.jsonConvertService = jsonConvertService;
            this.supportedPinPadsDao = supportedPinPadsDao;
        }

        /// <summary>
        /// Stores the lane id taken from the triPOS response, not the one sent in the request.
        /// </summary>
        protected void UpdateLaneId(IDataId dataId, SerialLane serialLaneResponse)
        {
            SaveLaneIdUsedToCallTriPos(dataId, serialLaneResponse.LaneId);
        }

        private void SaveLaneIdUsedToCallTriPos(IDataId dataId, int laneId)
        {
            // Only LaneId is changed; the other loaded settings are saved back as they were
            // loaded.
            var localWorldpaySettings = localWorldpaySettingsDao.Load(dataId);
            localWorldpaySettings.LaneId = laneId;
            localWorldpaySettingsDao.Save(localWorldpaySettings);
        }

        /// <summary>
        /// Picks one message by priority: the first error, then the first warning, then the
        /// exception message, then a generic text. A null or empty Errors list makes the lifted
        /// comparison false, so the check falls through to the warnings.
        /// </summary>
        protected Exception CreateError(SerialLane serialLaneResponse)
        {
            if (serialLaneResponse.Errors?.Count > 0)
            {
                // A developer message about the required driver field replaces the error's user
                // message with a fixed 'not supported' text.
                if (serialLaneResponse.Errors[0].DeveloperMessage.Contains("driver field is required"))
                {
                    return new SaveDeviceException("PinPad device is not supported.");
                }
                return new SaveDeviceException(serialLaneResponse.Errors[0].UserMessage);
            }

            if (serialLaneResponse.Warnings?.Count > 0)
            {
                return new SaveDeviceException(serialLaneResponse.Warnings[0].UserMessage);
            }

            if (!string.IsNullOrWhiteSpace(serialLaneResponse.ExceptionMessage))
            {
                return new SaveDeviceException(serialLaneResponse.ExceptionMessage);
            }

            return new SaveDeviceException("Failed to create serial lane. Unknown error.");

        }
        /// <summary>
        /// Writes, for example, 'UpdateSerialRequest: [{...}]'. A failure while serializing or
        /// logging is caught and logged as an error, so a logging problem does not abort the
        /// request.
        /// </summary>
        protected void LogSerialLane(object serialLane, string createOrUpdate, string requestOrResponse)
        {
            try
            {
                var message = $"{createOrUpdate}Serial{requestOrResponse}: [{jsonConvertService.SerializeObject(serialLane)}]";
                log.Info(message);
            }
            catch (Exception ex)
            {
                log.Error("Unable to log serial lane information", ex);
            }
        }

        protected SerialLane BuildRequest(Device device)
        {
            var pinPad = GetPinPad(device);
            // Manual entry is always allowed, unattended mode is off, the idle image is cleared
            // and the store transaction amount limit is fixed at 100, whatever the device holds.
            var serialLane = new SerialLane
            {
                Description = device.Description,
                Driver = device.Driver,
                IdleScreenMessage = device.IdleScreenMessage,
                IdleScreenImage = null,
                IsContactlessEmvEntryAllowed = BuildContactlessEmvEntryAllowed(device.Description),
                IsContactlessMsdEntryAllowed = BuildContactlessMsdEntryAllowed(device.Description),
                IsManualEntryAllowed = true,
                IsUnattended = false,
                LaneId = device.LaneId,
                Serial = new Serial
                {
                    BaudRate = pinPad.BaudRate,
                    ComPort = device.ComPort,
                    DataBits = pinPad.DataBits,
                    Handshake = pinPad.Handshake,
                    Parity = pinPad.Parity,
                    StopBits = pinPad.StopBits
                },
                Store = new Store
                {
                    TransactionAmountLimit = 100,
                },
                TerminalId = device.TerminalId,
                TerminalType = "PointOfSale"
            };
            return serialLane;
        }

        /// <summary>
        /// Case-sensitive substring test: a description containing 'Vx' disables contactless EMV,
        /// and any other description enables it.
        /// </summary>
        private bool BuildContactlessEmvEntryAllowed(string deviceDescription)
        {
            return !deviceDescription.Contains("Vx");
        }

        /// <summary>
        /// MSD contactless is on for descriptions containing 'Vx' or 'Lane'. For example, 'Lane
        /// 3000' gets both EMV and MSD, while 'iSC250' gets EMV only.
        /// </summary>
        private bool BuildContactlessMsdEntryAllowed(string deviceDescription)
        {
            return deviceDescription.Contains("Vx") || deviceDescription.Contains("Lane");
        }


        /// <summary>
        /// Returns the first supported pin pad whose driver equals the device driver, ignoring case
        /// under the current culture. With no match it throws SaveDeviceException, which the save
        /// use cases show to the user.
        /// </summary>
        private PinPad GetPinPad(Device device)
        {
            var pinPadList = supportedPinPadsDao.Load();
            foreach (var pinPad in pinPadList)
            {
                if (pinPad.Driver.Equals(device.Driver, StringComparison.CurrentCultureIgnoreCase))
                {
                    return pinPad;
                }
            }
            throw new SaveDeviceException("Selected PinPad [" + device.Driver + "] is not supported.");
        }
    }
}
