/*
 * Replaces a stored Moneris card token with the matching Worldpay token. A token is treated as
 * Moneris purely by its length. Such a token is sent to the Express payment account query, using
 * credentials from the triPOS header data. On approval, the first query item supplies the new
 * token, the last four digits and the expiry, which are saved through the token DAO before the new
 * token is returned. Longer tokens are returned untouched, and any failure along the way ends in
 * TokenConversionException.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.ResponseModels;
using Brivino.TriPos.Api.Tokenize;

namespace Brivino.Pos.Worldpay.Core.Tokenize
{
    public class ConvertMonerisToWorldpayTokenService
    {
        private readonly ILog Log = Logging.Logging.MakeLogger(typeof(ConvertMonerisToWorldpayTokenService));
        public static IFactory<ConvertMonerisToWorldpayTokenService> Factory { get; set; }
        private readonly ITokenDao tokenDao;
        private readonly IExpressService expressService;
        private readonly IJsonConvertService jsonConvertService;
        private readonly ITriPosHeaderData triPosHeaderData;

        public ConvertMonerisToWorldpayTokenService(ITokenDao tokenDao, IExpressService expressService,
            IJsonConvertService jsonConvertService, ITriPosHeaderData triPosHeaderData)
        {
            this.tokenDao = tokenDao;
            this.expressService = expressService;
            this.jsonConvertService = jsonConvertService;
            this.triPosHeaderData = triPosHeaderData;
        }

        public string Execute(IDataId dataId, string token)
        {
            return !IsMonerisToken(token)
                ? token
                : ConvertMonerisTokenToWorldpayToken(dataId, token);
        }

        private bool IsMonerisToken(string token)
        {
            // The check is by length alone, so a 26-character token counts as Moneris and a
            // 27-character one does not. A null token throws here before any service call is made.
            return token.Length <= 26;
        }

        private string ConvertMonerisTokenToWorldpayToken(IDataId dataId, string token)
        {
            try
            {
                var request = BuildExpressPaymentAccountQueryRequestForMonerisToken(dataId, token);
                var response = expressService.TokenQueryData(request);
                if (TokenQueryDataSucceeded(response))
                {
                    var worldpayToken = GetToken(response);
                    // The new token is returned only when UpdateToken, given the old token and the
                    // new card details, reports success.
                    if (tokenDao.UpdateToken(token, worldpayToken, GetLastFour(response), GetExpirationDate(response)))
                    {
                        return worldpayToken;
                    }

                    // A failed save falls through, so both this message and the one below are
                    // logged before the exception is thrown.
                    jsonConvertService.LogInfo(Log, "Unable to save new Worldpay token to database:", response);
                }

                jsonConvertService.LogInfo(Log, "Unable to convert Moneris token to Worldpay token:", response);
            }
            catch (System.Exception e)
            {
                // Exceptions from building the request, running the query or saving are logged and
                // absorbed here; the caller only receives the TokenConversionException thrown
                // below.
                Log.Error("Unable to convert Moneris token to Worldpay token", e);
            }

            // Reached on every path that did not return a token: an unapproved query, a failed
            // save or a caught exception.
            throw new TokenConversionException("Unable to convert Moneris token to Worldpay token");
        }

        private bool TokenQueryDataSucceeded(PaymentAccountQueryResponse tokenQueryDataResponse)
        {
            return tokenQueryDataResponse.Response.ExpressResponseCode == ExpressResponseCode.Approved;
        }

        private static string GetToken(PaymentAccountQueryResponse response)
        {
            // Only the first query item is read; an approved response with no items throws here
            // and ends in the catch above.
            return response.Response.QueryData.Items[0].PaymentAccountID;
        }

        private static System.DateTime GetExpirationDate(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            // The day is fixed to 1, so month 5 and year 27 give 1 May 2027.
            return new System.DateTime(GenerateFourDigitYear(paymentAccountQueryResponse),
                paymentAccountQueryResponse.Response.QueryData.Items[0].ExpirationMonth, 1);
        }

        private static int GenerateFourDigitYear(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            // Shifts the two-digit year into the 2000s, so 27 becomes 2027.
            return paymentAccountQueryResponse.Response.QueryData.Items[0].ExpirationYear + 2000;
        }

        private string GetLastFour(PaymentAccountQueryResponse paymentAccountQueryResponse)
        {
            return ParseLastFour(paymentAccountQueryResponse.Response.QueryData.Items[0].TruncatedCardNumber);
        }

        private string ParseLastFour(string accountNumber)
        {
            // Keeps the last four characters when there are at least four, so '************1234'
            // gives '1234'; shorter or blank values give an empty string.
            return !string.IsNullOrWhiteSpace(accountNumber) && accountNumber.Length > 3
                ? accountNumber.Substring(accountNumber.Length - 4)
                : string.Empty;
        }

        private ExpressPaymentAccountQueryRequest BuildExpressPaymentAccountQueryRequestForMonerisToken(IDataId dataId, string token)
        {
            var triPosSettings = triPosHeaderData.GetHeaderData(dataId);
            // The Moneris token is sent as PaymentAccountReferenceNumber rather than as
            // PaymentAccountID.
            return new ExpressPaymentAccountQueryRequest()
            {
                Application = new Application()
                {
                    ApplicationID = triPosSettings.ApplicationId,
                    ApplicationName = triPosSettings.ApplicationName,
                    ApplicationVersion = triPosSettings.ApplicationVersion
                },
                Credentials = new Credentials()
                {
                    AcceptorID = triPosSettings.AcceptorId,
                    AccountID = triPosSettings.AccountId,
                    AccountToken = triPosSettings.AccountToken
                },
                PaymentAccount = new PaymentAccount
                {
                    PaymentAccountReferenceNumber = token
                }
            };
        }
    }
}
