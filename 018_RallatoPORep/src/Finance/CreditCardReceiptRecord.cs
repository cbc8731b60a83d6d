/*
 * Maps one row of the CreditCardReceipt table to an object through the Persist framework's column
 * attributes, and adds a lookup that finds a receipt through the link row that ties it to a
 * payment. Each property setter writes its backing field and raises the inherited Dirty flag only
 * when the new value differs, so assigning an equal value leaves the record clean; the identity
 * setter also raises KeyValueChanged. ValidateForInsert wraps the base validation and refuses an
 * insert when the created time was never set. LoadFromPaymentId opens its own connection, runs a
 * parameterised join and returns the first matching record or null.
 */
using System;
using Rallato.Common.CreditCard;
using Rallato.Persist;
using Rallato.Persist.Core;
using System.Linq;


namespace Rallato.PORep.Finance
{
	/// <summary>
	/// The credit card receipt record is used when credit card transactions
	/// are successfully posted.  It stores information supplied by
	/// different gateway providers, but the basic is there.  Keep in mind
	/// not all providers supply all the information (such as NAB who leaves
	/// the order ID out).
	/// </summary>
	[TableMapping( "CreditCardReceipt" )]
    public class CreditCardReceiptRecord
        : Persistent
    {
        /// <summary>
        /// Backing fields for the mapped columns; in this class each is written only through its
        /// property setter, which is what keeps the Dirty flag in step with real changes.
        /// </summary>
        int creditCardReceiptId;
        int patientId;
        DateTime createdDateTime;
        string createdByUserId;
        string modifiedByUserId;
        decimal amount;
        CreditCardTransactionType transactionType;
        CreditCardType cardType;
        CreditCardReceiptTransactionStatus status;
        string orderId;
        string transactionNumber;
        string dataId;
        string lastFour;
        string receiptJson;
        int signatureId;
        PosProvider posProvider;
        short source;
        #region Public Properties
        /// <summary>
        /// Identity column filled in as an AutoNumber; besides marking the record dirty, a change
        /// here also sets KeyValueChanged, which no other setter in this class does, to record that
        /// the key itself moved and not just the data.
        /// </summary>
        [ColumnMapping( "CreditCardReceiptId" ), AutoNumber]
        public int CreditCardReceiptId
        {
            get { return creditCardReceiptId; }
            set
            {
                // Guard so that assigning the same id again raises neither flag.
                if ( creditCardReceiptId != value )
                {
                    creditCardReceiptId = value;
                    Dirty = true;
                    KeyValueChanged = true;
                }
            }
        }

        [ColumnMapping( "PatientId" )]
        public int PatientId
        {
            get { return patientId; }
            set
            {
                if ( patientId != value )
                {
                    patientId = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// The property and column names differ here; this is the value ValidateForInsert checks,
        /// and while it keeps its default of DateTime.MinValue an insert through this object
        /// throws.
        /// </summary>
        [ColumnMapping( "CreatedTimeStamp" )]
        public DateTime CreatedDateTime
        {
            get { return createdDateTime; }
            set
            {
                if ( createdDateTime != value )
                {
                    createdDateTime = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "CreatedByUserId" )]
        public string CreatedByUserId
        {
            get { return createdByUserId; }
            set
            {
                if ( createdByUserId != value )
                {
                    createdByUserId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "ModifiedByUserId" )]
        public string ModifiedByUserId
        {
            get { return modifiedByUserId; }
            set
            {
                if ( modifiedByUserId != value )
                {
                    modifiedByUserId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "Amount" )]
        public decimal Amount
        {
            get { return amount; }
            set
            {
                if ( amount != value )
                {
                    amount = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "TransactionType" )]
        public CreditCardTransactionType TransactionType
        {
            get { return transactionType; }
            set
            {
                if ( transactionType != value )
                {
                    transactionType = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "CardType" )]
        public CreditCardType CreditCardType
        {
            get { return cardType; }
            set
            {
                if ( cardType != value )
                {
                    cardType = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "Status" )]
        public CreditCardReceiptTransactionStatus Status
        {
            get { return status; }
            set
            {
                if ( status != value )
                {
                    status = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "OrderId" )]
        public string OrderId
        {
            get { return orderId; }
            set
            {
                if ( orderId != value )
                {
                    orderId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "TransactionNo" )]
        public string TransactionNumber
        {
            get { return transactionNumber; }
            set
            {
                if ( transactionNumber != value )
                {
                    transactionNumber = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "DataId" )]
        public string DataId
        {
            get { return dataId; }
            set
            {
                if ( dataId != value )
                {
                    dataId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "LastFour" )]
        public string LastFour
        {
            get { return lastFour; }
            set
            {
                if ( lastFour != value )
                {
                    lastFour = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// for storing all the returned information for this transaction.
        /// </summary>
        [ColumnMapping( "ReceiptJson" )]
        public string ReceiptJson
        {
            get { return receiptJson; }
            set
            {
                if ( value != receiptJson )
                {
                    receiptJson = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "SignatureId" )]
        public int SignaureId
        {
            get { return signatureId; }
            set
            {
                if ( value != signatureId )
                {
                    signatureId = value;
                    Dirty = true;
                }
            }
        }


        /// <summary>
        /// PosProvider and Source use an early return instead of a nested if, with the same effect:
        /// an unchanged value leaves Dirty untouched.
        /// </summary>
        [ColumnMapping( "PosProvider" )]
        public PosProvider PosProvider
        {
            get { return posProvider; }
            set
            {
                if ( posProvider == value )
                {
                    return;
                }
                posProvider = value;
                Dirty = true;
            }
        }


        [ColumnMapping( "Source" )]
        public short Source
        {
            get { return source; }
            set
            {
                if ( source == value )
                {
                    return;
                }
                source = value;
                Dirty = true;
            }
        }
        #endregion

        /// <summary>
        /// override because we are not using this object for insert.
        /// the dao is used to inser.
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public override bool ValidateForInsert( Rallato.Persist.Common.IConnection con )
        {
            // Base validation runs first and its result is kept for the return; the created-time
            // check that follows can only throw, never change that result.
            var retval = base.ValidateForInsert( con );
            // A record whose CreatedDateTime was never assigned still holds DateTime.MinValue, so
            // the caller gets an InvalidOperationException rather than a false validation result.
            if ( createdDateTime == DateTime.MinValue )
            {
                throw new InvalidOperationException( "This method is not here because you should be using the DAO object for saving." );
            }

            return retval;
        }

        /// <summary>
        /// paymentId is matched against the link table's procedurelinkid column, not against any
        /// column of the receipt row itself.
        /// </summary>
        public static CreditCardReceiptRecord LoadFromPaymentId( int paymentId )
        {
            var man = new Manager();
            // A new Manager and connection are created for each call and disposed by the using
            // block, so this lookup cannot share a caller's connection.
            using ( var con = man.CreateConnection() )
            {
                // The right join keeps every receipt, but the WHERE test on the link's
                // procedurelinkid drops rows that have no link, so only linked receipts come back.
                // FirstOrDefault returns null when none match, and when a payment links to several
                // receipts it returns the first row, with no ORDER BY deciding which one that is.
                return con.ExecuteSQLQuerySelect<CreditCardReceiptRecord>( "select  CreditCardReceipt.* from admin.CreditCardReceiptLink " +
                                                                                   "RIGHT JOIN admin.CreditCardReceipt ON CreditCardReceipt.CreditCardReceiptId = CreditCardReceiptLink.receiptid" +
                                                                                   " WHERE CreditCardReceiptLink.procedurelinkid = ?",
                                                                           new Rallato.Persist.Common.SPParamTuple( "proclinkid", paymentId ) ).FirstOrDefault();
            }
        }
    }
}
