/*
 * Turns a JSON message of either of two handled types into a ServiceData payment and hands it to a
 * processing controller. Before that, a QuickBill source is refined by the payment's delivery
 * type. Processing runs under a static lock, so only one payment is processed at a time across all
 * instances. Any failure is logged and not rethrown.
 */
using Pelnero.Common.Main;
using Rallato.Common.SocketService;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.ProcessPayment;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace OnlinePaymentImportPlugin
{
    public class OnlinePaymentPlugin : IMessageHandler
    {
        private const string OnlinePaymentType = "OnlinePayment";
        private const string PaymentContextType = "PaymentContext";
        /// <summary>
        /// Static, so every plugin instance shares this lock, not only the current object.
        /// </summary>
        private static object lockObject = new object();
        private static readonly ILog log = Logging.MakeLogger(typeof(OnlinePaymentPlugin));

        public string GUID
        {
            get { return "D325D888-F5D4-49A4-B042-87838A7F9FCE"; }
        }

        public bool CanHandleType(string type)
        {
            // String comparison is case-sensitive, and a null type returns false.
            return OnlinePaymentType.Equals(type) || PaymentContextType.Equals(type);
        }

        public void Execute(string message, Func<Task<string>> getToken)
        {
            try
            {
                log.Info("Received Online DataServices Payment");
                IocContainerOnlinePayments.Initialize();
                // Malformed JSON throws here and is handled by the catch below.
                ServiceData payment = JsonConvert.DeserializeObject<ServiceData>(message);
                // Only a plain QuickBill source is refined. A null delivery type, or any value
                // other than email, text or mail (case-insensitive), leaves the source unchanged.
                if (payment.Data.SourceField == SourceFieldType.QuickBill && payment.Data.DeliveryType != null)
                {
                    switch (payment.Data.DeliveryType.ToLower())
                    {
                        case "email":
                            payment.Data.SourceField = SourceFieldType.QuickBillEmail;
                            break;
                        case "text":
                            payment.Data.SourceField = SourceFieldType.QuickBillText;
                            break;
                        case "mail":
                            payment.Data.SourceField = SourceFieldType.QuickBillMail;
                            break;
                    }
                }
                // A new controller is made for each message, outside the lock. Only the Execute
                // call below is serialized.
                var processOnlinePaymentController = ProcessOnlinePaymentController.Factory.Make();
                lock (lockObject)
                {
                    processOnlinePaymentController.Execute(payment);
                }
            }
            catch (Exception exc)
            {
                // The exception is not rethrown, so the caller cannot tell that the import failed.
                log.Error("Unable to handle online payment import", exc);
            }
        }
    }
}
