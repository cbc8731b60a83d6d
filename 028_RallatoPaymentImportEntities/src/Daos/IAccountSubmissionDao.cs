/*
 * Contract for looking up a QuickBill account id from a submission id and statement reference, and
 * for linking a payment id to a submission reference.
 */
namespace Rallato.PaymentImport.Entities.Daos
{
    public interface IAccountSubmissionDao
    {
        string GetQuickBillAccountId(string submissionId, string statementRefNum);

        void CreatePaymentLink(string submissionId, string referenceId, int paymentId);
    }
}
