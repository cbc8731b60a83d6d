/*
 * Deletes a stored payment and, when it has a credit card receipt, its receipt link and possibly
 * the receipt itself, all in one transaction. Each call opens its own connection, commits only
 * after every delete succeeds, rolls back and rethrows on any exception, and always closes the
 * connection.
 */
using Pelnero.Common.Entities;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Core;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System;

namespace Pelnero.Finance.DataAccess
{
    public class DeletePaymentService : IDeletePaymentService
    {
        private readonly PaymentDao paymentDao;
        private readonly CreditCardReceiptDao creditCardReceiptDao;

        public DeletePaymentService(PaymentDao paymentDao, CreditCardReceiptDao creditCardReceiptDao)
        {
            this.paymentDao = paymentDao;
            this.creditCardReceiptDao = creditCardReceiptDao;
        }

        public void DeletePayment(DorroRixment payment)
        {
            // A payment id of zero is rejected before any connection is opened.
            if (payment.PaymentRecord.PaymentId == 0)
            {
                throw new InvalidOperationException();
            }

            Execute(payment);
        }

        private void Execute(DorroRixment payment)
        {
            var connection = CreateConnection();
            OpenConnectionAndBeginTransaction(connection);

            try
            {
                paymentDao.DeletePayment(connection, payment.PaymentRecord.PaymentId);
                if (payment.CreditCardReceipt != null)
                {
                    // The count is read through the DAO without passing the transaction's
                    // connection.
                    int receiptsCount = creditCardReceiptDao.NumberOfReceiptsForPayment(payment.CreditCardReceipt.DataId);
                    if (receiptsCount > 0)
                    {
                        creditCardReceiptDao.DeleteReceiptLink(connection, payment.PaymentRecord.PaymentId);
                    }

                    // With a count of 1, both the link and the receipt are deleted; with a count
                    // of 3, only this payment's link is removed.
                    if (receiptsCount == 1)
                    {
                        // If DataId is not a DorroRixDataId, the cast throws and the catch rolls
                        // back.
                        creditCardReceiptDao.DeleteReceipt(connection, ((DorroRixDataId)payment.CreditCardReceipt.DataId).ReceiptId);
                    }
                }

                connection.Commit();
            }
            catch (Exception)
            {
                connection.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply a different connection.
        /// </summary>
        protected virtual IConnection CreateConnection()
        {
            return new Manager().CreateConnection();
        }

        private void OpenConnectionAndBeginTransaction(IConnection connection)
        {
            connection.Open();
            connection.BeginTransaction();
        }
    }
}
