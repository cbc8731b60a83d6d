/*
 * Reads cloud-connected payment lanes from the triPOS service and maps them to the app's device
 * models. Each public method first builds request headers from the settings for the given data id.
 * It then asks the triPOS service for one lane or for all configured lanes, and converts the
 * CloudLaneResponse it gets back. The single-lane methods log by exception kind and rethrow with a
 * bare throw, so callers still receive the original exception. The list method drops any lane that
 * fails to convert, and no state is kept between calls beyond the injected services.
 */
using System;
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class CloudDeviceService : IDeviceService
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(CloudDeviceService));
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;


        public CloudDeviceService(ITriPosService triPosService, ITriPosHeaderData triPosHeaderData)
        {
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
        }


        /// <summary>
        /// Returns the fuller CloudDevice shape, which includes the profile's idle message;
        /// GetDevice reads the same lane but returns a DeviceViewModel instead.
        /// </summary>
        public CloudDevice GetCloudDevice(IDataId dataId, int laneId)
        {
            try
            {
                var worldpayCloudDevices = triPosService.GetConfiguredDevice(laneId, triPosHeaderData.GetHeaderData(dataId));
                return BuildCloudDeviceFromCloudLane(worldpayCloudDevices);
            }
            catch (ArgumentException e)
            {
                // An ArgumentException raised anywhere in the try is reported as a configuration
                // problem before it is rethrown unchanged.
                log.Error("TriPos Cloud is not configured properly.", e);

                throw;
            }
            catch (TriPosException e)
            {
                log.Error(e.Message, e);

                throw;
            }
            catch (Exception e)
            {
                // The catch-all also covers mapping failures: for example, a response whose
                // Profile or ConnectionStatus is null throws NullReferenceException inside
                // BuildCloudDeviceFromCloudLane.
                log.Error($"Failed to get cloud device {laneId}", e);
                throw;
            }
        }

        /// <summary>
        /// Dereferences Profile and ConnectionStatus, so both must be present on the response.
        /// </summary>
        private CloudDevice BuildCloudDeviceFromCloudLane(CloudLaneResponse cloudLane)
        {
            return new CloudDevice()
            {
                Description = cloudLane.Description,
                IdleMessage = cloudLane.Profile.IdleMessage,
                LaneId = cloudLane.LaneId,
                Status = cloudLane.ConnectionStatus.Status
            };
        }

        public List<DeviceViewModel> GetDevices(IDataId dataId)
        {
            try
            {
                var configuredLanes = triPosService.GetConfiguredDevices<List<CloudLaneResponse>>(triPosHeaderData.GetHeaderData(dataId));
                return ConvertConfiguredLanesToDeviceList(configuredLanes);
            }
            catch (ArgumentException e)
            {
                log.Error("TriPos Cloud is not configured properly.", e);

                throw;
            }
            catch (TriPosException e)
            {
                log.Error(e.Message, e);

                throw;
            }
            catch (Exception e)
            {
                log.Error($"Failed to get cloud devices", e);
                throw;
            }
        }

        private List<DeviceViewModel> ConvertConfiguredLanesToDeviceList(List<CloudLaneResponse> configuredLanes)
        {
            // A null list gives null > 0, which is false, so a null list and an empty list both
            // yield an empty result rather than an exception.
            return configuredLanes?.Count > 0
                ? ConvertCloudLanesToDevices(configuredLanes)
                : new List<DeviceViewModel>();
        }

        private List<DeviceViewModel> ConvertCloudLanesToDevices(List<CloudLaneResponse> configuredLanes)
        {
            var matchingCloudLanes = new List<DeviceViewModel>();
            foreach (var configuredLane in configuredLanes)
            {
                try
                {
                    // Each lane is converted on its own. A lane that throws, for example one with
                    // no ConnectionStatus, is logged and skipped while the rest are still
                    // returned, so the result can be shorter than the input.
                    matchingCloudLanes.Add(BuildDeviceFromCloudLane(configuredLane));
                }
                catch (Exception e)
                {
                    log.Error("Unable to convert lane to device.", e);
                }
            }

            return matchingCloudLanes;
        }

        /// <summary>
        /// ModelNumber becomes Device; unlike CloudDevice, the idle message is not carried over.
        /// </summary>
        private DeviceViewModel BuildDeviceFromCloudLane(CloudLaneResponse cloudLane)
        {
            return new DeviceViewModel
                {
                    Description = cloudLane.Description,
                    Status = cloudLane.ConnectionStatus.Status,
                    LaneId = cloudLane.LaneId,
                    Device = cloudLane.ModelNumber
                };
        }

        /// <summary>
        /// Uses the same lookup and error handling as GetCloudDevice, but maps the lane to a
        /// DeviceViewModel.
        /// </summary>
        public DeviceViewModel GetDevice(IDataId dataId, int laneId)
        {
            try
            {
                var configuredLane = triPosService.GetConfiguredDevice(laneId, triPosHeaderData.GetHeaderData(dataId));
                return BuildDeviceFromCloudLane(configuredLane);
            }
            catch (ArgumentException e)
            {
                log.Error("TriPos Cloud is not configured properly.", e);

                throw;
            }
            catch (TriPosException e)
            {
                log.Error(e.Message, e);

                throw;
            }
            catch (Exception e)
            {
                log.Error($"Failed to get cloud device {laneId}", e);
                throw;
            }
        }
    }
}
