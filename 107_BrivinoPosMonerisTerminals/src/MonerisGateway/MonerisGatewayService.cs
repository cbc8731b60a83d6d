/*
 * Runs one card transaction against the Moneris gateway as a template method: subclasses supply
 * validation, request details, the HTTPS post request and a loggable form of the details. The base
 * class loads host and credentials, posts, logs the receipt and converts it to a
 * TransactionReceiptResponse. A null or invalid request throws, while any exception after
 * validation is logged and turned into a generic error response. Settings are reloaded on every
 * call; the only per-instance state is the injected services and the transaction type.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using Newtonsoft.Json;
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    /// <summary>
    /// T is the subclass's request-details type and R the incoming request type.
    /// </summary>
    public abstract class MonerisGatewayService<T, R>
    {
        protected const string CryptTypeForSslEnabledMerchant = "7";
        /// <summary>
        /// Stamped onto each approved receipt after conversion, so approved responses carry the
        /// type given to this service's constructor.
        /// </summary>
        private readonly CreditCardTransactionType transactionType;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof (MonerisGatewayService<T, R>));
        private readonly ResponseMessagesService responseMessageService;
        private readonly IMerchantHostSettingsDao merchantHostSettingsDao;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        /// <summary>
        /// Called before anything else; a false result throws before settings are loaded or
        /// anything is posted.
        /// </summary>
        protected abstract bool IsRequestValid(R request);

        protected abstract T BuildRequestDetails(R request);

        /// <summary>
        /// Receives the output of BuildMonerisHostDetails and BuildRequestDetails; the returned
        /// request's GetReceipt is what performs the post.
        /// </summary>
        protected abstract HttpsPostRequest BuildHttpsPostRequest(MonerisHostDetails monerisHostDetails, T requestDetails);

        /// <summary>
        /// Its result goes to the info log next to the host and store id.
        /// </summary>
        protected abstract string GetRequestDetailsForLog(T requestDetails);

        protected MonerisGatewayService(CreditCardTransactionType transactionType, ResponseMessagesService responseMessageService, IMerchantHostSettingsDao merchantHostSettingsDao, IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.transactionType = transactionType;
            this.responseMessageService = responseMessageService;
            this.merchantHostSettingsDao = merchantHostSettingsDao;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        public TransactionReceiptResponse ExecuteGatewayRequest(R request)
        {
            log.Info("Executing Moneris gateway service...");
            var gatewayResponse = MakeGatewayRequest(request);
            log.Info("Executing Moneris gateway service completed");
            return gatewayResponse;
        }

        private TransactionReceiptResponse MakeGatewayRequest(R request)
        {
            // This check sits outside the try block, so InvalidOperationException reaches the
            // caller instead of becoming an error response. For a value-type R the null test is
            // always false and only IsRequestValid decides.
            if (request == null || !IsRequestValid(request))
            {
                throw new InvalidOperationException();
            }

            try
            {
                // Steps run in order: host details, request details, post, conversion; a throw at
                // any step skips the rest and lands in the catch.
                var monerisHostDetails = BuildMonerisHostDetails();
                var requestDetails = BuildRequestDetails(request);
                var gatewayReceipt = PostRequestToGateway(monerisHostDetails, requestDetails);
                var creditCardReceipt = BuildCreditCardReceipt(gatewayReceipt);
                // The converter leaves ApprovedReceipt null on an error response; that response is
                // returned as it is, keeping its own message.
                if (creditCardReceipt.ApprovedReceipt != null)
                {
                    creditCardReceipt.ApprovedReceipt.TransactionType = transactionType;
                }
                return creditCardReceipt;
            }
            catch (Exception ex)
            {
                // The caller receives only the generic message from BuildErrorResponse; the
                // exception detail survives only in this log line.
                log.Error(String.Format("Moneris gateway request failed with exception: {0}", ex));
                return BuildErrorResponse();
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply a receipt without posting over the network.
        /// </summary>
        protected virtual IMonerisGatewayReceipt PostRequestToGateway(MonerisHostDetails monerisHostDetails, T requestDetails)
        {
            log.Info("Posting request to Moneris gateway with host: [" + monerisHostDetails.HostAddress + "], store id: [" + monerisHostDetails.StoreId + "], and refund details [" + GetRequestDetailsForLog(requestDetails) + "]");
            var httpsPostRequest = BuildHttpsPostRequest(monerisHostDetails, requestDetails);
            var receipt = httpsPostRequest.GetReceipt();
            var gatewayReceipt = new MonerisGatewayReceipt(receipt);
            // Serializes only the twelve interface fields, not the whole receipt.
            var gatewayReceiptLogMessage = JsonConvert.SerializeObject(BuildReceiptDetailsForLog(gatewayReceipt), Formatting.Indented) ?? "";
            log.Info("Receipt received from Moneris gateway with the following details: [" + gatewayReceiptLogMessage + "]");
            return gatewayReceipt;
        }

        private static object BuildReceiptDetailsForLog(IMonerisGatewayReceipt gatewayReceipt)
        {
            return new
            {
                gatewayReceipt.Message,
                gatewayReceipt.ReferenceNum,
                gatewayReceipt.TransDate,
                gatewayReceipt.TransTime,
                gatewayReceipt.TransAmount,
                gatewayReceipt.TransType,
                gatewayReceipt.CardType,
                gatewayReceipt.ReceiptId,
                gatewayReceipt.TxnNumber,
                gatewayReceipt.AuthCode,
                gatewayReceipt.ResponseCode,
                gatewayReceipt.Iso
            };
        }

        private TransactionReceiptResponse BuildCreditCardReceipt(IMonerisGatewayReceipt gatewayReceipt)
        {
            // A new converter is made per call, built around the service's response message
            // service.
            var converter = new MonerisGatewayReceiptConverter(responseMessageService);
            return converter.Convert(gatewayReceipt);
        }

        private static TransactionReceiptResponse BuildErrorResponse()
        {
            // Only ErrorMessageDetails is set, titled with the product name; ApprovedReceipt stays
            // null.
            return new TransactionReceiptResponse
            {
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Unable to process the gateway request.",
                    ActionStep = "Please try again."
                }
            };
        }

        protected MonerisHostDetails BuildMonerisHostDetails()
        {
            // The host comes from merchant settings, while the store id and API token come from
            // global settings; PostRequestToGateway logs the host and store id but not the token.
            var merchantHostSettings = merchantHostSettingsDao.Load();
            var globalSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            return new MonerisHostDetails
            {
                HostAddress = merchantHostSettings.Host,
                StoreId = globalSettings.StoreId,
                ApiToken = globalSettings.ApiToken
            };
        }
    }
}
