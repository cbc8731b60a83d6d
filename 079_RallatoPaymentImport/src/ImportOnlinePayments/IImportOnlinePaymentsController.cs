using Rallato.PaymentImport.Entities;

namespace Rallato.PaymentImport.ImportOnlinePayments
{
    /// <summary>Opens the import window and forwards its actions (ImportOnlinePaymentsController).</summary>
    public interface IImportOnlinePaymentsController
    {
        void Execute();

        bool RemovePayment(OnlinePayment selectedPayment);

        bool IsPaymentTypeValid();
    }
}
