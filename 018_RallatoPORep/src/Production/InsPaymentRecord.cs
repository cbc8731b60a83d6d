using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.XMLEngine;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// ORM class for payments
	/// </summary>
    [TableMapping("InsPayment_view")]
    [IgnoreAutoTimestamp]
    [DefineFilter("GreaterThanDate", "PaymentDate >= ?", "@PaymentDate")]
    [DefineFilter("GreaterThanCreateDate", "CreateDate >= ?", "@CreateDate")]
    [DefineFilter("ByGuarId", "GuarId = ?", "@GuarId")]
    public class InsPaymentRecord : Persistent, IComparable<InsPaymentRecord>
	{
        /// <summary>Constant reference to the Define Filter GreaterThanDate</summary>
        private const string SELBY_GTE_DATE = "GreaterThanDate";
        /// <summary>Constant reference to the Define Filter GreaterThanCreateDate</summary>
        private const string SELBY_GTE_CDATE = "GreaterThanCreateDate";
        /// <summary>Constant reference to the Define Filter ByGuarId</summary>
        private const string SELBY_GUARID = "ByGuarId";

		/// <summary>
		/// Default constructor
		/// </summary>
        public InsPaymentRecord()
        { }

		/// <summary>
		/// Constructor. PaymentId is required
		/// </summary>
		/// <param name="paymentId"></param>
        public InsPaymentRecord(int paymentId)
        {
         	// Loads the payment row from InsPayment_view by its key. The class ignores auto
         	// timestamps.
         	Load<InsPaymentRecord>(paymentId);
        }

        /// <summary>
        /// Guarantor Id for the payment
        /// </summary>
        [ColumnMapping("GuarId")]
        public int GuarId { get; set; }

        /// <summary>
        /// Date
        /// </summary>
        [ColumnMapping("PaymentDate")]
        public DateTime Date { get; set; }

         /// <summary>
        /// Provider Id
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

		/// <summary>
		/// Date
		/// </summary>
		[ColumnMapping("CreateDate")]
		public DateTime CreateDate { get; set; }
	
		#region Integration of Select By Greater Than Date

		/// <summary>
		/// Selects based of Date
		/// </summary>
		/// <param name="date">Date</param>
		/// <returns></returns>
        public static EntityCollection<InsPaymentRecord> SelectByGreaterThanDate(DateTime date)
		{
            return EntityCollection<InsPaymentRecord>.LoadByFilter(SELBY_GTE_DATE, date);
		}

		#endregion
		#region Integration of Select By Create Date

		/// <summary>
		/// Selects based of Create Date
		/// </summary>
		/// <param name="createDate">Date</param>
		/// <returns></returns>
        public static EntityCollection<InsPaymentRecord> SelectByGreaterThanCreateDate(DateTime createDate)
		{
            return EntityCollection<InsPaymentRecord>.LoadByFilter(SELBY_GTE_CDATE, createDate);
		}

        #endregion

        #region Integration of SelectByGuaratorId

        /// <summary>
        /// Selects using the guar id
        /// </summary>
        /// <param name="GuarId"></param>
        /// <returns></returns>
        public static EntityCollection<InsPaymentRecord> ByGuarID(int GuarId)
        {
            return EntityCollection<InsPaymentRecord>.LoadByFilter(SELBY_GUARID, GuarId);
        }

        /// <summary>
        /// Selects using the guar id. Passing in null gets the records from the DB
        /// </summary>
        /// <param name="GuarId"></param>
        /// <returns></returns>
        public static EntityCollection<InsPaymentRecord> ByGuarIDCon(Connection con, int GuarId, EntityCollection<InsPaymentRecord> allInsPaymentRecords)
        {
            // A null collection sends the query to the database over the supplied connection.
            // Otherwise the collection must be sorted by GuarId.
            if (allInsPaymentRecords == null)
            {
                return EntityCollection<InsPaymentRecord>.LoadByFilter(con, SELBY_GUARID, GuarId);
            }
            else
            {
                EntityCollection<InsPaymentRecord> records = EntityCollection<InsPaymentRecord>.EmptyCollection();

                InsPaymentRecord comparingRecord = new InsPaymentRecord();
                int gId = GuarId;
                comparingRecord.GuarId = gId;

                // A negative index means the guarantor has no payments, and the result is an empty
                // collection.
                int idx = allInsPaymentRecords.BinarySearch(comparingRecord);

                if ((idx >= 0) && idx < allInsPaymentRecords.Count)
                {
                    // The binary search can land in the middle of a run of equal GuarIds. These
                    // two calls expand the hit to the full inclusive range.
                    int topIndex = GetTopIndex(allInsPaymentRecords, gId, idx);
                    int bottomIndex = GetBottomIndex(allInsPaymentRecords, gId, idx);

                    for (int i = topIndex; i <= bottomIndex; i++)
                    {
                        records.Add(allInsPaymentRecords[i]);
                    }
                }

                return records;
            }
        }

        private static int GetTopIndex(EntityCollection<InsPaymentRecord> records, int guarId, int startIndex)
        {
            // Returns the index just after the first differing GuarId found walking back, or 0 if
            // the run starts at the head of the list.
            for (int i = startIndex; i >= 0; i--)
            {
                if (records[i].GuarId != guarId)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        private static int GetBottomIndex(EntityCollection<InsPaymentRecord> records, int guarId, int startIndex)
        {
            // Returns the index just before the first differing GuarId found walking forward, or
            // Count - 1 if the run reaches the end.
            for (int i = startIndex; i < records.Count; i++)
            {
                if (records[i].GuarId != guarId)
                {
                    return i - 1;
                }
            }

            return records.Count - 1;
        }

        #endregion

        #region IComparable<InsPaymentRecord> Members

        int IComparable<InsPaymentRecord>.CompareTo(InsPaymentRecord other)
        {
            int ret = 0;
            // Orders by GuarId alone, so payments for the same guarantor compare equal.
            if (this.GuarId > other.GuarId)
            {
                ret = 1;
            }
            else if (this.GuarId < other.GuarId)
            {
                ret = -1;
            }
            else
            {
                ret = 0;
            }
            return ret;
        }

        #endregion
    }
}
