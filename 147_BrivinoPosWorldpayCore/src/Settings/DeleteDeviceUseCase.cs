/*
 * Removes a configured triPOS lane and tells the user the outcome. Execute builds request headers
 * for the data id, asks the triPOS service to delete the lane, and returns Removed only when the
 * response says the lane was deleted. Any other response is turned into one error message by
 * CreateErrorMessage, which picks the most specific text it can find. A thrown exception instead
 * produces a generic communication-failure message. Both failure paths show their message through
 * the presenter and return NotRemoved.
 */
using System;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class DeleteDeviceUseCase
    {
        private readonly ITriPosService triPosService;
        private readonly IMessagePresenter messagePresenter;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(DeleteDeviceUseCase));

        public DeleteDeviceUseCase(ITriPosService triPosService, IMessagePresenter messagePresenter,
            ITriPosHeaderData triPosHeaderData)
        {
            this.triPosService = triPosService;
            this.messagePresenter = messagePresenter;
            this.triPosHeaderData = triPosHeaderData;
        }

        public RemoveDeviceResult Execute(IDataId dataId, int laneId)
        {
            // Exceptions from the header lookup, the delete call or building the error message all
            // fall into the catch below, which logs them and shows the generic message.
            try
            {
                var deleteLaneResponse = triPosService.DeleteLane(laneId, triPosHeaderData.GetHeaderData(dataId));

                if (deleteLaneResponse.LaneDeleted)
                {
                    return RemoveDeviceResult.Removed;
                }
                CreateErrorMessage(deleteLaneResponse, laneId);
            }
            catch (Exception e)
            {
                log.Error($"Unable to delete lane [{laneId}]", e);
                messagePresenter.DisplayErrorMessage(new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Unable to communicate with triPOS.",
                    ActionStep =
                        "This issue may be resolved by restarting Windows. If the problem persists, please contact the " +
                        BrivinoProductFactory.SupportName + " team at " + BrivinoProductFactory.SupportPhoneNumber +
                        " and press the option for Support.",
                });
            }
            // Reached both after a response that did not delete the lane and after an exception.
            return RemoveDeviceResult.NotRemoved;
        }

        /// <summary>
        /// Priority is the exception text first, then the first error's user message, then the
        /// first warning's, and otherwise a generic text. For example, a response with no exception
        /// text, an empty Errors list and one warning reading "Device busy" displays "Device busy".
        /// </summary>
        private void CreateErrorMessage(DeleteLaneResponse response, int laneId)
        {
            var messageDetails = new MessageDetails { Title = BrivinoProductFactory.ApplicationName };
            if (!string.IsNullOrWhiteSpace(response.ExceptionMessage))
            {
                messageDetails.Message =
                    $"An error occurred while attempting to delete lane [{laneId}]: {response.ExceptionMessage}";
            }
            else if (AreErrors(response))
            {
                messageDetails.Message = response.Errors[0].UserMessage;
            }
            else if (AreWarnings(response))
            {
                messageDetails.Message = response.Warnings[0].UserMessage;
            }
            else
            {
                messageDetails.Message = $"Unknown error attempting to delete lane [{laneId}]";
            }
            log.Error($"Delete Lane, displayed error message [{laneId}]: {messageDetails.Message}");
            messagePresenter.DisplayErrorMessage(messageDetails);
        }

        /// <summary>
        /// Only the first warning is inspected. A list whose first entry has a blank message counts
        /// as having no warnings, even if later entries have text. A null list counts as empty
        /// because of the null-conditional operator.
        /// </summary>
        private static bool AreWarnings(DeleteLaneResponse response)
        {
            if (response.Warnings?.Count > 0)
            {
                return !string.IsNullOrWhiteSpace(response.Warnings?[0].UserMessage);
            }
            return false;
        }

        /// <summary>
        /// Applies the same first-entry rule as AreWarnings, but to Errors.
        /// </summary>
        private static bool AreErrors(DeleteLaneResponse response)
        {
            if (response.Errors?.Count > 0)
            {
                return !string.IsNullOrWhiteSpace(response.Errors?[0].UserMessage);
            }
            return false;
        }
    }
}
