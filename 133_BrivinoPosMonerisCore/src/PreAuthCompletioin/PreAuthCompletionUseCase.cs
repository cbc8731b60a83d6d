/*
 * Completes a previously authorized transaction. It gathers the merchant host, the global Moneris
 * store ID and API token and the response message table, and packs them with the order ID and
 * transaction number into a request for the completion service. The outcome is reduced to a
 * boolean: true only for an Approved result, false for any other result type or any exception,
 * with the reason written to the log.
 */
using System;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;

namespace Brivino.Pos.Moneris.Core.PreAuthCompletioin
{
    public class PreAuthCompletionUseCase : IPreAuthCompletionUseCase
    {

        private readonly IMerchantHostSettingsDao merchantHostSettingsDao;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        private readonly IResponseMessagesDao responseMessagesDao;
        private readonly IPreAuthCompletionService preAuthCompletionService;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(PreAuthCompletionUseCase));


        public PreAuthCompletionUseCase(IMerchantHostSettingsDao merchantHostSettingsDao,
                                        IGlobalMonerisSettingsService globalMonerisSettingsService,
                                        IResponseMessagesDao responseMessagesDao,
                                        IPreAuthCompletionService preAuthCompletionService)
        {
            this.merchantHostSettingsDao = merchantHostSettingsDao;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
            this.responseMessagesDao = responseMessagesDao;
            this.preAuthCompletionService = preAuthCompletionService;
        }

        public bool Execute(string orderId, string transactionNumber)
        {
            log.Info("Starting Pre Auth completion");
            try
            {
                // All three settings sources are loaded on every call and nothing is cached here;
                // a failure in any of them is caught below and becomes false.
                var merchantHostSettings = merchantHostSettingsDao.Load();
                var monerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
                var responseMessages = responseMessagesDao.Load();

                var preAuthCompletionRequest = new PreAuthCompletionRequest
                {
                    OrderId = orderId,
                    TransactionNumber = transactionNumber,
                    Host = merchantHostSettings.Host,
                    StoreId = monerisSettings.StoreId,
                    ApiToken = monerisSettings.ApiToken,
                    ResponseMessages = responseMessages
                };

                TransactionReceiptResponse preAuthCompletionResult = preAuthCompletionService.Execute(preAuthCompletionRequest);
                // Any result type other than Approved counts as failure, and the service's
                // response message is logged as the reason.
                if (preAuthCompletionResult.ResultType != TransactionResultType.Approved)
                {
                    log.Error($"Pre auth completion failed : {preAuthCompletionResult.ResponseMessage}");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The whole exception text, stack trace included, is logged because the caller
                // receives only false.
                log.Error($"PreAuth Completion failed with exception: {ex}");
                return false;
            }
        }
    }
}
