/*
 * Stores credit-card receipts, their links to payments or voided receipts, status changes and
 * deletes, using parameterized SQL on admin tables. Overloads without a connection open a fresh
 * one through the virtual CreateConnection; those that take an IConnection run on the caller's
 * connection. Only DorroRixDataId identifiers are acted on; other IDataId types are ignored, give
 * 0 or throw, depending on the method. CreditCardReceiptRecordConverter does the mapping between
 * records and receipts.
 */
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Brivino.Core.Entities;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Entities;
using System;
using System.Linq;


namespace Pelnero.DorroRix.DataAccess
{
    public class CreditCardReceiptDao : ICreditCardReceiptDao
    {
        /// <summary>
        /// Placeholders are positional, so the status parameter is passed before the id.
        /// </summary>
        private const string UPDATE_RECEIPT_STATUS_SQL = "update admin.creditcardreceipt set status = ? where creditcardreceiptid = ?";
        /// <summary>
        /// Self-join on receiptid: for each link row with the given procedurelinkid, it counts
        /// every link row that shares its receipt. For example, a receipt with two link rows, one
        /// of them matching, counts 2.
        /// </summary>
        private const string GET_RECEIPT_LINK_COUNT_SQL = "select count(*) from admin.creditcardreceiptlink cardlink RIGHT JOIN admin.creditcardreceiptlink receiptlink ON receiptlink.receiptid = cardlink.receiptid where cardlink.procedurelinkid = ?";
        private const string DELETE_RECEIPT_LINK_SQL = "delete from admin.creditcardreceiptlink where procedurelinkid = ?";
        private const string DELETE_RECEIPT_SQL = "delete from admin.creditcardreceipt where creditcardreceiptid = ?";
        private const string SELECT_RECEIPT_BY_RECEIPTID_SQL = "select  CreditCardReceipt.* from admin.CreditCardReceipt WHERE CreditCardReceipt.CreditCardReceiptId = ?";

        /// <summary>
        /// Opens a new connection for this single insert.
        /// </summary>
        public void Create(CreditCardReceipt receipt, IDataId dataId)
        {
            Create(CreateConnection(), receipt, dataId);
        }

        /// <summary>
        /// Creates a new receipt.
        /// </summary>
        /// <param name="connection">Database Connection</param>
        /// <param name="receipt">Receipt object from the POS project.</param>
        /// <param name="dataId">Data id holding the patient id; if it is not a DorroRixDataId no receipt is created</param>
        public virtual void Create(IConnection connection, CreditCardReceipt receipt, IDataId dataId)
        {
            // Any other IDataId type returns quietly and stores nothing.
            var rallatoDataId = dataId as DorroRixDataId;
            if (rallatoDataId == null)
            {
                return;
            }

            // The converter does not set the patient or user ids, so they are filled in
            // afterwards.
            CreditCardReceiptRecord record = CreditCardReceiptRecordConverter.Convert(receipt);
            record.PatientId = rallatoDataId.PatientId;
            // The creator and the last modifier both start as the logged-in user.
            record.CreatedByUserId = Rallato.Shared.Legacy.Password.GetLoggedUserId();
            record.ModifiedByUserId = record.CreatedByUserId;

            // A failed insert raises nothing and leaves receipt.DataId as it was. On success, the
            // caller's own data id object gets the new ReceiptId and is attached to the receipt.
            if (record.Insert(connection))
            {
                rallatoDataId.ReceiptId = record.CreditCardReceiptId;
                receipt.DataId = rallatoDataId;
            }
        }

        /// <summary>
        /// Creates a link between the new receipt id and the original/voided transaction's receipt id.
        /// </summary>
        /// <param name="connection">Database Connection</param>
        /// <param name="creditCardReceiptId">Current Receipt Id. If Void transacation, pass in Print Receipt Id, else pass in Receipt Id.</param>
        /// <param name="procedureLinkId">Link to Refund Record Id. If Void transacation, pass in Receipt Id, else pass in Pk of Payment.</param>
        public virtual bool CreateReceiptLinks(IConnection connection, int creditCardReceiptId, int procedureLinkId)
        {
            // Returns the insert result instead of throwing, so the caller decides what a failure
            // means.
            CreditCardReceiptLinkRecord record = new CreditCardReceiptLinkRecord
            {
                CreditCardReceiptId = creditCardReceiptId,
                ProcedureLinkId = procedureLinkId
            };
            return record.Insert(connection);
        }

        public virtual void UpdateStatus(IConnection connection,
                                         int creditCardReceiptId,
                                         CreditCardReceiptTransactionStatus status)
        {
            // Exactly one row must change; a count of 0 or more than 1 throws a DatabaseException.
            if (connection.ExecuteSQLNonQuery(UPDATE_RECEIPT_STATUS_SQL,
                new[]
                    {
                        new SPParamTuple("newstatus", (int) status),
                        new SPParamTuple("primarykey", creditCardReceiptId)
                    }) != 1)
            {
                throw new DatabaseException("Credit Card Receipt Status not updated");
            }
        }

        public CreditCardReceipt ReadCreditCardReceipt(IDataId dataId)
        {
            var rallatoDataId = dataId as DorroRixDataId;
            if (rallatoDataId == null)
            {
                throw new DatabaseException("Invalid receipt id");
            }

            // Looks the row up by ReceiptId and uses the first match; if none exists, a
            // DatabaseException without a message is thrown.
            var record = CreateConnection()
                .ExecuteSQLQuerySelect<CreditCardReceiptRecord>(SELECT_RECEIPT_BY_RECEIPTID_SQL,
                                                                new[] {new SPParamTuple("creditCardReceiptId", rallatoDataId.ReceiptId)})
                .FirstOrDefault();
            if (record == null)
            {
                throw new DatabaseException();
            }

            return CreditCardReceiptRecordConverter.Convert(record);
        }

        public void UpdateStatus(IDataId dataId, CreditCardReceiptTransactionStatus status)
        {
            // A data id of the wrong type throws the same exception as a failed update.
            var rallatoDataId = dataId as DorroRixDataId;
            if (rallatoDataId == null)
            {
                throw new DatabaseException("Credit Card Receipt Status not updated");
            }
            var connection = CreateConnection();
            UpdateStatus(connection, rallatoDataId.ReceiptId, status);
        }

        public int NumberOfReceiptsForPayment(IDataId dataId)
        {
            var rallatoDataId = dataId as DorroRixDataId;
            if (rallatoDataId == null)
            {
                return 0;
            }
            // Counts by PaymentRecordId; Convert.ToInt32 handles whatever numeric type the
            // provider returns for count(*).
            return Convert.ToInt32(CreateConnection().ExecuteSQLScalarQuery(GET_RECEIPT_LINK_COUNT_SQL,
                                                                    new[] {new SPParamTuple("id", rallatoDataId.PaymentRecordId)}));
        }

        /// <summary>
        /// Virtual, so a subclass can supply a different connection.
        /// </summary>
        protected virtual Connection CreateConnection()
        {
            Rallato.Persist.Core.Manager manager = new Manager();
            return manager.CreateConnection();
        }

        #region Deletes

        public virtual void DeleteReceiptLink(IConnection connection, int paymentLinkId)
        {
            // Removes every link row for the id, and throws only when there was none.
            if (connection.ExecuteSQLNonQuery(DELETE_RECEIPT_LINK_SQL, new[] {new SPParamTuple("id", paymentLinkId)}) == 0)
            {
                throw new DatabaseException("Receipt Link Records no longer exist");
            }
        }

        public virtual void DeleteReceipt(IConnection connection, int creditCardReceiptId)
        {
            // Throws when no receipt row with that id exists.
            if (connection.ExecuteSQLNonQuery(DELETE_RECEIPT_SQL, new[] {new SPParamTuple("id", creditCardReceiptId)}) == 0)
            {
                throw new DatabaseException("Receipt Link Records no longer exist");
            }
        }

        #endregion
    }
}
