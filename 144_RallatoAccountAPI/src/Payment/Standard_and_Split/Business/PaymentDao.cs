/*
 * Loads payment records into Brivino Payment objects, deletes payments, and checks whether a card
 * payment already exists. Each load goes through LoadPaymentRecord, which throws DatabaseException
 * when the record is absent. The record is then mapped by the BuildPayment overload that the other
 * overloads call, with a card receipt or payer name added when one is supplied. Card receipts are
 * read only for DorroRix payments. The IDataId loaders return empty results for any id that is not
 * a DorroRixDataId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.Common.Entities;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Core;
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.POAssist;
using Rallato.PORep.Finance;
using FeatuerFlipperHelper;
using Brivino.Logging;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payment.Standard_and_Split.Business
{
    using Payment = Brivino.Pos.Entities.Payment;

    public class PaymentDao : IPaymentDao, IDorroRixmentDao
    {
        /// <summary>
        /// Reference numbers are cut to this many characters before being matched against OrderId.
        /// </summary>
        private const int ORDERID_COLUMN_WIDTH = 64;
        private readonly ILog log = Logging.MakeLogger(typeof(PaymentDao));

        /// <summary>
        /// Anything other than a DorroRixDataId gives an empty Payment rather than an error.
        /// </summary>
        public virtual Payment LoadPayment(IDataId dataId)
        {
            if (!(dataId is DorroRixDataId mainDataId))
            {
                return new Payment();
            }

            var paymentRecord = LoadPaymentRecord(mainDataId.PaymentRecordId);

            if (paymentRecord.IsDorroRix)
            {
                // Card receipts are read only for DorroRix payments; the receipt may be absent,
                // and then the payment has none.
                var receiptRecord = CreditCardReceiptRecord.LoadFromPaymentId(mainDataId.PaymentRecordId);
                return BuildPayment(paymentRecord, receiptRecord);
            }

            return BuildPayment(paymentRecord);
        }

        public virtual List<Payment> LoadPaymentsForCreditCardReceipt(IDataId dataId)
        {
            if (!(dataId is DorroRixDataId mainDataId))
            {
                return new List<Payment>();
            }

            log.Info($"Loading Payments for receipt [{mainDataId.ReceiptId}]");
            using (Connection cnn = new Manager().CreateConnection())
            {
                var sqlQuery =
                    @"SELECT * from admin.creditcardreceiptlink
                        WHERE receiptid = ?";

                // Each link row's ProcedureLinkId is used as a payment record id.
                var creditCardReceiptLinkRecords = cnn.ExecuteSQLQuerySelect<CreditCardReceiptLinkRecord>(sqlQuery, new SPParamTuple("creditCardReceiptId", mainDataId.ReceiptId));
                Patient patient = null;
                var payments = new List<Payment>();

                // A link whose payment record fails to load is logged and skipped, so the list can
                // be shorter than the number of links.
                foreach (var link in creditCardReceiptLinkRecords)
                {
                    try
                    {
                        var paymentRecord = LoadPaymentRecord(link.ProcedureLinkId);

                        if (patient == null)
                        {
                            //  Load the entire family -- just one database hit
                            patient = new Patient(paymentRecord.GuarantorId);
                        }

                        // The family comes from the first loaded payment's guarantor and is reused
                        // for every link. A payer not found in it leaves PatientName null.
                        Patient patPayer;
                        // A nonzero PatientPaymentLink takes priority over PatientId, matching how
                        // BuildPayment picks PatientId.
                        if (paymentRecord.PatientPaymentLink != 0)
                        {
                            patPayer = patient.FamilyList.FirstOrDefault(p => p.PatientId == paymentRecord.PatientPaymentLink);
                        }
                        else
                        {
                            patPayer = patient.FamilyList.FirstOrDefault(p => p.PatientId == paymentRecord.PatientId);
                        }

                        payments.Add(BuildPayment(paymentRecord, patPayer));
                    }
                    catch (DatabaseException e)
                    {
                        log.Error($"Error loading payments for receipt: [{e}]");
                    }
                }

                return payments;
            }
        }

        private static PaymentRecord LoadPaymentRecord(int paymentId)
        {
            var paymentRecord = new PaymentRecord();
            if (!paymentRecord.Load<PaymentRecord>(paymentId))
            {
                throw new DatabaseException("Payment Record missing");
            }

            return paymentRecord;
        }

        /// <summary>
        /// The receipt is optional; a null receipt gives the same result as the one-argument
        /// overload.
        /// </summary>
        private static Payment BuildPayment(PaymentRecord paymentRecord, CreditCardReceiptRecord receiptRecord)
        {
            var payment = BuildPayment(paymentRecord);

            if (receiptRecord != null)
            {
                payment.CreditCardReceipt = CreditCardReceiptRecordConverter.Convert(receiptRecord);
            }

            return payment;
        }

        private static Payment BuildPayment(PaymentRecord paymentRecord)
        {
            // The cast picks the Patient overload over the receipt overload, since a bare null
            // would be ambiguous between the two.
            return BuildPayment(paymentRecord, (Patient)null);
        }

        private static Payment BuildPayment(PaymentRecord paymentRecord, Patient patient)
        {
            // Amount and RefundAmount are both the absolute value of the stored amount, so a
            // stored -25.00 gives 25.00 for each and the sign is dropped.
            return new Payment
            {
                PaymentId = new DorroRixDataId(false) { PaymentRecordId = paymentRecord.PaymentId },
                Amount = Math.Abs(paymentRecord.Amount),
                RefundAmount = Math.Abs(paymentRecord.Amount),
                GuarantorId = paymentRecord.GuarantorId,
                PatientId = paymentRecord.PatientPaymentLink != 0 ? paymentRecord.PatientPaymentLink : paymentRecord.PatientId,
                PatientName = patient?.Name_LFMP_Chart_WithStatusMarks,
                ProviderId = paymentRecord.ProviderId,
                Date = paymentRecord.Date,
                EasyPayTransId = paymentRecord.EasyPayTransId,
                IsDorroRix = paymentRecord.IsDorroRix,
                IsInHistory = paymentRecord.IsInHistory,
                PaymentTypeId = paymentRecord.PaymentTypeId
            };
        }

        public virtual bool DeletePayment(IConnection connection, int paymentId)
        {
            log.Info($"Deleting payment [{paymentId}]");
            
            // The record is built on the caller's connection, which the delete also uses.
            var payment = new PaymentRecord(paymentId, (Connection)connection);
            
            // The "Totals" flag selects the Delete call that, as the log line says, uses a stored
            // procedure and passes the logged-in user id. Otherwise an empty user string is
            // passed.
            if (FeatureFlipperHelper.IsFeatureEnabled("Totals"))
            {
                log.Trace("Deleting with stored procedure");
                return payment.Delete(connection, true, Password.GetLoggedUserId());
            }

            return payment.Delete(connection, false, "");
        }

        /// <summary>
        /// Returns the raw PaymentRecord wrapped in a DorroRixment. Throws DatabaseException when
        /// the id is missing.
        /// </summary>
        public virtual DorroRixment LoadDorroRixment(int paymentId)
        {
            var paymentRecord = LoadPaymentRecord(paymentId);
            var payment = new DorroRixment { PaymentRecord = paymentRecord };

            if (paymentRecord.IsDorroRix)
            {
                var receiptRecord = CreditCardReceiptRecord.LoadFromPaymentId(paymentId);
                if (receiptRecord != null)
                {
                    payment.CreditCardReceipt = CreditCardReceiptRecordConverter.Convert(receiptRecord);
                    ((DorroRixDataId)payment.CreditCardReceipt.DataId).PaymentRecordId = paymentId;
                }
            }

            return payment;
        }

        #region Implementation of IDorroRixmentDao

        public bool CreditCardPaymentExists(string transactionId, string referenceNumber)
        {
            using (Connection cnn = new Manager().CreateConnection())
            {
                var sqlQuery =
                    @"SELECT COUNT(*) from admin.CreditCardReceipt
                        WHERE TransactionNo = ? AND OrderId = ?";

                // Example: a 70-character reference is matched on its first 64 characters. Returns
                // true when one or more receipts match.
                var records = (int)cnn.ExecuteSQLScalarQuery(sqlQuery, new SPParamTuple("TransactionNo", transactionId),
                    new SPParamTuple("OrderId", GetOrderId(referenceNumber)));

                return records > 0;
            }
        }

        private static string GetOrderId(string orderId)
        {
            return orderId.Length <= ORDERID_COLUMN_WIDTH ? orderId : orderId.Substring(0, ORDERID_COLUMN_WIDTH);
        }

        #endregion
    }
}
