/*
 * Sends an update for an existing serial lane to triPOS and, when the response reports the lane
 * updated, stores the returned lane id in local settings. Request building, logging and error
 * translation come from the base class.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class UpdateSerialLaneUseCase : SerialLaneBaseUseCase, IUpdateSerialLaneUseCase
    {
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;

        public UpdateSerialLaneUseCase(ITriPosService triPosService, ITriPosHeaderData triPosHeaderData,
                                       ILocalWorldpaySettingsDao localWorldpaySettingsDao, IJsonConvertService jsonConvertService,
                                       ISupportedPinPadsDao supportedPinPadsDao)
            : base(localWorldpaySettingsDao, jsonConvertService, supportedPinPadsDao)
        {
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
        }

        /// <summary>
        /// The request is logged before the call and the response after it, even when the update
        /// failed. A response not flagged LaneUpdated is thrown as the SaveDeviceException from
        /// CreateError, so the lane id is saved only after a successful update.
        /// </summary>
        public SaveSettingsResult Execute(IDataId dataId, Device device)
        {
            var serialLaneRequest = BuildRequest(device);
            LogRequest(serialLaneRequest);
            // Header data is fetched for the given dataId on every call.
            var serialLaneResponse = triPosService.UpdateSerialLaneRequest(serialLaneRequest, triPosHeaderData.GetHeaderData(dataId));
            LogResponse(serialLaneResponse);
            if (!serialLaneResponse.LaneUpdated)
            {
                throw CreateError(serialLaneResponse);
            }
            UpdateLaneId(dataId, serialLaneResponse);
            return SaveSettingsResult.Saved;
        }

        private void LogResponse(UpdateLaneResponse response)
        {
            LogSerialLane(response, "Update", "Response");
        }

        private void LogRequest(SerialLane request)
        {
            LogSerialLane(request, "Update", "Request");
        }
    }
}
