/*
 * Client for the QuickBill REST service. It submits billing statements, reads account settings,
 * creates and links data services accounts, and registers or removes merchant credentials. Every
 * call goes through SendRequest, which sends a synchronous HTTP request with Basic authentication
 * built from the account id and password, to a URL whose host comes from
 * quickBillAccountSettingsDao, and returns the response body as text. Bodies are parsed with
 * Newtonsoft.Json under settings that ignore deserialization errors. Registering credentials first
 * fetches a public key from the server, and IEncrypt encrypts the sensitive fields with it before
 * they are sent.
 */
using System;
using System.Collections.Generic;
using Brivino.Logging;
using Newtonsoft.Json;
using Pelnero.BillingStatements.Entities.Submission;
using System.Text;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using Pelnero.BillingStatements.Entities.MerchantCredentials;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.Submission;
using Pelnero.Common.Entities.Worldpay;
using Brivino.Core.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Brivino.Pos.Entities;
using Rallato.HttpBase;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.DataAccess
{
    public class QuickBillService : HttpBase, IQuickBillService, IRegisterWorldpayCredentialsService
    {
        /// <summary>
        /// Loaded again for every URL that is built, so a change to the host settings applies on
        /// the next request.
        /// </summary>
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IEncrypt encrypt;

        public QuickBillService(IQuickBillAccountSettingsDao quickBillAccountSettingsDao, IEncrypt encrypt)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.encrypt = encrypt;
        }

        private readonly ILog log = Logging.MakeLogger(typeof(QuickBillService));

        /// <summary>
        /// Used only for writing JSON, since ReadJson throws. Decimals are written as strings with
        /// exactly two decimal places in invariant culture, so 12.5m becomes "12.50".
        /// </summary>
        public class DecimalFormatConverter : JsonConverter
        {
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(decimal);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F2}", value));
            }
        }

        /// <summary>
        /// Used only for writing JSON. DateTime values are written as year-month-day strings, and
        /// the time of day is dropped.
        /// </summary>
        public class DateTimeFormatConverter : JsonConverter
        {
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DateTime);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(string.Format("{0:yyyy-MM-dd}", value));
            }
        }

        /// <summary>
        /// Serializes the statements, POSTs them to the account's submission endpoint and parses
        /// the reply. Because deserialization errors are ignored, any field that fails to parse is
        /// simply left unset.
        /// </summary>
        public ServiceResponse SubmitBillingStatements(SubmitBillingStatementsRequest submitBillingStatementsRequest)
        {
            var serializedBillingStatements = SerializeBillingStatements(submitBillingStatementsRequest.BillingStatementsSubmission);
            var requestUrl = BuildAccountUrl(submitBillingStatementsRequest.AccountId, "submission");
            return DeserializeObject<ServiceResponse>(SendRequest(serializedBillingStatements,
                                                 submitBillingStatementsRequest.AccountId,
                                                submitBillingStatementsRequest.Password,
                                                requestUrl,
                                                   HttpMethod.Post));
        }

        public AccountResponse GetAccountSettings(string accountId, string password)
        {
            // With an empty command the URL would end in a slash. Trim removes it, so the request
            // goes to host + /v1/account/ + the id.
            var requestUrl = BuildAccountUrl(accountId, string.Empty).Trim('/');
            return DeserializeObject<AccountResponse>(SendRequest(string.Empty, accountId, password, requestUrl, HttpMethod.Get));
        }

        public CreateDataServicesAccountResponse CreateDataServicesAccount(QuickBillAccount quickBillAccount, string customerNumber, string stateCode)
        {
            log.Info("Create account.");
            var createDataServicesRequest = new CreateDataServicesAccountRequest()
            {
                customerNumber = customerNumber,
                stateCode = stateCode,
                productType = "PELNERO"
            };
            // Null fields are left out of the body. The converters are registered the same way as
            // for statement submission.
            string serializedAccount = JsonConvert.SerializeObject(createDataServicesRequest, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Converters = new List<JsonConverter> { new DecimalFormatConverter(), new DateTimeFormatConverter() }
            });
            var requestUrl = BuildAccountUrl(quickBillAccount.AccountId, "dataservices-create");
            return DeserializeObject<CreateDataServicesAccountResponse>(SendRequest(serializedAccount,
                                                  quickBillAccount.AccountId,
                                                  quickBillAccount.Password,
                                                  requestUrl,
                                                  HttpMethod.Post));
        }

        public LinkResponse LinkDataServicesAccount(QuickBillAccount quickBillAccount, string eTransUserName)
        {
            log.Info("Link account.");
            // The body is a JSON object with the single property dataServicesId, built by hand and
            // sent with PUT to dataservices-link.
            string serializedAccount = $@"{{ ""dataServicesId"": ""{eTransUserName}""}}";
            var requestUrl = BuildAccountUrl(quickBillAccount.AccountId, "dataservices-link");
            return DeserializeObject<LinkResponse>(SendRequest(serializedAccount,
                                                  quickBillAccount.AccountId,
                                                  quickBillAccount.Password,
                                                  requestUrl,
                                                  HttpMethod.Put));
        }

        /// <summary>
        /// Maps the statusCode string from the response body to a result: 200 is Success, 400 is
        /// InvalidData, 401 is CredentialsException, 403 is AccountNotEnrolledOrEnabled, and any
        /// other value is Failed. Exceptions from the transport, the public-key step or the cast of
        /// DataId are logged and also return Failed.
        /// </summary>
        public WorldpaySettingsResult RegisterWorldpayCredentials(RegisterWorldpayCredentialsRequest request)
        {
            try
            {
                var serviceResponse = SendRegisterWorldpayCredentialsRequest(request);
                // An empty response body deserializes to null, so reading statusCode here throws.
                // The general catch below then turns that into Failed.
                switch (serviceResponse.statusCode)
                {
                    case "200":
                        log.Info("Merchant Credentials Put Successful");
                        return WorldpaySettingsResult.Success;
                    case "400":
                        log.Error("Merchant Credential Response Contained Invalid Data: " + BuildErrorMessage(serviceResponse));
                        return WorldpaySettingsResult.InvalidData;
                    case "401":
                        log.Error("Merchant Credential Response Missing QB Account Credentials: " + BuildErrorMessage(serviceResponse));
                        return WorldpaySettingsResult.CredentialsException;
                    case "403":
                        log.Error("Merchant Credential Response Not Enrolled: " + BuildErrorMessage(serviceResponse));
                        return WorldpaySettingsResult.AccountNotEnrolledOrEnabled;
                    default:
                        log.Error("Merchant Credential Response returned status code: " + BuildErrorMessage(serviceResponse));
                        return WorldpaySettingsResult.Failed;
                }
            }
            catch (QuickBillServiceException qbe)
            {
                log.Error("QuickBill Service Error ", qbe);
            }
            catch (Exception e)
            {
                log.Error("Unknown Error ", e);
            }
            return WorldpaySettingsResult.Failed;
        }

        /// <summary>
        /// Starts with a blank line so the status code and each error's code and description appear
        /// on separate lines under the log prefix.
        /// </summary>
        private string BuildErrorMessage(ServiceResponse response)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            stringBuilder.Append("--- Status Code: ").AppendLine(response.statusCode);
            stringBuilder.AppendLine("--- Errors ---");
            // A null errors list is skipped, so only the status code is reported.
            if (response.errors != null)
            {
                foreach (var error in response.errors)
                {
                    stringBuilder.Append("--- Code: ").Append(error.code).Append(" - ").AppendLine(error.description);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// DataId must be a QuickBillDataId; any other IDataId throws InvalidCastException. The
        /// same account credentials authenticate both the public-key request and the PUT.
        /// </summary>
        private ServiceResponse SendRegisterWorldpayCredentialsRequest(RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest)
        {
            var dataID = (QuickBillDataId)registerWorldpayCredentialsRequest.DataId;
            var serializedSettings = SerializeWorldpaySettings(registerWorldpayCredentialsRequest.WorldpaySettings,
                                                               dataID.AccountId,
                                                               dataID.Password);
            var requestUrl = BuildAccountUrl(dataID.AccountId, "merchant-credentials");
            return DeserializeObject<ServiceResponse>(SendRequest(serializedSettings,
                                                     dataID.AccountId,
                                                     dataID.Password,
                                                     requestUrl,
                                                     HttpMethod.Put));
        }

        /// <summary>
        /// Removal reports Success for every status code in the body, including 404 when no
        /// credentials exist; non-200 codes are only logged as warnings. Only an exception returns
        /// Failed.
        /// </summary>
        public WorldpaySettingsResult UnregisterWorldpayCredentials(IDataId dataId)
        {
            try
            {
                var serviceResponse = SendUnregisterWorldpayCredentials(dataId);
                switch (serviceResponse.statusCode)
                {
                    case "200":
                        log.Info("Merchant Credentials Removed Successful");
                        break;
                    case "400":
                        log.Warn("Merchant Credential Response Contained Invalid Data: " + BuildErrorMessage(serviceResponse));
                        break;
                    case "401":
                        log.Warn("Merchant Credential Response Missing QB Account Credentials: " + BuildErrorMessage(serviceResponse));
                        break;
                    case "403":
                        log.Warn("Merchant Credential Response Not Enrolled: " + BuildErrorMessage(serviceResponse));
                        break;
                    case "404":
                        log.Warn("Merchant Credentials for this account do not exist: " + BuildErrorMessage(serviceResponse));
                        break;
                    default:
                        log.Warn("Merchant Credential Response returned status code: " + BuildErrorMessage(serviceResponse));
                        break;
                }
                return WorldpaySettingsResult.Success;
            }
            catch (QuickBillServiceException qbe)
            {
                log.Error("QuickBill Service Error ", qbe);
            }
            catch (Exception e)
            {
                log.Error("Unknown Error ", e);
            }
            return WorldpaySettingsResult.Failed;
        }

        private ServiceResponse SendUnregisterWorldpayCredentials(IDataId dataId)
        {
            var quickBillDataId = (QuickBillDataId)dataId;
            var requestUrl = BuildAccountUrl(quickBillDataId.AccountId, "merchant-credentials");
            // DELETE is sent with an empty body, so CreateRequestHeaders attaches no content to
            // it.
            return DeserializeObject<ServiceResponse>(SendRequest(string.Empty,
                                                     quickBillDataId.AccountId,
                                                     quickBillDataId.Password,
                                                     requestUrl,
                                                     HttpMethod.Delete));
        }

        /// <summary>
        /// The public-key URL does not include the account, but the request still carries the
        /// account's Basic credentials.
        /// </summary>
        private PublicKeyResponse GetPublicKey(string accountId, string password)
        {
            var requestUrl = BuildPublicKeyUrl();
            return DeserializeObject<PublicKeyResponse>(SendRequest(string.Empty,
                                                                accountId,
                                                                password,
                                                                requestUrl,
                                                                HttpMethod.Get));
        }

        private string BuildAccountUrl(string accountId, string command)
        {
            string hostUrl = GetHostUrl();
            // For example, account A1 with command submission gives host/v1/account/A1/submission.
            return hostUrl + "/v1/account/" + accountId + "/" + command;
        }

        private string BuildPublicKeyUrl()
        {
            string hostUrl = GetHostUrl();
            return hostUrl + "/v1/security/merchant-credentials/public-key";
        }

        private string GetHostUrl()
        {
            var quickBillSettings = quickBillAccountSettingsDao.Load();
            // Protocol and Server are joined with "://" and no trailing slash. Callers supply the
            // path that follows.
            return quickBillSettings.Protocol + "://" + quickBillSettings.Server;
        }

        /// <summary>
        /// Only a public-key reply whose statusCode is "200" allows serialization. Any other reply
        /// throws QuickBillServiceException, which RegisterWorldpayCredentials logs and reports as
        /// Failed. AccountId is sent as is, while acceptorId, accountToken and terminalId are
        /// encrypted with the returned key. If the reply has no data, a null key is passed to
        /// IEncrypt.
        /// </summary>
        private string SerializeWorldpaySettings(GlobalWorldpaySettings worldpaySettings, string accountId, string password)
        {
            // Call Server with Key Necessary
            var publicKeyReponse = GetPublicKey(accountId, password);
            // Server Response
            if (IsSuccess(publicKeyReponse))
            {
                // Encrypt SettingData
                var wpc = new WorldpayCredentials
                {
                    accountId = worldpaySettings.AccountId,
                    acceptorId = Encrypt(worldpaySettings.AcceptorId, publicKeyReponse.data?.PublicKey),
                    accountToken = Encrypt(worldpaySettings.AccountToken, publicKeyReponse.data?.PublicKey),
                    terminalId = Encrypt(worldpaySettings.TerminalId, publicKeyReponse.data?.PublicKey)
                };

                // Serialize Request
                var credentials = new MerchantCredentials
                {
                    worldpayCredentials = wpc,
                    posProvider = Enum.GetName(typeof(PosProvider), PosProvider.Worldpay)
                };
                return JsonConvert.SerializeObject(credentials, Formatting.Indented);
            }

            throw new QuickBillServiceException("Unable to get encryption data.");
        }

        private static bool IsSuccess(PublicKeyResponse publicKey)
        {
            // Compares the statusCode string from the body. A null reply, such as one from an
            // empty body, throws here.
            return string.Equals("200", publicKey.statusCode);
        }

        private string Encrypt(string value, string publicKey)
        {
            return encrypt.Data(publicKey, value);
        }

        private static string SerializeBillingStatements(Entities.Submission.BillingStatements billingStatements)
        {
            // Null values are omitted, and decimals and dates are written through the two
            // write-only converters above.
            return JsonConvert.SerializeObject(billingStatements, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Converters = new List<JsonConverter> { new DecimalFormatConverter(), new DateTimeFormatConverter() }
            });
        }

        private static T DeserializeObject<T>(string serializedObject)
        {
            // Every error is marked handled, so members that fail to parse are skipped instead of
            // throwing. An empty body still yields null.
            var serializerSettings = new JsonSerializerSettings
            {
                Error = HandleDeserializationError
            };

            return JsonConvert.DeserializeObject<T>(serializedObject, serializerSettings);
        }

        private static void HandleDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs e)
        {
            e.ErrorContext.Handled = true;
        }

        private string SendRequest(string body, string accountId, string passWord, string url, HttpMethod httpMethod)
        {
            // Every service call follows the same steps: build the request, send it synchronously,
            // then read the whole body as a string.
            return ReadResponse(SendHttpRequest(httpMethod, body, url, BuildPassKey(accountId, passWord)));
        }

        private string BuildPassKey(string accountId, string passWord)
        {
            // Produces id:password, which CreateRequestHeaders base64-encodes from UTF-8. For
            // example, "A1:pw" becomes "QTE6cHc=".
            return accountId + ":" + passWord;
        }

        /// <summary>
        /// Blocks on SendAsync. Any exception, including the AggregateException that Wait raises,
        /// is logged here and rethrown as a new QuickBillServiceException. HTTP error statuses do
        /// not throw; their bodies are returned for the callers to interpret.
        /// </summary>
        private HttpResponseMessage SendHttpRequest(HttpMethod httpMethod, string postBody, string url, string passKey)
        {
            try
            {
                var request = CreateRequestHeaders(httpMethod, url, postBody, "application/json", "Basic", passKey);
                var task = Client.SendAsync(request);
                task.Wait();
                return task.Result;
            }
            catch (Exception ex)
            {
                log.Error("QuickBillServer exception", ex);
                throw new QuickBillServiceException();
            }
        }

        private static string ReadResponse(HttpResponseMessage response)
        {
            // Reads the whole body synchronously. This is outside SendHttpRequest's try, so
            // failures here propagate unchanged.
            Task<string> task = response.Content.ReadAsStringAsync();
            task.Wait();
            return task.Result;
        }

        private static HttpRequestMessage CreateRequestHeaders(HttpMethod httpMethod, string url, string postBody, string contentType, string scheme, string passkey)
        {
            var request = new HttpRequestMessage(httpMethod, new Uri(url))
            {
                Headers = { Authorization = new AuthenticationHeaderValue(scheme, Convert.ToBase64String(Encoding.UTF8.GetBytes(passkey))) }
            };

            // An empty or whitespace-only body attaches no content, so GET and DELETE requests
            // carry no Content-Type header.
            if (!string.IsNullOrWhiteSpace(postBody))
            {
                request.Content = new StringContent(postBody)
                {
                    Headers =
                    {
                        ContentType = new MediaTypeHeaderValue(contentType)
                    }
                };
            }
            return request;
        }
    }
}
