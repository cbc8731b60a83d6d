using Pelnero.Common.Main.Factories.ImportOnlinePayments;
using Rallato.PaymentImport.ProcessPayment;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// The online payment import container: the data services plug-in (156) runs it before each
    /// payment message. It assigns the import factories once per process, after logging is set up.
    /// </summary>
    public static class IocContainerOnlinePayments
    {
        private static bool initialized;

        public static void Initialize()
        {
            if (!initialized)
            {
                InitializeLogging();
                ProcessOnlinePaymentController.Factory = new ProcessOnlinePaymentControllerFactory();
                initialized = true;
            }
        }

        // As IocContainer.InitializeLogging does.
        private static void InitializeLogging()
        {
            global::Brivino.Logging.Logging.Factory = new global::Pelnero.Main.Logging.LogFactory();
            global::Brivino.Logging.Logging.ConfigureLogging();
        }
    }
}
