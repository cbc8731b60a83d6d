/*
 * Forwards each call to the online payments import use case: Execute loads and shows the pending
 * payments, RemovePayment deletes one through it, and IsPaymentTypeValid reports whether a payment
 * type is configured.
 */
namespace Rallato.PaymentImport.ImportOnlinePayments
{
    using Brivino.Core;
    using Rallato.PaymentImport.Entities;

    public class ImportOnlinePaymentsController : IImportOnlinePaymentsController
    {
        private readonly ImportOnlinePaymentsUseCase importOnlinePaymentsUseCase;
        public static IFactory<ImportOnlinePaymentsController> Factory { get; set; }

        public ImportOnlinePaymentsController(ImportOnlinePaymentsUseCase importOnlinePaymentsUseCase)
        {
            this.importOnlinePaymentsUseCase = importOnlinePaymentsUseCase;
        }

        public void Execute()
        {
            importOnlinePaymentsUseCase.Execute();
        }

        public bool RemovePayment(OnlinePayment selectedPayment)
        {
            return importOnlinePaymentsUseCase.RemovePayment(selectedPayment);
        }

        /// <summary>
        /// Returns the use case's check unchanged, so a missing settings record also yields false
        /// here.
        /// </summary>
        public bool IsPaymentTypeValid()
        {
            return importOnlinePaymentsUseCase.IsPaymentTypeValid();
        }
    }
}
