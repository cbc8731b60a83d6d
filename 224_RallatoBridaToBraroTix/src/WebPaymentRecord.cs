/*
 * Maps one row of the webpay table onto properties that raise Dirty only on a real change: a web
 * payment with patient id, amount, card or check details, status and an IdentId. The named filter
 * on the class lets LoadByIdentId fetch every payment sharing an IdentId.
 * ReassignPaymentsToPatientByIdentId uses that load to move those payments to one patient while a
 * transaction is open on its connection. Two further static helpers run COUNT queries on a new
 * connection from Manager, one for a single IdentId and one for the whole table.
 */
using System;
using System.Data.Odbc;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

using Pelnero.Common.Entities;
using Brivino.Pos.Entities;


namespace Rallato.BridaTo.BraroTix
{
	[TableMapping("webpay")]
	[DefineFilter("selectByIdentId", "IdentId = ?", "@IdentId")]
	public class WebPaymentRecord : Persistent
	{
		/// <summary>
		/// This value must equal the name in the DefineFilter attribute above, or LoadByIdentId
		/// asks for a filter that is not defined.
		/// </summary>
		private const string SEL_BY_IDENTID = "selectByIdentId";
        private int _webPayId;
        private int _patientId;
        private DateTime _approvedDate;
        /// <summary>
        /// Payment type and status are raw bytes, and this class gives their values no meaning.
        /// </summary>
        private byte _paymentType;
        private string _name;
        private string _webPayNumber;
        private string _checkNumber;
        /// <summary>
        /// The expiry is held as a string, not a DateTime, so no date parsing happens on
        /// assignment.
        /// </summary>
        private string _expiredDate;
        private string _cCardType;
        private byte _status;
        /// <summary>
        /// The amount is a decimal, so values such as 19.99 are held exactly rather than as binary
        /// fractions.
        /// </summary>
        private decimal _amount;
        private int _identId;
        private string paymentData;

        public WebPaymentRecord() {}
        /// <summary>
        /// Loads this record as a WebPaymentRecord by its id and fills in the payment
        /// fields.
        /// </summary>
        public WebPaymentRecord( int WebPayId ) { Load<WebPaymentRecord>(WebPayId); }

        /// <summary>
        /// This column is marked AutoNumber rather than KeyColumn, and its setter raises only
        /// Dirty, not KeyValueChanged.
        /// </summary>
        [ColumnMapping("Webpayid"), AutoNumber]
        public int WebPayId
        {
            get { return _webPayId; }
            set
            {
                if( _webPayId != value )
                {
                    Dirty = true;
                    _webPayId = value;
                }
            }
        }

        [ColumnMapping("Patid")]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if( _patientId != value )
                {
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("Approveddate")]
        public DateTime ApprovedDate
        {
            get { return _approvedDate; }
            set
            {
                if( _approvedDate != value )
                {
                    Dirty = true;
                    _approvedDate = value;
                }
            }
        }

        [ColumnMapping("Paymenttype")]
        public byte PaymentType
        {
            get { return _paymentType; }
            set
            {
                if( _paymentType != value )
                {
                    Dirty = true;
                    _paymentType = value;
                }
            }
        }

        [ColumnMapping("Name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if( _name != value )
                {
                    Dirty = true;
                    _name = value;
                }
            }
        }

        [ColumnMapping("Webpaynum")]
        public string WebPayNumber
        {
            get { return _webPayNumber; }
            set
            {
                if( _webPayNumber != value )
                {
                    Dirty = true;
                    _webPayNumber = value;
                }
            }
        }

        [ColumnMapping("Checknum")]
        public string CheckNumber
        {
            get { return _checkNumber; }
            set
            {
                if( _checkNumber != value )
                {
                    Dirty = true;
                    _checkNumber = value;
                }
            }
        }

        [ColumnMapping("Expiredate")]
        public string ExpiredDate
        {
            get { return _expiredDate; }
            set
            {
                if( _expiredDate != value )
                {
                    Dirty = true;
                    _expiredDate = value;
                }
            }
        }

        [ColumnMapping("Ccardtype")]
        public string CCardType
        {
            get { return _cCardType; }
            set
            {
                if( _cCardType != value )
                {
                    Dirty = true;
                    _cCardType = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public byte Status
        {
            get { return _status; }
            set
            {
                if( _status != value )
                {
                    Dirty = true;
                    _status = value;
                }
            }
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get { return _amount; }
            set
            {
                if( _amount != value )
                {
                    Dirty = true;
                    _amount = value;
                }
            }
        }

        [ColumnMapping("Identid")]
        public int IdentId
        {
            get { return _identId; }
            set
            {
                if( _identId != value )
                {
                    Dirty = true;
                    _identId = value;
                }
            }
        }

        [ColumnMapping("PaymentData")]
        public string PaymentData // use this to store json object
        {
            get { return paymentData; }
            set
            {
                if (paymentData != value)
                {
                    Dirty = true;
                    paymentData = value;
                }
            }
        }
        public static EntityCollection<WebPaymentRecord> LoadByIdentId(int identId)
        {
            return EntityCollection<WebPaymentRecord>.LoadByFilter(SEL_BY_IDENTID, identId);
        }

		public static int GetPaymentCountByIdentId(int IdentId)
		{
			// The id is written into the SQL text, so IdentId 42 yields "...where IdentId = 42".
			Connection conn = new Manager().CreateConnection();
			string sql = "SELECT COUNT(*) " +
										"FROM admin.webpay " +
										"where IdentId = " + IdentId.ToString();  
			return (int)conn.ExecuteSQLScalarQuery(sql);
		}
        public static int GetTotalPaymentCount()
        {
            // Counts every row in admin.webpay, with no filter.
            Connection conn = new Manager().CreateConnection();
            string sql = "SELECT COUNT(*) FROM admin.webpay";
            return (int)conn.ExecuteSQLScalarQuery(sql);
        }
        /// <summary>
        /// Returns true when every payment with the IdentId was updated and committed, or when none
        /// exist; returns false when an Update fails or anything throws.
        /// </summary>
        public static Boolean ReassignPaymentsToPatientByIdentId(int identId, int patientId)
        {
            Connection conn = new Manager().CreateConnection();
            bool ret = true;
            // Open and BeginTransaction come before the load. Close runs on every path, including
            // the empty case, where neither Commit nor Rollback is called.
            conn.Open();
            conn.BeginTransaction();
            try
            {
                // get all payments with this identId and update PatientId sequentially in a transaction
                EntityCollection<WebPaymentRecord> collection =  LoadByIdentId(identId);
                if (collection.Count > 0)
                {
                    foreach (WebPaymentRecord payment in collection)
                    {
                        // The setter raises Dirty only if the payment's patient id actually
                        // differs.
                        payment.PatientId = patientId;
                        // The first failed Update ends the loop. With three payments and a failure
                        // on the second, the third never gets the new PatientId in memory, and the
                        // method rolls back and returns false.
                        if (!payment.Update())
                        {
                            ret = false;
                            conn.Rollback();
                            break;
                        }
                    }
                    // Commit runs only when no Update failed, so the loop path never calls both
                    // Rollback and Commit.
                    if (ret) 
                        conn.Commit();
                }
            }
            catch (Exception e)
            {
                // An exception from the load or from any Update is written to the console, sets
                // the result to false and rolls back.
                Console.WriteLine("error applying changes to webpaymenttable, transaction rolledback : " + e.Message);
                ret = false;
                conn.Rollback();
            }
            conn.Close();
            return ret;
        }
	} /* WebPaymentRecord */

}
