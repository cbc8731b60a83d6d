/*
 * Sends XML requests to the Express hosts and turns the XML replies into the API's response
 * models. Each public operation builds a request body (through the card builder for void,
 * reversal, return and sale), serializes it with SerializeBody, posts it synchronously with
 * SendHttpRequest and deserializes the reply with BuildExpressResponseFromHttpResponse. The
 * transaction operations map the reply into their own response type and turn a TriPosException
 * from the send step into a HostError response. The health-check and token operations return the
 * deserialized reply directly and do not catch it. Request and reply XML are logged with selected
 * elements masked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Brivino.Logging;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;
using Brivino.TriPos.Api.Settings;
using Brivino.TriPos.Api.Tokenize;

namespace Brivino.TriPos.Api.Express
{
    public class ExpressService : IExpressService
    {
        #region Fields
        /// <summary>
        /// One logger for the class; every request and reply body reaches it through LogXml after
        /// masking.
        /// </summary>
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ExpressService));
        /// <summary>
        /// Builds the request objects for void, reversal, return and sale; each service instance
        /// creates its own.
        /// </summary>
        private ICreditCardBuilder creditCardBuilder = new CreditCardBuilder();

        #endregion

        #region Reversal

        /// <summary>
        /// Credit reversal posted to the transaction host. Only TriPosException, which
        /// SendHttpRequest raises for any send failure, becomes a HostError response; an exception
        /// while parsing or mapping the reply, such as a missing Transaction element, is logged in
        /// the builder and rethrown to the caller.
        /// </summary>
        public ReversalResponse Reversal(ExpressVoidRequest reversalRequest, HeaderData headerData)
        {
            try
            {
                log.Info("Reversal Request");
                var reversalRequestBody = creditCardBuilder.BuildCreditCardReversal(reversalRequest, headerData);

                var httpResponse = SendHttpRequest(SerializeBody(reversalRequestBody), ExpressSettingsService.GetTransactionHost());

                var reversalResponse = BuildExpressResponseFromHttpResponse<ExpressReversalResponse>(httpResponse);

                return BuildReversalResponseFromExpressResponse(reversalResponse);
            }
            catch (TriPosException ex)
            {
                return BuildReversalHostErrorResponse();
            }
        }

        /// <summary>
        /// Same flow as Reversal but with the debit-card request body and reply type; both reply
        /// types end in BuildReversalResponse, so the mapped fields are identical.
        /// </summary>
        public ReversalResponse DebitReversal(ExpressVoidRequest reversalRequest, HeaderData headerData)
        {
            try
            {
                log.Info("Debit Reversal Request");
                var reversalRequestBody = creditCardBuilder.BuildDebitCardReversal(reversalRequest, headerData);

                var httpResponse = SendHttpRequest(SerializeBody(reversalRequestBody), ExpressSettingsService.GetTransactionHost());

                var reversalResponse = BuildExpressResponseFromHttpResponse<ExpressDebitCardReversalResponse>(httpResponse);

                return BuildReversalResponseFromExpressResponse(reversalResponse);
            }
            catch (TriPosException ex)
            {
                return BuildReversalHostErrorResponse();
            }
        }

        /// <summary>
        /// Reply for a failed send: only StatusCode and IsApproved are set, and every other field
        /// keeps its default value.
        /// </summary>
        private ReversalResponse BuildReversalHostErrorResponse()
        {
            return new ReversalResponse()
            {
                StatusCode = StatusCode.HostError,
                IsApproved = false
            };
        }

        /// <summary>
        /// The two overloads are chosen by reply type; each unwraps Response, hands it to
        /// BuildReversalResponse and logs with its own message before rethrowing.
        /// </summary>
        private ReversalResponse BuildReversalResponseFromExpressResponse(ExpressReversalResponse expressResponse)
        {
            try
            {
                var response = expressResponse.Response;
                return BuildReversalResponse(response);
            }
            catch (Exception exception)
            {
                log.Error("Could not build reversal response", exception);
                throw;
            }
        }
        
        private ReversalResponse BuildReversalResponseFromExpressResponse(ExpressDebitCardReversalResponse expressResponse)
        {
            try
            {
                var response = expressResponse.Response;
                return BuildReversalResponse(response);
            }
            catch (Exception exception)
            {
                log.Error("Could not build debit card reversal response", exception);
                throw;
            }
        }

        /// <summary>
        /// Transaction is dereferenced directly, so a reply without it throws
        /// NullReferenceException. Card is optional: without it CardLogo and BinValue are null and
        /// AccountNumber is '-NA-'. IsApproved is true only for Approved, while StatusCode comes
        /// from BuildStatusCode, which gives Approved for every code outside its failure list.
        /// </summary>
        private ReversalResponse BuildReversalResponse(ExpVoidResponse response)
        {
            return new ReversalResponse()
            {
                ProcessorResponse = BuildProcessor(response),
                TransactionId = response.Transaction.TransactionID,
                CardLogo = response.Card?.CardLogo,
                IsApproved = (response.ExpressResponseCode == ExpressResponseCode.Approved),
                StatusCode = BuildStatusCode(response.ExpressResponseCode),
                TransactionDateTime = BuildDateTime(response.ExpressTransactionDate, response.ExpressTransactionTime, response.ExpressTransactionTimezone),
                Type = "reversalresponse",
                PaymentType = "Reversal",
                BinValue = response.Card?.BIN,
                ApprovalNumber = response.Transaction.ApprovalNumber,
                TotalAmount = response.Transaction.ApprovedAmount,
                AccountNumber = GetLast4(response.Card?.CardNumberMasked),
                OrderId = response.Transaction.ReferenceNumber
            };
        }
        #endregion

        #region HealthCheck

        /// <summary>
        /// Posts the caller's request as is to the transaction host and returns the parsed reply; a
        /// TriPosException from the send is not caught and reaches the caller.
        /// </summary>
        public ExpressHealthCheckResponse HealthCheck(ExpressHealthCheckRequest healthCheckRequest)
        {
            log.Info("HealthCheck Request");
            var httpResponse = SendHttpRequest(SerializeBody(healthCheckRequest), ExpressSettingsService.GetTransactionHost());

            return BuildExpressResponseFromHttpResponse<ExpressHealthCheckResponse>(httpResponse);
        }

        #endregion



        #region TokenizeCard

        /// <summary>
        /// The token operations post to GetHost rather than the transaction host and return the
        /// deserialized reply without mapping or catching send failures.
        /// </summary>
        public ExpressTokenizedCardResponse TokenizeCreditCard(ExpressTokenizeRequest tokenizeCardRequest)
        {
            log.Info("Send Tokenize Card Request");

            var httpResponse = SendHttpRequest(SerializeBody(tokenizeCardRequest), ExpressSettingsService.GetHost());

            return BuildExpressResponseFromHttpResponse<ExpressTokenizedCardResponse>(httpResponse);
        }
        public PaymentAccountQueryResponse TokenQueryData(ExpressPaymentAccountQueryRequest paymentAccountQueryRequest)
        {
            log.Info("Query Tokenize Card Request");

            var httpResponse = SendHttpRequest(SerializeBody(paymentAccountQueryRequest), ExpressSettingsService.GetHost());

            return BuildExpressResponseFromHttpResponse<PaymentAccountQueryResponse>(httpResponse);
        }
        public PaymentAccountDeleteResponse DeleteToken(ExpressDeleteTokenRequest expressDeleteTokenRequest)
        {
            log.Info("Delete Saved Card Request");

            var httpResponse = SendHttpRequest(SerializeBody(expressDeleteTokenRequest), ExpressSettingsService.GetHost());

            return BuildExpressResponseFromHttpResponse<PaymentAccountDeleteResponse>(httpResponse);
        }
        #endregion



        #region toRefactor

        /// <summary>
        /// Reads the body once, then tries to deserialize it as T. If that fails, for instance
        /// because the elements don't fit T or an int field holds non-numeric text, it retries with
        /// the DefaultResponse shape and copies only its Response into a fresh T. An exception from
        /// that fallback is not caught here, and since it is not a TriPosException the public
        /// methods pass it on.
        /// </summary>
        private T BuildExpressResponseFromHttpResponse<T>(HttpResponseMessage response)
        {
            var stringResponse = GetHttpResponseBody(response);

            try
            {
                return BuildExpressResponse<T>(stringResponse);
            }
            catch (Exception ex)
            {
                log.Error("Unable to deserialize Express Response: ", ex);
                return BuildDefaultExpressResponse<T>(stringResponse);
            }
        }

        /// <summary>
        /// Blocks until the body has been read; the HTTP status of the reply is not consulted, only
        /// its body is used.
        /// </summary>
        private string GetHttpResponseBody(HttpResponseMessage response)
        {
            var result = response.Content.ReadAsStringAsync();
            result.Wait();
            return result.Result;
        }

        /// <summary>
        /// The reply is logged, masked, before parsing, so it is recorded even when deserialization
        /// fails; on the fallback path the same body is logged a second time. DTDs are prohibited,
        /// so a body with a DOCTYPE throws and goes to the fallback, and only significant
        /// whitespace is kept.
        /// </summary>
        private T BuildExpressResponse<T>(string responseString)
        {
            LogXml("Express Response [T]", new StringBuilder(responseString));
            using (var reader = new StringReader(responseString))
            {
                var tr = new XmlTextReader(reader) {WhitespaceHandling = WhitespaceHandling.Significant, DtdProcessing = DtdProcessing.Prohibit};
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(tr);
            }
        }

        /// <summary>
        /// T needs a public parameterless constructor and must implement IExpressResponse,
        /// otherwise CreateInstance or the cast throws. The result carries only Response; every
        /// other member of T keeps its default.
        /// </summary>
        public T BuildDefaultExpressResponse<T>(string stringResponse)
        {
            var responseObj = BuildExpressResponse<DefaultResponse>(stringResponse);

            var expressResponse = (T)Activator.CreateInstance(typeof(T));
            ((IExpressResponse)expressResponse).Response = responseObj.Response;

            return expressResponse;
        }

        /// <summary>
        /// Writes without an XML declaration and omits duplicate namespace declarations. A
        /// serialization error is logged and not rethrown, so whatever text was written up to that
        /// point, possibly none, is what gets posted.
        /// </summary>
        private string SerializeBody<T>(T request)
        {
            var settings = new XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                NamespaceHandling = NamespaceHandling.OmitDuplicates,
                OmitXmlDeclaration = true
            };

            var sb = new StringBuilder();
            var xw = XmlWriter.Create(sb, settings);

            // Insert formatted object in XmlWriter.
            var serializer = new XmlSerializer(typeof(T));

            try
            {
                serializer.Serialize(xw, request);
            }
            catch (Exception ex)
            {
                log.Error("SerializeBody Error: ", ex);
            }

            LogXml("Express Tokenize Request:", sb);

            return sb.ToString();
        }

        /// <summary>
        /// Every request and reply body passes through here; FormatXml masks it before it reaches
        /// the log.
        /// </summary>
        private void LogXml(string message, StringBuilder sb)
        {
            log.Info(message + "\r\n" + FormatXml(sb.ToString()));
        }

        /// <summary>
        /// Parses the text so it can be masked and re-indented by XDocument.ToString. Text that
        /// fails to parse is returned unchanged.
        /// </summary>
        private string FormatXml(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);

                // Matching is on local names, so these elements are masked whatever namespace they
                // are in.
                var elementsToMask = new List<string>
                {
                    "PaymentAccountID",
                    "TruncatedCardNumber",
                    "PaymentAccountReferenceNumber",
                    "BillingName",
                    "BillingZipcode",
                    "AccountToken",
                    "AccountID",
                    "AcceptorID"
                };

                MaskValues(doc, elementsToMask);

                return doc.ToString();
            }
            catch (Exception ex)
            {
                return xml;
            }
        }

        private void MaskValues(XDocument doc, List<string> elementsToMask)
        {
            // The name comparison is exact and case-sensitive. Setting Value replaces the
            // element's content with a single text node holding the masked text.
            foreach (var node in doc.DescendantNodes())
            {
                if (node is XElement element)
                {
                    if(elementsToMask.Contains(element.Name.LocalName))
                    {
                        element.Value = Mask(element.Value);
                    } 
                }
            }
        }

        /// <summary>
        /// Each letter or digit becomes '*', while punctuation and spaces stay, so the length and
        /// shape survive: '4A-7 z' becomes '**-* *'.
        /// </summary>
        private string Mask(string value) => new string(value.Select(ch => char.IsLetterOrDigit(ch) ? '*' : ch).ToArray());

        /// <summary>
        /// Posts the body as UTF-8 text/xml through a new HttpClient on each call and blocks until
        /// the reply arrives. Any failure, including an AggregateException from Wait, is logged and
        /// rethrown as TriPosException, the only exception the transaction methods turn into
        /// HostError.
        /// </summary>
        private HttpResponseMessage SendHttpRequest(string postBody, string url)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    // A null or malformed host setting makes the Uri constructor throw inside the
                    // try block, so it is wrapped as TriPosException too.
                    var httpRequest = new HttpRequestMessage(HttpMethod.Post, new Uri(url))
                    {
                        Content = new StringContent(postBody, Encoding.UTF8, "text/xml")
                    };

                    var result = httpClient.SendAsync(httpRequest);
                    result.Wait(); //block thread until await completes

                    var response = result.Result;
                    return response;
                }
            }
            catch(Exception ex)
            {
                log.Error("Unable to send request to Express", ex);
                throw new TriPosException("Unable to send request to Express", ex);
            }
        }
        #endregion


        #region Void


        /// <summary>
        /// Credit void, with the same send, parse and HostError handling as Reversal, mapped by
        /// BuildVoidResponseFromExpressResponse.
        /// </summary>
        public VoidResponse Void(ExpressVoidRequest voidRequest, HeaderData headerData)
        {
            try
            {
                log.Info("Void Request");
                var voidRequestBody = creditCardBuilder.BuildCreditCardVoid(voidRequest, headerData);

                var httpResponse = SendHttpRequest(SerializeBody(voidRequestBody), ExpressSettingsService.GetTransactionHost());

                var voidResponse = BuildExpressResponseFromHttpResponse<ExpressVoidResponse>(httpResponse);

                return BuildVoidResponseFromExpressResponse(voidResponse);
            }
            catch (TriPosException ex)
            {
                return BuildHostErrorResponse();
            }
        }

        private VoidResponse BuildHostErrorResponse()
        {
            return new VoidResponse()
            {
                StatusCode = StatusCode.HostError,
                IsApproved = false
            };
        }

        /// <summary>
        /// Same field mapping as BuildReversalResponse apart from the Type and PaymentType labels;
        /// a missing Transaction throws here, is logged and rethrown.
        /// </summary>
        private VoidResponse BuildVoidResponseFromExpressResponse(ExpressVoidResponse expressResponse)
        {
            try
            {
                var response = expressResponse.Response;
                
                return new VoidResponse()
                {
                    ProcessorResponse = BuildProcessor(response),
                    TransactionId = response.Transaction.TransactionID,
                    CardLogo = response.Card?.CardLogo,
                    IsApproved = (response.ExpressResponseCode == ExpressResponseCode.Approved),
                    StatusCode = BuildStatusCode(response.ExpressResponseCode),
                    TransactionDateTime = BuildDateTime(response.ExpressTransactionDate, response.ExpressTransactionTime, response.ExpressTransactionTimezone),
                    Type = "voidresponse",
                    PaymentType = "Void",
                    BinValue = response.Card?.BIN,
                    ApprovalNumber = response.Transaction.ApprovalNumber,
                    TotalAmount = response.Transaction.ApprovedAmount,
                    AccountNumber = GetLast4(response.Card?.CardNumberMasked),
                    OrderId = response.Transaction.ReferenceNumber
                };
            }
            catch (Exception exception)
            {
                log.Error("Could not build void response", exception);
                throw;
            }
        }

        /// <summary>
        /// Only the listed codes give Failed, PartialApproval included. Approved and any other
        /// value, an undefined numeric one as well, fall to the default and give Approved.
        /// </summary>
        private StatusCode BuildStatusCode(ExpressResponseCode expressResponseCode)
        {
            switch (expressResponseCode)
            {
                case ExpressResponseCode.Unknown:
                case ExpressResponseCode.Undefinded:
                case ExpressResponseCode.InvalidData:
                case ExpressResponseCode.InvalidAccount:
                case ExpressResponseCode.InvalidRequest:
                case ExpressResponseCode.AuthFailed:
                case ExpressResponseCode.NotAllowed:
                case ExpressResponseCode.OutOfBalance:
                case ExpressResponseCode.CommError:
                case ExpressResponseCode.Error:
                case ExpressResponseCode.PartialApproval:
                case ExpressResponseCode.DCCRequested:
                case ExpressResponseCode.BatchOutOfBalance:
                case ExpressResponseCode.ServerError:
                case ExpressResponseCode.ForceBlock:
                case ExpressResponseCode.TerminalNotSupported:
                    return StatusCode.Failed;
                default:
                    {
                        return StatusCode.Approved;
                    }
            }
        }

        #endregion

        #region Return

        /// <summary>
        /// Return posts to the transaction host, parses an ExpressReturnResponse and labels the
        /// mapped result 'Refund'; errors are handled as in Void.
        /// </summary>
        public ReturnResponse Return(ExpressReturnRequest returnRequest, HeaderData headerData)
        {
            try
            {
                log.Info("Return Request");
                var returnRequestBody = creditCardBuilder.BuildCreditCardReturn(returnRequest, headerData);

                var httpResponse = SendHttpRequest(SerializeBody(returnRequestBody), ExpressSettingsService.GetTransactionHost());

                var returnResponse = BuildExpressResponseFromHttpResponse<ExpressReturnResponse>(httpResponse);

                return BuildReturnResponseFromExpressResponse(returnResponse);
            }
            catch (TriPosException ex)
            {
                return BuildHostErrorReturnResponse();
            }
        }

        private ReturnResponse BuildHostErrorReturnResponse()
        {
            return new ReturnResponse()
            {
                StatusCode = StatusCode.HostError,
                IsApproved = false
            };
        }

        private ReturnResponse BuildReturnResponseFromExpressResponse(ExpressReturnResponse expressResponse)
        {
            try
            {
                var response = expressResponse.Response;

                return new ReturnResponse()
                {
                    ProcessorResponse = BuildProcessor(response),
                    TransactionId = response.Transaction.TransactionID,
                    CardLogo = response.Card?.CardLogo,
                    IsApproved = (response.ExpressResponseCode == ExpressResponseCode.Approved),
                    StatusCode = BuildStatusCode(response.ExpressResponseCode),
                    TransactionDateTime =
                        BuildDateTime(response.ExpressTransactionDate, response.ExpressTransactionTime,
                            response.ExpressTransactionTimezone),
                    Type = "returnresponse",
                    PaymentType = "Refund",
                    BinValue = response.Card?.BIN,
                    ApprovalNumber = response.Transaction.ApprovalNumber,
                    TotalAmount = response.Transaction.ApprovedAmount,
                    AccountNumber = GetLast4(response.Card?.CardNumberMasked),
                    OrderId = response.Transaction.ReferenceNumber
                };
            }
            catch (Exception exception)
            {
                log.Error("Could not build return response", exception);
                throw;
            }
        }
        #endregion

        #region Sale

        /// <summary>
        /// Sale against a stored card: the token goes to the builder together with the sale
        /// request, and errors are handled as in Void.
        /// </summary>
        public SaleResponse PaymentAccountSale(string token, SaleRequest saleRequest, HeaderData headerData)
        {
            try
            {
                log.Info("Payment Account Sale Request");
                var saleRequestBody = creditCardBuilder.BuildCreditCardSale(token, saleRequest, headerData);

                var httpResponse = SendHttpRequest(SerializeBody(saleRequestBody), ExpressSettingsService.GetTransactionHost());

                var saleResponse = BuildExpressResponseFromHttpResponse<ExpressSaleResponse>(httpResponse);

                return BuildSaleResponseFromExpressResponse(saleResponse);
            }
            catch (TriPosException ex)
            {
                return BuildHostErrorSaleResponse();
            }
        }

        private SaleResponse BuildHostErrorSaleResponse()
        {
            return new SaleResponse()
            {
                StatusCode = StatusCode.HostError,
                IsApproved = false
            };
        }

        /// <summary>
        /// Unlike the other mappings, the approved amount is written to ApprovedAmount rather than
        /// TotalAmount.
        /// </summary>
        private SaleResponse BuildSaleResponseFromExpressResponse(ExpressSaleResponse expressResponse)
        {
            try
            {
                var response = expressResponse.Response;

                return new SaleResponse()
                {
                    ProcessorResponse = BuildProcessor(response),
                    TransactionId = response.Transaction.TransactionID,
                    CardLogo = response.Card?.CardLogo,
                    IsApproved = (response.ExpressResponseCode == ExpressResponseCode.Approved),
                    StatusCode = BuildStatusCode(response.ExpressResponseCode),
                    TransactionDateTime =
                        BuildDateTime(response.ExpressTransactionDate, response.ExpressTransactionTime,
                            response.ExpressTransactionTimezone),
                    Type = "saleresponse",
                    PaymentType = "Credit",
                    BinValue = response.Card?.BIN,
                    ApprovalNumber = response.Transaction.ApprovalNumber,
                    ApprovedAmount = response.Transaction.ApprovedAmount,
                    AccountNumber = GetLast4(response.Card?.CardNumberMasked),
                    OrderId = response.Transaction.ReferenceNumber
                };
            }
            catch (Exception exception)
            {
                log.Error("Could not build sale response", exception);
                throw;
            }
        }
        #endregion


        #region private
        /// <summary>
        /// Null, empty or whitespace-only input gives '-NA-'; otherwise it returns the last four
        /// characters, e.g. '****abcd' gives 'abcd'. A non-blank value shorter than four characters
        /// makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private string GetLast4(string cardCardNumberMasked)
        {
            return string.IsNullOrWhiteSpace(cardCardNumberMasked)
                    ? "-NA-"
                    : cardCardNumberMasked.Substring(cardCardNumberMasked.Length - 4);
        }

        /// <summary>
        /// Copies the two codes and two messages unchanged, so the caller sees the raw processor
        /// result next to the mapped StatusCode.
        /// </summary>
        private static Processor BuildProcessor(ExpVoidResponse response)
        {
            return new Processor
            {
                ExpressResponseCode = response.ExpressResponseCode,
                ExpressResponseMessage = response.ExpressResponseMessage,
                HostResponseCode = response.HostResponseCode,
                HostResponseMessage = response.HostResponseMessage
            };
        }

        /// <summary>
        /// Any null part gives an empty string. The date gets dashes after its fourth and sixth
        /// characters ('abcdefgh' gives 'abcd-ef-gh'), and the time gets colons after its second
        /// and fourth ('abcdef' gives 'ab:cd:ef').
        /// </summary>
        private string BuildDateTime(string date, string time, string timezone)
        {
            if(date == null || time == null || timezone == null)
            {
                return string.Empty;
            }
            //result format: '2018-02-19T13:49:23-07:00'
            var epicDate = date.Insert(4, "-").Insert(7, "-");
            var epicTime = time.Insert(2, ":").Insert(5, ":");

            // Drops the first three characters, then three more starting at index 5 of what
            // remains, so 'abcdefghijk' keeps 'defgh'. The timezone needs at least 11 characters,
            // the date at least 6 and the time at least 4, or Remove or Insert throws, and that
            // exception is rethrown by the mapping method.
            var epicTimezone = timezone.Remove(0, 3).Remove(5, 3);

            return epicDate + "T" + epicTime + epicTimezone;
        }

        #endregion
    }
}
