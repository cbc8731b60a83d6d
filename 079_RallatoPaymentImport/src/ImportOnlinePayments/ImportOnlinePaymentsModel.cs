/*
 * Carries the loaded payments and the payment type check from the use case to the presenter.
 */
namespace Rallato.PaymentImport.ImportOnlinePayments
{
    using System.Collections.Generic;
    using Rallato.PaymentImport.Entities;

    public class ImportOnlinePaymentsModel
    {
        public List<OnlinePaymentWithPatientData> ImportOnlinePayments { get; set; }
        public bool IsPaymentTypeValid { get; set; }
    }
}
