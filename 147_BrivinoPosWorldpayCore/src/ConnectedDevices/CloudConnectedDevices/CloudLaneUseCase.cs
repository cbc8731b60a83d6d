/*
 * Creates and updates triPOS cloud lanes and their idle screen messages, showing any failure to
 * the user and returning false. Create registers a lane under a newly issued lane id and, once the
 * service returns a positive lane id, sets the idle message on it. Update keeps the lane when the
 * description is unchanged; otherwise it replaces the lane by fetching a new activation code,
 * creating a second lane with the new description and deleting the old one, then sets the idle
 * message on whichever lane remains. Each request and response is passed to a logging helper whose
 * failures never interrupt a lane call.
 */
using System;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class CloudLaneUseCase
    {
        /// <summary>
        /// Shared by both catch blocks, which treat any exception, not only network ones, as a
        /// communication failure.
        /// </summary>
        const string UnableToCommunicateWithTriPosErrorMessage = @"Unable to communicate with triPOS.";
        readonly string UnableToCommunicateWithTriPosErrorActionStep =
            @"Please check your internet connection on this computer and retry the transaction. If the problem persists, please contact the support team at " +
            BrivinoProductFactory.SupportPhoneNumber + " and press the option for " + BrivinoProductFactory.SupportName + ".";

        ILog log = Brivino.Logging.Logging.MakeLogger(typeof (CloudLaneUseCase));
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData headerData;
        private readonly IMessagePresenter messagePresenter;
        private readonly INextLaneIdDao nextLaneIdDao;
        private readonly IJsonConvertService jsonConvertService;

        public CloudLaneUseCase(IGlobalWorldpaySettingsService globalWorldpaySettingsService, ITriPosService triPosService, ITriPosHeaderData headerData, IMessagePresenter messagePresenter, INextLaneIdDao nextLaneIdDao, IJsonConvertService jsonConvertService)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.triPosService = triPosService;
            this.headerData = headerData;
            this.messagePresenter = messagePresenter;
            this.nextLaneIdDao = nextLaneIdDao;
            this.jsonConvertService = jsonConvertService;
        }

        /// <summary>
        /// Returns true only after the service assigns a lane id above zero; an invalid idle
        /// message returns false before any lane is created, with its own message already shown.
        /// </summary>
        public bool Create(IDataId dataId, string description, string idleMessage, string activationCode)
        {
            // GetNextId runs in this initializer, outside the try, so an exception from it reaches
            // the caller instead of the communication-error message.
            var request = new CloudLaneRequest()
            {
                Description = description,
                ActivationCode = activationCode,
                TerminalId = BrivinoProductFactory.TerminalId,
                MarketCode = MarketCode.Healthcare,
                LaneId = nextLaneIdDao.GetNextId()
            };

            try
            {
                LogRequest(request, "Create Cloud Lane");
                if (IsIdleMessageValid(idleMessage))
                {
                    var response = triPosService.CreateCloudLaneRequest(request, headerData.GetHeaderData(dataId));
                    LogResponse(response, "Create Cloud Lane");

                    if (response.LaneId > 0)
                    {
                        // The result of setting the idle message is not checked, so Create returns
                        // true once the lane exists.
                        triPosService.SetIdleScreenMessage(idleMessage, response.LaneId, headerData.GetHeaderData(dataId));
                        return true;
                    }

                    // A lane id of zero or less means creation failed; ExceptionMessage is shown,
                    // and Message only when ExceptionMessage is blank.
                    messagePresenter.DisplayErrorMessage(
                        new MessageDetails()
                        {
                            Title = BrivinoProductFactory.ApplicationName,
                            Message = string.IsNullOrWhiteSpace(response.ExceptionMessage) ? response.Message : response.ExceptionMessage,
                            ActionStep = string.Empty
                        }
                    );
                }
            }
            catch
            {
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails()
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = UnableToCommunicateWithTriPosErrorMessage,
                        ActionStep = UnableToCommunicateWithTriPosErrorActionStep
                    }
                );
            }

            return false;
        }

        public bool Update(IDataId dataId, int laneId, string description, string idleMessage)
        {
            try
            {
                // May return a different lane id than the one passed in when the description
                // changed, and the idle message must go to that returned id; -1 means the
                // description could not be applied.
                var updatedLaneId = UpdateDescription(dataId, laneId, description);

                if (updatedLaneId == -1)
                {
                    return false; 
                }

                // When the idle message is rejected here, any description change above has already
                // been applied and the method still returns false.
                if (IsIdleMessageValid(idleMessage))
                {
                    var response = triPosService.SetIdleScreenMessage(idleMessage, updatedLaneId, headerData.GetHeaderData(dataId));

                    LogResponse(response, "Set Idle Screen Message");

                    // Success requires both Message and ExceptionMessage to be empty; text in
                    // either counts as a failure.
                    if (string.IsNullOrEmpty(response.ExceptionMessage) && string.IsNullOrEmpty(response.Message))
                    {
                        return true;
                    }

                    messagePresenter.DisplayErrorMessage(
                        new MessageDetails()
                        {
                            Title = BrivinoProductFactory.ApplicationName,
                            Message = string.IsNullOrWhiteSpace(response.ExceptionMessage) ? response.Message : response.ExceptionMessage,
                            ActionStep = string.Empty
                        });
                }
            }
            catch
            {
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails()
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = UnableToCommunicateWithTriPosErrorMessage,
                        ActionStep = UnableToCommunicateWithTriPosErrorActionStep
                    }
                );
            }

            return false;
        }

        /// <summary>
        /// Beyond the exact empty string, a message made only of digits, e.g. 12345, is rejected
        /// with a message shown to the user, while Room 5 or a whitespace-only message passes.
        /// </summary>
        bool IsIdleMessageValid(string idleMessage)
        {
            //Empty set message will to clear idle message from lane
            if (string.Compare(idleMessage, string.Empty, StringComparison.CurrentCulture) == 0)
            {
                return true;
            }

            if (idleMessage.All(char.IsDigit))
            {
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails()
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "Idle Message must contain at least one alpha character or symbol."
                    });

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the original lane id when the description already matches, the id of a
        /// replacement lane when the swap succeeds, or -1 otherwise. The replacement is created
        /// before the old lane is deleted, and each call must come back with empty Message and
        /// ExceptionMessage.
        /// </summary>
        int UpdateDescription(IDataId dataId, int laneId, string description)
        {
            var getDeviceResponse = triPosService.GetConfiguredDevice(laneId, headerData.GetHeaderData(dataId));

            LogResponse(getDeviceResponse, "Get Configured Device");

            // Culture-sensitive, case-sensitive comparison, so a change in case alone also
            // triggers the replacement path.
            if (string.Compare(getDeviceResponse.Description, description, StringComparison.CurrentCulture) == 0)
            {
                return laneId;
            }

            var getActivationCodeResponse = triPosService.GetNewActivationCode(laneId, headerData.GetHeaderData(dataId));

            LogResponse(getActivationCodeResponse, "Get New Activation Code");

            // Without a new activation code no lane is created and the method returns -1 without
            // showing a message.
            if (!string.IsNullOrEmpty(getActivationCodeResponse.ActivationCode))
            {
                // The replacement lane gets a freshly issued lane id, not the old one.
                var updateRequest = new CloudLaneRequest()
                {
                    LaneId = nextLaneIdDao.GetNextId(),
                    Description = description,
                    ActivationCode = getActivationCodeResponse.ActivationCode,
                    TerminalId = BrivinoProductFactory.TerminalId,
                    MarketCode = MarketCode.Healthcare,
                };

                LogRequest(updateRequest, "Create Cloud Lane");

                var createDeviceResponse = triPosService.CreateCloudLaneRequest(updateRequest, headerData.GetHeaderData(dataId));

                LogResponse(createDeviceResponse, "Create Clound Lane");

                if (string.IsNullOrEmpty(createDeviceResponse.Message) && string.IsNullOrEmpty(createDeviceResponse.ExceptionMessage))
                {
                    //delete the old lane
                    var deleteLaneResponse = triPosService.DeleteLane(laneId, headerData.GetHeaderData(dataId));

                    LogResponse(deleteLaneResponse, "Delete Lane");

                    if (string.IsNullOrEmpty(deleteLaneResponse.Message) && string.IsNullOrEmpty(deleteLaneResponse.ExceptionMessage))
                    {
                        // The new lane's id, read from the create response, replaces the old id
                        // for the caller.
                        return createDeviceResponse.LaneId; 
                    }

                    messagePresenter.DisplayErrorMessage(
                        new MessageDetails()
                        {
                            Title = BrivinoProductFactory.ApplicationName,
                            Message = "Could not remove old lane while attempting to update description.",
                            ActionStep = string.Empty
                        }
                    );
                }
                else
                {
                    messagePresenter.DisplayErrorMessage(
                        new MessageDetails()
                        {
                            Title = BrivinoProductFactory.ApplicationName,
                            Message = "Could not create a new lane while attempting to update description.",
                            ActionStep = string.Empty
                        });
                }
            }

            return -1;
        }

        /// <summary>
        /// An exception from the logging helper is caught and recorded, so it never aborts the lane
        /// operation being logged.
        /// </summary>
        void LogRequest(object request, string command)
        {
            try
            {
                jsonConvertService.LogInfo(log, command, request);
            }
            catch (Exception ex)
            {
                log.Error("Unable to log lane information", ex);
            }
        }

        /// <summary>
        /// Same guard as LogRequest, applied to responses.
        /// </summary>
        void LogResponse(object response, string command)
        {
            try
            {
                jsonConvertService.LogInfo(log, command, response);
            }
            catch (Exception ex)
            {
                log.Error("Unable to log lane information", ex);
            }
        }
    }
}
