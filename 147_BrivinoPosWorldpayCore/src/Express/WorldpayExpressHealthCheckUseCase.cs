/*
 * Validates Express account credentials by sending a health check request. The request combines
 * the application details from the triPOS header data with the given account id, token and
 * acceptor id. Only an Approved response code counts as success. No failure path throws: each one
 * shows the user an error message and returns an unsuccessful response. ArgumentException is
 * reported as missing settings, any other exception as a triPOS communication problem, and a
 * non-approved code gets a message chosen from that code.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.ResponseModels;
using System;
using HealthCheckResponse = Brivino.Pos.Entities.HealthCheckResponse;

namespace Brivino.Pos.Worldpay.Core.Express
{
    public class WorldpayExpressHealthCheckUseCase
    {
        private readonly IExpressService worldpayExpressService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly IMessagePresenter messagePresenter;

        private readonly ILog log =Logging.Logging.MakeLogger(typeof(WorldpayExpressHealthCheckUseCase));

        public WorldpayExpressHealthCheckUseCase(IExpressService worldpayExpressService, ITriPosHeaderData triPosHeaderData, IMessagePresenter messagePresenter)
        {
            this.worldpayExpressService = worldpayExpressService;
            this.triPosHeaderData = triPosHeaderData;
            this.messagePresenter = messagePresenter;
        }

        public HealthCheckResponse Execute(IDataId dataId, string accountId, string accountToken, string acceptorId)
        {
            try
            {
                var request = BuildHealthCheckRequestObject(dataId, accountId, accountToken, acceptorId);
                var result = worldpayExpressService.HealthCheck(request);

                // The response is trusted only when its code is Approved; any other code goes to
                // the error message path.
                if (HealthCheckSucceeded(result))
                {
                    return new HealthCheckResponse { IsSuccessful = true };
                }
                // result.Response is dereferenced here and in HealthCheckSucceeded. A null result
                // or Response raises an exception that the general catch handles.
                return ShowErrorResponse(result.Response.ExpressResponseCode, result.Response.ExpressResponseMessage);
            }
            catch (ArgumentException exception)
            {
                log.Error("Unable to retrieve necessary settings.", exception);
                ShowError(TransactionReceiptResponseErrorsUtility.SettingsErrorMessageDetails());
                return new HealthCheckResponse {IsSuccessful = false};
            }
            catch (Exception exception)
            {
                // The exception text is written into the log message itself rather than passed as
                // an exception argument.
                log.ErrorFormat($"The HealthCheck request returned an error {exception}");
                ShowError(TransactionReceiptResponseErrorsUtility.TriPosCommunicationErrorMessageDetails());
                return new HealthCheckResponse { IsSuccessful = false };
            }
        }

        private bool HealthCheckSucceeded(ExpressHealthCheckResponse healthCheckResponse)
        {
            return healthCheckResponse.Response.ExpressResponseCode == ExpressResponseCode.Approved;
        }

        private ExpressHealthCheckRequest BuildHealthCheckRequestObject(IDataId dataId, string accountId, string accountToken, string acceptorId)
        {
            // Header data for this dataId supplies the application id, name and version. Failures
            // in this lookup are handled by Execute's catches.
            var headerData = triPosHeaderData.GetHeaderData(dataId);
            return new ExpressHealthCheckRequest
            {
                Application = new Application
                {
                    ApplicationID = headerData.ApplicationId,
                    ApplicationName = headerData.ApplicationName,
                    ApplicationVersion = headerData.ApplicationVersion
                },
                Credentials = new Credentials
                {
                    AcceptorID = acceptorId,
                    AccountID = accountId,
                    AccountToken = accountToken
                }
            };
        }

        /// <summary>
        /// Logs the code and the service's message, shows a message chosen from the code, and
        /// reports failure.
        /// </summary>
        private HealthCheckResponse ShowErrorResponse(ExpressResponseCode responseCode, string responseMessage)
        {
            log.Error($"HealthCheck returned error [{responseCode} : {responseMessage}]");
            ShowError(CreateErrorMessageDetails(responseCode, responseMessage));
            return new HealthCheckResponse { IsSuccessful = false };
        }

        private void ShowError(MessageDetails errorMessageDetails)
        {
            messagePresenter.DisplayErrorMessage(errorMessageDetails);
        }

        private MessageDetails CreateErrorMessageDetails(ExpressResponseCode responseCode, string responseMessage)
        {
            // Only four codes return a specific message: LogonFailures, AccountError,
            // InvalidSecurityKey and InvalidCredentials. All four give the same "Invalid
            // credentials" text. Every other code leaves the switch and gets the generic message
            // below.
            switch (responseCode)
            {
                case ExpressResponseCode.InvalidRequest:
                    break;
                case ExpressResponseCode.LogonFailures:
                    return new MessageDetails
                    {
                        Message = "Invalid credentials.",
                        ActionStep = "Please verify the credentials are entered correctly.",
                        Title = BrivinoProductFactory.ApplicationName
                    };
                case ExpressResponseCode.TransactionFailure:
                    break;
                case ExpressResponseCode.QueryFailed:
                    break;
                case ExpressResponseCode.MissingParameter:
                    break;
                case ExpressResponseCode.InvalidParameter:
                    break;
                case ExpressResponseCode.ControllerAppEmpty:
                    break;
                case ExpressResponseCode.VAUError:
                    break;
                case ExpressResponseCode.ValidationError:
                    break;
                case ExpressResponseCode.LaneRegistrationFailed:
                    break;
                case ExpressResponseCode.LaneRegistrationPending:
                    break;
                case ExpressResponseCode.AccountError:
                    return new MessageDetails
                    {
                        Message = "Invalid credentials.",
                        ActionStep = "Please verify the credentials are entered correctly.",
                        Title = BrivinoProductFactory.ApplicationName
                    };
                case ExpressResponseCode.FatalError:
                    break;
                case ExpressResponseCode.InvalidSecurityKey:
                    return new MessageDetails
                    {
                        Message = "Invalid credentials.",
                        ActionStep = "Please verify the credentials are entered correctly.",
                        Title = BrivinoProductFactory.ApplicationName
                    };
                case ExpressResponseCode.TransactionNotFound:
                    break;
                case ExpressResponseCode.BatchNotFound:
                    break;
                case ExpressResponseCode.NumericOverload:
                    break;
                case ExpressResponseCode.InvalidCredentials:
                    return new MessageDetails
                    {
                        Message = "Invalid credentials.",
                        ActionStep = "Please verify the credentials are entered correctly.",
                        Title = BrivinoProductFactory.ApplicationName
                    };
                case ExpressResponseCode.DataConversionError:
                    break;
                case ExpressResponseCode.DataBaseDown:
                    break;
                case ExpressResponseCode.ResourceAcquistionFailed:
                    break;
                case ExpressResponseCode.InvalidRequestResource:
                    break;
            }
            // Reached by each code that does not return above, including codes the switch does not
            // name. Example: FatalError with the message "X" shows "Error validating credentials
            // [X]".
            return new MessageDetails
            {
                Message = "Invalid Request",
                ActionStep = "Error validating credentials [" + responseMessage + "]",
                Title = BrivinoProductFactory.ApplicationName
            };
        }
    }
}
