/*
 * Reads the triPOS lane configuration and turns its serial lanes into objects for the settings
 * screens. Each public read first fetches the whole configured-lanes response, using headers built
 * from the data id. GetSerialDevice then maps one lane to a Device, GetDevices maps every serial
 * lane to a view model, and GetDevice filters the result of GetDevices. Every mapped lane also
 * makes its own device-status request, so listing N lanes costs one configuration call plus N
 * status calls. Driver names are translated to descriptions using the supported pin pad list,
 * which is loaded once per listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Pos.Core.Json;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class DeviceService : IDeviceService
    {
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly IJsonConvertService jsonConvertService;
        private readonly ISupportedPinPadsDao supportedPinPadsDao;
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(DeviceService));

        public DeviceService(ITriPosService triPosService, ITriPosHeaderData triPosHeaderData, IJsonConvertService jsonConvertService, ISupportedPinPadsDao supportedPinPadsDao)
        {
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
            this.jsonConvertService = jsonConvertService;
            this.supportedPinPadsDao = supportedPinPadsDao;
        }

        /// <summary>
        /// Returns null when the response has no serial lanes or none with this lane id. Failures
        /// are logged by category and then rethrown unchanged, so callers still see the original
        /// exception type.
        /// </summary>
        public Device GetSerialDevice(IDataId dataId, int laneId)
        {
            try
            {
                var lanesConfigurationResponse =
                    triPosService.GetConfiguredDevices<LanesConfigurationResponse>(
                        triPosHeaderData.GetHeaderData(dataId));
                return ConvertSerialLaneToDevices(dataId, laneId, lanesConfigurationResponse);
            }
            catch (ArgumentException ae)
            {
                log.Error("TriPos is not configured properly.", ae);
                throw;
            }
            catch (TriPosException te)
            {
                log.Error(te.Message, te);
                throw;
            }
            catch (Exception e)
            {
                log.Error("Failed to get devices", e);
                throw;
            }
        }

        private Device ConvertSerialLaneToDevices(IDataId dataId, int laneId, LanesConfigurationResponse lanesConfigurationResponse)
        {
            if (lanesConfigurationResponse?.SerialLanes == null || lanesConfigurationResponse.SerialLanes.Count == 0)
            {
                return null;
            }

            // Find returns the first lane with the id, so duplicate lane ids resolve to the
            // earliest entry.
            var serialLane = lanesConfigurationResponse.SerialLanes.Find(m => m.LaneId == laneId);

            if (serialLane == null)
            {
                return null;
            }

            // ComPort stays null when the lane has no serial section.
            return new Device
            {
                Description = serialLane.Description,
                Driver = serialLane.Driver,
                IdleScreenMessage = serialLane.IdleScreenMessage,
                LaneId = serialLane.LaneId,
                TerminalId = serialLane.TerminalId,
                ComPort = serialLane.Serial?.ComPort,
                Status = GetStatus(dataId, serialLane.LaneId),
            };
        }

        public List<DeviceViewModel> GetDevices(IDataId dataId)
        {
            try
            {
                var lanesConfigurationResponse =
                    triPosService.GetConfiguredDevices<LanesConfigurationResponse>(
                        triPosHeaderData.GetHeaderData(dataId));
                return ConvertConfiguredLanesToDeviceList(dataId, lanesConfigurationResponse);
            }
            catch (ArgumentException ae)
            {
                log.Error("TriPos is not configured properly.", ae);
                throw;
            }
            catch (TriPosException te)
            {
                log.Error(te.Message, te);
                throw;
            }
            catch (Exception e)
            {
                log.Error("Failed to get devices", e);
                throw;
            }
        }

        private List<DeviceViewModel> ConvertConfiguredLanesToDeviceList(IDataId dataId, LanesConfigurationResponse configuredLanes)
        {
            // Unlike GetSerialDevice, an empty SerialLanes list does not return early here; it
            // passes through the loop and yields an empty result as well.
            if (configuredLanes?.SerialLanes == null)
            {
                return new List<DeviceViewModel>();
            }
            return ConvertSerialLanesToDevices(dataId, configuredLanes);
        }

        /// <summary>
        /// A lane whose conversion throws is logged and skipped, so the result can hold fewer
        /// entries than SerialLanes. For example, three lanes with one failing give two view
        /// models.
        /// </summary>
        private List<DeviceViewModel> ConvertSerialLanesToDevices(IDataId dataId, LanesConfigurationResponse configuredLanes)
        {
            var deviceViewModels = new List<DeviceViewModel>();
            var supportedPinPads = supportedPinPadsDao.Load();
            foreach (var serialLane in configuredLanes.SerialLanes)
            {
                try
                {
                    deviceViewModels.Add(BuildDeviceFromSerialLane(dataId, serialLane, supportedPinPads));
                }
                catch (Exception e)
                {
                    log.Error("Unable to convert lane to device.", e);
                }
            }
            return deviceViewModels;
        }

        private DeviceViewModel BuildDeviceFromSerialLane(IDataId dataId, SerialLane serialLane, List<PinPad> supportedPinPads)
        {
            return new DeviceViewModel
            {
                Description = serialLane.Description,
                Status = GetStatus(dataId, serialLane.LaneId),
                LaneId = serialLane.LaneId,
                Device = ConvertDriver(serialLane.Driver, supportedPinPads)
            };
        }

        /// <summary>
        /// Compares against each pin pad's Driver case-insensitively under the current culture. If
        /// First finds no match, or the list or a pin pad's driver is null, the catch falls back to
        /// the raw driver name, or to "Unknown" if that is blank. For example, no match for "XYZ"
        /// yields "XYZ", and no match for "" yields "Unknown".
        /// </summary>
        private static string ConvertDriver(string driver, List<PinPad> supportedPinPads)
        {
            try
            {
                return supportedPinPads.First(pinPad => pinPad.Driver.Equals(driver, StringComparison.CurrentCultureIgnoreCase))
                    .Description;
            }
            catch (Exception)
            {
                return !string.IsNullOrWhiteSpace(driver) ? driver : "Unknown";
            }
        }

        /// <summary>
        /// A response with a blank ExceptionType yields "Detected". A populated ExceptionType, or
        /// any exception including a failed header lookup, yields "Not Detected". Status problems
        /// never propagate, so one unreachable device does not break the listing.
        /// </summary>
        private string GetStatus(IDataId dataId, int serialLaneLaneId)
        {
            try
            {
                var getStatusResponse =
                    triPosService.GetDeviceStatus(serialLaneLaneId, triPosHeaderData.GetHeaderData(dataId));
                LogGetStatus(getStatusResponse);
                if (string.IsNullOrWhiteSpace(getStatusResponse.ExceptionType))
                {
                    return "Detected";
                }

            }
            catch (Exception e)
            {
                log.Warn("Unable to get device status.", e);
            }
            return "Not Detected";
        }

        /// <summary>
        /// Serializes the whole status response to JSON and logs it at Info level on every status
        /// check.
        /// </summary>
        private void LogGetStatus(StatusResponse statusResponse)
        {
            var message = "GetStatusResponse: " + jsonConvertService.SerializeObject(statusResponse);
            log.Info(message);
        }

        /// <summary>
        /// Fetches every lane and every lane's status again just to pick one lane. Returns null
        /// when no lane has the id, and lets exceptions from GetDevices propagate.
        /// </summary>
        public DeviceViewModel GetDevice(IDataId dataId, int laneId)
        {
            return GetDevices(dataId).Find(m=>m.LaneId==laneId);
        }
    }
}
