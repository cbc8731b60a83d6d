using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Pelnero.Common.Entities.Worldpay;
using Rallato.HttpBase;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.RequestToPay.Entities;
using Newtonsoft.Json;

namespace Rallato.PaymentImport.DataAccess
{
    /// <summary>
    /// The data-services calls of the payment parts: the JWT (108's token request), Worldpay merchant
    /// registration, payment acknowledgements and request-to-pay texts, each sent with the JWT. The
    /// hosts are the app settings DataServicesHost (token and access) and DsoPayHost (payments).
    /// </summary>
    public class DataServicesDao : HttpBaseDataServices, IDataServicesDao
    {
        public string DsoPayAddress => ConfigurationManager.AppSettings["DsoPayHost"] ?? string.Empty;

        public string DataServicesAccessAddress => ConfigurationManager.AppSettings["DataServicesHost"] ?? string.Empty;

        public string GetJWT()
        {
            return GetJwt();
        }

        public PracticePayRegistrationResponse Register(RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest, string credentialsRegistrationId)
        {
            return Send<PracticePayRegistrationResponse>(HttpMethod.Post, "/dsopay/registration/" + Uri.EscapeDataString(credentialsRegistrationId ?? string.Empty), registerWorldpayCredentialsRequest);
        }

        public PracticePayUnregistrationResponse Unregister(string userId)
        {
            return Send<PracticePayUnregistrationResponse>(HttpMethod.Delete, "/dsopay/registration/" + Uri.EscapeDataString(userId ?? string.Empty), null);
        }

        public void SendAcknowledgement(ServiceData serviceData, bool isSuccessful, string message)
        {
            foreach (var url in serviceData?.AcknowledgeUrls ?? new System.Collections.Generic.List<string>())
            {
                var separator = url.Contains("?") ? "&" : "?";
                using (SendAcknowledgement(url + separator + "success=" + isSuccessful.ToString().ToLowerInvariant() + "&message=" + Uri.EscapeDataString(message ?? string.Empty)))
                {
                }
            }
        }

        public SendPaymentRequestResponse SendPaymentRequest(RequestToPayRequest request)
        {
            return Send<SendPaymentRequestResponse>(HttpMethod.Post, "/dsopay/requesttopay", request);
        }

        private T Send<T>(HttpMethod method, string path, object body)
        {
            using (var message = new HttpRequestMessage(method, DsoPayAddress.TrimEnd('/') + path))
            {
                if (body != null)
                    message.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                AddJwt(message);
                using (var response = Client.SendAsync(message).Result)
                {
                    return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
                }
            }
        }

        protected override bool IsTestMode()
        {
            return false;
        }
    }
}
