/*
 * Persists the database side of a refunded or voided card transaction inside a single connection
 * transaction. Execute marks the original receipt with the status fixed by the derived class and
 * creates a new adjustment receipt. It then writes each adjustment, links it to that receipt, and
 * clears each given payment from its payment agreement. PostAdjustmentAndReceipt writes one
 * validated adjustment with a new receipt and leaves any existing receipt alone. Both paths open
 * the connection, begin the transaction, commit on success, roll back and rethrow on any
 * exception, and close the connection in every case.
 */
using System;
using System.Collections.Generic;
using Pelnero.Common.DataAccess;
using Pelnero.DorroRix.Core;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class CreditCardReceiptService
    {
        private readonly CreditCardReceiptDao creditCardReceiptDao;
        private readonly AdjustmentDao adjustmentDao;
        /// <summary>
        /// Status written onto the original receipt by Execute; it comes from the derived
        /// constructor, which is Refunded or Voided in the services shown.
        /// </summary>
        private readonly CreditCardReceiptTransactionStatus transactionStatus;
        private readonly IPaymentAgreementPaymentDao paymentAgreementPaymentDao;

        /// <summary>
        /// Protected, so only derived services construct this and choose the status.
        /// </summary>
        protected CreditCardReceiptService(CreditCardReceiptDao creditCardReceiptDao, AdjustmentDao adjustmentDao, CreditCardReceiptTransactionStatus transactionStatus, IPaymentAgreementPaymentDao paymentAgreementPaymentDao)
        {
            this.creditCardReceiptDao = creditCardReceiptDao;
            this.adjustmentDao = adjustmentDao;
            this.transactionStatus = transactionStatus;
            this.paymentAgreementPaymentDao = paymentAgreementPaymentDao;
        }

        public void Execute(CreditCardReceipt creditCardReceipt, List<Payment> payments, List<Adjustment> adjustments, CreditCardReceipt adjustmentReceipt, int creditCardReceiptPatientId)
        {
            // A null or empty adjustment list is rejected before any connection is created, while
            // payments may be null.
            if (adjustments is null || adjustments.Count == 0) { throw new InvalidOperationException(); }

            ExecuteDatabaseTransaction(creditCardReceipt, payments, adjustments, adjustmentReceipt, creditCardReceiptPatientId);
        }

        public void PostAdjustmentAndReceipt(Adjustment adjustment, CreditCardReceipt creditCardReceipt, int creditCardReceiptPatientId)
        {
            // Validation runs before a connection is created, so a rejected adjustment leaves no
            // database work behind.
            if (!ValidAdjustment(adjustment)) { throw new InvalidOperationException(); }

            ExecuteIndependentRefundTransaction(adjustment, creditCardReceipt, creditCardReceiptPatientId);
        }

        private void ExecuteIndependentRefundTransaction(Adjustment adjustment, CreditCardReceipt creditCardReceipt, int creditCardReceiptPatientId)
        {
            IConnection connection = CreateConnection();
            try
            {
                OpenConnectionAndBeginTransaction(connection);
                ExecutePostSingleAdjustmentWithNewReceipt(connection, adjustment, creditCardReceipt, creditCardReceiptPatientId);
                // Commit is reached only after every write above has returned without an
                // exception.
                connection.Commit();
            }
            catch (Exception)
            {
                // Rollback undoes the partial writes, and the bare throw keeps the original
                // exception and stack trace for the caller.
                connection.Rollback();
                throw;
            }
            finally
            {
                // Close runs on both the success and the failure path.
                connection.Close();
            }
        }

        /// <summary>
        /// Requires a non-null adjustment with positive Amount, nonzero GuarantorId and a
        /// ProviderId of exactly four characters that are not all blank; for example "P001" passes,
        /// while "P01" or four spaces fails. The null check comes first, so the property reads
        /// never run on null.
        /// </summary>
        private bool ValidAdjustment(Adjustment adjustment)
        {
            if (adjustment != null && adjustment.Amount > 0 && adjustment.GuarantorId != 0
                && !string.IsNullOrWhiteSpace(adjustment.ProviderId) && adjustment.ProviderId.Length == 4)
            {
                return true;
            }
            return false;
        }

        private void ExecuteDatabaseTransaction(CreditCardReceipt creditCardReceipt, List<Payment> payments, List<Adjustment> adjustments, CreditCardReceipt adjustmentReceipt, int creditCardReceiptPatientId)
        {
            IConnection connection = CreateConnection();
            try
            {
                OpenConnectionAndBeginTransaction(connection);
                // Receipt and adjustment writes come before payment-agreement clearing in the same
                // transaction, so a failure clearing any payment also rolls back the receipt and
                // adjustments.
                UpdateCreditCardReceiptAndPostAdjustments(connection, creditCardReceipt, adjustments, adjustmentReceipt, creditCardReceiptPatientId);
                UpdatePaymentsAssignedToPaymentAgreement(connection, payments);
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
        /// Virtual so a derived class can supply a different connection; the base builds one
        /// through Manager.
        /// </summary>
        protected virtual IConnection CreateConnection()
        {
            return new Manager().CreateConnection();
        }

        private static void OpenConnectionAndBeginTransaction(IConnection connection)
        {
            // The connection must be open before BeginTransaction is called on it.
            connection.Open();
            connection.BeginTransaction();
        }

        private void UpdateCreditCardReceiptAndPostAdjustments(IConnection connection, CreditCardReceipt creditCardReceipt, List<Adjustment> adjustments, CreditCardReceipt adjustmentReceipt, int creditCardReceiptPatientId)
        {
            // Assumes the receipt's DataId is a DorroRixDataId; any other IDataId throws
            // InvalidCastException, which triggers rollback.
            UpdateReceiptStatus(connection, ((DorroRixDataId)creditCardReceipt.DataId).ReceiptId);
            // The adjustment receipt is created before the loop because each link step reads that
            // receipt's DataId.
            CreateCreditCardReceipt(connection, adjustmentReceipt, creditCardReceiptPatientId);
            foreach (var adjustment in adjustments)
            {
                CreateAdjustment(connection, adjustment);
                // Each adjustment is created before its link because the link uses adjustment.Id.
                CreateAdjustmentReceiptLink(connection, adjustmentReceipt, adjustment);
            }
        }

        private void UpdatePaymentsAssignedToPaymentAgreement(IConnection connection, List<Payment> payments)
        {
            // A null list is skipped by the null-conditional call; each PaymentId must be a
            // DorroRixDataId, or the cast throws and the whole transaction rolls back.
            payments?.ForEach(payment =>
            {
                paymentAgreementPaymentDao.ClearPaymentFromPaymentAgreement(connection, ((DorroRixDataId)payment.PaymentId).PaymentRecordId);
            });
        }

        private void UpdateReceiptStatus(IConnection connection, int creditCardReceiptId)
        {
            creditCardReceiptDao.UpdateStatus(connection, creditCardReceiptId, transactionStatus);
        }

        private void CreateCreditCardReceipt(IConnection connection, CreditCardReceipt adjustmentReceipt, int creditCardReceiptPatientId)
        {
            // The new receipt is created under a fresh DorroRixDataId that carries only the
            // patient id passed in, not the original receipt's id.
            creditCardReceiptDao.Create(connection, adjustmentReceipt, new DorroRixDataId { PatientId = creditCardReceiptPatientId });
        }

        private void CreateAdjustment(IConnection connection, Adjustment adjustment)
        {
            adjustmentDao.CreateAdjustment(connection, adjustment);
        }

        private void CreateAdjustmentReceiptLink(IConnection connection, CreditCardReceipt adjustmentReceipt, Adjustment adjustment)
        {
            creditCardReceiptDao.CreateReceiptLinks(connection, ((DorroRixDataId)adjustmentReceipt.DataId).ReceiptId, adjustment.Id);
        }

        /// <summary>
        /// Uses the same order as the multi-adjustment path (create receipt, create adjustment,
        /// link) for one adjustment, with no status update on any existing receipt.
        /// </summary>
        private void ExecutePostSingleAdjustmentWithNewReceipt(IConnection connection, Adjustment adjustment, CreditCardReceipt adjustmentReceipt, int creditCardReceiptPatientId)
        {
            CreateCreditCardReceipt(connection, adjustmentReceipt, creditCardReceiptPatientId);
            CreateAdjustment(connection, adjustment);
            CreateAdjustmentReceiptLink(connection, adjustmentReceipt, adjustment);
        }
    }
}
