/*
 * Creates a serial lane on triPOS from a device. It builds the request through the base class,
 * logs the request and the response, and sends the request with the header data for the dataId. It
 * then stores the lane id the service returned and waits, through WorldpayCreateLaneStatus, for
 * that lane to report success. Failures come back as exceptions rather than a NotSaved result. A
 * refused creation throws the error from CreateError, and any outcome short of success while
 * waiting throws TimeoutException. The steps must run in this order, because the wait depends on
 * the lane id in the response.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.ResponseModels;
using System;
using Brivino.TriPos.Api.LogFile;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class CreateSerialLaneUseCase: SerialLaneBaseUseCase, ICreateSerialLaneUseCase
    {
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly WorldpayCreateLaneStatus worldpayCreateLaneStatus;

        public CreateSerialLaneUseCase(ITriPosService triPosService,
                                   ITriPosHeaderData triPosHeaderData,
                                   ILocalWorldpaySettingsDao localWorldpaySettingsDao,
                                   IJsonConvertService jsonConvertService,
                                   IVerboseLogFileDao verboseLogFile,
                                   ISupportedPinPadsDao supportedPinPadsDao)
            : base(localWorldpaySettingsDao, jsonConvertService, supportedPinPadsDao)
        {
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
            // Built here from the same dependencies rather than injected, so it uses the same
            // triPOS service and header data as this class.
            worldpayCreateLaneStatus = new WorldpayCreateLaneStatus(localWorldpaySettingsDao, triPosService, triPosHeaderData, verboseLogFile);
        }

        public SaveSettingsResult Execute(IDataId dataId, Device device, IDeviceStatusPresenter deviceStatusPresenter)
        {
            var serialLaneRequest = BuildRequest(device);
            LogRequest(serialLaneRequest);
            var response  = triPosService.CreateSerialLaneRequest(serialLaneRequest, triPosHeaderData.GetHeaderData(dataId));
            LogResponse(response);

            // The response is logged before this check, so refused requests are still recorded.
            if (!response.LaneCreated)
            {
                throw CreateError(response);
            }

            UpdateLaneId(dataId, response);
            // Waits on the lane id the service created and just stored, not the form's.
            return WaitForLaneCreation(dataId, response.LaneId, deviceStatusPresenter);
        }

        private SaveSettingsResult WaitForLaneCreation(IDataId dataId, int laneId, IDeviceStatusPresenter deviceStatusPresenter)
        {
            // Any status other than Success, not only an actual timeout, becomes a
            // TimeoutException.
            return worldpayCreateLaneStatus.Execute(dataId, laneId, deviceStatusPresenter) == CreateLaneStatus.Success ? SaveSettingsResult.Saved : throw new TimeoutException();
        }

        private void LogResponse(CreateLaneResponse response)
        {
            LogSerialLane(response, "Create", "Response");
        }

        private void LogRequest(SerialLane request)
        {
            LogSerialLane(request, "Create", "Request");
        }


    }
}
