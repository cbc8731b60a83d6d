/*
 * Saves cards to and removes them from the Moneris vault through USMoneris HttpsPostRequest calls.
 * TokenizeCreditCard builds a tokenize transaction carrying the patient name and zip code, posts
 * it, and fills a TokenizedCardResponse from the receipt. DeleteToken posts a delete for one
 * token. Both turn exceptions during the post into a failure result instead of throwing.
 */
using System;
using System.Globalization;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.TokenizeCreditCard;
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.Vault
{
    public class MonerisTokenizeTransactionService : IMonerisTokenizeTransactionService
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(MonerisTokenizeTransactionService));

        public TokenizedCardResponse TokenizeCreditCard(MonerisTokenizeTransactionRequest request)
        {
            return CreatePostRequest(request);
        }

        public bool DeleteToken(DeleteTokenRequest deleteTokenRequest)
        {
            // Built before the try block, so an exception here reaches the caller instead of
            // becoming false.
            var deleteRequest = new USResDelete(deleteTokenRequest.Token);

            try
            {
                log.Info("Removing saved credit card from the vault");
                Receipt rPost = new HttpsPostRequest(deleteTokenRequest.Host, deleteTokenRequest.StoreId,
                    deleteTokenRequest.ApiToken, deleteRequest).GetReceipt();

                // Returns true only when the success text parses as true. Text that is neither
                // "true" nor "false" makes Boolean.Parse throw, and the catch below then returns
                // false.
                if (ParseSuccess(rPost.GetResSuccess()))
                    return true;

                log.Error("Unable to remove saved card from vault : " + rPost.GetStatusMessage());
                return false;
            }
            catch
            {
                // The exception itself is not logged, only this fixed text.
                log.Error("Unable to remove saved card from vault");
                return false;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace how the tokenize post is made.
        /// </summary>
        protected virtual TokenizedCardResponse CreatePostRequest(MonerisTokenizeTransactionRequest request)
        {
            var transaction = new USResTokenizeCC(request.TokenizeRequest.OrderId,
                request.TokenizeRequest.TransactionId);

            // The request data is read before the try block, so null TokenizeRequest or
            // PatientData throws to the caller.
            transaction.SetCustId(request.TokenizeRequest.PatientData.PatientName);
            var info = new AvsInfo();
            info.SetAvsZipCode(request.TokenizeRequest.PatientData.ZipCode);
            // Only the zip code carries address-check data; street name and number are always sent
            // empty.
            info.SetAvsStreetName("");
            info.SetAvsStreetNumber("");
            transaction.SetAvsInfo(info);

            var tokenizedCardResponse = new TokenizedCardResponse();

            try
            {
                log.Info("Sending tokenization");
                Receipt rPost = new HttpsPostRequest(request.Host, request.StoreId,
                    request.ApiToken, transaction).GetReceipt();

                // IsSuccessful is set first. If a later parse throws, the catch resets it to
                // false, but any fields already assigned keep their values.
                tokenizedCardResponse.IsSuccessful = ParseSuccess(rPost.GetResSuccess());
                tokenizedCardResponse.Token = ParseToken(rPost.GetDataKey());
                tokenizedCardResponse.LastFour = ParseLastFour(rPost.GetResDataMaskedPan());
                tokenizedCardResponse.ExpirationDate = ParseExpirationDate(rPost.GetResDataExpdate());
                // The card type comes from the request, not from the gateway receipt.
                tokenizedCardResponse.CardType = request.TokenizeRequest.CardType;
            }
            catch
            {
                // Fields not reached before the exception keep their defaults.
                tokenizedCardResponse.IsSuccessful = false;
            }

            log.Info($"The tokenization response was {tokenizedCardResponse.IsSuccessful}");

            return tokenizedCardResponse;
        }

        protected bool ParseSuccess(string successStr)
        {
            // Boolean.Parse ignores case and surrounding whitespace; null throws
            // ArgumentNullException and any other text throws FormatException.
            return Boolean.Parse(successStr);
        }

        protected string ParseToken(string token)
        {
            return token;
        }

        protected string ParseLastFour(string maskCardNumber)
        {
            // Takes the last four characters: "XXXXXXXXXXXX1234" gives "1234", while null, empty
            // or shorter strings give an empty string.
            if (!string.IsNullOrEmpty(maskCardNumber) && maskCardNumber.Length >= 4)
                return maskCardNumber.Substring(maskCardNumber.Length - 4);

            return string.Empty;
        }

        protected DateTime ParseExpirationDate(string expirationDateStr)
        {
            try
            {
                // Expects four digits, year then month; the result falls on day 1 of that month at
                // midnight. Null or malformed text is logged below and yields DateTime.MinValue.
                return DateTime.ParseExact(expirationDateStr, "yyMM", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                log.Error($"Error parsing expiration date [{expirationDateStr}]: {ex.Message}");
            }

            return DateTime.MinValue;
        }
    }
}
