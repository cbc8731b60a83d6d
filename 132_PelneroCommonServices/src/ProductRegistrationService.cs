/*
 * Checks and activates product registrations through a REST service, using a URI built from the
 * practice serial number and the product name. A check sends GET and activation sends PUT to the
 * same URI. A 200 response body is read as JSON and its IsActive flag is returned; any other
 * status raises RegisterProductException. The public methods log each call, pass
 * RegisterProductException through unchanged and wrap every other error. Requests block on the
 * inherited Client's tasks.
 */
using System;
using System.Text;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.HttpBase;
using Brivino.Core;
using Brivino.Logging;
using System.Net.Http;
using System.Net.Http.Headers;
using Brivino.Core.Entities;
using Newtonsoft.Json;

namespace Pelnero.Common.Services
{
    public interface IProductRegistrationService
    {
        bool IsProductRegistered(string productName);
        bool ActivateProduct(string productName);
    }

    public class ProductRegistrationService : HttpBase, IProductRegistrationService
    {
        private readonly ILog log = Logging.MakeLogger(typeof(ProductRegistrationService));

        private readonly IPracticeSettingsDao practiceSettingsDao;
        private readonly IWebEndPointSettingsDao webEndPointSettingsDao;

        /// <summary>
        /// Each request calls Load on both DAOs inside CreateUri, so settings are read again on
        /// every call rather than once here.
        /// </summary>
        public ProductRegistrationService(IPracticeSettingsDao practiceSettingsDao, IWebEndPointSettingsDao webEndPointSettingsDao)
        {
            this.practiceSettingsDao = practiceSettingsDao;
            this.webEndPointSettingsDao = webEndPointSettingsDao;
        }

        public bool IsProductRegistered(string productName)
        {
            try
            {
                log.Info("Checking [" + productName + "] registration is active...");
                var isProductActive = GetIsProductActiveFromProductRegistrationWebservice(productName);
                log.Info($"Product registration check returned [{isProductActive}] for [{productName}]");
                return isProductActive;
            }
            catch (RegisterProductException)
            {
                // Rethrowing keeps the status-specific message and its "wait and try again" step
                // from being replaced by the generic wrapper below.
                throw;
            }
            catch (Exception ex)
            {
                log.Error($"Failed to get product registration check for [{productName}] with exception [{ex}]");
                // Any other failure, such as a network error or bad JSON, becomes a
                // RegisterProductException whose ActionStep points to the Internet connection.
                throw new RegisterProductException("Unable to verify " + productName + " registration.", "Check your Internet connection and try again.");
            }
        }

        public bool ActivateProduct(string productName)
        {
            try
            {
                log.Info("Activating [" + productName + "]...");
                var activationResult = GetActivationResultFromProductRegistrationWebService(productName);
                log.Info($"Product activation returned [{activationResult}] for [{productName}]");
                return activationResult;
            }
            catch (RegisterProductException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.Error($"Failed to activate product [{productName}] with exception [{ex}]");
                throw new RegisterProductException("Unable to activate " + productName + " registration.", "Check your Internet connection and try again.");
            }
        }

        private bool GetActivationResultFromProductRegistrationWebService(string productName)
        {
            string apiUri = CreateUri(productName);
            // The PUT carries no body, so the URI alone names the product to activate.
            HttpResponseMessage response = MakeRestPutWebRequest(apiUri);
            return HandleProductActivationResponse(productName, response);
        }

        private bool GetIsProductActiveFromProductRegistrationWebservice(string productName)
        {
            string apiUri = CreateUri(productName);
            HttpResponseMessage response = MakeRestGetWebRequest(apiUri);
            return HandleProductRegistrationCheckResponse(productName, response);
        }

        /// <summary>
        /// Shape of the JSON response body; only IsActive is read, and Newtonsoft matches property
        /// names case-insensitively.
        /// </summary>
        private class Product
        {
            public string Name { get; set; }
            public bool IsActive { get; set; }
        }

        private string CreateUri(string productName)
        {
            var productRegistrationDataId = new ProductRegistrationDataId(false) { ProductName = productName };
            var serialNumber = practiceSettingsDao.Load(productRegistrationDataId).SerialNumber;
            string productRegistrationBaseUri = webEndPointSettingsDao.Load().ProductRegistrationBaseUri;
            // With base B, serial 123 and product X, this gives "B/serialNumber/123/product/X";
            // the parts are joined exactly as given.
            var uri = productRegistrationBaseUri + "/serialNumber/" + serialNumber + "/product/" + productName;
            return uri;
        }

        private bool HandleProductRegistrationCheckResponse(string productName, HttpResponseMessage response)
        {
            // Only exactly 200 counts as success, so any other status, including other 2xx codes,
            // takes the error path.
            if(response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return HandleProductResponse(response);
            }
            log.Error($"Product check failed with [{response}]");
            throw new RegisterProductException("Unable to verify " + FixProductName(productName) + " registration.",
                "Please wait and try again later.");
        }

        private bool HandleProductActivationResponse(string productName, HttpResponseMessage response)
        {
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return HandleProductResponse(response);
            }
            log.Error($"Product activation failed with [{response}]");
            throw new RegisterProductException("Unable to activate " + FixProductName(productName) + " registration.",
                "Please wait and try again later.");
        }

        private string FixProductName(string productName)
        {
            // For a name containing "DorroRix", removes three characters starting at the last "P"
            // and appends " Pay", so "DorroRixPay" becomes "DorroRix Pay". The name needs a "P"
            // followed by at least two characters, or Remove throws. Other names are returned
            // unchanged.
            if (productName.Contains("DorroRix"))
            {
                var productNameFix = new StringBuilder(productName);
                productNameFix.Remove(productName.LastIndexOf("P"), 3).Append(" Pay");
                return productNameFix.ToString();
            }

            return productName;
        }

        private static bool HandleProductResponse(HttpResponseMessage response)
        {
            // Result blocks until the body is read. A body that deserializes to null makes
            // product.IsActive throw, and the public methods wrap that error.
            var json = response.Content.ReadAsStringAsync().Result;
            var product = JsonConvert.DeserializeObject<Product>(json);
            return product.IsActive;
        }

        /// <summary>
        /// Virtual so a subclass can replace the HTTP call. Wait blocks the caller, and a faulted
        /// task throws AggregateException, which the public methods wrap.
        /// </summary>
        protected virtual HttpResponseMessage MakeRestGetWebRequest(string uri)
        {
            Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            var res = Client.GetAsync(uri);
            res.Wait();

            return res.Result;
        }

        protected virtual HttpResponseMessage MakeRestPutWebRequest(string uri)
        {
            Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            var res = Client.PutAsync(uri, null);
            res.Wait();

            return res.Result;
        }
    }

    public class RegisterProductException : Exception
    {
        /// <summary>
        /// Holds the suggested next step apart from Message, so callers can show the error and the
        /// advice separately.
        /// </summary>
        public string ActionStep { get; }

        public RegisterProductException(string message, string actionStep) : base(message)
        {
            ActionStep = actionStep;
        }
    }
}
